using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player singleton, assigned in Awake. Update first runs the handler for state qa, then derives
/// the next state from flags set by keyboard, joystick or HeroControl2D buttons, so a press takes
/// effect from the next frame.
/// </summary>
public class Hero2D : MonoBehaviour {
	public static Hero2D instance;
	
	/*
	 *角色动画控制
	 */
	AnimaController animaController;
	public AnimaSprites pz;				//角色动画图片集合

	/*
	 * 角色状态控制
	 */
	public enum HeroState { A, a, B, b, C, c, D, d, E, e, F, f, FreezeSkill, DizzSkill }

	/// <summary>
	/// Update handles A idle, a walk, B combo, c contact hurt, D boss hit, d/E/e skills 1 to 3, and
	/// f death. C and b have no handler, so only the airborne code runs for them.
	/// </summary>
	public HeroState qa = HeroState.A;

	/*
	 *角色属性
	 */
	public HeroInfo qb = new HeroInfo();

	float hp;
	float mp;							//MP
	float hpMax;
	float mpMax;						//MPMax
	int skill1Damage;
	int skill2Damage;
	int skill3Damage;
	int skill1Cost;
	int skill2Cost;
	int skill3Cost;						//技能mp消耗值
	/*
	 *状态显示
	 */
	public Slider qh;
	public Slider qi;
	public Text qj;
	public Text qk;
	
	/*
	 *角色使用技能状态
	 */
	bool isDead;						//死亡状态
	bool isHurt;						//接触怪物受到伤害状态
	bool isBossHit;						//接收BOSS攻击
	public bool qo;
	public bool qp;
	public bool qq;
	public bool D, E;
	bool isJumping, effectSpawned;
	bool soundPlayed;
	public bool G, g;

	/*
	 *角色操作状态
	 */
	public bool d= true;

	/*
	 *角色操控
	 */
	public bool H, h, I, i;
	public bool J;
	public bool j;
	public bool K;
	public bool k;
	
	EasyJoystick joystick;
	//普攻触发和执行的次数
	public int qt;
	/// <summary>
	/// Holds one entry per attack press since the combo last ended. Its count picks the combo step,
	/// and it is cleared on the last frame of the current attack animation, or on landing.
	/// </summary>
	List<int> atkQueue = new List<int>();

	public float qu = 6, qv = 4;

	float jumpStartY;
	public Vector2 qx;
	public float qy = 10;
	public float qz;
	float atkRange = 1.8f;
	float effectAngle;
	float bulletAngle;
	float atkFrameCount;
	float atkSpeed = 10;
	
	Sprite[] atkSprites;Transform heroTransform;

	Rigidbody2D rigid;
	public Transform ri;
	public GameObject[] rj;
	public GameObject rk;
	public AudioSource rl;
	public AudioClip[] rm;
	public AudioClip[] rn;
	public AudioClip ro;
	public AudioClip rp;
	public AudioClip[] rq;
	public AudioClip rr;
	public AudioClip rs;
	public AudioClip[] rt;
	public AudioClip ru;
	AudioClip extraClip;

	private void Awake() {
		instance = this;
	}
	
	/*
	 * 初始化设置
	 */
	void Start() {
		heroTransform = transform;
		animaController = heroTransform.GetComponent<AnimaController>();
		rigid = heroTransform.GetComponent<Rigidbody2D>();
		joystick = GameObject.Find(ba.BA()).GetComponent<EasyJoystick>();
		atkSprites = pz.E;

		//默认英雄属性
		qb = HeroInfoManager2D.instance.GetHeroInfo();
		hp = qb.ry;
		mp = qb.rz;
		hpMax = qb.ry;
		mpMax = qb.rz;
		// These are fixed at Start from base attack: for example, B of 20 gives 60, 80 and 100.
		// SetStartInfo does not recompute them.
		skill1Damage = (int)(qb.B * 3);
		skill2Damage = (int)(qb.B * 4);
		skill3Damage = (int)(qb.B * 5);
		skill1Cost = SkillManager2D.instance.GetSkillInfoById(2001)._skillConsumptionMp;
		skill2Cost = SkillManager2D.instance.GetSkillInfoById(2002)._skillConsumptionMp;
		skill3Cost = SkillManager2D.instance.GetSkillInfoById(2003)._skillConsumptionMp;

		UpdateInfo();
	}
	
