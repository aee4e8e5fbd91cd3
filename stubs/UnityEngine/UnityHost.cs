// Stand-in for the Unity engine: the host's door. Unity itself drives the frames, input and scene
// loading; here the host program (example/) and the tests do it through this class. Nothing in
// src/ calls it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class UnityHost
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>Registers the builder of a scene; SceneManager.LoadScene(name) runs it.</summary>
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        /// <summary>Registers a prefab by Resources path; built on first load as an inactive template.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Engine.prefabBuilders[path] = build;
            Engine.prefabs.Remove(path);
        }

        /// <summary>Destroys the live scene and builds the named one at once.</summary>
        public static void LoadScene(string name) { Engine.LoadSceneNow(name); }

        /// <summary>Runs one frame of the given length (scaled by Time.timeScale).</summary>
        public static void Frame(float seconds = FrameTime) { Engine.Frame(seconds); }

        public static void SetPersistentDataPath(string path) { Application.SetPersistentDataPath(path); }

        public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }

        /// <summary>GetMouseButtonDown(0) is true during the next frame.</summary>
        public static void PressMouse() { Input.mouseDown = true; }

        /// <summary>GetMouseButtonUp(0) is true during the next frame.</summary>
        public static void ReleaseMouse() { Input.mouseUp = true; }

        /// <summary>GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        public static void SendMouseDown(GameObject gameObject) { Engine.SendToObject(gameObject, "OnMouseDown"); }

        public static void SendMouseUp(GameObject gameObject) { Engine.SendToObject(gameObject, "OnMouseUp"); }

        public static void Pause() { Engine.SendToAll("OnApplicationPause", true); }

        public static void Resume() { Engine.SendToAll("OnApplicationPause", false); }

        public static void Quit()
        {
            Engine.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Keeps a call of target.method(args) on the event, as a scene file would; it follows Instantiate.</summary>
        public static void Wire(UnityEventBase unityEvent, Object target, string method, params object[] args)
        {
            unityEvent.persistentCalls.Add(new PersistentCall { target = target, method = method, args = args });
        }

        /// <summary>The live scene's objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return Engine.liveObjects; } }

        /// <summary>The GUI labels drawn in the last frame.</summary>
        public static IReadOnlyList<string> GuiLabels { get { return GUI.labels; } }

        /// <summary>Exceptions thrown by scripts; Unity logs them and goes on.</summary>
        public static List<Exception> Errors { get { return Engine.errors; } }

        /// <summary>Destroys everything and starts the engine afresh (time, prefabs, queues).</summary>
        public static void Reset() { Engine.Reset(); }
    }
}
