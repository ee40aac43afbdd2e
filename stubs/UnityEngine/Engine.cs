// Stand-in for the Unity engine, which cannot be had here: only what the game's scripts use, and Host, the host's
// part (make objects, register scenes, run a frame; Input is set for the next frame). It renders nothing; sound
// and Debug.Log are printed as lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    static bool Gone(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    internal Object Clone() => (Object)MemberwiseClone();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copies = new Dictionary<Object, Object>();
        var copy = original.Copy(copies);
        foreach (var b in copies.Values.OfType<MonoBehaviour>())
            foreach (var f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(b) is Object o && copies.TryGetValue(o, out var c))
                    f.SetValue(b, c);
        copy.transform.localPosition = position;
        copy.transform.localRotation = rotation;
        Host.roots.Add(copy.transform);
        return copy;
    }

    /// <summary>
    /// Only GameObjects are accepted here; Unity's Destroy also takes a component and removes just
    /// that component.
    /// </summary>
    public static void Destroy(Object obj) => Host.dying.Add((GameObject)obj);
    /// <summary>
    /// A component argument fails this cast, whereas Unity keeps the component's GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    public static T[] FindObjectsOfType<T>() => Host.Active(Host.roots).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf { get; private set; } = true;
    public Transform transform;
    internal List<Component> components = new();
    internal bool kept;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.roots.Add(transform);
    }

    /// <summary>
    /// Only the flag changes here: no OnEnable or OnDisable is sent, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal GameObject Copy(Dictionary<Object, Object> copies)
    {
        var g = (GameObject)Clone();
        copies[this] = g;
        g.components = components.Select(c => { var k = (Component)c.Clone(); k.gameObject = g; copies[c] = k; return k; }).ToList();
        g.transform = (Transform)copies[transform];
        g.transform.children = transform.children.Select(t => { var k = t.gameObject.Copy(copies).transform; k.parent = g.transform; return k; }).ToList();
        return g;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;
    /// <summary>
    /// Returns nothing, where Unity returns a Coroutine.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Transform parent { get; internal set; }
    internal List<Transform> children = new();

    public Quaternion rotation => parent is null ? localRotation : parent.rotation * localRotation;
    public Vector3 right => rotation * new Vector3(1, 0, 0);

    public Vector3 position
    {
        get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public void SetParent(Transform p, bool worldPositionStays)
    {
        var at = position;
        (parent is null ? Host.roots : parent.children).Remove(this);
        (parent = p).children.Add(this);
        if (worldPositionStays) position = at;
    }
}

public class Collider : Component
{
    /// <summary>
    /// Every collider here is an axis-aligned box of this size that ignores rotation; Unity's base
    /// Collider has no size field.
    /// </summary>
    public Vector3 size = new Vector3(1, 1, 1);

    internal bool Touches(Collider other)
    {
        Vector3 d = transform.position - other.transform.position, s = (size + other.size) * 0.5f;
        return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
    }
}

public class Camera : Component
{
    public float fieldOfView = 60;

    public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

    float UnitsPerPixel(float depth) => depth * (float)Math.Tan(fieldOfView * Math.PI / 360) * 2 / Screen.height;

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        var u = UnitsPerPixel(p.z);
        return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * u, (p.y - Screen.height / 2f) * u, p.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        var c = Quaternion.Inverse(transform.rotation) * (p - transform.position);
        var u = UnitsPerPixel(c.z);
        return new Vector3(c.x / u + Screen.width / 2f, c.y / u + Screen.height / 2f, c.z);
    }
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    public void Play() => Debug.Log("sound: " + clip.name + (loop ? " (loop)" : ""));
    public void Stop() => Debug.Log("stop: " + clip.name);
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Debug.Log("sound: " + clip.name + " at " + position + " volume " + volume);
}

public static class Host
{
    public static bool quit;
    internal static (string name, Action build)[] scenes;
    internal static List<Transform> roots = new();
    internal static List<GameObject> dying = new();
    internal static int loading = -1;
    static double now;
    static List<(MonoBehaviour owner, IEnumerator steps, double at, bool endOfFrame)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();

    public static GameObject Prefab(string name)
    {
        var g = new GameObject(name);
        roots.Remove(g.transform);
        return g;
    }

