using UnityEngine;

// The base of the game's managers: they live on the persistent object of the first scene.
public class BaseManager : MonoBehaviour
{
	protected virtual void Awake()
	{
	}

	protected virtual void OnDestroy()
	{
	}
}
