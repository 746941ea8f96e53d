using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The attribute window: the hero's HP, MP, attack and defence.
/// </summary>
public class AttrWindow2D : MonoBehaviour {
	public static AttrWindow2D instance;
	public Text hpText;
	public Text mpText;
	public Text atkText;
	public Text defText;

	private void Awake() {
		instance = this;
	}

	public void SetAttr(HeroInfo info) {
		hpText.text = info.hp.ToString();
		mpText.text = info.mp.ToString();
		atkText.text = info.exAtk.ToString();
		defText.text = info.def.ToString();
	}
}
