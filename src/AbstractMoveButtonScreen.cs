using UnityEngine;

// A screen whose buttons move in at the intro and out at the end; each moved button registers when it is done.
public class AbstractMoveButtonScreen : BaseScreen
{
	protected Transform mContent;
	protected int m_buttonCount;
	protected int m_buttonMoved;
	protected bool m_transitionButton;

	protected override void StateIntroEnter()
	{
		base.StateIntroEnter();
		m_buttonMoved = 0;
		m_transitionButton = m_buttonCount > 0;
	}

	protected override void StateOutEnter()
	{
		base.StateOutEnter();
		m_buttonMoved = 0;
		m_transitionButton = m_buttonCount > 0;
	}

	public virtual void RegisterTransitionDone()
	{
		m_buttonMoved++;
		if (m_buttonMoved >= m_buttonCount)
		{
			m_transitionButton = false;
		}
	}

	protected override bool TransitionRunning()
	{
		return m_transitionButton;
	}
}
