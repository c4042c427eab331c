/*
 * Loads the menu scene and checks the singletons it holds. These are OrderData's parsed Levels
 * array, SoundManager's gate on the soundStatus key, and a single SoundManager surviving a load of
 * scene 1.
 */
using UnityEngine;
using Xunit;

// OrderData and SoundManager as the menu scene holds them.
public class SoundAndOrderDataTests : GameTest
{
    [Fact]
    public void OrderDataReadsTheGameDataOrders()
    {
        Load(0);
        var levels = OrderData.instance.jsonObject["Levels"];
        // Only the first item of level 0, a positive CustomerTime and more than four levels are
        // fixed.
        Assert.Equal("OM", (string)levels[0]["Items"][0]);
        Assert.True((int)levels[0]["CustomerTime"] > 0);
        Assert.True(levels.Count > 4);
    }

    [Fact]
    public void SoundPlaysOnlyWhileSoundIsOn()
    {
        Load(0);
        PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
        SoundManager.instance.buttonSound(1f);
        Assert.False(SoundManager.instance.soundSource.isPlaying);
        PlayerPrefs.SetInt(GameConstants.soundStatus, 1);
        SoundManager.instance.buttonSound(1f);
        Assert.True(SoundManager.instance.soundSource.isPlaying);
    }

    [Fact]
    public void OneSoundManagerIsKeptAcrossASceneLoad()
    {
        Load(0);
        SoundManager first = SoundManager.instance;
        Load(1);
        Engine.Frame();
        // Reference equality shows the scene-0 manager is still in use, and the root count rules
        // out a second copy.
        Assert.True(first == SoundManager.instance);
        int count = 0;
        foreach (var root in Engine.Roots) if (root.GetComponent<SoundManager>() != null) count++;
        Assert.Equal(1, count);
    }
}
