using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResInfo
{
    public string Type;
    public string Name;
    public string Path;
}

/// <summary>
/// Settings for pooling one resource: how many to preload and when despawned instances are culled.
/// </summary>
public class SpawnInfo
{
    public ResInfo Info;

    // The number of items you want loaded at startup.
    public int PreloadAmount = 0;

    // Spam a bunch of shit.
    public bool ShowLog = false;

    // Should instances automatically be culled when the count goes above the specified threshold?
    public bool CullDespawned = false;

    // The threshold at which to start culling instances.
    public int CullAbove = 0;

    // The frequency at which to perform culling.
    public int CullDelay;

    // The maximum number of instances that can be culled in one culling pass.
    public int CullMaxPerPass;
}
