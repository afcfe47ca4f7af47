/*
 * Holds two maps, the second locked with price 500, and the constructor makes the first one
 * current.
 */
using System.Collections.Generic;

public class MapManager
{
    public static MapManager Instance = new MapManager();

    public List<Map> mapList = new List<Map>
    {
        new Map { Id = 1 },
        new Map { Id = 2, Price = 500, Locked = true }
    };

    public Map currentMap;

    public MapManager()
    {
        currentMap = mapList[0];
    }
}
