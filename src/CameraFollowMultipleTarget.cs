using UnityEngine;

// The race camera: behind the human racers, looking at their middle; once one has ended the race, in front of him.
public class CameraFollowMultipleTarget : MonoBehaviour
{
	public float m_Distance = 14f;
	public float m_Height = 6f;
	public float m_Smoothing = 4f;

	static CameraFollowMultipleTarget m_Instance;
	TurboTimeBaseCar m_EndedCar;

	public static CameraFollowMultipleTarget Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}

	void LateUpdate()
	{
		Vector3 lCenter = Vector3.zero, lForward = Vector3.zero;
		if (m_EndedCar != null)
		{
			lCenter = m_EndedCar.transform.position;
			lForward = -m_EndedCar.transform.forward;
		}
		else
		{
			int lCount = TurboTimeLevelManager.Instance.NbPlayer;
			for (int i = 0; i < lCount; i++)
			{
				Transform lCar = TurboTimeRefManager.Instance.m_CarArray[i].transform;
				lCenter += lCar.position / lCount;
				lForward += lCar.forward;
			}
		}
		Vector3 lPlace = lCenter - lForward.normalized * m_Distance + Vector3.up * m_Height;
		transform.position = Vector3.Lerp(transform.position, lPlace, m_Smoothing * Time.deltaTime);
		transform.LookAt(lCenter);
	}

	public void RaceEnded(TurboTimeBaseCar i_Car)
	{
		m_EndedCar = i_Car;
	}
}