	void Update() {
		switch (qa) {
			case HeroState.A:
				OnIdle();
				break;
			case HeroState.a:
				OnWalk();
				break;
			case HeroState.B:
				OnAtk();
				break;
			case HeroState.c:
				OnDamage();
				break;
			case HeroState.D:
				OnBossDamage();
				break;
			case HeroState.d:
				OnSkill1();
				break;
			case HeroState.E:
				OnSkill2();
				break;
			case HeroState.e:
				OnSkill3();
				break;
			case HeroState.f:
				OnDie();
				break;
		}
		if (Input.GetKeyDown(KeyCode.R)) {
			CheckHP((int)hp);
		}

		// While control is locked (d false), the hero is forced idle and input is not read, unless
		// GameSetting.B is set.
		if (!GameSetting.B && !d) {
			qa = HeroState.A;
			return;
		}

		if (isDead) {
			qa = HeroState.f;
		} else {
			//角色可控
			var velocity = rigid.velocity;
			// E marks the hero as grounded. The checks run in priority order: contact hurt, boss
			// hit, combo, then skills 1 to 3.
			if (E) {
				OnHeroControl();
				if (isHurt) {
					qa = HeroState.c;
				} else if (isBossHit) {
					qa = HeroState.D;
				} else if (D) {
					qa = HeroState.B;
				} else if (qo) {
					qa = HeroState.d;
				} else if (qp) {
					qa = HeroState.E;
				} else if (qq) {
					qa = HeroState.e;
				}
			}
		}
		
		//起跳和降落动作
		if (!E) {
			// While airborne, gravity is applied by hand at qy per second, and horizontal speed is
			// replaced by qz each frame. Falling back to the take-off height snaps the hero there
			// and ends both the jump and any combo.
			Vector2 velocity = rigid.velocity;
			velocity.y -= qy * Time.deltaTime;
			// rk keeps the height recorded at take-off while following the hero's x.
			rk.transform.position = new Vector2(transform.localPosition.x, qx.y);

			TrunDiction();

			if (J) {
				J = false;
				effectSpawned = false;
				soundPlayed = false;
				qa = HeroState.C;
			}

			rigid.velocity = new Vector2(qz, velocity.y);
			if (heroTransform.localPosition.y <= jumpStartY) {
				heroTransform.localPosition = new Vector2(heroTransform.localPosition.x, jumpStartY);
				rk.transform.localPosition = new Vector3(0, 0, 0);
				isJumping = false;
				D = false;
				qt = 0;
				atkQueue.Clear();
				rigid.velocity = Vector2.zero;
			}
		}

		// Grounded state is re-evaluated only below y 0.5, so above that it keeps its last value.
		if (heroTransform.position.y < 0.5f) {
			if (isJumping) {
				E = false;
			} else {
				E = true;
			}
		}

		// The walkable band is y -2 to -0.5. The upper limit is skipped during a jump so the hero
		// can rise.
		if (heroTransform.position.y > -0.5f && !isJumping) {
			heroTransform.localPosition = new Vector2(heroTransform.position.x, -0.5f);
		}

		if (heroTransform.position.y < -2f) {
			heroTransform.localPosition = new Vector2(heroTransform.position.x, -2f);
		}

		// The joystick sets the facing flags and sets qz to ±4. A centred stick zeroes qz except
		// during a boss hit, so the knockback speed from OnLanding survives.
		if (joystick.JoystickAxis.x > 0) {
			H = true;
			h = false;
			qz = 4;
		}
		if (joystick.JoystickAxis.x < 0) {
			h = true;
			H = false;
			qz = -4;
		}
		if (joystick.JoystickAxis.x == 0) {
			H = false;
			h = false;
			if (!isBossHit) {
				qz = 0;
			}
		}
		//飞行控制
		if (joystick.JoystickAxis.y > 0.3f) {
			I = true;
		} else if (joystick.JoystickAxis.y < -0.3f) {
			i = true;
		} else {
			I = false;
			i = false;
		}

		// Keys are read after the joystick, so a held key overrides the stick in the same frame.
		if (Input.GetKey(KeyCode.D)) {
			H = true;
			qz = 4;
		}
		if (Input.GetKeyUp(KeyCode.D)) {
			H = false;
			if (!isBossHit) {
				qz = 0;
			}
		}
		if (Input.GetKey(KeyCode.A)) {
			h = true;
			qz = -4;
		}
		if (Input.GetKeyUp(KeyCode.A)) {
			h = false;
			if (!isBossHit) {
				qz = 0;
			}
		}
		if (Input.GetKey(KeyCode.W)) {
			I = true;
		}
		if (Input.GetKeyUp(KeyCode.W)) {
			I = false;
		}
		if (Input.GetKey(KeyCode.S)) {
			i = true;
		}
		if (Input.GetKeyUp(KeyCode.S)) {
			i = false;
		}
		
		if (Input.GetKeyDown(KeyCode.J)) {
			J = true;
		}
		if (Input.GetKeyDown(KeyCode.U)) {
			j = true;
		}
		if (Input.GetKeyDown(KeyCode.I)) {
			K = true;
		}
		if (Input.GetKeyDown(KeyCode.O)) {
			k = true;
		}
		
		// A localScale.x of -1 means facing left. Effect and bullet rotations flip by 180 to
		// match.
		if (heroTransform.localScale.x == -1) {
			G = true;
			bulletAngle = 180;
			effectAngle = 180;
		} else {
			G = false;
			bulletAngle = 0;
			effectAngle = 0;
		}
	}

