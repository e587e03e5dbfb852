/*
 * Deactivates its own GameObject on Awake, hiding it and its children.
 */
using UnityEngine;

public class HiddenRoot : MonoBehaviour 
{
	void Awake()
	{
		this.gameObject.SetActive(false);
	}
}
