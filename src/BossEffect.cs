using UnityEngine;

/// <summary>
/// A boss's projectile: moves along its own right as SkillEffect01 does and hurts the hero it
/// touches.
/// </summary>
public class BossEffect : MonoBehaviour {

	public float speed = 4;
	public int damage = 20;

	void Update() {
		transform.Translate(Vector3.right * Time.deltaTime * speed);
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == Tags.Hero) {
			Hero2D.instance.TakeBigDamage(damage);
		}
	}
}
