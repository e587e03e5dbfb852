// The states of a screen, as numbers; the screen is told when one is left and when one is entered.
public class ScreenStateMachine
{
	int m_State = -1;
	Callback<int> m_OnEnter;
	Callback<int> m_OnExit;

	public int State
	{
		get { return m_State; }
	}

	public void Init(Callback<int> i_OnEnter, Callback<int> i_OnExit)
	{
		m_OnEnter = i_OnEnter;
		m_OnExit = i_OnExit;
	}

	public void SetState(int i_State)
	{
		if (m_State >= 0 && m_OnExit != null)
		{
			m_OnExit(m_State);
		}
		m_State = i_State;
		if (m_OnEnter != null)
		{
			m_OnEnter(i_State);
		}
	}
}
