// Starts each test on a fresh engine with the example's scenes and a save folder of its own.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHost;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static void Start(int scene)
    {
        Host.Reset();
        Host.Log = s => { };
        Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "security-tests", Guid.NewGuid().ToString("N"));
        GameSetting.isOpenMusic = GameSetting.isPlayeSounds = true;
        GameSetting.isCan = GameSetting.pausing = GameSetting.B = false;
        GameSetting.levelId = 1;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
