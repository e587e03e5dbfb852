/*
 * Drives the bottom HUD bar, which shows player one's character name, rank badge, skill dots,
 * momentum bar and the coin counter. Awake caches the skill-dot sprites and subscribes to
 * Messenger events, and OnDestroy removes the same listeners. UpdateGUI redraws everything, while
 * coin, training and rank-up events redraw only their own parts. A rank up shows an overlay
 * animation and raises the HUD camera from depth 1 to 5, and RankUpEnd refreshes the rank display
 * and sets the depth back to 1. The character data is read each time from
 * GameplayManager.Instance.P1Character.
 */
using UnityEngine;

/// <summary>
/// not intended for any kind of inheritance
/// </summary>
public class BottomBar : MonoBehaviour
{
	// public members ---------------------
	public UIButton		m_Button;			// button
	public UIButton		m_Trophy;			// button
	public UIButton		m_Help;				// button
	public UIButton		m_BuyCoins;			// button
	public SpriteText	m_CharacterName;	// spritetext
	public SpriteText	m_CharacterCategory;// spritetext
	public GameObject 	m_CharacterSpot;	// location where to create character
	public GameObject 	m_StatsSpot;
	public GameObject	m_Stats;
	public Camera 		m_Camera;			// hud camera
	public GameObject	m_Strength;
	public GameObject	m_Speed;
	public GameObject	m_Dexterity;
	/// <summary>
	/// Colour prefix put before the leading zero padding of the coin counter. m_CoindColor is put
	/// before the real coin digits.
	/// </summary>
	const string		m_ZeroColors = "[#33547D]";
	const string		m_CoindColor = "[#FBA500]";
	public SpriteText	m_Coins;
	
	public Animation		m_RankUpAnim;
	
	public PackedSprite		m_RankUpOldBadge;
	public PackedSprite m_RankUpNewBadge;
	public PackedSprite		m_RankUpCurrentBadge;
	public PackedSprite		m_MomentumBar;
	
	public static string	SELECTED_CHARACTER_UPDATED 	= "SELECTED_CHARACTER_UPDATED";
	public static string	PLAYER_COINS_UPDATED 		= "PLAYER_COINS_UPDATED";
	public static string 	UPDATE_BOTTOMBAR			= "UPDATE_BOTTOMBAR";
	
	// private members ---------------------
	private PackedSprite 	m_Anim;				// anim needed to set the frame of the image
	/// <summary>
	/// One sprite per possible skill point for each skill. Awake fills them, and UpdateSkillsBar
	/// shows, hides or animates them.
	/// </summary>
	private PackedSprite[]	m_StrengthDots = new PackedSprite[Character.MAX_VALUE];
	private PackedSprite[]	m_SpeedDots = new PackedSprite[Character.MAX_VALUE];
	private PackedSprite[]	m_DexterityDots = new PackedSprite[Character.MAX_VALUE];
	
#region unity_functions
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		m_Camera.depth = 1; // transition cam are 5 so we put it just behind
		// The trophy button starts disabled. UpdateCharacter enables it once a character exists.
		m_Trophy.SetControlState (UIButton.CONTROL_STATE.DISABLED);
		// The first PackedSprite under the character button. UpdateCharacterButton sets its frame
		// from the character's Visual value.
		m_Anim = m_Button.GetComponentInChildren<PackedSprite>();
		
		// Each listener added here has a matching RemoveListener in OnDestroy. Keep the two lists
		// in step when adding events.
		Messenger.AddListener(UPDATE_BOTTOMBAR, UpdateGUI);
		Messenger.AddListener(PLAYER_COINS_UPDATED, UpdateCoins);
		Messenger.AddListener(Character.TRAINING_STARTED, TrainingStarted);
		Messenger.AddListener(Character.TRAINING_ENDED, TrainingEnded);
		Messenger.AddListener<Character.CharacterRank>(Character.RANK_UP , RankUp);
		
