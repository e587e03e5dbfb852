using UnityEngine;

// What the race scene holds: the cars (the human players' first), the track and the HUD.
public class TurboTimeRefManager : MonoBehaviour
{
	public TurboTimeBaseCar[] m_CarArray;
	public TurboTimeSpline m_Spline;
	public HUDOneButtonRacing m_Hud;

	static TurboTimeRefManager m_Instance;

	public static TurboTimeRefManager Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}
}
