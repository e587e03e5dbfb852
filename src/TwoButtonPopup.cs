using UnityEngine;

// The generic popup with a title, a message and two buttons; back answers with the first.
public class TwoButtonPopup : BasePopup
{
	public SpriteText m_Title;
	public SpriteText m_Message;
	public SpriteText m_Button1Text;
	public SpriteText m_Button2Text;

	Callback m_OnButton1;
	Callback m_OnButton2;

	public override void SetInfo(PopupManager.SetInfo i_Info)
	{
		PopupManager.SetInfoTwoButton info = (PopupManager.SetInfoTwoButton)i_Info;
		m_Title.Text = info.m_Title;
		m_Message.Text = info.m_Message;
		m_Button1Text.Text = string.IsNullOrEmpty(info.m_Button1Text) ? LocalizationManager.Instance.GetString("id_Popup_No") : info.m_Button1Text;
		m_Button2Text.Text = string.IsNullOrEmpty(info.m_Button2Text) ? LocalizationManager.Instance.GetString("id_Popup_Yes") : info.m_Button2Text;
		m_OnButton1 = info.m_OnButton1;
		m_OnButton2 = info.m_OnButton2;
		m_AndroidCallback += OnButton1;
	}

	public void OnButton1()
	{
		Answer(m_OnButton1);
	}

	public void OnButton2()
	{
		Answer(m_OnButton2);
	}

	void Answer(Callback i_Callback)
	{
		HidePopup();
		PlayButtonSfx();
		if (i_Callback != null)
		{
			i_Callback();
		}
	}
}
