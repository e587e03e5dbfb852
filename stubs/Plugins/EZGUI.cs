// Stand-in for the EZ GUI subset the game uses (Above and Beyond Software): texts, packed sprites, buttons,
// radio buttons, text fields and the UI manager's camera list. Nothing is drawn; the host runs the controls.
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string Text { get; set; } = "";
}

public class PackedSprite : MonoBehaviour
{
    // The last animation played (its name, or its index as text), so that it can be shown.
    public string PlayingAnim { get; private set; } = "";

    public void PlayAnim(int index) { PlayingAnim = index.ToString(); }
    public void PlayAnim(string name) { PlayingAnim = name; }
}

public class UITextField : MonoBehaviour
{
    public string Text { get; set; } = "";
    public TouchScreenKeyboardType type;
}

// EZ GUI's drag and drop: a control's delegate hears when a drag begins and when the control is dropped.
public enum EZDragDropEvent { Begin, Dropped, Cancelled }

public interface IUIObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
    GameObject DropTarget { get; }
    bool DropHandled { set; }
}

public struct EZDragDropParams
{
    public EZDragDropEvent evt;
    public IUIObject dragObj;
}

public delegate void EZDragDropDelegate(EZDragDropParams parms);

// What the clickable controls share: the method named in the inspector runs on its input event, as EZ GUI
// runs it on touch. The host calls Press, Release or Click; a disabled control does nothing.
public abstract class AutoSpriteControlBase : MonoBehaviour, IUIObject
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }
    public enum INPUT_EVENT { PRESS, RELEASE, TAP }

    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public INPUT_EVENT whenToInvoke = INPUT_EVENT.TAP;
    public CONTROL_STATE controlState { get; private set; }
    bool m_Pressed;

    public void SetControlState(CONTROL_STATE s) { controlState = s; }

    public void Press()
    {
        if (controlState == CONTROL_STATE.DISABLED) return;
        m_Pressed = true;
        OnInput(INPUT_EVENT.PRESS);
    }

    // A release after a press on the control is also a tap.
    public void Release()
    {
        if (controlState == CONTROL_STATE.DISABLED) return;
        OnInput(INPUT_EVENT.RELEASE);
        if (m_Pressed) OnInput(INPUT_EVENT.TAP);
        m_Pressed = false;
    }

    public void Click()
    {
        Press();
        Release();
    }

    EZDragDropDelegate m_DragDropDelegate;
    bool m_DropHandled;
    public GameObject DropTarget { get; private set; }
    public bool DropHandled { set { m_DropHandled = value; } }
    public void SetDragDropDelegate(EZDragDropDelegate del) { m_DragDropDelegate = del; }

    // Drags the control over the target (an object with a collider, or none) and drops it there; a drop that no
    // delegate handles puts the control back where the drag began.
    public void DragAndDrop(GameObject i_Target)
    {
        if (controlState == CONTROL_STATE.DISABLED) return;
        Vector3 start = transform.position;
        m_DropHandled = false;
        DropTarget = null;
        SendDragDrop(EZDragDropEvent.Begin);
        DropTarget = (i_Target != null && i_Target.GetComponent<Collider>() != null) ? i_Target : null;
        if (i_Target != null) transform.position = i_Target.transform.position;
        SendDragDrop(EZDragDropEvent.Dropped);
        if (!m_DropHandled) transform.position = start;
        DropTarget = null;
    }

    void SendDragDrop(EZDragDropEvent i_Event)
    {
        if (m_DragDropDelegate != null) m_DragDropDelegate(new EZDragDropParams { evt = i_Event, dragObj = this });
    }

    protected virtual void OnInput(INPUT_EVENT i_Event)
    {
        if (i_Event == whenToInvoke && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
    }
}

public class UIButton : AutoSpriteControlBase
{
    // The studio's extra actions: a method called with an argument on an input event.
    [System.Serializable]
    public class ActionInfo
    {
        public MonoBehaviour script;
        public string method = "";
        public string sArgument = "";
        public INPUT_EVENT whenToInvoke = INPUT_EVENT.TAP;
    }

    public ActionInfo[] actionInfo = new ActionInfo[0];

    // The sprite is centred on its object and has no size here.
    public Vector3 TopLeft { get { return Vector3.zero; } }
    public Vector3 BottomRight { get { return Vector3.zero; } }

    protected override void OnInput(INPUT_EVENT i_Event)
    {
        base.OnInput(i_Event);
        foreach (ActionInfo action in actionInfo)
            if (action.whenToInvoke == i_Event && action.script != null)
                action.script.SendMessage(action.method, action.sArgument);
    }
}

// Radio buttons with the same parent form a group: setting one on turns its siblings off. A tap turns it on.
public class UIRadioBtn : AutoSpriteControlBase
{
    bool m_Value;

    public bool Value
    {
        get { return m_Value; }
        set
        {
            m_Value = value;
            if (!value || transform.parent == null) return;
            foreach (Transform sibling in transform.parent)
            {
                UIRadioBtn other = sibling.GetComponent<UIRadioBtn>();
                if (other != null && other != this) other.m_Value = false;
            }
        }
    }

    protected override void OnInput(INPUT_EVENT i_Event)
    {
        if (i_Event == INPUT_EVENT.TAP) Value = true;
        base.OnInput(i_Event);
    }
}

[System.Serializable]
public class EZCameraSettings
{
    public Camera camera;
    public LayerMask mask;
}

// The cameras the UI is seen through, in order.
public class UIManager : MonoBehaviour
{
    public static UIManager instance { get; private set; }
    public List<EZCameraSettings> m_ListCameraSettings = new List<EZCameraSettings>();

    void Awake() { instance = this; }

    public void AddCamera(Camera cam, LayerMask mask, float depth) { AddCamera(cam, mask, depth, m_ListCameraSettings.Count); }

    public void AddCamera(Camera cam, LayerMask mask, float depth, int index)
    {
        EZCameraSettings settings = new EZCameraSettings();
        settings.camera = cam;
        settings.mask = mask;
        m_ListCameraSettings.Insert(index, settings);
    }

    public void RemoveCamera(ref Camera cam)
    {
        Camera removed = cam;
        m_ListCameraSettings.RemoveAll(s => s.camera == removed);
    }

    public void ReplaceCamera(int index, Camera cam) { m_ListCameraSettings[index].camera = cam; }
}
