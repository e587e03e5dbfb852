using UnityEngine;
using System.Collections.Generic;

// A row of items scrolled one at a time, with a dot per item lit for the current one.
public class UIScrollListWithDots : MonoBehaviour
{
	public PackedSprite[] m_Dots;
	public float m_Spacing = 10f;

	List<GameObject> m_Items = new List<GameObject>();
	int m_CurrentItemIndex;

	public int CurrentItemIndex
	{
		get { return m_CurrentItemIndex; }
	}

	public void AddItem(GameObject i_Item)
	{
		i_Item.transform.parent = transform;
		m_Items.Add(i_Item);
		ScrollTo(m_CurrentItemIndex);
	}

	public void OnClick_Next()
	{
		ScrollTo(m_CurrentItemIndex + 1);
	}

	public void OnClick_Previous()
	{
		ScrollTo(m_CurrentItemIndex - 1);
	}

	// Centres the item, selects it and lights its dot.
	public void ScrollTo(int i_Index)
	{
		m_CurrentItemIndex = Mathf.Clamp(i_Index, 0, Mathf.Max(m_Items.Count - 1, 0));
		for (int i = 0; i < m_Items.Count; i++)
		{
			m_Items[i].transform.localPosition = new Vector3((i - m_CurrentItemIndex) * m_Spacing, 0f, 0f);
			m_Items[i].SendMessage(i == m_CurrentItemIndex ? "Select" : "UnSelect", SendMessageOptions.DontRequireReceiver);
		}
		for (int i = 0; i < m_Dots.Length; i++)
		{
			m_Dots[i].gameObject.SetActive(i < m_Items.Count);
			m_Dots[i].PlayAnim(i == m_CurrentItemIndex ? "on" : "off");
		}
	}
}
