using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

/// <summary>
/// Base of the tests: a fresh engine stand-in and an empty persistentDataPath (STANDIN_DATA) for each test;
/// the active scene, lookups and plain objects.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("STANDIN_DATA", DataDir);
        Host.Reset();
        Host.Log = Output;
    }

    protected static string Active => SceneManager.GetActiveScene().name;

    protected static T Find<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();

    /// <summary>A plain object under parent (a root if null) with these components.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
