/*
 * Shows queued rank-up notifications one at a time. QueueData adds entries. Update dequeues the
 * next one only when none is current, and ShowRankup fills the text and plays the IN clip. The
 * animation's AnimEnd event then starts an m_NotifTime countdown and adds the popup camera. When
 * the countdown ends or Skip is pressed, HideRankup plays OUT, and the next AnimEnd clears the
 * entry, hides the panel and removes the camera so the next entry can show. The share button runs
 * a chain (login, then publish rights, then post) that re-enters itself after each step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankUpPopup : MonoBehaviour
{
	public class RankUpNotifData
	{
		/// <summary>
		/// True only between the end of the IN clip and HideRankup. Update counts down only while
		/// it is set.
		/// </summary>
		public bool m_IsShow = false;
		public string m_Name = string.Empty;
		public Character.CharacterVisual m_Visual = Character.CharacterVisual.Invalid;
		public Character.CharacterRank m_From = Character.CharacterRank.unranked;
		public Character.CharacterRank m_To = Character.CharacterRank.unranked;

		public RankUpNotifData(string i_Name, Character.CharacterVisual i_Visual = Character.CharacterVisual.Invalid, Character.CharacterRank i_From = Character.CharacterRank.unranked, Character.CharacterRank i_To = Character.CharacterRank.unranked)
		{
			m_IsShow = false;
			m_Name = i_Name;
			m_Visual = i_Visual;
			m_From = i_From;
			m_To = i_To;
		}
	}
	
	public PackedSprite m_Player = null;
	public SpriteText m_Text = null;
	public GameObject m_Panel = null;
	public Camera m_Camera = null;
	public Animation m_Animation = null;

	private float 						m_NotifTimer = 0.0f;
	/// <summary>
	/// Seconds a popup stays fully shown before it hides itself.
	/// </summary>
	private float 						m_NotifTime = 5.0f;
	private Queue<RankUpNotifData>		m_Data = new Queue<RankUpNotifData>();
	private RankUpNotifData				m_CurrentData = null;

	/// <summary>
	/// Blocks repeated share taps while a chain is running. Every failure callback and FacebookDone
	/// clear it.
	/// </summary>
	private bool						m_WaitingFacebook = false;
	
	protected void Awake()
	{
		m_Camera.depth = 6;
		m_Panel.SetActive(false);
		m_WaitingFacebook = false;
	}

	protected void Update()
	{
		// The queue is read only after m_CurrentData is cleared in AnimEnd following OUT, so
		// popups never overlap.
		if(m_CurrentData != null)
		{
			if(m_CurrentData.m_IsShow == true)
			{
				m_NotifTimer -= Time.deltaTime;

				if(m_NotifTimer <= 0.0f)
				{
					HideRankup();
				}
			}
		}
		else
		{
			if(m_Data.Count > 0)
			{
				ShowRankup();
			}
		}
	}

	public void QueueData(RankUpNotifData i_Data)
	{
		m_Data.Enqueue(i_Data);
	}

	//call by animation
	public void AnimEnd()
	{
		if(m_CurrentData != null)
		{
			// AnimEnd runs at the end of both clips. Checking whether the IN clip is playing tells
			// which one just ended.
			if(m_Animation.IsPlaying("RankUpPopup_IN"))
			{
				m_NotifTimer = m_NotifTime;
				m_CurrentData.m_IsShow = true;
				// The camera is registered only once IN has finished and is removed again after
				// OUT.
				UIManager.instance.AddCamera(m_Camera, 1 << LayerMask.NameToLayer("Notification"), float.PositiveInfinity);
			}
			else
			{
				m_CurrentData = null;
				m_Panel.SetActive(false);
				UIManager.instance.RemoveCamera(ref m_Camera);
			}
			BottomBar lBottomBar = (BottomBar)GameObject.FindObjectOfType(typeof(BottomBar));
			if(lBottomBar != null)
			{
				// The bottom-bar colliders are disabled after IN and re-enabled after OUT, so they
				// work only while no popup is current.
				lBottomBar.m_Button.collider.enabled = m_CurrentData == null? true : false;
				lBottomBar.m_Trophy.collider.enabled = m_CurrentData == null? true : false;
				lBottomBar.m_Help.collider.enabled = m_CurrentData == null? true : false;
				lBottomBar.m_BuyCoins.collider.enabled = m_CurrentData == null? true : false;
			}
		}
		
	}

	//call by button
	protected void OnClick_Skip()
	{
		HideRankup();
	}
	//call by button
	protected void OnClick_Facebook()
	{
		if (m_WaitingFacebook == true)
		{
			return;
		}

		m_WaitingFacebook = true;
		OnClick_Facebook_Internal();
	}

	protected void OnClick_Facebook_Internal()
	{
		if(FacebookManager.IsLoggedIn() == false)
		{
			// Login and SetPublishRights receive this method as their success callback, so the
			// chain restarts from the top after each step and posts only once logged in with
			// publish rights.
			FacebookManager.Login(OnClick_Facebook_Internal, FacebookLoginFailed);
		}
		else if(FacebookManager.HasPublishRights() == false)
		{
			FacebookManager.SetPublishRights(OnClick_Facebook_Internal, FacebookSetRightsFailed);
		}
		else
		{
			FacebookManager.WriteToOwnWall(m_Text.Text, FacebookManager.m_GameIconLink, "http://www.publisher.example", "One Button Sports", FacebookDone, FacebookPostFailed);
			// The popup hides right after the post request. FacebookDone or FacebookPostFailed
			// later show the outcome and clear the guard.
			HideRankup();
		}
	}

	protected void FacebookLoginFailed(string ao_Error)
	{
		// Empty error text shows no popup, but the guard is still cleared so the button works
		// again.
		if(string.IsNullOrEmpty(ao_Error) == false)
		{
			PopupManager.SetInfoOneButton lButton = new PopupManager.SetInfoOneButton(LocalizationManager.Instance.GetString("id_FaceLogin_Fail"), ao_Error, null, string.Empty);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, lButton);
		}
		m_WaitingFacebook = false;
	}

	protected void FacebookSetRightsFailed(string ao_Error)
	{
		if(string.IsNullOrEmpty(ao_Error) == false)
		{
			PopupManager.SetInfoOneButton lButton = new PopupManager.SetInfoOneButton(LocalizationManager.Instance.GetString("id_FacePublish_Fail"), ao_Error, null, string.Empty);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, lButton);
		}
		m_WaitingFacebook = false;
	}
	//FacebookManager callback
	public void FacebookDone()
	{
		PopupManager.SetInfoOneButton lButton = new PopupManager.SetInfoOneButton(LocalizationManager.Instance.GetString("id_FacePost_Title"), LocalizationManager.Instance.GetString("id_FacePost_success"), null, string.Empty);
		PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, lButton);
		QuantityBasedStruct lFacebookStruct = new QuantityBasedStruct(AchievementConfig.ITEM.FACEBOOK, 1, 0);
		AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.GENERAL, lFacebookStruct);
		m_WaitingFacebook = false;
	}

	public void FacebookPostFailed(string i_Error)
	{
		if(string.IsNullOrEmpty(i_Error) == false)
		{
			PopupManager.SetInfoOneButton lButton = new PopupManager.SetInfoOneButton(LocalizationManager.Instance.GetString("id_FacePost_Title_Fail"), LocalizationManager.Instance.GetString("id_FacePost_Fail"), null, string.Empty);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, lButton);
		}
		m_WaitingFacebook = false;
	}

	private void ShowRankup()
	{
		m_CurrentData = m_Data.Dequeue();
		m_Panel.SetActive(true);
		m_Player.PlayAnim((int)m_CurrentData.m_Visual);
		// Placeholders in id_RN_Title: {0} is the name, {1} the old rank text and {2} the new rank
		// text.
		m_Text.Text = LocalizationManager.Instance.GetString("id_RN_Title");
		m_Text.Text = m_Text.Text.Replace("{0}", m_CurrentData.m_Name);
		m_Text.Text = m_Text.Text.Replace("{1}", Character.GetRankClassText(m_CurrentData.m_From));
		m_Text.Text = m_Text.Text.Replace("{2}", Character.GetRankClassText(m_CurrentData.m_To));

		if(m_Animation != null)
		{
			m_Animation.Play("RankUpPopup_IN");
		}
	}

	private void HideRankup()
	{
		// Clearing m_IsShow stops the Update countdown, so the timeout calls this only once.
		// m_CurrentData stays set until AnimEnd after OUT.
		m_CurrentData.m_IsShow = false;
		if(m_Animation != null)
		{
			m_Animation.Play("RankUpPopup_OUT");
		}
	}
}
