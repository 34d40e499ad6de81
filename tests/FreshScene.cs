using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty PlayerPrefs and an empty scene.
public abstract class FreshScene
{
    protected FreshScene()
    {
        PlayerPrefs.DeleteAll();
        Object.Destroy(GameObject.Find("SoundController"));
        Application.LoadLevel("Test");
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++)
            Engine.RunFrame(1 / 30f);
    }
}
