using UnityEngine;

/// <summary>
/// The frames of a character: the hero, a boss or an enemy (EnemyAI2D loads idle, damage, attack,
/// die and walk).
/// </summary>
public class AnimaSprites : MonoBehaviour {
	public Sprite[] idleSprites, walkSprites, damageSprites, atkSprites, atk2Sprites, atk3Sprites, fallSprites, skill1Sprites, skill2Sprites, skill3Sprites;
	public Sprite[] dieSprites;
}
