using UnityEngine;

/// <summary>
/// Pause panel. Closing it returns MainFlow to Gaming when MainFlow was paused.
/// </summary>
public class UiPause : StateObjectBase<UiPause, UiPause.State>
{
    public static UiPause I { get; private set; }

    [SerializeField]
    private GameObject m_PanelObj;

    public enum State
    {
        None,
        Wait,
    }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;

        stateList.Add(new StatePauseNone(this));
        stateList.Add(new StatePauseWait(this));
        stateMachine = new StateMachine<UiPause>();
        ChangeState(State.None);
    }

    public void OpenPause()
    {
        SoundMgr.I.PlaySe(SeType.OpenPanel);
        m_PanelObj.SetActive(true);
        ChangeState(State.Wait);
    }

    public void ClosePanel()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }
        SoundMgr.I.PlaySe(SeType.Button_Cancel);
        m_PanelObj.SetActive(false);
        ChangeState(State.None);

        if (MainFlow.I.IsCurrentState(MainFlow.State.Pause))
        {
            MainFlow.I.ChangeState(MainFlow.State.Gaming);
        }
    }

    public class StatePauseNone : State<UiPause>
    {
        public StatePauseNone(UiPause owner) : base(owner)
        {
        }
    }

    public class StatePauseWait : State<UiPause>
    {
        public StatePauseWait(UiPause owner) : base(owner)
        {
        }
    }
}
