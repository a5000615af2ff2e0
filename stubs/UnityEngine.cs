/*
 * Stand-in for the Unity engine (namespace UnityEngine), which is not rebuilt: only the members that
 * the game's scripts call, so that they run outside the engine. Scene objects live in one list,
 * AddComponent runs Awake at once, and the stand-in-only Engine.RunFrame plays one frame: it
 * delivers queued native messages, advances Time, runs Start once, Update and LateUpdate on active
 * objects, then steps the coroutines. Application.LoadLevel only records the level's name and
 * destroys the objects not kept by DontDestroyOnLoad: there are no scene files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        internal virtual bool alive { get { return !destroyed; } }

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject.scene.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keepOnLoad = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = !(a is null) && a.alive, aliveB = !(b is null) && b.alive;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return null;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return scene.Find(go => go.activeSelf && go.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.FindAll(go => go.activeSelf && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool alive { get { return gameObject.alive; } }
    }

    public sealed class Coroutine
    {
        internal IEnumerator body;
        internal MonoBehaviour owner;
        internal string methodName;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool done;

        // Runs the body to its next yield: null or a number waits a frame, WaitForSeconds game time.
        internal void Advance()
        {
            if (done || !body.MoveNext())
            {
                done = true;
                return;
            }
            resumeFrame = Engine.frame + 1;
            resumeTime = body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, new[] { value }), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { body = routine, owner = this, methodName = methodName };
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.ForEach(co => co.done |= co.owner == this && co.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.ForEach(co => co.done |= co.owner == this);
        }
    }

    /// <summary>The engine's main loop, played one frame at a time by the caller (stand-in only).</summary>
    public static class Engine
    {
        internal static int frame;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Queue<Action> nativeMessages = new Queue<Action>();

        public static void RunFrame(float deltaTime)
        {
            frame++;
            while (nativeMessages.Count > 0) nativeMessages.Dequeue()();
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            foreach (string method in new[] { "Start", "Update", "LateUpdate" })
            {
                foreach (GameObject go in GameObject.scene.ToArray())
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (!(c is MonoBehaviour b) || !go.activeSelf || !b.alive) continue;
                        // Start runs once, before the first Update; a behaviour added mid-frame starts next frame.
                        if (method == "Start")
                        {
                            if (b.started) continue;
                            b.started = true;
                        }
                        else if (!b.started) continue;
                        b.Call(method);
                    }
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.owner.alive && frame >= co.resumeFrame && Time.time >= co.resumeTime) co.Advance();
            }
            coroutines.RemoveAll(co => co.done || !co.owner.alive);
            Input.touches = new Touch[0];
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            foreach (GameObject go in GameObject.scene.FindAll(go => !go.keepOnLoad)) Object.Destroy(go);
        }
    }
}
