/*
 * Lets one or two players drag their buttons onto one of four screen corners, storing each choice
 * as P1Corner or P2Corner in GameplayManager. Start rebuilds the corner and button lists on first
 * use, clears the filled flags, and puts each button back at its start position or snaps it onto
 * its saved corner. OnEZDragDrop frees a player's corner when a drag begins, and when the button
 * is dropped it either claims a free corner or sends the button back. Confirm loads the selected
 * game's level only when the number of filled corners equals the player count.
 */
using UnityEngine;

public class CornerSelectScreen : BaseScreen {

	public GameObject					m_Corners;
	public GameObject 					m_Buttons;
	
	/// <summary>
	/// The numeric value of the gameplay mode is used as the player count. It bounds every loop
	/// over m_ButtonList.
	/// </summary>
	private int							m_NbPlayer;
	private bool[]						m_CornerFilled;
	private Vector3[]					m_StartPos;
	/// <summary>
	/// Index i must match the corner enum cast, (HUDGenericGame.Corner)i. The order is upper right,
	/// lower right, lower left, upper left.
	/// </summary>
	private GameObject[]				m_CornerList;
	private GameObject[]				m_ButtonList;

	
	
	protected override void  Awake()
	{
		base.Awake ();
		
		m_NbPlayer = (int)GameplayManager.Instance.Mode;
		
	}
	
