using UnityEngine;

namespace Example
{
    /// <summary>What a scene file would hold: objects, their places and the NGUI widgets on them.</summary>
    public static class Kit
    {
        public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = localPosition;
            return go;
        }

        public static GameObject Obj(string name, Transform parent = null)
        {
            return Obj(name, parent, Vector3.zero);
        }

        public static UIPanel Panel(string name, Transform parent = null)
        {
            return Obj(name, parent).AddComponent<UIPanel>();
        }

        public static UILabel Label(string name, Transform parent, string text = null)
        {
            UILabel label = Obj(name, parent).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        public static UISprite Sprite(string name, Transform parent)
        {
            return Obj(name, parent).AddComponent<UISprite>();
        }

        /// <summary>A button with its sprite; a click runs the callbacks in order.</summary>
        public static UIButton Button(string name, Transform parent, params EventDelegate.Callback[] onClick)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<UISprite>();
            UIButton button = go.AddComponent<UIButton>();
            foreach (EventDelegate.Callback call in onClick)
                button.onClick.Add(new EventDelegate(call));
            return button;
        }

        /// <summary>A sprite whose tween is stopped: it shows while the tween plays.</summary>
        public static UITweener Tween(string name, Transform parent)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<UISprite>();
            UITweener tween = go.AddComponent<UITweener>();
            tween.enabled = false;
            return tween;
        }
    }
}
