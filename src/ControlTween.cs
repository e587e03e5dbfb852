using UnityEngine;
using System.Collections;

// Runs iTween's tweens with a Callback at the end: iTween only calls methods by name, so the callback is kept here
// and iTween calls back this component.
public class ControlTween : MonoBehaviour
{
	Callback m_OnComplete;

	public void FadeTo(GameObject i_Target, Hashtable i_Params)
	{
		Hashtable tweenParams = new Hashtable(i_Params);
		m_OnComplete = i_Params["oncomplete"] as Callback;
		tweenParams["oncomplete"] = "OnTweenComplete";
		tweenParams["oncompletetarget"] = gameObject;
		iTween.FadeTo(i_Target, tweenParams);
	}

	void OnTweenComplete()
	{
		Callback onComplete = m_OnComplete;
		m_OnComplete = null;
		if (onComplete != null)
		{
			onComplete();
		}
	}
}
