using UnityEngine;

// The UI settings the splash screen's object carries in the scene; no script reads them.
public class UI_ObjectSettingsExt : MonoBehaviour
{
}