	/*
	 * 英雄是可被控制的
	 */
	void OnHeroControl() {
		// Movement happens only outside a combo and when no skill runs. The attack and skill
		// requests below are still accepted.
		if (!D) {
			if (qo||qp||qq) {
				return;
			}
			if (!d) {
				return;
			}
			if (H) {
				heroTransform.Translate(Vector3.right * qv * Time.deltaTime);
				qa = HeroState.a;
				SetDirction(1);
			}
			if (h) {
				heroTransform.Translate(Vector3.left * qv * Time.deltaTime);
				qa = HeroState.a;
				SetDirction(-1);
			}
			if (!h && !H) {
				qa = HeroState.A;
			}

			if (I) {
				heroTransform.Translate(Vector3.up * qv * 0.8f * Time.deltaTime);
				qa = HeroState.a;
			}
			if (i) {
				heroTransform.Translate(Vector3.down * qv * 0.8f *Time.deltaTime);
				qa = HeroState.a;
			}
		}

		// Presses made during a combo also count, extending it to the next step.
		if (J) {
			soundPlayed = false;
			D = true;
			effectSpawned = false;
			g = false;
			qt++;
			atkQueue.Add(qt);
			J = false;
		}

		// A skill needs enough MP and no other skill active, and MP is charged at activation. A
		// request that fails stays set and fires once MP suffices.
		if (j && canSkill(skill1Cost)&&!qo&&!qp&&!qq) {
			qo = true;
			j = false;

			soundPlayed = false;
			effectSpawned = false;
			g = false;
			CostMP(skill1Cost);
		}
		if (K && canSkill(skill2Cost)&&!qo&&!qp&&!qq) {
			qp = true;
			K = false;

			soundPlayed = false;
			effectSpawned = false;
			g = false;
			CostMP(skill2Cost);
		}
		if (k && canSkill(skill3Cost) && !qo && !qp && !qq) {
			qq = true;
			k = false;

			soundPlayed = false;
			effectSpawned = false;
			g = false;
			CostMP(skill3Cost);
		}
	}
	
	void OnIdle() {
		animaController.Play(pz.A, 10);
	}
	
