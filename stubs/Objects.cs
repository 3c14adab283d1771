// Stand-in for the Unity engine: value types, objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine;

public enum KeyCode { W, S, A, D, Q, E, Z, C }

public enum Space { World, Self }

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

    internal N.Vector3 N => new N.Vector3(x, y, z);

    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 back => new Vector3(0, 0, -1);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
    public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.N * d);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    internal N.Quaternion value;

    public static Quaternion identity => new Quaternion { value = N.Quaternion.Identity };

    internal Quaternion inverse => new Quaternion { value = N.Quaternion.Inverse(value) };

    internal Vector3 Turn(Vector3 v) => new Vector3(N.Vector3.Transform(v.N, value));
}

public struct Ray
{
    internal Vector3 origin, direction;

    internal Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = new Vector3(N.Vector3.Normalize(direction.N));
    }
}

public struct RaycastHit
{
    public Vector3 point;
    public Transform transform;
}

/// <summary>
/// Unity makes a destroyed object compare equal to null. This class has no equality override, so
/// references to removed objects stay non-null.
/// </summary>
public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Instantiate(original, position, rotation, null);

    // A copy that has not started: its Start runs in a later frame.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = new GameObject();
        copy.tag = original.tag;
        copy.layer = original.layer;
        copy.transform.localScale = original.transform.localScale;
        copy.transform.SetParent(parent);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // Only the top object's components are copied, and shallowly. Unlike Unity, child objects
        // are not cloned, and references to the original's own parts are not redirected to the
        // copy.
        foreach(Component component in original.components.Where(c => !(c is Transform)))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            if(clone is MonoBehaviour behaviour) behaviour.started = false;
            copy.components.Add(clone);
        }
        return copy;
    }

    // Marks a GameObject or a component; it goes at the end of the frame.
    public static void Destroy(Object obj) => PlayerLoop.destroyed.Add(obj);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public Transform transform { get; }
    internal readonly List<Component> components = new();

    public GameObject()
    {
        transform = AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.Where(o => o.tag == tag).ToArray();
}

// Position and rotation are kept relative to the parent; the parent's scale is ignored.
public class Transform : Component
{
    internal Transform parent;
    internal readonly List<Transform> children = new();
    private Vector3 localPosition;
    private Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation.Turn(localPosition);
        set => localPosition = parent == null ? value : parent.rotation.inverse.Turn(value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : new Quaternion { value = parent.rotation.value * localRotation.value };
        set => localRotation = parent == null ? value : new Quaternion { value = parent.rotation.inverse.value * value.value };
    }

    public Vector3 TransformPoint(Vector3 point) => position + rotation.Turn(new Vector3(point.N * localScale.N));

    public Vector3 forward => rotation.Turn(Vector3.forward);

    public void Translate(Vector3 translation, Space relativeTo)
    {
        position += relativeTo == Space.Self ? rotation.Turn(translation) : translation;
    }

    // Euler angles in degrees, turned about z, then x, then y.
    public void Rotate(Vector3 eulers, Space relativeTo)
    {
        float toRadians = MathF.PI / 180;
        N.Quaternion turn = N.Quaternion.CreateFromYawPitchRoll(eulers.y * toRadians, eulers.x * toRadians, eulers.z * toRadians);
        rotation = new Quaternion { value = relativeTo == Space.World ? turn * rotation.value : rotation.value * turn };
    }

    public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
    {
        Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
    }

    public Transform GetChild(int index) => children[index];

    // Keeps the world position and rotation.
    public void SetParent(Transform newParent)
    {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
        position = worldPosition;
        rotation = worldRotation;
    }
}
