// Stand-in for the Unity engine: its scene, objects, components and frame loop, which the host steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new();
    // The host builds the scene with this build index
    public static Action<int> sceneLoaded;
    public static Action<string> output = Console.WriteLine;
    public static bool quit;
    internal static List<GameObject> destroyed = new();
    static List<(MonoBehaviour owner, IEnumerator body, float wake)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();

    public static void Load(int scene)
    {
        objects.Clear();
        routines.Clear();
        touching.Clear();
        SceneManager.active = scene;
        sceneLoaded(scene);
    }

    public static void Step(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        var scripts = Active<MonoBehaviour>().Where(s => s.enabled).ToList();
        foreach (var s in scripts.Where(s => !s.started))
        {
            s.started = true;
            s.Call("Start");
        }
        foreach (var s in scripts)
        {
            s.Call("Update");
        }
        foreach (var r in routines.Where(r => Time.time >= r.wake).ToList())
        {
            routines.Remove(r);
            Run(r.owner, r.body);
        }
        // Time stands still at timeScale 0, and so does physics
        if (Time.deltaTime > 0)
        {
            // Here trigger and collision messages come after Update and coroutines, while Unity
            // sends them in its physics step before Update; no Stay messages and no
            // OnCollisionExit are sent here.
            Physics();
        }
        foreach (var s in scripts)
        {
            s.Call("OnGUI");
        }
        foreach (var g in destroyed)
        {
            objects.Remove(g);
            routines.RemoveAll(r => r.owner.gameObject == g);
        }
        destroyed.Clear();
        Input.keysDown.Clear();
        if (SceneManager.pending is int next)
        {
            SceneManager.pending = null;
            Load(next);
        }
    }

    internal static IEnumerable<T> Active<T>() => objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>();

    internal static IEnumerable<Collider> Colliders() => Active<Collider>().Where(c => c.enabled);

    // Runs a coroutine to its next yield; WaitForSeconds wakes it once that much game time has passed
    internal static void Run(MonoBehaviour owner, IEnumerator body)
    {
        if (body.MoveNext())
        {
            routines.Add((owner, body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    // Pairs that start to overlap get OnTriggerEnter or OnCollisionEnter, pairs that part OnTriggerExit
    static void Physics()
    {
        var colliders = Colliders().ToList();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Touches(colliders[j].bounds) && colliders[j].Touches(colliders[i].bounds))
                {
                    now.Add((colliders[i], colliders[j]));
                }
            }
        }
        foreach (var (a, b) in now.Except(touching).ToList())
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.Send("OnTriggerEnter", b);
                b.gameObject.Send("OnTriggerEnter", a);
            }
            else if (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
            {
                a.gameObject.Send("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                b.gameObject.Send("OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }
        foreach (var (a, b) in touching.Except(now).Where(p => p.Item1.isTrigger || p.Item2.isTrigger).ToList())
        {
            a.gameObject.Send("OnTriggerExit", b);
            b.gameObject.Send("OnTriggerExit", a);
        }
        touching = now;
    }
}

public class Object
{
    public string name;

    // Clones a GameObject with copies of its components; the clone's scripts start like new ones
    public static T Instantiate<T>(T original) where T : Object
    {
        // Only the object itself is cloned, not the children of its transform as in Unity, and
        // passing a component instead of a GameObject fails here with a null reference.
        var source = original as GameObject;
        var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
        clone.transform.position = source.transform.position;
        clone.transform.rotation = source.transform.rotation;
        foreach (var c in source.components.Where(c => !(c is Transform)))
        {
            clone.components.Add(c.CopyTo(clone));
        }
        return clone as T;
    }

    // The object and its children leave the scene at the end of the frame, and their coroutines stop
    public static void Destroy(Object obj)
    {
        // Passing a component throws an InvalidCastException here, whereas Unity removes just that
        // component.
        var g = (GameObject)obj;
        Engine.destroyed.Add(g);
        foreach (Transform child in g.transform)
        {
            Destroy(child.gameObject);
        }
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value)
    {
        // Only this object's flag changes; Unity would also deactivate the hierarchy below it and
        // call OnDisable or OnEnable.
        activeSelf = value;
    }

    public bool CompareTag(string tag) => this.tag == tag;

    public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

    public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

    /// <summary>
    /// A tag that is not defined gives an empty array here, and null from FindWithTag, whereas
    /// Unity throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();

    internal void Send(string message, object arg)
    {
        foreach (var c in components.ToList())
        {
            c.Call(message, arg);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool started;

    public Transform transform => gameObject.transform;

    public string tag => gameObject.tag;

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject clone)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = clone;
        c.started = false;
        return c;
    }

    // Unity calls its messages by name, private methods too
    internal void Call(string message, object arg = null)
    {
        var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Run(this, routine);
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class Transform : Component, IEnumerable
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    // Children are listed, not moved with their parent
    List<Transform> children = new();

    // No nesting of rotations here: the local rotation is the rotation
    public Quaternion localRotation { get => rotation; set => rotation = value; }

    public Vector3 forward => rotation * Vector3.forward;

    public void Rotate(Vector3 axis, float angle)
    {
        rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public void SetParent(Transform parent)
    {
        parent.children.Add(this);
    }

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public static class Time
{
    public static float deltaTime;
    public static float time;
    public static float timeScale = 1;
}

public static class Input
{
    // What the host sets: axes hold until changed, keys go down for one frame
    public static Dictionary<string, float> axes = new();
    public static HashSet<KeyCode> keysDown = new();

    /// <summary>
    /// An unknown axis gives 0 here, whereas Unity throws; values come back exactly as set, without
    /// Unity's smoothing for keys.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public enum KeyCode
{
    Return = 13,
    Space = 32
}

public static class Application
{
    public static void Quit()
    {
        Engine.output("quit");
        Engine.quit = true;
    }
}
