/*
 * Groups tile positions under string names. CollisionDataSet.GetData finds a group or returns
 * null, and Contains scans that group's list linearly.
 */
using System;
using System.Collections.Generic;

public class CollisionData
{
    public List<int> tilePos = new List<int>();

    public bool Contains(int pos)
    {
        return tilePos.Contains(pos);
    }
}

public class CollisionDataSet
{
    public Dictionary<string, CollisionData> dataSet = new Dictionary<string, CollisionData>();

    public CollisionData GetData(string name)
    {
        CollisionData data;
        if (dataSet.TryGetValue(name, out data))
            return data;
        return null;
    }
}
