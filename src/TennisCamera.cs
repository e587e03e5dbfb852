/*
 * Positions a Unity camera either at a serve spot or at an in-game spot, tweens between them with
 * iTween, and during play shifts it sideways and backwards to follow a target from TennisManager
 * once that target passes limit markers. mCamState drives this: the Place methods snap and set
 * ForServe or InGame, the StartCamTraveling methods start a MoveTo tween and set a Moving state,
 * and UpDnPanning_OnComplete settles the state when it ends. Start caches the limit positions and
 * builds the reusable tween parameter tables, so travel and shake calls rely on Start having run.
 * SetForSinglePlayer and SetForHeadToHead swap spots, field of view and child camera depths.
 */
using UnityEngine;
using System.Collections;
 
public class TennisCamera : MonoBehaviour
{
    /// <summary>
    /// Copied into mCamShakeParams in Start, so changing these afterwards does not alter the shake.
    /// </summary>
    public float ShakeTime = 0.2f;
    public float ShakeMagnitude = 0.2f;
 
    public float CharSizeSinglePlayer = 1.0f;
    public float HeadToHeadCamFoV;
    public float SinglePlayerCamFoV;
    public float CharSizeMultiPlayer = 2.5f;
    public float mUpDownPanTime = 1.0f;
    /// <summary>
    /// The overshoot beyond a limit is divided by these ratios: a target 4 units past the right
    /// limit with ratio 2 moves the camera 2 units.
    /// </summary>
    public float mHorizontalMoveRatio = 2.0f;
    public float mVerticalMoveRatio = 1.0f;
 
    public GameObject mBackLimit;
    public GameObject mLeftLimit;
    public GameObject mRightLimit;
    public GameObject mCamSpotInGame;
    public GameObject mCamSpotForServe;
    public GameObject mCamLookTarget;
    public GameObject SinglePlayerCamSpot;
    public GameObject SinglePlayerCamLookTarget;
    public GameObject HeadToHeadCamSpot;
    public GameObject HeadToHeadCamLookTarget;
    /// <summary>
    /// Both tables are built once in Start and reused; only the "position" entry is rewritten
    /// before each travel.
    /// </summary>
    private System.Collections.Hashtable mUpDownPanningParams = new System.Collections.Hashtable();
    private System.Collections.Hashtable mCamShakeParams = new System.Collections.Hashtable();
    private CamState mCamState; // Camera Anim State
    private float mTimer;
    private Vector3 mCamPosition = new Vector3(0,0,0);
    private Vector3 mCamAngle = new Vector3(0,0,0);
    /// <summary>
    /// Baseline that follow offsets are added to and that the camera returns to; taken from the
    /// transform in Start and replaced by the SetFor methods.
    /// </summary>
    private Vector3 mOriginalCamPosition;
    private Vector3 mTargetPosition;
    private Vector3 mBackLimitPosition;
    private Vector3 mRightLimitPosition;
    private Vector3 mLeftLimitPosition;
    // Use this for initialization
    void Start()
    {
        mOriginalCamPosition = gameObject.transform.position;
        mCamPosition = gameObject.transform.position;
 
        mBackLimitPosition = mBackLimit.transform.position;
        mRightLimitPosition = mRightLimit.transform.position;
        mLeftLimitPosition = mLeftLimit.transform.position;
        PlaceCameraForServe();
        // The null "position" is a placeholder filled with the destination spot just before each
        // MoveTo call.
        mUpDownPanningParams.Add("name", "mUpDownPanningParams");
        mUpDownPanningParams.Add("position", null);
        mUpDownPanningParams.Add("looktarget", mCamLookTarget.transform);
        mUpDownPanningParams.Add("islocal", true);
        mUpDownPanningParams.Add("orienttopath", true);
        mUpDownPanningParams.Add("time", mUpDownPanTime);
        mUpDownPanningParams.Add("easetype", iTween.EaseType.easeInOutQuad);
        // Callbacks are named methods invoked on this same gameObject when the tween starts and
        // ends.
        mUpDownPanningParams.Add("onstart", "UpDnPanning_OnStart");
        mUpDownPanningParams.Add("onstarttarget", gameObject);
        mUpDownPanningParams.Add("oncomplete", "UpDnPanning_OnComplete");
        mUpDownPanningParams.Add("oncompletetarget", gameObject);
 
        mCamShakeParams.Add("name", "mCamShakeParams");
        mCamShakeParams.Add("amount", new Vector3(ShakeMagnitude, ShakeMagnitude, ShakeMagnitude));
        mCamShakeParams.Add("time", ShakeTime);
        mCamShakeParams.Add("delay", 0f);
        mCamShakeParams.Add("islocal", true);
        mCamShakeParams.Add("looptype", iTween.LoopType.none);
        mCamShakeParams.Add("oncomplete", "CamShake_OnComplete");
        mCamShakeParams.Add("oncompletetarget", gameObject);
    }
	/////////////////////////////////////////////////////////	
	public void SetForSinglePlayer()
    {
        mCamSpotInGame = SinglePlayerCamSpot;
        mCamSpotForServe = SinglePlayerCamSpot;
        mCamLookTarget = SinglePlayerCamLookTarget;
        // The main camera renders at depth 0, the FX child at 2 and the characters child at 3, so
        // characters draw over effects and both over the scene.
        gameObject.camera.fieldOfView = SinglePlayerCamFoV;
        gameObject.camera.depth = 0;
        Camera cam;
        cam = transform.FindChild("CameraFX").GetComponent<Camera>();
        cam.fieldOfView = SinglePlayerCamFoV;
        cam.depth = 2;
        cam = transform.FindChild("CameraCharacters").GetComponent<Camera>();
        cam.fieldOfView = SinglePlayerCamFoV;
        cam.depth = 3;
        // Serve and in-game spots are the same here, so traveling between them leaves the camera
        // where it is.
        mOriginalCamPosition = mCamSpotInGame.transform.position;
        mCamPosition = mCamSpotInGame.transform.position;
        PlaceCameraForInGame();
    }
	
