// Drives the game as the example does: its scenes, its typed commands, a fresh data folder and a
// fixed seed per test, and web requests sent only to this machine.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// Kept so Restart can reopen the same data folder and read back what was saved there.
    /// </summary>
    public static string Data;

    /// <summary>A fresh start of the program: splash, then the menu.</summary>
    public static void Start(string data = null)
    {
        Engine.Echo = false;
        ScriptableData.instance = null;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The port was free a moment ago and nothing listens on it, so web requests get no answer
        // until Answering points the variable at a live listener.
        Environment.SetEnvironmentVariable("UNITY_WEB_REQUEST_BASE", "http://127.0.0.1:" + FreePort() + "/");
        // A new folder for each start unless one is given, so no save carries from one test into
        // the next.
        Data = data ?? Path.Combine(Path.GetTempPath(), "mouse-path-test-" + Guid.NewGuid());
        Host.Start(Data, 1);
    }

    public static void Restart() => Start(Data);

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    public static void Stage(string level, int stage = 1) => Do("click " + level, "click " + stage);

    /// <summary>Goes home and plays the lines on Easy's first stage made of the given level text.</summary>
    public static void PlayLevel(string text, params string[] lines)
    {
        // Overwrites Easy.txt in the output folder and puts it back even when a line throws; this
        // holds only because the assembly runs its tests one at a time.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Levels", "Easy.txt"), saved = File.ReadAllText(file);
        File.WriteAllText(file, text);
        try { Do("click Home"); Stage("Easy"); Do(lines); }
        finally { File.WriteAllText(file, saved); }
    }

    /// <summary>Clicks T, then runs frames until the log gains a line that starts with L; the seconds it took.</summary>
    public static float SecondsUntil(string click, string logged)
    {
        // Counting first means a matching line already in the log does not end the wait at once.
        int before = Engine.Log.Count(l => l.StartsWith(logged));
        float start = Time.time;
        Do(click);
        // Capped at 600 frames (30 * 20); if the line never comes, the time of those frames is
        // returned instead of a failure.
        for (int f = 0; f < 30 * 20 && Engine.Log.Count(l => l.StartsWith(logged)) == before; f++) Engine.Frame();
        return Time.time - start;
    }

    public static DynamicGridGenerator Board => DynamicGridGenerator.instance;
    public static ScriptableData State => ScriptableData.getInstance();
    public static GameObject Cell(int n) => GameObject.Find("node_" + n);
    /// <summary>
    /// First throws when no object has the name; use Open to test for presence.
    /// </summary>
    public static GameObject Named(string name) => Engine.All().First(g => g.name == name);
    public static bool Open(string name) => Engine.All().Any(g => g.name == name);
    public static string Moved => string.Join(",", Board.movedPath);
    public static bool Logged(string line) => Engine.Log.Contains(line);

    /// <summary>The board rows as the example's show prints them.</summary>
    public static string Rows => string.Join("\n", Host.Screen().Split('\n').Skip(1).TakeWhile(l => !l.StartsWith("text")));

    /// <summary>
    /// Port 0 lets the system choose; the listener is stopped again so the caller can bind that
    /// port.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>Answers the connection check from this machine until disposed.</summary>
    public static IDisposable Answering()
    {
        var listener = new HttpListener();
        string prefix = "http://127.0.0.1:" + FreePort() + "/";
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                // Each request gets an empty 200; the loop ends when disposal makes
                // GetContextAsync throw.
                try { var c = await listener.GetContextAsync(); c.Response.StatusCode = 200; c.Response.Close(); }
                catch (Exception) { return; }
            }
        });
        // Set only after Start, so no request reaches the port before it listens; after disposal
        // the variable still names this port.
        Environment.SetEnvironmentVariable("UNITY_WEB_REQUEST_BASE", prefix);
        return listener;
    }
}
