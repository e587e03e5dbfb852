// Stand-in for the studio's StyleSheet layout component (the margins and alignment of a UI block). Layout is not
// drawn here, so setting the camera and resetting the sheet change nothing that the game reads.
using UnityEngine;

public class StyleSheet : MonoBehaviour
{
    public enum Display { CENTER }

    public int margin_left;

    public void ResetStyleSheet() { ResetStyleSheet(false); }
    public void ResetStyleSheet(bool i_Recursive) { }
    public void SetCameraRecursivly(Camera i_Camera) { }
}
