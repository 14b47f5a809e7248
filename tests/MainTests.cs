/*
 * Tests the solo play scene: the stage intro, stage changes and where each difficulty ends, play
 * timers, pause and the resurrection prompt. Enter builds a dock save, then runs the test's setup
 * on the archive before Scene_Main loads, so speed, mode and difficulty take effect when the scene
 * starts. Play then waits out INTRO, and NextStage sets a stage number and replays ChangingStage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainTests
{
    /// <summary>
    /// Seconds the stage intro takes to go from ChangingStage into Gaming; tests wait this long
    /// after each stage change.
    /// </summary>
    private const float INTRO = 2.8f;

    /// <summary>The play scene entered from the dock, on a save with the dock tutorial seen.</summary>
    private static void Enter(System.Action setup = null, bool mainTutorialSeen = true)
    {
        World.StartAtDock(null, mainTutorialSeen);
        // Runs after the dock save exists but before the scene loads, so archive settings are in
        // place at scene start.
        setup?.Invoke();
        World.Load("Scene_Main");
    }

    /// <summary>Entered and run into Gaming.</summary>
    private static void Play(System.Action setup = null)
    {
        Enter(setup);
        World.Seconds(INTRO);
    }

    private static void NextStage(int stageNo)
    {
        MainManager.I.CurrentStageNo = stageNo;
        MainFlow.I.ChangeState(MainFlow.State.ChangingStage);
        World.Seconds(INTRO);
    }

    [Fact]
    public void TheFirstIntroRunsOnUnscaledTimeIntoTheTutorial()
    {
        // Game speed set to 1.2 and the main tutorial left unseen, so the intro leads into
        // Tutorial instead of Gaming.
        Enter(() => GameArchive.I.ChangeGameSpeed(), false);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.ChangingStage));
        Assert.Equal("Planet 1", MainBinder.I.m_ZoneText.text);
        // Time scale is 0 through the intro, yet the camera and warp effect still advance, so the
        // intro runs on unscaled time.
        Assert.Equal(0f, Time.timeScale);
        World.Seconds(0.55f);
        // At 0.55 s the field of view has narrowed to 20 for the warp.
        Assert.Equal(20f, Camera.main.fieldOfView, 1);
        Assert.True(MainBinder.I.m_WarpEffect.isPlaying);
        ParticleSystem backGround = MainBinder.I.m_BackGroundEffect.GetComponent<ParticleSystem>();
        Assert.False(backGround.isPlaying);
        World.Seconds(INTRO - 0.55f);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Tutorial));
        // At the intro's end the view is back to 60.
        Assert.Equal(60f, Camera.main.fieldOfView, 1);
        // Tutorial keeps time stopped.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(MainBinder.I.m_StageObj.activeSelf);
        Assert.True(MainBinder.I.m_BackGroundEffect.m_CanEmit);
        // The background particles start within 0.1 s once m_CanEmit is set.
        World.Seconds(0.1f);
        Assert.True(backGround.isPlaying);

        // Closing the tutorial enters Gaming at the chosen 1.2 speed.
        UiMainTutorial.I.ClosePanel();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        Assert.Equal(1.2f, Time.timeScale);
        // The seen flag is saved, so a restart that keeps saves still has it.
        Assert.True(LocalDataMgr.I.m_TutorialData.m_TutoMain);
        World.Start("Scene_GameStart", keepSaves: true);
        Assert.True(LocalDataMgr.I.m_TutorialData.m_TutoMain);
    }

    [Fact]
    public void ALaterStageClearsTheLastStagesLeftoversAndTheLastStageEndsTheRun()
    {
        Play(() => GameArchive.I.SetDifficulty(DIFFICULTY.SpaceTrucker));
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        Assert.Equal(1f, Time.timeScale);
        // Leftovers of stage 1: an enemy, 10 money and a stage bomb, all of which the stage change
        // must clear.
        GameObject enemy = EnemyMgr.I.SpawnEnemy(EnemyNo.Zako, Vector2.zero);
        MainManager.I.SpawnMoney(EnemyNo.Zako, Vector2.zero, 10);
        Transform bombs = World.Get<Transform>(StageMgr.I, "m_StageBombParent");
        GameObject bomb = new GameObject("StageBomb");
        bomb.transform.SetParent(bombs, false);

        MainManager.I.CurrentStageNo = 2;
        MainFlow.I.ChangeState(MainFlow.State.ChangingStage);
        // The zone text changes as soon as ChangingStage is entered, before the intro runs.
        Assert.Equal("Planet 2", MainBinder.I.m_ZoneText.text);
        World.Seconds(INTRO);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        Assert.False(enemy.activeSelf);
        Assert.False(bomb.activeSelf);
        Assert.Empty(World.Get<List<GameObject>>(MainManager.I, "m_MoneyList"));
        // Stage 2 runs at a stage rate of 1.1.
        Assert.Equal(1.1f, MainManager.I.StageRate, 3);

        // SpaceTrucker ends after EASY_END_STAGE, so asking for the stage after it goes to Result.
        NextStage(CommonDefine.EASY_END_STAGE + 1);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Result));
    }

    [Fact]
    public void StarFighterEndsAfterItsLastStageAndModesShowTheirTitle()
    {
        // Voyage mode shows its title instead of a planet name.
        Enter(() => GameArchive.I.SetMode(MODE.Voyage));
        Assert.Equal("Take a Voyage", MainBinder.I.m_ZoneText.text);
        // Switched during the intro so the run continues as Main on StarFighter.
        GameArchive.I.SetMode(MODE.Main);
        GameArchive.I.SetDifficulty(DIFFICULTY.StarFighter);
        World.Seconds(INTRO);

        // StarFighter goes past EASY_END_STAGE and ends only after NORMAL_END_STAGE.
        NextStage(CommonDefine.EASY_END_STAGE + 1);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        NextStage(CommonDefine.NORMAL_END_STAGE + 1);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Result));
    }

    [Fact]
    public void PlayTimeCountsOnlyWhileGaming()
    {
        Enter(() => GameArchive.I.SetMode(MODE.TowardsTerra));
        Assert.Equal("Towards Terra", MainBinder.I.m_ZoneText.text);
        // At 2.6 s, still inside the 2.8 s intro, the gaming timer has not started.
        World.Seconds(2.6f);
        Assert.Equal(0f, GameArchive.I.m_GamingTimer);
        World.Seconds(0.2f);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        float start = GameArchive.I.m_GamingTimer;

        // Two seconds of play add 2 s to both the gaming timer and the Terra timer.
        World.Seconds(2f);
        Assert.Equal(start + 2f, GameArchive.I.m_GamingTimer, 1);
        Assert.Equal(start + 2f, MainManager.I.TerraTimer, 1);
        // Two seconds paused add nothing to either timer.
        MainFlow.I.PushPause();
        World.Seconds(2f);
        Assert.Equal(start + 2f, GameArchive.I.m_GamingTimer, 1);
        Assert.Equal(start + 2f, MainManager.I.TerraTimer, 1);
    }

    [Fact]
    public void PauseStopsTimeUntilThePanelCloses()
    {
        Enter();
        // The time-scale counter is found as a sibling of the zone text.
        Text counter = World.Child(MainBinder.I.m_ZoneText.transform.parent, "TimeScaleCounter").GetComponent<Text>();
        // 演出中のポーズは無視
        MainFlow.I.PushPause();
        Assert.True(UiPause.I.IsCurrentState(UiPause.State.None));
        World.Seconds(INTRO);
        // After the intro the counter shows scale 1.
        World.Seconds(0.1f);
        Assert.Equal("1", counter.text);

        MainFlow.I.PushPause();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Pause));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(World.Get<GameObject>(UiPause.I, "m_PanelObj").activeSelf);
        // The counter refreshes within 0.1 s and reads 0.
        World.Seconds(0.1f);
        Assert.Equal("0", counter.text);

        // Closing the panel returns to Gaming at scale 1 and hides the panel.
        UiPause.I.ClosePanel();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(World.Get<GameObject>(UiPause.I, "m_PanelObj").activeSelf);
    }

    [Fact]
    public void ResurrectionAsksAfterOneSecondAndEitherAnswerLeaves()
    {
        Play();
        GameObject panel = World.Get<GameObject>(UiResurrection.I, "m_PanelObj");
        // The panel is still hidden at 0.9 s and shown at 1.1 s.
        MainFlow.I.ChangeState(MainFlow.State.WcallResurrect);
        World.Seconds(0.9f);
        Assert.False(panel.activeSelf);
        World.Seconds(0.2f);
        Assert.True(panel.activeSelf);
        // Continue goes straight back to Gaming and hides the panel.
        UiResurrection.I.PushContinue();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        Assert.False(panel.activeSelf);

        // 待っていない時の答えは無視
        UiResurrection.I.PushGiveUp();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));

        // Giving up after the panel is shown ends the run in Result.
        MainFlow.I.ChangeState(MainFlow.State.WcallResurrect);
        World.Seconds(1.1f);
        UiResurrection.I.PushGiveUp();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Result));
    }
}
