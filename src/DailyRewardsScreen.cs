/*
 * Shows a five-day login reward track driven by PlayerManager.ConsecutivePlay and a live countdown
 * to the next midnight. Awake sets each day's texts, locks, check marks, highlight, shadow and
 * button state from that count. Update refreshes the countdown once per second until it reaches
 * zero. Reward, attached to the Android callback as well, opens a confirmation popup whose
 * callback RewardCallback grants the day's coins and returns to the main menu.
 */
using UnityEngine;
using Fabric.Misc;
using System.Collections.Generic;
using System;

public class DailyRewardsScreen : UIScreen
{
	public SpriteText[] m_TextDay;
	public SpriteText[] m_TextCollect;
	public SpriteText[] m_TextCoins;
	public SpriteText[] m_QtyCoins;
	public SpriteText m_TextNextReward;
	public SpriteText m_NextReward;
	public UIButton[] m_BtnReward;
	public GameObject[] m_Selected;
	public GameObject[] m_Locks;
	public GameObject[] m_CheckMarks;
	public GameObject[] m_Shadows;
	
	public float m_ShowingTime = 5;
	
	TimeSpan m_Time;
	DateTime m_Tomorrow;
	
	/// <summary>
	/// Coins for days 1 to 5. RewardCallback clamps its index to 4, so days beyond the fifth pay
	/// 250.
	/// </summary>
	int[] m_Coins = { 50, 100 , 150, 200, 250 };
	int m_Sec;
	bool m_Disable;
	
	protected override void Awake ()
	{
		base.Awake();
		
		LocalizationManager lm = LocalizationManager.Instance;
		
		m_TextDay[0].Text = lm.GetString("id_DRS_Day1");
		m_TextDay[1].Text = lm.GetString("id_DRS_Day2");
		m_TextDay[2].Text = lm.GetString("id_DRS_Day3");
		m_TextDay[3].Text = lm.GetString("id_DRS_Day4");
		m_TextDay[4].Text = lm.GetString("id_DRS_Day5");
		// With consecutivePlay 2, days 1–2 show collected and check marks, day 3 is selected with
		// the only active button, and days 4–5 stay locked. Values of 4 or more select day 5.
		sbyte consecutivePlay = PlayerManager.Instance.ConsecutivePlay;		
		m_TextCollect[0].Text = (consecutivePlay > 0) ? lm.GetString("id_DRS_Collected") : lm.GetString("id_DRS_ToCollect");
		m_TextCollect[1].Text = (consecutivePlay > 1) ? lm.GetString("id_DRS_Collected") : lm.GetString("id_DRS_ToCollect");
		m_TextCollect[2].Text = (consecutivePlay > 2) ? lm.GetString("id_DRS_Collected") : lm.GetString("id_DRS_ToCollect");
		m_TextCollect[3].Text = (consecutivePlay > 3) ? lm.GetString("id_DRS_Collected") : lm.GetString("id_DRS_ToCollect");
		m_TextCollect[4].Text = (consecutivePlay > 4) ? lm.GetString("id_DRS_Collected") : lm.GetString("id_DRS_ToCollect");
		m_TextCoins[0].Text = lm.GetString("id_DRS_Coins");
		m_TextCoins[1].Text = lm.GetString("id_DRS_Coins");
		m_TextCoins[2].Text = lm.GetString("id_DRS_Coins");
		m_TextCoins[3].Text = lm.GetString("id_DRS_Coins");
		m_TextCoins[4].Text = lm.GetString("id_DRS_Coins");
		m_QtyCoins[0].Text = m_Coins[0].ToString();
		m_QtyCoins[1].Text = m_Coins[1].ToString();
		m_QtyCoins[2].Text = m_Coins[2].ToString();
		m_QtyCoins[3].Text = m_Coins[3].ToString();
		m_QtyCoins[4].Text = m_Coins[4].ToString();
		m_TextNextReward.Text = lm.GetString("id_DRS_NextR");
		m_Locks[0].SetActive(false);
		m_Locks[1].SetActive(consecutivePlay < 1);
		m_Locks[2].SetActive(consecutivePlay < 2);
		m_Locks[3].SetActive(consecutivePlay < 3);
		m_Locks[4].SetActive(consecutivePlay < 4);
		m_CheckMarks[0].SetActive(consecutivePlay > 0);
		m_CheckMarks[1].SetActive(consecutivePlay > 1);
		m_CheckMarks[2].SetActive(consecutivePlay > 2);
		m_CheckMarks[3].SetActive(consecutivePlay > 3);
		m_CheckMarks[4].SetActive(false);
		m_Selected[0].SetActive(consecutivePlay == 0);
		m_Selected[1].SetActive(consecutivePlay == 1);
		m_Selected[2].SetActive(consecutivePlay == 2);
		m_Selected[3].SetActive(consecutivePlay == 3);
		m_Selected[4].SetActive(consecutivePlay >= 4);
		m_Shadows[0].SetActive(!(consecutivePlay == 0));
		m_Shadows[1].SetActive(!(consecutivePlay == 1));
		m_Shadows[2].SetActive(!(consecutivePlay == 2));
		m_Shadows[3].SetActive(!(consecutivePlay == 3));
		m_Shadows[4].SetActive(consecutivePlay < 4);
		UIButton.CONTROL_STATE state = (consecutivePlay == 0) ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.DISABLED;
		m_BtnReward[0].SetControlState(state);
		state = (consecutivePlay == 1) ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.DISABLED;
		m_BtnReward[1].SetControlState(state);
		state = (consecutivePlay == 2) ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.DISABLED;
		m_BtnReward[2].SetControlState(state);
		state = (consecutivePlay == 3) ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.DISABLED;
		m_BtnReward[3].SetControlState(state);
		state = (consecutivePlay >= 4) ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.DISABLED;
		m_BtnReward[4].SetControlState(state);
		m_AndroidCallback += Reward;
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();

		m_AndroidCallback -= Reward;
	}
	
