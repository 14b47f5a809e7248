/*
 * Checks the result screen. It covers what a run records and reports, the cash paid out, the
 * staged reveal, the experience bar and ship unlock, the ads, and the retry and quit buttons. Play
 * starts from a dock save holding 100 cash on SpaceTrucker, applies the test's setup before
 * loading the main scene and waits into Gaming. EndRun writes score, cash and stage into
 * MainManager before entering Result, so the result reads those values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
    /// <summary>A run entered from the dock and played into Gaming.</summary>
    private static void Play(System.Action setup = null)
    {
        // The 100 saved cash is the base that every payout below is added to.
        World.StartAtDock(new GameData { m_Cash = 100 });
        GameArchive.I.SetDifficulty(DIFFICULTY.SpaceTrucker);
        setup?.Invoke();
        World.Load("Scene_Main");
        World.Seconds(2.8f);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
    }

    private static void EndRun(int score, int cash, int stage)
    {
        MainManager.I.Score = score;
        MainManager.I.Cash = cash;
        MainManager.I.CurrentStageNo = stage;
        MainFlow.I.ChangeState(MainFlow.State.Result);
    }

    private static string Text(string field) { return World.Get<Text>(UiResult.I, field).text; }

    [Fact]
    public void TheResultRecordsTheRunPaysItsCashAndUnlocksTheNextShip()
    {
        Play();
        // Console output is captured while Result is entered to read the Social reports, then
        // restored.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter printed = new System.IO.StringWriter();
        System.Console.SetOut(printed);
        // Stage 6 counts as 5 planets survived, so progress toward 15 is 33.3 percent.
        EndRun(200000, 500, 6);
        System.Console.SetOut(console);
        // 実績とリーダーボードへの報告
        Assert.Contains("Social: progress SurvivePlanet15 33.3", printed.ToString());
        Assert.Contains("Social: score NewHighscore 200000", printed.ToString());
        // Result stops time; the main panel appears between 1 s and 2.1 s.
        Assert.Equal(0f, Time.timeScale);
        World.Seconds(1f);
        Assert.False(World.Get<GameObject>(UiResult.I, "m_MainPanel").activeSelf);
        World.Seconds(1.1f);
        Assert.True(World.Get<GameObject>(UiResult.I, "m_MainPanel").activeSelf);
        Assert.Equal("SPACE TRUCKER", Text("m_TitleText"));
        // The score is shown with thousands separators.
        Assert.Equal("200,000", Text("m_ScoreResultText"));
        Assert.Equal("500", Text("m_MoneyResultText"));
        Assert.Equal(5, LocalDataMgr.I.m_RankingData.NewSurvivePlanet);
        Assert.Equal(200000, LocalDataMgr.I.m_RankingData.NewHighscore);
        // 600 is the saved 100 plus this run's 500.
        Assert.Equal(600, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.True(World.Get<Transform>(UiResult.I, "m_HighScoreTextTransf").gameObject.activeSelf);

        // 3つの表示、待ち、経験値ゲージ
        World.Seconds(5f);
        // The experience gained, 100, meets the next unlock threshold, so the bar fills and the
        // unlock level goes from 1 to 2.
        Assert.True(UiResult.I.IsCurrentState(UiResult.State.UnlockShip));
        Assert.Equal(1f, World.Get<Image>(UiResult.I, "m_ExpBarImage").fillAmount, 3);
        Assert.True(World.Get<Transform>(UiResult.I, "m_UnlockNewShipPanel").gameObject.activeSelf);
        Assert.Equal(2, LocalDataMgr.I.m_GameData.m_ShipUnlockLv);
        Assert.Equal(100, LocalDataMgr.I.m_GameData.m_Exp);
        Assert.Equal("Snake", Text("m_NewShipsNameText"));
        // The new ship's rear weapon image is slot 1 with the DubbleShot sprite; slot 0 is hidden.
        Image[] rear = World.Get<Image[]>(UiResult.I, "m_NewShipImageArray02");
        Assert.False(rear[0].enabled);
        Assert.True(rear[1].enabled);
        Assert.Same(GameArchive.I.m_WeaponSprite[(int)WEAPON_TYPE.DubbleShot], rear[1].sprite);
        Assert.Same(World.Get<Sprite>(UiResult.I, "m_ShipsBody"), World.Get<Image[]>(UiResult.I, "m_NewShipImageArray01")[1].sprite);

        // Retry is ignored while the unlock panel is open.
        UiResult.I.PushedRetry();
        Assert.True(UiResult.I.IsCurrentState(UiResult.State.UnlockShip));
        // Closing the panel leads to Wait with the buttons usable.
        UiResult.I.CloseUnlockPanel();
        World.Seconds(1f);
        Assert.True(UiResult.I.IsCurrentState(UiResult.State.Wait));
        Assert.True(World.Get<CanvasGroup>(UiResult.I, "m_ButtonCanvasGroup").interactable);

        // Retry reloads Scene_Main with a new MainFlow that starts in ChangingStage.
        MainFlow oldFlow = MainFlow.I;
        UiResult.I.PushedRetry();
        World.Seconds(1.1f);
        Assert.Equal("Scene_Main", World.Scene);
        Assert.NotSame(oldFlow, MainFlow.I);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.ChangingStage));

        // The records and unlock level survive a restart that keeps saves.
        World.Start("Scene_Dock", keepSaves: true);
        Assert.Equal(5, LocalDataMgr.I.m_RankingData.NewSurvivePlanet);
        Assert.Equal(2, LocalDataMgr.I.m_GameData.m_ShipUnlockLv);
    }

    [Fact]
    public void RecordsFollowTheStarSystemAndTerraKeepsTheLowerTime()
    {
        // Fottun records its own fields: stage 4 gives 3 planets and score 900, while the Maqula
        // count stays 0.
        Play(() => GameArchive.I.SetStarSystem(STAR_SYSTEM.Fottun));
        EndRun(900, 0, 4);
        World.Seconds(8f);
        Assert.Equal(3, LocalDataMgr.I.m_RankingData.NewSurvivePlanetFottun);
        Assert.Equal(900, LocalDataMgr.I.m_RankingData.NewHighscoreFottun);
        Assert.Equal(0, LocalDataMgr.I.m_RankingData.NewSurvivePlanet);
        // 経験値が増えなければ解放なしでボタンへ
        Assert.True(UiResult.I.IsCurrentState(UiResult.State.Wait));
        // No unlock happened, so the level is still 1.
        Assert.Equal(1, LocalDataMgr.I.m_GameData.m_ShipUnlockLv);

        Play(() =>
        {
            GameArchive.I.SetMode(MODE.TowardsTerra);
            GameArchive.I.SetTerraDistance(TERRA_DISTANCE.Near);
        });
        // 83.4567 is cut to 83.45 rather than rounded, both on screen and in the record.
        MainManager.I.TerraTimer = 83.4567f;
        EndRun(0, 0, 1);
        World.Seconds(2.1f);
        Assert.Equal("83.45 sec", Text("m_ScoreResultText"));
        Assert.Equal("WELCOME BACK HERO", Text("m_TitleText"));
        Assert.Equal(83.45f, LocalDataMgr.I.m_RankingData.NewTerraHighScoreTime, 3);
        // Only the Near record is set; the long-distance one keeps 99999.
        Assert.Equal(99999f, LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime);
    }

    [Fact]
    public void TheAdBonusIsPaidAndQuitGoesThroughTheInterstitialByTime()
    {
        Play();
        // With the reward ad flag set, 600 cash earns a bonus of 300, which equals
        // GetAdBonus(600).
        MainManager.I.m_ShowRewardAd = true;
        GameArchive.I.m_InterAdCount = 2;
        EndRun(0, 600, 2);
        World.Seconds(8f);
        // 1000 is 100 saved, plus 600 earned, plus the 300 bonus.
        Assert.Equal(100 + 600 + 300, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Equal("600 + 300", Text("m_MoneyResultText"));
        // The count of 2 is reset to 0.
        Assert.Equal(0, GameArchive.I.m_InterAdCount);
        Assert.True(UiResult.I.IsCurrentState(UiResult.State.Wait));

        // At its trigger time, Quit resets the timer to 0 and still reaches the dock.
        GameArchive.I.m_InterAdTimer = CommonDefine.TriggerTimerShowAd;
        UiResult.I.PushedQuit();
        Assert.Equal(0f, GameArchive.I.m_InterAdTimer);
        World.Seconds(1.1f);
        Assert.Equal("Scene_Dock", World.Scene);
    }

    [Fact]
    public void AnInterstitialIsShownByCountBeforeTheExpBar()
    {
        Play();
        // With the count at its trigger, the result resets it to 0 and still reaches Wait.
        GameArchive.I.m_InterAdCount = CommonDefine.TriggerCountShowAd;
        EndRun(0, 0, 2);
        World.Seconds(8f);
        Assert.Equal(0, GameArchive.I.m_InterAdCount);
        Assert.True(UiResult.I.IsCurrentState(UiResult.State.Wait));

        // 広告なしを買っていればリトライは広告を出さない
        GameArchive.I.PurchaseNoAds();
        // Once no-ads is bought, Retry leaves the count unchanged even at the trigger.
        GameArchive.I.m_InterAdCount = CommonDefine.TriggerCountShowAd;
        UiResult.I.PushedRetry();
        Assert.Equal(CommonDefine.TriggerCountShowAd, GameArchive.I.m_InterAdCount);
    }
}
