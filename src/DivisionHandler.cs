/*
 * Holds Inspector references for a division screen's title, radio buttons and match items.
 */
using UnityEngine;

public class DivisionHandler : MonoBehaviour
{
	public SpriteText m_Title ; 
	public UIRadioBtn[] m_RadioButtons ;
	public DivisionPanelItem[]	m_MatchItems ;
}
