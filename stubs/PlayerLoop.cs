// Stand-in for Unity's player loop: loads the scene asked for, sends Awake and Start, lets time pass and runs the Invokes that fall due.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static float time;

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, time + delay));
        }

        // Lets that many seconds pass; scaled time stands still while Time.timeScale is 0.
        public static void Pass(float seconds)
        {
            Load();
            float end = time + seconds * Time.timeScale;
            while (Time.timeScale > 0 && invokes.Count > 0 && invokes.Min(i => i.due) <= end)
            {
                var next = invokes.OrderBy(i => i.due).First();
                invokes.Remove(next);
                time = next.due;
                Send(next.target, next.method);
                Load();
            }
            if (Time.timeScale > 0)
            {
                time = end;
            }
        }

        static void Load()
        {
            if (SceneManager.loading == null)
            {
                return;
            }
            SceneManager.active.name = SceneManager.loading;
            SceneManager.loading = null;
            objects = new List<GameObject>();
            invokes.Clear();
            SceneManager.build(SceneManager.active.name);
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            // Awake and Start go to each behaviour with no check that its object is active, unlike
            // Unity, which waits until the object is active.
            behaviours.ForEach(b => Send(b, "Awake"));
            behaviours.ForEach(b => Send(b, "Start"));
        }

        static void Send(MonoBehaviour target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }
}