	/////////////////////////////////////////////////////////	
	public void SetForHeadToHead()
    {
        mCamSpotInGame = HeadToHeadCamSpot;
        mCamSpotForServe = HeadToHeadCamSpot;
        mCamLookTarget = HeadToHeadCamLookTarget;
        gameObject.camera.fieldOfView = HeadToHeadCamFoV;
        gameObject.camera.depth = 0;
        Camera cam;
        cam = transform.FindChild("CameraFX").GetComponent<Camera>();
        cam.fieldOfView = HeadToHeadCamFoV;
        cam.depth = 2;
        cam = transform.FindChild("CameraCharacters").GetComponent<Camera>();
        cam.fieldOfView = HeadToHeadCamFoV;
        cam.depth = 3;
        mOriginalCamPosition = mCamSpotInGame.transform.position;
        mCamPosition = mCamSpotInGame.transform.position;
        PlaceCameraForInGame();
    }
	
    /////////////////////////////////////////////////////////
    public void UpDnPanning_OnStart()
    {    
    }
	
    /////////////////////////////////////////////////////////
    public void UpDnPanning_OnComplete()
    {
        // Any tween ending while not MovingToInGame settles the state in ForServe.
        if (mCamState == CamState.MovingToInGame)
        {
            mCamState = CamState.InGame;
        }
        else
        {
            mCamState = CamState.ForServe;
        }
    }
    /////////////////////////////////////////////////////////
    public void PlayTextAnimation(string iStringToShow)
    {
    }
 
    /////////////////////////////////////////////////////////
    public void StopTextAnimation()
    {
    }
 
