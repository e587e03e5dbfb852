using UnityEngine;

// A player's power (momentum) bar: the power fills the bar up to the level it is locked at, in tiers.
public class PowerBarController : MonoBehaviour
{
	public enum PowerLvlType
	{
		Pwr0,
		Pwr1,
		Pwr2,
		Pwr3
	}

	public PackedSprite m_Bar;				// shows the tier reached

	float m_Power;
	float m_LockLevel = 1f;
	PowerLvlType m_Tier = PowerLvlType.Pwr0;
	bool m_IsNewTier;

	// The power, from 0 to 1, held under the locked level.
	public float Power
	{
		get { return m_Power; }
		set
		{
			m_Power = Mathf.Clamp(value, 0f, m_LockLevel);
			PowerLvlType tier = GetTier(m_Power);
			if (tier > m_Tier)
			{
				m_IsNewTier = true;
			}
			m_Tier = tier;
			if (m_Bar != null)
			{
				m_Bar.PlayAnim((int)m_Tier);
			}
		}
	}

	public bool IsNewTier
	{
		get { return m_IsNewTier; }
		set { m_IsNewTier = value; }
	}

	// The three thirds of the bar are the tiers 1 to 3; an empty bar is tier 0.
	public static PowerLvlType GetTier(float i_Power)
	{
		if (i_Power >= 1f - 0.0001f) return PowerLvlType.Pwr3;
		if (i_Power >= 0.66f) return PowerLvlType.Pwr2;
		if (i_Power >= 0.33f) return PowerLvlType.Pwr1;
		return PowerLvlType.Pwr0;
	}

	public void LockBarAt(float i_Level)
	{
		m_LockLevel = Mathf.Clamp01(i_Level);
		Power = m_Power;
	}

	public void Reset()
	{
		m_Power = 0f;
		m_Tier = PowerLvlType.Pwr0;
		m_IsNewTier = false;
		if (m_Bar != null)
		{
			m_Bar.PlayAnim(0);
		}
	}
}
