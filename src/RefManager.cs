using UnityEngine;

// The references of a level's scene that its managers look up: the parent of the court layout.
public class RefManager : MonoBehaviour
{
	public Transform m_LayoutParent;

	static RefManager m_Instance;

	public static RefManager Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}
}
