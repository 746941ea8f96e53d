using UnityEngine;

/// <summary>
/// The level's manager: money, hit count, the first-play guide flag, the hero's death and the
/// level pass.
/// </summary>
public class GameManager2D : MonoSingleton<GameManager2D> {

	public bool isFirstPlay;

	public int money;

	public int hitCount;

	// the revive window, run by ShowVedioWindow
	public GameObject reliveWindow;

	void Start() {
		money = HeroInfoManager2D.instance.GetHeroInfo().money;
	}

	public void CostMoney(int value) {
		money -= value;
	}

	public void AddMoney(int value) {
		money += value;
	}

	public void SaveMyMoneyToXml() {
		HeroInfoManager2D.instance.SetMoneyToXML(money);
	}

	public void AddHitCount() {
		hitCount++;
	}

	public void OnHeroDie() {
		reliveWindow.SetActive(true);
		MessageToJava.GameOverToJava();
	}

	/// <summary>
	/// A boss is dead: the next level unlocks.
	/// </summary>
	public void OnBossDie() {
		LevelSystem.SetLevels(GameSetting.levelId + 1, true);
		MessageToJava.GamePassToJava();
	}

	public static void PlaySound(AudioClip clip) {
		if (GameSetting.isPlayeSounds) {
			AudioSource.PlayClipAtPoint(clip, Vector3.zero);
		}
	}
}
