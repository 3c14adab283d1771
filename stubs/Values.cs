// Stand-in for the Unity engine: the value types the scripts use.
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
