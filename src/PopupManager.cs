using UnityEngine;
using System.Collections.Generic;

// Opens the popups over the current screen and keeps them, the last opened on top.
public class PopupManager : MonoBehaviour
{
	#region SetInfo
	// What a generic popup shows.
	public class SetInfo
	{
	}

	public class SetInfoOneButton : SetInfo
	{
		public string m_Title;
		public string m_Message;
		public Callback m_OnButton;
		public string m_ButtonText;

		public SetInfoOneButton(string i_Title, string i_Message, Callback i_OnButton, string i_ButtonText)
		{
			m_Title = i_Title;
			m_Message = i_Message;
			m_OnButton = i_OnButton;
			m_ButtonText = i_ButtonText;
		}
	}

	public class SetInfoTwoButton : SetInfo
	{
		public string m_Title;
		public string m_Message;
		public Callback m_OnButton1;
		public string m_Button1Text;
		public Callback m_OnButton2;
		public string m_Button2Text;

		public SetInfoTwoButton(string i_Title, string i_Message, Callback i_OnButton1, string i_Button1Text, Callback i_OnButton2, string i_Button2Text)
		{
			m_Title = i_Title;
			m_Message = i_Message;
			m_OnButton1 = i_OnButton1;
			m_Button1Text = i_Button1Text;
			m_OnButton2 = i_OnButton2;
			m_Button2Text = i_Button2Text;
		}
	}

	public class SetInfoAthleteSelectionPopup : SetInfo
	{
		public bool m_MultiPlayer;
		public Callback m_OnOk;
		public Callback m_OnCancel;

		public SetInfoAthleteSelectionPopup(bool i_MultiPlayer, Callback i_OnOk, Callback i_OnCancel)
		{
			m_MultiPlayer = i_MultiPlayer;
			m_OnOk = i_OnOk;
			m_OnCancel = i_OnCancel;
		}
	}
	#endregion

	#region members
	public List<BasePopup> m_ListPopup = new List<BasePopup>();
	static PopupManager m_Instance;
	#endregion

	public static PopupManager Instance
	{
		get { return m_Instance; }
	}

	public BasePopup TopPopup
	{
		get { return m_ListPopup.Count > 0 ? m_ListPopup[m_ListPopup.Count - 1] : null; }
	}

	void Awake()
	{
		m_Instance = this;
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	public void ShowPopup(ApplicationConfig.POPUP i_Popup)
	{
		ShowPopup(i_Popup, null);
	}

	public void ShowPopup(ApplicationConfig.POPUP i_Popup, Callback<BasePopup> i_OnShown)
	{
		GameObject prefab = Resources.Load(ApplicationConfig.POPUP_PATH + i_Popup) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("PopupManager: no popup " + i_Popup);
			return;
		}
		Debug.Log("Popup: " + i_Popup);
		BasePopup popup = ((GameObject)Instantiate(prefab)).GetComponent<BasePopup>();
		popup.m_PopupType = i_Popup;
		m_ListPopup.Add(popup);
		if (i_OnShown != null)
		{
			i_OnShown(popup);
		}
	}

	public void ShowGenericPopup(ApplicationConfig.POPUP i_Popup, SetInfo i_Info)
	{
		ShowPopup(i_Popup, i_Shown => i_Shown.SetInfo(i_Info));
	}

	public BasePopup FindPopup(ApplicationConfig.POPUP i_Popup)
	{
		return m_ListPopup.Find(i_Shown => i_Shown.m_PopupType == i_Popup);
	}

	public void ClosePopup(BasePopup i_Popup)
	{
		if (m_ListPopup.Remove(i_Popup))
		{
			i_Popup.HideScreen();
			Destroy(i_Popup.gameObject);
		}
	}
}
