using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class SkillManager2D : MonoBehaviour {
	
	public static SkillManager2D instance;

	public XmlNodeList xmlSkill;
	public Dictionary <int,SkillInfo2D> skillDict=new Dictionary<int, SkillInfo2D>();
	void Awake(){
		instance=this;
		InitSKillDict ();
	}
	
	
	
	/// <summary>
	/// Rebuilds the dictionary from XML; each numeric attribute must parse as int, and a repeated
	/// skill id throws on Add.
	/// </summary>
	public void InitSKillDict(){
		
		skillDict.Clear ();
		xmlSkill= XmlManager.GetXml(ba.Bg(),ba.BH());
		foreach (XmlElement element in xmlSkill) {
			SkillInfo2D sInfo =new SkillInfo2D();

			sInfo._skillId=int.Parse(element.GetAttribute(ba.aE()));
			sInfo._skillBuyState=int.Parse(element.GetAttribute(ba.Bh()));
			sInfo._skillLockState=int.Parse(element.GetAttribute(ba.BI()));
			sInfo.skillName=element.GetAttribute(ba.ae());
			sInfo._skillConsumptionMp=int.Parse(element.GetAttribute(ba.Bi()));
			sInfo._skillCDTime=int.Parse(element.GetAttribute(ba.BJ()));
			sInfo._skillBuyMoney=int.Parse(element.GetAttribute(ba.Bj()));
			
			skillDict.Add(sInfo._skillId,sInfo);
		}
	}

	/// <summary>
	/// Unknown ids return null, because TryGetValue overwrites the preset instance with the default
	/// value.
	/// </summary>
	public SkillInfo2D GetSkillInfoById(int skillId)
	{
		SkillInfo2D _skillInfo2D=new SkillInfo2D();
		skillDict.TryGetValue (skillId, out _skillInfo2D);
		return _skillInfo2D;
	}

	/// <summary>
	/// Sets the state of the skill buy.
	/// </summary>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="isBuy">If set to <c>true</c> is buy.</param>
	public void SetSkillBuyState(int skillId, bool isBuy)
	{
		// Writes only the XML; skillDict keeps the old buy state until InitSKillDict runs again.
		if(isBuy)
		{
			XmlManager.SetXml(ba.Bg(),ba.BH(),skillId,ba.Bh(),ba.m());
		}
		else{
			XmlManager.SetXml(ba.Bg(),ba.BH(),skillId,ba.Bh(),ba.V());
		}
	}

	/// <summary>
	/// Sets the state of the skill lock.
	/// </summary>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="isLock">If set to <c>true</c> is lock.</param>
	public void SetSKillLockState(int skillId,bool isLock)
	{
		// Writes only the XML; skillDict keeps the old lock state until InitSKillDict runs again.
		if(isLock)
		{
			XmlManager.SetXml(ba.Bg(),ba.BH(),skillId,ba.BI(),ba.m());
		}
		else{
			XmlManager.SetXml(ba.Bg(),ba.BH(),skillId,ba.BI(),ba.V());
		}
	}
}
