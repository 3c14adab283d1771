// Stand-in for the Unity engine: physics, input, time and the player loop the host runs.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public static class Physics
{
    // The nearest box on a layer in the mask within the distance.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = new RaycastHit();
        foreach(BoxCollider box in PlayerLoop.All<BoxCollider>().Where(b => (layerMask >> b.gameObject.layer & 1) == 1))
        {
            Quaternion inverse = box.transform.rotation.inverse;
            N.Vector3 origin = inverse.Turn(ray.origin - box.transform.position).N, direction = inverse.Turn(ray.direction).N;
            N.Vector3 extents = box.extents;
            // Because near starts at 0, a ray that begins inside a box hits it at the ray's
            // origin. Unity does not report colliders that contain the ray's origin.
            float near = 0, far = maxDistance;
            for(int i = 0; i < 3 && near <= far; i++)
            {
                float t1 = (-extents[i] - origin[i]) / direction[i], t2 = (extents[i] - origin[i]) / direction[i];
                if(float.IsNaN(t1) || float.IsNaN(t2)) continue;
                near = System.MathF.Max(near, System.MathF.Min(t1, t2));
                far = System.MathF.Min(far, System.MathF.Max(t1, t2));
            }
            if(near > far) continue;
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, transform = box.transform };
            maxDistance = near;
        }
        return hitInfo.transform != null;
    }
}

// Held keys and buttons last as long as the host says; a down lasts one frame.
public static class Input
{
    public static Vector3 mousePosition;
    public static float mouseX;
    public static readonly HashSet<KeyCode> keys = new();
    public static readonly HashSet<int> buttons = new(), buttonsDown = new();

    public static bool GetKey(KeyCode key) => keys.Contains(key);
    public static bool GetMouseButton(int button) => buttons.Contains(button);
    public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
    public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && GetMouseButtonDown(0);
    public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

// The host's side: one frame in Unity's order.
public static class PlayerLoop
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Object> destroyed = new();
    private static HashSet<(Collider, Collider)> touching = new();

    internal static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

    public static void Clear()
    {
        objects.Clear();
        destroyed.Clear();
        touching.Clear();
        Input.keys.Clear();
        Input.buttons.Clear();
        Input.buttonsDown.Clear();
        Input.mouseX = 0;
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        foreach(MonoBehaviour behaviour in All<MonoBehaviour>().Where(b => b.enabled && !b.started))
        {
            behaviour.started = true;
            Send(behaviour, "Start");
        }
        // Bodies only drift by their velocity. Unlike in Unity, no gravity, joint force or
        // collision response acts on them.
        foreach(Rigidbody body in All<Rigidbody>()) body.transform.position += body.velocity * deltaTime;
        List<Collider> colliders = All<Collider>();
        HashSet<(Collider, Collider)> now = new();
        for(int i = 0; i < colliders.Count; i++)
        {
            for(int j = i + 1; j < colliders.Count; j++)
            {
                (Collider a, Collider b) = (colliders[i], colliders[j]);
                // Unity needs a trigger collider and a Rigidbody on one side of a pair. Here any
                // overlapping pair on two different objects raises OnTriggerEnter, and nothing
                // raises OnTriggerExit or OnTriggerStay.
                if(a.gameObject == b.gameObject || !Collider.Overlap(a, b) || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                foreach(MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, "OnTriggerEnter", b);
                foreach(MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, "OnTriggerEnter", a);
            }
        }
        touching = now;
        foreach(MonoBehaviour behaviour in All<MonoBehaviour>().Where(b => b.started))
        {
            if(behaviour.enabled) Send(behaviour, "Update");
        }
        foreach(Object obj in destroyed)
        {
            if(obj is GameObject gameObject) Remove(gameObject);
            else if(obj is Component component) component.gameObject.components.Remove(component);
        }
        destroyed.Clear();
        Input.buttonsDown.Clear();
    }

    private static void Remove(GameObject gameObject)
    {
        foreach(Transform child in gameObject.transform.children.ToList()) Remove(child.gameObject);
        gameObject.transform.parent?.children.Remove(gameObject.transform);
        objects.Remove(gameObject);
    }

    private static void Send(MonoBehaviour behaviour, string message, params object[] args)
    {
        MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
