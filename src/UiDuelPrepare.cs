/*
 * Runs the duel preparation panel as a singleton state machine: None while it is hidden and Wait
 * while it is shown, and the button handlers act only in the matching state. OpenPanel shows the
 * panel, and once the dock fade finishes it enables the cancel overlay and enters Wait. ClosePanel
 * reverses this and hands control back to DockFlow. Start must run before any handler, because it
 * registers the states, builds the state machine, loads the saved name and works out whether
 * dueling is unlocked. PushDuelButton sets up GameArchive for a battle and closes the panel with
 * the flag that makes DockFlow leave the dock.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiDuelPrepare : StateObjectBase<UiDuelPrepare, UiDuelPrepare.State>
{
    public static UiDuelPrepare I { get; private set; }

    [SerializeField]
    private Transform m_MainPanel;
    [SerializeField]
    private Image m_CancelImage;

    [SerializeField]
    private InputField m_PlayerNameText;

    [SerializeField]
    private Text m_ButtonText;

    [SerializeField]
    private RectTransform m_ContentRect;

    private bool m_GetReward = false;
    /// <summary>
    /// Cached by CheckCanBattle and read by PushDuelButton, so it only changes when CheckCanBattle
    /// runs again.
    /// </summary>
    private bool m_CanDuel = false;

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
        // The states are added in the same order as the members of the State enum.
        stateList.Add(new StateDuelPrepareNone(this));
        stateList.Add(new StateDuelPrepareWait(this));
        stateList.Add(new StateDuelNameEntry(this));

        stateMachine = new StateMachine<UiDuelPrepare>();

        // Fills the field from the saved name before any edit handler can fire.
        m_PlayerNameText.text = GameArchive.I.PlayerName;

        CheckCanBattle();

        ChangeState(State.None);
    }

    /// <summary>
    /// バトルが可能かどうか見る
    /// </summary>
    public void CheckCanBattle()
    {
        // Strictly greater than: an upgrade count of 10 keeps the duel locked, and 11 unlocks it.
        m_CanDuel = LocalDataMgr.I.m_GameData.m_UpgradeNum > 10;     //基地改造UIが10回以上開かれてたら


        if (!m_CanDuel)
        {
            // Only the lock hint is localised by region; the unlocked label is the same
            // everywhere.
            if (GameArchive.I.RegionIsJapan())
            {
                m_ButtonText.text = "Unlock:\n10回以上の改造";
            }
            else
            {
                m_ButtonText.text = "Unlock\nModify over " + 10 + " times";
            }
        }
        else
        {
            m_ButtonText.text = "DUEL!!";
        }
    }

    //最初にパネルを開くとき
    public void OpenPanel()
    {
        // Proceeds only from None.
        if (!IsCurrentState(State.None)){ return; }

        SoundMgr.I.PlaySe(SeType.OpenPanel);

        // Scrolls the content back to its anchored origin on every open.
        m_ContentRect.anchoredPosition = Vector2.zero;

        m_MainPanel.localScale = Vector3.one;

        DockFlow.I.m_DockPanelFade.FadeOut(0.8f, ()=> {

            //キャンセルを可能に
            m_CancelImage.raycastTarget = true;
            m_CancelImage.enabled = true;

            // Wait is entered only in the fade callback, so the other handlers do nothing until
            // the fade-out ends.
            ChangeState(State.Wait);
        }, 0.5f);
    }

    /// <summary>
    /// _goDuel is true when called from PushDuelButton; it makes the fade callback call
    /// DockFlow.RcvGoOut after DockFlow is back in Wait.
    /// </summary>
    public void ClosePanel( bool _goDuel = false)
    {
        if (!IsCurrentState(State.Wait)){ return; }

        // Leaving Wait first stops further handler calls while the fade-in runs.
        ChangeState(State.None);

        SoundMgr.I.PlaySe(SeType.Button_Cancel);


        //キャンセルを不可能に
        m_CancelImage.raycastTarget = false;
        m_CancelImage.enabled = false;

        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, ()=>
            {
                // The panel is hidden by scaling it to zero only once the fade has covered it.
                m_MainPanel.localScale = Vector3.zero;

                DockFlow.I.ChangeState(DockFlow.State.Wait);

                if(_goDuel)
                { 
                    DockFlow.I.RcvGoOut();
                }
            }
        );
    }

    public void ChangedPlayerName()
    {
        if (!IsCurrentState(State.Wait)) { return; }
        ChangeState(State.Wait);

        // Each edit is stored through GameArchive and then compared with fixed strings that
        // trigger extra actions.
        GameArchive.I.ChangedPlayerName(m_PlayerNameText.text);

        if( m_PlayerNameText.text == "Yunorate" )
        {
            // One fixed name sets the duel rating to 1500 and saves the ranking data at once.
            LocalDataMgr.I.m_RankingData.m_DuelRating = 1500; 
            LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
        }

        //ロック関連
        if(  m_PlayerNameText.text == "lockyuno"   )
        {
            // Two other fixed names switch the room lock on or off; any other name leaves it
            // unchanged.
            GameArchive.I.ChangeLockRoom(true);
        }
        else if (m_PlayerNameText.text == "ulockyuno")
        {
            GameArchive.I.ChangeLockRoom(false);
        }
    }

    /// <summary>
    /// DUELボタン
    /// </summary>
    public void PushDuelButton()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        // While locked, the button only plays the refusal sound and the panel stays open.
        if (!m_CanDuel)
        {
            SoundMgr.I.PlaySe(SeType.Button_NoAct);
            return;
        }
        SoundMgr.I.PlaySe(SeType.AlarmDanger);

        // These are set before ClosePanel, so they are already in place when its fade callback
        // calls DockFlow.RcvGoOut.
        GameArchive.I.SetDifficulty(DIFFICULTY.StarFighter);
        GameArchive.I.SetMode(MODE.Main);
        GameArchive.I.SetBattle(true);
        ClosePanel(true);
    }

    /// <summary>
    /// パネル非表示状態
    /// </summary>
    public class StateDuelPrepareNone: State<UiDuelPrepare>
    {
        public StateDuelPrepareNone(UiDuelPrepare owner): base(owner){ }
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
    public class StateDuelPrepareWait : State<UiDuelPrepare>
    {
        public StateDuelPrepareWait(UiDuelPrepare owner) : base(owner) { }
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
    /// 機体名編集中
    /// </summary>
    public class StateDuelNameEntry : State<UiDuelPrepare>
    {
        public StateDuelNameEntry(UiDuelPrepare owner) : base(owner) { }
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

    public enum State
    {
        None,
        Wait,
        NameEntry
    }
}
