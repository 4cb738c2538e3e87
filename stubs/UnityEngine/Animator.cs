// Stand-in for Unity's Animator: plays a state from the game's clip table
// (Assets/AnimationClips.json: per controller, its default state and each state's length, loop flag
// and the animation events it fires at given times) and delivers each event by method name to the
// scripts on its object, as Unity's clips call them. A state with no entry is a blank clip.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Plays states from a clip table loaded once, finding the controller by the object's name
    /// without "(Clone)", or else by a component's type name. Advance starts the default state on
    /// first use and moves time by dt times speed. It fires each event reached, and stops early if
    /// an event changes the clip. A looping clip wraps; any other clip finishes.
    /// </summary>
    public sealed class Animator : Behaviour
    {
#pragma warning disable 0649 // filled from the clip table
        internal sealed class Clip
        {
            public float length;
            public bool loop;
            // [[time, "Method"], ...]
            [JsonProperty("events")]
            public List<object[]> raw = new List<object[]>();
            [JsonIgnore]
            public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        }

        internal sealed class Controller
        {
            [JsonProperty("default")]
            public string defaultState;
            public Dictionary<string, Clip> states = new Dictionary<string, Clip>();
        }

#pragma warning restore 0649

        internal static Dictionary<string, Controller> clips;

        public float speed = 1;
        private string state;
        private Clip clip;
        private float time;
        private int nextEvent;
        private bool finished;

        private static Dictionary<string, Controller> Table
        {
            get
            {
                if (clips == null)
                {
                    string path = Path.Combine(Engine.AssetsPath, "AnimationClips.json");
                    clips = JsonConvert.DeserializeObject<Dictionary<string, Controller>>(File.ReadAllText(path));
                    foreach (Clip c in clips.Values.SelectMany(c => c.states.Values))
                    {
                        c.events = c.raw.Select(e => new KeyValuePair<float, string>(System.Convert.ToSingle(e[0]), (string)e[1]))
                            .OrderBy(e => e.Key).ToList();
                    }
                }
                return clips;
            }
        }

        private Controller FindController()
        {
            string key = gameObject.name.Replace("(Clone)", "");
            if (Table.TryGetValue(key, out Controller c))
            {
                return c;
            }
            foreach (Component comp in gameObject.components)
            {
                if (Table.TryGetValue(comp.GetType().Name, out c))
                {
                    return c;
                }
            }
            return null;
        }

        public void Play(string stateName)
        {
            // Without a start time, a state that is still running is left to run on.
            if (stateName == state && !finished)
            {
                return;
            }
            Play(stateName, -1, 0);
        }

        // As in Unity, an animator whose object is inactive does not play.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            Controller controller = FindController();
            state = stateName;
            clip = controller != null && controller.states.TryGetValue(stateName, out Clip c) ? c : new Clip();
            // The layer argument is ignored here. Unity plays the state on the layer given, or for
            // -1 on the first layer holding it.
            time = normalizedTime * clip.length;
            nextEvent = 0;
            finished = false;
        }

        // No clip of the table reads a parameter, so a set one changes nothing.
        public void SetBool(string name, bool value)
        {
        }

        internal void ResetState()
        {
            state = null;
            clip = null;
            finished = false;
        }

        internal void Advance(float dt)
        {
            if (state == null)
            {
                string first = FindController()?.defaultState;
                if (first == null)
                {
                    return;
                }
                Play(first, 0, 0);
            }
            if (finished)
            {
                return;
            }
            time += dt * speed;
            while (true)
            {
                float end = System.Math.Min(time, clip.length);
                while (nextEvent < clip.events.Count && clip.events[nextEvent].Key <= end)
                {
                    string method = clip.events[nextEvent++].Value;
                    Clip playing = clip;
                    Fire(method);
                    if (clip != playing || state == null)
                    {
                        return;
                    }
                }
                if (time < clip.length)
                {
                    return;
                }
                if (!clip.loop || clip.length <= 0)
                {
                    finished = true;
                    return;
                }
                time -= clip.length;
                nextEvent = 0;
            }
        }

        private void Fire(string method)
        {
            bool received = false;
            foreach (Component c in gameObject.components.ToList())
            {
                if (c is MonoBehaviour && !c.destroyed && Engine.FindMethod(c.GetType(), method) != null)
                {
                    received = true;
                    Engine.Send(c, method);
                }
            }
            if (!received)
            {
                Engine.LogError("animation event '" + method + "' of state '" + state + "' on " + gameObject.name + " has no receiver");
            }
        }

        internal override string Describe()
        {
            return state == null ? null : "anim=" + state;
        }
    }
}
