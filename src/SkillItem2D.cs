/*
 * Drives one row of the skill window. SetSkillInfo fills the icon, name and info text and applies
 * the stored lock state. OnLockClick toggles that state, updating the shortcut bar, the button
 * label and the saved XML together. SetSkillInfo must run first, because it is the only place
 * skillInfo is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillItem2D : MonoBehaviour {
	
	public Image img_skillIcon;
	public Text txt_skillName;
	public Text txt_skillInfo;
	public Text txt_btnName;

	SkillInfo2D skillInfo;

	bool isLock;

	public void SetSkillInfo(SkillInfo2D skillInfo)
	{
		this.skillInfo=skillInfo;

		img_skillIcon.sprite=Resources.Load<Sprite>(ba.aH()+skillInfo._skillId);
		txt_skillName.text=skillInfo.skillName;

		// Ids 2001–2004 map to levels 3–6, and any other id leaves the level at 0.
		int level=0;
		switch (skillInfo._skillId) {
		case 2001:
			level = 3;
			break;
		case 2002:
			level = 4;
			break;
		case 2003:
			level = 5;
			break;
		case 2004:
			level = 6;
			break;
		}

		txt_skillInfo.text=ba.ah()+level+ba.aI()+skillInfo._skillCDTime+ba.ai()+skillInfo._skillBuyMoney;

		// A stored lock state of 1 puts the skill on the shortcut bar as soon as the row is
		// filled.
		if (skillInfo._skillLockState==1) {

			HeroControl2D.instance.SetSkillToShortcut(skillInfo._skillId,true);
			isLock=true;
			txt_btnName.text=ba.aJ();
		}
		else
		{
			isLock=false;
			txt_btnName.text=ba.aj();
		}

	}

	public void OnLockClick()
	{
		if(!isLock)
		{
			HeroControl2D.instance.SetSkillToShortcut(skillInfo._skillId,true);
			isLock=true;
			txt_btnName.text=ba.aJ();
			SkillManager2D.instance.SetSKillLockState(skillInfo._skillId,true);

			// During first play, locking also reports step 7 to Course2D.
			if(GameManager2D.instance.isFirstPlay)
			{
				Course2D.instance.OnCompele(7);
			}
		}
		else{
			HeroControl2D.instance.SetSkillToShortcut(skillInfo._skillId,false);
			isLock=false;
			txt_btnName.text=ba.aj();
			SkillManager2D.instance.SetSKillLockState(skillInfo._skillId,false);
		}
	}
	
}
