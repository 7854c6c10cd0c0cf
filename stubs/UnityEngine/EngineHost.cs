// For the host and the tests only; not part of Unity's API. Unity's editor and player do this
// work: register scenes and resources, make prefab assets, step frames, give keys, touches and
// pointer input, and start the whole engine afresh between tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameSeconds = 0.02f;

        /// <summary>Exceptions thrown by scripts and errors logged since the last reset.</summary>
        public static IList<string> Errors { get { return Runtime.errors; } }
        public static bool QuitRequested { get { return Application.quitRequested; } }

        public static void RegisterScene(string name, Action build) { Runtime.scenes[name] = build; }

        public static void RegisterResource(string path, Object asset) { Runtime.resources[path] = asset; }

        /// <summary>Objects made inside are prefab assets: outside every scene, sent no messages, not found by Find.</summary>
        public static T MakeAsset<T>(Func<T> build)
        {
            Runtime.makingAssets = true;
            try
            {
                return build();
            }
            finally
            {
                Runtime.makingAssets = false;
            }
        }

        public static void Frame() { Runtime.Frame(FrameSeconds); }

        /// <summary>Runs frames for that many seconds of real time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0 && !QuitRequested; i--) Frame();
        }

        public static void KeyDown(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void KeyUp(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        /// <summary>One finger on the screen for the next frame, dragged dx pixels.</summary>
        public static void Touch(float dx) { Input.touches.Add(new Touch { deltaPosition = new Vector2(dx, 0) }); }

        /// <summary>The index-th button on an active object with that name, in creation order.</summary>
        public static Button FindButton(string name, int index = 0)
        {
            foreach (GameObject go in Runtime.objects)
            {
                if (go.name != name || !go.activeInHierarchy || go.GetComponent<Button>() == null) continue;
                if (index-- == 0) return go.GetComponent<Button>();
            }
            return null;
        }

        /// <summary>Pointer down, click, pointer up; false when the button is missing or takes no clicks.</summary>
        public static bool Click(string name, int index = 0)
        {
            Button b = FindButton(name, index);
            if (b == null || !b.IsInteractable()) return false;
            Pointer(b, true);
            Guard(b.onClick.Invoke);
            Pointer(b, false);
            return true;
        }

        public static bool Press(string name, int index = 0)
        {
            Button b = FindButton(name, index);
            if (b == null || !b.IsInteractable()) return false;
            Pointer(b, true);
            return true;
        }

        /// <summary>Pointer up reaches a pressed button even when it no longer takes clicks, as in Unity.</summary>
        public static bool Release(string name, int index = 0)
        {
            Button b = FindButton(name, index);
            if (b == null) return false;
            Pointer(b, false);
            return true;
        }

        static void Pointer(Button b, bool down)
        {
            PointerEventData data = new PointerEventData(null);
            foreach (Component c in b.gameObject.components.ToArray())
            {
                if (down && c is IPointerDownHandler) Guard(() => ((IPointerDownHandler)c).OnPointerDown(data));
                if (!down && c is IPointerUpHandler) Guard(() => ((IPointerUpHandler)c).OnPointerUp(data));
            }
        }

        static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Runtime.LogException(e);
            }
        }

        static List<KeyValuePair<FieldInfo, object>> initialValues;

        /// <summary>
        /// Starts afresh, as a new run of the player would: every static field of the engine and of
        /// the assemblies built on it (the game, the host) goes back to the value it had at the first
        /// reset, collections and arrays as fresh copies.
        /// </summary>
        public static void Reset()
        {
            if (initialValues == null)
            {
                initialValues = new List<KeyValuePair<FieldInfo, object>>();
                Assembly engine = typeof(EngineHost).Assembly;
                List<Assembly> built = new List<Assembly> { engine };
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) if (!a.IsDynamic && BuiltOn(a, engine) && !built.Contains(a)) built.Add(a);
                for (int i = 1; i < built.Count; i++)
                {
                    foreach (AssemblyName n in built[i].GetReferencedAssemblies())
                    {
                        Assembly a = Assembly.Load(n);
                        if (BuiltOn(a, engine) && !built.Contains(a)) built.Add(a);
                    }
                }
                foreach (Assembly a in built)
                {
                    foreach (Type t in a.GetTypes())
                    {
                        if (t.ContainsGenericParameters || t == typeof(EngineHost)) continue;
                        foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        {
                            if (!f.IsLiteral && !f.IsInitOnly) initialValues.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
                        }
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> field in initialValues) field.Key.SetValue(null, Copy(field.Value));
        }

        static bool BuiltOn(Assembly a, Assembly engine)
        {
            return Array.Exists(a.GetReferencedAssemblies(), n => n.Name == engine.GetName().Name);
        }

        static object Copy(object value)
        {
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1) for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i)), i);
                return copy;
            }
            if (value is System.Collections.ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
            return value;
        }
    }
}
