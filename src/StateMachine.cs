//ステートマシンクラス
public class StateMachine<T>
{
    private State<T> m_NowState;

    public StateMachine()
    {
        m_NowState = null;
    }

    public State<T> CurrentState
    {
        get
        {
            return m_NowState;
        }
    }

    public void ChangeState(State<T> _nextState)
    {
        if (m_NowState != null)
        {
            m_NowState.Exit();
        }
        m_NowState = _nextState;
        // Enter runs even when the new state is the current one, and a null argument throws here
        // after the old state has already exited.
        m_NowState.Enter();
    }

    public void Update()
    {
        // Nothing executes until the first ChangeState.
        if (m_NowState != null)
        {
            m_NowState.Execute();
        }
    }
}
