using UnityEngine;

// The generic popup with a title, a message and one button.
public class OneButtonPopup : BasePopup
{
	public SpriteText m_Title;
	public SpriteText m_Message;
	public SpriteText m_ButtonText;

	Callback m_OnButton;

	public override void SetInfo(PopupManager.SetInfo i_Info)
	{
		PopupManager.SetInfoOneButton info = (PopupManager.SetInfoOneButton)i_Info;
		m_Title.Text = info.m_Title;
		m_Message.Text = info.m_Message;
		m_ButtonText.Text = string.IsNullOrEmpty(info.m_ButtonText) ? LocalizationManager.Instance.GetString("id_Popup_Ok") : info.m_ButtonText;
		m_OnButton = info.m_OnButton;
		m_AndroidCallback += OnButton;
	}

	public void OnButton()
	{
		HidePopup();
		PlayButtonSfx();
		if (m_OnButton != null)
		{
			m_OnButton();
		}
	}
}
