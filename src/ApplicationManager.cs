using UnityEngine;
using System.Collections.Generic;

// Changes the screen (through the transition set, if any), keeps the path of screens for "back" and loads levels.
public class ApplicationManager : MonoBehaviour
{
	#region members
	static ApplicationManager m_Instance;

	AbstractScreen m_CurrentScreen;
	ApplicationConfig.SCREEN m_CurrentScreenId;
	List<ApplicationConfig.SCREEN> m_ScreenPath = new List<ApplicationConfig.SCREEN>();
	bool m_ResetPath;
	ApplicationConfig.SCREEN m_ResetScreen;
	#endregion

	public static ApplicationManager Instance
	{
		get { return m_Instance; }
	}

	// The next screen loaded goes back to this screen, whatever the path was.
	public ApplicationConfig.SCREEN ScreenPathResetScreen
	{
		set
		{
			m_ResetPath = true;
			m_ResetScreen = value;
		}
	}

	public AbstractScreen CurrentScreen
	{
		get { return FindCurrentScreen(); }
	}

	void Awake()
	{
		m_Instance = this;
	}

	public void LoadScreen(ApplicationConfig.SCREEN i_Screen)
	{
		if (m_ResetPath)
		{
			m_ScreenPath.Clear();
			m_ScreenPath.Add(m_ResetScreen);
			m_ResetPath = false;
		}
		else if (m_CurrentScreen != null)
		{
			// A result screen's results go with it: back goes where its own back goes, unless that is the screen loaded.
			ApplicationConfig.SCREEN previous = m_CurrentScreen is BaseResultScreen ? ApplicationConfig.SCREEN.DivisionScreen : m_CurrentScreenId;
			if (previous != i_Screen)
			{
				m_ScreenPath.Add(previous);
			}
		}
		ChangeScreen(i_Screen);
	}

	public void LoadPreviousScreen()
	{
		if (m_ScreenPath.Count == 0)
		{
			m_ScreenPath.Add(ApplicationConfig.SCREEN.MainMenuScreen);	// after a level or a path reset
		}
		ApplicationConfig.SCREEN previous = m_ScreenPath[m_ScreenPath.Count - 1];
		m_ScreenPath.RemoveAt(m_ScreenPath.Count - 1);
		ChangeScreen(previous);
	}

	public void LoadLevel(ApplicationConfig.SCENE_TO_LOAD i_Scene, bool i_ResetScreenPath)
	{
		if (i_ResetScreenPath)
		{
			m_ScreenPath.Clear();
		}
		m_CurrentScreen = null;
		Debug.Log("Level: " + i_Scene);
		Application.LoadLevel(i_Scene.ToString());
	}

	void ChangeScreen(ApplicationConfig.SCREEN i_Screen)
	{
		if (TransitionManager.Instance == null || !TransitionManager.Instance.RunTransition(delegate { SwapScreen(i_Screen); }))
		{
			SwapScreen(i_Screen);
		}
	}

	void SwapScreen(ApplicationConfig.SCREEN i_Screen)
	{
		AbstractScreen current = FindCurrentScreen();
		if (current != null)
		{
			if (current is BaseScreen)
			{
				((BaseScreen)current).HideScreen();
			}
			Destroy(current.gameObject);
		}

		GameObject prefab = Resources.Load(ApplicationConfig.SCREEN_PATH + i_Screen) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("ApplicationManager: no screen " + i_Screen);
			m_CurrentScreen = null;
			return;
		}
		Debug.Log("Screen: " + i_Screen);
		m_CurrentScreen = ((GameObject)Instantiate(prefab)).GetComponent<AbstractScreen>();
		m_CurrentScreenId = i_Screen;
		Messenger.Broadcast(BottomBar.UPDATE_BOTTOMBAR);
	}

	// The screen this manager loaded, or else the one the scene holds (the splash screen, a level's HUD).
	AbstractScreen FindCurrentScreen()
	{
		if (m_CurrentScreen != null)
		{
			return m_CurrentScreen;
		}
		foreach (AbstractScreen screen in FindObjectsOfType(typeof(AbstractScreen)))
		{
			if (!(screen is AbstractPopup) && !(screen is AbstractTransition))
			{
				return screen;
			}
		}
		return null;
	}
}
