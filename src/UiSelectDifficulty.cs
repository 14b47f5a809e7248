/*
 * Lets the player choose a difficulty before warping to the current star system, with two of the
 * three difficulties locked behind a survived-planet count. OpenPanel refreshes the title and the
 * lock state through CheckUnlock, then fades the dock panel and enters Wait. PushWarpButton reads
 * the lock flags that CheckUnlock left behind, stores the difficulty in GameArchive and closes
 * with _goWarp set. ClosePanel(true) ends by calling DockFlow.RcvGoOut after the fade, while a
 * plain close only plays the cancel sound and returns to the dock.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UiSelectDifficulty : StateObjectBase<UiSelectDifficulty, UiSelectDifficulty.State>
{
    [SerializeField]
    private Transform m_MainPanel;
    [SerializeField]
    private Image m_CancelImage;

    /// <summary>
    /// Computed by CheckUnlock on every OpenPanel and read by PushWarpButton. In this class only
    /// OpenPanel leads to Wait, which PushWarpButton requires, so the flags are set before they are
    /// used.
    /// </summary>
    private bool m_LockedStarFighter = false;
    private bool m_LockedGalacticAce = false;

    [SerializeField]
    private Text m_StarFighterButtonText;
    [SerializeField]
    private Text m_GalacticAceButtonText;
    [SerializeField]
    private Text StarSystemNameText;

    public enum State
    {
        None,
        Wait,
    }

    // シングルトンとしての実装
    public static UiSelectDifficulty I
    {
        get;
        private set;
    }

    private void Awake()
    {
        if (I != null)
        {
            GameObject.Destroy(gameObject);
            return;
        }

        I = this;
    }

    // Use this for initialization
    void Start()
    {
        stateList.Add(new StateSelectDifNone(this));
        stateList.Add(new StateSelectDifWait(this));

        stateMachine = new StateMachine<UiSelectDifficulty>();

        ChangeState(State.None);
    }

    public void OpenPanel()
    {
        if (!IsCurrentState(State.None))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1.0f, 1.0f);

        // Uses the enum name of CurrentStarSystem as written, so this title is always English,
        // unlike the locked button labels.
        StarSystemNameText.text = "Warp to " + GameArchive.I.CurrentStarSystem.ToString() + " System";

        CheckUnlock();

        m_MainPanel.localScale = Vector3.one;

        DockFlow.I.m_DockPanelFade.FadeOut(0.8f, () =>
        {
            m_CancelImage.raycastTarget = true;
            m_CancelImage.enabled = true;

            ChangeState(State.Wait);

        }, 0.5f);
    }

    public void ClosePanel(bool _goWarp = false)
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        ChangeState(State.None);
        // A warp skips the cancel sound because PushWarpButton has already played its own confirm
        // sound.
        if (!_goWarp)
        {
            SoundMgr.I.PlaySe(SeType.Button_Cancel, 1.0f, 1.0f);
        }

        m_CancelImage.raycastTarget = false;
        m_CancelImage.enabled = false;

        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, () =>
        {
            m_MainPanel.localScale = Vector3.zero;
            DockFlow.I.ChangeState(DockFlow.State.Wait);

            // The warp starts only after the fade-in completes and DockFlow has been set back to
            // Wait, so RcvGoOut is called with the dock in that state.
            if (_goWarp)
            {
                DockFlow.I.RcvGoOut();
            }
        });
    }

    private void CheckUnlock()
    {
        m_LockedStarFighter = false;
        m_LockedGalacticAce = false;

        // Maqula checks NewSurvivePlanet, and every other star system checks
        // NewSurvivePlanetFottun.
        if (GameArchive.I.CurrentStarSystem == STAR_SYSTEM.Maqula)
        {
            // A difficulty stays locked while the count is below its constant. A count equal to
            // the constant unlocks it, and one less keeps it locked.
            m_LockedStarFighter = LocalDataMgr.I.m_RankingData.NewSurvivePlanet < CommonDefine.UNLOCK_STARFIGHTER_NUM;
            m_LockedGalacticAce = LocalDataMgr.I.m_RankingData.NewSurvivePlanet < CommonDefine.UNLOCK_GALACTICACE_NUM;
        }
        else
        {
            m_LockedStarFighter = LocalDataMgr.I.m_RankingData.NewSurvivePlanetFottun < CommonDefine.UNLOCK_STARFIGHTER_NUM;
            m_LockedGalacticAce = LocalDataMgr.I.m_RankingData.NewSurvivePlanetFottun < CommonDefine.UNLOCK_GALACTICACE_NUM;
        }

        // Locked buttons show the unlock requirement in red, localized by RegionIsJapan, and
        // unlocked ones show the plain English name in the default color. Both labels are
        // rewritten on every open, so a newly reached count shows on the next open.
        if (m_LockedStarFighter)
        {
            // 未開放
            if (GameArchive.I.RegionIsJapan())
            {
                m_StarFighterButtonText.text = "Unlock:\n" + CommonDefine.UNLOCK_STARFIGHTER_NUM + "の惑星で生き残る";
            }
            else
            {
                m_StarFighterButtonText.text = "Unlock:\n" + "Survive " + CommonDefine.UNLOCK_STARFIGHTER_NUM + " Planets";
            }

            m_StarFighterButtonText.color = CommonDefine.DefaultTextColorRed;
        }
        else
        {
            // 開放している
            m_StarFighterButtonText.text = "Star Fighter";
            m_StarFighterButtonText.color = CommonDefine.DefaultTextColor;
        }

        if (m_LockedGalacticAce)
        {
            // 未開放
            if (GameArchive.I.RegionIsJapan())
            {
                m_GalacticAceButtonText.text = "Unlock:\n" + CommonDefine.UNLOCK_GALACTICACE_NUM + "の惑星で生き残る";
            }
            else
            {
                m_GalacticAceButtonText.text = "Unlock:\n" + "Survive " + CommonDefine.UNLOCK_GALACTICACE_NUM + " Planets";
            }

            m_GalacticAceButtonText.color = CommonDefine.DefaultTextColorRed;
        }
        else
        {
            // 開放している
            m_GalacticAceButtonText.text = "Galactic Ace";
            m_GalacticAceButtonText.color = CommonDefine.DefaultTextColor;
        }
    }


    /// <summary>
    /// 各ボタンに仕込みたいcall back
    /// </summary>
    /// <param name="_diffNo">難易度No -1はワープキャンセル処理</param>
    public void PushWarpButton(int _diffNo)
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        bool successWarp = false;

        // Case 0 always succeeds, while cases 1 and 2 depend on the lock flags. Any other value,
        // -1 included, matches no case, leaves successWarp false and only plays the no-act sound
        // with the panel still open.
        switch (_diffNo)
        {
            case 0:
                GameArchive.I.SetDifficulty(DIFFICULTY.SpaceTrucker);
                successWarp = true;
                break;
            case 1:
                if (!m_LockedStarFighter)
                {
                    successWarp = true;
                    GameArchive.I.SetDifficulty(DIFFICULTY.StarFighter);
                }
                break;
            case 2:
                if (!m_LockedGalacticAce)
                {
                    successWarp = true;
                    GameArchive.I.SetDifficulty(DIFFICULTY.GaracticAce);
                }
                break;
        }

        if (successWarp)
        {
            SoundMgr.I.PlaySe(SeType.SetWeaponPowerUp, 1.0f, 1.0f);
            // The state is still Wait here, so ClosePanel passes its guard, switches to None and
            // runs the warp after the fade.
            ClosePanel(true);           // ワープする
        }
        else
        {
            SoundMgr.I.PlaySe(SeType.Button_NoAct, 1.0f, 1.0f);
            return;
        }
    }

    #region 各ステートクラス

    /// <summary>
    /// ノーマル
    /// </summary>
    public class StateSelectDifNone : State<UiSelectDifficulty>
    {
        public StateSelectDifNone(UiSelectDifficulty owner) : base(owner)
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
    /// 待機中
    /// </summary>
    public class StateSelectDifWait : State<UiSelectDifficulty>
    {
        public StateSelectDifWait(UiSelectDifficulty owner) : base(owner)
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


    #endregion
}
