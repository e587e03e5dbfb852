using UnityEngine;

// The racers' one button: each player's button is down from EnableTimer to DisableTimer (the HUD's corner buttons).
public class InputManager : MonoBehaviour
{
	public class Controls
	{
		public bool IsPressed { get; internal set; }
	}

	static InputManager m_Instance;
	Controls[] m_Controls = { new Controls(), new Controls() };

	public static InputManager Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}

	// A human car's id is its player's index.
	public Controls GetControls(int i_CarId)
	{
		return m_Controls[i_CarId];
	}

	public void EnableTimer(int i_Player)
	{
		SetPressed(i_Player, true);
	}

	public void DisableTimer(int i_Player)
	{
		SetPressed(i_Player, false);
	}

	// No player (GameplayManager.Player.Invalid) has no button.
	void SetPressed(int i_Player, bool i_Pressed)
	{
		if (i_Player >= 0 && i_Player < m_Controls.Length)
		{
			m_Controls[i_Player].IsPressed = i_Pressed;
		}
	}
}
