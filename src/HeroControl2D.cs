using System;
using UnityEngine;

/// <summary>
/// These UI handlers set the same Hero2D flags as the keyboard. Hero2D consumes them on its next
/// Update.
/// </summary>
public class HeroControl2D : MonoBehaviour {
	public static HeroControl2D instance;
	public SkillShortcut2D[] shortcuts;
	
	private void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start() {

	}
	
	/*
	 *在HeroControl2D.cs里的按钮点击事件来触发
	 */
	public void OnAtkClick() {
		Hero2D.instance.atkPressed = true;
		//判断是否引导，当前步骤
		if (GameManager2D.instance.isFirstPlay) {
			Course2D.instance.OnCompele(1);
		}
	}

	public void OnJumpClick() {

	}
	
	/// <summary>
	/// Ids 2001 to 2003 map to skills 1 to 3, matching the cost lookup in Hero2D.Start. Other ids
	/// still complete step 2 but do nothing else.
	/// </summary>
	public void OnSkillClick(Int32 skillId) {
		//判断是否引导，当前步骤
		if (GameManager2D.instance.isFirstPlay) {
			Course2D.instance.OnCompele(2);
		}
		switch (skillId) {
			case 2001: Hero2D.instance.skill1Pressed = true;
				break;
			case 2002: Hero2D.instance.skill2Pressed = true;
				break;
			case 2003: Hero2D.instance.skill3Pressed = true;
				break;
		}
	}
	
	/// <summary>
	/// With false, every button already holding skillId is set again with false. With true, the
	/// skill goes on only the first button whose canUse is set.
	/// </summary>
	public void SetSkillToShortcut(Int32 skillId, Boolean isLock) {
		if (!isLock) {
			for (Int32 i = 0; i < shortcuts.Length; i++) {
				if (shortcuts[i].skillId == skillId) {
					shortcuts[i].SetSkillToButton(skillId, false);
				}
			}
		} else {
			for (Int32 i = 0; i < shortcuts.Length; i++) {
				if (shortcuts[i].canUse) {
					shortcuts[i].SetSkillToButton(skillId, true);
					break;
				}
			}
		}
	}
}