    public static void Begin(params (string name, Action build)[] buildOrder)
    {
        roots.ToList().ForEach(Kill);
        quit = false;
        scenes = buildOrder;
        Load(0);
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        now += deltaTime;
        // Only Start is sent on first sight; Unity would also send Awake and OnEnable, which this
        // stub never calls.
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        var colliders = Object.FindObjectsOfType<Collider>();
        // Any two overlapping boxes get trigger messages here, without the Rigidbody or isTrigger
        // that Unity needs, and OnTriggerExit is never sent.
        var pairs = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Where(a.Touches).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in pairs)
        {
            var message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
            Trigger(a, message, b);
            Trigger(b, message, a);
        }
        touching = pairs;
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started))
            Send(b, "Update");
        Resume(false);
        Resume(true);
        dying.ToList().ForEach(g => Kill(g.transform));
        dying.Clear();
        Input.down.Clear();
        if (loading >= 0) Load(loading);
    }

    internal static List<GameObject> Active(IEnumerable<Transform> from) =>
        from.Where(t => t.gameObject.activeSelf).SelectMany(t => Active(t.children).Prepend(t.gameObject)).ToList();

    static void Send(MonoBehaviour b, string message, params object[] args) =>
        b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

    static void Trigger(Collider c, string message, Collider other) =>
        c.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, other));

    internal static void Step(MonoBehaviour owner, IEnumerator steps)
    {
        if (steps.MoveNext())
            routines.Add((owner, steps, now + ((steps.Current as WaitForSeconds)?.seconds ?? 0), steps.Current is WaitForEndOfFrame));
    }

    static void Resume(bool endOfFrame)
    {
        foreach (var r in routines.Where(r => r.endOfFrame == endOfFrame && (endOfFrame || now + 1e-4 >= r.at)).ToList())
        {
            routines.Remove(r);
            Step(r.owner, r.steps);
        }
    }

    static void Kill(Transform t)
    {
        (t.parent is null ? roots : t.parent.children).Remove(t);
        t.gameObject.destroyed = true;
        t.gameObject.components.ForEach(c => c.destroyed = true);
        t.children.ToList().ForEach(Kill);
        routines.RemoveAll(r => r.owner.destroyed);
    }

    static void Load(int index)
    {
        loading = -1;
        roots.Where(t => !t.gameObject.kept).ToList().ForEach(Kill);
        scenes[index].build();
        Application.loadedLevel = index;
        foreach (var b in Active(roots.Where(t => t.gameObject.kept)).SelectMany(g => g.components.OfType<MonoBehaviour>()))
            Send(b, "OnLevelWasLoaded", index);
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
        => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
}

public struct Quaternion
{
    internal Numerics.Quaternion value;

    Quaternion(Numerics.Quaternion value) => this.value = value;

    public static Quaternion identity => new(Numerics.Quaternion.Identity);

    public static Quaternion Euler(float x, float y, float z) =>
        new(Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new(Numerics.Quaternion.Lerp(a.value, b.value, Math.Clamp(t, 0, 1)));
    public static Quaternion Inverse(Quaternion q) => new(Numerics.Quaternion.Inverse(q.value));
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.value * b.value);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var r = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), q.value);
        return new Vector3(r.X, r.Y, r.Z);
    }
}

public static class Mathf { public static int RoundToInt(float f) => (int)Math.Round(f); }

public static class Random
{
    static System.Random random = new();
    public static void InitState(int seed) => random = new System.Random(seed);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time { public static float deltaTime; }

/// <summary>
/// The size is fixed at 800 by 600 here, whereas in Unity it follows the window.
/// </summary>
public static class Screen { public static int width = 800, height = 600; }

public static class Cursor { public static bool visible = true; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Input
{
    public static Vector3 mousePosition;
    public static HashSet<string> down = new();
    public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
    public static bool GetKeyDown(string name) => down.Contains(name);
}

public static class Application
{
    public static int loadedLevel;
    public static void LoadLevel(string name) => Load(Array.FindIndex(Host.scenes, s => s.name == name), name);
    public static void LoadLevel(int index) => Load(index, index);
    public static void Quit() => Host.quit = true;

    static void Load(int index, object scene)
    {
        if (index < 0 || index >= Host.scenes.Length) Debug.Log("Error: scene " + scene + " is not in the build settings");
        else Host.loading = index;
    }
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class WaitForEndOfFrame { }
