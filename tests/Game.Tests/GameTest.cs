using System;
using System.IO;
using UnityEngine.StandIn;

/// <summary>
/// Base of the tests: a fresh engine stand-in and an empty persistentDataPath (STANDIN_DATA) for each test.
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

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
