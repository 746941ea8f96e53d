// The example's commands: frames, keys, the joystick, button messages and a dump of what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

public static class Commands
{
    public const string Usage = "commands: frames N | press KEY | release KEY | stick X Y | send OBJECT METHOD [ARG] | screen [PREFIX]";

    /// <summary>Where the command output goes (stdout by default).</summary>
    public static Action<string> Out = Console.WriteLine;

    /// <summary>Runs one command line; a blank line or a '#' comment does nothing.</summary>
    public static void Run(string line)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return;
        try
        {
            switch (a[0])
            {
                case "frames" when a.Length == 2: Host.Frames(int.Parse(a[1])); return;
                case "press" when a.Length == 2: Host.Press(Key(a[1])); return;
                case "release" when a.Length == 2: Host.Release(Key(a[1])); return;
                case "stick" when a.Length == 3:
                    Find(ba.BA())?.GetComponent<EasyJoystick>().SetStick(new Vector2(Num(a[1]), Num(a[2])));
                    return;
                case "send" when a.Length >= 3:
                    var go = Find(a[1]);
                    var button = go == null ? null : go.GetComponent<Button>();
                    if (go == null) Out("no active object " + a[1]);
                    else if (button != null && !button.enabled) Out(a[1] + "'s Button is disabled: nothing is sent");
                    else if (a.Length == 3) go.SendMessage(a[2]);
                    else
                    {
                        var arg = string.Join(" ", a.Skip(3));
                        if (int.TryParse(arg, out int n)) go.SendMessage(a[2], n); else go.SendMessage(a[2], arg);
                    }
                    return;
                case "screen" when a.Length <= 2: Screen(a.Length == 2 ? a[1] : ""); return;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException) { }
        Out(Usage);
    }

    static KeyCode Key(string s) => (KeyCode)Enum.Parse(typeof(KeyCode), s, true);

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>GameObject.Find; "NAME#k" is the k-th active object of that name (from 1), for clones that share one.</summary>
    static GameObject Find(string name)
    {
        int k = name.LastIndexOf('#');
        if (k < 0 || !int.TryParse(name.Substring(k + 1), out int i)) return GameObject.Find(name);
        return Host.Objects.Where(o => o.activeInHierarchy && o.name == name.Substring(0, k)).Skip(i - 1).FirstOrDefault();
    }

    /// <summary>One line per active object that shows something (named parent/name under anything but a canvas): its Text,
    /// Image (sprite fill), Slider, SpriteRenderer (sprite at x,y), the main camera (at x,y); a colour that isn't white.
    /// An object that a zero scale (its own or a parent's) hides is left out.</summary>
    static void Screen(string prefix)
    {
        foreach (var go in Host.Objects.ToList())
        {
            if (!go.activeInHierarchy || ZeroScale(go.transform)) continue;
            string s = "";
            var cam = go.GetComponent<Camera>();
            if (cam != null && cam == Camera.main) s += $" at {F(go.transform.position.x)},{F(go.transform.position.y)}";
            var t = go.GetComponent<Text>();
            if (t != null && t.enabled) s += $" \"{t.text}\"";
            var i = go.GetComponent<Image>();
            if (i != null && i.enabled) s += $" [{Name(i.sprite)} {F(i.fillAmount)}]" + Colour(i.color);
            var sl = go.GetComponent<Slider>();
            if (sl != null) s += " slider " + F(sl.value);
            var r = go.GetComponent<SpriteRenderer>();
            if (r != null && r.enabled) s += $" <{Name(r.sprite)}>{Colour(r.color)} at {F(go.transform.position.x)},{F(go.transform.position.y)}";
            var up = go.transform.parent;
            var label = (up == null || up.GetComponent<Canvas>() != null ? "" : up.name + "/") + go.name;
            if (s != "" && label.StartsWith(prefix)) Out(label + s);
        }
    }

    static bool ZeroScale(Transform t)
    {
        for (; t != null; t = t.parent) if (t.localScale.x == 0 || t.localScale.y == 0) return true;
        return false;
    }

    static string Colour(Color c) => c == Color.white ? "" : $" colour {F(c.r)},{F(c.g)},{F(c.b)},{F(c.a)}";

    static string Name(UnityEngine.Object o) => o == null ? "-" : o.name;

    static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
}
