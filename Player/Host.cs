/*
 * Boots the game on Engine and drives it from a text script, one command per line. The constructor
 * resets Engine's shared static state, then sets the platform, data path and output, and loads the
 * first registered scene. Run reads lines until the input ends or the game asks to quit, and makes
 * sure Engine.Quit is called either way. Execute maps each command onto Engine calls: timed runs,
 * a tap or Escape followed by a single step, clicks through a Button or a pointer handler, and
 * text typed into an input field.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    // Starts the game on the engine stand-in and carries out the Player's commands.
    public sealed class Host
    {
        private readonly Action<string> output;

        // The platform is the device's from the launch on (Application.platform).
        public Host(string dataPath, Action<string> output, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
        {
            this.output = output;
            // Reset comes first so that no state from an earlier Host carries over into this one.
            Engine.Reset();
            Engine.Platform = platform;
            Engine.DataPath = Path.GetFullPath(dataPath);
            Engine.Output = output;
            Scenes.Register();
            Engine.LoadScene(Scenes.First);
        }

        public int Errors
        {
            // The number of errors Engine has recorded; Program turns any count above zero into
            // exit code 1.
            get { return Engine.Errors.Count; }
        }

        public void Run(TextReader input)
        {
            string line;
            // QuitRequested is checked before each read, so lines after a quit are never executed.
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                Execute(line);
            }
            // Quit is called here only when the script ran out without quitting, so it is not
            // called a second time.
            if (!Engine.QuitRequested)
            {
                Engine.Quit();
            }
        }

        // wait <seconds> | click <name or a/b/c path> | type <name or path> <text> | tap |
        // key escape | screen | quit
        public void Execute(string line)
        {
            // Splits into at most two words, the command and the rest, so the text after type
            // keeps its spaces. A blank line or one starting with # does nothing.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait":
                    // Parsed with the invariant culture so that 0.5 means half a second on any
                    // locale; a malformed number throws out of Execute.
                    Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Click(arg);
                    break;
                case "type":
                    Type(arg);
                    break;
                case "tap":
                    // Both tap and key advance Engine by one step, so the game's Update can see
                    // the input in that frame.
                    Engine.Touch();
                    Engine.Step();
                    break;
                case "key":
                    if (arg != "escape")
                    {
                        output("key: only escape is known");
                        break;
                    }
                    Engine.PressKey(KeyCode.Escape);
                    Engine.Step();
                    break;
                case "screen":
                    output(Engine.Dump());
                    break;
                case "quit":
                    Engine.Quit();
                    break;
                default:
                    output("unknown command: " + line);
                    break;
            }
        }

        // Types text into an active input field, as the player's keyboard would.
        private void Type(string arg)
        {
            // Example: "Name hello world" targets Name and sets its text to "hello world"; with no
            // text after the name, the field is cleared.
            string[] parts = arg.Split(' ', 2);
            GameObject target = Engine.FindActive(parts[0]);
            InputField field = target != null ? target.GetComponents<InputField>().FirstOrDefault() : null;
            if (field == null)
            {
                output("type: no active input field " + parts[0]);
                return;
            }
            field.text = parts.Length > 1 ? parts[1] : "";
            output("type: " + parts[0] + " \"" + field.text + "\"");
        }

        private void Click(string path)
        {
            GameObject target = Engine.FindActive(path);
            if (target == null)
            {
                output("click: no active object " + path);
                return;
            }
            output("click: " + path);
            // A Button takes precedence; otherwise the first IPointerClickHandler gets a fresh
            // PointerEventData, with the call run through Engine.Guard.
            Button button = target.GetComponents<Button>().FirstOrDefault();
            if (button != null)
            {
                button.onClick.Invoke();
                return;
            }
            IPointerClickHandler handler = target.GetComponents<IPointerClickHandler>().FirstOrDefault();
            if (handler != null)
            {
                Engine.Guard((Component)handler, () => handler.OnPointerClick(new PointerEventData()));
                return;
            }
            output("click: " + path + " takes no click");
        }
    }
}
