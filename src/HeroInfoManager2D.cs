using UnityEngine;
using System.Xml;

public class HeroInfoManager2D : MonoBehaviour {
	public static HeroInfoManager2D instance;
	public XmlNodeList sc;
	
	public HeroInfo sd = new HeroInfo();
	
	private void Awake() {
		instance = this;
		InitHeroIfno();
	}
	
	// Use this for initialization
	void Start() {

	}
	
	/// <summary>
	/// Each matching element overwrites sd, so the last one wins. Values parse with the current
	/// culture, and an absent attribute makes Parse throw.
	/// </summary>
	private void InitHeroIfno() {
		sc = XmlManager.GetXml(ba.Bc(), ba.j());
		foreach (XmlElement element in sc) {
			sd.ry = float.Parse(element.GetAttribute(ba.Q()));
			sd.rz = float.Parse(element.GetAttribute(ba.BD()));
			sd.B = float.Parse(element.GetAttribute(ba.q()));
			sd.b = float.Parse(element.GetAttribute(ba.Bd()));
			sd.sa = int.Parse(element.GetAttribute(ba.BE()));
			sd.sb = int.Parse(element.GetAttribute(ba.Be()));
			sd.C = int.Parse(element.GetAttribute(ba.BF()));
			sd.c = int.Parse(element.GetAttribute(ba.Bf()));
			sd.D = int.Parse(element.GetAttribute(ba.BG()));
		}
	}
	
	/// <summary>
	/// Returns the shared instance, so Hero2D.qb and sd are the same object.
	/// </summary>
	public HeroInfo GetHeroInfo() {
		return sd;
	}
	
	//更新并保存玩家属性到XML
	public void SaveHeroInfoToXml() {
		// Saves only HP, MP, attack and defence; money is saved through SetMoneyToXML. ToString
		// uses the current culture, matching the parse on load.
		HeroInfo info = Hero2D.instance.qb;
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.Q(), info.ry.ToString());
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.BD(), info.rz.ToString());
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.q(), info.B.ToString());
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.Bd(), info.b.ToString());
	}
	
	public void SetMoneyToXML(int money) {
		XmlManager.SetXml(ba.Bc(), ba.j(), ba.BG(), money.ToString());
	}
}
