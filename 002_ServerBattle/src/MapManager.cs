using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;
using Util;

/// <summary>
/// The current zone: its table row, the walkable ground (the triangles of the map's mesh collider,
/// on the XZ plane) and the limit areas that stay closed until their monsters are killed.
/// LoadMap switches the scene to the zone; FrameWork_Zone builds the map once the scene begins.
/// </summary>
public class MapManager : Singleton<MapManager>
{
    /// <summary>
    /// An area of the map that cannot be entered while monsters named in DestMonsterInfo remain.
    /// </summary>
    public class LimitArea
    {
        public Vector3 Center;
        public float Radius;
        public Dictionary<string, int> DestMonsterInfo = new Dictionary<string, int>();
        public List<int> KilledInstances = new List<int>();

        public bool IsOpen
        {
            get
            {
                foreach (int count in DestMonsterInfo.Values)
                {
                    if (count > 0)
                        return false;
                }
                return true;
            }
        }
    }

    private const float PACK_TIP_INTERVAL = 30f;

    public int zoneID = 0;
    public string zoneName = string.Empty;
    public PVPType PVPType = PVPType.None;
    public Actor CurrentBoss = null;
    public bool clearPackTip = false;
    public List<LimitArea> LimitList = new List<LimitArea>();

    private Data m_zoneData = null;
    private GameObject m_mapObject = null;
    private MeshCollider m_zoneCollider = null;
    private MeshCollider m_meshCollider = null;
    private List<Vector3[]> m_triangles = new List<Vector3[]>();
    private List<List<int>> m_neighbours = new List<List<int>>();

    protected override void InitAwake()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Takes the zone's row and changes to its scene; the scene's begin builds the map.
    /// </summary>
    public void LoadMap(int id)
    {
        Data data = DataListManager.inst.GetData("Zone", id);
        if (data == null)
        {
            Debug.LogError("Zone " + id + " not found.");
            return;
        }

        zoneID = id;
        m_zoneData = data;
        zoneName = data.Name;
        PVPType = (PVPType)data.GetInt("PVPType");
        CurrentBoss = null;
        LoadLimitArea();

        Singleton<GameManager>.inst.ChangeScene(zoneName);
    }

    /// <summary>
    /// Places the zone prefab in the new scene; its mesh collider is the walkable ground.
    /// </summary>
    public void CreateMap()
    {
        m_mapObject = OBJ.CreateObject("Zone/" + zoneName);
        m_zoneCollider = m_mapObject != null ? m_mapObject.GetComponentInChildren<MeshCollider>() : null;
        m_meshCollider = m_zoneCollider;
    }

    public void DestroyMap()
    {
        if (m_mapObject != null)
            Destroy(m_mapObject);
        m_mapObject = null;
        m_zoneCollider = null;
        m_meshCollider = null;
        m_triangles.Clear();
        m_neighbours.Clear();
        CurrentBoss = null;
    }

    public bool IsTown()
    {
        return m_zoneData != null && m_zoneData.GetInt("IsTown") == 1;
    }

    public bool InPVPMap()
    {
        return PVPType != PVPType.None;
    }

    /// <summary>
    /// A special map (the hunter room, a result stage) lends its ground for a while.
    /// </summary>
    public void SetMeshCollider(MeshCollider collider)
    {
        m_meshCollider = collider;
        GetMeshTriangle(collider);
    }

    public void RecoverMeshCollider()
    {
        m_meshCollider = m_zoneCollider;
        GetMeshTriangle(m_zoneCollider);
    }

    /// <summary>
    /// Reads the walkable triangles of the collider (null: the ground in use) and which of them
    /// share an edge.
    /// </summary>
    public void GetMeshTriangle(MeshCollider collider)
    {
        if (collider == null)
            collider = m_meshCollider;

        m_triangles.Clear();
        m_neighbours.Clear();
        if (collider == null || collider.sharedMesh == null)
            return;

        Vector3[] vertices = collider.sharedMesh.vertices;
        int[] indices = collider.sharedMesh.triangles;
        Transform t = collider.transform;
        for (int i = 0; i + 2 < indices.Length; i += 3)
        {
            m_triangles.Add(new Vector3[]
            {
                t.TransformPoint(vertices[indices[i]]),
                t.TransformPoint(vertices[indices[i + 1]]),
                t.TransformPoint(vertices[indices[i + 2]])
            });
        }

        for (int i = 0; i < m_triangles.Count; ++i)
        {
            List<int> list = new List<int>();
            for (int j = 0; j < m_triangles.Count; ++j)
            {
                if (i != j && SharedVertexCount(m_triangles[i], m_triangles[j]) >= 2)
                    list.Add(j);
            }
            m_neighbours.Add(list);
        }
    }

