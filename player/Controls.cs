// Finds the UI toolkit's controls by name and runs them as the toolkit would on a tap.
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Controls
    {
        public static void Click(string name, TextWriter output)
        {
            AutoSpriteControlBase control = Find<AutoSpriteControlBase>(name, output);
            if (control != null) control.Click();
        }

        public static void Press(string name, bool down, TextWriter output)
        {
            AutoSpriteControlBase control = Find<AutoSpriteControlBase>(name, output);
            if (control == null) return;
            if (down) control.Press();
            else control.Release();
        }

        public static void Drag(string name, string target, TextWriter output)
        {
            AutoSpriteControlBase control = Find<AutoSpriteControlBase>(name, output);
            if (control == null) return;
            GameObject drop = null;
            foreach (GameObject go in Show.ActiveObjects()) if (go.name == target) { drop = go; break; }
            if (drop == null) output.WriteLine("no active object named " + target);
            control.DragAndDrop(drop);
        }

        public static void Type(string name, string text, TextWriter output)
        {
            UITextField field = Find<UITextField>(name, output);
            if (field != null) field.Text = text;
        }

        // The object named NAME carrying a T that a touch would hit, the topmost first; null (said) if none, beneath an
        // open popup, disabled or with its collider off.
        static T Find<T>(string name, TextWriter output) where T : Component
        {
            T found = null;
            int top = -1;
            foreach (GameObject go in Show.ActiveObjects())
            {
                T candidate = go.name == name ? go.GetComponent<T>() : null;
                int layer = candidate != null ? Layer(go.transform) : -1;
                if (layer > top) { found = candidate; top = layer; }
            }
            if (found == null) { Missing(name, output); return null; }
            AutoSpriteControlBase control = found as AutoSpriteControlBase;
            Collider collider = found.GetComponent<Collider>();
            if (top < Popups()) output.WriteLine("control " + name + " is beneath a popup");
            else if (control != null && control.controlState == AutoSpriteControlBase.CONTROL_STATE.DISABLED || collider != null && !collider.enabled)
                output.WriteLine("control " + name + " is disabled");
            else return found;
            return null;
        }

        // How high a touch meets the object: the rank-up popup above all, then the open popups (the last opened on
        // top, the bottom bar level with it), the screen beneath (0).
        static int Layer(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                if (t.GetComponent<RankUpPopup>() != null) return int.MaxValue;
                if (t.GetComponent<BottomBar>() != null) return Popups();
                BasePopup popup = t.GetComponent<BasePopup>();
                if (popup != null) return PopupManager.Instance.m_ListPopup.IndexOf(popup) + 1;
            }
            return 0;
        }

        static int Popups() { return PopupManager.Instance != null ? PopupManager.Instance.m_ListPopup.Count : 0; }

        static void Missing(string name, TextWriter output) { output.WriteLine("no active control named " + name); }
    }
}
