/*
 * Plays visual and sound effects for ball events: bounces, out calls, serve hits and player hits.
 * Awake sets the singleton and instantiates each effect prefab once at the origin; Start fetches
 * the audio manager and the ball from TennisManager, so the Create methods rely on Start having
 * run. Each call moves a reused effect object to the ball and plays a named animation, or asks the
 * ball to play hit, trail and sound effects chosen from the ball's last hit type or the hitting
 * player's state.
 */
using UnityEngine;
using BriteLix;
using SpriteTextLocalizator;
 
public class TennisFXManager : MonoBehaviour
{
    public GameObject mBallBounceFXRef;
	public GameObject mWrongBounceFXRef;
 
    private SpriteText m_WrongBounceText;
    private Ball m_Ball;
    private GameObject m_BallBounceFX;
	private GameObject m_WrongBounceFX;
    private FabricManagerExt m_AudioManager;
    private static TennisFXManager instance;
 
    public static TennisFXManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
		// Each Awake overwrites the instance, so the last TennisFXManager to wake is the one used.
		instance = this;	
		if(mBallBounceFXRef != null)
		{
			m_BallBounceFX =  Instantiate(mBallBounceFXRef, Vector3.zero, Quaternion.identity) as GameObject;
		}
		
		if(mWrongBounceFXRef != null)
		{
	        m_WrongBounceFX = Instantiate(mWrongBounceFXRef, Vector3.zero, Quaternion.identity) as GameObject;
			// If no child named "Txt_Out" is found, the text stays null and the out animation
			// plays without changing its text.
			Transform TFormText = m_WrongBounceFX.transform.FindChildRecursivly("Txt_Out");
	        if (TFormText != null)
	        {
	            m_WrongBounceText = TFormText.gameObject.GetComponent<LocalizedSpriteText>();
	        }
		}
    }

    // Use this for initialization
    void Start()
    {
        m_AudioManager = FabricManagerExt.Instance;
        m_Ball = TennisManager.Instance.mBallRef;
    }
    
    public void CreateABallBounce()
    {
        if(m_BallBounceFX != null)
        {
            // Every bounce plays the generic 3D bounce sound on the ball; PlayBallBounceSound may
            // add a second, 2D sound.
            m_AudioManager.PlaySFX_3D(FabricManagerExt.SoundEvent.ball_bounce, m_Ball.gameObject);
            m_BallBounceFX.transform.position = m_Ball.transform.position;
            m_BallBounceFX.transform.rotation = Quaternion.identity;
            PlayBallBounceSound(m_Ball.LastHitType);
            // Hit types without a case move the effect to the ball but play no animation.
            switch(m_Ball.LastHitType)
            {
                case Ball.HitType.normal:     m_BallBounceFX.animation.Play("FX_Tennis_BallBounce_Normal");   break;
                case Ball.HitType.speed:      m_BallBounceFX.animation.Play("FX_Tennis_BallBounce_Speed");    break;
                case Ball.HitType.power:      m_BallBounceFX.animation.Play("FX_Tennis_BallBounce_Power");    break;
                case Ball.HitType.shattered:  m_BallBounceFX.animation.Play("FX_Tennis_BallBounce_Shattered");    break;
                case Ball.HitType.glancing:   m_BallBounceFX.animation.Play("FX_Tennis_BallBounce_Glancing");    break;
                case Ball.HitType.smash:      m_BallBounceFX.animation.Play("FX_Tennis_BallBounce_Smash");    break;
            }
        }
    }

    public void PlayBallBounceSound(Ball.HitType i_HitType)
    {
        // Only shattered hits map to an extra sound; every other type stays NONE and plays
        // nothing.
        FabricManagerExt.SoundEvent iSound = FabricManagerExt.SoundEvent.NONE;
        switch (i_HitType)
        {
            case Ball.HitType.shattered:    iSound = FabricManagerExt.SoundEvent.ten_shatter_bounce;    break;
        }
        if(iSound != FabricManagerExt.SoundEvent.NONE)
        {
            FabricManagerExt.Instance.PlaySFX_2D(iSound);
        }
    }

    public void CreateAWrongBounce(string i_Text)
	{
        // Out calls are suppressed once the match is over.
        if (m_WrongBounceFX != null && TennisManager.Instance.mGameIsOver == false)
        {
            m_WrongBounceFX.transform.position = m_Ball.transform.position;
            // Copying the main camera's rotation makes the out text face the viewer.
            m_WrongBounceFX.transform.rotation = Camera.main.transform.rotation;
            if (m_WrongBounceText != null)
            {
                m_WrongBounceText.Text = i_Text;
            }
            m_WrongBounceFX.animation.Play("FX_Tennis_BallOut");
        }
	}
	
	public void ServeBallHit(bool i_IsPerfectServe)
	{
		// A perfect serve gets smash visuals and the smash hit sound; a normal serve gets normal
		// visuals and no hit sound.
		if(i_IsPerfectServe)
        {
            m_Ball.PlayFXHitAnim(Ball.HitType.smash);
            m_Ball.PlayFXTrailAnim(Ball.HitType.smash);
            m_Ball.PlaySoundHit(Ball.HitType.smash);
		}
        else
        {
            m_Ball.PlayFXHitAnim(Ball.HitType.normal);
            m_Ball.PlayFXTrailAnim(Ball.HitType.normal);
        }
	}
	
    public void CreateABallHit(TennisPlayer i_Player)
    {
        // A perfect hit takes smash visuals and sound and skips the power and lob checks.
        if (i_Player.m_IsNextHitPerfect)
        {
            m_Ball.PlayFXHitAnim(Ball.HitType.smash);
            m_Ball.PlayFXTrailAnim(Ball.HitType.smash);
            m_Ball.PlaySoundHit(Ball.HitType.smash);
            return;
        }
		// Late hits play no hit sound, and Pwr0 has no sound case either.
		if(i_Player.IsLateHit == false)
		{
	        switch (i_Player.PowerLevel)
	        {
				case PowerBarController.PowerLvlType.Pwr1:     m_Ball.PlaySoundHit(Ball.HitType.speed);       break;
				case PowerBarController.PowerLvlType.Pwr2:     m_Ball.PlaySoundHit(Ball.HitType.power);       break;
				case PowerBarController.PowerLvlType.Pwr3:     m_Ball.PlaySoundHit(Ball.HitType.shattered);   break;
	        }
		}
		
        // A lob shows glancing visuals whatever the power level, though the power-based sound
        // above has already played.
        if (i_Player.m_IsNextHitLob)
        {
            m_Ball.PlayFXHitAnim(Ball.HitType.glancing);
            m_Ball.PlayFXTrailAnim(Ball.HitType.glancing);
        }
        else
        {
            switch (i_Player.PowerLevel)
            {
                case PowerBarController.PowerLvlType.Pwr0:
                {
                    m_Ball.PlayFXHitAnim(Ball.HitType.normal);
                    m_Ball.PlayFXTrailAnim(Ball.HitType.normal);
                }
                    break;
                case PowerBarController.PowerLvlType.Pwr1:
                {
                    m_Ball.PlayFXHitAnim(Ball.HitType.speed);
                    m_Ball.PlayFXTrailAnim(Ball.HitType.speed);
                }
                    break;
                case PowerBarController.PowerLvlType.Pwr2:
                {
                    m_Ball.PlayFXHitAnim(Ball.HitType.power);
                    m_Ball.PlayFXTrailAnim(Ball.HitType.power);
                }
                    break;
                case PowerBarController.PowerLvlType.Pwr3:
                {
                    m_Ball.PlayFXHitAnim(Ball.HitType.shattered);
                    m_Ball.PlayFXTrailAnim(Ball.HitType.shattered);
                }
                    break;
            }
        }
    }

    public void CancelTrail()
    {
        // Guards calls made before Start has fetched the ball.
        if(m_Ball != null)
        {
            m_Ball.PlayFXTrailAnim(Ball.HitType.off);
        }
    }
}
