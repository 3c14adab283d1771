// Stand-in for the Unity engine: the components the scripts use.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine;

public class Collider : Component
{
    // Sphere with sphere and sphere with a turned box; box with box is not checked.
    internal static bool Overlap(Collider a, Collider b)
    {
        if(a is BoxCollider) (a, b) = (b, a);
        if(!(a is SphereCollider sphere)) return false;
        float radius = sphere.worldRadius;
        if(b is SphereCollider other) return N.Vector3.Distance(sphere.transform.position.N, other.transform.position.N) <= radius + other.worldRadius;
        BoxCollider box = (BoxCollider)b;
        N.Vector3 centre = box.transform.rotation.inverse.Turn(sphere.transform.position - box.transform.position).N;
        N.Vector3 extents = box.extents;
        return N.Vector3.Distance(centre, N.Vector3.Clamp(centre, -extents, extents)) <= radius;
    }
}

public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);

    internal N.Vector3 extents => size.N * transform.localScale.N / 2;
}

public class SphereCollider : Collider
{
    public float radius = 0.5f;

    internal float worldRadius => radius * new[] { transform.localScale.x, transform.localScale.y, transform.localScale.z }.Max(MathF.Abs);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

/// <summary>
/// Unlike Unity's spring joint, this one exerts no force; its fields are only stored.
/// </summary>
public class SpringJoint : Component
{
    public Vector3 anchor;
    public Vector3 axis;
    public Rigidbody connectedBody;
}

public class Mesh
{
    public Vector3[] vertices;
    public Vector3[] normals;
}

public class MeshFilter : Component
{
    public Mesh mesh;
}

public class MeshRenderer : Component
{
}

public class Camera : Behaviour
{
    public bool orthographic;
    public float orthographicSize = 5;

    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

    /// <summary>
    /// Unlike Unity, which uses the real screen size and field of view, this stub assumes an 800 by
    /// 600 screen and a fixed 60-degree vertical view.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 pos)
    {
        float x = (pos.x - 400) / 300, y = (pos.y - 300) / 300;
        if(orthographic) return new Ray(transform.position + transform.rotation.Turn(new Vector3(x, y, 0) * orthographicSize), transform.forward);
        float halfView = MathF.Tan(MathF.PI / 6);
        return new Ray(transform.position, transform.rotation.Turn(new Vector3(x * halfView, y * halfView, 1)));
    }
}
