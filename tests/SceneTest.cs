// Test base: each test starts from an empty world with prefs in memory, no ad ready, a signed-out games
// service and the connectivity check pointed at this machine; the start program's scene is built on demand.
using System;
using System.IO;
using System.Net;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    readonly TextWriter _console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.FilePath = null;
        PlayerPrefs.DeleteAll();
        Advertisement.Reset();
        PlayGamesPlatform.Reset();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
        Console.SetOut(Output);
        World.Reset();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose() => Console.SetOut(_console);

    protected static void Launch() => MainMenuScene.Start();

    protected static GameObject Find(string name) => System.Linq.Enumerable.First(World.Objects, g => g.name == name);
}
