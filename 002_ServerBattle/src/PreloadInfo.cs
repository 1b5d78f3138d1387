/*
 * Plain data holders filled by the preload parser: a scene names its zone and base sets, and each
 * load list splits into direct loads and named spawn pools.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPoolInfo
{
    public List<SpawnInfo> Spawn = new List<SpawnInfo>();
}

/// <summary>
/// 一个加载列表的信息
/// </summary>
public class PreloadInfo
{
    /// <summary>
    /// 加载列表
    /// </summary>
    public List<ResInfo> Preload = new List<ResInfo>();
	/// <summary>
	/// 需要生成池的列表
	/// </summary>
	public Dictionary<string,SpawnPoolInfo> Pools = new Dictionary<string,SpawnPoolInfo>();
}

public class SceneInfo
{
	public string Base = string.Empty;
	public int ZoneID;
    public PreloadInfo Load = new PreloadInfo();
}
