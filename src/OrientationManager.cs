/*
 * Keeps the screen in landscape, choosing the side from the accelerometer at start and flipping
 * sides only once the x tilt passes 0.2 toward the other side for m_FrameToUpdate frames in a row.
 */
using UnityEngine;

public class OrientationManager : MonoBehaviour
{
	int m_Frame;
	int m_FrameToUpdate = 15;

	void Start()
	{
		if (Input.acceleration.x > 0.0f)
			Screen.orientation = ScreenOrientation.LandscapeRight;
		else 
			Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	void Update()
	{
		if (Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			if (Input.acceleration.x > 0.2f)
			{
				// Any frame under the threshold resets the count, so with 15 the flip needs 15
				// uninterrupted frames.
				if (++m_Frame >= m_FrameToUpdate)
				{
					Screen.orientation = ScreenOrientation.LandscapeRight;
					m_Frame = 0;
				}
			}
			else
				m_Frame = 0;
		}
		else
		{
			if (Input.acceleration.x < -0.2f)
			{
				if (++m_Frame >= m_FrameToUpdate)
				{
					Screen.orientation = ScreenOrientation.LandscapeLeft;
					m_Frame = 0;
				}
			}
			else
			{
				m_Frame = 0;
			}
		}
	}
}
