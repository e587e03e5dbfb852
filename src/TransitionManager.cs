using UnityEngine;

// Holds the transition that the next screen change runs.
public class TransitionManager : MonoBehaviour
{
	static TransitionManager m_Instance;

	bool m_HasTransition;
	ApplicationConfig.TRANSITION m_Transition;
	float m_Time;

	public static TransitionManager Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}

	public void SetNewTransition(ApplicationConfig.TRANSITION i_Transition, float i_Time)
	{
		m_HasTransition = true;
		m_Transition = i_Transition;
		m_Time = i_Time;
	}

	// Covers the screen with the transition set, runs i_OnCovered, then uncovers it; false when none is set.
	public bool RunTransition(Callback i_OnCovered)
	{
		if (!m_HasTransition)
		{
			return false;
		}
		m_HasTransition = false;

		GameObject prefab = Resources.Load(ApplicationConfig.TRANSITION_PATH + m_Transition) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("TransitionManager: no transition " + m_Transition);
			return false;
		}
		Debug.Log("Transition: " + m_Transition);
		AbstractTransition transition = ((GameObject)Instantiate(prefab)).GetComponent<AbstractTransition>();
		float time = m_Time;
		transition.TransitionIN(time, delegate
		{
			i_OnCovered();
			transition.TransitionOUT(time, null);
		});
		return true;
	}
}
