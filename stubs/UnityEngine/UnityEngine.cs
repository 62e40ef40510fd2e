// Stand-in for the Unity engine (not Unity): only the members that the scripts and example/ call, doing their plain work.
// Rotations are about z alone. Members marked host-only are not Unity's: example/ and the tests run frames, input and scenes with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector2 zero => new();
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a * (1 - Math.Clamp(t, 0, 1)) + b * Math.Clamp(t, 0, 1);
}

public struct Quaternion
{
    float z; // degrees about z
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
    public static Quaternion Euler(float x, float y, float z) => new() { z = z };
    public static Quaternion Inverse(Quaternion q) => Euler(0, 0, -q.z);
    public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0, 0, a.z + b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var (s, c) = MathF.SinCos(q.z * MathF.PI / 180);
        return new(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
    }
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Abs(float f) => Math.Abs(f);
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    public static bool Approximately(float a, float b) => Math.Abs(a - b) <= 1e-6f * Math.Max(1, Math.Max(Math.Abs(a), Math.Abs(b)));
}

public static class Time
{
    /// <summary>
    /// Always 0.02 here, whereas Unity's deltaTime is the measured length of the previous frame.
    /// </summary>
    public static float deltaTime => fixedDeltaTime;
    public static float fixedDeltaTime => 0.02f;
    public static float time { get; internal set; }
}

public static class Input
{
    static readonly Dictionary<string, float> axes = new();
    static bool held, down, up;
    public static Vector3 mousePosition { get; set; } // setting it is host-only
    /// <summary>
    /// An axis that was never set reads 0 here, whereas Unity throws an ArgumentException for an
    /// axis name not set up in its input settings.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    /// <summary>
    /// Only button 0 is modelled, so every other button reads false, unlike Unity.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
    public static bool GetMouseButton(int button) => button == 0 && held;
    public static bool GetMouseButtonUp(int button) => button == 0 && up;
    public static void SetAxis(string axisName, float value) => axes[axisName] = value; // host-only
    public static void SetMouseButton(bool pressed) => (down, up, held) = (pressed && !held, held && !pressed, pressed); // host-only: the left button
    internal static void EndFrame() => down = up = false;
}

public class GameObject
{
    internal static List<GameObject> scene = new();
    internal readonly List<Component> components = new();
    /// <summary>
    /// Any string can be assigned as a tag here, whereas Unity throws for a tag not defined in the
    /// project.
    /// </summary>
    public string name, tag = "Untagged";
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name, params Type[] components)
    {
        (this.name, transform) = (name, new Transform { gameObject = this });
        this.components.Add(transform);
        scene.Add(this);
        foreach (var type in components) AddComponent(type);
    }

    /// <summary>
    /// Only the flag changes here, whereas Unity also sends OnEnable or OnDisable to the object's
    /// behaviours.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => scene.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

    /// <summary>
    /// Awake is sent only if the object is active at this moment and never later, whereas Unity
    /// defers it to the object's first activation.
    /// </summary>
    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        (component as MonoBehaviour)?.Send("Awake");
        return component;
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    internal Transform parent;
    readonly List<Transform> children = new();
    public Vector3 localPosition, localScale = new(1, 1, 1);
    public Quaternion localRotation;
    public Vector3 right => rotation * Vector3.right;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value + parent.position * -1);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public void SetParent(Transform newParent)
    {
        var (worldPosition, worldRotation) = (position, rotation);
        parent?.children.Remove(this);
        (parent = newParent)?.children.Add(this);
        (position, rotation) = (worldPosition, worldRotation);
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);

    internal void Send(string message, params object[] args)
    {
        if (gameObject.activeInHierarchy)
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    public Vector3 ScreenToViewportPoint(Vector3 point) => new(point.x / 800, point.y / 600, point.z); // an 800 by 600 screen

    public Vector3 WorldToViewportPoint(Vector3 point)
    {
        var (center, height) = (transform.position, 2 * orthographicSize);
        return new((point.x - center.x) / (height * 800 / 600) + 0.5f, (point.y - center.y) / height + 0.5f, point.z - center.z);
    }
}

public class Sprite
{
    public string name;
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = new(1, 1, 1, 1);
}

public static class Resources
{
    /// <summary>
    /// Makes one Sprite per file in a Resources folder beside the program, in ordinal name order
    /// and holding only the file name, whereas Unity loads the sprite assets themselves.
    /// </summary>
    public static T[] LoadAll<T>(string path) where T : Sprite, new()
    {
        var files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).Order(StringComparer.Ordinal);
        return files.Select(file => new T { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
    }
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 offset, size = new(1, 1);

    internal bool Overlaps(Collider2D other)
    {
        var (a, b) = (Box(), other.Box());
        return Math.Abs(a.center.x - b.center.x) < a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) < a.half.y + b.half.y;
    }

    (Vector2 center, Vector2 half) Box()
    {
        var scale = transform.localScale;
        var center = transform.position + transform.rotation * new Vector3(offset.x * scale.x, offset.y * scale.y, 0);
        return (center, new Vector2(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y)) * 0.5f);
    }
}

public class BoxCollider2D : Collider2D { }

public class CapsuleCollider2D : Collider2D { }

// host-only: runs the frames as Unity's player loop would
public static class Host
{
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> coroutines = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static int frames;

    static List<T> Active<T>() => GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

    public static void Frame()
    {
        Time.time = ++frames * Time.deltaTime;
        foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.started)) { behaviour.started = true; behaviour.Send("Start"); }
        foreach (var behaviour in Active<MonoBehaviour>()) behaviour.Send("FixedUpdate");
        Triggers();
        foreach (var behaviour in Active<MonoBehaviour>()) behaviour.Send("Update");
        foreach (var coroutine in coroutines.ToList())
        {
            var alive = coroutine.owner.gameObject.activeInHierarchy;
            if (alive && Time.time < coroutine.until) continue;
            coroutines.Remove(coroutine);
            if (alive) Step(coroutine.owner, coroutine.routine);
        }
        Input.EndFrame();
    }

    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // A pair with a trigger that starts overlapping gets OnTriggerEnter2D, one that stops gets OnTriggerExit2D, on both sides.
    static void Triggers()
    {
        // Any overlapping pair with a trigger is reported here, whereas Unity's 2D physics sends
        // trigger messages only when at least one of the two has a Rigidbody2D.
        var colliders = Active<Collider2D>();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (var i = 0; i < colliders.Count; i++)
            for (var j = i + 1; j < colliders.Count; j++)
                if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
        foreach (var (a, b) in now.Except(touching)) Tell("OnTriggerEnter2D", a, b);
        foreach (var (a, b) in touching.Except(now)) Tell("OnTriggerExit2D", a, b);
        touching = now;
    }

    static void Tell(string message, Collider2D a, Collider2D b)
    {
        foreach (var (to, other) in new[] { (a, b), (b, a) })
            foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList()) behaviour.Send(message, other);
    }
}
