/*
 * Shows the end-of-match results. Awake sends analytics events, marks the match completed for
 * player one, and fills the name and portrait slots from
 * GameplayManager.Instance.ResultScreenInfoList, where entry 0 counts as the winner. It then sets
 * win/lose text for each shown player and spawns an animated model for them. Start sets the
 * bottom-bar label, plays result music and saves profiles. OnDestroy reverses this: it clears the
 * spawned characters, restores UI music, saves again and unhooks the Android back callback. The
 * button handlers lead to training, a retry, the next screen or back, and retry and next also
 * request an interstitial ad.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


public class BaseResultScreen : UIScreen
{
   

    #region Inspector Variables
    /// <summary>
    /// Parallel lists indexed by result position: slot i of mNameText and mPortraitRenderer shows
    /// entry i of ResultScreenInfoList.
    /// </summary>
    public List<SpriteText> mNameText;
    /// <summary>
    /// Every text in this list receives the same winner or loser string for player one.
    /// </summary>
    public List<SpriteText> mWinLoseP1Text;
    public List<SpriteText> mWinLoseP2Text;
    public List<MeshRenderer> mPortraitRenderer;
    public SpriteText mAdviceText;
    public SpriteText mPlayer1NameText;
    public SpriteText mPlayer2NameText;
    public SpriteText mDivisionText;
    public Transform m_CharacterP1Spot;
    public Transform m_CharacterP2Spot;
    
    public GameObject m_Facebook;

	public SpriteText mBottomBarDivisionText;
    #endregion

    #region Private Variables
    #endregion

    #region Public Functions

    #region Screen LifeCycle
    //-------------------------------------
    protected override void OnDestroy()
    {
        // GameplayManager is null-checked here, but the later calls assume their managers still
        // exist during teardown.
        base.OnDestroy();

        if(GameplayManager.Instance != null)
        {
            GameplayManager.Instance.ClearResultScreenCharacter();
        }

        PlayerManager.Instance.RemoveAllAnimatedCharacter();
        FabricManagerExt.Instance.PlayMusic(FabricManagerExt.SoundEvent.music_ui, true);
        ProfileManager.Instance.SaveAllFiles();
        // Removes the back-button subscription added in Awake so the handler is not left on the
        // callback after this screen is destroyed.
        m_AndroidCallback -= Button_Back_OnClick;
    }

    //-------------------------------------
    protected override void Awake()
    {
        base.Awake();
        m_AndroidCallback += Button_Back_OnClick;
        // The first-completion check must run before SetMatchCompleted below, otherwise the match
        // would already be marked and FirstMatchRaceCompleted would never be sent.
        if (!PlayerManager.Instance.HasMatchBeenCompleted(GameplayManager.Instance.SelectedGame, DivisionManager.Instance.DivisionIndex, DivisionManager.Instance.MatchIndex))
        {
            // Division and match indices are zero-based, so +1 sends human numbers; division index
            // 0 and match index 2 send "1" and "3".
            Dictionary<string, string> articleParams = new Dictionary<string, string> {
                { "1", GameplayManager.Instance.SelectedGame.ToString() },                      //Name of Game
                { "2", ( DivisionManager.Instance.DivisionIndex + 1 ).ToString() },                  //Division Number
                { "3", ( DivisionManager.Instance.MatchIndex + 1 ).ToString() }                     //Level Number
            };

            FlurryManager.Instance.SendEventWithPAram("FirstMatchRaceCompleted", articleParams);
        }

        {
            Dictionary<string, string> articleParams = new Dictionary<string, string> {
                { "1", GameplayManager.Instance.SelectedGame.ToString() },                      //Name of Game
                { "2", ( DivisionManager.Instance.DivisionIndex + 1 ).ToString() },                  //Division Number
                { "3", ( DivisionManager.Instance.MatchIndex + 1 ).ToString() }                     //Level Number
            };

            // Sent on every completion, whether or not the match was completed before.
            FlurryManager.Instance.SendEventWithPAram("MatchRaceCompleted", articleParams);
        }
        
        
        GameplayManager.Instance.P1Character.SetMatchCompleted( GameplayManager.Instance.SelectedGame
                                                              , DivisionManager.Instance.DivisionIndex
                                                              , DivisionManager.Instance.MatchIndex );


        switch (GameplayManager.Instance.SelectedGame)
        {
            case GameplayManager.Game.JetSki:
                {
                    {
                        // Key "0" is player one's 1-based finishing place and key "1" is that
                        // entry's race time, read at place - 1.
                        Dictionary<string, string> articleParams = new Dictionary<string, string> {
                            { "0", GetJetskiPosition().ToString() },
                            { "1", GameplayManager.Instance.ResultScreenInfoList[GetJetskiPosition() - 1].m_JetskiRaceTime.ToString()}
                        };


                        // The event name encodes the level, e.g. division index 1 and match index
                        // 0 give "JetskiDiv2Match1".
                        FlurryManager.Instance.SendEventWithPAram("JetskiDiv" + (DivisionManager.Instance.DivisionIndex + 1).ToString() + "Match" + ( DivisionManager.Instance.MatchIndex + 1 ).ToString(), articleParams);
                    }
                    break;
                }
        }


        for (int i = 0; i < mNameText.Count; ++i)
        {
            // Stops filling once the results run out; with four name slots and two results, only
            // slots 0 and 1 are written.
            if (i > GameplayManager.Instance.ResultScreenInfoList.Count - 1)
            {
                break;
            }
            mNameText[i].Text = PlayerManager.Instance.GetCharacter( GameplayManager.Instance.ResultScreenInfoList[i].m_Visual).Name;
            string tCharPortrait = Character.GetPortraitPath( GameplayManager.Instance.ResultScreenInfoList[i].m_Visual);
            Texture2D tPortrait = (Texture2D)Resources.Load(tCharPortrait, typeof(Texture2D));

            //apply texture
            if (tPortrait != null)
            {
                mPortraitRenderer[i].material.SetTexture("_MainTex", tPortrait);
            }
        }

        SetPlayerSpecificInfo(mWinLoseP1Text, GameplayManager.Instance.P1Character, mPlayer1NameText, m_CharacterP1Spot);

        // The second player's text and model are set up only in multiplayer; in single player the
        // P2 fields stay untouched.
        if(GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
        {
            SetPlayerSpecificInfo(mWinLoseP2Text, GameplayManager.Instance.P2Character, mPlayer2NameText, m_CharacterP2Spot);
        }

        if (mAdviceText != null)
        {
            int tClassTraining = GameplayManager.Instance.P1Character.GetNextClassTrainingNeeded();
            // A positive count builds a sentence from two localized halves, e.g. 3 gives
            // "<Advice1> 3 <Advice2> <next rank class>"; zero or less blanks the text.
            if (tClassTraining > 0)
            {
                mAdviceText.Text = LocalizationManager.Instance.GetString("id_RS_Advice1") + " " + tClassTraining + " " + LocalizationManager.Instance.GetString("id_RS_Advice2") + " " + GameplayManager.Instance.P1Character.GetNextRankClass();
            }
            else
            {
                mAdviceText.Text = "";
            }
        }
    }

    //-------------------------------------
    protected override void Start()
    {
        base.Start();

		if(mBottomBarDivisionText != null)
		{
			// Chooses the tournament or divisions label depending on the current division level.
			mBottomBarDivisionText.Text = DivisionManager.Instance.IsTournamentLevel()? LocalizationManager.Instance.GetString("id_ds_tournement"): LocalizationManager.Instance.GetString("id_ds_divisions");
		}

        StartMusic();

        // Saves right after Awake has marked the match completed, so the progress is written while
        // the screen is showing.
        ProfileManager.Instance.SaveAllFiles();
    }

    //-------------------------------------
    public override void OnScreenUnloaded()
    {
        base.OnScreenUnloaded();

        // Silently hide this popup since it might not be hidden during the rest of the process
        BasePopup perkSelectionPopup = PopupManager.Instance.FindPopup(ApplicationConfig.POPUP.PerkSelectionPopup);
        if (perkSelectionPopup != null)
        {
            perkSelectionPopup.HidePopup();
        }
    }
    #endregion

    #region Private Functions

    //-------------------------------------
    private void StartMusic()
    {
		FabricManagerExt.Instance.PlayMusic(FabricManagerExt.SoundEvent.music_result, true);
    } // StartMusic

    /// <summary>
    /// A null name text skips the whole setup for that player, including win/lose text and the 3D
    /// model.
    /// </summary>
    private void SetPlayerSpecificInfo(List<SpriteText> i_TextList, Character i_Character, SpriteText i_PlayerNameText, Transform i_CharacterSpot)
    {
        if (i_PlayerNameText == null)
        {
            return;
        }

        i_PlayerNameText.Text = i_Character.Name;

        SetWinLoseText(i_TextList, i_Character);
        CreatePlayerModel(i_Character, i_CharacterSpot);
    }

    /// <summary>
    /// Spawns player i_Character at the spot and loops an animation chosen from its place in
    /// ResultScreenInfoList.
    /// </summary>
    private void CreatePlayerModel(Character i_Character, Transform i_CharacterSpot)
    {
        SportsCenterPlayer tempPlayer = PlayerManager.Instance.CreateAnimatedCharacter(i_Character, i_CharacterSpot, false);
        if (tempPlayer == null)
        {
            return;
        }

        if (GameplayManager.Instance.ResultScreenInfoList.Count <= 0)
        {
            return;
        }

        string winLoseAnim;
        // Matching the second result entry is checked first and gets its own lose clip; only
        // otherwise is the first entry tested for the win clip.
        if (GameplayManager.Instance.ResultScreenInfoList.Count > 1 && i_Character == PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[1].m_Visual))
        {
            winLoseAnim = "Tennis_Lose4";
        }
        else
        {
            string[] loseAnimations = { "Tennis_Lose", "Tennis_Lose2", "Tennis_Lose3" };
            // Random.Range with int bounds excludes the maximum, so a non-winner outside second
            // place gets index 0, 1 or 2.
            winLoseAnim = (i_Character == PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[0].m_Visual)) ? "Tennis_Win" : loseAnimations[Random.Range(0, loseAnimations.Length)];
        }
        tempPlayer.PlayAnim(winLoseAnim, WrapMode.Loop);
    }

    private void SetWinLoseText(List<SpriteText> i_TextList, Character i_Character)
    {
        string textKey = string.Empty;

        // The winner is whoever matches entry 0; any other character reads as the loser.
        if (GameplayManager.Instance.ResultScreenInfoList.Count > 0)
        {
            textKey = (i_Character == PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[0].m_Visual)) ? "id_RS_Winner" : "id_RS_Loser";
        }

        for (int i = 0; i < i_TextList.Count; ++i)
        {
            i_TextList[i].Text = LocalizationManager.Instance.GetString(textKey);
        }
    }

    protected void IntegrationButton_Training_OnClick()
    {
        PlayButtonSfx();
        // The reset screen is set before loading training, so the screen path later returns to the
        // sports center.
        ApplicationManager.Instance.ScreenPathResetScreen = ApplicationConfig.SCREEN.SportsCenterScreen;
        ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.TrainningScreen);
        // Training always continues in single player, even when the match was multiplayer.
        GameplayManager.Instance.Mode = GameplayManager.GameplayMode.SinglePlayer;
    }

    //-------------------------------------
    protected void IntegrationButton_Retry_OnClick()
    {
        // Single player goes through perk selection before replaying; multiplayer reloads the
        // level directly.
        if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
        {
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.PerkSelectionPopup);
        }
        else
        {
            GameplayManager.Instance.LoadSelectedLevel();
        }

        PlayAd();
        PlayButtonSfx();
    } // IntegrationButton_Retry_OnClick

    //-------------------------------------
    protected void IntegrationButton_NextQuit_OnClick()
    {
        // Defaults to the division screen; multiplayer instead goes to the play screen and resets
        // the path to the sports center.
        ApplicationConfig.SCREEN tApplicationScreen = ApplicationConfig.SCREEN.DivisionScreen;

        if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
        {
            ApplicationManager.Instance.ScreenPathResetScreen = ApplicationConfig.SCREEN.SportsCenterScreen;
            tApplicationScreen = ApplicationConfig.SCREEN.PlayScreen;
        }

        ApplicationManager.Instance.LoadScreen(tApplicationScreen);
        PlayAd();
        PlayButtonSfx();
    } // IntegrationButton_NextQuit_OnClick

    protected void PlayAd()
    {
        // The ad placement name depends on whether the player won the match.
        NMAManager.Instance.AppLaunchInterstitial(GameplayManager.Instance.PlayerHasWon ? "level_complete" : "level_failed");
    }
   


    /// <summary>
    /// Compares player one with the first four result entries in order and returns a 1-based place;
    /// e.g. a match at entry 2 returns 3. If none of the first four match, the method returns 1.
    /// </summary>
    private int GetJetskiPosition()
    {
        if(GameplayManager.Instance.P1Character == PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[0].m_Visual) )
        {
            return 1;
        }
        else if(GameplayManager.Instance.P1Character == PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[1].m_Visual) )
        {
            return 2;
        }
        
        else if(GameplayManager.Instance.P1Character == PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[2].m_Visual) )
        {
            return 3;
        }
        else if(GameplayManager.Instance.P1Character == PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[3].m_Visual) )
        {
            return 4;
        }

        return 1;
    }

    /// <summary>
    /// Also invoked through m_AndroidCallback, which Awake subscribes to, so the hardware back
    /// button leads to the division screen too.
    /// </summary>
    public void Button_Back_OnClick()
    {
        ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.DivisionScreen);
        PlayButtonSfx();

        // Clears the back-pressed flag so the next back press is handled again.
        m_BackPressed = false;
    }
        #endregion




    #endregion

}
