using UnityEngine;

/// <summary>
/// The first-play guide. steps[n - 1] is the scene object shown while step n is awaited; the game
/// reports each step done through OnCompele.
/// </summary>
public class Course2D : MonoSingleton<Course2D> {

	public GameObject[] steps;

	int currStep = 1;

	public void OnCompele(int step) {
		if (step != currStep) {
			return;
		}
		steps[currStep - 1].SetActive(false);
		currStep++;
		if (currStep <= steps.Length) {
			steps[currStep - 1].SetActive(true);
		} else {
			GameManager2D.instance.isFirstPlay = false;
		}
	}
}
