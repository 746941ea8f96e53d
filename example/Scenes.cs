// The game's four scenes (build indexes 0-3) and its Resources prefabs, built from its components with blank art.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using UnityHost;

public static class Scenes
{
    /// <summary>
    /// Builders are stored by build index, and Program calls this before SceneManager.LoadScene(0),
    /// so the StartMenu builder is already registered when scene 0 loads.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene(0, StartMenu);
        Host.RegisterScene(1, LevelSelect);
        Host.RegisterScene(2, LoadingScene);
        Host.RegisterScene(3, Level);
        // The enemy HP bar prefab has a barBack Image on its root and a child "HP" Image using
        // barHp, and it is registered under the Resources path the game loads it by.
        var bar = Host.MakePrefab("HpBarforEnemy");
        bar.AddComponent<Image>().sprite = Spr("barBack");
        Img("HP", bar.transform, Spr("barHp"));
        Host.RegisterPrefab("UI/Bars/HpBarforEnemy", bar);
        // Two more prefabs are registered here, each just a Text, each named after the path that
        // ba.aK() or ba.aL() returns and registered under it.
        foreach (var path in new[] { ba.aK(), ba.aL() })
            Host.RegisterPrefab(path, Host.MakePrefab(path).AddComponent<Text>().gameObject);
    }

    /// <summary>Runs as on Android: the stand-in activity under the class and field names that the game looks up.</summary>
    public static AndroidActivity Android()
    {
        // Program calls this after Register and before loading scene 0, so the platform reads as
        // Android from the first scene on.
        Host.Platform = RuntimePlatform.Android;
        var activity = new AndroidActivity();
        var statics = new JavaObject();
        // The activity becomes a static field of the registered Java class; both the field name
        // and the class name come from Lan.
        statics.Fields[Lan.GetXml0039()] = activity;
        Host.RegisterJavaClass(Lan.GetXml0052(), statics);
        return activity;
    }

    static void StartMenu()
    {
        var ui = Canvas();
        // The transition image starts disabled, and Commands.Screen skips disabled Images, so it
        // is not listed until something enables it.
        Img(ba.BQ(), ui, Spr("transition")).enabled = false;
        var go = Go("StartScene");
        // Each Clip() call loads from the same Resources path, so the AudioSource and StartScene
        // get the same blank clip.
        go.AddComponent<AudioSource>().clip = Clip();
        var s = go.AddComponent<StartScene>();
        s.audioClip = Clip();
        s.img_music = Img("Music", ui);
        s.muOn = Spr("muOn");
        s.muOff = Spr("muOff");
    }

    static void LevelSelect()
    {
        var ui = Canvas();
        var lm = Go("LevelManager");
        lm.SetActive(false); // its Awake reads the buttons, as a scene's fields are set before Awake
        var m = lm.AddComponent<LevelManager>();
        m.levelBtn = new Button[12];
        // Buttons Level1 to Level12 go under the canvas, and index i holds level i + 1, e.g.
        // levelBtn[0] is Level1.
        for (int i = 0; i < 12; i++) m.levelBtn[i] = LevelButton("Level" + (i + 1), ui).GetComponent<Button>();
        m.unlock_sprite = Spr("unlock");
        m.block_sprite = Spr("block");
        m.unblock_sprites = Frames("bossUnlock", 4);
        m.block_sprites = Frames("bossBlock", 4);
        // Reactivating the object runs LevelManager's Awake now, with every field above already
        // set.
        lm.SetActive(true);

        Img("Panel", ui);
        // The LevelItem prefab is a level button with a child Lock image; Main receives it as
        // levelPrefab.
        var item = Host.MakePrefab("LevelItem");
        LevelButton(item);
        Img("Lock", item.transform, Spr("lock"));
        Go("Main").AddComponent<Main>().levelPrefab = item;

        var sm = Go("SelectManager");
        var sel = sm.AddComponent<SelectManager>();
        (sel.mBGAudioSource = sm.AddComponent<AudioSource>()).clip = Clip();
        sel.levelEvents = new LevelEvent[12];
        // Map1 to Map12 are also level buttons; SelectManager keeps only their LevelEvent
        // components, indexed as levelBtn is.
        for (int i = 0; i < 12; i++) sel.levelEvents[i] = LevelButton("Map" + (i + 1), ui).GetComponent<LevelEvent>();
        sel.image = new Image[4];
        sel.flag = new GameObject[4];
        // Four roads and four flags are built here: each road Image starts disabled and each flag
        // object inactive, so none of them shows in a screen dump at first.
        for (int i = 0; i < 4; i++)
        {
            (sel.image[i] = Img("Road" + (i + 1), ui, Spr("road"))).enabled = false;
            var f = sel.flag[i] = Go("Flag" + (i + 1), ui);
            f.SetActive(false);
            // Each flag's child Image gets a scale tween to 1.2 over half a second that loops
            // without end (-1) back and forth (Yoyo); autoPlay is off, so it stays idle until
            // played.
            var wave = Img("Image", f.transform, Spr("flag")).gameObject.AddComponent<DOTweenAnimation>();
            wave.animationType = DG.Tweening.Core.DOTweenAnimationType.Scale;
            wave.endValueV3 = new Vector3(1.2f, 1.2f, 1);
            wave.duration = 0.5f;
            wave.loops = -1;
            wave.loopType = LoopType.Yoyo;
            wave.autoPlay = false;
        }
        sel.flagImage = Img("FlagImage", ui, Spr("flag0"));
        sel.flag1 = Spr("flag1");
        sel.lock2 = Spr("lock2"); sel.lock3 = Spr("lock3"); sel.lock4 = Spr("lock4");
        sel.lvdi2 = Spr("lvdi2"); sel.lvdi3 = Spr("lvdi3"); sel.lvdi4 = Spr("lvdi4");
    }

    static void LoadingScene()
    {
        var ui = Canvas();
        // Loading's bar Image starts with an empty fill (0), and its hint Text starts blank.
        var l = Go("Loading").AddComponent<Loading>();
        (l.progerss = Img("Bar", ui, Spr("bar"))).fillAmount = 0;
        l.loadingText = Txt("Hint", ui);
    }

    static void Level()
    {
        var cam = Go("Camera");
        // The MainCamera tag lets Camera.main return this camera; BarFollow uses it, and
        // Commands.Screen prints it with its position.
        cam.tag = "MainCamera";
        var c = cam.AddComponent<Camera>();
        c.orthographic = true;
        // With orthographicSize 5 the camera sees 10 world units vertically, centred on its x,y; z
        // -10 keeps it in front of the sprites at z 0.
        c.orthographicSize = 5;
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<MainCamera>();
        var map = Go("Map");
        map.AddComponent<Map>();
        // Two backgrounds go under Map: Bg0 at x 0 and Bg1 at x 19 (i * 19).
        for (int i = 0; i < 2; i++) Go("Bg" + i, map.transform, i * 19).AddComponent<SpriteRenderer>().sprite = Spr("bg" + i);
        Go("HeroInfoManager2D").AddComponent<HeroInfoManager2D>();
        Go("SkillManager2D").AddComponent<SkillManager2D>();
        var items = Go("ItemManager").AddComponent<ItemManager>();
        items.items = new[] { Thing("Potion"), Thing("Coin") };

        var ui = Canvas();
        Go("UIArea", ui);
        Go(ba.ak(), ui);
        var kn = Go("Knapsack", ui).AddComponent<Knapsack>();
        var attr = Go("Attr", kn.transform);
        var aw = attr.AddComponent<AttrWindow2D>();
        aw.hpText = Txt("AttrHP", attr.transform);
        aw.mpText = Txt("AttrMP", attr.transform);
        aw.atkText = Txt("AttrAtk", attr.transform);
        aw.defText = Txt("AttrDef", attr.transform);
        var msg = Txt("Message", ui);
        // The message Text starts inactive; Dialogue.Show activates it and hides it again after
        // two seconds.
        msg.gameObject.SetActive(false);
        Go("Dialogue").AddComponent<Dialogue>().text = msg;
        var steps = new[] { Txt("Guide1", ui, "tap attack").gameObject, Txt("Guide2", ui, "tap a skill").gameObject };
        // Guide2 starts hidden: Course2D.OnCompele(1) hides Guide1 and shows Guide2, and
        // OnCompele(2) then clears GameManager2D.isFirstPlay, which is set true below.
        steps[1].SetActive(false);
        Go("Course2D").AddComponent<Course2D>().steps = steps;

        var rv = Go("Revive", ui);
        // The revive window starts inactive; GameManager2D.OnHeroDie activates it through
        // reliveWindow.
        rv.SetActive(false);
        var sv = rv.AddComponent<ShowVedioWindow>();
        sv.countTimeText = Txt("Count", rv.transform, "5");
        sv.tipText = Txt("Tip", rv.transform);
        string[] names = { "Ok", "No", "Relive", "Menu", "Again", "Back" };
        sv.buttons = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            sv.buttons[i] = Txt(names[i], rv.transform, names[i]).gameObject;
            // Only Ok and No (i < 2) start active; Relive, Menu, Again and Back start hidden.
            sv.buttons[i].SetActive(i < 2);
        }
        (sv.loadAnim = Img("LoadAnim", rv.transform).gameObject).SetActive(false);
        var gm = Go("GameManager").AddComponent<GameManager2D>();
        gm.isFirstPlay = true;
        gm.reliveWindow = rv;

        // The "stick" command in Commands finds this object by the same name and calls SetStick on
        // its EasyJoystick.
        var js = Go(ba.BA(), ui);
        js.AddComponent<EasyJoystick>();
        var drag = js.AddComponent<OnEasyTouchDrag>();
        drag.tex1 = new Texture2D(1, 1);
        drag.tex2 = new Texture2D(1, 1);

        // The hero stands at -3, -1.2, and BossEffect checks for the Hero tag before hurting
        // anything it touches.
        var hero = Go("Hero", null, -3, -1.2f);
        hero.tag = Tags.Hero;
        hero.AddComponent<SpriteRenderer>();
        hero.AddComponent<Rigidbody2D>().mass = 2;
        hero.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        hero.AddComponent<AnimaController>();
        var ps = hero.AddComponent<AnimaSprites>();
        // Frame counts are 8 for idle, walk, hurt and the first two attacks, 10 for the third
        // attack and skills B and C, and 16 for fall and skill A.
        ps.idleSprites = Frames("idle", 8); ps.walkSprites = Frames("walk", 8); ps.damageSprites = Frames("hurt", 8);
        ps.atkSprites = Frames("atkA", 8); ps.atk2Sprites = Frames("atkB", 8); ps.atk3Sprites = Frames("atkC", 10);
        ps.fallSprites = Frames("fall", 16); ps.skill1Sprites = Frames("skillA", 16); ps.skill2Sprites = Frames("skillB", 10); ps.skill3Sprites = Frames("skillC", 10);
        var h = hero.AddComponent<Hero2D>();
        h.animaSprites = ps;
        h.isGround = true; // grounded
        h.hpSlider = Add<Slider>("HeroHP", ui);
        h.mpSlider = Add<Slider>("HeroMP", ui);
        h.hpText = Txt("HeroHPText", ui);
        h.mpText = Txt("HeroMPText", ui);
        h.attackPos = Go("AttackPos", hero.transform, 0.8f, 0.3f).transform;
        h.shadow = Go("Shadow", hero.transform);
        // By index, effectPrefabs holds 0 Slash, 1 BigSlash and 2 Hit, which play frames on an
        // Image, and 3 Bullet (speed 8) and 4 Wave (speed 6), which fly as triggers.
        h.effectPrefabs = new[] { Effect("Slash"), Effect("BigSlash"), Effect("Hit"), Shot("Bullet", 8), Shot("Wave", 6) };
        h.audioSource = hero.AddComponent<AudioSource>();
        h.rm = Clips(1); h.swingAudios = Clips(2); h.skillAudios = Clips(5); h.hitAudios = Clips(2);
        // The chained assignment gives all five fields the one blank clip.
        h.skill3Audio = h.rp = h.dieAudio = h.hurtAudio = h.bigHitAudio = Clip();

        var hc = Go("HeroControl", ui).AddComponent<HeroControl2D>();
        KeyCode[] keys = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 };
        hc.shortcuts = new SkillShortcut2D[3];
        // Slot i is Skill(i + 1), bound to Alpha(i + 1) and given a child cd Image named by
        // ba.BK(); e.g. Skill2 answers Alpha2.
        for (int i = 0; i < 3; i++)
        {
            var sc = Img("Skill" + (i + 1), ui, Spr("slot")).gameObject;
            Img(ba.BK(), sc.transform, Spr("cd"));
            (hc.shortcuts[i] = sc.AddComponent<SkillShortcut2D>()).myShortcut = keys[i];
        }

        var sw = Go("Skills", kn.transform).AddComponent<SkillWindow2D>();
        sw.skillPanel = Go("SkillContent", sw.transform).transform;
        var si = Host.MakePrefab("SkillItem");
        si.AddComponent<Image>().sprite = Spr("itemBack");
        var sic = si.AddComponent<SkillItem2D>();
        sic.img_skillIcon = Img("Icon", si.transform);
        sic.txt_skillName = Txt("Name", si.transform);
        sic.txt_skillInfo = Txt("Info", si.transform);
        sic.txt_btnName = Txt("Equip", si.transform);
        sw.pb_skillItem = si;
        var shop = Go("Shop", kn.transform).AddComponent<ShopWindow2D>();
        // The shop offers skill ids 2001 to 2004.
        shop.showSkillId = new[] { 2001, 2002, 2003, 2004 };
        shop.content = Go("ShopContent", shop.transform).transform;
        var it = Host.MakePrefab("ShopItem");
        it.AddComponent<Image>().sprite = Spr("itemBack");
        var itc = it.AddComponent<ShopItem2D>();
        itc.m_Image = Img("Icon", it.transform);
        itc.m_Text = Txt("Name", it.transform);
        itc.price = Txt("Price", it.transform);
        shop.item = it;
        kn.skillPanel = sw.gameObject;
        kn.shopPanel = shop.gameObject;
        kn.attrPanel = attr;
        // A zero scale also makes Commands.Screen skip these windows and every child under them.
        foreach (var w in new[] { sw.gameObject, shop.gameObject, attr }) w.transform.localScale = Vector3.zero; // closed until a tab opens one

        var barrel = Thing("Barrel");
        // Two plain enemies named 1001: i = 0 stands at 1, -1 and i = 1 at 2.5, -1.5. Each has 100
        // HP, hits for 30 every 1.5 seconds, drops 10 and shares the one Barrel prefab.
        for (int i = 0; i < 2; i++)
        {
            var e = Body("1001", 1 + 1.5f * i, -1 - 0.5f * i);
            e.AddComponent<BarFollow>();
            var ai = e.AddComponent<EnemyAI2D>();
            ai.hp = ai.currHp = 100;
            ai.atkPower = 30;
            ai.atkInterval = 1.5f;
            ai.dropMoney = 10;
            ai.deadSound = Clip();
            ai.barrels = new[] { barrel };
        }
        // the level's boss: HouZi in levels 1, 4, 7, 10; HeShang in 2, 5, 8, 11; PanZi in 3, 6, 9, 12
        switch ((GameSetting.levelId + 2) % 3)
        {
            // For example, levelId 2 gives (2 + 2) % 3 = 1, so HeShang; each boss starts at x 16.
            case 1: Boss<HeShangAI2D>("HeShang", 16); break;
            case 2: Boss<PanZiAI2D>("PanZi", 16); break;
            // Remainder 0 lands here, e.g. levelId 1 gives 3 % 3 = 0 and levelId 4 gives 6 % 3 =
            // 0.
            default: Boss<HouZiAI2D>("HouZi", 16); break;
        }
    }

    /// <summary>A boss of the level, with its bar NAME + "HP".</summary>
    static T Boss<T>(string name, float x) where T : Boss
    {
        // Body puts the boss at the hero's height, y -1.2, and adds the AnimaSprites whose frames
        // are filled in below.
        var boss = Body(name, x, -1.2f);
        var bs = boss.GetComponent<AnimaSprites>();
        bs.idleSprites = Frames("bIdle", 8); bs.walkSprites = Frames("bWalk", 8); bs.fallSprites = Frames("bDie", 8); bs.atkSprites = Frames("bAtk", 8);
        bs.skill1Sprites = Frames("bSkillA", 10); bs.skill2Sprites = Frames("bSkillB", 10); bs.skill3Sprites = Frames("bSkillC", 10);
        // The Boss component is added last; its Start later fetches the AnimaController,
        // AnimaSprites and Rigidbody2D that Body added.
        var b = boss.AddComponent<T>();
        b.atkPower = 20;
        b.atkAudio = Clip();
        b.skillAudios = Clips(2);
        // skillPrefabs index 0 is Laser and 1 is Wave, both BossShot triggers.
        b.skillPrefabs = new[] { BossShot("Laser"), BossShot("Wave") };
        b.attackPos = Go("atkPos", boss.transform, 1, 0.5f).transform;
        // The bar goes under the object named Canvas that Level made. Boss.CheckHP sets its fill
        // to current hp over starting hp, e.g. 500 HP after a 100 hit gives 0.8.
        b.hpBar = Img(name + "HP", GameObject.Find("Canvas").transform, Spr("bossBar"));
        return b;
    }

    // A boss's projectile: flies and hurts the hero it touches.
    static GameObject BossShot(string name)
    {
        var p = Thing(name);
        p.AddComponent<Rigidbody2D>();
        var c = p.AddComponent<BoxCollider2D>();
        // As a trigger, the projectile passes through bodies and raises OnTriggerEnter2D, where
        // BossEffect hurts only an object tagged Hero.
        c.isTrigger = true;
        c.size = new Vector2(1, 1);
        p.AddComponent<BossEffect>();
        return p;
    }

    // An enemy's or the boss's body: tagged Enemy, with a "body" sprite, an "arm", a rigidbody, a collider and its frames.
    static GameObject Body(string name, float x, float y)
    {
        var e = Go(name, null, x, y);
        e.tag = Tags.Enemy;
        // The sprite sits on the child "body": AnimaController's Awake takes the first
        // SpriteRenderer in children, and the root has none, so it draws on this one.
        Go("body", e.transform).AddComponent<SpriteRenderer>();
        Go("arm", e.transform, 0.3f, 0);
        e.AddComponent<Rigidbody2D>();
        e.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        e.AddComponent<AnimaController>();
        e.AddComponent<AnimaSprites>();
        return e;
    }

    static Transform Canvas()
    {
        // Each builder calls this once, so each scene gets one Canvas with a raycaster and one
        // EventSystem.
        var c = Go("Canvas");
        c.AddComponent<Canvas>();
        c.AddComponent<GraphicRaycaster>();
        Go("EventSystem").AddComponent<EventSystem>();
        return c.transform;
    }

    // A level button: Button, Image and LevelEvent.
    static GameObject LevelButton(string name, Transform parent) => LevelButton(Go(name, parent));

    static GameObject LevelButton(GameObject go)
    {
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<LevelEvent>();
        return go;
    }

    // A world prefab with a sprite (items, barrels).
    static GameObject Thing(string name)
    {
        var p = Host.MakePrefab(name);
        // The sprite is named after the prefab, so Commands.Screen shows it as <name>.
        p.AddComponent<SpriteRenderer>().sprite = Spr(name);
        return p;
    }

    // An effect prefab that plays its frames once and is gone.
    static GameObject Effect(string name)
    {
        var p = Host.MakePrefab(name);
        var a = p.AddComponent<UIIxlezoAnimation>();
        a.aImage = p.AddComponent<Image>();
        // The animation plays frames name0 to name3 at aSpeed 20, looping, on an Image on the
        // prefab root.
        a.IxleZoAnimations = Frames(name, 4);
        a.aSpeed = 20;
        a.isPlayLoop = true;
        return p;
    }

    // A skill effect that flies and hits what it touches (SkillEffect01 with a trigger).
    static GameObject Shot(string name, float speed)
    {
        var p = Thing(name);
        p.AddComponent<Rigidbody2D>();
        var b = p.AddComponent<BoxCollider2D>();
        b.isTrigger = true;
        b.size = new Vector2(1, 1);
        // The speed goes to SkillEffect01, and the trigger collider is 1 by 1.
        p.AddComponent<SkillEffect01>().speed = speed;
        return p;
    }

    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // The position is set after parenting, so x and y are local to the parent. For example,
        // AttackPos at 0.8, 0.3 under the hero at -3, -1.2 sits at -2.2, -0.9 in the world. With
        // no parent, x and y are world coordinates.
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component => Go(name, parent).AddComponent<T>();

    static Image Img(string name, Transform parent, Sprite s = null)
    {
        var i = Add<Image>(name, parent);
        i.sprite = s;
        return i;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// A single 1x1 texture is made on first use and shared by every sprite Spr creates.
    /// </summary>
    static Texture2D blank;

    static Sprite Spr(string name)
    {
        if (blank == null) blank = new Texture2D(1, 1);
        // Each call makes a new sprite over the whole texture with its pivot at the centre; only
        // the name tells these sprites apart.
        var s = Sprite.Create(blank, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    static Sprite[] Frames(string name, int n)
    {
        var a = new Sprite[n];
        // Names count from 0, e.g. Frames("idle", 8) gives idle0 to idle7.
        for (int i = 0; i < n; i++) a[i] = Spr(name + i);
        return a;
    }

    /// <summary>
    /// Every call loads the same Resources path, so every clip built here comes from that one path.
    /// </summary>
    static AudioClip Clip() => Resources.Load<AudioClip>("Audio/blank");

    static AudioClip[] Clips(int n)
    {
        var a = new AudioClip[n];
        for (int i = 0; i < n; i++) a[i] = Clip();
        return a;
    }
}
