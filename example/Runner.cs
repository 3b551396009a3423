/*
 * Drives the engine one fixed 1/60 s step at a time and turns text commands into simulated keys,
 * pointer presses and UI clicks. Execute parses a line and hands it to Wait, Key, Tap, Swipe,
 * Click or Type. Each of these sets input, steps frames through Frame, and usually clears the
 * input and steps again, so a press and its release land on different frames. Frame advances the
 * engine, can sleep to keep wall-clock pace, and then lets the Screen print what changed. Start
 * must run first: it loads the scene and resets the frame count that the pacing relies on.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Runs frames and turns input lines into engine input; after every frame the screen prints
    /// what changed.
    /// </summary>
    public class Runner
    {
        /// <summary>
        /// Every step advances the engine by this fixed time, and Wait turns seconds into a count
        /// of these steps.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        /// <summary>
        /// Pointer divides by half of ScreenHeight on both axes, so the width only moves the centre
        /// and x spans about ±1.78 units.
        /// </summary>
        public const float ScreenWidth = 1280f;
        public const float ScreenHeight = 720f;
        public const string Usage = "wait SECONDS | key NAME | tap X Y | swipe X1 Y1 X2 Y2 | click OBJECT [N] | type OBJECT TEXT";

        /// <summary>
        /// When true, Frame sleeps so that frames keep pace with the wall clock; when false, frames
        /// run as fast as the engine steps.
        /// </summary>
        readonly bool m_realTime;
        readonly Screen m_screen;
        /// <summary>
        /// Together with m_frames this gives the pacing: frame n is due about n × FrameTime × 1000
        /// ms after Start.
        /// </summary>
        readonly Stopwatch m_clock = new Stopwatch();
        long m_frames;

        public Runner(TextWriter output, bool realTime)
        {
            m_realTime = realTime;
            m_screen = new Screen(output);
        }

        public Screen screen { get { return m_screen; } }

        /// <summary>Clears the engine, registers the scenes and assets and loads the scene.</summary>
        public void Start(string scene)
        {
            Engine.Reset();
            Scenes.Register();
            Engine.LoadScene(scene);
            // Pacing restarts from zero here, so the time spent loading the scene does not leave
            // the run behind schedule.
            m_clock.Restart();
            m_frames = 0;
            // The Screen prints only the scene banner on the update where the scene name changes,
            // so a second frame is needed before the new scene's objects are reported.
            Frame();
            Frame();
        }

        /// <summary>One input line; false when it is not one the runner knows.</summary>
        public bool Execute(string line)
        {
            // A null separator array splits on any whitespace, and the limit of three keeps the
            // rest of the line in the last piece. "type Name hello world" therefore hands "hello
            // world" to Type, and tap and click trim that last piece before parsing it.
            string[] w = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            // A blank line counts as known and does nothing.
            if (w.Length == 0)
                return true;
            try
            {
                switch (w[0])
                {
                    case "wait":
                        // "wait 0.5" becomes Wait(0.5), which runs 30 frames.
                        Wait(Number(w[1]));
                        return true;
                    case "key":
                        // Key names match KeyCode members ignoring case; an unknown name throws
                        // ArgumentException, so Execute returns false.
                        Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                        return true;
                    case "tap":
                        // Extra text after y stays in w[2], so "tap 1 2 3" fails to parse and the
                        // line is rejected.
                        Tap(Number(w[1]), Number(w[2].Trim()));
                        return true;
                    case "swipe":
                        // A swipe needs four numbers, more than the three-piece split gives, so
                        // the line is split again without a limit; words after the fourth number
                        // are ignored.
                        string[] p = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        Swipe(Number(p[1]), Number(p[2]), Number(p[3]), Number(p[4]));
                        return true;
                    case "click":
                        // The optional index picks among objects with the same name, in Find's
                        // order. A negative index makes the list indexer throw
                        // ArgumentOutOfRangeException, which the ArgumentException filter catches,
                        // so Execute returns false.
                        Click(w[1], w.Length > 2 ? int.Parse(w[2].Trim()) : 0);
                        return true;
                    case "type":
                        // Without text, the field is set to the empty string.
                        Type(w[1], w.Length > 2 ? w[2] : "");
                        return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
            {
            }
            // Unknown commands and the filtered failures, such as a missing argument or bad
            // number, end here; any other exception from the engine propagates to the caller.
            return false;
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
        /// </summary>
        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        public void Frame()
        {
            // The order is engine step, then optional sleep, then Screen, so every printed change
            // belongs to the frame just stepped.
            Engine.Step(FrameTime);
            m_frames++;
            if (m_realTime)
            {
                // Frame 30 is due at about 500 ms; if the clock shows 480, the thread sleeps 20
                // ms. When the run is behind, it simply skips the sleep.
                long due = (long)(m_frames * FrameTime * 1000);
                long now = m_clock.ElapsedMilliseconds;
                if (due > now)
                    Thread.Sleep((int)(due - now));
            }
            m_screen.Update();
        }

        public void Wait(float seconds)
        {
            // Rounded to whole frames: 0.5 s gives 30, 0.01 s gives 1, and zero or a negative time
            // runs none.
            int frames = (int)Math.Round(seconds / FrameTime);
            // The wait stops early once the engine asks to quit.
            for (int i = 0; i < frames && !Engine.quitRequested; i++)
                Frame();
        }

        public void Key(KeyCode key)
        {
            // The key is held for exactly one frame and released on the next.
            Input.SetKey(key, true);
            Frame();
            Input.SetKey(key, false);
            Frame();
        }

        public void Tap(float x, float y)
        {
            // Pointer down for one frame at the spot, then up at the same spot for the next.
            Pointer(true, x, y);
            Frame();
            Pointer(false, x, y);
            Frame();
        }

        /// <summary>Presses at the first point, drags to the second over six frames, releases.</summary>
        public void Swipe(float x1, float y1, float x2, float y2)
        {
            Pointer(true, x1, y1);
            Frame();
            // Six steps of one sixth each: a swipe from (0, 0) to (600, 0) passes 100, 200 … 600,
            // reaching the end point before the release there.
            for (int i = 1; i <= 6; i++)
            {
                Pointer(true, x1 + (x2 - x1) * i / 6f, y1 + (y2 - y1) * i / 6f);
                Frame();
            }
            Pointer(false, x2, y2);
            Frame();
        }

        /// <summary>Screen pixels from the bottom left; the UI's world is two units high, centred.</summary>
        static void Pointer(bool held, float x, float y)
        {
            Input.SetMouse(held, new Vector3(x, y, 0f));
            // The centre pixel (640, 360) maps to (0, 0) and the top edge y = 720 maps to 1; x =
            // 1280 maps to about 1.78.
            UICamera.lastWorldPosition = new Vector3((x - ScreenWidth / 2) / (ScreenHeight / 2), (y - ScreenHeight / 2) / (ScreenHeight / 2), 0f);
        }

        /// <summary>Clicks the UIButton of the n-th object of that name.</summary>
        public void Click(string name, int n)
        {
            UIButton button = Find<UIButton>(name, n);
            if (button == null)
                m_screen.Say("no button " + name);
            else
                button.Click();
            // A frame runs whether or not the button was found, so a missing button still advances
            // time by one step.
            Frame();
        }

        public void Type(string name, string text)
        {
            // Type always takes the first match and steps no frame, so the new value is printed on
            // the next frame's Screen update.
            UIInput input = Find<UIInput>(name, 0);
            if (input == null)
                m_screen.Say("no input " + name);
            else
                input.value = text;
        }

        /// <summary>The n-th object of that name with a T, counting active objects before hidden ones.</summary>
        public static T Find<T>(string name, int n) where T : Component
        {
            // Two passes over all objects: active matches first, then inactive ones. Hidden
            // objects therefore get indices after all the active ones, each group in the engine's
            // order.
            System.Collections.Generic.List<T> found = new System.Collections.Generic.List<T>();
            foreach (bool active in new bool[] { true, false })
                foreach (GameObject go in Engine.Objects())
                    if (go.name == name && go.activeInHierarchy == active && go.GetComponent<T>() != null)
                        found.Add(go.GetComponent<T>());
            // An index past the end gives null, which Click and Type report on the screen.
            return n < found.Count ? found[n] : null;
        }
    }
}
