// A stand-in for the Unity engine: what the scripts call, and a Host that plays frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using static System.Reflection.BindingFlags;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Only a null check here; in Unity a destroyed object also tests false.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        if (c is MonoBehaviour b)
        {
            Host.unstarted.Add(b);
            // Awake runs here even on an inactive object; Unity defers it until the object is
            // first activated.
            b.call("Awake");
            if (activeSelf)
                b.call("OnEnable");
        }
        return c;
    }

    public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

    public void SetActive(bool value)
    {
        if (value != activeSelf)
        {
            activeSelf = value;
            SendMessage(value ? "OnEnable" : "OnDisable");
        }
    }

    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component c in components.ToArray())
            (c as MonoBehaviour)?.call(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position, localScale;
    public Quaternion rotation = Quaternion.identity;
    /// <summary>
    /// The same value as rotation, since this stub has no parents; in Unity it is relative to the
    /// parent.
    /// </summary>
    public Quaternion localRotation { get => rotation; set => rotation = value; }
    // Unity turns about Z, then X, then Y: roll, pitch, then yaw.
    public Vector3 eulerAngles { set => rotation = new Quaternion(N.Quaternion.CreateFromYawPitchRoll(value.y * deg, value.x * deg, value.z * deg)); }
    const float deg = MathF.PI / 180;
}

public class MonoBehaviour : Component
{
    // The most derived one answers, as in Unity.
    internal void call(string methodName, object value = null)
    {
        for (Type t = GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, Instance | Public | NonPublic | DeclaredOnly);
            if (m != null)
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
                return;
            }
        }
    }

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

    public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add((this, methodName, Host.time + time, repeatRate));

    public void CancelInvoke() => Host.invokes.RemoveAll(i => i.target == this);
}

public enum ForceMode
{
    Force,
    Impulse
}

// Plain physics: no gravity and no collision detection.
public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1;
    public float drag;
    public bool isKinematic;

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
    {
        if (!isKinematic)
            velocity += force * ((mode == ForceMode.Impulse ? 1 : Host.step) / mass);
    }

    internal void step()
    {
        if (!isKinematic)
        {
            velocity *= Math.Max(0, 1 - drag * Host.step);
            transform.position += velocity * Host.step;
        }
    }
}

public class Camera : Component
{
    public static Camera main;

    /// <summary>
    /// main is simply the last camera made; Unity's Camera.main looks for an enabled camera tagged
    /// MainCamera.
    /// </summary>
    public Camera() => main = this;
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }

    /// <summary>
    /// Only sets the flag and makes no particles, unlike Unity.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class Collision
{
    public GameObject gameObject;
}

public class HideInInspector : Attribute
{
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Mathf
{
    public static float Pow(float f, float p) => MathF.Pow(f, p);
}

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
}

public static class Input
{
    internal static bool held, wasHeld;
    public static Vector3 mousePosition;

    /// <summary>
    /// The button argument is ignored, so all buttons share one held state; Unity reports each
    /// button separately.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => held && !wasHeld;
    public static bool GetMouseButton(int button) => held;
    public static bool GetMouseButtonUp(int button) => !held && wasHeld;
}

public static class GUILayout
{
    internal static int count, clicked = -1;

    /// <summary>
    /// No button is drawn and text is ignored. The call whose index in this OnGUI pass equals
    /// clicked returns true, while Unity returns true when the user clicks that button.
    /// </summary>
    public static bool Button(string text) => count++ == clicked;
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 zero => default;
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 right => new Vector3(1, 0, 0);
    internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public Vector2 normalized
    {
        get
        {
            Vector3 v = new Vector3(x, y, 0).normalized;
            return new Vector2(v.x, v.y);
        }
    }
}

public struct Quaternion
{
    public float x, y, z, w;

    internal Quaternion(N.Quaternion q) => (x, y, z, w) = (q.X, q.Y, q.Z, q.W);

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    public void SetFromToRotation(Vector3 fromDirection, Vector3 toDirection)
    {
        N.Vector3 a = unit(fromDirection), b = unit(toDirection), axis = N.Vector3.Cross(a, b);
        // Opposite directions turn half round an axis across the first.
        if (N.Vector3.Dot(a, b) < -0.99999f)
            axis = N.Vector3.Cross(a, MathF.Abs(a.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
        this = new Quaternion(N.Quaternion.Normalize(new N.Quaternion(axis, 1 + N.Vector3.Dot(a, b))));
    }

    static N.Vector3 unit(Vector3 v) => N.Vector3.Normalize(new N.Vector3(v.x, v.y, v.z));
}

public record struct Color(float r, float g, float b, float a = 1);

public static class Host
{
    public const float step = 0.02f;
    internal static double time;
    internal static List<MonoBehaviour> unstarted = new();
    internal static List<(MonoBehaviour target, string methodName, double due, float rate)> invokes = new();

    public static void clear()
    {
        GameObject.scene.Clear();
        invokes.Clear();
        unstarted.Clear();
        time = 0;
        Input.held = Input.wasHeld = false;
    }

    public static void mouse(float x, float y, bool held, int count = 1)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.held = held;
        frames(count);
    }

    public static void click(int button) => GUILayout.clicked = button;

    public static void frames(int count = 1)
    {
        for (int f = 0; f < count; f++)
        {
            foreach (MonoBehaviour b in unstarted.FindAll(b => b.gameObject.activeSelf))
            {
                unstarted.Remove(b);
                b.call("Start");
            }
            send("FixedUpdate");
            active().ForEach(g => g.GetComponent<Rigidbody>()?.step());
            send("Update");
            send("LateUpdate");
            GUILayout.count = 0;
            send("OnGUI");
            GUILayout.clicked = -1;
            Input.wasHeld = Input.held;
            time += step;
            foreach (var i in invokes.ToArray())
                if (i.due <= time + 1e-6 && invokes.Remove(i))
                {
                    if (i.rate > 0)
                        invokes.Add((i.target, i.methodName, i.due + i.rate, i.rate));
                    i.target.call(i.methodName);
                }
        }
    }

    static List<GameObject> active() => GameObject.scene.FindAll(g => g.activeSelf);

    static void send(string message) => active().ForEach(g => g.SendMessage(message));
}
