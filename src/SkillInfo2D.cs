/*
 * Plain record for one skill, filled from XML attributes by SkillManager2D.
 */
using UnityEngine;

public class SkillInfo2D {

	//技能Id
	public int _skillId;

	public int _skillBuyState;
	public int _skillLockState;

	public string skillName;

	public int _skillConsumptionMp;
	
	public int _skillCDTime;

	public int _skillBuyMoney;
}