    /// <summary>
    /// Without ground triangles the whole plane counts as walkable.
    /// </summary>
    public bool PointInTriangles(Vector3 point)
    {
        return m_triangles.Count == 0 || FindTriangle(point) >= 0;
    }

    public int FindTriangle(Vector3 point)
    {
        for (int i = 0; i < m_triangles.Count; ++i)
        {
            if (InTriangle(point, m_triangles[i]))
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The farthest walkable point on the way from from to to, or zero when not even the first
    /// step is walkable.
    /// </summary>
    public Vector3 GetDirection(Vector3 from, Vector3 to)
    {
        Vector3 delta = to - from;
        delta.y = 0f;
        float length = delta.magnitude;
        if (length <= 0f)
            return Vector3.zero;

        Vector3 result = Vector3.zero;
        const float step = 0.5f;
        for (float d = step; d <= length; d += step)
        {
            Vector3 point = from + delta * (d / length);
            if (!PointInTriangles(point))
                break;
            result = point;
        }
        return result;
    }

    /// <summary>
    /// A path that starts at from: straight when the way is walkable, otherwise through the
    /// centres of the triangles between the two ends.
    /// </summary>
    public Queue<Vec2> GetPath(Vec2 from, Vec2 to)
    {
        Queue<Vec2> path = new Queue<Vec2>();
        path.Enqueue(from);

        Vector3 start = new Vector3(from.x, 0f, from.y);
        Vector3 end = new Vector3(to.x, 0f, to.y);
        int startIndex = FindTriangle(start);
        int endIndex = FindTriangle(end);
        if (m_triangles.Count > 0 && startIndex >= 0 && endIndex >= 0 && !IsStraightWalkable(start, end))
        {
            foreach (int index in FindTrianglePath(startIndex, endIndex))
            {
                Vector3 c = Centre(m_triangles[index]);
                path.Enqueue(new Vec2(c.x, c.z));
            }
        }
        path.Enqueue(to);
        return path;
    }

    /// <summary>
    /// The height of the ground under the point, found by a ray down onto the ground collider.
    /// </summary>
    public Vector3 GetViewPosition(Vector3 position)
    {
        if (m_meshCollider != null)
        {
            RaycastHit hit;
            Ray ray = new Ray(new Vector3(position.x, position.y + 100f, position.z), Vector3.down);
            if (m_meshCollider.Raycast(ray, out hit, 1000f))
            {
                position.y = hit.point.y;
            }
        }
        return position;
    }

    /// <summary>
    /// Where a ray (a tap through the camera) meets the ground.
    /// </summary>
    public bool RaycastGround(Ray ray, out Vector3 point)
    {
        point = Vector3.zero;
        RaycastHit hit;
        if (m_meshCollider == null || !m_meshCollider.Raycast(ray, out hit, 1000f))
            return false;
        point = hit.point;
        return true;
    }

    public Vector3 GetRandomPosition(Vector3 center, float range)
    {
        for (int i = 0; i < 10; ++i)
        {
            Vector3 point = center + new Vector3(Random.Range(-range, range), 0f, Random.Range(-range, range));
            if (PointInTriangles(point))
                return GetViewPosition(point);
        }
        return center;
    }

    public bool IsInLimitArea(Vector3 point)
    {
        foreach (LimitArea area in LimitList)
        {
            Vector3 d = point - area.Center;
            d.y = 0f;
            if (!area.IsOpen && d.magnitude <= area.Radius)
                return true;
        }
        return false;
    }

    /// <summary>
    /// The full-pack tip is shown at most once in PACK_TIP_INTERVAL seconds.
    /// </summary>
    public void StartTipTimer()
    {
        StopCoroutine("DoTipTimer");
        StartCoroutine("DoTipTimer");
    }

    private IEnumerator DoTipTimer()
    {
        clearPackTip = true;
        yield return new WaitForSeconds(PACK_TIP_INTERVAL);
        clearPackTip = false;
    }

    /// <summary>
    /// Walks to an NPC of a map once the player is in the world. The NPC of another map is
    /// reached by the server's auto path, which leads through the maps in between.
    /// </summary>
    public IEnumerator StartMoveToTarget(int mapID, string npcName)
    {
        while (PLAYER.CurrentActor == null || PLAYER.MapTransforming)
        {
            yield return null;
        }

        NET.GAME_REQ.Request_AutoPathFinding(npcName, 1);
    }

    /// <summary>
    /// Rows of ZoneLimitArea for this zone: X, Z, Radius and Monsters as "name:count|name:count".
    /// </summary>
    private void LoadLimitArea()
    {
        LimitList.Clear();
        DataList list = DataListManager.inst.GetDataList("ZoneLimitArea");
        if (list == null)
            return;

        for (int i = 0; i < list.Count; ++i)
        {
            Data data = list.GetByIndex(i);
            if (data.GetInt("ZoneID") != zoneID)
                continue;

            LimitArea area = new LimitArea();
            area.Center = new Vector3(data.GetFloat("X"), 0f, data.GetFloat("Z"));
            area.Radius = data.GetFloat("Radius");
            foreach (string item in data.GetString("Monsters").Split('|'))
            {
                string[] pair = item.Split(':');
                int count;
                if (pair.Length == 2 && int.TryParse(pair[1], out count))
                    area.DestMonsterInfo[pair[0]] = count;
            }
            LimitList.Add(area);
        }
    }

    private bool IsStraightWalkable(Vector3 from, Vector3 to)
    {
        Vector3 delta = to - from;
        float length = delta.magnitude;
        for (float d = 0f; d < length; d += 0.5f)
        {
            if (!PointInTriangles(from + delta * (d / length)))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Breadth-first search over the triangles that share an edge; the start triangle is left
    /// out of the result.
    /// </summary>
    private List<int> FindTrianglePath(int start, int end)
    {
        Dictionary<int, int> previous = new Dictionary<int, int>();
        Queue<int> open = new Queue<int>();
        previous[start] = -1;
        open.Enqueue(start);
        while (open.Count > 0)
        {
            int current = open.Dequeue();
            if (current == end)
                break;
            foreach (int next in m_neighbours[current])
            {
                if (!previous.ContainsKey(next))
                {
                    previous[next] = current;
                    open.Enqueue(next);
                }
            }
        }

        List<int> result = new List<int>();
        if (!previous.ContainsKey(end))
            return result;
        for (int index = end; index != start; index = previous[index])
            result.Insert(0, index);
        return result;
    }

    private static Vector3 Centre(Vector3[] triangle)
    {
        return (triangle[0] + triangle[1] + triangle[2]) / 3f;
    }

    private static int SharedVertexCount(Vector3[] a, Vector3[] b)
    {
        int count = 0;
        foreach (Vector3 va in a)
        {
            foreach (Vector3 vb in b)
            {
                if ((va - vb).sqrMagnitude < 0.0001f)
                {
                    ++count;
                    break;
                }
            }
        }
        return count;
    }

    private static bool InTriangle(Vector3 p, Vector3[] t)
    {
        float d1 = Side(p, t[0], t[1]);
        float d2 = Side(p, t[1], t[2]);
        float d3 = Side(p, t[2], t[0]);
        bool hasNegative = d1 < 0f || d2 < 0f || d3 < 0f;
        bool hasPositive = d1 > 0f || d2 > 0f || d3 > 0f;
        return !(hasNegative && hasPositive);
    }

    private static float Side(Vector3 p, Vector3 a, Vector3 b)
    {
        return (p.x - b.x) * (a.z - b.z) - (a.x - b.x) * (p.z - b.z);
    }
}
