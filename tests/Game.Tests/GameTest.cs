using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of the tests: a fresh engine with the host's prefabs, and saves in a folder of the test's own.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string m_SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineHost.Echo = false;
        Application.SetPersistentDataPath(m_SaveFolder);
        GameScene.Load();
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(m_SaveFolder))
        {
            Directory.Delete(m_SaveFolder, true);
        }
    }

    /// <summary>
    /// Runs frames of the engine for the given seconds, failing on any exception the game threw.
    /// </summary>
    protected static void Run(float seconds)
    {
        EngineHost.Run(seconds, InputScript.FRAME);
        Assert.Empty(EngineHost.Exceptions);
    }

    protected static bool Logged(string text)
    {
        return EngineHost.Log.Any(line => line.Contains(text));
    }
}
