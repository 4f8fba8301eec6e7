// Stand-in for the Unity engine's physics and terrain: box colliders, ray casts, the character controller.
using System;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;
    // The box, which the scene sets: its size and its centre's offset from the transform
    public Vector3 size = new Vector3(1, 1, 1), center;

    public Bounds bounds => new Bounds(transform.position + center, size);

    internal virtual bool Touches(Bounds box) => bounds.Intersects(box);

    // The normal of this box's face nearest to the box, pointing towards it
    internal virtual Vector3 Normal(Bounds box)
    {
        float least = float.MaxValue;
        var normal = new Vector3();
        for (int i = 0; i < 3; i++)
        {
            float below = box.max[i] - bounds.min[i], above = bounds.max[i] - box.min[i], side = below < above ? -1 : 1;
            if (Math.Min(below, above) < least)
            {
                least = Math.Min(below, above);
                normal = new Vector3(i == 0 ? side : 0, i == 1 ? side : 0, i == 2 ? side : 0);
            }
        }
        return normal;
    }
}

// Touches what reaches below the surface of its terrain, within its box; its normal is up
public class TerrainCollider : Collider
{
    internal override bool Touches(Bounds box) =>
        base.Touches(box) && box.min.y <= GetComponent<Terrain>().SampleHeight(box.center) + transform.position.y;

    internal override Vector3 Normal(Bounds box) => Vector3.up;
}

public class CharacterController : Collider
{
    bool moving;

    // Moves, then reports each solid collider that it now touches; a Move made from a report only moves
    public void Move(Vector3 motion)
    {
        transform.position += motion;
        if (moving)
        {
            return;
        }
        moving = true;
        foreach (var other in Engine.Colliders().Where(c => c != this && !c.isTrigger && c.Touches(bounds)).ToList())
        {
            gameObject.Send("OnControllerColliderHit", new ControllerColliderHit { normal = other.Normal(bounds) });
        }
        moving = false;
    }
}

public class ControllerColliderHit
{
    public Vector3 normal;
}

public class Collision
{
    public GameObject gameObject;
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    // The nearest collider whose box the ray enters within maxDistance; one that holds the origin is not hit
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        foreach (var c in Engine.Colliders().Where(c => !c.bounds.Contains(ray.origin)))
        {
            Bounds box = c.bounds;
            float enter = 0, exit = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = box.min[i], hi = box.max[i];
                if (Math.Abs(d) < 1e-6f)
                {
                    exit = o < lo || o > hi ? -1 : exit;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            if (enter <= exit)
            {
                hitInfo.collider = c;
                maxDistance = enter;
            }
        }
        return hitInfo.collider != null;
    }
}

public class Terrain : Behaviour
{
    // Surface heights on a grid (rows along z, columns along x) over size.x by size.z from the corner at the transform
    public float[,] heights;
    public Vector3 size;

    public static Terrain activeTerrain => Engine.Active<Terrain>().FirstOrDefault();

    // The height between the grid's points, relative to the terrain's own y
    public float SampleHeight(Vector3 worldPosition)
    {
        int rows = heights.GetLength(0) - 1, columns = heights.GetLength(1) - 1;
        float u = Mathf.Clamp((worldPosition.z - transform.position.z) / size.z, 0, 1) * rows;
        float v = Mathf.Clamp((worldPosition.x - transform.position.x) / size.x, 0, 1) * columns;
        int i = Math.Min((int)u, rows - 1), j = Math.Min((int)v, columns - 1);
        return Mathf.Lerp(Mathf.Lerp(heights[i, j], heights[i, j + 1], v - j), Mathf.Lerp(heights[i + 1, j], heights[i + 1, j + 1], v - j), u - i);
    }
}
