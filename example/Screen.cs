/*
 * Reports the running scene as text by comparing snapshots every frame. Update, called by the
 * runner after each step, keeps three maps of what was last reported: a UI object's look, an
 * AudioSource's play count and an Animator's state. It prints a line only when the new value
 * differs from the stored one. IsUi decides which objects get a look, and Look returns null while
 * an object is hidden, otherwise a short string of its text, input value, disabled flag and
 * rotation.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// What the screen shows, printed as it changes: the scene loaded, UI objects shown (+), hidden
    /// (-) or changed (~) with their label text, a button that is off, a turned sprite; the
    /// sounds played; and the state of each Animator. Debug.Log lines print themselves.
    /// </summary>
    public class Screen
    {
        readonly TextWriter m_out;
        /// <summary>
        /// Last look per UI object; a missing or null entry both mean hidden or never seen.
        /// </summary>
        readonly Dictionary<GameObject, string> m_looks = new Dictionary<GameObject, string>();
        readonly Dictionary<Animator, string> m_states = new Dictionary<Animator, string>();
        /// <summary>
        /// Plays counted so far per source. A source first seen with plays already made reports
        /// once; several plays within one frame give one line naming the last clip.
        /// </summary>
        readonly Dictionary<AudioSource, int> m_plays = new Dictionary<AudioSource, int>();
        string m_scene;

        public Screen(TextWriter output) { m_out = output; }

        public void Say(string text)
        {
            // Time to two decimals, padded to six characters, e.g. "[  1.50] text".
            m_out.WriteLine("[{0,6:F2}] {1}", Time.time, text);
        }

        public void Update()
        {
            // A scene loads at the end of a frame: its objects show once they have run a frame.
            if (Engine.sceneName != m_scene)
            {
                // On a scene change only the banner prints this frame; the maps are kept, and
                // entries for destroyed objects are dropped on the next update.
                m_scene = Engine.sceneName;
                m_out.WriteLine("== scene " + m_scene + " ==");
                return;
            }
            GameObject[] objects = Engine.Objects();
            // A copy of the keys is walked so entries can be removed; !go is true for a destroyed
            // Unity object.
            foreach (GameObject go in new List<GameObject>(m_looks.Keys))
                if (!go)
                    m_looks.Remove(go);
            foreach (GameObject go in objects)
            {
                if (!IsUi(go))
                    continue;
                string look = Look(go);
                string before;
                m_looks.TryGetValue(go, out before);
                // An object first seen hidden has null both ways and prints nothing.
                if (look == before)
                    continue;
                m_looks[go] = look;
                // Hiding prints "-"; showing again after being hidden stores null first, so it
                // prints "+" rather than "~".
                if (look == null)
                    Say("- " + go.name);
                else
                    Say((before == null ? "+ " : "~ ") + go.name + look);
            }
            foreach (GameObject go in objects)
            {
                AudioSource source = go.GetComponent<AudioSource>();
                if (source == null)
                    continue;
                int played;
                m_plays.TryGetValue(source, out played);
                // The count is stored every frame, so each play is reported only once.
                if (source.playCount > played)
                    Say("sound " + source.lastPlayed.name);
                m_plays[source] = source.playCount;
            }
            foreach (GameObject go in objects)
            {
                Animator anim = go.GetComponent<Animator>();
                // Inactive Animators are skipped and keep their stored state, so reactivating one
                // in the same state prints nothing.
                if (anim == null || anim.runtimeAnimatorController == null || !go.activeInHierarchy)
                    continue;
                string state = null;
                // If several names match, the last one in the controller's list wins; no match
                // stores null, which is never printed.
                foreach (string s in anim.runtimeAnimatorController.states)
                    if (anim.GetCurrentAnimatorStateInfo(0).IsName(s))
                        state = s;
                string before;
                m_states.TryGetValue(anim, out before);
                if (state != null && state != before)
                    Say(go.name + ": " + state);
                m_states[anim] = state;
            }
        }

        /// <summary>NGUI objects, but for the plain sprites a button is drawn with.</summary>
        static bool IsUi(GameObject go)
        {
            // A sprite without a label under a button is not reported, but a label under a button
            // still is.
            if (go.GetComponent<UILabel>() == null && go.transform.parent != null && go.transform.parent.gameObject.GetComponent<UIButton>() != null)
                return false;
            return go.GetComponent<UIWidget>() != null || go.GetComponent<UIPanel>() != null
                || go.GetComponent<UIButton>() != null || go.GetComponent<UIInput>() != null;
        }

        /// <summary>null while hidden: inactive, at alpha 0 (its own or a panel's above), or a tween that is not playing.</summary>
        static string Look(GameObject go)
        {
            if (!go.activeInHierarchy)
                return null;
            // Starts at the object itself, so its own panel's alpha counts as well as its
            // parents'.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                UIPanel panel = t.gameObject.GetComponent<UIPanel>();
                if (panel != null && panel.alpha <= 0f)
                    return null;
            }
            UIWidget widget = go.GetComponent<UIWidget>();
            if (widget != null && widget.alpha <= 0f)
                return null;
            UITweener[] tweens = go.GetComponents<UITweener>();
            // An object with tweens counts as shown only while at least one of them is enabled.
            if (tweens.Length > 0 && !System.Array.Exists(tweens, tw => tw.enabled))
                return null;

            // A shown object with nothing to add has the empty look, which still differs from
            // null, so it prints as "+ name".
            string look = "";
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && !string.IsNullOrEmpty(label.text))
                look += " \"" + label.text + "\"";
            UIInput input = go.GetComponent<UIInput>();
            if (input != null)
                look += " \"" + input.value + "\"";
            UIButton button = go.GetComponent<UIButton>();
            if (button != null && !button.enabled)
                look += " [off]";
            // The z angle is folded into -180..180, so 350° becomes -10°; turns within half a
            // degree are ignored.
            float angle = go.transform.localRotation.eulerAngles.z;
            if (angle > 180f)
                angle -= 360f;
            if (System.Math.Abs(angle) > 0.5f)
                look += " (turned " + System.Math.Round(angle).ToString(CultureInfo.InvariantCulture) + "°)";
            return look;
        }
    }
}
