using UnityEngine;

// The player's sound options.
public class OptionsManager : MonoBehaviour
{
	public bool mMusicMuted;
	public bool mSoundFXMuted;

	static OptionsManager m_Instance;

	public static OptionsManager Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}
}
