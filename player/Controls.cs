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

        // The first active object named NAME, in hierarchy order, that carries a T; null (said) if none or disabled.
        static T Find<T>(string name, TextWriter output) where T : Component
        {
            foreach (GameObject go in Show.ActiveObjects())
            {
                T found = go.name == name ? go.GetComponent<T>() : null;
                if (found == null) continue;
                AutoSpriteControlBase control = found as AutoSpriteControlBase;
                if (control == null || control.controlState != AutoSpriteControlBase.CONTROL_STATE.DISABLED) return found;
                output.WriteLine("control " + name + " is disabled");
                return null;
            }
            Missing(name, output);
            return null;
        }

        static void Missing(string name, TextWriter output) { output.WriteLine("no active control named " + name); }
    }
}
