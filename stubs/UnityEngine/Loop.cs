// Stand-in for the Unity engine: time, input, scene loading and the frame loop that a host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static int frame;
        /// <summary>
        /// Unity measures each frame's length; here every frame is a fixed 0.02 s.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => frame * deltaTime;
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        /// <summary>
        /// The held value comes back at once and an unset name gives 0, whereas Unity can smooth
        /// axes and throws on an unset name.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        // The host's input: the buttons go down on the next frame and stay held, the axes hold these values.
        public static void Hold(IEnumerable<string> buttons, Dictionary<string, float> axisValues)
        {
            held = new HashSet<string>(buttons);
            down = new HashSet<string>(held);
            axes = axisValues;
        }

        internal static void EndFrame() => down.Clear();
    }

    public static class PlayerLoop
    {
        internal static List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();

        public static void Frame()
        {
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours)
                b.Send("FixedUpdate");
            Physics.Step();
            foreach (var b in behaviours)
                b.Send("Update");
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                d.obj.Kill();
            }
            Input.EndFrame();
            Time.frame++;
            SceneManager.EndFrame();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string next;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;
        public static void LoadScene(string sceneName) => next = sceneName;

        internal static void EndFrame()
        {
            var name = next;
            next = null;
            if (name == null)
                return;
            if (!builders.TryGetValue(name, out var build))
            {
                Console.Error.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var o in GameObject.all.ToList())
                o.Kill();
            build();
        }
    }
}
