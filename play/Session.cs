/*
 * Runs one typed line at a time against the host. Text after # is dropped, the rest is split on
 * whitespace, and the first word picks the action. Time moves only through fixed 0.02 s frames.
 * wait runs as many as fit, and press and click run one frame straight after the input. hold,
 * release and mouse only change input state for the next frame that runs. look prints what was
 * drawn, the visible objects and the sounds.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Play
{
    /// <summary>Runs the typed commands: wait, press, hold, release, mouse, click and look.</summary>
    public class Session
    {
        public const float FrameTime = 0.02f;

        readonly TextWriter _out;

        public Session(TextWriter output)
        {
            _out = output;
        }

        public void Run(string line)
        {
            int comment = line.IndexOf('#');
            string[] words = (comment < 0 ? line : line.Substring(0, comment)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            KeyCode key;
            float x, y;
            switch (words[0])
            {
                case "wait":
                    // For example, wait 1 gives Round(1 / 0.02) = 50 frames, and wait 0.005 rounds
                    // to 0 and runs none. The loop stops early once quit is requested.
                    for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 0 && !Host.QuitRequested; frames--)
                    {
                        Host.Frame(FrameTime);
                    }
                    return;
                case "press":
                case "hold":
                case "release":
                    // Key names parse case-sensitively, so "Space" works and "space" does not.
                    if (!Enum.TryParse(words[1], out key))
                    {
                        _out.WriteLine("unknown key: " + words[1]);
                    }
                    else if (words[0] == "press")
                    {
                        Host.Press(key);
                        Host.Frame(FrameTime);
                    }
                    else if (words[0] == "hold")
                    {
                        Host.Hold(key);
                    }
                    else
                    {
                        Host.Release(key);
                    }
                    return;
                case "mouse":
                case "click":
                    x = Number(words[1]);
                    y = Number(words[2]);
                    // Typed from the top-left; the engine counts from the bottom-left.
                    Host.Pointer(x, Screen.height - y);
                    if (words[0] == "click")
                    {
                        Host.Press(KeyCode.Mouse0);
                        Host.Frame(FrameTime);
                    }
                    return;
                case "look":
                    Look();
                    return;
            }
            _out.WriteLine("unknown command: " + words[0]);
        }

        static float Number(string word)
        {
            // The invariant culture makes "0.5" parse the same under any locale.
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        void Look()
        {
            _out.WriteLine("-- look at {0:0.00} s into {1}", Time.timeSinceLevelLoad, Application.loadedLevelName);
            _out.WriteLine("screen:");
            // Higher depths lie behind, so sorting by depth descending lists the draws from back
            // to front.
            foreach (GuiDraw draw in Host.Drawn.OrderByDescending(d => d.Depth))
            {
                // Alpha is printed only when the draw is partly transparent.
                _out.WriteLine("  " + draw + (draw.Color.a < 1 ? string.Format(" alpha {0:0.00}", draw.Color.a) : string.Empty));
            }
            _out.WriteLine("objects:");
            foreach (GameObject go in Host.Objects)
            {
                Renderer renderer = go.renderer;
                // An object is listed only if it has a renderer, that renderer is enabled and the
                // object is active in the hierarchy.
                if (renderer != null && renderer.enabled && go.activeInHierarchy)
                {
                    _out.WriteLine("  {0} at {1} {2}", go.name, go.transform.position, renderer.sharedMaterial == null ? string.Empty : renderer.sharedMaterial.name);
                }
            }
            _out.WriteLine("sounds:");
            foreach (string sound in Host.Sounds())
            {
                _out.WriteLine("  " + sound);
            }
        }
    }
}
