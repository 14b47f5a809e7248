/*
 * Offers at most one random ship support per open, in exchange for a rewarded ad or for free when
 * ads are removed. The panel moves from None to Wait on open and from Wait to Watching when the
 * watch button is pressed. It returns to Wait once a support is granted or the reward is missed,
 * and ClosePanel only works from Wait, so the panel cannot be closed during an ad. On the ad path,
 * RcvGetReaward sets m_GetReward, CallBackReward defers by one frame, and AfterWatchedVideo then
 * grants or refuses based on that flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Telvavia;
using Telvavia.Extensions;
using Telvavia.OR;
using UnityEngine;
using UnityEngine.UI;

public class UiRandomSupport : StateObjectBase<UiRandomSupport, UiRandomSupport.State>
{
    [SerializeField]
    private Transform m_MainPanel;
    [SerializeField]
    private Image m_CancelImage;

    [SerializeField]
    private Text m_SupportText;

    [SerializeField]
    private GameObject m_WatchButtonObj;
    [SerializeField]
    private GameObject m_DetailTextObj;

    [SerializeField]
    private Text m_ResultText;

    /// <summary>
    /// Set by RcvGetReaward during an ad and cleared in PushWatch before each ad. AfterWatchedVideo
    /// reads it to decide whether the support is granted.
    /// </summary>
    private bool m_GetReward = false;

    public enum State
    {
        None,
        Wait,
        /// <summary>
        /// Held while the ad plays or the support is being granted. OpenPanel, ClosePanel and
        /// PushWatch all return early in this state.
        /// </summary>
        Watching,
    }

    // シングルトンとしての実装
    public static UiRandomSupport I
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
        stateList.Add(new StateRandomSupportNone(this));
        stateList.Add(new StateRandomSupportWait(this));
        stateList.Add(new StateRandomSupportWatching(this));

        stateMachine = new StateMachine<UiRandomSupport>();

        // Fills the support label from CommonDefine.GetRandomSupportLog before the panel is first
        // opened.
        ChangeSupportText();

        ChangeState(State.None);
    }

    public void OpenPanel()
    {
        if (!IsCurrentState(State.None))
        {
            return;
        }

        // When a support is already active the panel does not open at all. The no-act sound plays
        // and the dock is handed back to its Wait state.
        if (GameArchive.I.CurrentSupport != RANDOM_SUPPORT.None)
        {
            SoundMgr.I.PlaySe(SeType.Button_NoAct, 1.0f, 1.0f);
            DockFlow.I.ChangeState(DockFlow.State.Wait);
            return;
        }

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1.0f, 1.0f);

        // Restores the pre-watch layout, because FuncGetSupport on an earlier open hides the watch
        // button and detail text and shows the result text.
        m_DetailTextObj.SetActive(true);
        m_WatchButtonObj.SetActive(true);
        m_ResultText.gameObject.SetActive(false);

        m_MainPanel.localScale = Vector3.one;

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

        ChangeState(State.None);
        SoundMgr.I.PlaySe(SeType.Button_Cancel, 1.0f, 1.0f);

        m_CancelImage.raycastTarget = false;
        m_CancelImage.enabled = false;

        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, () =>
        {
            m_MainPanel.localScale = Vector3.zero;
            DockFlow.I.ChangeState(DockFlow.State.Wait);
        });
    }

    private void ChangeSupportText()
    {
        m_SupportText.text = CommonDefine.GetRandomSupportLog();
    }

    /// <summary>
    /// WATCHボタンを押した際の処理
    /// </summary>
    public void PushWatch()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f);

        // Switching to Watching before the ad starts makes repeated presses return early at the
        // state check.
        ChangeState(State.Watching);

        // With ads removed the support is granted at once, and FuncGetSupport itself puts the
        // state back to Wait without any ad.
        if (GameArchive.I.IsNoAds)
        {
            FuncGetSupport();
        }
        else
        {
            // A reward from an earlier video must not count for this one.
            m_GetReward = false;
            AdMobReward.I.SetEndRewardedHandler(CallBackReward);        // 終了時のCallBackを登録
            AdMobReward.I.Show(RcvGetReaward, null);                      // 動画を再生
        }
    }

    /// <summary>
    /// 報酬を取得できるようになったら
    /// </summary>
    public void RcvGetReaward()
    {
        m_GetReward = true;
    }

    /// <summary>
    /// 動画視聴終了後
    /// </summary>
    public void AfterWatchedVideo()
    {
        // A false flag means the ad ended without RcvGetReaward being called. The watch button
        // stays visible and the state returns to Wait, so the player can try again or close the
        // panel.
        if (m_GetReward)
        {
            FuncGetSupport();
        }
        else
        {
            string addText = string.Empty;

            if (GameArchive.I.RegionCode == REGION.JAPANESE)
            {
                addText = "報酬を受け取れませんでした。";
            }
            else
            {
                addText = "Could not receive the rewards.";
            }

            CommonDialog.I.AddText(addText, 3.0f);
            ChangeState(State.Wait);
        }
    }



    /// <summary>
    /// DOTweenで動画終了後にCallBackせずに処理をしてくれないので、苦肉の策・・・
    /// </summary>
    public void CallBackReward()
    {
        StartCoroutine(DelayAfterReward());
    }

    private IEnumerator DelayAfterReward()
    {
        // yield return null resumes on the next frame, so AfterWatchedVideo runs from Unity's
        // coroutine update instead of inside the ad handler's call.
        yield return null;
        AfterWatchedVideo();
    }

    /// <summary>
    /// サポートを得る処理
    /// </summary>
    private void FuncGetSupport()
    {
        SoundMgr.I.PlaySe(SeType.BuyUpgrade, 1.0f, 1.0f);

        // The int overload of Random.Range excludes the upper bound and the lower bound is 1. With
        // eleven enum members this gives 1 to 10 and never 0.
        int randNum = UnityEngine.Random.Range(1, Enum.GetValues(typeof(RANDOM_SUPPORT)).Length);
        // Hiding the watch button limits each open to one grant. OpenPanel shows it again, but
        // only when CurrentSupport is None.
        m_WatchButtonObj.SetActive(false);

        // SetRandomSupport runs before ChangeSupportText and before the result text is built, so
        // every later GetRandomSupportLog call comes after the new value is stored.
        GameArchive.I.SetRandomSupport(randNum);

        ChangeSupportText();

        m_DetailTextObj.SetActive(false);
        string text = string.Empty;

        if (GameArchive.I.RegionIsJapan())
        {
            text = "船体に" + CommonDefine.GetRandomSupportLog() + "モジュールを設置！\n\n" + CommonDefine.GetRandomSupportDetailLog();
        }
        else
        {
            text = "Attached " + CommonDefine.GetRandomSupportLog() + " module to your ship!\n\n" + CommonDefine.GetRandomSupportDetailLog();            
        }

        m_ResultText.text = text;
        m_ResultText.gameObject.SetActive(true);

        // Returning to Wait lets the player close the panel while the result text stays on screen
        // and the watch button stays hidden.
        ChangeState(State.Wait);

    }

    #region 各ステートクラス

    /// <summary>
    /// ノーマル
    /// </summary>
    public class StateRandomSupportNone : State<UiRandomSupport>
    {
        public StateRandomSupportNone(UiRandomSupport owner) : base(owner)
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
    public class StateRandomSupportWait : State<UiRandomSupport>
    {
        public StateRandomSupportWait(UiRandomSupport owner) : base(owner)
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
    /// 動画視聴中
    /// </summary>
    public class StateRandomSupportWatching : State<UiRandomSupport>
    {
        public StateRandomSupportWatching(UiRandomSupport owner) : base(owner)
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
