using Util;

/// <summary>
/// One state of a client actor's state machine: Actor registers it with AddState, calls OnStart
/// when it is entered, OnUpdate every frame and OnEnd when it is left.
/// </summary>
public class IFsm
{
    protected float m_elapsedTime;

    public CharacterState state;
    public Actor actor;

    public float ElapsedTime
    {
        get
        {
            return m_elapsedTime;
        }
    }

    public void OnStart(CharacterState prevState)
    {
        m_elapsedTime = 0.0f;
        Start(prevState);
    }

    public void OnUpdate(float deltaTime)
    {
        m_elapsedTime += deltaTime;
        Update(deltaTime);
    }

    public void OnEnd(CharacterState nextState)
    {
        End(nextState);
    }

    protected virtual void Start(CharacterState prevState)
    {
    }

    protected virtual void Update(float deltaTime)
    {
    }

    protected virtual void End(CharacterState nextState)
    {
    }
}
