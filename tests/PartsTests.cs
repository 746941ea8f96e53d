// Parts that no scene holds, built as a caller would build them, and the scene's joystick.
using System.IO;
using System.Linq;
using System.Reflection;
using PasswordProtector;
using SimpleSpritePacker;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class PartsTests
{
    static void Fresh()
    {
        Host.Reset();
        Host.Log = s => { };
        GameSetting.isPlayeSounds = true;
    }

    static T Ui<T>(string name, Transform parent, float x, float y) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        return go.AddComponent<T>();
    }

    static Sprite[] Frames(int n) => Enumerable.Range(0, n).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();

    // 24: IPointerOverUI over a canvas, over any UI and over a point; ImagePlus is hit only inside its polygon
    [Fact]
    public void PointerOverUiAndImagePlus()
    {
        Fresh();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var canvas = new GameObject("Canvas", typeof(Canvas), typeof(GraphicRaycaster)).GetComponent<Canvas>();
        Ui<Image>("Button", canvas.transform, 100, 100);
        var ui = IPointerOverUI.Instance;
        Assert.True(ui.IsPointerOverUIObject(canvas, new Vector2(120, 80)));
        Assert.False(ui.IsPointerOverUIObject(canvas, new Vector2(300, 300)));
        Assert.True(ui.IsPointerOverUIObject(60, 60));
        Assert.False(ui.IsPointerOverUIObject(160, 60));
        Host.MousePosition = new Vector3(140, 140);
        Assert.True(ui.IsPointerOverUIObject());
        Host.MousePosition = new Vector3(600, 140);
        Assert.False(ui.IsPointerOverUIObject());
        var poly = new GameObject("Poly");
        poly.transform.SetParent(canvas.transform);
        poly.transform.position = new Vector3(500, 500, 0);
        poly.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-50, -50), new Vector2(50, -50), new Vector2(0, 50) };
        var img = poly.AddComponent<ImagePlus>();
        Assert.True(img.IsRaycastLocationValid(new Vector2(500, 480), null));
        Assert.True(ui.IsPointerOverUIObject(canvas, new Vector2(500, 480)));
        Assert.False(ui.IsPointerOverUIObject(canvas, new Vector2(540, 540)));
        Assert.False(img.IsRaycastLocationValid(new Vector2(460, 540), null));
    }

    // 24: UIIxlezoAnimation plays its frames at its speed, stops and starts, and a looped one is destroyed after its plays
    [Fact]
    public void UiAnimationFramesStopStartAndDestroy()
    {
        Fresh();
        var go = new GameObject("Anim");
        var a = go.AddComponent<UIIxlezoAnimation>();
        a.aImage = go.AddComponent<Image>();
        a.IxleZoAnimations = Frames(4);
        Host.Frames(13);
        Assert.Equal(2, a.currIndex);
        Assert.Same(a.IxleZoAnimations[2], a.aImage.sprite);
        a.Stop();
        Host.Frames(20);
        Assert.Equal(2, a.currIndex);
        a.Start();
        a.isPlayLoop = true;
        a.animationPlayCount = 2;
        Host.Frames(3);
        Assert.True(go != null);
        Host.Frames(10);
        Assert.True(go != null);
        Host.Frames(20);
        Assert.True(go == null);
        Assert.Equal(3, a.currIndex);
    }

    // 24: a button's press plays a random clip from Resources/Audio while sounds are on, none while off
    [Fact]
    public void ButtonSoundFollowsSetting()
    {
        Fresh();
        new GameObject("Music");
        var b = new GameObject("Btn").AddComponent<PlayButtonSound>();
        Host.Frame();
        Assert.NotNull(GameObject.Find("Music").transform.Find("BGMusic"));
        b.OnPointerDown(null);
        Assert.Equal(Resources.LoadAll<AudioClip>("Audio"), Host.OneShots.Distinct());
        GameSetting.isPlayeSounds = false;
        b.OnPointerDown(null);
        Assert.Single(Host.OneShots);
    }

    // 24: the scene's joystick grows while dragged and shrinks back; the axis's angle
    [Fact]
    public void JoystickGrowsWhileDragged()
    {
        Game.Start(3);
        var js = Game.Find<EasyJoystick>("BA");
        var drag = js.GetComponent<OnEasyTouchDrag>();
        js.SetStick(new Vector2(0.5f, 0.5f));
        Assert.Equal((50f, 90f), (js.TouchSize, js.ZoneRadius));
        Assert.Same(drag.tex1, js.handleTex);
        js.SetStick(Vector2.zero);
        Assert.Equal((30f, 80f), (js.TouchSize, js.ZoneRadius));
        Assert.Same(drag.tex2, js.handleTex);
        Assert.Equal(45, new MovingJoystick { axis = new Vector2(1, 1) }.Axis2Angle(), 3);
        Assert.Equal(-90, new MovingJoystick { axis = new Vector2(-1, 0) }.Axis2Angle(), 3);
        Assert.Equal(System.Math.PI, new MovingJoystick { axis = new Vector2(0, -1) }.Axis2Angle(false), 3);
    }

    // 25: MyShadow follows its target's x on its own height; ShadowFollow sits just right of its target
    [Fact]
    public void ShadowsFollow()
    {
        Fresh();
        var target = new GameObject("Hero").transform;
        var my = new GameObject("Shadow").AddComponent<MyShadow>();
        my.transform.position = new Vector3(0, -1.5f, 0);
        my.SetTarget(target);
        var sf = new GameObject("Shadow2").AddComponent<ShadowFollow>();
        sf.target = target;
        Host.Frame();
        target.position = new Vector3(3, -1, 0);
        Host.Frame();
        Assert.Equal(new Vector3(3, -1.5f, 0), my.transform.position);
        Assert.Equal(new Vector3(3.1f, -1, 0), sf.transform.position);
    }

    public class HitTaker : MonoBehaviour
    {
        public float got;
        void Ba(float v) => got += v;
    }

    static HitTaker Target(string tag, float x)
    {
        var go = new GameObject("T" + x) { tag = tag };
        go.transform.position = new Vector3(x, 3, 0);
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<HitTaker>();
    }

    // 25: the hero's SkillEffect01 shot moves along its own right and sends its hit to an Enemy-tagged collider it touches
    [Fact]
    public void SkillEffectHitsEnemyItTouches()
    {
        Game.Start(3);
        var plain = Target("Untagged", 0.6f);
        var enemy = Target(Tags.Enemy, 2.5f);
        var shot = Object.Instantiate(Hero2D.instance.effectPrefabs[3], new Vector3(0, 3, 0), Quaternion.identity).transform;
        var back = Object.Instantiate(Hero2D.instance.effectPrefabs[3], new Vector3(-5, 3, 0), Quaternion.Euler(0, 0, 180)).transform;
        Host.Frames(15);
        Assert.Equal(2, shot.position.x, 1);
        Assert.Equal(-7, back.position.x, 1);
        Assert.Equal(0, plain.got);
        Assert.Equal(Hero2D.instance.hero2Dvar.exAtk * 2, enemy.got);
        var spin = Object.Instantiate(Hero2D.instance.effectPrefabs[3]).GetComponent<SkillEffect01>();
        spin.isMove = false;
        spin.isRotate = true;
        Host.Frames(6);
        Assert.Equal(90, spin.transform.localEulerAngles.z, 1);
    }

    // 25: HiddenColor shows the treasure colour for the secret, the trash colour for another, the light's own for none
    [Fact]
    public void HiddenColorBySecret()
    {
        Fresh();
        var go = new GameObject("Lamp");
        var light = go.AddComponent<Light>();
        light.color = Color.green;
        var h = go.AddComponent<HiddenColor>();
        var secret = typeof(HiddenColor).GetField("userSecret", BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (var (s, c) in new[] { ("24680", Color.cyan), ("1357", Color.red), ("", Color.green) })
        {
            secret.SetValue(h, s);
            Host.Frame();
            Assert.Equal(c, light.color);
        }
    }

    // 25: SPSpriteInfo's name and size come from the original object, else the sprite; infos sort by name
    [Fact]
    public void SpriteInfoNameSizeOrder()
    {
        var sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 3, 5), Vector2.zero);
        sprite.name = "c";
        var tex = new Texture2D(4, 2) { name = "b" };
        var infos = new[] { new SPSpriteInfo { mSprite = sprite }, new SPSpriteInfo { mOriginalObject = tex }, new SPSpriteInfo(), new SPSpriteInfo { mSprite = sprite, mOriginalObject = tex } };
        Assert.Equal(new[] { "c", "b", "", "c" }, infos.Select(i => i.name));
        Assert.Equal(new[] { new Vector2(3, 5), new Vector2(4, 2), Vector2.zero, new Vector2(4, 2) }, infos.Select(i => i.sizeForComparison));
        System.Array.Sort(infos);
        Assert.Equal(new[] { "", "b", "c", "c" }, infos.Select(i => i.name));
    }

    // 25: IOUntility makes folders and files, replaces a file's content and deletes it (a missing one too)
    [Fact]
    public void FilesAndFolders()
    {
        var dir = Path.Combine(Path.GetTempPath(), "security-tests", System.Guid.NewGuid().ToString("N"));
        var file = dir + "/a/b.xml";
        IOUntility.CreateFile(file, "one");
        IOUntility.CreateFile(file, "two");
        Assert.True(IOUntility.isFileExists(file));
        Assert.Equal("two", File.ReadAllText(file));
        IOUntility.DeleteFile(file);
        IOUntility.DeleteFile(file);
        Assert.False(IOUntility.isFileExists(file));
        IOUntility.CreateFolder(dir + "/c");
        Assert.True(Directory.Exists(dir + "/c"));
    }

    // 25: MonoSingleton gives the one awake instance, finds another once it is gone, or makes one and keeps it
    [Fact]
    public void SingletonFindsOrMakesOne()
    {
        Fresh();
        var a = new GameObject("A").AddComponent<Dialogue>();
        var b = new GameObject("B").AddComponent<Dialogue>();
        Assert.Same(a, Dialogue.instance);
        Object.Destroy(a.gameObject);
        Host.Frame();
        Assert.Same(b, Dialogue.instance);
        Object.Destroy(b.gameObject);
        Host.Frame();
        var made = Dialogue.instance;
        Assert.Same(made, Dialogue.instance);
        Assert.Single(Host.Objects, o => o.GetComponent<Dialogue>() != null);
    }
}