	protected override void Start()
	{
		
		base.Start();
		
		if (m_CornerList == null)
		{	
			m_CornerList = new GameObject[4];
			m_CornerList[0] = m_Corners.transform.FindChild("CornerUpperRight").gameObject;
			m_CornerList[1] = m_Corners.transform.FindChild("CornerLowerRight").gameObject;
			m_CornerList[2] = m_Corners.transform.FindChild("CornerLowerLeft").gameObject;
			m_CornerList[3] = m_Corners.transform.FindChild("CornerUpperLeft").gameObject;
		}
		
		if (m_CornerFilled == null)
		{	
			m_CornerFilled = new bool[4];
		}
		
		// The flags are cleared on every Start, then set again from the saved corners below.
		for (int i = 0; i < m_CornerFilled.Length; ++i)
		{
			m_CornerFilled[i] = false;
		}
		
		if (m_ButtonList == null)
		{
			m_ButtonList = new GameObject[2];
			m_ButtonList[0] = m_Buttons.transform.FindChild("P1Button").gameObject;
			m_ButtonList[0].GetComponent<UIButton>().SetDragDropDelegate(OnEZDragDrop);
			
			m_ButtonList[1] = m_Buttons.transform.FindChild("P2Button").gameObject;
			m_ButtonList[1].GetComponent<UIButton>().SetDragDropDelegate(OnEZDragDrop);
		}
		
		if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
		{
			m_ButtonList[1].SetActive (true);
		}
		else
		{
			m_ButtonList[1].SetActive (false);
		}
		
		// The start positions are captured only the first time, before any snapping. Later runs
		// then return the buttons to where they were placed in the scene.
		if (m_StartPos == null)
		{
			m_StartPos = new Vector3[2];
			m_StartPos[0] = m_ButtonList[0].transform.position;
			m_StartPos[1] = m_ButtonList[1].transform.position;
		}
		
		
		for (int i = 0; i < m_ButtonList.Length; ++i)
		{
			m_ButtonList[i].transform.position = m_StartPos[i];
		}
		
		if (GameplayManager.Instance.P1Corner != HUDGenericGame.Corner.None)
		{
			UIButton cornerButton = m_CornerList [(int)GameplayManager.Instance.P1Corner].GetComponent<UIButton>();
			// because ezgui has been setup with a z-axis decallage, we need this shift
			m_ButtonList[0].transform.position = GetButtonCenter (cornerButton, new Vector3(0f, 0f, -1f));
			m_CornerFilled [(int)GameplayManager.Instance.P1Corner] = true;
		}
		
		// Player two is placed only in multiplayer and only on a corner different from player
		// one's, so one corner is never marked twice.
		if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer &&
			GameplayManager.Instance.P2Corner != HUDGenericGame.Corner.None &&
			GameplayManager.Instance.P2Corner != GameplayManager.Instance.P1Corner)
		{
			UIButton cornerButton = m_CornerList [(int)GameplayManager.Instance.P2Corner].GetComponent<UIButton>();
			// because ezgui has been setup with a z-axis decallage, we need this shift
			m_ButtonList[1].transform.position = GetButtonCenter (cornerButton, new Vector3(0f, 0f, -1f));
			m_CornerFilled [(int)GameplayManager.Instance.P2Corner] = true;
		}
	}
	
	protected override void Update()
	{
		base.Update();
	}

	
	private void OnEZDragDrop( EZDragDropParams parms )
	{
		if(parms.evt == EZDragDropEvent.Dropped)
		{
			int cornerNo;
			
			for (cornerNo = 0; cornerNo < m_CornerList.Length; ++cornerNo)
			{
				// A drop counts only on a free corner. The player's corner is recorded, the corner
				// is marked filled, and the button is snapped to its centre.
				if (parms.dragObj.DropTarget == m_CornerList[cornerNo] && m_CornerFilled[cornerNo] == false)
				{
					for (int i = 0; i < m_NbPlayer; ++i)
					{
						if (parms.dragObj.gameObject == m_ButtonList[i])
						{
							if (i == 0)
							{
								GameplayManager.Instance.P1Corner = (HUDGenericGame.Corner)cornerNo;
							}
							else
							{
								GameplayManager.Instance.P2Corner = (HUDGenericGame.Corner)cornerNo;
							}
							
							m_CornerFilled[cornerNo] = true;
							break;
						}
					}
					
					
					UIButton cornerButton = parms.dragObj.DropTarget.GetComponent<UIButton>();
					// because ezgui has been setup with a z-axis decallage, we need this shift
					parms.dragObj.transform.position = GetButtonCenter (cornerButton, new Vector3(0f, 0f, -1f));
					parms.dragObj.DropHandled = true;
					break;
				}
				
			}
			
			// if no good corner found 
			if (cornerNo == 4)
			{
				for (int i = 0; i < m_NbPlayer; ++i)
				{
					if (parms.dragObj.gameObject == m_ButtonList[i])
					{
						parms.dragObj.transform.position = m_StartPos[i];
						parms.dragObj.DropHandled = true;
						break;
					}
				}
			}
			
		}
		else if (parms.evt == EZDragDropEvent.Begin)
		{
			int idFillPlayer = -1;
			int idButton;
			
			// When the drag begins, the button's current corner is found, so that corner can be
			// freed and the player's choice reset to None before the drop.
			for (idButton = 0; idButton < m_NbPlayer; ++idButton)
			{
				if (parms.dragObj.gameObject == m_ButtonList[idButton])
				{
					if (idButton == 0)
					{
						idFillPlayer = (int)GameplayManager.Instance.P1Corner;
					}
					else
					{
						idFillPlayer = (int)GameplayManager.Instance.P2Corner;
					}
					break;
				}
			}
			
			// Runs only when the stored corner casts to a non-negative index. A button that had no
			// corner frees nothing here.
			if (idFillPlayer >= 0)
			{
				m_CornerFilled[idFillPlayer] = false;
				
				if (idButton == 0)
				{
					GameplayManager.Instance.P1Corner = HUDGenericGame.Corner.None;
				}
				else
				{
					GameplayManager.Instance.P2Corner = HUDGenericGame.Corner.None;
				}
			}
		}
		
	}
	
	#region private_callback
	
	private void OnBtnBackTap()
	{
		ApplicationManager.Instance.LoadPreviousScreen();
	}
	
	private void OnBtnConfirmTap()
	{
		
		int filled = 0;
		
		// Counts the claimed corners. The game starts only when every player holds one.
		foreach (bool b in m_CornerFilled)
		{
			if (b)
			{
				filled ++;
			}
		}
		
		if (filled == m_NbPlayer)
		{
			// Tennis and JetSki load their level and their audio bank. Any other game returns to
			// the previous screen.
			switch (GameplayManager.Instance.SelectedGame) 
			{
			case GameplayManager.Game.Tennis:
		    	ApplicationManager.Instance.LoadLevel(ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonTennis, true);
				m_AudioManager.LoadBank(FabricManagerExt.Group.TENNIS_GAME_GROUP);
				break;
			case GameplayManager.Game.JetSki :
		    	ApplicationManager.Instance.LoadLevel(ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonRacing, true);
				m_AudioManager.LoadBank(FabricManagerExt.Group.JETSKI_GAME_GROUP);
				break;
			default :
				ApplicationManager.Instance.LoadPreviousScreen();
				break;
			}
		}
		
	}
	
	#endregion	
	
	
	public void ButtonPlayOnClick()
	{
	    Debug.Log("ButtonPlayOnClick");
	}
	
	private Vector3 GetButtonCenter (UIButton i_Button, Vector3 i_Offset)
	{
		// Half of TopLeft plus half of BottomRight is the centre offset of the button. With
		// TopLeft (-1,1,0) and BottomRight (1,-1,0), the centre is the button's own position,
		// which is then shifted by the offset.
		return i_Button.transform.position + i_Button.TopLeft/2 + i_Button.BottomRight/2 + i_Offset;
	}
	
}
