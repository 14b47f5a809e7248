/*
 * Shows the dock tutorial overlay and records that the player has seen it. OpenPanel enters Dock,
 * whose state class shows m_TutoDockObj in Enter and hides it in Exit. PushOk sets and saves the
 * tutorial flag the first time, then ClosePanel returns to None, activates m_FirstRecommendObj and
 * hands control back to DockFlow.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UiTutoDock : StateObjectBase<UiTutoDock, UiTutoDock.State>
{
    [SerializeField]
    private GameObject m_TutoDockObj;
    [SerializeField]
    private GameObject m_FirstRecommendObj;

    public enum State
    {
        None,
        Dock,
    }

    // シングルトンとしての実装
    public static UiTutoDock I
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
        stateList.Add(new StateTutoDockNone(this));
        stateList.Add(new StateTutoDock(this));

        stateMachine = new StateMachine<UiTutoDock>();
        ChangeState(State.None);
    }

    /// <summary>
    /// Has no state guard, so a call while already in Dock goes straight to ChangeState.
    /// </summary>
    public void OpenPanel()
    {
        ChangeState(State.Dock);
    }

    public void ClosePanel()
    {
        ChangeState(State.None);
        m_FirstRecommendObj.SetActive(true);
        DockFlow.I.ChangeState(DockFlow.State.Wait);
    }

    public void PushOk()
    {
        // Presses outside the tutorial are ignored entirely, including the sound.
        if (IsCurrentState(State.None))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f);

        // The flag is saved only when it changes, so repeated presses do not write the tutorial
        // data again.
        if (!LocalDataMgr.I.m_TutorialData.m_TutoDock)
        {
            LocalDataMgr.I.m_TutorialData.m_TutoDock = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
        }

        if (IsCurrentState(State.Dock))
        {
            ClosePanel();
        }
    }

    #region 各ステートクラス

    /// <summary>
    /// ノーマル
    /// </summary>
    public class StateTutoDockNone : State<UiTutoDock>
    {
        public StateTutoDockNone(UiTutoDock owner) : base(owner)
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


    public class StateTutoDock : State<UiTutoDock>
    {
        public StateTutoDock(UiTutoDock owner) : base(owner)
        {
        }

        public override void Enter()
        {
            Owner.m_TutoDockObj.SetActive(true);
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
            Owner.m_TutoDockObj.SetActive(false);
        }
    }


    #endregion
}
