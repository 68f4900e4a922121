// Stand-in for the Unity engine: objects, components, the hierarchy and the scene's object list.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }
    internal bool destroyed;

    bool Dead => (this is Component c ? c.gameObject : this).destroyed;

    // As in the engine, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => o is Object x && this == x;
    public override int GetHashCode() => base.GetHashCode();

    /// <summary>
    /// Only GameObjects can be destroyed here: a component fails the cast with
    /// InvalidCastException, whereas Unity removes just that component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => PlayerLoop.destroys.Add(((GameObject)obj, Time.time + t));

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = Instantiate(original);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    /// <summary>
    /// Unlike Unity, no Awake or OnEnable runs on the copy. Inner references are moved to the copy
    /// only for fields that hold one object directly, not for those inside arrays or lists.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        var map = new Dictionary<Object, Object>();
        var copy = Copy(original, null, map);
        copy.name += "(Clone)";
        foreach (var c in map.Values.OfType<MonoBehaviour>())
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(c) is Object o && map.TryGetValue(o, out var inCopy))
                    f.SetValue(c, inCopy);
        return copy;
    }

    static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
    {
        var g = (GameObject)o.MemberwiseClone();
        map[o] = g;
        g.components = o.components.Select(c =>
        {
            var k = (Component)c.MemberwiseClone();
            k.gameObject = g;
            return (Component)(map[c] = k);
        }).ToList();
        g.transform.children = new List<Transform>();
        g.transform.parent = parent;
        parent?.children.Add(g.transform);
        GameObject.all.Add(g);
        foreach (var child in o.transform.children)
            Copy(child.gameObject, g.transform, map);
        return g;
    }

    public static T[] FindObjectsOfType<T>() =>
        GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        AddComponent<Transform>();
        all.Add(this);
    }

    public Transform transform => (Transform)components[0];
    internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;

    // A prefab is kept by the host outside the scene, to be instantiated.
    public GameObject Prefab()
    {
        foreach (var o in Tree())
            all.Remove(o);
        return this;
    }

    internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

    internal void Kill()
    {
        transform.parent?.children.Remove(transform);
        foreach (var o in Tree())
        {
            o.destroyed = true;
            all.Remove(o);
        }
    }

    /// <summary>
    /// A name containing slashes is matched whole here, whereas Unity reads it as a path in the
    /// hierarchy.
    /// </summary>
    public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>()
    {
        for (var t = transform; t != null; t = t.parent)
            if (t.GetComponent<T>() is T c)
                return c;
        return default;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    // The engine calls its messages by name, private ones too.
    internal void Send(string message, object arg = null)
    {
        try
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, arg == null ? null : new[] { arg });
        }
        catch (TargetInvocationException e)
        {
            System.Console.Error.WriteLine(e.InnerException);
        }
    }
}

public class Transform : Component
{
    internal Transform parent;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    internal Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Vector3 position
    {
        // A parent's scale plays no part here, unlike in Unity, so a scaled parent does not
        // stretch its children's world positions.
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public Vector3 up => rotation * new Vector3(0, 1, 0);
    public Vector3 forward => rotation * new Vector3(0, 0, 1);

    public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    public void SetParent(Transform p)
    {
        var (pos, rot) = (position, rotation);
        parent?.children.Remove(this);
        parent = p;
        p?.children.Add(this);
        position = pos;
        rotation = rot;
    }
}
