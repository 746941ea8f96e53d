using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the bosses, as EnemyAI2D is for a plain enemy: idles, walks to the hero, attacks in reach
/// (OnAtk) and now and then uses a skill (OnSkill). A subclass's OnAtk and OnSkill play their frames
/// and set bossState back to Idle on the last one. The base plays the idle, walk and fall frames
/// (death), as Hero2D does.
/// </summary>
public abstract class Boss : MonoBehaviour {

	public enum BossState { Idle, Walk, Atk, Skill, Die }

	public BossState bossState = BossState.Idle;

	protected AnimaController mAnimator;
	protected AnimaSprites animaSprites;
	protected Rigidbody2D rb2d;
	protected Transform selfTrans;
	protected Transform hero;

	public AudioClip atkAudio;
	public AudioClip[] skillAudios;
	public GameObject[] skillPrefabs;
	public Transform attackPos;
	// 180 facing right, 0 facing left: PanZiAI2D fires its BossEffects at 180 - attackDir
	public float attackDir;

	// one-shot flags of an attack or skill: sound played, hit made, prefab spawned
	protected bool playAudio, attackOver, move;

	public float hp = 500;
	public float atkPower = 10;
	public float atkRange = 1.5f;
	public float atkRangeY = 0.5f;
	public float movespeed = 1.5f;
	public float atkInterval = 1.5f;
	public float skillInterval = 5;
	public int dropMoney = 100;
	public Image hpBar;

	protected float dis;
	protected float atkTimer;
	float skillTimer;
	float currHp;
	bool isDie;

	protected void Start() {
		selfTrans = transform;
		mAnimator = GetComponent<AnimaController>();
		animaSprites = GetComponent<AnimaSprites>();
		rb2d = GetComponent<Rigidbody2D>();
		hero = Hero2D.instance.transform;
		currHp = hp;
	}

	protected void Update() {
		dis = Vector2.Distance(selfTrans.position, hero.position);
		switch (bossState) {
			case BossState.Idle: OnIdle();
				break;
			case BossState.Walk: OnWalk();
				break;
			case BossState.Atk: OnAtk();
				break;
			case BossState.Skill: OnSkill();
				break;
			case BossState.Die: OnDie();
				break;
		}
	}

	void OnIdle() {
		mAnimator.Play(animaSprites.idleSprites, 10f);
		FaceHero();
		// idle while paused or once the hero is dead
		if (GameSetting.pausing || Hero2D.instance.myHeroState == Hero2D.HeroState.f) {
			return;
		}
		atkTimer += Time.deltaTime;
		skillTimer += Time.deltaTime;
		if (atkTimer < atkInterval) {
			return;
		}
		if (skillTimer > skillInterval) {
			bossState = BossState.Skill;
		} else if (dis <= atkRange) {
			bossState = BossState.Atk;
		} else {
			bossState = BossState.Walk;
		}
		// the next action starts at its first frame, even on the idle frames (HouZiAI2D attacks on them)
		mAnimator.spriteIndex = 0;
	}

	void OnWalk() {
		mAnimator.Play(animaSprites.walkSprites, 10f);
		FaceHero();
		Vector2 dir = (hero.position - selfTrans.position).normalized;
		selfTrans.Translate(dir * movespeed * Time.deltaTime);
		if (dis <= atkRange) {
			bossState = BossState.Idle;
		}
	}

	/// <summary>
	/// Lines up with the hero vertically while swinging, as EnemyAI2D does.
	/// </summary>
	public virtual void OnAtk() {
		selfTrans.Translate(Vector2.up * (hero.position.y - selfTrans.position.y) * Time.deltaTime);
	}

	/// <summary>
	/// The next skill waits skillInterval from the end of this one.
	/// </summary>
	public virtual void OnSkill() {
		skillTimer = 0;
	}

	/// <summary>
	/// Back to idle, ready for the next attack.
	/// </summary>
	protected void FinishCloseAtk() {
		bossState = BossState.Idle;
		atkTimer = 0;
		playAudio = false;
		attackOver = false;
	}

	void OnDie() {
		mAnimator.Play(animaSprites.fallSprites, 10f);
		if (mAnimator.spriteIndex == animaSprites.fallSprites.Length - 1) {
			mAnimator.Stop();
			enabled = false;
			GameManager2D.instance.OnBossDie();
		}
	}

	void FaceHero() {
		SetDrict(selfTrans.position.x < hero.position.x ? 1 : -1);
	}

	protected void SetDrict(int i) {
		selfTrans.localScale = new Vector2(i, 1);
		attackDir = i == 1 ? 180 : 0;
	}

	public void TakeDamage(int value) {
		CheckHP(value);
	}

	/// <summary>
	/// As TakeDamage, and the boss is pushed 0.3 away from the hero.
	/// </summary>
	public void TakeBigDamage(int value) {
		CheckHP(value);
		selfTrans.position += new Vector3(selfTrans.position.x < hero.position.x ? -0.3f : 0.3f, 0, 0);
	}

	void CheckHP(int value) {
		if (isDie) {
			return;
		}
		hp -= value;
		GameManager2D.instance.AddHitCount();
		Tips.DrawText("-" + value, selfTrans.position + new Vector3(0, 1f), TweenType.A);
		hpBar.fillAmount = hp / currHp;
		if (hp <= 0) {
			isDie = true;
			GameManager2D.instance.AddMoney(dropMoney);
			bossState = BossState.Die;
		}
	}
}
