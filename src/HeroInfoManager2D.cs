using UnityEngine;
using System.Xml;

public class HeroInfoManager2D : MonoBehaviour {
	public static HeroInfoManager2D instance;
	public XmlNodeList xmlHero;
	
	public HeroInfo heroInfo = new HeroInfo();
	
	private void Awake() {
		instance = this;
		InitHeroIfno();
	}
	
	// Use this for initialization
	void Start() {

	}
	
	/// <summary>
	/// Each matching element overwrites heroInfo, so the last one wins. Values parse with the current
	/// culture, and an absent attribute makes Parse throw.
	/// </summary>
	private void InitHeroIfno() {
		xmlHero = XmlManager.GetXml(ba.Bc(), ba.j());
		foreach (XmlElement element in xmlHero) {
			heroInfo.hp = float.Parse(element.GetAttribute(ba.Q()));
			heroInfo.mp = float.Parse(element.GetAttribute(ba.BD()));
			heroInfo.exAtk = float.Parse(element.GetAttribute(ba.q()));
			heroInfo.def = float.Parse(element.GetAttribute(ba.Bd()));
			heroInfo.sa = int.Parse(element.GetAttribute(ba.BE()));
			heroInfo.sb = int.Parse(element.GetAttribute(ba.Be()));
			heroInfo.C = int.Parse(element.GetAttribute(ba.BF()));
			heroInfo.c = int.Parse(element.GetAttribute(ba.Bf()));
			heroInfo.money = int.Parse(element.GetAttribute(ba.BG()));
		}
	}
	
	/// <summary>
	/// Returns the shared instance, so Hero2D.hero2Dvar and heroInfo are the same object.
	/// </summary>
	public HeroInfo GetHeroInfo() {
		return heroInfo;
	}
	
	//更新并保存玩家属性到XML
	public void SaveHeroInfoToXml() {
		// Saves only HP, MP, attack and defence; money is saved through SetMoneyToXML. ToString
		// uses the current culture, matching the parse on load.
		HeroInfo info = Hero2D.instance.hero2Dvar;
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.Q(), info.hp.ToString());
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.BD(), info.mp.ToString());
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.q(), info.exAtk.ToString());
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.Bd(), info.def.ToString());
	}
	
	public void SetMoneyToXML(int money) {
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.BG(), money.ToString());
	}
}