	void OnWalk() {
		animaController.Play(pz.C, 10);
	}
	
	void OnAtk() {
		if (isBossHit) {
			//攻击时如果受到攻击则被攻击打断攻击
			qa = HeroState.D;
		}

		// The combo ends when the current animation reaches its last frame. Queue, counter and
		// speed are then reset.
		if (animaController.spriteIndex == atkFrameCount - 1) {
			D = false;
			soundPlayed = false;
			qa = HeroState.A;
			qt = 0;
			atkQueue.Clear();
			atkSpeed = 10;
		}
		
		if (atkQueue.Count == 1) {
			atkSprites = pz.E;
			atkFrameCount = pz.E.Length;
			atkSpeed = 10;
		}
		// Step 2 swaps to pz.e only once the first swing is half through: an 8-frame pz.E switches
		// at frame 4.
		if (atkQueue.Count == 2) {
			atkSpeed = 10;
			if (animaController.spriteIndex >= pz.E.Length / 2) {
				atkSprites = pz.e;
				atkFrameCount = pz.e.Length;
			}
		}
		// Third and later presses play pz.F, and the combo frames speed up to 18.
		if (atkQueue.Count >= 3) {
			atkSpeed = 18;
			if (animaController.spriteIndex >= pz.e.Length / 2) {
				atkSprites = pz.F;
				atkFrameCount = pz.F.Length;
			}
		}

		animaController.Play(atkSprites, atkSpeed);
		
		// PlaySound plays only once until soundPlayed is cleared, so frame 2 re-arms it for the
		// hit sound.
		if (animaController.spriteIndex == 1) {
			PlaySound(rn[0]);
		}
		if (animaController.spriteIndex == 2) {
			soundPlayed = false;
		}

		// The hit frame differs per animation: 3 for pz.E, 4 for pz.e, 6 for pz.F.
		if (animaController.spriteIndex == 3 && atkSprites == pz.E) {
			MakeAtk(qb.B);
			PlaySound(rt[Random.Range(0, rt.Length)]);
		}
		if (animaController.spriteIndex == 4 && atkSprites == pz.e) {
			MakeAtk(qb.B);
			PlaySound(rt[Random.Range(0, rt.Length)]);
		}
		
		if (animaController.spriteIndex == 6 && atkSprites == pz.F) {
			MakeAtk(qb.B);
			PlaySound(ru);
		}

		TrunDiction();
	}

	/// <summary>
	/// The radius is 4.3 in skill 1, 1.8 for up to three queued presses, and 2.8 beyond that.
	/// </summary>
	void MakeAtk(int value) {
		float atkr=0;
		if (qa == HeroState.d) {
			atkr = atkRange+2.5f;
		} else if (atkQueue.Count <= 3) {
			atkr = atkRange;
		} else {
			atkr = atkRange + 1;
		}

		// g limits the overlap test to once per swing. It is set only when the circle found
		// something, and it is cleared on each new press or skill and before skill 1's second hit.
		if (g) {
			return;
		}
		Collider2D[] cols = Physics2D.OverlapCircleAll(heroTransform.position, atkr);
		
		if (cols.Length > 0) {
			g = true;
			for (int i = 0; i < cols.Length; i++) {
				float dis = Vector2.Distance(heroTransform.position, cols[i].transform.position);
				// A positive disx means the target is left of the hero. Only targets on the facing
				// side take the normal hit.
				float disx = heroTransform.position.x - cols[i].transform.position.x;
				if (cols[i].tag == Tags.Enemy) {
					// In skill 1, every tagged target in range also gets skill1Damage, whichever
					// way the hero faces.
					if (qo) {
						cols[i].gameObject.SendMessage(ba.Ba(), skill1Damage);
					}

					if (G) {
						if (disx > 0 && dis < atkr) {
							Instantiate(rj[2], cols[i].transform.position + new Vector3(0, 0.8f, 0), Quaternion.Euler(0f,0f,effectAngle));
							// From the fourth press on, a different message is sent. Here >= 4 and
							// > 3 agree for integer counts.
							if (atkQueue.Count >= 4) {
								cols[i].gameObject.SendMessage(ba.Ba(), qb.B);
							} else {
								cols[i].gameObject.SendMessage(ba.BB(), qb.B);
							}
						}
					} else {
						if (disx < 0 && dis < atkr) {
							Instantiate(rj[2], cols[i].transform.position + new Vector3(0, 0.8f, 0), Quaternion.Euler(0f, 0f, effectAngle));
							if (atkQueue.Count > 3) {
								cols[i].gameObject.SendMessage(ba.Ba(), qb.B);
							}
							else {
								cols[i].gameObject.SendMessage(ba.BB(), qb.B);
							}
						}
					}
				}
			}
		}
		//不播放普通攻击特效
		if (qo) {
			return;
		}
		// One slash effect is spawned per swing, using the larger prefab rj[1] after more than
		// three presses.
		if (!effectSpawned) {
			effectSpawned = true;
			if (atkQueue.Count <= 3) {
				Instantiate(rj[0], ri.position, Quaternion.Euler(0f,0f, effectAngle));
			}
			else {
				Instantiate(rj[1], ri.position, Quaternion.Euler(0f, 0f, effectAngle));
			}
		}
	}

