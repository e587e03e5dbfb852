/*
 * Sets up a division panel. Setup points the style sheet at a camera and gives each match item its
 * slot index and the division index, and UnlockAll forwards to every item.
 */
using UnityEngine;

public class DivisionPanel :  MonoBehaviour
{
    public StyleSheet           m_StyleSheet = null ;
	public DivisionPanelItem[]	m_MatchItems ;

	public void Setup(Camera i_Camera, int i_DivisionIndex)
	{
		m_StyleSheet.SetCameraRecursivly(i_Camera) ;
		
		for (int i = 0; i < m_MatchItems.Length; i++)
		{
			m_MatchItems[i].Setup(i, i_DivisionIndex) ;
		}
	}

	public void UnlockAll()
	{
		for (int i = 0; i < m_MatchItems.Length; i++)
		{
			m_MatchItems[i].UnlockAll() ;
		}
	}
}
