// The 'show' command: what a player would see on the screen.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
    public static class Show
    {
        public static void Print(TextWriter output)
        {
            PrintScene(output);
            PrintUI(output);
        }

        // Where the game is.
        public static void PrintScene(TextWriter output)
        {
            output.WriteLine("scene: " + Application.loadedLevelName);
            output.WriteLine("orientation: " + Screen.orientation);
            if (ApplicationManager.Instance == null) return;
            AbstractScreen screen = ApplicationManager.Instance.CurrentScreen;
            output.WriteLine("screen: " + (screen != null ? screen.GetType().Name : "none"));
            foreach (BasePopup popup in PopupManager.Instance.m_ListPopup) output.WriteLine("popup: " + popup.m_PopupType);
        }

        // The text of every active SpriteText and every active control, in hierarchy order.
        public static void PrintUI(TextWriter output)
        {
            foreach (GameObject go in ActiveObjects())
            {
                SpriteText text = go.GetComponent<SpriteText>();
                if (text != null) output.WriteLine("text: " + Regex.Replace(text.Text, @"\[#[0-9A-Fa-f]*\]", "").Replace("\n", "\\n"));
                UITextField field = go.GetComponent<UITextField>();
                if (field != null) output.WriteLine("field: " + go.name + " = " + field.Text);
                AutoSpriteControlBase control = go.GetComponent<AutoSpriteControlBase>();
                if (control == null) continue;
                UIRadioBtn radio = control as UIRadioBtn;
                string line = radio != null ? "radio: " + go.name + (radio.Value ? " (on)" : "") : "button: " + go.name;
                if (control.controlState == AutoSpriteControlBase.CONTROL_STATE.DISABLED) line += " (disabled)";
                output.WriteLine(line);
            }
        }

        // The active objects of the scene, each root followed by its children, depth first.
        public static IEnumerable<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform t in Object.FindObjectsOfType<Transform>())
                if (t.parent == null) Collect(t, found);
            return found;
        }

        static void Collect(Transform t, List<GameObject> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.Add(t.gameObject);
            foreach (Transform child in t) Collect(child, found);
        }
    }
}
