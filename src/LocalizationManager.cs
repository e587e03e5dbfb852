using UnityEngine;

// The texts of the game in the current language, read from the language sheets by a GoogleDocLocalizer.
public class LocalizationManager : MonoBehaviour
{
	public LanguageCode m_Language = LanguageCode.EN;

	static LocalizationManager m_Instance;
	StringLocalizer m_Localizer;

	public static LocalizationManager Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
		m_Localizer = new GoogleDocLocalizer();
		m_Localizer.SwitchLanguage(m_Language);
	}

	public string GetString(string i_Key)
	{
		return m_Localizer.Get(i_Key);
	}
}
