// Jobs 1-8: start menu, Android bridge, signature check, level table, level select and loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Pairs each bridge method with the one call it should log, name first and then its argument.
    /// Only StartToJava carries 0; every other call carries 1. Both bridge tests walk the array in
    /// this order, and the first compares the logged sequence against it entry by entry.
    /// </summary>
    static readonly (Action send, string call)[] Sends =
    {
        (MessageToJava.VedioToJava, "vedioJava 1"), (MessageToJava.VedioAgainToJava, "vedioAgainJava 1"),
        (MessageToJava.GameOverToJava, "gameOverjava 1"), (MessageToJava.PauseToJava, "pauseJava 1"),
        (MessageToJava.RestartToJava, "replayJava 1"), (MessageToJava.GamePassToJava, "gamePassJava 1"),
        (MessageToJava.MoreGameToJava, "moreGameJava 1"), (MessageToJava.MoreGame2ToJava, "moreGame2Java 1"),
        (MessageToJava.StartToJava, "startJava 0"), (MessageToJava.ExitToJava, "exitJava 1"),
        (MessageToJava.RateToJava, "rateJava 1"), (MessageToJava.ShareToJava, "shareJava 1"),
        (MessageToJava.ShopToJava, "shopJava 1"),
    };

    // Runs as on Android with the stand-in activity from stubs/; returns the calls that it logs (the bridge's have an argument).
    static List<string> Activity()
    {
        var calls = new List<string>();
        // The log goes into the list before the Android setup, so every call from here on is
        // captured and calls made during Game.Start are not. The caller reads the same list as it
        // grows.
        Host.Log = calls.Add;
        Scenes.Android();
        return calls;
    }

    /// <summary>
    /// Reads the sprite name of the Image on the same object. Level buttons and map entries both
    /// carry an Image.
    /// </summary>
    static string Sprite(Component c) => c.GetComponent<Image>().sprite.name;

    // Job 1
    [Fact]
    public void StartMenuTogglesMusicQuitsOnKeyAndStarts()
    {
        Game.Start(0);
        var s = Game.Find<StartScene>("StartScene");
        var audio = s.GetComponent<AudioSource>();
        // The scene starts with its music playing and with the image found under the name that
        // ba.BQ() returns shown.
        Assert.True(audio.isPlaying && GameObject.Find(ba.BQ()).GetComponent<Image>().enabled);
        // Each click flips both the AudioSource and GameSetting.isOpenMusic and swaps the sprite
        // between muOff and muOn. Two clicks bring back the starting state.
        s.OnMusicClick();
        Assert.False(audio.isPlaying || GameSetting.isOpenMusic);
        Assert.Equal("muOff", s.img_music.sprite.name);
        s.OnMusicClick();
        Assert.True(audio.isPlaying && GameSetting.isOpenMusic);
        Assert.Equal("muOn", s.img_music.sprite.name);
        // ExitFromJava quits for the key that ba.t() returns; the next test sends other keys,
        // which do not quit.
        s.ExitFromJava(ba.t());
        Assert.True(Host.Quitted);
        // Starting plays a single one-shot and changes scene after a delay. The start scene is
        // still there after 28 frames and has been replaced by LevelManager by frame 32.
        s.OnStartClick();
        Assert.Single(Host.OneShots);
        Host.Frames(28);
        Assert.NotNull(GameObject.Find("StartScene"));
        Host.Frames(4);
        Assert.Null(GameObject.Find("StartScene"));
        Assert.NotNull(GameObject.Find("LevelManager"));
    }

    // Job 1 rules: the music choice holds on the next visit; another key from Java doesn't quit
    [Fact]
    public void StartMenuKeepsMusicOffAndIgnoresOtherKeys()
    {
        Game.Start(0);
        var s = Game.Find<StartScene>("StartScene");
        s.OnMusicClick();
        // Neither another key nor an empty one quits. The frame lets any deferred quit happen
        // before the check.
        s.ExitFromJava("x");
        s.ExitFromJava("");
        Host.Frame();
        Assert.False(Host.Quitted);
        // Reloading scene 0 shows the music choice is kept: the new StartScene stays silent and
        // shows the muOff sprite.
        SceneManager.LoadScene(0);
        Host.Frame();
        s = Game.Find<StartScene>("StartScene");
        Assert.False(s.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("muOff", s.img_music.sprite.name);
    }

    // Job 2
    [Fact]
    public void BridgeCallsTheActivityMethodOfEachEvent()
    {
        Game.Start(0);
        var calls = Activity();
        foreach (var (send, call) in Sends)
        {
            // Each send must append its call as the newest entry, so calls[^1] is checked right
            // after it.
            send();
            Assert.Equal(call, calls[^1]);
        }
        // Filtering on the space keeps only calls with an argument. They must equal Sends in
        // order, so no send logs an extra bridge call or misses one.
        Assert.Equal(Sends.Select(s => s.call), calls.Where(c => c.Contains(' ')));
    }

    // Job 2 rules: nothing goes while isCan is set, nor off Android
    [Fact]
    public void BridgeSendsNothingWhileBlockedOrOffAndroid()
    {
        Game.Start(0);
        var calls = Activity();
        // The first loop runs with isCan set, the second off Android with isCan cleared. Across
        // both phases only the two bare names below may be logged, so no call with an argument
        // goes out.
        GameSetting.isCan = true;
        foreach (var (send, _) in Sends) send();
        GameSetting.isCan = false;
        Host.Platform = RuntimePlatform.WindowsEditor;
        foreach (var (send, _) in Sends) send();
        Assert.Equal(new[] { "moreGame2Java", "startJava" }, calls);
    }

    // Job 3
    [Fact]
    public void SignatureCheckRefusesTheStandInActivity()
    {
        Game.Start(0);
        var calls = Activity();
        // The check asks the activity three times in this order, the last time with the package
        // name and 64, and then refuses.
        Assert.False(SignatureVerify.IsCorrect());
        Assert.Equal(new[] { "GetXml0063", "GetXml0073", "GetXml0051 " + AndroidActivity.PackageName + " 64" }, calls);
        Assert.False(SignatureVerify.IsCorrectByPackerName());
        // After scene 0 reloads and runs 61 frames, the last call with an argument is still
        // startJava 0. The log also records that StartScene.Bp could not be invoked, and the game
        // has not quit.
        SceneManager.LoadScene(0);
        Host.Frames(61);
        Assert.Equal("startJava 0", calls.Last(c => c.Contains(' ')));
        Assert.Contains("Trying to Invoke method: StartScene.Bp couldn't be called.", calls);
        Assert.False(Host.Quitted);
    }

    // Job 3 rule: a package without signatures is refused
    [Fact]
    public void SignatureCheckRefusesNoSignatures()
    {
        Game.Start(0);
        // Scenes.Android() returns the activity, so its signatures are emptied before the check
        // reads them.
        Scenes.Android().Signatures = new byte[0][];
        Assert.False(SignatureVerify.IsCorrect());
    }

    // Job 4
    [Fact]
    public void LevelTableCopiesDefaultAndKeepsUnlocks()
    {
        Game.Start(0);
        // The table's copy lives in the persistent data folder under LevelSystem.levelData. It
        // must not exist until the first load writes it.
        var path = Path.Combine(Host.PersistentDataPath, LevelSystem.levelData + ".xml");
        Assert.False(File.Exists(path));
        var levels = LevelSystem.LoadLevels();
        Assert.True(File.Exists(path));
        // The default table holds ids 1 to 12, with only level 1 unlocked.
        Assert.Equal(Enumerable.Range(1, 12).Select(i => i.ToString()), levels.Select(l => l.id));
        Assert.Equal(new[] { "1" }, levels.Where(l => l.unlock).Select(l => l.id));
        // SetLevels writes to the saved copy, so a fresh load sees level 3 unlocked and level 1
        // locked again.
        LevelSystem.SetLevels(3, true);
        LevelSystem.SetLevels(1, false);
        Assert.Equal(new[] { "3" }, LevelSystem.LoadLevels().Where(l => l.unlock).Select(l => l.id));
    }

    // Job 5
    [Fact]
    public void LevelButtonsFollowTheTable()
    {
        Game.Start(1);
        var b = Game.Find<LevelManager>("LevelManager").levelBtn;
        // Only the first of the twelve buttons is enabled. Every third level (indexes 2, 5, 8 and
        // 11) takes a boss sprite, numbered 0 to 3.
        Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 11)), b.Select(x => x.enabled));
        Assert.Equal(new[] { "unlock", "block", "bossBlock0", "block", "block", "bossBlock1", "block", "block",
            "bossBlock2", "block", "block", "bossBlock3" }, b.Select(Sprite));
        Assert.Equal("1", b[0].GetComponent<LevelEvent>().level.id);
        // After 15 frames the unlocked first button has changed away from white, while the locked
        // second button stays white.
        Host.Frames(15);
        Assert.NotEqual(Color.white, b[0].GetComponent<Image>().color);
        Assert.Equal(Color.white, b[1].GetComponent<Image>().color);
    }

    // Job 5 rules: unlocked boss levels take the boss sprites; only the last unlocked one pulses
    [Fact]
    public void UnlockedBossButtonsAndPulse()
    {
        Game.Start(0);
        // The table is loaded before SetLevels, the same order the table test uses. Levels 2 to 6
        // are then unlocked before the scene loads.
        LevelSystem.LoadLevels();
        for (int i = 2; i <= 6; i++) LevelSystem.SetLevels(i, true);
        SceneManager.LoadScene(1);
        Host.Frames(15);
        var b = Game.Find<LevelManager>("LevelManager").levelBtn;
        // With six levels open, indexes 2 and 5 show bossUnlock0 and bossUnlock1, and index 6 is
        // still block.
        Assert.Equal(new[] { "unlock", "unlock", "bossUnlock0", "unlock", "unlock", "bossUnlock1", "block" },
            b.Take(7).Select(Sprite));
        Assert.Equal(6, b.TakeWhile(x => x.enabled).Count());
        // Only index 5, which is level 6 and the last unlocked one, is tinted away from white.
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 12).Where(i => b[i].GetComponent<Image>().color != Color.white));
    }

    // Job 6
    [Fact]
    public void LevelListShowsLockedLevelsLocked()
    {
        Game.Start(1);
        var panel = GameObject.Find("Panel").transform;
        // The panel builds one child per level, named LevelItem0 to LevelItem11 and bound to ids 1
        // to 12. Every item except the first shows its Lock child.
        Assert.Equal(12, panel.childCount);
        for (int i = 0; i < 12; i++)
        {
            var item = panel.GetChild(i);
            Assert.Equal("LevelItem" + i, item.name);
            Assert.Equal((i + 1).ToString(), item.GetComponent<LevelEvent>().level.id);
            Assert.Equal(i > 0, item.Find("Lock").gameObject.activeSelf);
        }
    }

    // Job 7
    [Fact]
    public void LevelMapFollowsItsTableAndGoesBack()
    {
        Game.Start(1);
        var s = Game.Find<SelectManager>("SelectManager");
        // With the default table, music plays and only level 1 is enabled, with sprite lvdi2. Only
        // the first image and flag are shown, and the flag sprite is flag0.
        Assert.True(s.mBGAudioSource.isPlaying);
        Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 11)), s.levelEvents.Select(e => e.GetComponent<Button>().enabled));
        Assert.Equal("lvdi2", Sprite(s.levelEvents[0]));
        Assert.True(s.image[0].enabled && s.flag[0].activeSelf);
        Assert.False(s.image[1].enabled || s.flag[1].activeSelf);
        Assert.Equal("flag0", s.flagImage.sprite.name);
        // After 6 frames level 1's scale has moved away from one, while level 2's has not.
        Host.Frames(6);
        Assert.NotEqual(Vector3.one, s.levelEvents[0].transform.localScale);
        Assert.Equal(Vector3.one, s.levelEvents[1].transform.localScale);
        // Back returns to the start scene within one frame.
        s.OnBackClick();
        Host.Frame();
        Assert.NotNull(GameObject.Find("StartScene"));
    }

    // Job 7 rules: a saved table (missing lock = unlocked) cycles the sprites, picks the flag group; music off stops it
    [Fact]
    public void LevelMapFromSavedTable()
    {
        Game.Start(0);
        // The persistent folder is created first, because File.WriteAllText fails when the folder
        // is missing.
        Directory.CreateDirectory(Host.PersistentDataPath);
        // Twelve entries with ids 0 to 11. Entries 0 to 3 carry one value for GetXml0086, entry 4
        // carries none, and entries 5 to 11 carry another. The test expects the first five entries
        // enabled.
        File.WriteAllText(Path.Combine(Host.PersistentDataPath, "GetXml0058.xml"), "<levels>" + string.Concat(Enumerable.Range(0, 12).Select(i =>
            $"<GetXml0028 GetXml0077=\"{i}\" GetXml0019=\"L\" {(i < 4 ? "GetXml0086=\"0\"" : i > 4 ? "GetXml0086=\"GetXml0059\"" : "")} />")) + "</levels>");
        // Music is switched off before the scene loads, so the map must start silent.
        GameSetting.isOpenMusic = false;
        SceneManager.LoadScene(1);
        Host.Frames(6);
        var s = Game.Find<SelectManager>("SelectManager");
        Assert.False(s.mBGAudioSource.isPlaying);
        // Unlocked entries cycle through lvdi2, lvdi3 and lvdi4 by index: indexes 0 to 2 take all
        // three, and indexes 3 and 4 start the cycle again.
        Assert.Equal(new[] { "lvdi2", "lvdi3", "lvdi4", "lvdi2", "lvdi3" }, s.levelEvents.Take(5).Select(Sprite));
        Assert.Equal(5, s.levelEvents.TakeWhile(e => e.GetComponent<Button>().enabled).Count());
        // Five unlocked levels show the first two flags and images and the flag1 sprite. Only
        // index 4, the last unlocked entry, is scaled.
        Assert.Equal(new[] { true, true, false, false }, s.flag.Select(f => f.activeSelf));
        Assert.Equal(new[] { true, true, false, false }, s.image.Select(i => i.enabled));
        Assert.Equal("flag1", s.flagImage.sprite.name);
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 12).Where(i => s.levelEvents[i].transform.localScale != Vector3.one));
    }

    // Job 8
    [Fact]
    public void LevelClickLoadsTheLevelThroughLoading()
    {
        Game.Start(1);
        // levelId starts at 0, so the value 1 the click leaves behind can be seen at the end.
        GameSetting.levelId = 0;
        GameObject.Find("Level1").GetComponent<LevelEvent>().OnClick();
        Host.Frame();
        var l = Game.Find<Loading>("Loading");
        Host.Frames(30);
        // Partway through, the bar is partly filled and a hint is shown.
        Assert.InRange(l.progerss.fillAmount, 0.1f, 0.9f);
        Assert.NotEqual("", l.loadingText.text);
        // After 120 more frames the level's Hero is up and Loading is gone. GameSetting then holds
        // loadingId 3 and levelId 1.
        Host.Frames(120);
        Assert.NotNull(GameObject.Find("Hero"));
        Assert.Null(GameObject.Find("Loading"));
        Assert.Equal((3, 1), (GameSetting.loadingId, GameSetting.levelId));
    }

    // Job 8 rules: the hints cycle back to the first; the level holds off until the bar is full
    [Fact]
    public void LoadingHintsCycleAndBarFillsFirst()
    {
        // Scene 2 is started directly, with loadingId already 3, the value the click test ended
        // with.
        GameSetting.loadingId = 3;
        Game.Start(2);
        var l = Game.Find<Loading>("Loading");
        var hints = new List<string>();
        float fill = 0;
        // Each frame records the fill and any new hint. The loop stops when Loading is destroyed
        // or once nine hints are recorded.
        while (GameObject.Find("Loading") != null && hints.Count < 9)
        {
            // The fill never drops from one frame to the next.
            Assert.True(l.progerss.fillAmount >= fill);
            fill = l.progerss.fillAmount;
            // A hint is recorded only when it is not empty and differs from the last one recorded,
            // so the list holds hint changes.
            if (l.loadingText.text != "" && l.loadingText.text != hints.LastOrDefault()) hints.Add(l.loadingText.text);
            Host.Frame();
        }
        // The last fill seen before Loading disappeared is 1, so the level appears only after the
        // bar is full.
        Assert.Equal(1f, fill);
        Assert.NotNull(GameObject.Find("Hero"));
        // Five or six changes among four distinct hints, with the fifth equal to the first, show
        // that the hints wrap around after four.
        Assert.InRange(hints.Count, 5, 6);
        Assert.Equal(4, hints.Distinct().Count());
        Assert.Equal(hints[0], hints[4]);
    }
}
