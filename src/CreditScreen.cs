/*
 * Shows one of two credit panels, each with its own "next" object, and OnClick_Next toggles
 * between them. The Integration methods are hooks called before the base class in Awake, Start,
 * ShowScreen and HideScreen, and after it in UnlockScreen. The Android back callback is attached
 * in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class CreditScreen : UIScreen 
{

#region members_inspector
	public GameObject	m_DravatroCredit;
	public GameObject	m_GaltanoCredit;

	public GameObject m_DravatroNext;
	public GameObject m_GaltanoNext;

#endregion
#region members_non_inspector
	
#endregion

#region unity_functions

	protected override void OnDestroy()
	{
		IntegrationOnDestroy();
		base.OnDestroy();
		
		m_AndroidCallback -= Button_Back_OnClick;
	}
	
	protected override void Awake()
	{
		IntegrationAwake();
		base.Awake();
		
		m_AndroidCallback += Button_Back_OnClick;
	}
	
	protected override void Start()
	{
		IntegrationStart();
		base.Start();

		FlurryManager.Instance.LogEvent("Credits");
		
		// The screen always opens on the m_DravatroCredit panel.
		EnableDRAVATRO(true);
	}

#endregion
	
#region public_functions
	public override void ShowScreen()
	{
		IntegrationShowScreen();
		base.ShowScreen();
	}
	
	public override void HideScreen()
	{
		IntegrationHideScreen();
		base.HideScreen();
	}
	
	public override void UnlockScreen()
	{
		base.UnlockScreen();
		IntegrationUnlockScreen();
	}
#endregion
	
#region public_callback

	public void Title_OnClick()
	{
		IntegrationTitle_OnClick();
		
		PlayButtonSfx();
	}
	
	public void Button_Back_OnClick()
	{
		// Goes back only when the hook returns true, which the current hook always does.
		if (IntegrationButton_Back_OnClick())
		{
			ApplicationManager.Instance.LoadPreviousScreen();
		}
		
		PlayButtonSfx();
	}

	public void OnClick_Next()
	{
		// Shows whichever panel is now hidden, so each click switches between the two.
		EnableDRAVATRO(m_DravatroCredit.activeSelf == false);
		
		PlayButtonSfx();
	}

	private void EnableDRAVATRO(bool i_Dravatro)
	{
		// Exactly one of the two panels and its matching "next" object is active at any time.
		m_DravatroCredit.SetActive(i_Dravatro);
		m_GaltanoCredit.SetActive(!i_Dravatro);

		m_DravatroNext.SetActive(i_Dravatro);
		m_GaltanoNext.SetActive(!i_Dravatro);
	}

#endregion
#region private_functions

	private void IntegrationOnDestroy()
	{}
	
	private void IntegrationAwake()
	{}
	
	private void IntegrationStart()
	{}
	
	private void IntegrationShowScreen()
	{}
	
	private void IntegrationHideScreen()
	{}
	
	private void IntegrationUnlockScreen()
	{}
	
	private bool IntegrationTitle_OnClick()
	{
		return true;
	}
	
	private bool IntegrationCalvetroLogo_OnClick()
	{
		return true;
	}
	
	private bool IntegrationButton_Back_OnClick()
	{
		return true;
	}
#endregion
}