	void MakeAtk(float value) {
		MakeAtk((int)value);
	}
	
	void OnDamage() {
		animaController.Play(pz.D, 10);
		// G true means facing left, so the nudge pushes the hero backwards.
		if (animaController.spriteIndex == 1) {
			if (G) {
				heroTransform.position += new Vector3(0.01f, 0, 0);
			} else {
				heroTransform.position -= new Vector3(0.01f, 0, 0);
			}
		}
		else if (animaController.spriteIndex == pz.D.Length - 1) {
			isHurt = false;
			qa = HeroState.A;
		}
	}
	
	void OnBossDamage() {
		OnLanding();
	}
	
	void OnDie() {
		OnLanding();
	}
	
	/// <summary>
	/// Shared by boss hit and death. Frame 1 launches the hero backwards and switches to state b,
	/// so the airborne code carries the fall. The last frame freezes the animation and locks
	/// control.
	/// </summary>
	void OnLanding() {
		Vector2 velocity = rigid.velocity;
		animaController.Play(pz.c, 10);
		//触发的时候是否执行落地
		if (animaController.spriteIndex == 1) {
			//跳跃高度

			if (!isJumping) {
				if (G) {
					qz = 5;
				} else {
					qz = -5;
				}
				
				// With qu at 6, the upward impulse is 10.
				rigid.AddForce(new Vector2(qz, qu + 4), ForceMode2D.Impulse);
				isJumping = true;
				//记录跳跃前高度
				jumpStartY = heroTransform.localPosition.y;
				
				qx = rk.transform.position;
				qa = HeroState.b;
			}
		} else if (animaController.spriteIndex == pz.c.Length - 1) {
			animaController.A.sprite = pz.c[pz.c.Length - 1];
			animaController.Stop();

			d = false;
			if (!isDead) {
				// Control returns after 0.5 s through the method named by ba.aT().
				Invoke(ba.aT(), 0.5f);
			} else {
				GameManager2D.instance.OnHeroDie();
			}
		}
	}
	
	void GetUp() {
		d = true;
		animaController.Start();
		isBossHit = false;
	}
	
	/// <summary>
	/// Places the hero 3 units left of the camera and refills HP and MP. It also drops every
	/// pending input and skill flag, so nothing queued before death fires.
	/// </summary>
	public void OnRelive() {
		Transform cam = Camera.main.transform;
		heroTransform.localPosition = new Vector3(cam.position.x - 3, -1.45f, 0);
		hp = hpMax;
		mp = mpMax;
		UpdateInfo();
		
		isDead = false;
		d = true;
		qa = HeroState.A;
		
		isHurt = false;
		qo = false;
		qp = false;
		qq = false;
		j = false;
		K = false;
		k = false;
		isBossHit = false;
		J = false;
		
		animaController.Start();
	}
	
