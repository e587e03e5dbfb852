/*
 * Switches a configured set of GameObjects together. Start hides all of them, and Enable and
 * Disable then turn every listed object on or off.
 */
using UnityEngine;

public class GameObjActivator : MonoBehaviour 
{
    public GameObject[] m_GameObjs ;
    
    // Use this for initialization
    void Start () 
    {
        Disable() ;
    }
    
    public void Enable()
    {
        for (int i = 0; i < m_GameObjs.Length; i++)
        {
            m_GameObjs[i].SetActive(true) ;
        }
    }
    
    public void Disable()
    {
        for (int i = 0; i < m_GameObjs.Length; i++)
        {
            m_GameObjs[i].SetActive(false) ;
        }
    }
}
