/*
 * Sets up the dock scene in Start. It registers its two states, calls
 * GameArchive.I.SetBattle(false), shows the saved cash and paints the dock in the chosen palette.
 * It then enters Panel for the dock tutorial, or Wait otherwise. Every dock button goes through
 * OpenPanel, which moves Wait to Panel and only then lets its panel open, so a second press while
 * a panel is up does nothing. The two state classes add no behavior of their own.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dock scene's flow. Wait accepts the dock's buttons; Panel is held while a panel is open.
/// </summary>
public class DockFlow : StateObjectBase<DockFlow, DockFlow.State>
{
    /// <summary>
    /// This instance is not kept across scenes. Unity's null check treats a destroyed instance as
    /// null, so the instance in a newly loaded dock scene replaces the old one.
    /// </summary>
    public static DockFlow I { get; private set; }

    public PanelFade m_DockPanelFade;

    [SerializeField]
    private Text m_CashText;
    [SerializeField]
    private Image[] m_DockMainImages;
    [SerializeField]
    private Image[] m_DockSubImages;

    public enum State
    {
        Wait,
        Panel,
    }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    private void Start()
    {
        // Added in the State enum's order, Wait (0) then Panel (1).
        stateList.Add(new StateDockWait(this));
        stateList.Add(new StateDockPanel(this));

        stateMachine = new StateMachine<DockFlow>();

        // ドックはソロ側（対戦は UiDuelPrepare から）
        GameArchive.I.SetBattle(false);

        UpdateCashText();
        ChangeDockColor();

        // チュートリアルが終わっていなければ
        if (!LocalDataMgr.I.m_TutorialData.m_TutoDock)
        {
            // Entering Panel first keeps the dock buttons from opening another panel over the
            // tutorial.
            ChangeState(State.Panel);
            UiTutoDock.I.OpenPanel();
        }
        else
        {
            ChangeState(State.Wait);
        }
    }

    public void UpdateCashText()
    {
        m_CashText.text = LocalDataMgr.I.m_GameData.m_Cash.ToString();
    }

    //選択中のパレット（-1 はデフォルト：保存されたパレット番号）でドックを塗る
    public void ChangeDockColor()
    {
        // For example, a selection of -1 with saved palette 2 paints with m_PaletteArray[2]. Main
        // images take its main color and sub images its sub color.
        int no = GameArchive.I.CurrentSelectPalatte;
        if (no < 0)
        {
            no = LocalDataMgr.I.m_GameData.m_CurrentPaletteNo;
        }
        PaletteData palette = GameArchive.I.m_PaletteArray[no];
        foreach (Image image in m_DockMainImages)
        {
            image.color = palette.m_MainColor;
        }
        foreach (Image image in m_DockSubImages)
        {
            image.color = palette.m_SubColor;
        }
    }

    //出撃
    public void RcvGoOut()
    {
        SceneSelecter.I.ChangeScene(SCENE.Main, 1f);
    }

    //各パネルを開くボタン
    public void PushModuleCard()
    {
        if (OpenPanel())
        {
            UiModuleCard.I.OpenPanel();
        }
    }

    public void PushPalette()
    {
        if (OpenPanel())
        {
            UiSelectPalette.I.OpenPanel();
        }
    }

    public void PushWarp()
    {
        if (OpenPanel())
        {
            UiSelectDifficulty.I.OpenPanel();
        }
    }

    public void PushRandomSupport()
    {
        if (OpenPanel())
        {
            UiRandomSupport.I.OpenPanel();
        }
    }

    public void PushPurchase()
    {
        if (OpenPanel())
        {
            UiPurchase.I.OpenPanel();
        }
    }

    public void PushDuel()
    {
        if (OpenPanel())
        {
            UiDuelPrepare.I.OpenPanel();
        }
    }

    /// <summary>
    /// Returns false and leaves the state alone unless in Wait, so the caller skips opening its
    /// panel.
    /// </summary>
    private bool OpenPanel()
    {
        if (!IsCurrentState(State.Wait))
        {
            return false;
        }
        ChangeState(State.Panel);
        return true;
    }

    public class StateDockWait : State<DockFlow>
    {
        public StateDockWait(DockFlow owner) : base(owner)
        {
        }
    }

    public class StateDockPanel : State<DockFlow>
    {
        public StateDockPanel(DockFlow owner) : base(owner)
        {
        }
    }
}
