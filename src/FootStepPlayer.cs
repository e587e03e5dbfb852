/*
 * Plays a 3D footstep sound on this object each time its trigger collider is entered, until the
 * tennis manager reports the game is over; both managers are cached in Start.
 */
using UnityEngine;

public class FootStepPlayer : MonoBehaviour
{
    private TennisManager m_Manager;
    private FabricManagerExt m_AudioManager ;

    protected void Start()
    {
        m_Manager = TennisManager.Instance ;
        m_AudioManager = FabricManagerExt.Instance ;
    }

    private void OnTriggerEnter(Collider i_Collider)
    {
        if (!m_Manager.mGameIsOver)
        {
            m_AudioManager.PlaySFX_3D( FabricManagerExt.SoundEvent.player_step, this.gameObject ) ;
        }
    }
}
