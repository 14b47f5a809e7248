/*
 * Checks the start scene. A fresh save goes straight into the fixed first run: Main mode, Maqula,
 * SpaceTrucker, not a battle. A save with the dock tutorial seen goes to the dock instead.
 * GameArchive and LocalDataMgr survive the scene change as the same instances.
 */
using UnityEngine;
using Xunit;

public class GameStartTests
{
    [Fact]
    public void NewSaveStartsTheFixedFirstRunAndASeenTutorialGoesToTheDock()
    {
        World.Start("Scene_GameStart");
        World.Seconds(1.2f);
        Assert.Equal("Scene_Main", World.Scene);
        Assert.True(GameArchive.I.IsModeMain);
        Assert.Equal(STAR_SYSTEM.Maqula, GameArchive.I.CurrentStarSystem);
        Assert.Equal(DIFFICULTY.SpaceTrucker, GameArchive.I.CurrentDifficulty);
        Assert.False(GameArchive.I.IsBattle);

        // Starts without a scene, so the tutorial flag is saved before Scene_GameStart loads and
        // reads it.
        World.Start(null);
        World.Save(LOCAL_DATA.TutorialData, new TutorialData { m_TutoDock = true });
        World.Load("Scene_GameStart");
        World.Seconds(1.2f);
        Assert.Equal("Scene_Dock", World.Scene);
    }

    [Fact]
    public void ManagersAreKeptAcrossScenesWithoutDuplicates()
    {
        World.Start("Scene_GameStart");
        GameArchive archive = GameArchive.I;
        LocalDataMgr data = LocalDataMgr.I;
        World.Seconds(1.2f);
        Assert.Equal("Scene_Main", World.Scene);
        Assert.Same(archive, GameArchive.I);
        Assert.Same(data, LocalDataMgr.I);
    }
}
