// Stand-in for the Unity engine, which can't be had here; it is not the engine. It holds only the
// members that the scripts of src/ call, and Engine, the few that the host needs to drive them:
// frames, input, contacts and level loads. No rendering, physics, sound or path finding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>The host's part: the scene, its frames, coroutines, contacts and level loads.</summary>
public static class Engine
{
    public static List<GameObject> objects = new();
    public static Action<int> BuildLevel = level => { };
    public static bool quit;
    static List<(GameObject obj, float at)> doomed = new();
    static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new();
    static int? nextLevel;

    /// <summary>Empties the scene and has the host build the level.</summary>
    public static void Load(int level)
    {
        objects.Clear();
        doomed.Clear();
        routines.Clear();
        nextLevel = null;
        Application.loadedLevel = level;
        BuildLevel(level);
    }

    public static void Frame()
    {
        Time.time += Time.deltaTime;
        var fresh = objects.Where(o => !o.started && o.activeSelf).ToList();
        fresh.ForEach(o => o.started = true);
        // Awake runs here in the object's first frame, together with Start, unlike Unity, which
        // calls Awake as soon as an active object is created or instantiated.
        fresh.ForEach(o => o.SendMessage("Awake"));
        fresh.ForEach(o => o.SendMessage("Start"));
        foreach (var behaviour in Running())
            behaviour.Call("Update");
        var running = Running();
        foreach (var r in routines.ToList())
            if (Due(r.wake) && running.Contains(r.owner))
            {
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }
        foreach (var d in doomed.Where(d => Due(d.at)).ToList())
            objects.Remove(d.obj);
        doomed.RemoveAll(d => !objects.Contains(d.obj));
        routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
        Input.down.Clear();
        if (nextLevel is int level)
            Load(level);
    }

    /// <summary>A contact: OnTriggerEnter to the object, unless it left the scene or its collider is off.</summary>
    public static void Contact(GameObject obj, Collider other)
    {
        var own = obj.GetComponent<Collider>();
        if (objects.Contains(obj) && obj.activeSelf && (own == null || own.enabled))
            obj.SendMessage("OnTriggerEnter", other);
    }

    /// <summary>Due in this frame, within half a frame, so float time doesn't slip a frame.</summary>
    static bool Due(float at) => at <= Time.time + Time.deltaTime / 2;

    static List<MonoBehaviour> Running() =>
        objects.Where(o => o.started && o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

    internal static void Destroy(GameObject obj, float delay) => doomed.Add((obj, Time.time + delay));

    internal static void LoadAtEndOfFrame(int level) => nextLevel = level;

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (Guard(owner, routine.MoveNext))
            routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
    }

    /// <summary>As the engine does, logs a script's exception and goes on.</summary>
    internal static T Guard<T>(MonoBehaviour owner, Func<T> step)
    {
        try { return step(); }
        catch (Exception e)
        {
            if (e is TargetInvocationException t)
                e = t.InnerException;
            Console.Error.WriteLine(e.GetType().Name + " in " + owner.GetType().Name + ": " + e.Message);
            return default;
        }
    }
}

public class Object
{
    public string name;

    public static void Destroy(GameObject obj, float t = 0) => Engine.Destroy(obj, t);

