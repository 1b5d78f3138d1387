using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// Paths on the map for actors moved by the server: the corners after the start, the last one
/// the destination.
/// </summary>
public static class NAVMESHUTIL
{
    public static Queue<Vec2> GetPath(Vec2 from, Vec2 to)
    {
        Queue<Vec2> path = Singleton<MapManager>.inst.GetPath(from, to);
        // MapManager's path starts at from itself.
        path.Dequeue();
        return path;
    }

    public static Vector3 Vec2ToVector3(Vec2 v)
    {
        return new Vector3(v.x, 0f, v.y);
    }
}