    /////////////////////////////////////////////////////////
    void Update()
    {
        // Follow logic runs only in InGame; the Moving and ForServe states leave the position to
        // tweens or the fixed spot.
        if(mCamState == CamState.InGame)
        {
            mTargetPosition = TennisManager.Instance.GetCameraTarget();
            // Example: left limit x -5, target x -9, ratio 2 gives fTemp -2, so the camera x
            // becomes original x - 2; inside the limits x snaps back to the original.
            if(mTargetPosition.x < mLeftLimitPosition.x ||
                mTargetPosition.x > mRightLimitPosition.x)
            {
                float fTemp = 0;
                if(mTargetPosition.x < mLeftLimitPosition.x)
                {
                    fTemp = (mTargetPosition.x - mLeftLimitPosition.x) / mHorizontalMoveRatio;
                }
                else if(mTargetPosition.x > mRightLimitPosition.x)
                {
                    fTemp = (mTargetPosition.x - mRightLimitPosition.x) / mHorizontalMoveRatio;
                }
                mCamPosition = transform.position;
                mCamPosition.x = mOriginalCamPosition.x + fTemp;
                transform.position = mCamPosition;
            }
            else if(transform.position.x != mOriginalCamPosition.x)
            {
                mCamPosition = transform.position;
                mCamPosition.x = mOriginalCamPosition.x;
                transform.position = mCamPosition;
            }
            // Depth follows only behind the back limit, e.g. back limit z -10, target z -13, ratio
            // 1 puts the camera at original z - 3; otherwise z returns to the original.
            if(mTargetPosition.z < mBackLimitPosition.z)
            {
                mCamPosition = transform.position;
                mCamPosition.z = mOriginalCamPosition.z + (mTargetPosition.z - mBackLimitPosition.z) / mVerticalMoveRatio;
                transform.position = mCamPosition;
            }
            else if(transform.position.z != mOriginalCamPosition.z)
            {
                mCamPosition = transform.position;
                mCamPosition.z = mOriginalCamPosition.z;
                transform.position = mCamPosition;
            }
        }
    }
    /////////////////////////////////////////////////////////
    public void PlaceCameraForServe()
    {
        // LookAt is immediately overridden by copying the spot's euler angles, so the final
        // orientation is the spot's own.
        mCamPosition = mCamSpotForServe.transform.position;
        mCamState = CamState.ForServe;
        transform.position = mCamPosition;
        transform.LookAt(mCamLookTarget.transform.position);
        transform.eulerAngles = mCamSpotForServe.transform.eulerAngles;
    }
    /////////////////////////////////////////////////////////
    public void PlaceCameraForInGame()
    {
        mCamPosition = mCamSpotInGame.transform.position;
        mCamState = CamState.InGame;
        transform.position = mCamPosition;
        transform.LookAt(mCamLookTarget.transform.position);
        transform.eulerAngles = mCamSpotInGame.transform.eulerAngles;
    }
    /////////////////////////////////////////////////////////
    public void StartCamTravelingAfterServe()
    {
        // Only acts from ForServe or while still moving there; an unfinished serve tween is
        // stopped first so the two MoveTo tweens do not fight.
        if (mCamState == CamState.MovingToForServe ||
            mCamState == CamState.ForServe)
        {
            if (mCamState == CamState.MovingToForServe)
            {
                iTween.Stop(gameObject);
            }
            mCamState = CamState.MovingToInGame;
            mUpDownPanningParams["position"] = mCamSpotInGame.transform;
            iTween.MoveTo(gameObject, mUpDownPanningParams);
        }
    }
    /////////////////////////////////////////////////////////
    public void StartCamTravelingForServe()
    {
        // Mirror of StartCamTravelingAfterServe: only leaves InGame or an unfinished move toward
        // it.
        if ((mCamState == CamState.MovingToInGame)
                || (mCamState == CamState.InGame))
        {
            if (mCamState == CamState.MovingToInGame)
            {
                iTween.Stop(gameObject);
            }
            mCamState = CamState.MovingToForServe;
            mUpDownPanningParams["position"] = mCamSpotForServe.transform;
            iTween.MoveTo(gameObject, mUpDownPanningParams);
        }
    }

    /////////////////////////////////////////////////////////
    public void ShakeItBaby()
	{
        // Outside InGame, any running tween is stopped and the camera snaps to the in-game spot,
        // so the shake always starts from that spot and the state is InGame during it.
        if (mCamState != CamState.InGame)
        {
            if (mCamState == CamState.MovingToInGame ||
                mCamState == CamState.MovingToForServe ||
                mCamState == CamState.Shaking)
            {
                iTween.Stop(gameObject);
            }
			PlaceCameraForInGame();
		}
		
        iTween.ShakePosition(gameObject, mCamShakeParams);
	}
	
    /////////////////////////////////////////////////////////
    public void CamShake_OnComplete()
    {
        // Snapping back discards any offset the shake left behind.
        PlaceCameraForInGame();
    }
	
    /////////////////////////////////////////////////////////
    private enum CamState
	{
        InGame,
        MovingToInGame,
        MovingToForServe,
        ForServe,
        Shaking,
    }
}