		for(int i = 0; i < Character.MAX_VALUE; ++i)
		{
			// The dot children are named from "1", so array slot i maps to the child named i + 1.
			// For example, slot 0 finds child "1".
			int j = i + 1;
			
			m_StrengthDots[i] 	= m_Strength.transform.FindChild(j.ToString()).GetComponent<PackedSprite>();
			m_SpeedDots[i] 	= m_Speed.transform.FindChild(j.ToString()).GetComponent<PackedSprite>();
			m_DexterityDots[i] 	= m_Dexterity.transform.FindChild(j.ToString()).GetComponent<PackedSprite>();
		}
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		Messenger.RemoveListener(UPDATE_BOTTOMBAR, UpdateGUI);
		Messenger.RemoveListener(PLAYER_COINS_UPDATED, UpdateCoins);
		Messenger.RemoveListener(Character.TRAINING_STARTED, TrainingStarted);
		Messenger.RemoveListener(Character.TRAINING_ENDED, TrainingEnded);
		Messenger.RemoveListener<Character.CharacterRank>(Character.RANK_UP , RankUp);
	}
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	public void OnEnable()
	{
		// Registers the HUD camera with UIManager for the "Hud" layer only. OnDisable unregisters
		// it.
		UIManager.instance.AddCamera(m_Camera,(1 << LayerMask.NameToLayer("Hud")),float.PositiveInfinity); // The HUD need to be display no matter the depth distance is
		// The rank-up overlay is hidden each time the bar is enabled. RankUp is the only place
		// here that shows it.
		m_RankUpAnim.gameObject.SetActive(false);
		m_Camera.depth = 1; // transition cam are 5 so we put it just behind
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	public void OnDisable()
	{
		// Skips unregistering when there is no UIManager instance.
		if (UIManager.instance != null)
		{
			UIManager.instance.RemoveCamera(ref m_Camera);
		}
	}
	
	/// <summary>
	/// Called once the rank-up sequence is done. It refreshes the rank text, badge and momentum
	/// bar, asks for an interstitial ad, saves all profile files, and puts the camera back behind
	/// the transition cameras.
	/// </summary>
	public void RankUpEnd ()
	{
		m_CharacterCategory.Text = GameplayManager.Instance.P1Character.GetCurrentRankClassText();
		
		m_RankUpCurrentBadge.PlayAnim((int)GameplayManager.Instance.P1Character.RankClass);
		
		UpdateMomentumBar();
		
		CallAd();
		ProfileManager.Instance.SaveAllFiles();
		m_Camera.depth = 1; // transition cam are 5 so we put it just behind
	}
	
	public void RankUp(Character.CharacterRank i_Rank)
	{		
		m_RankUpAnim.gameObject.SetActive(true);
		
		// The old badge uses the frame one below the new rank's index. For example, a rank value
		// of 2 shows frame 1 and then frame 2.
		m_RankUpOldBadge.PlayAnim ((int)i_Rank - 1);
		m_RankUpNewBadge.PlayAnim ((int)i_Rank);
		
		m_RankUpAnim.Play ("UI_BtmBar_RankUp");
		// The sounds are scheduled by method name through Invoke, so renaming either method
		// silently stops the sound. The out sound starts 1.9 s before the clip ends; a 4 s clip
		// plays it at 2.1 s.
		Invoke("PlayLevelUpInSound", 0.6f);
		Invoke("PlayLevelUpOutSound", m_RankUpAnim.animation.clip.length - 1.9f);
		// cam is overriden to access the half screen the bottombar occupies
		
		m_Camera.depth = 5;
	}
	
	private void PlayLevelUpInSound()
	{
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_levelup_in);
	}
	
	private void PlayLevelUpOutSound()
	{
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_levelup_out);
	}
	
	/// <summary>
	/// Trainings the started.
	/// </summary>
	public void TrainingStarted() {
		// Only the coin counter is redrawn when training starts.
		UpdateCoins();
	}
	
	/// <summary>
	/// Trainings the ended.
	/// </summary>
	public void TrainingEnded() {
		// The skill dots are redrawn first, and then SELECTED_CHARACTER_UPDATED is broadcast for
		// other listeners.
		UpdateSkillsBar();
		Messenger.Broadcast(SELECTED_CHARACTER_UPDATED);
	}
	
	
	/// <summary>
	/// Updates the coins.
	/// </summary>
	public void UpdateCoins() {
		// 7 slots
		// 0 0 0 0 0 0 0
		string strCoins = PlayerManager.Instance.Coins.ToString();
		// The counter always shows seven slots. With 1234 coins, frontLength is 3 and the text is
		// the zero colour, "000", then the coin colour and "1234". With more than seven digits,
		// frontLength is negative, so only the zero colour prefix is added and no zeros are
		// padded.
		int frontLength = 7 - strCoins.Length;
		string txtFront = (frontLength == 0) ? string.Empty : m_ZeroColors;
		
		for (int i = 0; i < frontLength; ++i)
		{
			txtFront += "0";
		}
		
		// With 0 coins, the padding is six zeros and one more "0" is appended in the zero colour,
		// so all seven slots look empty.
		if( PlayerManager.Instance.Coins != 0 )
		{
			txtFront += m_CoindColor + strCoins;
		}
		else
		{
			txtFront += "0";
		}
		
		m_Coins.Text = txtFront;
		
		// Each coin refresh also saves all profile files, and this includes every UpdateGUI call.
		ProfileManager.Instance.SaveAllFiles();
	}
