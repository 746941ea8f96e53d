using UnityEngine;

public class SkillWindow2D : MonoBehaviour {

	public static SkillWindow2D instance;

	//预制体
	public GameObject pb_skillItem;
	public Transform skillPanel;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		instance=this;
	}

	/// <summary>
	/// Adds the skill to window.
	/// </summary>
	/// <param name="skillId">Skill identifier.</param>
	public void AddSkillToWindow(int skillId)
	{
		// skillId must exist in SkillManager2D, since SetSkillInfo reads its fields.
		SkillInfo2D skillInfo2D=SkillManager2D.instance.GetSkillInfoById(skillId);

		GameObject go=Instantiate(pb_skillItem);
		go.transform.SetParent(skillPanel);
		SkillItem2D skillItem=go.GetComponent<SkillItem2D>();
		skillItem.SetSkillInfo(skillInfo2D);

		// SetParent keeps world scale by default, so the scale is reset to match the panel.
		go.transform.localScale=new Vector3(1,1,1);
	}
}
