/*
 * Runs the end-of-game result screen: entering the ResultIntro state calls StartResult, which
 * hides the controllers and calls SetResult to fill the title, score and cash texts and update
 * stored records and achievements. It then plays an unscaled-time DOTween sequence that moves the
 * camera and scales in each text. At the end, CheckAd picks a rewarded ad, an interstitial, or no
 * ad; every branch, including the one-frame-delayed ad callbacks, ends in StartAddExp. StartAddExp
 * fills the experience gauge and may open the unlocked-ship panel. ButtonVisible then fades in the
 * buttons and sets Wait, the state every Pushed* handler checks first.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルト画面.
/// </summary>
public class UiResult : StateObjectBase<UiResult, UiResult.State>
{
    #region プロパティ

    /// <summary> 自InstanceのGetter. </summary>
    public static UiResult I { get; private set; }

    #endregion プロパティ

    #region 変数

    /// <summary> RetryやRankingのResult画面時のObject表示パネル. </summary>
    [SerializeField]
    private GameObject m_MainPanel = null;

    /// <summary> 背景の黒塗り画像. </summary>
    [SerializeField]
    private Image m_Filter = null;

    /// <summary> タイトルのText親Tranf. </summary>
    [SerializeField]
    private Transform m_TitleTranf = null;

    /// <summary> Score数値のText親Tranf. </summary>
    [SerializeField]
    private Transform m_ScoreTranf = null;

    /// <summary> Cash数値のText親Tranf. </summary>
    [SerializeField]
    private Transform m_CashTranf = null;

    /// <summary> タイトルを収めるテキスト. </summary>
    [SerializeField]
    private Text m_TitleText = null;

    /// <summary> スコアの結果を表示するText. </summary>
    [SerializeField]
    private Text m_ScoreResultText = null;

    /// <summary> 取得したマネーの数値を示すText. </summary>
    [SerializeField]
    private Text m_MoneyResultText = null;

    /// <summary> リトライなどの中のCanvasGroup類. </summary>
    [SerializeField]
    private CanvasGroup m_ButtonCanvasGroup = null;

    /// <summary> ハイスコア表示のTransform. </summary>
    [SerializeField]
    private Transform m_HighScoreTextTransf = null;

    /// <summary>
    /// SetResult only activates this object, when the tutorial dock flag is false; this class never
    /// deactivates it.
    /// </summary>
    [SerializeField]
    private GameObject m_LetsUpgradeImageObj = null;

    /// <summary> 画面カメラに対するFollowScript. </summary>
    [SerializeField]
    private FollowPos m_CameraFollow = null;

    /// <summary> ハイスコア更新判定. </summary>
    private bool m_IsHighScore = false;

    /// <summary> ハイプラネット更新判定. </summary>
    private bool m_IsHighScorePlanet = false;

    /// <summary> 広告視聴完了判定. </summary>
    private bool m_GetReward = false;

    /// <summary> 表示する広告ボーナスの値. </summary>
    private int m_AdBonus = 300;

    /// <summary> カウントダウンによるTextの切り替えにかける時間. </summary>
    private float m_TimeVisibleText = 0.5f;

    /// <summary> 新しい艦を発見した演出を行うPanelのTransform変数. </summary>
    [SerializeField]
    private Transform m_UnlockNewShipPanel = null;

    /// <summary> 中身が増えていくゲージ. </summary>
    [SerializeField]
    private Image m_ExpBarImage = null;

    /// <summary> ExpGaugeを表示するかを調べるCanvasGroup変数. </summary>
    [SerializeField]
    private CanvasGroup m_ExpBarCanvasG = null;

    /// <summary> 本体(のみの)Sprite変数. </summary>
    [SerializeField]
    private Sprite m_ShipsBody = null;

    /// <summary> 新しく解除された艦の構成を示すImage配列(前方配置). </summary>
    [SerializeField]
    private Image[] m_NewShipImageArray00 = null;

    /// <summary> 新しく解除された艦の構成を示すImage配列(横配置). </summary>
    [SerializeField]
    private Image[] m_NewShipImageArray01 = null;

    /// <summary> 新しく解除された艦の構成を示すImage配列(後方配置). </summary>
    [SerializeField]
    private Image[] m_NewShipImageArray02 = null;

    /// <summary> 新しい艦の名称を示すText. </summary>
    [SerializeField]
    private Text m_NewShipsNameText = null;
    
    /// <summary> 艦種解除の判定. </summary>
    private bool m_IsUnlockNewShip = false;

    /// <summary> バトルで取得したスコア. </summary>
    private int m_battleAddScore = 0;

    /// <summary> ウィナー表記の虹色エフェクト. </summary>
    [SerializeField]
    private RainbowText m_WinnerRainbowRating = null;

    /// <summary> バトルで勝利した際に表示するオブジェクト. </summary>
    [SerializeField]
    private GameObject m_WinnerExpRateObj = null;

    /// <summary> バトルリザルトで消去するオブジェクト. </summary>
    [SerializeField]
    [Header("バトルリザルトでは消すObj")]
    private GameObject[] m_DeleteInBattleObjArray = null;

    /// <summary> 左操作のコントローラー. </summary>
    [SerializeField]
    private TouchController m_LeftControler = null;

    /// <summary> 右操作のコントローラー. </summary>
    [SerializeField]
    private TouchController m_RightControler = null;

    /// <summary> プレイヤーの所属カラーに変更するImage配列. </summary>
    [SerializeField]
    private Image[] m_ChangeToPlayerColorImageArray = null;

    /// <summary> プレイヤーの所属カラーに変更するText配列. </summary>
    [SerializeField]
    private Text[] m_ChangeToPlayerColorTextArray = null;

    #endregion 変数

    #region ステート定義

    /// <summary>
    /// ステート定義.
    /// </summary>
    public enum State
    {
        /// <summary>
        /// These values are in the same order as the state objects Start adds to stateList: None,
        /// Intro, Wait, WatchAd, UnlockExp.
        /// </summary>
        None = 0,               // 何もしない.
        ResultIntro,            // スコアや獲得金のカウントダウン演出.
        Wait,                   // 広告表示等を受けての演出待ち、ボタン入力で対応Scene切り替え.
        WatchAd,                // 報酬が出る広告視聴中.
        UnlockShip,             // 次に解除される艦種への報酬取得演出中.
    }

    /// <summary>
    /// ステートクラス: リザルト無し中.
    /// </summary>
    public class StateResultNone : State<UiResult>
    {
        /// <summary>
        /// Idle state with no work. Start sets it first, and the Retry and Quit handlers return to
        /// it so their own Wait checks block repeated presses.
        /// </summary>
        public StateResultNone(UiResult owner)
            : base(owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// ステートクラス: リザルト表示中.
    /// </summary>
    public class StateResultIntro : State<UiResult>
    {
        public StateResultIntro(UiResult owner)
            : base(owner)
        {
        }

        public override void Enter()
        {
            // Entering ResultIntro is the only path in this class that begins the result sequence;
            // no method here changes to this state itself.
            Owner.StartResult();
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// ステートクラス: リザルトボタン入力待ち中.
    /// </summary>
    public class StateResultWait : State<UiResult>
    {
        /// <summary>
        /// No per-frame work; ButtonVisible sets Wait once the buttons are usable, and PushedRetry,
        /// PushedQuit, PushedRanking and PushedShare act only while it is current.
        /// </summary>
        public StateResultWait(UiResult owner)
            : base(owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// ステートクラス: リザルト時の広告視聴中.
    /// </summary>
    public class StateResultWatchAd : State<UiResult>
    {
        /// <summary>
        /// No method of this class changes to WatchAd; the ad flow stays in UnlockShip or its
        /// earlier state while ads play.
        /// </summary>
        public StateResultWatchAd(UiResult owner)
            : base(owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// ステートクラス: 次段階の艦種が解除された際の演出中.
    /// </summary>
    public class StateResultUnlockExp : State<UiResult>
    {
        /// <summary>
        /// Registered as State.UnlockShip. StartAddExp enters it before the gauge animation, and
        /// CloseUnlockPanel only acts while it is current.
        /// </summary>
        public StateResultUnlockExp(UiResult owner)
            : base(owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    #endregion ステート定義

    #region 標準メソッド

    /// <summary>
    /// 初期化処理.
    /// </summary>
    private void Awake()
    {
        // Singleton guard: a second instance destroys its whole GameObject and returns before
        // assigning I, so the first instance stays the one reached through I.
        if (I != null)
        {
            Object.Destroy(gameObject);
            return;
        }

        I = this;
    }

    /// <summary>
    /// 開始時のイベント.
    /// </summary>
    private void Start()
    {
        // Start builds the state list before the first ChangeState call below, so the states exist
        // when None is entered.
        stateList.Add(new StateResultNone(this));
        stateList.Add(new StateResultIntro(this));
        stateList.Add(new StateResultWait(this));
        stateList.Add(new StateResultWatchAd(this));
        stateList.Add(new StateResultUnlockExp(this));

        stateMachine = new StateMachine<UiResult>();

        // In battle, the objects listed in m_DeleteInBattleObjArray are deactivated once here;
        // SetResult does not turn them back on.
        if (GameArchive.I.IsBattle)
        {
            for (int i = 0; i < m_DeleteInBattleObjArray.Length; i++)
            {
                m_DeleteInBattleObjArray[i].SetActive(false);
            }
        }

        // The screen begins idle with the main panel hidden; the StartResult sequence shows the
        // panel again after its camera move.
        ChangeState(State.None);
        m_MainPanel.SetActive(false);
    }

    #endregion 標準メソッド

    #region 独自メソッド

    /// <summary>
    /// リザルトのセッティング.
    /// </summary>
    public void SetResult()
    {
        // リザルト表示始まりのタイミングでプレイ時間のStopWatchを止める.
        GameArchive.I.ResetGameTimer();

        // Stays 0 except in Towards Terra with a living player, where it holds the truncated clear
        // time used both for display and for the record comparison further down.
        float stopWatchFloat = 0;

        // The current stage's player colour is applied to every listed Image and Text before any
        // text is filled in.
        Color changeColor = StageMgr.I.GetCurrentStageData.m_PlayerColor;
        for (int i = 0; i < m_ChangeToPlayerColorImageArray.Length; i++)
        {
            m_ChangeToPlayerColorImageArray[i].color = changeColor;
        }
        for (int i = 0; i < m_ChangeToPlayerColorTextArray.Length; i++)
        {
            m_ChangeToPlayerColorTextArray[i].color = changeColor;
        }

        m_MainPanel.SetActive(false);

        if (!LocalDataMgr.I.m_TutorialData.m_TutoDock)
        {
            m_LetsUpgradeImageObj.SetActive(true);
        }

        // スコア.
        if (GameArchive.I.IsModeVoyage)
        {
            // VOYAGEのみ桁区切りにしている.
            m_ScoreResultText.text = string.Format("{0:#,0}", MainManager.I.Score);
        }
        else if (GameArchive.I.IsModeTowardsTerra)
        {
            // A dead player in Towards Terra gets "No Time" and skips both the time record check
            // and the time display.
            if (MainManager.I.IsPlayerDeath)
            {
                m_ScoreResultText.text = "No Time";
            }
            else
            {
                // Drops the time to two decimals by scaling, flooring and unscaling: 12.3456
                // becomes 1234.56, then 1234, then 12.34, shown as "12.34 sec".
                stopWatchFloat = MainManager.I.TerraTimer;
                stopWatchFloat *= 100;
                stopWatchFloat = Mathf.Floor(stopWatchFloat);
                stopWatchFloat /= 100;
                m_ScoreResultText.text = stopWatchFloat + " sec";
            }
        }
        else if (GameArchive.I.IsModeMain)
        {
            if (GameArchive.I.IsBattle)
            {
                // A win adds to the win count and stores Score times RATE_WINER, truncated to int,
                // in m_battleAddScore. StartAddExp adds that to Score when computing experience.
                if (MainManager.I.m_BattleResult == BATTLE_RESULT.Win)
                {
                    LocalDataMgr.I.m_GameData.m_WinCount++;
                    m_battleAddScore = (int)(MainManager.I.Score * CommonDefine.RATE_WINER);
                    MultiBattleMgr.I.SetWinnerRating();

                    m_WinnerExpRateObj.SetActive(true);
                }
                else
                {
                    LocalDataMgr.I.m_GameData.m_LoseCount++;
                    m_WinnerExpRateObj.SetActive(false);
                }

                // Shows the rating change against the pre-battle rating. With rating 1520 and a
                // previous 1500, the text is "R: 1520 (+20)"; a negative difference already
                // carries its minus sign, and zero adds no suffix.
                int ratingDiff = LocalDataMgr.I.m_RankingData.m_DuelRating - MultiBattleMgr.I.m_MyTruePreRating;
                m_ScoreResultText.text = "R: " + LocalDataMgr.I.m_RankingData.m_DuelRating;
                if (ratingDiff > 0)
                {
                    m_ScoreResultText.text += " (+" + ratingDiff + ")";
                }
                else if (ratingDiff < 0)
                {
                    m_ScoreResultText.text += " (" + ratingDiff + ")";
                }
            }
            else
            {
                m_ScoreResultText.text = string.Format("{0:#,0}", MainManager.I.Score);
            }
        }

        // 所持金の結果.
        int getCash = 0;
        // Only a battle win adds WINNER_REWARD_CASH, shown as "Cash + reward". The same getCash is
        // later passed with Cash to GetLostCash, so a loss or non-battle mode adds nothing extra.
        if (GameArchive.I.IsBattle)
        {
            if (MainManager.I.m_BattleResult == BATTLE_RESULT.Win)
            {
                getCash = CommonDefine.WINNER_REWARD_CASH;
                m_MoneyResultText.text = MainManager.I.Cash + " + " + getCash;
            }
            else
            {
                m_MoneyResultText.text = MainManager.I.Cash.ToString();
            }
        }
        else
        {
            m_MoneyResultText.text = MainManager.I.Cash.ToString();
        }

        // 広告ボーナス分の確保.
        m_AdBonus = CommonDefine.GetAdBonus(MainManager.I.Cash);

        // Both record flags are cleared on every call, so a record from an earlier result does not
        // carry into this one.
        m_IsHighScore = false;
        m_IsHighScorePlanet = false;
        if (GameArchive.I.IsModeVoyage)
        {
            // Strictly greater: equalling the stored voyage best is not a new record.
            if (MainManager.I.Score > LocalDataMgr.I.m_RankingData.NewHighYoyageScore)
            {
                m_IsHighScore = true;
                LocalDataMgr.I.m_RankingData.NewHighYoyageScore = MainManager.I.Score;
            }
        }
        else if (GameArchive.I.IsModeMain && !GameArchive.I.IsBattle)
        {
            // ステージ進行数での比較.
            if (GameArchive.I.CurrentStarSystem == STAR_SYSTEM.Maqula)
            {
                // The stage number minus one is the progress value compared and stored, so stage 6
                // records 5. Maqula and the other star system keep separate planet and score
                // records.
                if ((MainManager.I.CurrentStageNo - 1) > LocalDataMgr.I.m_RankingData.NewSurvivePlanet)
                {
                    // ステージ進行数での判定.
                    m_IsHighScorePlanet = true;
                    LocalDataMgr.I.m_RankingData.NewSurvivePlanet = MainManager.I.CurrentStageNo - 1;
                }
                // スコアでの判定.
                if (MainManager.I.Score > LocalDataMgr.I.m_RankingData.NewHighscore)
                {
                    m_IsHighScore = true;
                    LocalDataMgr.I.m_RankingData.NewHighscore = MainManager.I.Score;
                }
            }
            else
            {
                // Same two checks as the Maqula branch, but against the Fottun fields, so each
                // star system's records are tracked independently.
                if ((MainManager.I.CurrentStageNo - 1) > LocalDataMgr.I.m_RankingData.NewSurvivePlanetFottun)
                {
                    // ステージ進行数での判定.
                    m_IsHighScorePlanet = true;
                    LocalDataMgr.I.m_RankingData.NewSurvivePlanetFottun = MainManager.I.CurrentStageNo - 1;
                }
                // スコアでの判定.
                if (MainManager.I.Score > LocalDataMgr.I.m_RankingData.NewHighscoreFottun)
                {
                    m_IsHighScore = true;
                    LocalDataMgr.I.m_RankingData.NewHighscoreFottun = MainManager.I.Score;
                }
            }
        }
        else if (GameArchive.I.IsModeTowardsTerra && !MainManager.I.IsPlayerDeath)
        {
            // The distance chooses which record applies: Near compares with NewTerraHighScoreTime,
            // any other value with NewTerraLongHighScoreTime.
            if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Near)
            {
                // For time records, lower is better and only a strictly smaller time replaces the
                // stored one.
                if (stopWatchFloat < LocalDataMgr.I.m_RankingData.NewTerraHighScoreTime)
                {
                    m_IsHighScore = true;
                    LocalDataMgr.I.m_RankingData.NewTerraHighScoreTime = stopWatchFloat;
                }
            }
            else
            {
                if (stopWatchFloat < LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime)
                {
                    m_IsHighScore = true;
                    LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime = stopWatchFloat;
                }
            }
        }

        // Ranking data is saved when there is a score record, a planet-only record, or a battle
        // win. A lost battle with no record does not save ranking data here.
        if (m_IsHighScore)
        {
            LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
            m_HighScoreTextTransf.gameObject.SetActive(true);
        }
        else
        {
            // ランキング更新がされていない場合でも、ランキング記録の保存だけは行う.
            if (m_IsHighScorePlanet)
            {
                LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
            }

            m_HighScoreTextTransf.gameObject.SetActive(false);

            // バトルの場合は例え新しい記録が出なくても実行.
            if (GameArchive.I.IsBattle)
            {
                if (MainManager.I.m_BattleResult == BATTLE_RESULT.Win)
                {
                    LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
                }
            }
        }

        if (GameArchive.I.IsModeMain)
        {
            // Only in main mode, the game data's palette number is set to the current stage's
            // palette.
            LocalDataMgr.I.m_GameData.m_CurrentPaletteNo = StageMgr.I.GetCurrentStageData.m_PaletteNo;
        }

        // お金の増加分.
        GameArchive.I.GetLostCash(MainManager.I.Cash + getCash);

        // リザルトが表示された状態での時にチェック.
        // GCランキング用の進行報告.
        // VOYAGEモードの実績解放.
        if (GameArchive.I.IsModeVoyage)
        {
            // Progress is the stored best divided by the target, so a best of 150,000 reports 0.5
            // towards 300,000; bests past the target give values above 1.
            float progress300000 = LocalDataMgr.I.m_RankingData.NewHighYoyageScore / 300000.0f;
            RankingUtility.ReportProgress(ACHIEVEMENT.VoyageScore300000, progress300000);

            float progress500000 = LocalDataMgr.I.m_RankingData.NewHighYoyageScore / 500000.0f;
            RankingUtility.ReportProgress(ACHIEVEMENT.VoyageScore500000, progress500000);

            // Rescue progress uses the saved total rescue count over 100, not this run's rescues.
            float rescueProgress = LocalDataMgr.I.m_GameData.m_RescueNum / 100.0f;
            RankingUtility.ReportProgress(ACHIEVEMENT.Rescue100Human, rescueProgress);
        }
        else if (GameArchive.I.IsModeMain && !GameArchive.I.IsBattle)
        {
            // SURVIVEモードの実績解放.
            float progress500000 = LocalDataMgr.I.m_RankingData.NewHighscore / 500000.0f;
            // The three survive-score achievements use the Maqula high score field, even when the
            // run was in the other star system.
            RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore500000, progress500000);

            float progress1000000 = LocalDataMgr.I.m_RankingData.NewHighscore / 1000000.0f;
            RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore1000000, progress1000000);

            float progress2000000 = LocalDataMgr.I.m_RankingData.NewHighscore / 2000000.0f;
            RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore2000000, progress2000000);

            if (GameArchive.I.CurrentStarSystem == STAR_SYSTEM.Maqula)
            {
                // 攻略した惑星数でのカウント.
                float planetProgress15 = LocalDataMgr.I.m_RankingData.NewSurvivePlanet / 15.0f;
                RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet15, planetProgress15);

                float planetProgress20 = LocalDataMgr.I.m_RankingData.NewSurvivePlanet / 20.0f;
                RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet20, planetProgress20);

                float planetProgress25 = LocalDataMgr.I.m_RankingData.NewSurvivePlanet / 25.0f;
                RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet25, planetProgress25);
            }
        }

        // 全モード共通の実績解放.
        float huntProgress = LocalDataMgr.I.m_GameData.m_KillBossNum / 25.0f;
        // Reported in every mode, battle included: boss kill total over 25.
        RankingUtility.ReportProgress(ACHIEVEMENT.Hunt25BigWarship, huntProgress);

        // ローカルのランキングの最大記録を保存.
        RankingUtility.ReportScore();

        // リザルトタイトルの表示.
        if (GameArchive.I.IsModeVoyage)
        {
            m_TitleText.text = "VOYAGE";
        }
        else if (GameArchive.I.IsModeMain && !GameArchive.I.IsBattle)
        {
            // 難易度を表示する.
            switch (GameArchive.I.CurrentDifficulty)
            {
                // Titles are chosen by difficulty; any other difficulty value leaves m_TitleText
                // as it was.
                case DIFFICULTY.SpaceTrucker:
                    {
                        m_TitleText.text = "SPACE TRUCKER";
                        break;
                    }
                case DIFFICULTY.StarFighter:
                    {
                        m_TitleText.text = "STAR FIGHRTER";
                        break;
                    }
                case DIFFICULTY.GaracticAce:
                    {
                        m_TitleText.text = "GARACTIC ACE";
                        break;
                    }
            }
        }
        else if (GameArchive.I.IsModeTowardsTerra)
        {
            // In Towards Terra the title depends on whether the player died, the same test used
            // for the score text.
            if (MainManager.I.IsPlayerDeath)
            {
                m_TitleText.text = "LOST WAY TO TERRA";
            }
            else
            {
                m_TitleText.text = "WELCOME BACK HERO";
            }
        }
        else if (GameArchive.I.IsBattle)
        {
            // This branch is reached only after the earlier branches fail, so a battle that is
            // also main mode lands here. The rainbow effect is enabled on a win and disabled on a
            // loss.
            if (MainManager.I.m_BattleResult == BATTLE_RESULT.Win)
            {
                m_TitleText.text = "WIN";
                m_WinnerRainbowRating.enabled = true;
            }
            else
            {
                m_TitleText.text = "LOSE";
                m_WinnerRainbowRating.enabled = false;
            }
        }
    }

    /// <summary>
    /// リザルト画面の始まり処理.
    /// </summary>
    public void StartResult()
    {
        // 倒された際の一時停止時に表示されているUiPauseを終了する.
        if (UiPause.I.IsCurrentState(UiPause.State.Wait))
        {
            // The pause panel may still be open after the player is defeated, so it is closed
            // before the result screen takes over.
            UiPause.I.ClosePanel();
        }

        // Kills any tween with the id "ChangeStage" so a stage transition cannot run during the
        // result camera animation.
        DOTween.Kill("ChangeStage");
        SoundMgr.I.StopBgm(1.0f);

        m_LeftControler.VisibleControler(false);
        m_RightControler.VisibleControler(false);

        // SetResult runs before the initial scales are set, so all texts are filled before
        // anything is revealed.
        SetResult();

        // 初期値.
        m_ButtonCanvasGroup.alpha = 0.0f;
        // Buttons start invisible and non-interactable; only ButtonVisible restores both.
        m_ButtonCanvasGroup.interactable = false;

        // Each text block starts as a flat strip (X 10, Y 0). During the reveal, X shrinks
        // linearly to 1 while Y grows to 1 with InExpo.
        m_TitleTranf.localScale = new Vector3(10.0f, 0.0f, 1.0f);
        m_ScoreTranf.localScale = new Vector3(10.0f, 0.0f, 1.0f);
        m_CashTranf.localScale = new Vector3(10.0f, 0.0f, 1.0f);

        // カメラアニメーション.
        // DOTweenで親カメラをプレイヤーの近く&プレイヤーに向けてズームアップ.
        // 座標.
        int setPlusY = 0;
        // Direction signs from the player position: Y above 10 gives 1, below -10 gives -1,
        // otherwise 0. X above 0 gives -1 with roll 0; X at or below 0 gives 1 with roll 180.
        int setMinusX = 0;
        int setEulerZ = 0;
        if (MainBinder.I.m_PlayerTransf.position.y > 10.0f)
        {
            setPlusY = 1;
        }
        else if (MainBinder.I.m_PlayerTransf.position.y < -10.0f)
        {
            setPlusY = -1; setEulerZ = 0;
        }
        if (MainBinder.I.m_PlayerTransf.position.x > 0.0f)
        {
            setMinusX = -1;
        }
        else
        {
            setMinusX = 1;
            setEulerZ = 180;
        }

        // Player at (5, 12) gives a camera move 4 units to the left with Euler(10, -10, 0); at
        // (-3, 0) it moves 4 right with Euler(0, 10, 180). Z is fixed at -3 and Y is kept.
        Vector3 cameraPos = new Vector3(MainBinder.I.m_MainCameraTransf.position.x + (4 * setMinusX), MainBinder.I.m_MainCameraTransf.position.y, -3.0f);
        Quaternion cameraRotate = Quaternion.Euler(10 * setPlusY, 10 * setMinusX, setEulerZ);

        // DOTween.
        // 演出で停止させるのでUpdateの項目をtrueに.

        DOTween.Sequence()
            .SetUpdate(true)
            .OnStart(() =>
            {
                // CameraFollowをTweenアニメに任せるために無効化.
                m_CameraFollow.m_IsFollow = false;

                // カメラアニメーション.
                MainBinder.I.m_MainCameraTransf.DOMove(cameraPos, 2.0f)
                    .SetEase(Ease.InExpo)
                    .SetUpdate(true);
            })
            .Append(UnityEngine.Camera.main.DOFieldOfView(140.0f, 2.0f)
                    .SetEase(Ease.InExpo)
                    .SetUpdate(true))
            // Local対応のQuaternionで.
            .Join(MainBinder.I.m_MainCameraTransf.DOLocalRotateQuaternion(cameraRotate, 2.0f)
                    .SetEase(Ease.InExpo)
                    .SetUpdate(true))
            .AppendCallback(() =>
            {
                // プレイヤーの姿を表示.
                MainBinder.I.m_PlayerSpriteObj.SetActive(true);

                // Runs after the 2-second FOV zoom to 140 and the rotation. The DOMove started in
                // OnStart is not part of the sequence, but it has the same 2-second length. Every
                // tween uses SetUpdate(true), so the sequence runs on unscaled time.
                m_MainPanel.SetActive(true);
            })
            // タイトル.
            .AppendCallback(() =>
            {
                // Each sound plays just before its 0.5-second reveal: title, score, cash in turn,
                // 1.5 seconds in all. A 1-second interval follows before CheckAd, about 4.5
                // seconds after the start.
                SoundMgr.I.PlaySe(SeType.Result01, 1.0f, 1.0f, 0.0f);
            })
            .Append(m_TitleTranf.DOScaleX(1.0f, m_TimeVisibleText)
                    .SetEase(Ease.Linear)
                    .SetUpdate(true))
            .Join(m_TitleTranf.DOScaleY(1.0f, m_TimeVisibleText)
                    .SetEase(Ease.InExpo)
                    .SetUpdate(true))
            // 中央にスコア.
            .AppendCallback(() =>
            {
                SoundMgr.I.PlaySe(SeType.Result02, 1.0f, 1.0f, 0.0f);
            })
            .Append(m_ScoreTranf.DOScaleX(1.0f, m_TimeVisibleText)
                    .SetEase(Ease.Linear)
                    .SetUpdate(true))
            .Join(m_ScoreTranf.DOScaleY(1.0f, m_TimeVisibleText)
                    .SetEase(Ease.InExpo)
                    .SetUpdate(true))
            // 右から所持金.
            .AppendCallback(() =>
            {
                SoundMgr.I.PlaySe(SeType.Result03, 1.0f, 1.0f, 0.0f);
            })
            .Append(m_CashTranf.DOScaleX(1.0f, m_TimeVisibleText)
                    .SetEase(Ease.Linear)
                    .SetUpdate(true))
            .Join(m_CashTranf.DOScaleY(1.0f, m_TimeVisibleText)
                    .SetEase(Ease.InExpo)
                    .SetUpdate(true))
            .AppendInterval(1.0f)
            .AppendCallback(() =>
            {
                // 続く操作.
                CheckAd();
            });
    }

    /// <summary>
    /// 次経験値が上がる演出準備処理.
    /// </summary>
    private void StartAddExp()
    {
        // UnlockShip is set before the early return as well, so the state is UnlockShip whenever
        // the gauge or unlock panel is shown.
        ChangeState(UiResult.State.UnlockShip);

        // A negative value makes the method skip the gauge and go straight to the buttons, with no
        // experience added or saved.
        int nextLv = CommonDefine.GetNextUnlockExp(false);
        if (nextLv < 0)
        {
            ButtonVisible();
            return;
        }

        SoundMgr.I.PlayBgm(BgmType.Result);

        int currentExp = LocalDataMgr.I.m_GameData.m_Exp;
        // The gauge runs from prevUnlockNum (0%) to nextLv (100%).
        int prevUnlockNum = CommonDefine.GetNextUnlockExp(true);

        // Experience below the gauge's lower bound is raised to it, both locally and in the saved
        // data, so the start rate cannot be negative.
        if (currentExp < prevUnlockNum)
        {
            currentExp = prevUnlockNum;
            LocalDataMgr.I.m_GameData.m_Exp = prevUnlockNum;
        }

        // ExpGaugeの予定位置検索.

        // 獲得予定数+一致確認.
        int addExp = (int)(((MainManager.I.Score + m_battleAddScore) / 1000) * MainManager.I.AddExpRate);
        // Example: Score 30,000 with no battle bonus gives 30; at AddExpRate 2 that is 60 added to
        // the stored experience.
        int newExp = LocalDataMgr.I.m_GameData.m_Exp + addExp;
        // Experience is capped at the next threshold, so one result can unlock at most one ship.
        if (newExp > nextLv)
        {
            // 上限を超えたら一致させる.
            newExp = nextLv;

            m_IsUnlockNewShip = true;
        }

        // 開始位置探索.
        float currentRate = (float)(currentExp - prevUnlockNum) / (float)(nextLv - prevUnlockNum);
        // With prev 100, next 300 and current 150, the start rate is 50 / 200 = 0.25.
        m_ExpBarImage.fillAmount = currentRate;

        // 最終位置の検出.
        float newRate = (float)(newExp - prevUnlockNum) / (float)(nextLv - prevUnlockNum);
        // Adding 60 makes 210, a rate of 0.55. The fill time is 1 second plus the distance: 0.55 -
        // 0.25 + 1 = 1.3 seconds.
        float time = newRate - currentRate + 1.0f;

        // 更新したかの確認.
        m_IsUnlockNewShip = newRate >= 1.0f;

        // After the cap, a rate of 1 or more means the threshold was reached; the unlock level
        // rises by one before the save, and SetUnlockedShipInfo reads that new level.
        if (m_IsUnlockNewShip)
        {
            newRate = 1.0f;
            LocalDataMgr.I.m_GameData.m_ShipUnlockLv++;
        }

        // 保存.
        LocalDataMgr.I.m_GameData.m_Exp = newExp;
        // Game data is saved before any animation, so the new experience and unlock level are
        // stored even if the screen is left early.
        LocalDataMgr.I.Save(LOCAL_DATA.GameData);

        m_ExpBarCanvasG.alpha = 0.0f;

        // ゲージを増やしつつ未解放なら次の艦の姿を表示したのちにボタン表示.
        m_ExpBarCanvasG.DOFade(1.0f, 0.3f).SetUpdate(true)
            .OnComplete(() =>
            {
                // The gauge fades in over 0.3 seconds, then fills to newRate. When the fill ends,
                // it opens the unlock panel or shows the buttons.
                m_ExpBarImage.DOFillAmount(newRate, time).SetUpdate(true)
                .OnComplete(() =>
                {
                    if (m_IsUnlockNewShip)
                    {
                        OpenUnlockNewShip();
                    }
                    else
                    {
                        ButtonVisible();
                    }
                });
            });
    }

    /// <summary>
    /// 次段階の艦種が解除された際の演出.
    /// </summary>
    public void OpenUnlockNewShip()
    {
        // 演出.
        SoundMgr.I.PlaySe(SeType.SetWeaponMech, 1.0f, 1.0f, 0.0f);

        // Must run after StartAddExp's level increment, since the panel shows the ship for the
        // current m_ShipUnlockLv.
        SetUnlockedShipInfo();
        m_UnlockNewShipPanel.gameObject.SetActive(true);
        // Scales the panel up to 1 over 0.3 seconds; CloseUnlockPanel leaves it at scale 0 when it
        // hides it.
        m_UnlockNewShipPanel.DOScale(1.0f, 0.3f).SetUpdate(true);
    }

    /// <summary>
    /// 艦種解除成功時のパネルを閉じて、操作をAD表示に移行させる.
    /// </summary>
    public void CloseUnlockPanel()
    {
        // Ignored outside UnlockShip, so the close button does nothing once the buttons have been
        // shown.
        if (!IsCurrentState(State.UnlockShip))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f, 0f);

        // The panel shrinks over 0.3 seconds and is deactivated, and only then do the result
        // buttons fade in.
        m_UnlockNewShipPanel.DOScale(0.0f, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            m_UnlockNewShipPanel.gameObject.SetActive(false);
            ButtonVisible();
        });
    }

    /// <summary>
    /// 艦種解除成功時のパネルに表示する艦の情報をセットする.
    /// </summary>
    private void SetUnlockedShipInfo()
    {
        // The unlock level is cast directly to SHIP_TYPE, so each level number maps to the
        // SHIP_TYPE with that value.
        SHIP_TYPE addShipType = (SHIP_TYPE)LocalDataMgr.I.m_GameData.m_ShipUnlockLv;
        int[,] setWeaponArray = CommonDefine.GetWeaponArray(addShipType);

        // 表示する武器表示場所を限定しておく(これで1列分のみとなる).
        int middleNum = setWeaponArray.GetLength(0) / 2;

        // 各順番の前方配置の表示.
        Image[] setImageArray = new Image[3];

        // 各出力列ごとに処理をする.
        for (int i = 0; i < setWeaponArray.GetLength(0); i++)
        {
            // 各表示番地を切り替え.
            switch (i)
            {
                // Row 0 fills the front images, row 1 the side images and row 2 the rear images.
                case 0:
                    setImageArray = m_NewShipImageArray00;
                    break;
                case 1:
                    setImageArray = m_NewShipImageArray01;
                    break;
                case 2:
                    setImageArray = m_NewShipImageArray02;
                    break;
            }

            // 角度数値ごとに出力.
            for (int j = 0; j < setWeaponArray.GetLength(1); j++)
            {
                // A zero cell hides its image. A nonzero cell at the centre (middleNum,
                // middleNum), which is [1,1] for a 3-by-3 array, shows the body sprite. Any other
                // nonzero value is cast to WEAPON_TYPE to load a sprite. Each image array needs at
                // least GetLength(1) entries.
                if (setWeaponArray[i, j] != 0)
                {
                    // 標準武装無しでSpriteをセットしながら表示.
                    if (i == middleNum && j == middleNum)
                    {
                        // 中心座標の場合.
                        setImageArray[j].sprite = m_ShipsBody;

                    }
                    else
                    {
                        setImageArray[j].sprite = CommonDefine.LoadWeaponSprite((WEAPON_TYPE)setWeaponArray[i, j]);
                    }

                    setImageArray[j].enabled = true;
                }
                else
                {
                    // 武器のSpriteが設定されていなければ非表示.
                    setImageArray[j].enabled = false;
                }
            }
        }

        // 艦の種類名称の表示を行う.
        m_NewShipsNameText.text = CommonDefine.GetShipTypeName(addShipType);
    }

    /// <summary>
    /// 次操作に入る前に表示するAdを決定させる.
    /// </summary>
    public void CheckAd()
    {
        // バトルの場合.
        if (GameArchive.I.IsBattle)
        {
            // In battle the connection is closed before any ad decision. The interstitial count is
            // raised here, so a later reward or interstitial reset still clears it.
            MultiBattleMgr.I.DisconectBattle();

            ++GameArchive.I.m_InterAdCount; // バトルは広告を押しても戻るので、後で進んだ場合にリセットされないように.
        }

        // With ads off, no ad path runs, and the interstitial counters are not reset.
        if (GameArchive.I.IsNoAds)
        {
            // 広告を表示しないアプローチの場合は、強制的にスルーする.
            StartAddExp();
            return;
        }

        // A pending reward ad takes priority. Otherwise an interstitial is shown when either the
        // count or the timer reaches its trigger; else no ad is shown.
        if (MainManager.I.m_ShowRewardAd)
        {
            PushAdBonusButton();
        }
        else if (GameArchive.I.m_InterAdCount >= CommonDefine.TriggerCountShowAd)
        {
            // Both interstitial branches return through CallBackInterAd, which leads to
            // RcvWatchedAd and resets both counters.
            AdMobInterstitial.I.Show(CallBackInterAd);
        }
        else if (GameArchive.I.m_InterAdTimer >= CommonDefine.TriggerTimerShowAd)
        {
            AdMobInterstitial.I.Show(CallBackInterAd);
        }
        else
        {
            StartAddExp();
        }
    }

    /// <summary>
    /// 広告を見終わったタイミングの処理.
    /// </summary>
    public void RcvWatchedAd()
    {
        // 広告を見たらInterAd判定をリセットする.
        GameArchive.I.m_InterAdCount = 0;
        // Count and timer are both cleared after any watched ad, rewarded or interstitial.
        GameArchive.I.m_InterAdTimer = 0;

        // Every ad path ends here or in AfterWatchedVideo's failure branch, and both continue to
        // the experience step.
        StartAddExp();
    }

    /// <summary>
    /// ボタンを表示し、操作を可能にさせる.
    /// </summary>
    public void ButtonVisible()
    {
        // 表示させていく.
        m_ButtonCanvasGroup.DOFade(1.0f, 0.5f).SetUpdate(true)
            .OnComplete(() =>
            {
                // The group becomes clickable and Wait is set only after the 0.5-second fade ends,
                // so the Pushed* handlers stay inactive until the buttons are fully visible.
                m_ButtonCanvasGroup.interactable = true;
                ChangeState(State.Wait);
            });
    }

    /// <summary>
    /// Retry系ボタンを押したときのイベント.
    /// </summary>
    public void PushedRetry()
    {
        // Acts only in Wait; moving to None before calling MainFlow makes a second press return at
        // this check.
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);

        // 入力連打を防止するために、先にStateを更新させる.
        ChangeState(State.None);
        // Retry is handed to MainFlow; nothing on this screen is reset here.
        MainFlow.I.RcvRetry();
    }

    /// <summary>
    /// Quit系ボタンを押したときのイベント.
    /// </summary>
    public void PushedQuit()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);

        // 入力連打を防止するために、先にStateを更新させる.
        ChangeState(State.None);
        // Same guard and state change as PushedRetry, then quitting the main game is handed to
        // MainFlow.
        MainFlow.I.RcvQuitMainGame();
    }

    /// <summary>
    /// Ranking系ボタンを押したときのイベント.
    /// </summary>
    public void PushedRanking()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);
        // The state is not changed, so the leaderboard can be opened more than once from the Wait
        // screen.
        RankingUtility.ShowLeaderboardUI();
    }

    /// <summary>
    /// Share系ボタンを押したときのイベント.
    /// </summary>
    public void PushedShare()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);
    }

    #region 広告関連

    /// <summary>
    /// 広告ボーナスの取得.
    /// </summary>
    public void DoAdBonus()
    {
        SoundMgr.I.PlaySe(SeType.BuyUpgrade, 1.0f, 1.0f, 0.0f);
        // The bonus amount was taken from GetAdBonus in SetResult. The money text is rewritten as
        // "Cash + bonus", replacing any earlier text, including the battle-win form.
        GameArchive.I.GetLostCash(m_AdBonus);
        m_MoneyResultText.text = MainManager.I.Cash + " + " + m_AdBonus;

        // 広告視聴後の相当になる.
        RcvWatchedAd();
    }

    #region ExpEvent

    /// <summary>
    /// 広告ボーナスのボタンを押したときのイベント.
    /// </summary>
    public void PushAdBonusButton()
    {
        // The end handler is registered before Show. RcvGetReaward is passed to Show and sets the
        // reward flag, and CallBackReward later checks that flag via AfterWatchedVideo.
        AdMobReward.I.SetEndRewardedHandler(CallBackReward);
        AdMobReward.I.Show(RcvGetReaward);
    }

    /// <summary>
    /// 広告視聴を押した際に行う仮の報酬判定.
    /// </summary>
    public void RcvGetReaward()
    {
        // Only this sets m_GetReward to true; this class never sets it back to false.
        m_GetReward = true;
    }

    /// <summary>
    /// 広告を見た後の処理.
    /// </summary>
    public void AfterWatchedVideo()
    {
        // m_GetReward is only set by RcvGetReaward. Without it, the player gets a message instead
        // of the bonus.
        if (m_GetReward)
        {
            DoAdBonus();
        }
        else
        {
            // 失効用の処理.
            string addText = string.Empty;
            // The failure message is Japanese for REGION.JAPANESE and English for every other
            // region.
            if (GameArchive.I.RegionCode == REGION.JAPANESE)
            {
                addText = "報酬を受け取れませんでした。";
            }
            else
            {
                addText = "Could not receive the rewards.";
            }
            CommonDialog.I.AddText(addText, 3.0f);

            // With no reward, only the experience step runs. RcvWatchedAd is not called, so the
            // interstitial counters are left unchanged.
            StartAddExp();
        }
    }
    
    /// <summary>
    /// 広告からの戻りイベント.
    /// </summary>
    public void CallBackReward()
    {
        // The ad-end callback does not call AfterWatchedVideo directly; a coroutine on this object
        // calls it after waiting.
        StartCoroutine(DelayAfterReward());
    }

    /// <summary>
    /// 広告後に画面が復帰出来ていなかった場合の遅延処理.
    /// </summary>
    /// <returns> 処理. </returns>
    private IEnumerator DelayAfterReward()
    {
        // Waits one frame, so AfterWatchedVideo runs on the frame after the ad returns rather than
        // inside its callback.
        yield return null;

        AfterWatchedVideo();
    }

    #endregion ExpEvent

    #region InterAd

    /// <summary>
    /// 広告からの戻りイベント.
    /// </summary>
    public void CallBackInterAd()
    {
        // The interstitial callback follows the same delay pattern as the rewarded one.
        StartCoroutine(DelayAfterInterAd());
    }

    /// <summary>
    /// 広告後に画面が復帰出来ていなかった場合の遅延処理.
    /// </summary>
    /// <returns> 処理. </returns>
    private IEnumerator DelayAfterInterAd()
    {
        // Waits one frame, then resets the ad counters and moves on to the experience step through
        // RcvWatchedAd.
        yield return null;

        RcvWatchedAd();
    }

    #endregion InterAd

    #endregion 広告関連

    #endregion 独自メソッド
}
