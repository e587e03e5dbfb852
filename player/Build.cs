// Small helpers for building scene and prefab objects in code, as the scene files held them.
using UnityEngine;

namespace Player
{
    public static class Build
    {
        /// <summary>Registers the prefab of a screen or a popup where ApplicationManager and PopupManager load it.</summary>
        public static void RegisterScreen(ApplicationConfig.SCREEN screen, System.Func<GameObject> build)
        {
            Host.RegisterPrefab(ApplicationConfig.SCREEN_PATH + screen, build);
        }

        public static void RegisterPopup(ApplicationConfig.POPUP popup, System.Func<GameObject> build)
        {
            Host.RegisterPrefab(ApplicationConfig.POPUP_PATH + popup, build);
        }

        public static GameObject Child(GameObject parent, string path)
        {
            GameObject current = parent;
            if (path.Length == 0) return current;
            foreach (string name in path.Split('/'))
            {
                Transform found = current.transform.Find(name);
                if (found == null)
                {
                    GameObject go = new GameObject(name);
                    go.transform.parent = current.transform;
                    found = go.transform;
                }
                current = found.gameObject;
            }
            return current;
        }

        public static T Add<T>(GameObject parent, string path) where T : Component
        {
            return Child(parent, path).AddComponent<T>();
        }

        public static SpriteText Text(GameObject parent, string path, string text = "")
        {
            SpriteText t = Add<SpriteText>(parent, path);
            t.Text = text;
            return t;
        }

        /// <summary>A button that runs the method named on the script when tapped, as EZ GUI's inspector set it.</summary>
        public static UIButton Button(GameObject parent, string path, MonoBehaviour script, string method)
        {
            UIButton b = Add<UIButton>(parent, path);
            b.scriptWithMethodToInvoke = script;
            b.methodToInvoke = method;
            return b;
        }

        /// <summary>A root with the screen's camera at "Camera/Camera", as screens, popups and transitions have.</summary>
        public static GameObject Root(string name)
        {
            GameObject root = new GameObject(name);
            Add<Camera>(root, "Camera/Camera");
            return root;
        }

        public static T Screen<T>(string name) where T : Component
        {
            return Root(name).AddComponent<T>();
        }
    }
}
