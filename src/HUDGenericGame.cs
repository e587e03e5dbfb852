/*
 * Base game HUD. On Start it shows one corner button per player according to GameplayManager's
 * mode and corners, sizes the power bar array to the player count, and registers OnPauseClick on
 * m_AndroidCallback. On the first Update it caps each player's momentum bar at the level derived
 * from that character's stats. The button handlers are empty virtuals, and GetAssociatedPlayer
 * maps a pressed corner back to a player. Pausing opens the pause popup only when no other popup
 * is open.
 */
using UnityEngine;

public class HUDGenericGame : HUDGameScreen
{
    public enum Corner
    {
        None = -1,
		LowerRight = 1, 
		UpperLeft = 3
    }
    
    #region Attributes
	public GameObject           m_ButtonLowerRight ;
	public GameObject           m_ButtonUpperLeft ;

    public UIButton             m_Button1 ;
    public UIButton             m_Button2 ;
    public UIButton             m_PauseBtn ;

    protected GameObject        m_P1Button ;
    protected GameObject        m_P2Button ;
    protected PowerBarController[] m_PowerBarControllers;
    
    #endregion Attributes

    #region Methods

    private bool m_IsFirstUpdateDone ;
    protected override void Start()
    {
        base.Start();
        UnlockScreen() ;

        // The length is the numeric mode value, 1 in single player and 2 in multiplayer, so only
        // multiplayer has a Player2 slot.
        m_PowerBarControllers = new PowerBarController[(int)GameplayManager.Instance.Mode];

		if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
		{
			SetForMultiPlayer(GameplayManager.Instance.P1Corner, GameplayManager.Instance.P2Corner);
		}
		else
		{
			SetForSinglePlayer(GameplayManager.Instance.P1Corner);
		}

        // Registered here and removed in OnDestroy, so a destroyed HUD is not called back.
        m_AndroidCallback += OnPauseClick ;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy() ;
        m_AndroidCallback -= OnPauseClick ;
    }

    protected override void Update()
	{
        base.Update() ;

        // Deferred to the first Update so it runs after Start, which Unity calls on every active
        // component in the scene before its first Update.
        if (!m_IsFirstUpdateDone)
        {
            m_IsFirstUpdateDone = true ;
            LockMomentumBar() ;
        }
	}

    public virtual void OnButtonClick(string i_Arg)
	{
	}
	
	public virtual void OnButtonPress(string i_Arg)
	{
	}
	
	public virtual void OnButtonRelease(string i_Arg)
	{
	}

