using UnityEngine;

/// <summary>
/// Plays frame arrays on a SpriteRenderer, one frame per call at most, as UIIxlezoAnimation does on
/// an Image. Switching to another array starts it at frame 0.
/// </summary>
public class AnimaController : MonoBehaviour {

	public SpriteRenderer spriteRenderer;

	public int spriteIndex;

	Sprite[] sprites;

	float timer;

	bool isStop = false;

	void Awake() {
		spriteRenderer = GetComponentInChildren<SpriteRenderer>();
	}

	public void Play(Sprite[] sprites, float fps) {
		if (isStop) {
			return;
		}
		if (this.sprites != sprites) {
			this.sprites = sprites;
			spriteIndex = 0;
			timer = 0;
		}
		timer += Time.deltaTime;
		if (timer > 1 / fps) {
			timer -= 1 / fps;
			spriteIndex += 1;
		}
		if (spriteIndex >= sprites.Length) {
			spriteIndex = 0;
		}
		spriteRenderer.sprite = sprites[spriteIndex];
	}

	public void Stop() {
		isStop = true;
	}

	/// <summary>
	/// Plays again after Stop. Unity also calls it on first enable.
	/// </summary>
	public void Start() {
		isStop = false;
	}
}
