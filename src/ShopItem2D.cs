/*
 * Shows one skill in the shop and sells it. SetISkilltemInfo reads the skill record from
 * SkillManager2D and fills the icon, name and price line. If the record says the skill was already
 * bought, it marks it bought and adds it to SkillWindow2D right away. OnBuyClick refuses a bought
 * skill, and otherwise charges, saves, adds and records the purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem2D : MonoBehaviour {

	public Image m_Image;
	public Text m_Text;
	public Text price;
	private int m_coin;
	private int m_Id;
	private bool isBought=false;

	public void SetISkilltemInfo(int id)
	{
		SkillInfo2D mSkillInfo=SkillManager2D.instance.GetSkillInfoById(id);
		
		// The icon is loaded from Resources by a Lan prefix followed by the skill id.
		m_Image.sprite=Resources.Load<Sprite>(Lan.GetXml0025()+mSkillInfo._skillId);
		m_Text.text=mSkillInfo.skillName;
		m_Id=mSkillInfo._skillId;
		m_coin=mSkillInfo._skillBuyMoney;
		if(mSkillInfo._skillBuyState==1)
		{
			isBought=true;
			SkillWindow2D.instance.AddSkillToWindow(m_Id);
		}
		else
		{
			isBought=false;
		}


		// The first number in the price line depends only on the id: 2001 gives 3 through 2004
		// gives 6, and any other id shows 0.
		int num = 0;
		switch (id)
		{
		case 2001:
			num = 3;
			break;
		case 2002:
			num = 4;
			break;
		case 2003:
			num = 5;
			break;
		case 2004:
			num = 6;
			break;
		default:
			break;
		}
		price.text = Lan.GetXml0064() + num + Lan.GetXml0076() + mSkillInfo._skillCDTime + Lan.GetXml0061() + mSkillInfo._skillBuyMoney;

	}


	public void OnBuyClick()
	{
		if(isBought)
		{
			Dialogue.instance.Show(Color.red, Lan.GetXml0046());
			return;
		}
		if(GameManager2D.instance.money>=m_coin)
		{
			// Money is deducted and saved before the skill's buy state is stored.
			GameManager2D.instance.CostMoney(m_coin);
			GameManager2D.instance.SaveMyMoneyToXml();
			SkillWindow2D.instance.AddSkillToWindow(m_Id);
			Dialogue.instance.Show(Lan.GetXml0068());
			SkillManager2D.instance.SetSkillBuyState(m_Id,true);
			isBought=true;
		}
		else
		{
			Dialogue.instance.Show(Color.red,Lan.GetXml0014());
		}
	}
}
