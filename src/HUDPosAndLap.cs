using UnityEngine;

// A human racer's position and lap on the HUD, with the time of the lap just done.
public class HUDPosAndLap : MonoBehaviour
{
	public SpriteText m_Position;
	public SpriteText m_Lap;
	public SpriteText m_LapTime;

	// A lap under 1 leaves the lap as it is; a lap time of 0 (the first lap) shows none.
	public void Show(int i_Position, int i_Lap, float i_LapTime)
	{
		m_Position.Text = LocalizationManager.Instance.GetString("id_JS_Pos") + " " + i_Position + "/" + TurboTimeRefManager.Instance.m_CarArray.Length;
		if (i_Lap < 1)
		{
			return;
		}
		m_Lap.Text = LocalizationManager.Instance.GetString("id_JS_Lap") + " " + i_Lap + "/" + TurboTimeLevelManager.Instance.TotalLap;
		m_LapTime.Text = i_LapTime > 0f ? MathUtils.FloatTimeToString(i_LapTime) : string.Empty;
	}
}
