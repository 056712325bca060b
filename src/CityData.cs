/*
 * Keeps one process-wide cache of CacheCity objects, indexed first by tileKey and then by pos.
 * SetBuildingData builds a CacheCity from a record string and stores it, replacing any entry in
 * the same slot. The GetCity overloads look an entry up and return null on a miss.
 */
using System.Collections.Generic;

public class CityData
{
    /// <summary>
    /// 缓存的城池信息
    /// </summary>
    private static CityData m_cityData;
    public static CityData Instance
    {
        get
        {
            // Init is called only here, so m_cacheCity is created on the first call to Instance;
            // the other members rely on that.
            if (m_cityData == null)
            {
                m_cityData = new CityData();
                m_cityData.Init();
            }
            return m_cityData;
        }

    }

    /// <summary>
    /// Outer key is tileKey and inner key is pos, so at most one CacheCity is held per tileKey/pos
    /// pair.
    /// </summary>
    Dictionary<int, Dictionary<int, CacheCity>> m_cacheCity;

    private void Init()
    {
        m_cacheCity = new Dictionary<int, Dictionary<int, CacheCity>>();
    }

    public CacheCity GetCity(int tileKey, int pos)
    {
        if (m_cacheCity.ContainsKey(tileKey)
            && m_cacheCity[tileKey].ContainsKey(pos))
        {
            return m_cacheCity[tileKey][pos];
        }
        return null;
    }
    public CacheCity GetCity(int tileKey, int pos, long playerID)
    {

        if (m_cacheCity.ContainsKey(tileKey)
            && m_cacheCity[tileKey].ContainsKey(pos)
            && m_cacheCity[tileKey][pos].playerID == playerID)
        {
            return m_cacheCity[tileKey][pos];
        }
        return null;
    }
    public CacheCity SetBuildingData(string args)
    {
        CacheCity cityData = CacheCity.CreateCacheCity(args, '\u0001', ECityDetailLevel.City);

        if (!m_cacheCity.ContainsKey(cityData.tileKey))
        {
            m_cacheCity.Add(cityData.tileKey, new Dictionary<int, CacheCity>());
        }

        // A later record for the same tileKey and pos overwrites the earlier one, and the new
        // object is returned in both cases.
        if (!m_cacheCity[cityData.tileKey].ContainsKey(cityData.pos))
        {
            m_cacheCity[cityData.tileKey].Add(cityData.pos, cityData);
        }
        else
        {
            m_cacheCity[cityData.tileKey][cityData.pos] = cityData;
        }
        return cityData;
    }

}
