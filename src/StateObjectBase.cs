//キャラクター基底クラス
public abstract class StateObjectBase<T, TEnum> : SelnobexMonoBehaviour
    where T : class
    where TEnum : System.IConvertible {
    //現在の状態
    protected StateMachine<T> stateMachine;
    protected float m_StateTimer;
    /// <summary>
    /// Indexed by the enum's integer value, so states must be added in the order of TEnum's values;
    /// for example, value 2 selects the third entry.
    /// </summary>
    protected System.Collections.Generic.List<State<T>> stateList = new System.Collections.Generic.List<State<T>>();

    public virtual void ChangeState(TEnum state) {
        // Until a subclass creates the machine, state changes are ignored and the timer does not
        // advance.
        if (stateMachine == null) {
            return;
        }
        // Reset so StateTimer measures time spent in the new state only.
        m_StateTimer = 0f;
        stateMachine.ChangeState(stateList[state.ToInt32(null)]);
    }

    public virtual bool IsCurrentState(TEnum state) {
        if (stateMachine == null) {
            return false;
        }
        return stateMachine.CurrentState == stateList[state.ToInt32(null)];
    }

    protected virtual void Update() {
        if (stateMachine != null) {
            m_StateTimer += SelnobexTime.GetRealAddTime();
            stateMachine.Update();
        }
    }

    public float StateTimer {
        get {
            return m_StateTimer;
        }
    }
}
