using UnityEngine;

// The help: one HelpPanel a page, with next and previous.
public class HelpPopup : BasePopup
{
	public HelpPanel[] m_Panels;

	int m_Page;

	protected override void Start()
	{
		base.Start();
		for (int i = 0; i < m_Panels.Length; i++)
		{
			m_Panels[i].Init(i);
		}
		ShowPage(0);
		m_AndroidCallback += OnClick_Close;
	}

	public void OnClick_Next()
	{
		ShowPage(Mathf.Min(m_Page + 1, m_Panels.Length - 1));
	}

	public void OnClick_Previous()
	{
		ShowPage(Mathf.Max(m_Page - 1, 0));
	}

	public void OnClick_Close()
	{
		PlayButtonSfx();
		HidePopup();
	}

	void ShowPage(int i_Page)
	{
		m_Page = i_Page;
		for (int i = 0; i < m_Panels.Length; i++)
		{
			m_Panels[i].gameObject.SetActive(i == m_Page);
		}
	}
}
