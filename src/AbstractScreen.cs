using UnityEngine;

// The root of every screen, popup and transition.
public class AbstractScreen : MonoBehaviour
{
	#region members
	protected Camera mCamera;
	protected int m_Layer;
	protected FabricManagerExt m_AudioManager;
	protected bool m_BackPressed;

	// What the Android back button does on this screen.
	public Callback m_AndroidCallback;
	#endregion

	#region unity
	protected virtual void Awake()
	{
		m_AudioManager = FabricManagerExt.Instance;
		if (mCamera == null)
		{
			mCamera = GetComponentInChildren<Camera>();
		}
		if (mCamera != null)
		{
			m_Layer = mCamera.cullingMask;
		}
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}
	#endregion

	#region states
	protected virtual void PreProcess()
	{
	}

	protected virtual void StateIntroEnter()
	{
	}

	protected virtual void StateOutEnter()
	{
	}

	protected virtual void StateOutExit()
	{
	}

	public virtual void UnlockScreen()
	{
	}
	#endregion

	protected void PlayButtonSfx()
	{
		if (m_AudioManager == null)
		{
			m_AudioManager = FabricManagerExt.Instance;
		}
		m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.BtnClic);
	}
}
