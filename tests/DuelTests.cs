/*
 * Runs a networked duel from start to finish. Each test enters the play scene from the dock in
 * duel mode and brings in a scripted rival through DuelServer. It then checks pairing, the
 * comma-separated messages both sides exchange, cards acting in both directions, and how rating,
 * cash and win/loss counts settle. The helpers build on each other in order: EnterDuel leaves the
 * scene waiting, JoinRival completes the greeting, and Meet runs both and waits out the intro into
 * Gaming. This player's rating is 1500 and the rival's is 1600 throughout, so every expected
 * rating change is computed from those two numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DuelTests
{
    /// <summary>DUEL pressed in the dock with the game speed at 1.2; the play scene waits for a rival.</summary>
    private static void EnterDuel(bool locked = false)
    {
        World.StartAtDock(new GameData { m_UpgradeNum = 11 });
        // Raises the game speed setting, which the first test then shows a duel ignores by playing
        // at time scale 1.
        GameArchive.I.ChangeGameSpeed();
        // The lock setting is chosen before DUEL is pressed, so the room only pairs with rivals
        // whose lock setting matches.
        GameArchive.I.ChangeLockRoom(locked);
        DockFlow.I.PushDuel();
        World.Seconds(1f);
        UiDuelPrepare.I.PushDuelButton();
        // Covers the scene load after the duel button; the assertion below fails if the main scene
        // has not been reached by then.
        World.Seconds(1.6f);
        Assert.Equal("Scene_Main", World.Scene);
    }

    /// <summary>The rival joins and answers this player's greeting.</summary>
    private static DuelClient JoinRival(bool locked = false)
    {
        DuelClient rival = DuelServer.Join("Rival", locked);
        World.Seconds(0.1f);
        // Exactly one message arrives on joining: this player's greeting with rating 1500 and a
        // second field of 1.
        Assert.Equal(new List<string> { "HELLO,1500,1" }, rival.Receive());
        // The reply's 1600 is the rival rating used in every rating formula below, and its 3
        // becomes m_OtherBombNum.
        rival.Send("HELLO,1600,3");
        World.Seconds(0.1f);
        return rival;
    }

    /// <summary>A duel whose rival is in, played into Gaming.</summary>
    private static DuelClient Meet()
    {
        EnterDuel();
        DuelClient rival = JoinRival();
        // 2.8 s is the stage intro, the same length MainTests names INTRO, after which
        // ChangingStage gives way to Gaming.
        World.Seconds(2.8f);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        return rival;
    }

    /// <summary>
    /// Reads the private m_LogText field through World.Get; tests compare the whole log text, with
    /// newlines, after each card.
    /// </summary>
    private static string Log { get { return World.Get<Text>(UiMainPlayerLog.I, "m_LogText").text; } }

    [Fact]
    public void ADuelWaitsForARivalThenPlaysAtNormalSpeed()
    {
        EnterDuel();
        // With no rival after 5 s the scene is still in BattleWait and time is frozen at scale 0.
        World.Seconds(5f);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.BattleWait));
        Assert.Equal(0f, Time.timeScale);

        // 挨拶に答えずに抜けた相手の席に入った次の相手も挨拶を受ける
        DuelClient first = DuelServer.Join("First");
        World.Seconds(0.1f);
        // The joiner who then leaves received only the greeting.
        Assert.Single(first.Receive());
        first.Leave();
        World.Seconds(0.1f);
        // JoinRival asserts the greeting again, so the seat freed by the leaver is served from the
        // start.
        JoinRival();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.ChangingStage));
        Assert.Equal(3, MultiBattleMgr.I.m_OtherBombNum);
        // The pre-duel rating is kept apart from the saved one, which already has the loss applied
        // (checked next).
        Assert.Equal(1500, MultiBattleMgr.I.m_MyTruePreRating);
        // 負け分は先に引かれている
        Assert.Equal(1500 + CommonDefine.GetLoserAddRate(1500, 1600), LocalDataMgr.I.m_RankingData.m_DuelRating);
        World.Seconds(3f);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        // The duel plays at 1 even though EnterDuel set the game speed to 1.2.
        Assert.Equal(1f, Time.timeScale);

        // In a duel, pause opens the panel (UiPause Wait) but leaves the flow in Gaming and time
        // running.
        MainFlow.I.PushPause();
        Assert.True(UiPause.I.IsCurrentState(UiPause.State.Wait));
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ALockedRoomMeetsOnlyLockedRivals()
    {
        EnterDuel(locked: true);
        // An unlocked rival joining while this room is locked is not paired: it sees only itself
        // and the scene stays in BattleWait.
        DuelClient open = DuelServer.Join("Open");
        World.Seconds(0.1f);
        Assert.Single(open.Players);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.BattleWait));
        JoinRival(locked: true);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.ChangingStage));
    }

    [Fact]
    public void CardsReachTheRivalAndTheRivalsCardsActHere()
    {
        DuelClient rival = Meet();
        // HeavyWeapon and StealBomb act on the rival here; with the rival's 3 bombs, StealBomb
        // leaves it 2.
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.HeavyWeapon, 30);
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.StealBomb, 1);
        Assert.Equal("Hacked rival's Cargo!\nStole a bomb!", Log);
        World.Seconds(0.1f);
        // Each card used is sent as CARD,<effect number>,<value> in the order used, followed by
        // BOMB with the rival's new count of 2.
        Assert.Equal(new List<string> { "CARD," + (int)MODULE_CARD_EFFECT.HeavyWeapon + ",30", "CARD," + (int)MODULE_CARD_EFFECT.StealBomb + ",1", "BOMB,2" }, rival.Receive());

        // The rival reports 0 bombs, then seals this player's bomb use and enemy button, each with
        // value 5.
        rival.Send("BOMB,0");
        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.SealBomb + ",5");
        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.SealEnemy + ",5");
        World.Seconds(0.1f);
        Assert.Equal(0, MultiBattleMgr.I.m_OtherBombNum);
        // 相手にボムが無ければ奪えない
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.StealBomb, 1);
        // With the rival at 0 bombs, StealBomb takes nothing and this player's count stays at 2.
        Assert.Equal(2, MainManager.I.BombNum);
        Assert.True(BuffMgr.I.m_BuffSealedUseBomb);
        Assert.False(MultiBattleMgr.I.CanUseEnemyButton);
        Assert.Equal("...Enemy was Hacked!\nCan't Use It!", Log);

        // SpeedDown 20 sets move speed to 0.8 (1 minus 20%), and the rival's StealBomb takes one
        // bomb here, 2 to 1.
        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.SpeedDown + ",20");
        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.StealBomb + ",1");
        World.Seconds(0.1f);
        Assert.Equal(0.8f, BuffMgr.I.m_BuffMoveSpeed, 3);
        Assert.Equal(1, MainManager.I.BombNum);
        Assert.Equal("Was Hacked Cargo!\nWad Stolen a bomb!", Log);

        // SendBoss and SendRotater each put one active enemy under m_EnemyParent, for 2 in all,
        // and GiftCash 200 spawns 20 money objects.
        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.SendBoss + ",0");
        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.SendRotater + ",0");
        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.GiftCash + ",200");
        World.Seconds(0.1f);
        int enemies = 0;
        foreach (Transform enemy in World.Get<Transform>(EnemyMgr.I, "m_EnemyParent"))
        {
            if (enemy.gameObject.activeSelf) enemies++;
        }
        Assert.Equal(2, enemies);
        Assert.Equal(20, World.Get<List<GameObject>>(MainManager.I, "m_MoneyList").Count);
        Assert.Equal("Gift from a rival", Log);

        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.SendMesRival + ",0");
        World.Seconds(0.1f);
        Assert.Equal("Recieve a Message\n' You're a Rival '", Log);
        rival.Send("CARD," + (int)MODULE_CARD_EFFECT.BreakWeapon + ",1");
        World.Seconds(0.1f);
        Assert.Equal("Weapons were destroyed!", Log);
        // Five seconds later both seals have worn off: the enemy button works again and bombs are
        // no longer sealed.
        World.Seconds(5f);
        Assert.True(MultiBattleMgr.I.CanUseEnemyButton);
        Assert.False(BuffMgr.I.m_BuffSealedUseBomb);
    }

    [Fact]
    public void ARivalWhoLeftLosesAtTheNextStage()
    {
        DuelClient rival = Meet();
        // The cash earned in the run; the win then adds 800, shown as "300 + 800" and saved as
        // 1100.
        MainManager.I.Cash = 300;
        // Leaving ends nothing at once; only the next stage change finds the rival gone and goes
        // to Result as a win.
        rival.Leave();
        MainManager.I.CurrentStageNo = 2;
        MainFlow.I.ChangeState(MainFlow.State.ChangingStage);
        World.Seconds(3f);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Result));
        World.Seconds(1f);
        Text score = World.Get<Text>(UiResult.I, "m_ScoreResultText");
        // The win is computed from the pre-duel 1500, not from the rating already lowered by the
        // booked loss, so 1600 beaten from 1500 shows 1500 + gain.
        int gain = CommonDefine.GetWinnerAddRate(1500, 1600);
        Assert.Equal("R: " + (1500 + gain) + " (+" + gain + ")", score.text);
        Assert.Equal("WIN", World.Get<Text>(UiResult.I, "m_TitleText").text);
        Assert.Equal("300 + 800", World.Get<Text>(UiResult.I, "m_MoneyResultText").text);
        Assert.Equal(1, LocalDataMgr.I.m_GameData.m_WinCount);
        Assert.Equal(1100, LocalDataMgr.I.m_GameData.m_Cash);

        // Reloading the dock with saves kept shows the win rating was written to the save.
        World.Start("Scene_Dock", keepSaves: true);
        Assert.Equal(1500 + gain, LocalDataMgr.I.m_RankingData.m_DuelRating);
    }

    [Fact]
    public void ALossKeepsTheBookedRatingAndLeavingDisconnects()
    {
        DuelClient rival = Meet();
        // Losing: the resurrection prompt needs a little over 1 s before giving up is accepted.
        MainFlow.I.ChangeState(MainFlow.State.WcallResurrect);
        World.Seconds(1.1f);
        UiResurrection.I.PushGiveUp();
        World.Seconds(3f);
        int loss = CommonDefine.GetLoserAddRate(1500, 1600);
        // The loss shows the rating booked at the meeting, 1500 + loss, and the change in
        // parentheses without a plus sign.
        Assert.Equal("R: " + (1500 + loss) + " (" + loss + ")", World.Get<Text>(UiResult.I, "m_ScoreResultText").text);
        Assert.Equal("LOSE", World.Get<Text>(UiResult.I, "m_TitleText").text);
        Assert.Equal(1, LocalDataMgr.I.m_GameData.m_LoseCount);
        // The connection is still open on the result screen, with the rival seeing both players,
        // and it closes within 3 more seconds.
        Assert.Equal(2, rival.Players.Count);
        World.Seconds(3f);
        Assert.Single(rival.Players);

        // ドックに戻った後のワープはソロ
        World.Seconds(5f);
        UiResult.I.PushedQuit();
        World.Seconds(1.1f);
        Assert.Equal("Scene_Dock", World.Scene);
        DockFlow.I.PushWarp();
        World.Seconds(1f);
        UiSelectDifficulty.I.PushWarpButton(0);
        World.Seconds(1.6f);
        Assert.Equal("Scene_Main", World.Scene);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.ChangingStage));
        // Still one player on the rival's side, so the warp run did not connect again.
        Assert.Single(rival.Players);
    }
}
