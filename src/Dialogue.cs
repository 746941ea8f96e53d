using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message for two seconds.
/// </summary>
public class Dialogue : MonoSingleton<Dialogue> {

	public Text text;

	public void Show(string str) {
		Show(Color.white, str);
	}

	public void Show(Color color, string str) {
		text.color = color;
		text.text = str;
		text.gameObject.SetActive(true);
		Invoke(nameof(Hide), 2f);
	}

	void Hide() {
		text.gameObject.SetActive(false);
	}
}
