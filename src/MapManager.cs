using System.Collections.Generic;

/// <summary>
/// The maps in play order and the one chosen.
/// </summary>
public class MapManager
{
    public static MapManager Instance;

    //编号，场景，击杀目标，奖励范围，爆头目标，时间目标（秒）
    public List<Map> mapList = new List<Map>
    {
        new Map(0, 0, 4, 200, 400, 1, 120),
        new Map(1, 1, 8, 400, 800, 2, 180),
        new Map(2, 0, 12, 600, 1200, 4, 240),
        new Map(3, 1, 16, 800, 1600, 6, 300),
    };
    public Map currentMap;

    public MapManager()
    {
        currentMap = mapList[0];
    }

    /// <summary>
    /// Moves to the next map when there is one and it is open.
    /// </summary>
    public bool NextMap()
    {
        int next = currentMap.Id + 1;
        if (next >= mapList.Count || mapList[next].Locked)
        {
            return false;
        }
        currentMap = mapList[next];
        return true;
    }
}
