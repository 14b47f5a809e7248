using UnityEngine;

/// <summary>
/// The play scene's first-run tutorial; closing it saves it as seen and starts Gaming.
/// </summary>
public class UiMainTutorial : StateObjectBase<UiMainTutorial, UiMainTutorial.State>
{
    public static UiMainTutorial I { get; private set; }

    [SerializeField]
    private GameObject m_MainTutoObj;

    public enum State
    {
        None,
        Main,
    }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;

        stateList.Add(new StateMainTutoNone(this));
        stateList.Add(new StateMainTuto(this));
        stateMachine = new StateMachine<UiMainTutorial>();
        ChangeState(State.None);
    }

    public void OpenPanel(State _state)
    {
        ChangeState(_state);
    }

    public void ClosePanel()
    {
        if (!IsCurrentState(State.Main))
        {
            return;
        }
        SoundMgr.I.PlaySe(SeType.Button_Act);
        ChangeState(State.None);

        LocalDataMgr.I.m_TutorialData.m_TutoMain = true;
        LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);

        if (MainFlow.I.IsCurrentState(MainFlow.State.Tutorial))
        {
            MainFlow.I.ChangeState(MainFlow.State.Gaming);
        }
    }

    public class StateMainTutoNone : State<UiMainTutorial>
    {
        public StateMainTutoNone(UiMainTutorial owner) : base(owner)
        {
        }
    }

    public class StateMainTuto : State<UiMainTutorial>
    {
        public StateMainTuto(UiMainTutorial owner) : base(owner)
        {
        }

        public override void Enter()
        {
            Owner.m_MainTutoObj.SetActive(true);
        }

        public override void Exit()
        {
            Owner.m_MainTutoObj.SetActive(false);
        }
    }
}
