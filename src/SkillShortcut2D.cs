/*
 * Runs one skill shortcut slot. SetSkillToButton loads a skill or clears the slot, and either a
 * click or the bound key calls OnClick. OnClick checks the hero's state and MP, starts the
 * cooldown and asks HeroControl2D to cast. Update drains the cooldown and shows what is left
 * through the fill of a child overlay image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillShortcut2D : MonoBehaviour {

	//技能Id
	public int skillId;
	//快捷键
	public KeyCode myShortcut;

	bool onCD=false;

	float currCDTime=0;

	/// <summary>
	/// This is false while a skill is loaded and true when the slot is cleared, and OnClick ignores
	/// the slot while it is true.
	/// </summary>
	public bool canUse=true;

	/// <summary>
	/// The cooldown length defaults to 2 s, is replaced by the skill's CD time on load, and is set
	/// to 0 when the slot is cleared.
	/// </summary>
	float workingTime=2;

	Image img_publicCD;

	Image IconImg;

	float MPConsumtion;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		IconImg=transform.GetComponent<Image>();

		img_publicCD=transform.Find(ba.BK()).GetComponent<Image>();
		img_publicCD.fillAmount=0;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(Input.GetKeyDown(myShortcut))
		{
			OnClick();
		}

		if(onCD)
		{
			currCDTime-=Time.deltaTime;
			// The fill is the fraction of cooldown left; with workingTime 4 and 1 s remaining it
			// is 0.25.
			img_publicCD.fillAmount=currCDTime/workingTime;
			if(currCDTime<=0)
			{
				currCDTime=workingTime;
				onCD=false;
			}
		}
	}

	/// <summary>
	/// Sets the skill to button.
	/// </summary>
	/// <param name="skillId">Skill identifier.</param>
	public void SetSkillToButton(int skillId,bool isLoad)
	{
		this.skillId=skillId;
		// The id must exist in SkillManager2D's dictionary, because otherwise the lookup returns
		// null and this line throws.
		MPConsumtion=SkillManager2D.instance.GetSkillInfoById (skillId)._skillConsumptionMp;

		if(isLoad)
		{
			canUse=false;
			SkillInfo2D sKillInfo2D= SkillManager2D.instance.GetSkillInfoById(skillId);
			workingTime=sKillInfo2D._skillCDTime;
			IconImg.sprite=Resources.Load<Sprite>(ba.aH()+skillId);
		}
		else{
			canUse=true;
			workingTime=0;
			IconImg.sprite=Resources.Load<Sprite>(ba.Bk());
		}
	}

	/// <summary>
	/// Raises the click event.
	/// </summary>
	public void OnClick()
	{
		if(canUse)
		{
			return;
		}
		if(onCD)
		{
			return;
		}

		if(!Hero2D.instance.canMove)
		{
			return;
		}

		if(Hero2D.instance.myHeroState==Hero2D.HeroState.FreezeSkill || Hero2D.instance.myHeroState==Hero2D.HeroState.DizzSkill)
		{
			return;
		}

		if(!Hero2D.instance.canSkill((int)MPConsumtion))
		{

			// Without enough MP the overlay shows full, but no cooldown starts and nothing is
			// cast.
			img_publicCD.fillAmount=1;

			return;
		}
		onCD=true;


		// The cooldown restarts from the full length before the cast request is sent.
		currCDTime=workingTime;
		img_publicCD.fillAmount=1;

		HeroControl2D.instance.OnSkillClick(skillId);
	}
}
