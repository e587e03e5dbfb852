using UnityEngine;

// A popup opened by the PopupManager over the current screen.
public class BasePopup : AbstractPopup
{
	[HideInInspector]
	public ApplicationConfig.POPUP m_PopupType;

	// Generic popups take what they show from the PopupManager.
	public virtual void SetInfo(PopupManager.SetInfo i_Info)
	{
	}

	public void HidePopup()
	{
		PopupManager.Instance.ClosePopup(this);
	}

	protected override void Update()
	{
		base.Update();

		if (Input.GetKeyDown(KeyCode.Escape) && !m_BackPressed && PopupManager.Instance.TopPopup == this && m_AndroidCallback != null)
		{
			m_BackPressed = true;
			m_AndroidCallback();
		}
	}
}