	//触发怪物接触伤害
	public void TakeDamage(float value) {
		// The hero takes no damage during a skill. isHurt blocks further contact hits until the
		// hurt animation ends.
		if (qo || qp || qq) {
			return;
		}

		if (!isHurt) {
			isHurt = true;
			CheckHP((int)value);
		}
	}

	/// <summary>
	/// Defence is a percentage cut: a value of 50 with b at 20 gives 40. A b of 100 or more gives
	/// 0, which is shown in green. A dead hero takes nothing.
	/// </summary>
	void CheckHP(int value) {
		if (hp > 0) {
			//防御减伤
			value = (int)(value * (1 - qb.b * 0.01f));
			value = Ixlezo.ClampMin(value, 0);
			CostHP(value);
			if (value == 0) {
				Tips.DrawTextForHero(ba.BC(), (Vector2)(transform.position + new Vector3(0, 0.5f, 0)), TweenType.B, Color.green);
			} else {
				Tips.DrawTextForHero(ba.at()+value, (Vector2)(transform.position + new Vector3(0, 0.5f, 0)), TweenType.B);
			}

			GameManager2D.PlaySound(rs);
			
			if (hp <= 0) {
				isDead = true;
				GameManager2D.PlaySound(rr);
			}
		}
	}
	
	//触发BOSS攻击的大伤害
	public void TakeBigDamage(int value) {
		if (qo || qp || qq) {
			return;
		}
		// Unlike contact damage, every boss hit lands, even while the hero is already knocked
		// back.
		if (!isBossHit) {
			isBossHit = true;
		}
		CheckHP(value);
	}
	
	/*
	 * 设置方向
	 */
	void SetDirction(int dict) {
		heroTransform.localScale = new Vector2(dict, 1);
	}
	
	//默认朝向
	void TrunDiction() {
		if (h) {
			SetDirction(-1);
		}
		if (H) {
			SetDirction(1);
		}
	}

	/*
	 * 判断MP是否足够释放技能
	 */
	public bool canSkill(int costMp) {
		if (mp >= costMp) {
			return true;
		}
		return false;
	}
	
	public void UpdateInfo() {
		qh.value = hp / hpMax;
		qi.value = mp / mpMax;
		
		qj.text = hp + ba.v() + hpMax;
		qk.text = mp + ba.v() + mpMax;
		
		AttrWindow2D.instance.SetAttr(qb);
	}
	
	//设置初始属性
	public void SetStartInfo(HeroInfo info) {
		// Current HP and MP keep their values; only the maxima and the display change.
		qb = info;
		hpMax = info.ry;
		mpMax = info.rz;
		UpdateInfo();
	}
	
	public void CostHP(int value) {
		hp -= value;
		hp = Ixlezo.ClampMin(hp, 0f);
		UpdateInfo();
	}
	
	public void AddHP(int value) {
		hp += value;
		hp = Ixlezo.ClampMax(hp, hpMax);
		UpdateInfo();
	}
	
	public void CostMP(int value) {
		mp -= value;
		mp = Ixlezo.ClampMin(mp, 0f);
		UpdateInfo();
	}
	
	public void AddMP(int value) {
		mp += value;
		mp = Ixlezo.ClampMax(mp, mpMax);
		UpdateInfo();
	}
	
	void PlaySound(AudioClip _audio) {
		if (GameSetting.isPlayeSounds && !soundPlayed) {
			rl.PlayOneShot(_audio);
			soundPlayed = true;
		}
	}

