// Stand-in for the Unity engine's player loop: scenes the host registers, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static string active, pending;
        internal static AsyncOperation loading;
        internal static List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        public static void Frame()
        {
            // Every frame is a fixed sixtieth of a second scaled by timeScale, unlike Unity, which
            // measures real frame time.
            Time.deltaTime = Time.smoothDeltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Send("Awake");
            }
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here; Unity runs it zero or more times
                // per frame by the fixed step.
                Live<MonoBehaviour>().ForEach(b => b.Send("FixedUpdate"));
                Live<Rigidbody2D>().ForEach(r => r.position += r.velocity * Time.fixedDeltaTime);
                var colliders = Live<Collider2D>();
                var now = new HashSet<(Collider2D, Collider2D)>();
                for (int i = 0; i < colliders.Count; i++)
                {
                    for (int j = i + 1; j < colliders.Count; j++)
                    {
                        // Any two overlapping colliders send OnTriggerEnter2D both ways, with no
                        // check for isTrigger or a Rigidbody2D as Unity makes.
                        if (colliders[i].Touches(colliders[j]) && now.Add((colliders[i], colliders[j])) && !touching.Contains((colliders[i], colliders[j])))
                        {
                            Trigger(colliders[i], colliders[j]);
                            Trigger(colliders[j], colliders[i]);
                        }
                    }
                }
                touching = now;
            }
            Live<MonoBehaviour>().ForEach(b => b.Send("Update"));
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null)
                {
                    i.owner.Send(i.method);
                }
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.owner == null || !c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            Input.pressed.Clear();
            if (loading != null && (loading.progress = Math.Min(loading.progress + 0.1f, 0.9f)) == 0.9f)
            {
                pending = loading.scene;
                loading.isDone = true;
                loading = null;
            }
            if (pending != null)
            {
                objects.Where(o => !o.kept).ToList().ForEach(Remove);
                active = pending;
                pending = null;
                scenes.Find(s => s.name == active).build();
            }
        }

        static void Trigger(Collider2D self, Collider2D other)
        {
            self.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send("OnTriggerEnter2D", other));
        }

        static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
        }
    }
}