    public virtual void OnPauseClick()
    {
        // Pauses only when no popup is open; otherwise the back press is cleared at once so it
        // does not stay pending.
        if(PopupManager.Instance.m_ListPopup.Count == 0)
        {
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.PausePopup);
            // m_BackPressed is cleared half a second later, through Invoke by method name.
            Invoke("ResetBackBtn", 0.5f);

            // on force pour le jetsky a se mettre a sa posi neutral sans quoi il va foncer comme un malade
            m_Button1.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            m_Button2.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            if (GameplayManager.Instance.SelectedGame == GameplayManager.Game.JetSki)
            {
                // The strings "1" and "3" match the Corner values of the two buttons, so
                // subclasses receive a release for each.
                OnButtonRelease("1");
                OnButtonRelease("3");
            }
        }
        else
        {
            m_BackPressed = false;
        }
    }

    public void EnablePauseBtn(bool i_Enable)
    {
        UIButton.CONTROL_STATE state = (i_Enable) ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED;
        m_PauseBtn.SetControlState(state);
    }
    
    private void ResetBackBtn()
    {
        m_BackPressed = false;
    }

    public PowerBarController[] PowerBarControllers
    {
        get { return m_PowerBarControllers; }
    }

	protected void SetForSinglePlayer(Corner i_Player1)
	{
		m_ButtonLowerRight.SetActive(false) ;
		m_ButtonUpperLeft.SetActive(false) ;
		
		// Defaults to the lower-right button, so Corner.None still shows a button.
		m_P1Button = m_ButtonLowerRight ;
		switch (i_Player1)
		{
		case Corner.LowerRight : m_P1Button = m_ButtonLowerRight ; break ;
		case Corner.UpperLeft :  m_P1Button = m_ButtonUpperLeft ; break ;
		}
		
		m_P1Button.SetActive(true) ;
	}
	
	protected void SetForMultiPlayer(Corner i_Player1, Corner i_Player2)
	{
		m_ButtonLowerRight.SetActive(false) ;
		m_ButtonUpperLeft.SetActive(false) ;
		
		// There is no default here, so each corner must be LowerRight or UpperLeft for its button
		// field to be set. If both players share a corner, one button serves both.
		switch (i_Player1)
		{
		case Corner.LowerRight : m_P1Button = m_ButtonLowerRight ; break ;
		case Corner.UpperLeft :  m_P1Button = m_ButtonUpperLeft ; break ;
		}
		
		m_P1Button.SetActive(true) ;

		switch (i_Player2)
		{
		case Corner.LowerRight : m_P2Button = m_ButtonLowerRight ; break ;
		case Corner.UpperLeft:   m_P2Button = m_ButtonUpperLeft ; break ;
		}
		
		m_P2Button.SetActive(true) ;
    }

    protected override void StateIntroEnter()
    {
        base.StateIntroEnter() ;
        UnlockScreen() ;    
    }

    protected override void StateOutExit()
    {
        UIManager.instance.RemoveCamera(ref mCamera) ;
    }
    
    //--------------------------------------------------------------------------
    protected GameplayManager.Player GetAssociatedPlayer(Corner i_Pos)
    {
        // In single player, every corner maps to Player1.
        if(GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
        {
            return GameplayManager.Player.Player1;
        }
        
        switch(i_Pos)
        {
        case Corner.LowerRight:
            if(m_P1Button == m_ButtonLowerRight)
                return GameplayManager.Player.Player1 ;
            else if(m_P2Button == m_ButtonLowerRight)
                return GameplayManager.Player.Player2 ;
                break ;
        case Corner.UpperLeft:
            if(m_P1Button == m_ButtonUpperLeft)
                return GameplayManager.Player.Player1;
            else if(m_P2Button == m_ButtonUpperLeft)
                return GameplayManager.Player.Player2 ;
            break;
        }

        // Reached for Corner.None, or for a corner whose button belongs to neither player.
        return GameplayManager.Player.Invalid ;
    }
    //--------------------------------------------------------------------------
    private void LockMomentumBarToLevel(GameplayManager.Player i_Player, float i_Level)
    {
        int index = (int) i_Player;
        // The bounds check skips Player2 in single player, where the array has one slot; null
        // slots are skipped too.
        if (index < m_PowerBarControllers.Length && m_PowerBarControllers[index] != null)
        {
            m_PowerBarControllers[index].LockBarAt(i_Level);
        }
    }

    //-----------------------------------------
	// Setting the MomentumBar Lock
	//-----------------------------------------
    private void LockMomentumBar()
    {
		if (GameplayManager.Instance.P1Character != null)
		{
			Character entryPlayer1 = GameplayManager.Instance.P1Character;
			// Example: a semipro or pro character gets its bar locked at 0.66.
			float levelForP1 = GameplayManager.GetCharacterMomemtumMax(entryPlayer1.Strength, entryPlayer1.Dexterity, entryPlayer1.Speed);

			LockMomentumBarToLevel(GameplayManager.Player.Player1, levelForP1);
		}

		if (GameplayManager.Instance.P2Character != null)
		{
			Character entryPlayer2 = GameplayManager.Instance.P2Character;
			float levelForP2 = GameplayManager.GetCharacterMomemtumMax(entryPlayer2.Strength, entryPlayer2.Dexterity, entryPlayer2.Speed);

			LockMomentumBarToLevel(GameplayManager.Player.Player2, levelForP2);
		}
	}
	#endregion Methods
}
