//ステート基底
public class State<T>
{
    /// <summary>
    /// The object this state acts on, set once at construction for subclasses to use.
    /// </summary>
    protected T Owner;

    public State(T _owner)
    {
        Owner = _owner;
    }

    public virtual void Enter()
    {
    }

    public virtual void Execute()
    {
    }

    public virtual void Exit()
    {
    }
}
