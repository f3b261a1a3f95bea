using System;
using System.IO;
using Xunit;

// The game keeps its state in static fields, as Unity scripts do: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Gives each test its own empty data folder and a fresh load of the game's state.</summary>
public abstract class DataFolder : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected DataFolder()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", folder);
        GameController.Load();
    }

    public virtual void Dispose()
    {
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }
}
