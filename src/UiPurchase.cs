/*
 * Shows the purchase panel over the dock and reports completed purchases of ad removal and double
 * cash. OpenPanel and ClosePanel move the panel between None and Wait around a fade of DockFlow's
 * dock panel. Each returns early from the wrong state, so an open must come before a close. The
 * two Complete methods record the purchase in GameArchive and show a thank-you text in Japanese or
 * English, and they never check the panel state.
 */
using DG.Tweening;
using Telvavia;
using Telvavia.Extensions;
using Telvavia.OR;
using UnityEngine;
using UnityEngine.UI;

public class UiPurchase : StateObjectBase<UiPurchase, UiPurchase.State>
{
    [SerializeField]
    private Transform m_MainPanel;
    [SerializeField]
    private Image m_CancelImage;

    public enum State
    {
        None,
        Wait,
    }

    // シングルトンとしての実装
    public static UiPurchase I
    {
        get;
        private set;
    }

    /// <summary>
    /// Keeps the first instance in I, and any later instance destroys its own GameObject.
    /// </summary>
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
        // Entries are added in the same order as the State enum members, before the state machine
        // is created and before the first ChangeState call.
        stateList.Add(new StatePurchaseNone(this));
        stateList.Add(new StatePurchaseWait(this));

        stateMachine = new StateMachine<UiPurchase>();
        ChangeState(State.None);
    }

    public void OpenPanel()
    {
        if (!IsCurrentState(State.None))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1.0f, 1.0f);

        // The panel is shown and hidden by scale rather than SetActive, and ClosePanel scales it
        // back to zero.
        m_MainPanel.localScale = Vector3.one;

        // The state stays None until the fade's callback runs. Only then does the cancel image
        // take raycasts and the panel accept ClosePanel.
        DockFlow.I.m_DockPanelFade.FadeOut(0.8f, () =>
        {
            m_CancelImage.raycastTarget = true;
            m_CancelImage.enabled = true;

            ChangeState(State.Wait);

        }, 0.5f);
    }

    public void ClosePanel()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        // Leaving Wait first makes any further ClosePanel call return at once while the fade-in is
        // still running.
        ChangeState(State.None);

        m_CancelImage.raycastTarget = false;
        m_CancelImage.enabled = false;

        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, () =>
        {
            m_MainPanel.localScale = Vector3.zero;
            // Control goes back to the dock only after the fade-in finishes and the panel is
            // scaled away.
            DockFlow.I.ChangeState(DockFlow.State.Wait);
        });
    }

    /// <summary>
    /// 購入完了
    /// </summary>
    public void CompleteNoAds()
    {
        SoundMgr.I.PlaySe(SeType.BuyUpgrade, 1.0f, 1.0f);
        GameArchive.I.PurchaseNoAds();

        if (GameArchive.I.RegionIsJapan())
        {
            CommonDialog.I.AddText("ご購入ありがとうございます。\nゲーム内から広告が除去されました。", 3.0f);
        }
        else
        {
            CommonDialog.I.AddText("Thank you for purchasing.\nAll Ads were removed from game.", 3.0f);
        }
    }

    public void CompleteDoubleCash()
    {
        SoundMgr.I.PlaySe(SeType.BuyUpgrade, 1.0f, 1.0f);
        GameArchive.I.PurchaseDoubleCash();

        if (GameArchive.I.RegionIsJapan())
        {
            CommonDialog.I.AddText("ご購入ありがとうございます。\n今後リザルトでの獲得キャシュが倍になります", 3.0f);
        }
        else
        {
            CommonDialog.I.AddText("Thank you for purchasing.\nYou can get double cash in result from now.", 3.0f);
        }
    }

    #region 各ステートクラス

    /// <summary>
    /// ノーマル
    /// </summary>
    public class StatePurchaseNone : State<UiPurchase>
    {
        public StatePurchaseNone(UiPurchase owner) : base(owner)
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
    public class StatePurchaseWait : State<UiPurchase>
    {
        public StatePurchaseWait(UiPurchase owner) : base(owner)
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
