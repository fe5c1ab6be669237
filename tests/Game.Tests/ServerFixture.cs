using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GameServer;
using Microsoft.AspNetCore.Builder;

/// <summary>
/// Starts the server stand-in (stubs/GameServer: game API, content server, stats endpoint) in-process
/// on a free loopback port, once, when the test assembly loads, and points the hosts the code names
/// at it: STANDIN_HOSTS for the engine's WWW/UnityWebRequest (app.example, content.example,
/// api.example) and http_proxy for httpManager's HttpWebRequest (.NET reads it at first use, so it is
/// set before any test runs). Restart() gives a fresh server (no users, no stats rows) on the same port;
/// Restart(dataDir), one that keeps its users in that folder and reads those kept there.
/// </summary>
public static class ServerFixture
{
    static readonly object gate = new object();
    static WebApplication app;

    /// <summary>The server's base address, e.g. http://127.0.0.1:41234</summary>
    public static string Url { get; private set; }

    /// <summary>content/ at the repo root: what the content server hands out.</summary>
    public static string ContentDir => Path.GetFullPath(Path.Combine(SourceDir(), "..", "..", "content"));

#pragma warning disable CA2255
    [ModuleInitializer]
#pragma warning restore CA2255
    internal static void Init() => Start();

    public static string Start()
    {
        lock (gate)
        {
            if (app == null) Launch();
            return Url;
        }
    }

    public static string Restart(string dataDir = null)
    {
        lock (gate)
        {
            if (app != null) app.StopAsync().GetAwaiter().GetResult();
            app = null;
            Launch(dataDir);
            return Url;
        }
    }

    static void Launch(string dataDir = null)
    {
        app = GameServerApp.Start(Url ?? "http://127.0.0.1:0", ContentDir, dataDir);
        Url = app.Urls.First();
        string address = new Uri(Url).Authority;
        Environment.SetEnvironmentVariable("STANDIN_HOSTS", $"app.example={address},content.example={address},api.example={address}");
        Environment.SetEnvironmentVariable("http_proxy", Url);
    }

    static string SourceDir([CallerFilePath] string path = "") => Path.GetDirectoryName(path);
}
