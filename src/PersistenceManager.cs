/*
 * Stores objects by integer id in one shared PersistenceManager whose game object can survive
 * scene loads. Callers store an object under an id and later retrieve it, which also removes the
 * entry. Stored GameObjects are parented under the manager and deactivated while they wait.
 */
using UnityEngine;
using System.Collections.Generic;

// This is a singleton class for persisting objects throughout scene changes.
public class PersistenceManager : MonoBehaviour
{
    private static PersistenceManager m_Instance;
    private Dictionary<int, object> m_ObjectDirectory;

    public bool m_DontDestroyOnLoad = true;

    // Use this for initialization
    private void Initialize()
    {
        m_ObjectDirectory = new Dictionary<int, object>();
    }

    public static PersistenceManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    private void Awake()
    {
        if (m_DontDestroyOnLoad)
            DontDestroyOnLoad(gameObject);

        // The first instance to wake becomes Instance and creates the directory, and later ones
        // log an error and destroy only this component.
        if (m_Instance == null)
        {
            m_Instance = this;
            m_Instance.Initialize();
        }
        else
        {
            Debug.LogError("More than one instance of PersistenceManager.", this);
            Destroy(this);
        }
    }

    public void PersistObject(int Id, GameObject aPersistee)
    {
        // Dictionary.Add throws when the id is already stored, so an id holds one object until it
        // is retrieved.
        m_ObjectDirectory.Add(Id, aPersistee);
        aPersistee.transform.parent = transform;
        aPersistee.SetActive(false);
    }

    public void PersistObject(int Id, object aPersistee)
    {
        m_ObjectDirectory.Add(Id, aPersistee);
    }

    public GameObject RetreiveObject(int Id, Transform aNewParent)
    {
        GameObject returnObj = null;

        if (m_ObjectDirectory.ContainsKey(Id))
        {
            returnObj = m_ObjectDirectory[Id] as GameObject;

            // The entry is removed on retrieval, so a second call with the same id returns null.
            m_ObjectDirectory.Remove(Id);

            // Only the parent changes here, and the object stays inactive until the caller
            // activates it.
            returnObj.transform.parent = aNewParent;
        }

        return returnObj;
    }

    public object RetreiveObject(int Id)
    {
        object returnObj = null;

        if (m_ObjectDirectory.ContainsKey(Id))
        {
            returnObj = m_ObjectDirectory[Id];

            m_ObjectDirectory.Remove(Id);
        }

        return returnObj;
    }

    public bool ContainsKey(int Id)
    {
        return m_ObjectDirectory.ContainsKey(Id);
    }

    public void Clear()
    {
        m_ObjectDirectory.Clear();
    }
}
