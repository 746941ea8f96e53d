// Starts the game as Unity would (as on Android with the argument `android` after the save folder): registers the scenes, loads scene 0 and runs the commands read from stdin.
using System;
using System.IO;
using UnityEngine.SceneManagement;
using UnityHost;

static class Program
{
    static void Main(string[] args)
    {
        Host.Reset();
        Host.PersistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save/");
        Host.Log = Console.WriteLine;
        Scenes.Register();
        if (args.Length > 1 && args[1] == "android") Scenes.Android();
        SceneManager.LoadScene(0);
        Host.Frame();
        string line;
        while (!Host.Quitted && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Commands.Run(line);
        }
    }
}
