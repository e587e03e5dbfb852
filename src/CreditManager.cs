using UnityEngine;

// Builds the rolling credits: adds and removes the credit items and lays them out one under the other.
public class CreditManager : MonoBehaviour
{
	public float m_LineHeight = 1f;

	void OnEnable()
	{
		GenerateCredits();
	}

	public GameObject AddItem(Transform i_Parent)
	{
		GameObject item = new GameObject("...");
		item.transform.parent = i_Parent;
		item.AddComponent<SpriteText>();
		item.AddComponent<LocalizedAsset>();
		item.AddComponent<CreditItem>().m_CreditManagerRef = this;

		CreditGroup group = i_Parent.GetComponent<CreditGroup>();
		if (group != null)
		{
			group.m_GroupItems.Add(item);
		}
		return item;
	}

	public void RemoveItem(GameObject i_Item)
	{
		BaseCreditObject credit = i_Item.GetComponent<BaseCreditObject>();
		if (credit != null)
		{
			credit.Destroy();
		}
		i_Item.transform.parent = null;
		Destroy(i_Item);
		GenerateCredits();
	}

	// Places every credit object in order (a group's items in the group's order) and updates its text.
	public void GenerateCredits()
	{
		float y = 0f;
		foreach (Transform child in transform)
		{
			y = Place(child.gameObject, y);
			CreditGroup group = child.GetComponent<CreditGroup>();
			if (group != null)
			{
				foreach (GameObject item in group.m_GroupItems)
				{
					y = Place(item, y);
				}
			}
		}
	}

	float Place(GameObject i_Object, float i_Y)
	{
		BaseCreditObject credit = i_Object.GetComponent<BaseCreditObject>();
		if (credit == null)
		{
			return i_Y;
		}
		credit.m_CreditManagerRef = this;
		Vector3 position = i_Object.transform.position;
		position.y = transform.position.y + i_Y;
		i_Object.transform.position = position;
		if (!string.IsNullOrEmpty(credit.m_LocalizationID))
		{
			credit.UpdateLocalization();
		}
		return i_Y - m_LineHeight;
	}
}
