using UnityEngine;

// The in-game tutorial: a page of explanation, closed with its button; the callback runs when it is closed.
public class TutorialInGame : BasePopup
{
	public SpriteText m_Text;

	Callback m_OnClose;

	protected override void Start()
	{
		base.Start();
		m_AndroidCallback += OnClick_Ok;
	}

	public void Init(int i_Page)
	{
		m_Text.Text = LocalizationManager.Instance.GetString("id_TutorialInGame_" + i_Page);
	}

	public void SetCallback(Callback i_Callback)
	{
		m_OnClose = i_Callback;
	}

	public void OnClick_Ok()
	{
		PlayButtonSfx();
		HidePopup();
		if (m_OnClose != null)
		{
			m_OnClose();
		}
	}
}
