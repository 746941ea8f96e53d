using UnityEngine;

/// <summary>
/// The frames of a character: A..H for the hero and the bosses, the named ones for EnemyAI2D.
/// </summary>
public class AnimaSprites : MonoBehaviour {
	public Sprite[] A, C, D, E, e, F, c, G, g, H;
	public Sprite[] idleSprites, ad, atkSprites, dieSprites, walkSprites;
}
