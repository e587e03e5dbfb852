using UnityEngine;

namespace BriteLix
{
	// -<- Game time (Time.time) since it was made or last restarted.
	public class Timer
	{
		private float m_StartTime = Time.time;

		public float elapsedTime
		{
			get { return( Time.time - m_StartTime ); }
		}

		public void restart()
		{
			m_StartTime = Time.time;
		}
	} // -<- class Timer
}
