using UnityEngine;

// A screen with its states: pre-process, intro, idle (unlocked), out, unloaded.
public class BaseScreen : AbstractScreen
{
	public enum ScreenState
	{
		PreProcess,
		Intro,
		Idle,
		Out,
		Unloaded
	}

	protected ScreenStateMachine m_ScreenStateMachine = new ScreenStateMachine();

	public ScreenState State
	{
		get { return (ScreenState)m_ScreenStateMachine.State; }
	}

	protected override void Start()
	{
		base.Start();
		ShowScreen();
	}

	protected override void Update()
	{
		base.Update();
		switch (State)
		{
			case ScreenState.PreProcess:
				PreProcess();
				break;
			case ScreenState.Intro:
				if (!TransitionRunning())
				{
					m_ScreenStateMachine.SetState((int)ScreenState.Idle);
				}
				break;
			case ScreenState.Out:
				if (!TransitionRunning())
				{
					m_ScreenStateMachine.SetState((int)ScreenState.Unloaded);
				}
				break;
		}
	}

	public virtual void ShowScreen()
	{
		m_ScreenStateMachine.Init(StateEnter, StateExit);
		m_ScreenStateMachine.SetState((int)ScreenState.PreProcess);
	}

	public virtual void HideScreen()
	{
		if (m_ScreenStateMachine.State >= 0 && State < ScreenState.Out)
		{
			m_ScreenStateMachine.SetState((int)ScreenState.Out);
		}
	}

	public virtual void OnScreenUnloaded()
	{
	}

	protected override void PreProcess()
	{
		m_ScreenStateMachine.SetState((int)ScreenState.Intro);
	}

	protected virtual bool TransitionRunning()
	{
		return false;
	}

	void StateEnter(int i_State)
	{
		switch ((ScreenState)i_State)
		{
			case ScreenState.Intro: StateIntroEnter(); break;
			case ScreenState.Idle: UnlockScreen(); break;
			case ScreenState.Out: StateOutEnter(); break;
			case ScreenState.Unloaded: OnScreenUnloaded(); break;
		}
	}

	void StateExit(int i_State)
	{
		if ((ScreenState)i_State == ScreenState.Out)
		{
			StateOutExit();
		}
	}
}
