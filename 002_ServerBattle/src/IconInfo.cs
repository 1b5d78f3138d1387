/*
 * Pairs an icon's sprite name with a 3D position in a value type.
 */
using UnityEngine;

public struct IconInfo
{
    public string Name;
    public Vector3 Pos;
}
