// A stand-in for the Unity engine: the driver, which is its keyboard, mouse and screen. It reads
// typed commands, runs frames, and prints what changed on the screen. It is not Unity; see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Driver
    {
        public static TextWriter Output = Console.Out;
        static Dictionary<GameObject, bool> shownActive = new Dictionary<GameObject, bool>();
        static Dictionary<MonoBehaviour, string> shownText = new Dictionary<MonoBehaviour, string>();

        /// <summary>Loads the pending scene, then runs one command a line until the input ends or the game quits.</summary>
        public static void Run(TextReader input)
        {
            Loop.Quit = false;
            Loop.LoadPendingScene();
            PrintChanges();
            string line;
            while (!Loop.Quit && (line = input.ReadLine()) != null)
            {
                Execute(line);
            }
        }

        static void Execute(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            var rest = line.Trim().Substring(words[0].Length).Trim();
            try
            {
                switch (words[0].ToLowerInvariant())
                {
                    case "press":
                        Hold(Key(words[1]), Loop.FrameSeconds);
                        break;
                    case "hold":
                        Hold(Key(words[1]), Seconds(words[2]));
                        break;
                    case "wait":
                        Frames(Seconds(words[1]));
                        break;
                    case "mouse":
                        Input.MouseX = Number(words[1]);
                        Input.MouseY = Number(words[2]);
                        Frames(Loop.FrameSeconds);
                        break;
                    case "click":
                        Click(rest);
                        break;
                    case "set":
                        Set(words[1], Number(words[2]));
                        break;
                    case "go":
                        Go(rest);
                        break;
                    case "where":
                        Output.WriteLine(rest + " " + Named(rest).transform.position);
                        break;
                    default:
                        throw new ArgumentException("unknown command '" + words[0] + "'");
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Output.WriteLine("error: " + (e is ArgumentException ? e.Message : "can't read '" + line.Trim() + "'"));
            }
            PrintChanges();
        }

        static KeyCode Key(string name)
        {
            if (!Enum.TryParse<KeyCode>(name, true, out var key) || int.TryParse(name, out _))
            {
                throw new ArgumentException("no key '" + name + "'");
            }
            return key;
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        static float Seconds(string text)
        {
            var seconds = Number(text);
            if (seconds < 0)
            {
                throw new FormatException();
            }
            return seconds;
        }

        static GameObject Named(string name)
        {
            return GameObject.Find(name) ?? throw new ArgumentException("no active object '" + name + "'");
        }

        static void Frames(float seconds)
        {
            var count = Math.Max(1, (int)Math.Round(seconds / Loop.FrameSeconds));
            for (int i = 0; i < count && !Loop.Quit; i++)
            {
                Loop.Frame();
            }
        }

        /// <summary>The key is held for the time, the screen is shown, then the key goes up for a frame.</summary>
        static void Hold(KeyCode key, float seconds)
        {
            Input.Held.Add(key);
            Frames(seconds);
            Input.Held.Remove(key);
            PrintChanges();
            Frames(Loop.FrameSeconds);
        }

        static void Click(string name)
        {
            var button = Named(name).GetComponent<Button>();
            if (button == null || !button.IsLive || !button.interactable)
            {
                throw new ArgumentException("no interactable button on '" + name + "'");
            }
            button.onClick.Invoke();
            Frames(Loop.FrameSeconds);
        }

        static void Set(string name, float value)
        {
            var target = Named(name);
            if (target.GetComponent<Slider>() is Slider slider)
            {
                slider.value = value;
                slider.onValueChanged.Invoke(value);
            }
            else if (target.GetComponent<Dropdown>() is Dropdown dropdown)
            {
                dropdown.value = (int)value;
                dropdown.onValueChanged.Invoke(dropdown.value);
            }
            else
            {
                throw new ArgumentException("no slider or dropdown on '" + name + "'");
            }
            Frames(Loop.FrameSeconds);
        }

        /// <summary>With no screen, this is how a user walks: the player is put at the place, and a few frames run.</summary>
        static void Go(string name)
        {
            var target = Named(name);
            foreach (var collider in Loop.Colliders)
            {
                if (collider is CharacterController && collider.IsLive)
                {
                    collider.transform.position = target.transform.position;
                    Frames(0.05f);
                    return;
                }
            }
            throw new ArgumentException("no active player");
        }

        /// <summary>Prints +Name or -Name for each object whose activeSelf changed, and each shown text that changed or came into view.</summary>
        static void PrintChanges()
        {
            if (Loop.SceneLoaded)
            {
                // A new scene is shown once its Start messages have run.
                Loop.SceneLoaded = false;
                Loop.Frame();
            }
            var active = new Dictionary<GameObject, bool>();
            var texts = new Dictionary<MonoBehaviour, string>();
            foreach (var gameObject in Loop.Objects)
            {
                if (!gameObject.InScene)
                {
                    continue;
                }
                if (shownActive.TryGetValue(gameObject, out var was) && was != gameObject.activeSelf)
                {
                    Output.WriteLine((gameObject.activeSelf ? "+" : "-") + gameObject.name);
                }
                active[gameObject] = gameObject.activeSelf;
                foreach (var component in gameObject.Components)
                {
                    var text = component is Text t ? t.text : component is TextMeshProUGUI m ? m.text : null;
                    if (text == null)
                    {
                        continue;
                    }
                    var graphic = (MonoBehaviour)component;
                    var now = graphic.IsLive && text != "" ? text : null;
                    if (now != null && (!shownText.TryGetValue(graphic, out var before) || before != now))
                    {
                        Output.WriteLine(gameObject.name + ": " + now.Replace("\n", " "));
                    }
                    texts[graphic] = now;
                }
            }
            shownActive = active;
            shownText = texts;
        }
    }
}
