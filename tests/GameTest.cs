using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine with the example's two scenes registered, as the example starts the game.
public abstract class GameTest : System.IDisposable
{
    protected readonly List<string> log = new List<string>();

    protected GameTest()
    {
        Engine.Reset(1);
        Engine.Output = log.Add;
        Engine.RegisterScene(0, MenuScene.Build);
        Engine.RegisterScene(1, KitchenScene.Build);
    }

    // A script's exception is logged by the engine and the game goes on, as in Unity; a test fails on it.
    public void Dispose() { Assert.DoesNotContain(log, line => line != null && line.StartsWith("[exception]")); }

    protected static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, "no object " + name);
        return go;
    }

    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    protected static void Tap(string name) { Assert.True(Engine.Tap(Find(name)), "not hit: " + name); Engine.Frame(); }

    protected static void Drag(string name, string target) { Assert.True(Engine.Drag(Find(name), Find(target)), "not hit: " + name); Engine.Frame(); }

    // As a player starts level n: the menu, its Play button, level n on the map (the levels before it completed),
    // then Play on the kitchen's target screen.
    protected static void StartLevel(int n)
    {
        for (int i = 1; i <= n; i++) PlayerPrefs.SetInt(GameConstants.levelNumber + i, 1);
        Load(0);
        Engine.Wait(3);
        Tap("PlayButton");
        Tap("Level" + n);
        Engine.Wait(1);
        Tap("PlayButton");
    }

    protected static void Load(int scene) { UnityEngine.SceneManagement.SceneManager.LoadScene(scene); Engine.Frame(); }
}
