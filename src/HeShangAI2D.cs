/*
 * Runs a boss's attack and skill moves frame by frame, keyed on the animation frame index. Each
 * handler plays its sprite set, then acts when mAnimator.spriteIndex reaches a set frame. OnAtk
 * turns toward the hero, plays a sound, lands one hit if the hero is close enough vertically, and
 * returns to Idle on the last frame. OnSkill picks one of two skills at random and calls it each
 * frame until that skill's last frame clears the pick.
 */
using UnityEngine;

/// <summary>
/// Each handler calls the base first. playAudio limits a sound to one play, and attackOver limits
/// damage to one hit, until they are reset.
/// </summary>
public class HeShangAI2D : Boss {
	private enum SkillState { Skill1, Skill2 }

	/// <summary>
	/// Keeps the random pick across frames. It is cleared only on the last frame of Skill1 or
	/// Skill2, so one skill runs to its end.
	/// </summary>
	private bool isSkillChosen;
	private SkillState skillState;
	
	public override void OnAtk() {
		base.OnAtk();
		mAnimator.Play(animaSprites.atkSprites, 10);
		if (mAnimator.spriteIndex == 1) {
			if (selfTrans.position.x < hero.position.x) {
				SetDrict(1);
			} else {
				SetDrict(-1);
			}
			if (!playAudio) {
				GameManager2D.PlaySound(atkAudio);
				playAudio = true;
			}
		} else if (mAnimator.spriteIndex == 2) {
			if (!attackOver) {
				if (Ixlezo.GetDisY(hero.position, selfTrans.position) < atkRangeY) {
					Hero2D.instance.TakeDamage(atkPower);
				}
				attackOver = true;
			}
		} else if (mAnimator.spriteIndex == animaSprites.atkSprites.Length - 1) {
			bossState = BossState.Idle;
			atkTimer = 0;
			playAudio = false;
			attackOver = false;
		}
	}

	public override void OnSkill() {
		base.OnSkill();
		if (!isSkillChosen) {
			// The integer Range excludes its maximum, so this yields 0 or 1, giving each skill an
			// even chance.
			if (Random.Range(0, 2) == 1) {
				skillState = SkillState.Skill1;
			} else {
				skillState = SkillState.Skill2;
			}
			isSkillChosen = true;
		}
		
		switch (skillState) {
			case SkillState.Skill1: Skill1();
				break;
			case SkillState.Skill2: Skill2();
				break;
		}
	}
	
	public void Skill1() {
		mAnimator.Play(animaSprites.skill1Sprites, 10);
		// This velocity is read at the top and written back at the end, so only the branches below
		// change it.
		var velocity = rb2d.velocity;
		if (mAnimator.spriteIndex == 1) {
			if (!playAudio) {
				GameManager2D.PlaySound(atkAudio);
				playAudio = true;
			}
		} else if (mAnimator.spriteIndex == 2) {
			playAudio = false;

			if (!attackOver) {
				Instantiate(skillPrefabs[0], attackPos.position, Quaternion.Euler(0f, 0f, attackDir));
				attackOver = true;
			}
		} else if (mAnimator.spriteIndex == 3) {
			// Clearing attackOver here lets the charge on frames 5 to 9 hit, even after the
			// projectile spawned on frame 2.
			attackOver = false;
			playAudio = false;
		} else if (mAnimator.spriteIndex >= 5 && mAnimator.spriteIndex <= 9) {
			float disX = hero.position.x - selfTrans.position.x;
			if (disX > 0) {
				SetDrict(1);
			} else {
				SetDrict(-1);
			}
			// Speed equals the horizontal gap: a hero 3 units to the right gives 3, and the boss
			// slows as it closes in.
			velocity.x = disX;
			
			Invoke(ba.aX(), 1.0f);

			if (!playAudio) {
				GameManager2D.PlaySound(skillAudios[0]);
				playAudio = true;
			}

			if (!attackOver) {
				if (dis < atkRange + 1.0f && Ixlezo.GetDisY(hero.position, selfTrans.position) < atkRangeY) {
					// atkPower is cast before doubling: 7.5 gives 14.
					Hero2D.instance.TakeBigDamage((int)atkPower * 2);
					attackOver = true;
				}
			}
			if (mAnimator.spriteIndex == 9) {
				velocity.x = 0;
			}
		} else if (mAnimator.spriteIndex == animaSprites.skill1Sprites.Length - 1) {
			bossState = BossState.Idle;
			attackOver = false;
			playAudio = false;
			isSkillChosen = false;
		}
		
		rb2d.velocity = velocity;
	}
	
	private void StopRotate() {
		if (rb2d.velocity.x != 0) {
			rb2d.velocity = Vector2.zero;
		}
	}
	
	public void Skill2() {
		mAnimator.Play(animaSprites.skill2Sprites, 10);
		if (mAnimator.spriteIndex == 1) {
			if (!playAudio) {
				GameManager2D.PlaySound(atkAudio);
				playAudio = true;
			}
		} else if (mAnimator.spriteIndex == 2) {
			playAudio = false;
		} else if (mAnimator.spriteIndex == 3) {
			if (!playAudio) {
				GameManager2D.PlaySound(skillAudios[1]);
				playAudio = true;
			}
			if (dis < atkRange + 1.0f && !attackOver) {
				Hero2D.instance.TakeBigDamage((int)atkPower * 2);
				attackOver = true;
			}
		} else if (mAnimator.spriteIndex == animaSprites.skill2Sprites.Length - 1) {
			bossState = BossState.Idle;
			playAudio = false;
			attackOver = false;
			isSkillChosen = false;
		}
	}
}
