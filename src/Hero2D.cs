using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player singleton, assigned in Awake. Update first runs the handler for myHeroState, then derives
/// the next state from flags set by keyboard, joystick or HeroControl2D buttons, so a press takes
/// effect from the next frame.
/// </summary>
public class Hero2D : MonoBehaviour {
	public static Hero2D instance;
	
	/*
	 *角色动画控制
	 */
	AnimaController animaController;
	public AnimaSprites animaSprites;				//角色动画图片集合

	/*
	 * 角色状态控制
	 */
	public enum HeroState { A, a, B, b, C, c, D, d, E, e, F, f, FreezeSkill, DizzSkill }

	/// <summary>
	/// Update handles A idle, a walk, B combo, c contact hurt, D boss hit, d/E/e skills 1 to 3, and
	/// f death. C and b have no handler, so only the airborne code runs for them.
	/// </summary>
	public HeroState myHeroState = HeroState.A;

	/*
	 *角色属性
	 */
	public HeroInfo hero2Dvar = new HeroInfo();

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
	public Slider hpSlider;
	public Slider mpSlider;
	public Text hpText;
	public Text mpText;
	
	/*
	 *角色使用技能状态
	 */
	bool isDead;						//死亡状态
	bool isHurt;						//接触怪物受到伤害状态
	bool isBossHit;						//接收BOSS攻击
	public bool isSkill1;
	public bool isSkill2;
	public bool isSkill3;
	public bool isAtk, isGround;
	bool isJumping, effectSpawned;
	bool soundPlayed;
	public bool faceLeft, hasHit;

	/*
	 *角色操作状态
	 */
	public bool canMove= true;

	/*
	 *角色操控
	 */
	public bool moveRight, moveLeft, moveUp, moveDown;
	public bool atkPressed;
	public bool skill1Pressed;
	public bool skill2Pressed;
	public bool skill3Pressed;
	
	EasyJoystick joystick;
	//普攻触发和执行的次数
	public int atkCount;
	/// <summary>
	/// Holds one entry per attack press since the combo last ended. Its count picks the combo step,
	/// and it is cleared on the last frame of the current attack animation, or on landing.
	/// </summary>
	List<int> atkQueue = new List<int>();

	public float jumpForce = 6, moveSpeed = 4;

	float jumpStartY;
	public Vector2 shadowPos;
	public float gravity = 10;
	public float speedX;
	float atkRange = 1.8f;
	float effectAngle;
	float bulletAngle;
	float atkFrameCount;
	float atkSpeed = 10;
	
	Sprite[] currAtkSprites;Transform heroTransform;

	Rigidbody2D rigid;
	public Transform attackPos;
	public GameObject[] effectPrefabs;
	public GameObject shadow;
	public AudioSource audioSource;
	public AudioClip[] rm;
	public AudioClip[] swingAudios;
	public AudioClip skill3Audio;
	public AudioClip rp;
	public AudioClip[] skillAudios;
	public AudioClip dieAudio;
	public AudioClip hurtAudio;
	public AudioClip[] hitAudios;
	public AudioClip bigHitAudio;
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
		currAtkSprites = animaSprites.atkSprites;

		//默认英雄属性
		hero2Dvar = HeroInfoManager2D.instance.GetHeroInfo();
		hp = hero2Dvar.hp;
		mp = hero2Dvar.mp;
		hpMax = hero2Dvar.hp;
		mpMax = hero2Dvar.mp;
		// These are fixed at Start from base attack: for example, an exAtk of 20 gives 60, 80 and 100.
		// SetStartInfo does not recompute them.
		skill1Damage = (int)(hero2Dvar.exAtk * 3);
		skill2Damage = (int)(hero2Dvar.exAtk * 4);
		skill3Damage = (int)(hero2Dvar.exAtk * 5);
		skill1Cost = SkillManager2D.instance.GetSkillInfoById(2001)._skillConsumptionMp;
		skill2Cost = SkillManager2D.instance.GetSkillInfoById(2002)._skillConsumptionMp;
		skill3Cost = SkillManager2D.instance.GetSkillInfoById(2003)._skillConsumptionMp;

