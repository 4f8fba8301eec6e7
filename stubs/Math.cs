// Stand-in for the Unity engine's maths: vectors, rotations (degrees, Unity's conventions), bounds, random numbers.
using System;
using Numerics = System.Numerics;

namespace UnityEngine;

/// <summary>
/// Unity's Vector3 overloads == to compare within a small tolerance; this struct has no == at all,
/// so comparisons such as Assert.Equal use the default exact field-by-field Equals.
/// </summary>
public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public float magnitude => MathF.Sqrt(Dot(this, this));

    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : new Vector3();

    internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion
{
    Numerics.Quaternion q;

    Quaternion(Numerics.Quaternion q)
    {
        this.q = q;
    }

    public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

    internal static Quaternion AngleAxis(float angle, Vector3 axis) =>
        new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(new Numerics.Vector3(axis.x, axis.y, axis.z), angle * MathF.PI / 180));

    // Turns about z, then x, then y
    public static Quaternion Euler(Vector3 euler) =>
        AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);

    // Yaw and pitch that turn forward (0,0,1) onto the direction, with no roll
    public static Quaternion LookRotation(Vector3 forward)
    {
        if (forward.magnitude < 1e-5f)
        {
            return identity;
        }
        float pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z));
        return Euler(new Vector3(pitch, MathF.Atan2(forward.x, forward.z), 0) * (180 / MathF.PI));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Numerics.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

    public static Vector3 operator *(Quaternion rotation, Vector3 v)
    {
        var r = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), rotation.q);
        return new Vector3(r.X, r.Y, r.Z);
    }

    public override string ToString() => FormattableString.Invariant($"({q.X:F2}, {q.Y:F2}, {q.Z:F2}, {q.W:F2})");
}

public struct Bounds
{
    public Vector3 center, size;

    public Bounds(Vector3 center, Vector3 size)
    {
        this.center = center;
        this.size = size;
    }

    public Vector3 min => center - size / 2;
    public Vector3 max => center + size / 2;

    public bool Contains(Vector3 point) =>
        point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y && point.z >= min.z && point.z <= max.z;

    internal bool Intersects(Bounds b) =>
        min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

    public static float Abs(float f) => Math.Abs(f);

    public static float Sign(float f) => f >= 0 ? 1 : -1;

    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static System.Random random = new System.Random();

    // The int maximum is left out
    public static int Range(int min, int max) => random.Next(min, max);

    // The float maximum can come up
    public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
}
