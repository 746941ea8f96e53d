/*
 * Drives one 2D enemy. Start wires up components, spawns a health bar under UIArea, and splits the
 * sprites loaded for this enemy's ID into per-action frame arrays. Each Update runs the handler
 * for the current state first. It then picks the next state from death, pause, hit flags and
 * distance to the hero, and clamps y. TakeDamage and TakeBigDamage only set flags, which the next
 * Update turns into Damage or Die. Start never sets hp or the attack values, so SetEnemyInfo has
 * to supply them.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyAI2D : MonoBehaviour
{
    #region 组件
    AnimaController anima;
    AnimaSprites animaSprites;
    /// <summary>
    /// Every sprite found under Enemies/&lt;enemyID&gt;. The per-action index lists point into this
    /// array.
    /// </summary>
    public Sprite[] sprites;
    SpriteRenderer sr;
    #endregion

    #region  Transform
    Transform selfTrans;
    Rigidbody2D rb;
    Vector2 startPos;
    Transform armTrans;
    Vector3 armStartPos;
    /// <summary>
    /// A layer mask rather than a layer index, which is the form OverlapCircleAll expects.
    /// </summary>
    int groundLayer;
    Transform cam;
    /// <summary>
    /// World x of the left and right screen edges. CheckOverlap only runs while the enemy is
    /// between them.
    /// </summary>
    float screenMinX;
    float screenMaxX;
    Transform hero;

    #endregion

    #region 基本属性数据
    /// <summary>
    /// Holds the starting hp and is the health bar's denominator, while hp is the value that drops.
    /// With 100 and a 30 hit, hp becomes 70 and the fill 0.7.
    /// </summary>
    public float currHp;
    public float hp;
    public float atkPower;
    public float atkInterval;
    /// <summary>
    /// Overwritten in Start from the first four characters of the object name. A shorter name or
    /// non-digits there makes Start throw.
    /// </summary>
    public int enemyID = 1001;
    /// <summary>
    /// Used as a downward acceleration in Fly. By this term alone, the launch speed of 15 falls to
    /// zero after 15 / 40 = 0.375 s.
    /// </summary>
    float enemyMass = 40f;

    #endregion

    #region 运行时数据
    /// <summary>
    /// Cleared by Fly and set again by GetUp. While it is false, Update skips state selection,
    /// facing and the y clamp.
    /// </summary>
    bool allowMove = true;
    public float moveSpeed = 1.2f;
    public float followRange = 1.3f;
    public float stopAtkDistance = 0.5f;
    /// <summary>
    /// Attack frame index on which OnAtk tries to land the hit.
    /// </summary>
    public int atkFrame = 4;
    bool isDie;
    bool damageFly;
    public bool isDamage;
    /// <summary>
    /// Caps MakeAtk at one TakeDamage per swing and is reset on the swing's last frame.
    /// </summary>
    bool hasAtked;
    /// <summary>
    /// Set when Update starts a swing and cleared on the last frame or when the hero leaves
    /// followRange. While set, no new swing starts.
    /// </summary>
    public bool isAtking;
    public EnemyAIState state;
    bool doOnceDie;
    /// <summary>
    /// False until the launch frame of a Fly. While set, it also lifts the -0.5 height cap so a
    /// knockback can rise.
    /// </summary>
    bool isFlyOnce;
    bool doOnce;
    bool isFaceLeft;
    /// <summary>
    /// Time spent out of range. Once it passes 1 s, RandState rerolls and the timer restarts.
    /// </summary>
    float stateTimer;
    float atkIntervalTimer;
    float idleIntervalTimer;

    #endregion

    #region 掉落物
    public int dropMoney;
    public AudioClip deadSound;
    /// <summary>
    /// A drop prefab picked at random on death.
    /// </summary>
    public GameObject[] barrels;

    #endregion

    #region 血条
    /// <summary>
    /// Public, but Start overwrites it with the prefab loaded from Resources.
    /// </summary>
    public GameObject hpBarBack;
    /// <summary>
    /// Instance of that prefab, parented under UIArea. Its HP child image shows the fill, and it is
    /// destroyed along with the enemy.
    /// </summary>
    Image hpBar;

    #endregion

    /// <summary>
    /// Order matters here. enemyID must be read before LoadSprites builds its path, and
    /// animaSprites must be fetched before LoadSprites fills its arrays.
    /// </summary>
    void Start()
    {
        //获取类型
        enemyID = int.Parse(gameObject.name.Substring(0, 4));
        //初始化组件
        selfTrans = transform;
        rb = selfTrans.GetComponent<Rigidbody2D>();
        // The body child's renderer is the one that gets re-sorted, given the last attack-array
        // frame during flight, and faded on death.
        sr = selfTrans.Find("body").GetComponent<SpriteRenderer>();
        //加载血条预制体
        hpBarBack = Resources.Load("UI/Bars/HpBarforEnemy") as GameObject;
        GameObject hpBarObj = Instantiate(hpBarBack);
        hpBar = hpBarObj.GetComponent<Image>();
        // The bar sits under the object named UIArea, and BarFollow on this enemy is handed its
        // RectTransform.
        hpBar.transform.SetParent(GameObject.Find("UIArea").transform);
        GetComponent<BarFollow>().rectTrans = hpBar.rectTransform;
        //其他初始化
        armTrans = selfTrans.Find("arm");
        groundLayer = LayerMask.GetMask("Ground");
        cam = Camera.main.transform;
        // Read once here and again every Update, so the bounds track camera movement.
        screenMinX = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        screenMaxX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        anima = GetComponent<AnimaController>();
        animaSprites = GetComponent<AnimaSprites>();
        // Hero2D.instance must already exist when Start runs.
        hero = Hero2D.instance.transform;
        LoadSprites();
    }

    //在此初始化动作序列
    void LoadSprites()
    {
        // The order LoadAll returns sets the frame order inside each action array.
        sprites = Resources.LoadAll<Sprite>($"Enemies/{enemyID}");

        string[] names = new string[sprites.Length];

        for (int i = 0; i < names.Length; i++)
        {
            names[i] = sprites[i].name;
            // The first three characters of each name pick its list. A name shorter than three
            // makes Substring throw, and a name matching no prefix is left out. For example, def0,
            // atk0, def1 give idle indices {0, 2} and atk {1}.
            if (names[i].Substring(0, 3) == "def")
                idleList.Add(i);
            if (names[i].Substring(0, 3) == "Daa")
                damageList.Add(i);
            if (names[i].Substring(0, 3) == "atk")
                atkList.Add(i);
            if (names[i].Substring(0, 3) == "Die")
                dieList.Add(i);
            if (names[i].Substring(0, 3) == "wlk")
                walkList.Add(i);
        }
        // Second pass: size each array to its list's count, then copy the sprites across by index.
        animaSprites.idleSprites = new Sprite[idleList.Count];
        animaSprites.damageSprites = new Sprite[damageList.Count];
        animaSprites.atkSprites = new Sprite[atkList.Count];
        animaSprites.dieSprites = new Sprite[dieList.Count];
        animaSprites.walkSprites = new Sprite[walkList.Count];
        for (int i = 0; i < idleList.Count; i++)
        {
            animaSprites.idleSprites[i] = sprites[idleList[i]];
        }
        for (int i = 0; i < damageList.Count; i++)
        {
            animaSprites.damageSprites[i] = sprites[damageList[i]];
        }
        for (int i = 0; i < atkList.Count; i++)
        {
            animaSprites.atkSprites[i] = sprites[atkList[i]];
        }
        for (int i = 0; i < dieList.Count; i++)
        {
            animaSprites.dieSprites[i] = sprites[dieList[i]];
        }
        for (int i = 0; i < walkList.Count; i++)
        {
            animaSprites.walkSprites[i] = sprites[walkList[i]];
        }
    }
    /// <summary>
    /// Index lists into sprites, filled by LoadSprites.
    /// </summary>
    List<int> idleList = new List<int>();
    List<int> dieList = new List<int>();
    List<int> atkList = new List<int>();
    List<int> damageList = new List<int>();
    List<int> walkList = new List<int>();
    void Update()
    {
        //获取屏幕边界值
        screenMinX = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        screenMaxX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

        //确保父总是在子前面
        CheckOverlap();

        //状态机
        switch (state)
        {
            // Handlers run before the transition logic below, so a state chosen there takes effect
            // on the next frame.
            case EnemyAIState.Idle:
                OnIdle();
                break;
            case EnemyAIState.Walk:
                OnWalk();
                break;
            case EnemyAIState.Atk:
                OnAtk();
                break;
            // Stop has no handler, so nothing runs in this state.
            case EnemyAIState.Stop:
                break;
            case EnemyAIState.Die:
                OnDie();
                break;
            case EnemyAIState.Damage:
                OnDamage();
                break;
        }

        //游戏暂停的时候enemy发呆
        if (GameSetting.pausing)
        {
            // While paused, the state handlers above have still run this frame. Only the transitions
            // and the y clamp below are skipped.
            state = EnemyAIState.Idle;
            return;
        }

        //挂了的话做挂了的动作
        if (isDie)
        {
            // Death wins over every other transition and does not return, so the facing and y
            // clamp below still run.
            state = EnemyAIState.Die;
        }
        else if (!allowMove)
        {
            // While a knockback is in progress, Update stops here and Fly and GetUp drive the
            // enemy.
            return;
        }
        //允许行动的话
        else
        {
            //计算距离
            dis = Vector2.Distance(selfTrans.position, hero.position);
            //自己受伤的过程
            if (isDamage)
            {
                // A stagger and a knockback both map to Damage, and OnDamage tells them apart by
                // damageFly.
                state = EnemyAIState.Damage;
            }
            else if (damageFly)
            {
                state = EnemyAIState.Damage;
            }
            else if (dis <= followRange)
            {
                // In range with the hero in state f, the enemy idles and its attack timer does not
                // advance.
                if (Hero2D.instance.myHeroState == Hero2D.HeroState.f)
                {
                    state = EnemyAIState.Idle;
                }
                else if (!isAtking)
                {
                    // In range and not mid-swing, time accumulates until it passes atkInterval.
                    // With atkInterval 1.5, the first swing starts about 1.5 s after entering
                    // range, with the enemy idling meanwhile. During a swing the state is left
                    // alone.
                    atkIntervalTimer += Time.deltaTime;
                    if (atkIntervalTimer > atkInterval)
                    {
                        atkIntervalTimer = 0;
                        state = EnemyAIState.Atk;
                        isAtking = true;
                    }
                    else
                    {
                        state = EnemyAIState.Idle;
                    }
                }
            }
            else
            {
                // Out of range, any swing is cancelled and the timer reset, so the next approach
                // waits a full interval.
                isAtking = false;
                atkIntervalTimer = 0;
                stateTimer += Time.deltaTime;
                if (stateTimer > 1)
                {
                    RandState();
                    stateTimer = 0;
                }
            }
        }


        //设置朝向及不走进地面
        if (selfTrans.localScale.x == -1)
        {
            // Facing is read from localScale.x, which SetDrict sets to exactly 1 or -1.
            isFaceLeft = true;
        }
        else
        {
            isFaceLeft = false;
        }
        // Keeps y between -2 and -0.5. The upper cap is skipped while isFlyOnce is set.
        if (selfTrans.position.y > -0.5f)
        {
            if (!isFlyOnce)
            {
                selfTrans.position = new Vector2(selfTrans.position.x, -0.5f);
            }
        }
        if (selfTrans.position.y < -2)
        {
            selfTrans.position = new Vector2(selfTrans.position.x, -2);
        }
    }

    private void RandState()
    {
        // With ints, Random.Range excludes the upper bound, so 0 and 1 are equally likely and Idle
        // and Walk come out 50/50.
        if (Random.Range(0, 2) == 1)
        {
            state = EnemyAIState.Idle;
        }
        else
        {
            state = EnemyAIState.Walk;
        }
    }

    /// <summary>
    /// First closes the vertical gap, then swings. The vertical speed equals the signed y gap, so a
    /// gap of 1.0 moves 1.0 unit per second and slows as it shrinks.
    /// </summary>
    void OnAtk()
    {
        float disY = Ixlezo.GetDisY(hero.position, selfTrans.position);
        float moveDis = hero.position.y - selfTrans.position.y;
        if (disY > stopAtkDistance)
        {
            selfTrans.Translate(Vector2.up * Time.deltaTime * moveDis);
            anima.Play(animaSprites.walkSprites, 10f);
        }
        else
        {
            anima.Play(animaSprites.idleSprites, 10f);
            // The hit is only tried on frame atkFrame, and only when the hero is on the side the
            // enemy faces.
            if (anima.spriteIndex == atkFrame)
            {
                if (isFaceLeft)
                {
                    if (selfTrans.position.x > hero.position.x)
                        MakeAtk();
                }
                else
                {
                    if (selfTrans.position.x < hero.position.x)
                        MakeAtk();
                }
            }
            else if (anima.spriteIndex == animaSprites.idleSprites.Length - 1)
            {
                // The last frame ends the swing and clears both flags, so Update can schedule
                // another.
                state = EnemyAIState.Idle;
                hasAtked = false;
                isAtking = false;
            }
        }

    }
    void MakeAtk()
    {

        // dis comes from the previous Update. The hit also needs a y gap from Ixlezo.GetDisY of at
        // most 0.4.
        if (dis < followRange)
        {
            float disy = Ixlezo.GetDisY(selfTrans.position, hero.position);
            if (disy > 0.4f)
                return;
            if (!hasAtked)
            {
                hero.GetComponent<Hero2D>().TakeDamage(atkPower);
                hasAtked = true;
            }
        }
    }

    /// <summary>
    /// Distance to the hero. Update sets it only when it reaches state selection, so handlers read
    /// last frame's value.
    /// </summary>
    float dis;
    /// <summary>
    /// Moves straight at the hero along the normalized offset at moveSpeed, for example 1.2 units
    /// per second. If already in range, it requests Atk but still moves this frame.
    /// </summary>
    void OnWalk()
    {
        anima.Play(animaSprites.walkSprites, 10f);
        if (dis <= followRange)
            state = EnemyAIState.Atk;
        Vector3 offset = hero.position - selfTrans.position;
        Vector2 dir = offset.normalized;

        selfTrans.Translate(dir * moveSpeed * Time.deltaTime);

        // At equal x the facing is left unchanged.
        if (selfTrans.position.x < hero.position.x)
        {
            SetDrict(1);
        }
        else if (selfTrans.position.x > hero.position.x)
        {
            SetDrict(-1);
        }
    }
    void OnIdle()
    {
        anima.Play(animaSprites.dieSprites, 10f);
        idleIntervalTimer += Time.deltaTime;
        // After atkInterval seconds in Idle, the enemy switches to Walk and the timer restarts.
        if (idleIntervalTimer > atkInterval)
        {
            state = EnemyAIState.Walk;
            idleIntervalTimer = 0;
        }
    }
    /// <summary>
    /// damageFly selects the knockback path through Fly. Otherwise the enemy staggers away from the
    /// hero at 0.03 units per frame (1.8 per second at 60 fps) and ends on the last frame.
    /// </summary>
    void OnDamage()
    {
        if (damageFly)
        {
            anima.Play(animaSprites.atkSprites, 10f);
            if (anima.spriteIndex == animaSprites.atkSprites.Length - 1)
            {
                // Stopping on the last frame holds that pose for the rest of the flight.
                anima.Stop();
            }
            Fly();
        }
        else
        {
            anima.Play(animaSprites.damageSprites, 10f);
            if (selfTrans.position.x < hero.position.x)
            {
                SetDrict(1);
                selfTrans.position += new Vector3(-0.03f, 0, 0);
            }
            else
            {
                SetDrict(-1);
                selfTrans.position += new Vector3(0.03f, 0, 0);
            }
            //动画结束了
            if (anima.spriteIndex == animaSprites.damageSprites.Length - 1)
            {
                // Clearing isDamage is what lets TakeDamage accept the next hit.
                isDamage = false;
                state = EnemyAIState.Idle;
            }
        }
    }
    /// <summary>
    /// Runs every frame while flying. The first call launches at 5 horizontally, away from the
    /// facing (facing left gives +5), and 15 upward, and records the start height. Later calls
    /// reduce v.y until the body is back at or below that height, then snap to it, stop, clear the
    /// hit flags and schedule GetUp 0.5 s later unless dead.
    /// </summary>
    void Fly()
    {
        allowMove = false;
        Vector2 v = rb.velocity;
        //第一次执行就记录初始位置
        if (!isFlyOnce)
        {
            if (selfTrans.localScale.x == -1)
            {
                v.x = 5;
            }
            else
            {
                v.x = -5;
            }
            //记录初始刚体短的位置
            startPos = selfTrans.localPosition;
            //记录盾牌的世界位置
            armStartPos = armTrans.position;
            v.y = 15;
            isFlyOnce = true;
        }
        else
        {
            v.y -= enemyMass * Time.deltaTime;

            // The arm follows the body's x but keeps its recorded world height.
            armTrans.position = new Vector3(selfTrans.position.x, armStartPos.y);

            sr.sprite = animaSprites.atkSprites[animaSprites.atkSprites.Length - 1];
            //降落到初始位置
            if (selfTrans.localPosition.y <= startPos.y)
            {
                selfTrans.localPosition = new Vector3(selfTrans.localPosition.x, startPos.y);
                //恢复盾牌的位置
                armTrans.position = new Vector2(selfTrans.position.x, armStartPos.y);

                v = Vector2.zero;
                damageFly = false;
                isDamage = false;
                if (!isDie)
                    Invoke(nameof(GetUp), 0.5f);
            }
        }
        rb.velocity = v;
    }

    /// <summary>
    /// Clears isFlyOnce so the next knockback launches afresh, and re-enables Update's state
    /// selection.
    /// </summary>
    private void GetUp()
    {
        //爬起来
        state = EnemyAIState.Idle;
        anima.Start();
        allowMove = true;
        isFlyOnce = false;
    }

    /// <summary>
    /// Death reuses the knockback launch and landing while the attack array plays. Frame 1 plays
    /// the death sound once, and the last frame starts the fade that ends in DestroyForDie.
    /// </summary>
    void OnDie()
    {
        Fly();

        anima.Play(animaSprites.atkSprites, 10f);
        if (anima.spriteIndex == 1)
        {
            if (!doOnce)
            {
                GameManager2D.PlaySound(deadSound);
                doOnce = true;
            }
        }
        else if (anima.spriteIndex == animaSprites.atkSprites.Length - 1 && !doOnceDie)
        {
            anima.Stop();

            // The fade to half alpha over 0.2 s waits 1 s and then repeats 3 times, about 1.6 s in
            // all, before the object is destroyed. doOnceDie starts it once, though the last frame
            // stays.
            var tw = sr.DOFade(0.5f, 0.2f);
            tw.SetDelay(1);
            tw.SetLoops(3, LoopType.Restart);

            tw.OnComplete(DestroyForDie);
            doOnceDie = true;
        }
    }

    void DestroyForDie()
    {
        // The bar lives under UIArea, not under this enemy, so it has to be destroyed separately.
        Destroy(hpBar.transform.gameObject);
        Destroy(gameObject);
    }

    #region 物理计算
    public void TakeDamage(int value)
    {
        // Hits that arrive while a stagger is playing are dropped, not queued, and so are hits once
        // dead.
        if (!isDamage && !isDie)
        {
            isDamage = true;
            CheckHP(value);
        }

    }
    //计算血量
    void CheckHP(int value)
    {
        // Both callers check isDie first, so the death branch below runs once per enemy.
        if (hp > 0)
        {
            hp -= value;
            GameManager2D.instance.AddHitCount();
            Tips.DrawText($"-{value}", selfTrans.position + new Vector3(0, .5f), TweenType.N);
            hpBar.transform.Find("HP").GetComponent<Image>().fillAmount = hp / currHp;
        }
        if (hp <= 0)
        {
            isDie = true;
            GameManager2D.instance.AddMoney(dropMoney);
            // Random.Range(0, 10) returns 0 to 9, so a drop spawns with a 1 in 10 chance, chosen
            // uniformly from barrels.
            if (Random.Range(0, 10) == 5)
            {
                Instantiate(barrels[Random.Range(0, barrels.Length)], selfTrans.position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Unlike TakeDamage, this accepts a hit during a stagger, but not while another knockback is
    /// in flight.
    /// </summary>
    public void TakeBigDamage(int value)
    {
        if (isDie)
            return;
        if (!damageFly)
        {
            damageFly = true;
            CheckHP(value);
        }
    }
    void SetDrict(int i)
    {
        // Vector2 converts with z = 0, so the z scale becomes 0.
        selfTrans.localScale = new Vector2(i, 1);
    }

    /// <summary>
    /// Performs the same steps as CheckOverlap.
    /// </summary>
    void CheckOverlap1()
    {
        if (selfTrans.position.x < screenMaxX)
            if (selfTrans.position.x > screenMinX)
            {
                var players = Physics2D.OverlapCircleAll(selfTrans.position, 2, groundLayer);
                if (players.Length > 0)
                {
                    for (int i = 0; i < players.Length; i++)
                    {
                        int order = players[i].transform.Find("body").GetComponent<SpriteRenderer>().sortingOrder;
                        if (players[i].transform.position.y < selfTrans.position.y)
                        {
                            sr.sortingOrder = order - 1;
                        }
                        else if (players[i].transform.position.y > selfTrans.position.y)
                        {
                            sr.sortingOrder = order + 1;
                        }
                    }
                }
            }
    }

    //确保父总是在子前面
    void CheckOverlap()
    {
        //检查范围内
        if (selfTrans.position.x < screenMaxX)
            if (selfTrans.position.x > screenMinX)
            {
                // Each Ground-layer collider within radius 2 puts this body one order behind
                // itself if it is lower on screen, and one in front if higher. For example, a
                // neighbour at order 5 with lower y gives 4. Equal y changes nothing, and with
                // several colliders the last one wins. Each collider needs a body child with a
                // SpriteRenderer.
                var players = Physics2D.OverlapCircleAll(selfTrans.position, 2, groundLayer);
                if (players.Length > 0)
                {
                    for (int i = 0; i < players.Length; i++)
                    {
                        int order = players[i].transform.Find("body").GetComponent<SpriteRenderer>().sortingOrder;
                        if (players[i].transform.position.y < selfTrans.position.y)
                        {
                            sr.sortingOrder = order - 1;
                        }
                        else if (players[i].transform.position.y > selfTrans.position.y)
                        {
                            sr.sortingOrder = order + 1;
                        }
                    }
                }
            }
    }
    //从外面初始化一些外设
    public void SetEnemyInfo(EnemySpawnData data)
    {
        // Must run before any damage, because currHp, the bar's denominator, is only set here.
        hp = data.hp;
        currHp = hp;
        atkPower = data.atkPower;
        atkInterval = data.atkInterval;
        dropMoney = data.dropMoney;
    }
    #endregion
}

/// <summary>
/// Pairs a camera with a GUI flag. Serializable lets Unity show and save it in the Inspector.
/// </summary>
[System.Serializable]
public class ECamera
{
    public Camera targetCamera;
    public bool guiCamera;

    public ECamera(Camera cam, bool gui)
    {
        this.targetCamera = cam;
        this.guiCamera = gui;
    }
}
/// <summary>
/// Stats passed to SetEnemyInfo, which does not read levelNum.
/// </summary>
public class EnemySpawnData
{
    public int levelNum;
    public float hp;
    public float atkPower;
    public float atkInterval;
    public int dropMoney;
}