		UpdateInfo();
	}
	
	void Update() {
		switch (myHeroState) {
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

		// While control is locked (canMove false), the hero is forced idle and input is not read, unless
		// GameSetting.B is set.
		if (!GameSetting.B && !canMove) {
			myHeroState = HeroState.A;
			return;
		}

		if (isDead) {
			myHeroState = HeroState.f;
		} else {
			//角色可控
			// isGround marks the hero as grounded. The checks run in priority order: contact hurt, boss
			// hit, combo, then skills 1 to 3.
			if (isGround) {
				OnHeroControl();
				if (isHurt) {
					myHeroState = HeroState.c;
				} else if (isBossHit) {
					myHeroState = HeroState.D;
				} else if (isAtk) {
					myHeroState = HeroState.B;
				} else if (isSkill1) {
					myHeroState = HeroState.d;
				} else if (isSkill2) {
					myHeroState = HeroState.E;
				} else if (isSkill3) {
					myHeroState = HeroState.e;
				}
			}
		}
		
		//起跳和降落动作
		if (!isGround) {
			// While airborne, gravity is applied by hand (gravity units per second), and horizontal speed is
			// replaced by speedX each frame. Falling back to the take-off height snaps the hero there
			// and ends both the jump and any combo.
			Vector2 velocity = rigid.velocity;
			velocity.y -= gravity * Time.deltaTime;
			// shadow keeps the height recorded at take-off while following the hero's x.
			shadow.transform.position = new Vector2(transform.localPosition.x, shadowPos.y);

			TrunDiction();

			if (atkPressed) {
				atkPressed = false;
				effectSpawned = false;
				soundPlayed = false;
				myHeroState = HeroState.C;
			}

			rigid.velocity = new Vector2(speedX, velocity.y);
			if (heroTransform.localPosition.y <= jumpStartY) {
				heroTransform.localPosition = new Vector2(heroTransform.localPosition.x, jumpStartY);
				shadow.transform.localPosition = new Vector3(0, 0, 0);
				isJumping = false;
				isAtk = false;
				atkCount = 0;
				atkQueue.Clear();
				rigid.velocity = Vector2.zero;
			}
		}

		// Grounded state is re-evaluated only below y 0.5, so above that it keeps its last value.
		if (heroTransform.position.y < 0.5f) {
			if (isJumping) {
				isGround = false;
			} else {
				isGround = true;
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

		// The joystick sets the facing flags and sets speedX to ±moveSpeed. A centred stick zeroes speedX except
		// during a boss hit, so the knockback speed from OnLanding survives.
		if (joystick.JoystickAxis.x > 0) {
			moveRight = true;
			moveLeft = false;
			speedX = moveSpeed;
		}
		if (joystick.JoystickAxis.x < 0) {
			moveLeft = true;
			moveRight = false;
			speedX = -moveSpeed;
		}
		if (joystick.JoystickAxis.x == 0) {
			moveRight = false;
			moveLeft = false;
			if (!isBossHit) {
				speedX = 0;
			}
		}
		//飞行控制
		if (joystick.JoystickAxis.y > 0.3f) {
			moveUp = true;
		} else if (joystick.JoystickAxis.y < -0.3f) {
			moveDown = true;
		} else {
			moveUp = false;
			moveDown = false;
		}

		// Keys are read after the joystick, so a held key overrides the stick in the same frame.
		if (Input.GetKey(KeyCode.D)) {
			moveRight = true;
			speedX = moveSpeed;
		}
		if (Input.GetKeyUp(KeyCode.D)) {
			moveRight = false;
			if (!isBossHit) {
				speedX = 0;
			}
		}
		if (Input.GetKey(KeyCode.A)) {
			moveLeft = true;
			speedX = -moveSpeed;
		}
		if (Input.GetKeyUp(KeyCode.A)) {
			moveLeft = false;
			if (!isBossHit) {
				speedX = 0;
			}
		}
		if (Input.GetKey(KeyCode.W)) {
			moveUp = true;
		}
		if (Input.GetKeyUp(KeyCode.W)) {
			moveUp = false;
		}
		if (Input.GetKey(KeyCode.S)) {
			moveDown = true;
		}
		if (Input.GetKeyUp(KeyCode.S)) {
			moveDown = false;
		}
		
		if (Input.GetKeyDown(KeyCode.J)) {
			atkPressed = true;
		}
		if (Input.GetKeyDown(KeyCode.U)) {
			skill1Pressed = true;
		}
		if (Input.GetKeyDown(KeyCode.I)) {
			skill2Pressed = true;
		}
		if (Input.GetKeyDown(KeyCode.O)) {
			skill3Pressed = true;
		}
		
		// A localScale.x of -1 means facing left. Effect and bullet rotations flip by 180 to
		// match.
		if (heroTransform.localScale.x == -1) {
			faceLeft = true;
			bulletAngle = 180;
			effectAngle = 180;
		} else {
			faceLeft = false;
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
		if (!isAtk) {
			if (isSkill1||isSkill2||isSkill3) {
				return;
			}
			if (!canMove) {
				return;
			}
			if (moveRight) {
				heroTransform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
				myHeroState = HeroState.a;
				SetDirction(1);
			}
			if (moveLeft) {
				heroTransform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
				myHeroState = HeroState.a;
				SetDirction(-1);
			}
			if (!moveLeft && !moveRight) {
				myHeroState = HeroState.A;
			}

			if (moveUp) {
				heroTransform.Translate(Vector3.up * moveSpeed * 0.8f * Time.deltaTime);
				myHeroState = HeroState.a;
			}
			if (moveDown) {
				heroTransform.Translate(Vector3.down * moveSpeed * 0.8f *Time.deltaTime);
				myHeroState = HeroState.a;
			}
		}

		// Presses made during a combo also count, extending it to the next step.
		if (atkPressed) {
			soundPlayed = false;
			isAtk = true;
			effectSpawned = false;
			hasHit = false;
			atkCount++;
			atkQueue.Add(atkCount);
			atkPressed = false;
		}

		// A skill needs enough MP and no other skill active, and MP is charged at activation. A
		// request that fails stays set and fires once MP suffices.
		if (skill1Pressed && canSkill(skill1Cost)&&!isSkill1&&!isSkill2&&!isSkill3) {
			isSkill1 = true;
			skill1Pressed = false;

			soundPlayed = false;
			effectSpawned = false;
			hasHit = false;
			CostMP(skill1Cost);
		}
		if (skill2Pressed && canSkill(skill2Cost)&&!isSkill1&&!isSkill2&&!isSkill3) {
			isSkill2 = true;
			skill2Pressed = false;

			soundPlayed = false;
			effectSpawned = false;
			hasHit = false;
			CostMP(skill2Cost);
		}
		if (skill3Pressed && canSkill(skill3Cost) && !isSkill1 && !isSkill2 && !isSkill3) {
			isSkill3 = true;
			skill3Pressed = false;

			soundPlayed = false;
			effectSpawned = false;
			hasHit = false;
			CostMP(skill3Cost);
		}
	}
	
	void OnIdle() {
		animaController.Play(animaSprites.idleSprites, 10);
	}
	
	void OnWalk() {
		animaController.Play(animaSprites.walkSprites, 10);
	}
	
	void OnAtk() {
		if (isBossHit) {
			//攻击时如果受到攻击则被攻击打断攻击
			myHeroState = HeroState.D;
		}

		// The combo ends when the current animation reaches its last frame. Queue, counter and
		// speed are then reset.
		if (animaController.spriteIndex == atkFrameCount - 1) {
			isAtk = false;
			soundPlayed = false;
			myHeroState = HeroState.A;
			atkCount = 0;
			atkQueue.Clear();
			atkSpeed = 10;
		}
		
		if (atkQueue.Count == 1) {
			currAtkSprites = animaSprites.atkSprites;
			atkFrameCount = animaSprites.atkSprites.Length;
			atkSpeed = 10;
		}
		// Step 2 swaps to the second attack only once the first swing is half through: an 8-frame first attack switches
		// at frame 4.
		if (atkQueue.Count == 2) {
			atkSpeed = 10;
			if (animaController.spriteIndex >= animaSprites.atkSprites.Length / 2) {
				currAtkSprites = animaSprites.atk2Sprites;
				atkFrameCount = animaSprites.atk2Sprites.Length;
			}
		}
		// Third and later presses play the third attack, and the combo frames speed up to 18.
		if (atkQueue.Count >= 3) {
			atkSpeed = 18;
			if (animaController.spriteIndex >= animaSprites.atk2Sprites.Length / 2) {
				currAtkSprites = animaSprites.atk3Sprites;
				atkFrameCount = animaSprites.atk3Sprites.Length;
			}
		}

		animaController.Play(currAtkSprites, atkSpeed);
		
		// PlaySound plays only once until soundPlayed is cleared, so frame 2 re-arms it for the
		// hit sound.
		if (animaController.spriteIndex == 1) {
			PlaySound(swingAudios[0]);
		}
		if (animaController.spriteIndex == 2) {
			soundPlayed = false;
		}

		// The hit frame differs per animation: 3 for the first attack, 4 for the second, 6 for the third.
		if (animaController.spriteIndex == 3 && currAtkSprites == animaSprites.atkSprites) {
			MakeAtk(hero2Dvar.exAtk);
			PlaySound(hitAudios[Random.Range(0, hitAudios.Length)]);
		}
		if (animaController.spriteIndex == 4 && currAtkSprites == animaSprites.atk2Sprites) {
			MakeAtk(hero2Dvar.exAtk);
			PlaySound(hitAudios[Random.Range(0, hitAudios.Length)]);
		}
		
		if (animaController.spriteIndex == 6 && currAtkSprites == animaSprites.atk3Sprites) {
			MakeAtk(hero2Dvar.exAtk);
			PlaySound(bigHitAudio);
		}

		TrunDiction();
	}

	/// <summary>
	/// The radius is 4.3 in skill 1, 1.8 for up to three queued presses, and 2.8 beyond that.
	/// </summary>
	void MakeAtk(int value) {
		float atkr=0;
		if (myHeroState == HeroState.d) {
			atkr = atkRange+2.5f;
		} else if (atkQueue.Count <= 3) {
			atkr = atkRange;
		} else {
			atkr = atkRange + 1;
		}

		// hasHit limits the overlap test to once per swing. It is set only when the circle found
		// something, and it is cleared on each new press or skill and before skill 1's second hit.
		if (hasHit) {
			return;
		}
		Collider2D[] cols = Physics2D.OverlapCircleAll(heroTransform.position, atkr);
		
		if (cols.Length > 0) {
			hasHit = true;
			for (int i = 0; i < cols.Length; i++) {
				float dis = Vector2.Distance(heroTransform.position, cols[i].transform.position);
				// A positive disx means the target is left of the hero. Only targets on the facing
				// side take the normal hit.
				float disx = heroTransform.position.x - cols[i].transform.position.x;
				if (cols[i].tag == Tags.Enemy) {
					// In skill 1, every tagged target in range also gets skill1Damage, whichever
					// way the hero faces.
					if (isSkill1) {
						cols[i].gameObject.SendMessage(ba.Ba(), skill1Damage);
					}

					if (faceLeft) {
						if (disx > 0 && dis < atkr) {
							Instantiate(effectPrefabs[2], cols[i].transform.position + new Vector3(0, 0.8f, 0), Quaternion.Euler(0f,0f,effectAngle));
							// From the fourth press on, a different message is sent. Here >= 4 and
							// > 3 agree for integer counts.
							if (atkQueue.Count >= 4) {
								cols[i].gameObject.SendMessage(ba.Ba(), hero2Dvar.exAtk);
							} else {
								cols[i].gameObject.SendMessage(ba.BB(), hero2Dvar.exAtk);
							}
						}
					} else {
						if (disx < 0 && dis < atkr) {
							Instantiate(effectPrefabs[2], cols[i].transform.position + new Vector3(0, 0.8f, 0), Quaternion.Euler(0f, 0f, effectAngle));
							if (atkQueue.Count > 3) {
								cols[i].gameObject.SendMessage(ba.Ba(), hero2Dvar.exAtk);
							}
							else {
								cols[i].gameObject.SendMessage(ba.BB(), hero2Dvar.exAtk);
							}
						}
					}
				}
			}
		}
		//不播放普通攻击特效
		if (isSkill1) {
			return;
		}
		// One slash effect is spawned per swing, using the larger prefab effectPrefabs[1] after more than
		// three presses.
		if (!effectSpawned) {
			effectSpawned = true;
			if (atkQueue.Count <= 3) {
				Instantiate(effectPrefabs[0], attackPos.position, Quaternion.Euler(0f,0f, effectAngle));
			}
			else {
				Instantiate(effectPrefabs[1], attackPos.position, Quaternion.Euler(0f, 0f, effectAngle));
			}
		}
	}

	void MakeAtk(float value) {
		MakeAtk((int)value);
	}
	
	void OnDamage() {
		animaController.Play(animaSprites.damageSprites, 10);
		// faceLeft true means facing left, so the nudge pushes the hero backwards.
		if (animaController.spriteIndex == 1) {
			if (faceLeft) {
				heroTransform.position += new Vector3(0.01f, 0, 0);
			} else {
				heroTransform.position -= new Vector3(0.01f, 0, 0);
			}
		}
		else if (animaController.spriteIndex == animaSprites.damageSprites.Length - 1) {
			isHurt = false;
			myHeroState = HeroState.A;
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
		animaController.Play(animaSprites.fallSprites, 10);
		//触发的时候是否执行落地
		if (animaController.spriteIndex == 1) {
			//跳跃高度

			if (!isJumping) {
				if (faceLeft) {
					speedX = 5;
				} else {
					speedX = -5;
				}
				
				// With jumpForce at 6, the upward impulse is 10.
				rigid.AddForce(new Vector2(speedX, jumpForce + 4), ForceMode2D.Impulse);
				isJumping = true;
				//记录跳跃前高度
				jumpStartY = heroTransform.localPosition.y;
				
				shadowPos = shadow.transform.position;
				myHeroState = HeroState.b;
			}
		} else if (animaController.spriteIndex == animaSprites.fallSprites.Length - 1) {
			animaController.spriteRenderer.sprite = animaSprites.fallSprites[animaSprites.fallSprites.Length - 1];
			animaController.Stop();

			canMove = false;
			if (!isDead) {
				// Control returns after 0.5 s through the method named by ba.aT().
				Invoke(ba.aT(), 0.5f);
			} else {
				GameManager2D.instance.OnHeroDie();
			}
		}
	}
	
	void GetUp() {
		canMove = true;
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
		canMove = true;
		myHeroState = HeroState.A;
		
		isHurt = false;
		isSkill1 = false;
		isSkill2 = false;
		isSkill3 = false;
		skill1Pressed = false;
		skill2Pressed = false;
		skill3Pressed = false;
		isBossHit = false;
		atkPressed = false;
		
		animaController.Start();
	}
	
	//触发怪物接触伤害
	public void TakeDamage(float value) {
		// The hero takes no damage during a skill. isHurt blocks further contact hits until the
		// hurt animation ends.
		if (isSkill1 || isSkill2 || isSkill3) {
			return;
		}

		if (!isHurt) {
			isHurt = true;
			CheckHP((int)value);
		}
	}

	/// <summary>
	/// Defence is a percentage cut: a value of 50 with def at 20 gives 40. A def of 100 or more gives
	/// 0, which is shown in green. A dead hero takes nothing.
	/// </summary>
	void CheckHP(int value) {
		if (hp > 0) {
			//防御减伤
			value = (int)(value * (1 - hero2Dvar.def * 0.01f));
			value = Ixlezo.ClampMin(value, 0);
			CostHP(value);
			if (value == 0) {
				Tips.DrawTextForHero(ba.BC(), transform.position + new Vector3(0, 0.5f, 0), TweenType.B, Color.green);
			} else {
				Tips.DrawTextForHero(ba.at()+value, transform.position + new Vector3(0, 0.5f, 0), TweenType.B);
			}

			GameManager2D.PlaySound(hurtAudio);
			
			if (hp <= 0) {
				isDead = true;
				GameManager2D.PlaySound(dieAudio);
			}
		}
	}
	
	//触发BOSS攻击的大伤害
	public void TakeBigDamage(int value) {
		if (isSkill1 || isSkill2 || isSkill3) {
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
		if (moveLeft) {
			SetDirction(-1);
		}
		if (moveRight) {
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
		hpSlider.value = hp / hpMax;
		mpSlider.value = mp / mpMax;
		
		hpText.text = hp + ba.v() + hpMax;
		mpText.text = mp + ba.v() + mpMax;
		
		AttrWindow2D.instance.SetAttr(hero2Dvar);
	}
	
	//设置初始属性
	public void SetStartInfo(HeroInfo info) {
		// Current HP and MP keep their values; only the maxima and the display change.
		hero2Dvar = info;
		hpMax = info.hp;
		mpMax = info.mp;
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
			audioSource.PlayOneShot(_audio);
			soundPlayed = true;
		}
	}

	/*
	 *技能攻击操作 
	 */
	void OnSkill1() {
		TrunDiction();
		atkPressed = false;
		animaController.Play(animaSprites.skill1Sprites, 25);
		
		// Clearing soundPlayed and hasHit just before frames 3, 7 and 14 lets each of those frames play its
		// sound, and frames 3 and 7 each hit.
		if (animaController.spriteIndex == 2 || animaController.spriteIndex == 6 || animaController.spriteIndex == 13) {
			soundPlayed = false;
			hasHit = false;
		}
		if (animaController.spriteIndex == 1) {
			PlaySound(skillAudios[0]);
		} else if (animaController.spriteIndex == 3) {
			MakeAtk(hero2Dvar.exAtk * 3);
			PlaySound(skillAudios[0]);
		} else if (animaController.spriteIndex == 7) {
			MakeAtk(hero2Dvar.exAtk * 3);
			PlaySound(skillAudios[0]);
		} else if (animaController.spriteIndex == 14) {
			PlaySound(skillAudios[0]);
		} else if (animaController.spriteIndex == animaSprites.skill1Sprites.Length - 1) {
			isSkill1 = false;
			isSkill2 = false;
			isSkill3 = false;
			soundPlayed = false;
		}
	}
	
	//子弹
	void OnSkill2() {
		atkPressed = false;
		animaController.Play(animaSprites.skill2Sprites, 15);
		if (animaController.spriteIndex == 1) {
			PlaySound(swingAudios[1]);
		} else if (animaController.spriteIndex == 2) {
			soundPlayed = false;
		} else if (animaController.spriteIndex == 5) {
			PlaySound(skillAudios[3]);
		} else if (animaController.spriteIndex == 7) {
			if (!effectSpawned) {
				Instantiate(effectPrefabs[3], attackPos.position + new Vector3(0.3f, -1.4f, 0), Quaternion.Euler(bulletAngle,0,bulletAngle));
				effectSpawned = true;
			}
		} else if (animaController.spriteIndex == animaSprites.skill2Sprites.Length - 1) {
			isSkill1 = false;
			isSkill2 = false;
			isSkill3 = false;
			soundPlayed = false;
		}
	}
	
	//范围
	void OnSkill3() {
		var velocity = rigid.velocity;
		atkPressed = false;
		animaController.Play(animaSprites.skill3Sprites, 15);
		if (animaController.spriteIndex == 1) {
			PlaySound(swingAudios[1]);
			Map.instance.SetBgColor(Color.black);
		} else if (animaController.spriteIndex == 2) {
			soundPlayed = false;
		}
		if (animaController.spriteIndex == 3) {
			PlaySound(skill3Audio);
		} else if (animaController.spriteIndex == 4) {
			soundPlayed = false;
		} else if (animaController.spriteIndex == 6) {
			// Frame 6 jumps with twice the current horizontal speed. isSkill3 stays set, so the skill
			// state resumes after landing.
			if (!isJumping) {
				rigid.velocity = new Vector2(velocity.x * 2, jumpForce);
				isJumping = true;
				jumpStartY = heroTransform.localPosition.y;
				shadowPos = shadow.transform.position;
				myHeroState = HeroState.b;
			}
		} else if (animaController.spriteIndex == 7) {
			if (!effectSpawned) {

				Instantiate(effectPrefabs[4], heroTransform.position + new Vector3(-0.5f, 1.4f, 0), Quaternion.Euler(180f, 0f, 180f));
				Instantiate(effectPrefabs[4], heroTransform.position + new Vector3(0.5f, 1.4f, 0), Quaternion.Euler(0, 0f, 0));
				PlaySound(skillAudios[4]);
				// A second pair of effectPrefabs[4] effects follows after 0.1 s, via the method named by
				// ba.Bb().
				Invoke(ba.Bb(), 0.1f);
				effectSpawned = true;
			}
		} else if (animaController.spriteIndex == animaSprites.skill3Sprites.Length - 1) {
			// Restores the background that was darkened on frame 1.
			Map.instance.SetBgColor(Color.white);
			isSkill1 = false;
			isSkill2 = false;
			isSkill3 = false;
			effectSpawned = false;
		}
	}
	
	/// <summary>
	/// This pair spawns 0.4 lower than the first pair, with speed set to 8.
	/// </summary>
	void Skill3Effect() {
		GameObject skEffect0 = Instantiate(effectPrefabs[4], heroTransform.position + new Vector3(-0.5f, 1f, 0), Quaternion.Euler(180f, 0f, 180f));
		GameObject skEffect1 = Instantiate(effectPrefabs[4], heroTransform.position + new Vector3(0.5f, 1f, 0), Quaternion.Euler(0, 0f, 0));
		skEffect0.GetComponent<SkillEffect01>().speed = 8;
		skEffect1.GetComponent<SkillEffect01>().speed = 8;
	}
}