#endregion 
	
#region public_callback
	/// <summary>
	/// Raises the help on click event.
	/// </summary>
	public void Help_OnClick()
	{
		PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.HelpPopup);
	}
	
	
	/// <summary>
	/// Buies the coins.
	/// </summary>
	public void BuyCoins()
	{
		// The static panel is set before either path, so a newly loaded ShoppingScreen can open on
		// Premium. An existing screen is told to show that panel by its number as a string.
		ShoppingScreen.m_InitPanel = SportsCenterScreen.Panel.Premium;
		
		ShoppingScreen s = FindObjectOfType(typeof(ShoppingScreen)) as ShoppingScreen;
		if (s == null)
		{
			ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ShoppingScreen);
		}
		else
		{
			s.ShowPanel(((int)ShoppingScreen.m_InitPanel).ToString());
		}
		
		FlurryManager.Instance.LogEvent("Plus Button");
		
		PlayButtonSfx();
	}
#endregion 
#region internal_callback

	/// <summary>
	/// On player has been clicked.
	/// </summary>
	public void OnPlayerClick ()
	{
		// The popup is opened with the arguments false, null and null. Their meaning is defined by
		// PopupManager.
		PopupManager.SetInfoAthleteSelectionPopup info = new PopupManager.SetInfoAthleteSelectionPopup(false, null, null);
		
		PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.AthleteSelectionPopup, info);
		
		PlayButtonSfx();
	}
#endregion
	
