// Test base: each test starts from an empty world with prefs in memory, no ad ready, a signed-out games
// service and the connectivity check pointed at this machine; the start program's scene is built on demand.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected const string Page = "<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\" lang=\"en\">";
    readonly TextWriter _console = Console.Out;
    readonly StringWriter _output = new StringWriter();
    TcpListener _server;

    protected SceneTest()
    {
        PlayerPrefs.FilePath = null;
        PlayerPrefs.DeleteAll();
        Advertisement.Reset();
        PlayGamesPlatform.Reset();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
        Console.SetOut(_output);
        World.Reset();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        _server?.Stop();
    }

    protected static GameManager Game => GameManager.Initiates;
    protected static PlayGamesPlatform Games => PlayGamesPlatform.Instance;
    protected string Output => _output.ToString();

    protected static void Launch() => MainMenuScene.Start();
    protected static void Run(float seconds) => World.Run(seconds);
    protected static GameObject Find(string name) => World.Objects.First(g => g.name == name);
    protected static T One<T>() => World.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).First();
    protected static GameObject Prefab<T>() =>
        World.Objects.First(g => g.transform.parent != null && g.transform.parent.name == "Prefabs" && g.GetComponent<T>() != null);
    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>Touches the screen below the skater, then lets go: the shot of the README's example.</summary>
    protected static void Shoot()
    {
        Input.SetPointer(true, new Vector3(540, 300, 0));
        World.Step();
        Input.SetPointer(false, new Vector3(540, 300, 0));
        World.Step();
    }

    /// <summary>Nothing touches the skater or its puck, so a game runs on without a loss.</summary>
    protected static void Untouchable()
    {
        var player = Find("Player").GetComponent<PlayerController>();
        player.GetComponent<Collider2D>().enabled = false;
        player.HockeyPuckCurrent.GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>Serves every request on 127.0.0.1 with the status and page given, reached as the web proxy.</summary>
    protected void Online(int status = 200, string page = Page)
    {
        _server?.Stop();
        var server = _server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        Task.Run(() =>
        {
            try
            {
                while (true)
                {
                    using var client = server.AcceptTcpClient();
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    var body = Encoding.UTF8.GetBytes(page);
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                    stream.Write(body);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        });
    }
}