	protected override void Start()
	{
		base.Start();
		
		m_Tomorrow = System.DateTime.Today.AddDays(1);
		// The time left until local midnight. For example, at 21:00 it is 3 hours.
		m_Time = m_Tomorrow - System.DateTime.Now;

		m_Sec = m_Time.Seconds;
		
		// The span's ticks are turned into a clock time so it can be formatted. For example, 3 h 5
		// min 2 s is shown as "03:05:02".
		m_NextReward.Text = new System.DateTime(m_Time.Ticks).ToString("HH:mm:ss");
	}
	
	protected override void Update ()
	{
		base.Update ();
		
		if (!m_Disable)
		{
			m_Time = m_Tomorrow - System.DateTime.Now;

			if (m_Time.TotalSeconds > 0)
			{
				// The text is rebuilt only when the seconds component changes, not every frame.
				if (m_Sec != m_Time.Seconds)
				{
					m_Sec = m_Time.Seconds;
	
					m_NextReward.Text = new System.DateTime(m_Time.Ticks).ToString("HH:mm:ss");
				}
			}
			else
			{
				m_NextReward.Text = "00:00:00";
				// At zero, the display stays at "00:00:00" and Update stops recalculating.
				m_Disable = true;
			}
		}
	}

	
	
	public override void UnlockScreen()
	{
		base.UnlockScreen();
	}
	
	public override void ShowScreen()
	{
		base.ShowScreen();
	}
	
	public void RewardCallback()
	{
		sbyte consecutivePlay = PlayerManager.Instance.ConsecutivePlay;
		
		if (consecutivePlay > 4)
		{
			// Clamps to the last day so the m_Coins index stays within 0–4.
			consecutivePlay = 4;
		}
		
		Dictionary<string, string>  mydic = new Dictionary<string, string>();
		mydic.Add ("1", consecutivePlay.ToString());
		FlurryManager.Instance.SendEventWithPAram("Daily Reward", mydic);
		
		PlayerManager.Instance.AddCoins(m_Coins[consecutivePlay]);
		
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.MainMenuScreen);
	}
	
	public void Reward()
	{
		// A popup opens only when no popup is listed, so repeated taps or back presses don't stack
		// confirmations.
		if (PopupManager.Instance.m_ListPopup.Count == 0)
		{
			string title = LocalizationManager.Instance.GetString("id_DRS_Collect_Title");
			string message = LocalizationManager.Instance.GetString("id_DRS_Collect_Message");
			PopupManager.SetInfoOneButton info = new PopupManager.SetInfoOneButton(title, message, new Callback(RewardCallback), string.Empty);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, info);
		}
	}
}
