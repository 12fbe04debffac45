// CONTRACT (temporary): signatures of the engine stand-in's host-facing API and of the engine members the
// game's framework code may call beyond the scaffold. The engine work replaces every body and moves each
// member into its type's own file; this file is then deleted.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// Host-facing: what the host program and the tests use to play the engine's part.
    public static class EngineHost
    {
        /// Destroys every scene object at once, clears time, input, pending coroutines and the log; keeps registered prefabs.
        public static void Reset() { throw new NotImplementedException(); }
        /// One frame: pending Awake/Start, Update, coroutines, LateUpdate, end-of-frame coroutines, then destroys.
        public static void Frame(float deltaTime) { throw new NotImplementedException(); }
        /// Frames of deltaTime until the given seconds have passed.
        public static void Run(float seconds, float deltaTime = 1f / 30f) { throw new NotImplementedException(); }
        /// Lines a player would see or hear, and the game's log, in order (also printed to the console).
        public static List<string> Log { get { throw new NotImplementedException(); } }
        /// When false, lines are kept in Log but not printed.
        public static bool Echo { get; set; }
    }

    public partial class Object
    {
        public static bool operator ==(Object x, Object y) { throw new NotImplementedException(); }
        public static bool operator !=(Object x, Object y) { throw new NotImplementedException(); }
        public override bool Equals(object other) { throw new NotImplementedException(); }
        public override int GetHashCode() { throw new NotImplementedException(); }
        public static void Destroy(Object obj, float delay) { throw new NotImplementedException(); }
        public static Object FindObjectOfType(Type type) { throw new NotImplementedException(); }
    }

    public partial class Component
    {
        public T[] GetComponents<T>() { throw new NotImplementedException(); }
        public Component GetComponent(Type type) { throw new NotImplementedException(); }
        public void SendMessage(string methodName, object value) { throw new NotImplementedException(); }
        public Animation animation { get { throw new NotImplementedException(); } }
    }

    public partial class MonoBehaviour
    {
        public void StopCoroutine(IEnumerator routine) { throw new NotImplementedException(); }
    }

    public sealed partial class GameObject
    {
        public bool activeSelf { get { throw new NotImplementedException(); } }
        public T[] GetComponents<T>() { throw new NotImplementedException(); }
        public Component AddComponent(Type type) { throw new NotImplementedException(); }
        public void SendMessage(string methodName, object value) { throw new NotImplementedException(); }
    }

    public partial class Transform
    {
        public Quaternion localRotation { get { throw new NotImplementedException(); } set { } }
        public Vector3 lossyScale { get { throw new NotImplementedException(); } }
        public int childCount { get { throw new NotImplementedException(); } }
        public Vector3 TransformPoint(Vector3 position) { throw new NotImplementedException(); }
    }

    public partial class Renderer
    {
        /// Host-facing: the local size of what is drawn, from which bounds come (centred on the transform).
        public Vector3 size { get { throw new NotImplementedException(); } set { } }
    }

    public sealed partial class Camera
    {
        public static Camera main { get { throw new NotImplementedException(); } }
        public Vector3 WorldToScreenPoint(Vector3 position) { throw new NotImplementedException(); }
    }

    public sealed partial class Animation
    {
        /// Host-facing: adds a named clip of the given length in seconds.
        public void AddClip(string name, float length) { throw new NotImplementedException(); }
    }

    public sealed partial class AudioClip
    {
        /// Length in seconds (a placeholder clip is 1 s unless the host says otherwise).
        public float length { get { throw new NotImplementedException(); } set { } }
    }

    public partial class Texture
    {
        public int width { get { throw new NotImplementedException(); } }
        public int height { get { throw new NotImplementedException(); } }
    }

    public sealed partial class Texture2D
    {
        public Texture2D(int width, int height) { throw new NotImplementedException(); }
        /// A real PNG file of the texture's pixels.
        public byte[] EncodeToPNG() { throw new NotImplementedException(); }
    }

    /// A data file from the Resources folder.
    public sealed class TextAsset : Object
    {
        public string text { get { throw new NotImplementedException(); } }
    }

    public sealed partial class Resources
    {
        /// Host-facing: registers a prefab (or other asset) under a path; build runs once, on the first Load,
        /// and what it creates is an asset: out of the scene, never sent messages, copied by Instantiate.
        public static void Register(string path, Func<Object> build) { throw new NotImplementedException(); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public sealed partial class Input
    {
        public static int touchCount { get { throw new NotImplementedException(); } }
        public static Touch GetTouch(int index) { throw new NotImplementedException(); }
        /// Host-facing: the touches of the next frames (kept until changed).
        public static void SetTouches(params Touch[] touches) { throw new NotImplementedException(); }
        /// Host-facing: the device's tilt.
        public static void SetAcceleration(Vector3 acceleration) { throw new NotImplementedException(); }
    }

    public sealed partial class Time
    {
        public static float timeScale { get { throw new NotImplementedException(); } set { } }
    }

    public sealed partial class Debug
    {
        public static void Log(object message) { throw new NotImplementedException(); }
    }

    public sealed partial class Screen
    {
        public static int width { get { throw new NotImplementedException(); } }
    }

    public sealed partial class Application
    {
        /// Host-facing setter so tests can point saves at a folder of their own.
        public static void SetPersistentDataPath(string path) { throw new NotImplementedException(); }
    }

    public sealed class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { throw new NotImplementedException(); }
    }
}