#region public_functions	
	public void CreateAnimatedCharacter (bool i_KillLast)
	{
		if (PlayerManager.Instance != null)
		{
			// A missing m_CharacterSpot passes a null parent transform to PlayerManager.
			PlayerManager.Instance.CreateAnimatedCharacter(GameplayManager.Instance.P1Character, (m_CharacterSpot != null) ? m_CharacterSpot.transform : null, i_KillLast);
		}
	}
	
	public void RemoveAnimatedCharacter()
	{
		if (PlayerManager.Instance != null)
		{
			PlayerManager.Instance.RemoveAnimatedCharacter();
		}
	}
	
	public void OnStatsClick()
	{
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.AthleteStatsScreen);
		
		PlayButtonSfx();
	}
	
	/// <summary>
	/// Sets the cameras.
	/// </summary>
	/// <param name='i_Camera'>
	/// camera will be assigned to front/right player.
	/// </param>
	public void SetCameras(Camera i_Camera)
	{
		if (m_CharacterSpot != null)
		{
			StyleSheet ss = m_CharacterSpot.GetComponent<StyleSheet>();
			
			if (ss != null && i_Camera != null)
			{
				// Applies the camera to the style sheet's hierarchy, and then resets the sheet so
				// it takes effect.
				ss.SetCameraRecursivly(i_Camera);
				ss.ResetStyleSheet(true);
			}
		}
	}
	
	/// <summary>
	/// Updates the GU.
	/// </summary>
	public void UpdateGUI()
	{
		// Coins are redrawn first, then name, rank and momentum, then skill dots, then the
		// character button image.
		UpdateCoins();
		UpdateCharacter();
		UpdateSkillsBar();
		UpdateCharacterButton();
	}
	
	public void UpdateSkillsBar()
	{
		Character c = GameplayManager.Instance.P1Character;
		
		if (c != null && m_StatsSpot != null)
		{
			// strenght
			int dexterityroundtotal = c.DexterityDots;
			int speedroundtotal = c.SpeedDots;
			int strenghtroundtotal = c.StrengthDots;
			// training
			int trainningwon = 0;
			bool isDexterity = false;
			bool isSpeed = false;
			bool isStrength = false;
			
			// The training boost comes from a TrainningScreen in the scene, if there is one.
			// Without it, no dot is drawn in the "train" state.
			TrainningScreen t = FindObjectOfType(typeof(TrainningScreen)) as TrainningScreen;
			
			if (t != null && t.CurrentPack != null )
			{
				trainningwon = t.CurrentPack.m_Session.m_Boost;
				isDexterity = t.CurrentPack.m_Session.m_Type == Character.CharacterSkills.Dexterity;
				isSpeed = t.CurrentPack.m_Session.m_Type == Character.CharacterSkills.Speed;
				isStrength = t.CurrentPack.m_Session.m_Type == Character.CharacterSkills.Strength;			
			}
			
			// Each dot is hidden beyond the skill's max, "on" below the earned count, and "train"
			// for the next boost dots of the skill being trained. For example, with max 8, 3
			// earned and a boost of 2 in dexterity, dots 0–2 are on, 3–4 are train, 5–7 are off,
			// and the rest are hidden.
			for (int i = 0; i < Character.MAX_VALUE; ++i)
			{
				if (i >= c.DexterityMax)
				{
					m_DexterityDots[i].gameObject.SetActive(false);
					continue;
				}
				
				m_DexterityDots[i].gameObject.SetActive(true);
				string stateName = "off";
		
				if (i < dexterityroundtotal)
				{
					stateName = "on";
				}
				else if (isDexterity && i < dexterityroundtotal + trainningwon)
				{
					stateName = "train";
				}
				
				
				m_DexterityDots[i].PlayAnim(stateName);
			}
			
			// Same rule as the dexterity loop, using the strength max, the earned count and the
			// isStrength flag.
			for (int i = 0; i < Character.MAX_VALUE; ++i)
			{
				if (i >= c.StrengthMax)
				{
					m_StrengthDots[i].gameObject.SetActive(false);
					continue;
				}
				
				m_StrengthDots[i].gameObject.SetActive(true);
				string stateName = "off";
				
				if (i < strenghtroundtotal)
				{
					stateName = "on";
				}
				else if (isStrength && i < strenghtroundtotal + trainningwon)
				{
					stateName = "train";
				}
				
				m_StrengthDots[i].PlayAnim(stateName);
			}
			
			// Same rule again, using the speed values and the isSpeed flag.
			for (int i = 0; i < Character.MAX_VALUE; ++i)
			{
				if (i >= c.SpeedMax)
				{
					m_SpeedDots[i].gameObject.SetActive(false);
					continue;
				}
				
				m_SpeedDots[i].gameObject.SetActive(true);		
				string stateName = "off";
					
				if (i < speedroundtotal)
				{
					stateName = "on";
				}
				else if (isSpeed && i < speedroundtotal + trainningwon)
				{
					stateName = "train";
				}
	
				m_SpeedDots[i].PlayAnim(stateName);
			}
		}
	}

	public void EnableThrophyButton (bool i_Enable)
	{
		if (i_Enable)
		{
			m_Trophy.SetControlState (UIButton.CONTROL_STATE.NORMAL);
		}
		else
		{
			m_Trophy.SetControlState (UIButton.CONTROL_STATE.DISABLED);
		}
	}
	
	public void EnableHelpPopup(bool i_Enable)
	{
		if (i_Enable)
		{
			m_Help.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		else
		{
			m_Help.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}
	
	public void CallAd()
	{
		NMAManager.Instance.AppLaunchInterstitial("level_up");
	}
#endregion 
#region private_functions
	/// <summary>
	/// Updates the character.
	/// </summary>
	private void UpdateCharacter()
	{
		// The stats panel is shown only when both a character and m_StatsSpot exist. The trophy is
		// disabled only when the character itself is missing.
		if (GameplayManager.Instance.P1Character != null && m_StatsSpot != null)
		{
			m_Stats.SetActive(true);
			
			Character c = GameplayManager.Instance.P1Character;
			
			m_CharacterName.Text = c.Name;
			m_CharacterCategory.Text = c.GetCurrentRankClassText();
			
			m_RankUpCurrentBadge.PlayAnim((int)c.RankClass);	
			
			UpdateMomentumBar();
		
			EnableThrophyButton(true);
		}
		else
		{
			m_Stats.SetActive(false);

			if (GameplayManager.Instance.P1Character == null)
			{			
				EnableThrophyButton(false);
			}
		}
	}
	
	private void UpdateCharacterButton()
	{
		if (m_Anim != null )
		{
			if (GameplayManager.Instance.P1Character != null )
			{
				Character c = GameplayManager.Instance.P1Character;
				// The enum value of the character's Visual is used as the button's animation
				// index. Having no character plays the "none" animation.
				int animNo = (int)c.Visual;
				m_Anim.PlayAnim(animNo);
			}
			else
			{
				m_Anim.PlayAnim("none");
			}
		}
	}
	
	/// <summary>
	/// Updates the momentum bar.
	/// </summary>
	private void UpdateMomentumBar ()
	{
		Character c = GameplayManager.Instance.P1Character;
		
		if (c != null)
		{
			Character.CharacterRank maxRank = c.GetMaxRankClass ();
			Character.CharacterRank currentRank = c.RankClass;
			
			// The momentum frame is chosen by the highest rank the character can reach, and a max
			// rank of 0 is treated like amateur. Semipro or pro gives 4 at the max and 3 below it.
			// Allstar gives 8 at the max, 6 when the current rank's value is below 2, and 7
			// otherwise. Any other max rank leaves the bar as it is.
			if (maxRank == Character.CharacterRank.amateur || (int)maxRank == 0)
			{
				m_MomentumBar.PlayAnim (1); // amatuer
			}
			else if (maxRank == Character.CharacterRank.semipro || maxRank == Character.CharacterRank.pro)
			{
				if (currentRank == maxRank)
				{
					m_MomentumBar.PlayAnim (4); // pro
				}
				else
				{
					m_MomentumBar.PlayAnim (3);
				}
			}
			else if (maxRank == Character.CharacterRank.allstar)
			{
				if (currentRank == maxRank)
				{
					m_MomentumBar.PlayAnim (8); // All star
				}
				else
				{
					int anim = ((int)currentRank < 2) ? 6 : 7; // 6 >> normal / 7 >> premium
					m_MomentumBar.PlayAnim (anim);
				}
			}
		}
	}
	
	private void PlayButtonSfx()
	{
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.BtnClic);
	}
#endregion 
}