    /// <summary>A copy of the original's object with its components, in the scene; returns the copy of original.</summary>
    public static Object Instantiate(Component original, Vector3 position, Quaternion rotation)
    {
        var source = original.gameObject;
        var copy = new GameObject(source.name) { tag = source.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // Only the components of this one object are copied, and their fields shallowly; children
        // are not copied, unlike Unity, which clones the whole hierarchy.
        foreach (var c in source.components)
            copy.components.Add(c.CopyTo(copy));
        return copy.components[source.components.IndexOf(original)];
    }

    public static T FindObjectOfType<T>() where T : Component =>
        Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform;
    public readonly List<Component> components = new();
    public bool activeSelf = true;
    internal bool started;

    /// <summary>A new object is in the scene; a prefab is not, until it is instantiated.</summary>
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        if (!prefab)
            Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    /// <summary>Calls the method of that name on each script of the object; one that returns IEnumerator runs as a coroutine.</summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var b in components.OfType<MonoBehaviour>().ToList())
            b.Call(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public Component GetComponent(Type type) => gameObject.GetComponent(type);

    public Component GetComponentInChildren(Type type) =>
        GetComponent(type) ?? transform.children.Select(c => c.GetComponentInChildren(type)).FirstOrDefault(c => c != null);

    internal Component CopyTo(GameObject copy)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = copy;
        return c;
    }
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        StartCoroutine(Repeat(methodName, time, repeatRate));

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Call(methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }

    internal void Call(string methodName, object value = null)
    {
        // Only public methods are found, unlike Unity, which also calls private Start, Update and
        // message methods.
        var method = GetType().GetMethod(methodName);
        if (method == null)
            return;
        var args = method.GetParameters().Length == 0 ? null : new[] { value };
        if (Engine.Guard(this, () => method.Invoke(this, args)) is IEnumerator routine)
            StartCoroutine(routine);
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    internal List<Transform> children = new();
    Transform parentTransform;

    /// <summary>
    /// Setting the parent only records the link, and positions stay in world space: moving or
    /// turning a parent leaves its children where they are, unlike Unity.
    /// </summary>
    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Vector3 forward => TransformDirection(Vector3.forward);

    /// <summary>Turns a direction by the pitch (about x), then the heading (about y).</summary>
    public Vector3 TransformDirection(Vector3 v)
    {
        float pitch = rotation.eulerAngles.x * MathF.PI / 180, heading = rotation.eulerAngles.y * MathF.PI / 180;
        float y = v.y * MathF.Cos(pitch) - v.z * MathF.Sin(pitch), z = v.y * MathF.Sin(pitch) + v.z * MathF.Cos(pitch);
        return new Vector3(v.x * MathF.Cos(heading) + z * MathF.Sin(heading), y, z * MathF.Cos(heading) - v.x * MathF.Sin(heading));
    }

    public void Translate(Vector3 translation) => position += TransformDirection(translation);

    /// <summary>
    /// zAngle is ignored, as the rotation keeps no roll, unlike Unity, which applies all three
    /// angles.
    /// </summary>
    public void Rotate(float xAngle, float yAngle, float zAngle) =>
        rotation = Quaternion.Euler(rotation.eulerAngles.x + xAngle, rotation.eulerAngles.y + yAngle, 0);

    public void Rotate(Vector3 axis, float angle) => Rotate(axis.x * angle, axis.y * angle, axis.z * angle);

    public void LookAt(Transform target)
    {
        var d = target.position - position;
        rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public float sqrMagnitude => x * x + y * y + z * z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

/// <summary>A rotation held as pitch (x) and heading (y) in degrees; no roll.</summary>
public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion Euler(float x, float y, float z) =>
        new Quaternion { eulerAngles = new Vector3((x % 360 + 360) % 360, (y % 360 + 360) % 360, 0) };
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    public static float deltaTime = 1 / 60f;
    public static float time;
}

public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

/// <summary>What the host says is held: keys and buttons by name, and axes.</summary>
public static class Input
{
    static HashSet<string> held = new();
    internal static HashSet<string> down = new();
    static Dictionary<string, float> axes = new();

    public static void Hold(string name)
    {
        if (held.Add(name))
            down.Add(name);
    }

    public static void Release(string name) => held.Remove(name);

    public static void SetAxis(string name, float value) => axes[name] = value;

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;

    public static bool GetButton(string buttonName) => held.Contains(buttonName);

    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

    public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
}

public static class Application
{
    public static int loadedLevel;

    public static void LoadLevel(int index) => Engine.LoadAtEndOfFrame(index);

    public static void Quit()
    {
        Engine.quit = true;
        PlayerPrefs.Save();
    }

    /// <summary>No renderer here: writes a blank 1x1 placeholder PNG.</summary>
    public static void CaptureScreenshot(string filename) =>
        File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
}

/// <summary>Ints kept in a small file, read back on the next run.</summary>
public static class PlayerPrefs
{
    const string FileName = "PlayerPrefs.txt";
    static Dictionary<string, int> prefs;

    static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
        ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static void SetInt(string key, int value) => Prefs[key] = value;

    public static int GetInt(string key) => Prefs.TryGetValue(key, out var value) ? value : 0;

    public static void DeleteAll() => Prefs.Clear();

    public static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
}

public class WaitForSeconds
{
    public float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class AudioClip : Object
{
    public float length;

    /// <summary>A blank placeholder clip of that length in seconds.</summary>
    public AudioClip(string name, float length)
    {
        this.name = name;
        this.length = length;
    }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1, pitch = 1;
    float playedAt = float.NegativeInfinity;

    public bool isPlaying => clip != null && Time.time < playedAt + clip.length;

    public void Play() => playedAt = Time.time;
}

public enum HumanBodyBones { RightHand }

public class Animator : Behaviour
{
    public HashSet<string> triggers = new();
    Dictionary<HumanBodyBones, Transform> bones = new();

    public void SetTrigger(string name) => triggers.Add(name);

    public Transform GetBoneTransform(HumanBodyBones bone)
    {
        if (!bones.TryGetValue(bone, out var t))
        {
            bones[bone] = t = new GameObject(bone.ToString()).transform;
            t.parent = transform;
        }
        return t;
    }
}

/// <summary>No path finding: it only keeps where it was sent.</summary>
public class NavMeshAgent : Behaviour
{
    public Vector3 destination;

    public bool SetDestination(Vector3 target)
    {
        destination = target;
        return true;
    }
}

public class Renderer : Component { public bool enabled = true; }

public class Collider : Component { public bool enabled = true; }

public class CapsuleCollider : Collider { }

/// <summary>Moves its transform and keeps it on or above the ground at y = 0.</summary>
public class CharacterController : Collider
{
    public bool isGrounded;
    public Vector3 velocity;

    public void Move(Vector3 motion)
    {
        var p = transform.position + motion;
        isGrounded = p.y <= 0;
        p.y = MathF.Max(p.y, 0);
        velocity = (p - transform.position) * (1 / Time.deltaTime);
        transform.position = p;
    }
}

public class Rigidbody : Component
{
    public Vector3 force;

    /// <summary>
    /// Forces only add up here; nothing ever moves the body, unlike Unity's physics.
    /// </summary>
    public void AddForce(Vector3 force) => this.force += force;
}