	/*
	 *技能攻击操作 
	 */
	void OnSkill1() {
		TrunDiction();
		J = false;
		animaController.Play(pz.G, 25);
		
		// Clearing soundPlayed and g just before frames 3, 7 and 14 lets each of those frames play its
		// sound, and frames 3 and 7 each hit.
		if (animaController.spriteIndex == 2 || animaController.spriteIndex == 6 || animaController.spriteIndex == 13) {
			soundPlayed = false;
			g = false;
		}
		if (animaController.spriteIndex == 1) {
			PlaySound(rq[0]);
		} else if (animaController.spriteIndex == 3) {
			MakeAtk(qb.B * 3);
			PlaySound(rq[0]);
		} else if (animaController.spriteIndex == 7) {
			MakeAtk(qb.B * 3);
			PlaySound(rq[0]);
		} else if (animaController.spriteIndex == 14) {
			PlaySound(rq[0]);
		} else if (animaController.spriteIndex == pz.G.Length - 1) {
			qo = false;
			qp = false;
			qq = false;
			soundPlayed = false;
		}
	}
	
	//子弹
	void OnSkill2() {
		J = false;
		animaController.Play(pz.g, 15);
		if (animaController.spriteIndex == 1) {
			PlaySound(rn[1]);
		} else if (animaController.spriteIndex == 2) {
			soundPlayed = false;
		} else if (animaController.spriteIndex == 5) {
			PlaySound(rq[3]);
		} else if (animaController.spriteIndex == 7) {
			if (!effectSpawned) {
				Instantiate(rj[3], ri.transform.position + new Vector3(0.3f, -1.4f, 0), Quaternion.Euler(bulletAngle,0,bulletAngle));
				effectSpawned = true;
			}
		} else if (animaController.spriteIndex == pz.g.Length - 1) {
			qo = false;
			qp = false;
			qq = false;
			soundPlayed = false;
		}
	}
	
	//范围
	void OnSkill3() {
		var velocity = rigid.velocity;
		J = false;
		animaController.Play(pz.H, 15);
		if (animaController.spriteIndex == 1) {
			PlaySound(rn[1]);
			Map.instance.SetBgColor(Color.black);
		} else if (animaController.spriteIndex == 2) {
			soundPlayed = false;
		}
		if (animaController.spriteIndex == 3) {
			PlaySound(ro);
		} else if (animaController.spriteIndex == 4) {
			soundPlayed = false;
		} else if (animaController.spriteIndex == 6) {
			// Frame 6 jumps with twice the current horizontal speed. qq stays set, so the skill
			// state resumes after landing.
			if (!isJumping) {
				rigid.velocity = new Vector2(velocity.x * 2, qu);
				isJumping = true;
				jumpStartY = heroTransform.localPosition.y;
				qx = rk.transform.position;
				qa = HeroState.b;
			}
		} else if (animaController.spriteIndex == 7) {
			if (!effectSpawned) {

				GameObject skEffect0 = Instantiate(rj[4], heroTransform.position + new Vector3(-0.5f, 1.4f, 0), Quaternion.Euler(180f, 0f, 180f)) as GameObject;
				GameObject skEffect1 = Instantiate(rj[4], heroTransform.position + new Vector3(0.5f, 1.4f, 0), Quaternion.Euler(0, 0f, 0)) as GameObject;
				PlaySound(rq[4]);
				// A second pair of rj[4] effects follows after 0.1 s, via the method named by
				// ba.Bb().
				Invoke(ba.Bb(), 0.1f);
				effectSpawned = true;
			}
		} else if (animaController.spriteIndex == pz.H.Length - 1) {
			// Restores the background that was darkened on frame 1.
			Map.instance.SetBgColor(Color.white);
			qo = false;
			qp = false;
			qq = false;
			effectSpawned = false;
		}
	}
	
	/// <summary>
	/// This pair spawns 0.4 lower than the first pair, with speed set to 8.
	/// </summary>
	void Skill3Effect() {
		GameObject skEffect0 = Instantiate(rj[4], heroTransform.position + new Vector3(-0.5f, 1f, 0), Quaternion.Euler(180f, 0f, 180f)) as GameObject;
		GameObject skEffect1 = Instantiate(rj[4], heroTransform.position + new Vector3(0.5f, 1f, 0), Quaternion.Euler(0, 0f, 0)) as GameObject;
		skEffect0.GetComponent<SkillEffect01>().speed = 8;
		skEffect1.GetComponent<SkillEffect01>().speed = 8;
	}
}
