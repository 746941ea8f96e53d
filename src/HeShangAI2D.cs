using UnityEngine;

/// <summary>
/// Each handler calls the base first. E limits a sound to one play, and d limits damage to one hit,
/// until they are reset.
/// </summary>
public class HeShangAI2D : Boss {
	private enum SkillState { Skill1, Skill2 }

	private bool isSkillChosen;
	private SkillState skillState;
	
	public override void OnAtk() {
		base.OnAtk();
		cn.Play(co.E, 10);
		if (cn.bp == 1) {
			if (dk.position.x < dj.position.x) {
				SetDrict(1);
			} else {
				SetDrict(-1);
			}
			if (!E) {
				GameManager2D.PlaySound(ea);
				E = true;
			}
		} else if (cn.bp == 2) {
			if (!d) {
				if (Ixlezo.GetDisY(dj.position, dk.position) < dg) {
					Hero2D.A.TakeDamage(G);
				}
				d = true;
			}
		} else if (cn.bp == co.E.Length - 1) {
			cr = Boss.BossState.A;
			cy = 0;
			E = false;
			d = false;
		}
	}

	public override void OnSkill() {
		base.OnSkill();
		if (!isSkillChosen) {
			// Range(0, 2) returns 0 or 1, giving an even choice that is kept until the skill's
			// last frame.
			if (UnityEngine.Random.Range(0, 2) == 1) {
				skillState = HeShangAI2D.SkillState.Skill1;
			} else {
				skillState = HeShangAI2D.SkillState.Skill2;
			}
			isSkillChosen = true;
		}
		
		switch (skillState) {
			case HeShangAI2D.SkillState.Skill1: Skill1();
				break;
			case HeShangAI2D.SkillState.Skill2: Skill2();
				break;
		}
	}
	
	public void Skill1() {
		cn.Play(co.G, 10);
		var velocity = cq.velocity;
		if (cn.bp == 1) {
			if (!E) {
				GameManager2D.PlaySound(ea);
				E = true;
			}
		} else if (cn.bp == 2) {
			E = false;

			if (!d) {
				Instantiate(dm[0], dl.position, Quaternion.Euler(0f, 0f, H));
				d = true;
			}
		} else if (cn.bp == 3) {
			d = false;
			E = false;
		} else if (cn.bp >= 5 && cn.bp <= 9) {
			// Frames 5 to 9 chase the hero. Horizontal speed equals the x gap and is recomputed
			// each frame, so the boss slows as it closes in. Frame 9 stops it.
			float disX = 0;
			disX = dj.position.x - dk.position.x;
			if (disX > 0) {
				SetDrict(1);
			} else {
				SetDrict(-1);
			}
			velocity.x = disX;
			
			Invoke(ba.aX(), 1.0f);

			if (!E) {
				GameManager2D.PlaySound(eb[0]);
				E = true;
			}

			if (!d) {
				if (dd < de + 1.0f && Ixlezo.GetDisY(dj.position, dk.position) < dg) {
					// G is cast before doubling: a G of 7.5 gives 14.
					Hero2D.A.TakeBigDamage((int)G * 2);
				}
				d = true;
			}
			if (cn.bp == 9) {
				velocity.x = 0;
			}
		} else if (cn.bp == co.G.Length - 1) {
			cr = Boss.BossState.A;
			d = false;
			E = false;
			isSkillChosen = false;
		}
		
		cq.velocity = velocity;
	}
	
	private void StopRotate() {
		if (cq.velocity.x != 0) {
			cq.velocity = Vector2.zero;
		}
	}
	
	public void Skill2() {
		cn.Play(co.g, 10);
		if (cn.bp == 1) {
			if (!E) {
				GameManager2D.PlaySound(ea);
				E = true;
			}
		} else if (cn.bp == 2) {
			E = false;
		} else if (cn.bp == 3) {
			if (!E) {
				GameManager2D.PlaySound(eb[1]);
				E = true;
			}
			// Unlike Skill1, this check has no vertical distance test.
			if (dd < de + 1.0f && !d) {
				Hero2D.A.TakeBigDamage((int)G * 2);
				d = true;
			}
		} else if (cn.bp == co.g.Length - 1) {
			cr = Boss.BossState.A;
			E = false;
			d = false;
			isSkillChosen = false;
		}
	}
}
