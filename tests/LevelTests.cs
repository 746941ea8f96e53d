// Scene 3, the level: casting, the hero, enemies, bosses, knapsack and guide, items, camera, map and floating text.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class LevelTests
{
    static Hero2D Hero => Hero2D.instance;
    /// <summary>
    /// Turns the bar's 0..1 fraction back into points, so these asserts assume a 200 HP maximum; Mp
    /// below assumes 100 MP. A bar at 0.775 reads as 155.
    /// </summary>
    static float Hp => Hero.hpSlider.value * 200;
    static float Mp => Hero.mpSlider.value * 100;
    /// <summary>
    /// Gets the cooldown overlay Image: the child named by ba.BK() under the given shortcut slot
    /// object.
    /// </summary>
    static Image Cd(string slot) => GameObject.Find(slot).transform.Find(ba.BK()).GetComponent<Image>();

    /// <summary>
    /// The key is down for the single frame stepped here and is released before the caller steps
    /// again.
    /// </summary>
    static void Tap(KeyCode k)
    {
        Host.Press(k);
        Host.Frame();
        Host.Release(k);
    }

    /// <summary>
    /// Steps at most frames frames and stops early once done holds. It tests done once more after
    /// the loop, so a condition met by the last frame still counts; false means it never held.
    /// </summary>
    static bool Until(System.Func<bool> done, int frames = 300)
    {
        for (int i = 0; i < frames && !done(); i++) Host.Frame();
        return done();
    }

    /// <summary>
    /// Checks for a live object with that name before each frame it steps. An object already
    /// present returns true without any frame, and at most frames frames are stepped.
    /// </summary>
    static bool Seen(string name, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            if (Host.Objects.Any(o => o.name == name)) return true;
            Host.Frame();
        }
        return false;
    }

    // 13: the shortcut's key casts the equipped skill and its CD overlay drains
    [Fact]
    public void ShortcutCastsSkill()
    {
        Game.Start(3);
        // Skill 2002 goes into the first slot, which Alpha1 fires. The cast takes 20 MP, leaving
        // 80 of 100.
        HeroControl2D.instance.SetSkillToShortcut(2002, true);
        Tap(KeyCode.Alpha1);
        Assert.True(Cd("Skill1").fillAmount > 0.99f);
        Host.Frames(2);
        Assert.Equal(80, Mp, 3);
        Host.Frames(90);
        // About 93 frames after the press the overlay is roughly half drained, which puts the
        // cooldown near 180 frames.
        Assert.InRange(Cd("Skill1").fillAmount, 0.4f, 0.6f);
        Assert.True(Seen("Bullet(Clone)", 90));
        // Seen can return early, so at least 183 and at most 273 frames have passed by the next
        // assert; either way the cooldown is over.
        Host.Frames(90);
        Assert.Equal(0, Cd("Skill1").fillAmount);
    }

    // 13 rules: an empty slot, a slot without MP and a slot on CD cast nothing
    [Fact]
    public void ShortcutRefusesWithoutMpOrOnCd()
    {
        Game.Start(3);
        // The slot is still empty, so the tap starts no cooldown.
        Tap(KeyCode.Alpha1);
        Host.Frames(2);
        Assert.Equal(0, Cd("Skill1").fillAmount);
        HeroControl2D.instance.SetSkillToShortcut(2003, true);
        Hero.CostMP(80);
        // CostMP(80) left 20 MP, too little for skill 2003. The tap casts nothing, MP stays at 20
        // and no skill-3 flag is set.
        Tap(KeyCode.Alpha1);
        Host.Frames(60);
        Assert.Equal(1, Cd("Skill1").fillAmount);
        Assert.False(Hero.skill3Pressed || Hero.isSkill3);
        Assert.Equal(20, Mp, 3);
        Hero.AddMP(80);
        // Back at 100 MP, the first tap casts for 30 and leaves 70. The second tap, two frames
        // later, lands on the cooldown: it spends nothing and queues nothing.
        Tap(KeyCode.Alpha1);
        Host.Frames(2);
        Tap(KeyCode.Alpha1);
        Host.Frames(2);
        Assert.Equal(70, Mp, 3);
        Assert.False(Hero.skill3Pressed);
    }

    // 14: keys and the joystick move and turn the hero inside the walking band
    [Fact]
    public void HeroMovesInsideBand()
    {
        Game.Start(3);
        var t = Hero.transform;
        float x = t.position.x;
        // 30 frames of D move the hero 2 units right, facing right with scale x 1.
        Host.Press(KeyCode.D);
        Host.Frames(30);
        Host.Release(KeyCode.D);
        Host.Frame();
        Assert.Equal(x + 2, t.position.x, 1);
        Assert.Equal(1, t.localScale.x);
        var stick = Game.Find<EasyJoystick>("BA");
        // Up-left on the stick flips the hero to scale x -1 and walks it left. Its y stops at
        // -0.5, the band's upper edge, however long up is held.
        stick.SetStick(new Vector2(-1, 1));
        Host.Frames(60);
        Assert.Equal(-1, t.localScale.x);
        Assert.True(t.position.x < x + 1);
        Assert.Equal(-0.5f, t.position.y, 3);
        stick.SetStick(Vector2.zero);
        // With the stick centred only S moves the hero, down to the band's lower edge at y -2.
        Host.Press(KeyCode.S);
        Host.Frames(60);
        Assert.Equal(-2f, t.position.y, 3);
        Assert.Equal(Hero2D.HeroState.a, Hero.myHeroState);
    }

    // 15: attack presses play the combo's steps, spawn the slashes and hit an enemy in reach
    [Fact]
    public void HeroComboHitsEnemyInReach()
    {
        Game.Start(3);
        var enemy = GameObject.Find("1001").transform;
        // The enemy stands one unit right of the hero, within the combo's reach.
        enemy.position = Hero.transform.position + new Vector3(1, 0, 0);
        var sr = Hero.GetComponent<SpriteRenderer>();
        var steps = new System.Collections.Generic.HashSet<string>();
        bool slash = false, hit = false;
        for (int i = 0; i < 120; i++)
        {
            // Presses at iterations 0, 30 and 55 chain the combo; every other iteration just steps
            // a frame. Each frame's four-letter sprite prefix is collected, so atkA, atkB and atkC
            // must each show at least once.
            if (i == 0 || i == 30 || i == 55) Tap(KeyCode.J); else Host.Frame();
            steps.Add(sr.sprite.name.Substring(0, 4));
            slash |= Host.Objects.Any(o => o.name == "Slash(Clone)");
            var h = Host.Objects.FirstOrDefault(o => o.name == "Hit(Clone)");
            // A hit counts only if a Hit(Clone) sits within 0.01 of the enemy's x.
            hit |= h != null && Mathf.Abs(h.transform.position.x - enemy.position.x) < 0.01f;
        }
        Assert.Superset(new System.Collections.Generic.HashSet<string> { "atkA", "atkB", "atkC" }, steps);
        Assert.True(slash);
        Assert.True(hit);
    }

    // 16: skills spend MP; skill 2 fires its bullet; skill 3 jumps, darkens the map and throws its effects
    [Fact]
    public void HeroSkillsSpendMpAndThrowEffects()
    {
        Game.Start(3);
        var foe = GameObject.Find("1001");
        foe.transform.position = Hero.transform.position + new Vector3(1, 0, 0);
        var taker = foe.AddComponent<PartsTests.HitTaker>();
        Tap(KeyCode.U);
        Host.Frames(45);
        // The expected total is built from the hero's own exAtk, so the check follows that stat.
        Assert.Equal(Hero.hero2Dvar.exAtk * 3 * 2, taker.got);
        // Skill 1 cost 10, leaving 90. Adding 20 caps at 100, so skill 2's cost of 20 leaves
        // exactly 80.
        Hero.AddMP(20);
        Tap(KeyCode.I);
        Assert.True(Seen("Bullet(Clone)", 60));
        var bullet = GameObject.Find("Bullet(Clone)").transform;
        float bx = bullet.position.x;
        Host.Frame();
        // One frame later the bullet has moved right, the way the hero faces.
        Assert.True(bullet.position.x > bx);
        Assert.Equal(80, Mp, 3);
        Host.Frames(30);
        float y = Hero.transform.position.y, top = y;
        var bg = GameObject.Find("Bg0").GetComponent<SpriteRenderer>();
        Tap(KeyCode.O);
        bool dark = false;
        // The frame is stepped after each check, so the first check sees the state right after the
        // O tap.
        for (int i = 0; i < 60; i++, Host.Frame())
        {
            dark |= bg.color == Color.black;
            top = Mathf.Max(top, Hero.transform.position.y);
        }
        // Skill 3 costs 30: 80 becomes 50.
        Assert.Equal(50, Mp, 3);
        Assert.True(dark);
        Assert.True(top > y + 1);
        Assert.True(Host.Objects.Count(o => o.name == "Wave(Clone)") >= 2);
    }

    // 16 rules: a skill asked without MP waits and fires once MP suffices; another waits while one runs
    [Fact]
    public void SkillWaitsForMp()
    {
        Game.Start(3);
        // 5 MP is short of skill 1's cost, so the press stays pending: skill1Pressed is set
        // without isSkill1.
        Hero.CostMP(95);
        Tap(KeyCode.U);
        Host.Frames(5);
        Assert.True(Hero.skill1Pressed && !Hero.isSkill1);
        // At 50 MP the pending skill starts on the next frame and takes 10, leaving 40.
        Hero.AddMP(45);
        Host.Frame();
        Assert.True(Hero.isSkill1);
        Assert.Equal(40, Mp, 3);
        // Skill 2, asked while skill 1 runs, stays pending as well.
        Tap(KeyCode.I);
        Host.Frames(5);
        Assert.True(Hero.skill2Pressed && !Hero.isSkill2);
    }

    /// <summary>
    /// Collects every floating text: the Text components under the object named by ba.ak().
    /// </summary>
    static Text[] Floating() => GameObject.Find(ba.ak()).GetComponentsInChildren<Text>();

    // 17: hurt with text and bars, a boss hit knocks back, death opens the revive window, revive restores
    [Fact]
    public void HeroHurtDiesAndRevives()
    {
        Game.Start(3);
        var t = Hero.transform;
        // Both 50 to 45 here and 20 to 18 below fit a 10% cut at the starting defence. 200 - 45 =
        // 155, and 155 - 18 = 137.
        Hero.TakeDamage(50);
        Assert.Equal(155, Hp, 2);
        Assert.Equal("155" + ba.v() + "200", Hero.hpText.text);
        Assert.Equal(ba.at() + 45, Floating().Single().text);
        Assert.Equal(Color.red, Floating().Single().color);
        Host.Frames(60);
        Vector3 p = t.position;
        // Within 20 frames the big hit has pushed the hero left by more than 0.3 and upward.
        Hero.TakeBigDamage(20);
        Host.Frames(20);
        Assert.True(t.position.x < p.x - 0.3f && t.position.y > p.y);
        Assert.Equal(137, Hp, 2);
        Hero.hero2Dvar.def = 0;
        // With defence at 0, the R tap takes HP to 0 at once, and the revive window must appear
        // within 120 frames.
        Tap(KeyCode.R);
        Assert.Equal(0, Hp);
        Assert.True(Until(() => GameObject.Find("Revive") != null, 120));
        var win = Game.Find<ShowVedioWindow>("Revive");
        win.ReliveFromJava(Lan.GetXml0026());
        Assert.True(win.buttons[2].activeSelf);
        Assert.Equal(win.xml3, win.tipText.text);
        Hero.OnRelive();
        Assert.Equal(200, Hp, 2);
        Assert.Equal(100, Mp, 2);
        Assert.Equal(Hero2D.HeroState.A, Hero.myHeroState);
    }

    // 17 rules: defence cuts damage (100 or more: 0, in green); a skill makes the hero immune; a dead hero takes nothing
    [Fact]
    public void DamageRules()
    {
        Game.Start(3);
        // Defence 100 cuts an 80 hit to 0 and shows ba.BC() in green instead of a number.
        Hero.hero2Dvar.def = 100;
        Hero.TakeBigDamage(80);
        Assert.Equal(200, Hp);
        Assert.Equal(ba.BC(), Floating().Single().text);
        Assert.Equal(Color.green, Floating().Single().color);
        Hero.hero2Dvar.def = 50;
        // While isSkill1 is true, neither kind of hit lands.
        Hero.isSkill1 = true;
        Hero.TakeDamage(80);
        Hero.TakeBigDamage(80);
        Assert.Equal(200, Hp);
        Hero.isSkill1 = false;
        // At defence 50 each 80 hit does 40: 200 - 40 - 40 = 120.
        Hero.TakeBigDamage(80);
        Hero.TakeBigDamage(80);
        Assert.Equal(120, Hp, 2);
        // The 1000 hit stops HP at 0, and the 10 after death changes nothing. No frames run in
        // this test, so no text has faded. The four texts come from the defence-100 hit, the two
        // 40s and the fatal hit, so immune and post-death hits add none.
        Hero.TakeBigDamage(1000);
        Hero.TakeBigDamage(10);
        Assert.Equal(0, Hp);
        Assert.Equal(4, Floating().Length);
    }

    // 17 rules: the video countdown ends in failure off Android; a dismissed video lets the player ask again
    [Fact]
    public void VideoCountdownEndsInFailure()
    {
        Game.Start(3);
        // OnHeroDie opens the revive window directly, without a fatal hit.
        GameObject.Find("GameManager").GetComponent<GameManager2D>().OnHeroDie();
        var win = Game.Find<ShowVedioWindow>("Revive");
        win.OnOkClick();
        Assert.Equal(win.xml1, win.tipText.text);
        Assert.Equal("4", win.countTimeText.text);
        Assert.False(win.buttons[0].activeSelf);
        // After 121 frames the count has gone from 4 to 2, about one step per 60 frames. 60 more
        // frames end it in the xml2 failure.
        Host.Frames(121);
        Assert.Equal("2", win.countTimeText.text);
        Host.Frames(60);
        Assert.Equal(win.xml2, win.tipText.text);
        Assert.True(win.buttons[3].activeSelf);
        Assert.False(win.countTimeText.enabled);
        // From the xml4 state, OK starts over at xml1 and hides buttons[4] again.
        win.ReliveFromJava(Lan.GetXml0034());
        Assert.Equal(win.xml4, win.tipText.text);
        Assert.True(win.buttons[4].activeSelf && win.buttons[5].activeSelf);
        win.OnOkClick();
        Assert.Equal(win.xml1, win.tipText.text);
        Assert.False(win.buttons[4].activeSelf);
    }

    // 18: an enemy loads its frames, its bar follows it; it chases and hits the hero; it takes damage, dies, pays, fades and is gone
    [Fact]
    public void EnemyChasesHitsAndDies()
    {
        Game.Start(3);
        var e = Game.Find<EnemyAI2D>("1001");
        var ps = e.GetComponent<AnimaSprites>();
        // Checks that the frame lists are loaded in order: the first idle, damage, attack and die
        // frames and the eighth walk frame.
        Assert.Equal(new[] { "def0", "Daa0", "atk0", "Die0", "wlk7" }, new[] { ps.idleSprites[0], ps.damageSprites[0], ps.atkSprites[0], ps.dieSprites[0], ps.walkSprites[7] }.Select(s => s.name));
        var bar = GameObject.Find("UIArea").transform.GetChild(0);
        // The bar sits at the main camera's screen point for one unit above the enemy.
        Assert.Equal(Camera.main.WorldToScreenPoint(e.transform.position + Vector3.up), bar.position);
        // Once placed next to the hero, the enemy must move left past x -1.5 and cost the hero 27
        // HP.
        e.transform.position = new Vector3(-1.2f, -1.2f, 0);
        Assert.True(Until(() => Hp < 200));
        Assert.True(e.transform.position.x < -1.5f);
        Assert.Equal(173, Hp, 2);
        e.TakeDamage(40);
        // 40 damage leaves a 0.6 bar, so the enemy starts at 100 HP.
        Assert.Equal(0.6f, bar.Find("HP").GetComponent<Image>().fillAmount, 3);
        Assert.Contains(Floating(), x => x.text == "-40");
        var money = GameManager2D.instance.money;
        // 60 frames let the stagger end, so the 60 big hit lands and kills (40 + 60 = 100), paying
        // 10.
        Host.Frames(60);
        e.TakeBigDamage(60);
        Assert.Equal(money + 10, GameManager2D.instance.money);
        var body = e.transform.Find("body").GetComponent<SpriteRenderer>();
        // The body's alpha dips below 0.6 and comes back above 0.9 before enemy and bar are
        // destroyed.
        Assert.True(Until(() => body.color.a < 0.6f));
        Assert.True(Until(() => body.color.a > 0.9f));
        Assert.True(Until(() => e == null && bar == null));
    }

    // 18 rules: an enemy ignores hits while staggered, knockbacks while flying and everything once dead
    [Fact]
    public void EnemyIgnoresHitsWhileStaggered()
    {
        Game.Start(3);
        var e = Game.Find<EnemyAI2D>("1001");
        e.TakeDamage(10);
        // The second plain hit arrives while the enemy is staggered and is ignored, so HP goes
        // only from 100 to 90.
        e.TakeDamage(10);
        Assert.Equal(90, e.hp);
        // A big hit still lands on a staggered enemy (90 to 80). The second one, while the enemy
        // flies, is ignored.
        e.TakeBigDamage(10);
        e.TakeBigDamage(10);
        Assert.Equal(80, e.hp);
        Assert.True(Until(() => !e.isDamage && e.state == EnemyAIState.Idle));
        // Recovered and idle, the enemy takes a plain hit again (70). The next one, in the new
        // stagger, does not land.
        e.TakeDamage(10);
        Assert.Equal(70, e.hp);
        e.TakeDamage(10);
        Assert.Equal(70, e.hp);
        Assert.True(Until(() => !e.isDamage));
        var money = GameManager2D.instance.money;
        // The first 70 kills from 70; the second, and the later plain hit, meet a dead enemy. The
        // four hits that landed (10, 10, 10, 70) give hitCount 4, and the drop is paid once.
        e.TakeBigDamage(70);
        e.TakeBigDamage(70);
        Assert.Equal(0, e.hp);
        Assert.True(Until(() => !e.isDamage));
        e.TakeDamage(10);
        Assert.Equal(money + e.dropMoney, GameManager2D.instance.money);
        Assert.Equal(4, GameManager2D.instance.hitCount);
    }

    // 19: each boss, in the levels the scene gives it, attacks and uses its skills on the hero, takes damage, and its death
    // unlocks the next level, once
    [Theory]
    [InlineData("HouZi", 1)]
    [InlineData("HeShang", 5)]
    [InlineData("PanZi", 9)]
    public void BossFightsAndPassesLevel(string name, int level)
    {
        // Scene 0 comes first so levelId can be set before scene 3 loads and builds that level's
        // boss.
        Game.Start(0);
        GameSetting.levelId = level;
        SceneManager.LoadScene(3);
        Host.Frame();
        LevelSystem.LoadLevels();
        // Every ordinary enemy is switched off so only the boss fights.
        foreach (var o in Host.Objects.Where(o => o.name == "1001")) o.SetActive(false);
        var boss = Game.Find<Boss>(name);
        Assert.Equal(1, Host.Objects.Count(o => o.GetComponent<Boss>() != null));
        boss.transform.position = Hero.transform.position + new Vector3(1.2f, 0, 0);
        Assert.True(Until(() => boss.bossState == Boss.BossState.Atk, 120));
        // A PanZiAI2D boss passes even if its attack has not lowered HP within those 60 frames.
        Assert.True(Until(() => Hp < 200, 60) || boss is PanZiAI2D);
        Assert.True(Until(() => boss.bossState == Boss.BossState.Skill, 600));
        float hp = Hp;
        Assert.True(Until(() => Hp < hp, 120));
        float x = boss.transform.position.x;
        // 100 damage leaves 0.8, so the boss starts at 500, and the 400 then kills (100 + 400).
        boss.TakeDamage(100);
        Assert.Equal(0.8f, boss.hpBar.fillAmount, 3);
        Assert.Contains(Floating(), t => t.text == "-100");
        int money = GameManager2D.instance.money;
        boss.TakeBigDamage(400);
        // After this ignored hit, the boss stands 0.3 from where it was before the first hit, and
        // hitCount is 2.
        boss.TakeDamage(10);
        Assert.Equal(0.3f, Mathf.Abs(boss.transform.position.x - x), 3);
        Assert.Equal(money + 100, GameManager2D.instance.money);
        // In the zero-based list, index level is the entry after levelId. It unlocks only after a
        // delay of up to 120 frames.
        Assert.False(LevelSystem.LoadLevels()[level].unlock);
        Assert.True(Until(() => LevelSystem.LoadLevels()[level].unlock, 120));
        Assert.False(boss.enabled);
        Assert.Equal(2, GameManager2D.instance.hitCount);
    }

    // 20: each knapsack tab shows its window and hides the others; the guide moves on with the steps reported
    [Fact]
    public void KnapsackTabsAndGuide()
    {
        Game.Start(3);
        var k = Game.Find<Knapsack>("Knapsack");
        var panels = new[] { k.skillPanel, k.shopPanel, k.attrPanel };
        System.Action[] tabs = { k.OnTurnSkillWindow, k.OnTurnShopWindow, k.OnTurnAttrWindow };
        for (int i = 0; i < 3; i++)
        {
            tabs[i]();
            // Opening a tab scales its panel to one and the other two to zero.
            for (int j = 0; j < 3; j++) Assert.Equal(i == j ? Vector3.one : Vector3.zero, panels[j].transform.localScale);
        }
        var guide = Game.Find<Course2D>("Course2D").steps;
        // A skill click while step 0 shows leaves it shown. The attack click moves on to step 1,
        // and the next skill click ends the guide, clearing isFirstPlay.
        HeroControl2D.instance.OnSkillClick(2001);
        Assert.True(guide[0].activeSelf);
        HeroControl2D.instance.OnAtkClick();
        Assert.False(guide[0].activeSelf);
        Assert.True(guide[1].activeSelf);
        HeroControl2D.instance.OnSkillClick(2001);
        Assert.False(guide[1].activeSelf);
        Assert.False(GameManager2D.instance.isFirstPlay);
    }

    // 21: T spawns an item at the hero; SpwanItem spawns the one asked for
    [Fact]
    public void ItemsSpawn()
    {
        Game.Start(3);
        Tap(KeyCode.T);
        // T gives exactly one potion or coin, placed on the hero.
        var item = Host.Objects.Single(o => o.name == "Potion(Clone)" || o.name == "Coin(Clone)");
        Assert.Equal(Hero.transform.position, item.transform.position);
        ItemManager.Instance.SpwanItem(new Vector3(2, -1, 0), 1);
        // Type 1 gives a coin; Last picks the newest coin, skipping any coin T made.
        Assert.Equal(new Vector3(2, -1, 0), Host.Objects.Last(o => o.name == "Coin(Clone)").transform.position);
    }

    // 22: the camera follows the hero between the level's ends and shakes; the map's colour turns white after 2 s
    [Fact]
    public void CameraFollowsAndMapRestores()
    {
        Game.Start(3);
        GameSetting.pausing = true;
        var cam = Camera.main.transform;
        var t = Hero.transform;
        Host.Press(KeyCode.A);
        Host.Frames(60);
        Host.Release(KeyCode.A);
        // After 60 frames left, the camera stays at x 0, the left end, with the hero held 4 to 4.1
        // units left of it.
        Assert.InRange(t.position.x, cam.position.x - 4.1f, cam.position.x - 4);
        Assert.Equal(0, cam.position.x, 3);
        Host.Press(KeyCode.D);
        Host.Frames(120);
        // Walking right, the camera keeps within 4 units behind and 1 ahead of the hero. D is
        // never released, so 400 more frames bring the camera to rest near 17, the right end, with
        // the hero past 21.
        Assert.InRange(cam.position.x, t.position.x - 4, t.position.x + 1);
        Assert.True(cam.position.x > 3);
        Host.Frames(400);
        Assert.InRange(cam.position.x, 17, 17.3f);
        Assert.InRange(t.position.x, 21, cam.position.x + 4.1f);
        Vector3 p = cam.position;
        MainCamera.instance.Shake();
        Host.Frame();
        // Shake moves the camera on the next frame, and within 40 frames it is back to the same x.
        Assert.NotEqual(p, cam.position);
        Host.Frames(40);
        Assert.Equal(p.x, cam.position.x, 2);
        var bg = GameObject.Find("Bg1").GetComponent<SpriteRenderer>();
        Map.instance.SetBgColor(Color.red);
        Host.Frames(110);
        // Red holds for 110 frames and is white by 120. The black set 30 frames later still holds
        // at 100 frames, inside that span.
        Assert.Equal(Color.red, bg.color);
        Host.Frames(10);
        Assert.Equal(Color.white, bg.color);
        Host.Frames(30);
        Map.instance.SetBgColor(Color.black);
        Host.Frames(100);
        Assert.Equal(Color.black, bg.color);
    }

    // 23: floating text under "ak" at the point's screen position, tweened by its type, gone after 0.8 s
    [Fact]
    public void TipsFloatAndVanish()
    {
        Game.Start(3);
        var at = new Vector2(1, 2);
        Tips.DrawText("A", at, TweenType.A);
        Tips.DrawText("a", at, TweenType.a);
        Tips.DrawTextForHero("B", at, TweenType.B);
        var tips = Floating();
        Assert.Equal(new[] { "A", "a", "B" }, tips.Select(x => x.text));
        Assert.All(tips, x => Assert.Equal((Vector2)Camera.main.WorldToScreenPoint(at), (Vector2)x.transform.position));
        // A pops up from scale 0 to 1.1, a fades while rising above A, and the hero's B ends at a
        // different local position from A.
        Assert.Equal(Vector3.zero, tips[0].transform.localScale);
        Host.Frames(20);
        Assert.Equal(1.1f, tips[0].transform.localScale.x, 3);
        Assert.True(tips[1].color.a < 1 && tips[1].transform.localPosition.y > tips[0].transform.localPosition.y);
        Assert.NotEqual(tips[0].transform.localPosition, tips[2].transform.localPosition);
        Host.Frames(28);
        // 48 frames in all, 0.8 s at the 60 frames a second these timings imply, and every text is
        // gone.
        Assert.Empty(Floating());
    }
}
