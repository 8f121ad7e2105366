using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine with the named scene built by the example.</summary>
public abstract class SceneTest
{
    protected SceneTest(string scene)
    {
        EngineHost.Reset();
        Scenes.Start(scene);
        EngineHost.Frames(2, 0.1f);
    }

    protected static void Run(float seconds) { Program.Run(seconds); }
    protected static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        EngineHost.Frames(2, 0.1f);
    }
}
