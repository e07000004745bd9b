using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene, time and prefs in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with no prefs.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        bar_collision.instantiate_hurdle = false;
    }

    protected static T Add<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        return new GameObject(name) { tag = tag }.AddComponent<T>();
    }

    protected static void Run(float seconds, float frame = 0.25f)
    {
        for (float t = 0; t < seconds; t += frame)
            Engine.Frame(frame);
    }
}
