// Stand-in for the Unity engine: the members this project calls, and a player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class ScriptableObject { }

public class SerializeField : Attribute { }

public record TextAsset(string text);

public class GameObject
{
    private readonly List<Component> _components = new();

    /// <summary>
    /// The transform here is a separate object outside the component list, so its gameObject stays
    /// null and GetComponent&lt;Transform&gt;() finds nothing, unlike Unity, where both lead back
    /// to this object.
    /// </summary>
    public Transform transform { get; } = new();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        _components.Add(component);
        if (component is MonoBehaviour behaviour) Engine.Behaviours.Add(behaviour);
        return component;
    }

    public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new(1, 1, 1);
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
}

public record WaitForSeconds(float seconds);

public static class Engine
{
    internal static readonly List<MonoBehaviour> Behaviours = new();
    private static readonly List<(IEnumerator, float wake)> Routines = new();

    // One frame: Start once, Update, then the coroutines due.
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (var behaviour in Behaviours.ToArray())
        {
            if (!behaviour.started) Call(behaviour, "Start");
            behaviour.started = true;
            Call(behaviour, "Update");
        }
        foreach (var routine in Routines.FindAll(r => Time.time > r.wake))
        {
            Routines.Remove(routine);
            Run(routine.Item1);
        }
    }

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext()) Routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    private static void Call(MonoBehaviour behaviour, string name) => behaviour.GetType()
        .GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(behaviour, null);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
    /// <summary>
    /// Real time here is game time, advanced only by Engine.Step, unlike Unity, where it follows
    /// the wall clock whatever the frames do.
    /// </summary>
    public static float realtimeSinceStartup => time;
}

public class Animator : Component
{
    private readonly Dictionary<string, object> _parameters = new();

    public void SetFloat(string name, float value) => _parameters[name] = value;
    public void SetBool(string name, bool value) => _parameters[name] = value;
    /// <summary>
    /// A parameter that was never set reads as 0 or false here with no warning; Unity also returns
    /// the default but logs that the parameter does not exist.
    /// </summary>
    public float GetFloat(string name) => _parameters.GetValueOrDefault(name) as float? ?? 0;
    public bool GetBool(string name) => _parameters.GetValueOrDefault(name) as bool? ?? false;
}

public class SpriteRenderer : Component
{
    public bool enabled = true;
    public Color color = Color.white;
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color white => new(1, 1, 1, 1);
    public static Color red => new(1, 0, 0, 1);
}

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z)
{
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v.normalized * max : v;
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    private const float Deg2Rad = MathF.PI / 180;
    private N.Quaternion _q;

    public static Quaternion identity => new() { _q = N.Quaternion.Identity };

    public static Quaternion Euler(float x, float y, float z) =>
        new() { _q = N.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad) };

    public static float Angle(Quaternion a, Quaternion b)
    {
        var dot = MathF.Abs(N.Quaternion.Dot(a._q, b._q));
        return dot > 1 - 1e-6f ? 0 : 2 * MathF.Acos(dot) / Deg2Rad;
    }

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        var angle = Angle(from, to);
        return angle == 0 ? to : new() { _q = N.Quaternion.Slerp(from._q, to._q, MathF.Min(1, maxDegreesDelta / angle)) };
    }
}

public static class Mathf
{
    public static int Min(int a, int b) => Math.Min(a, b);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
