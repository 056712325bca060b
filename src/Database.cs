using System.Collections.Generic;

/// <summary>
/// The older entry database, entries kept by ID. The sound-cache flag is shared with the bundle
/// path.
/// </summary>
public class Database
{
    private static Database m_instance;

    private DatabaseTable m_entries = new DatabaseTable();

    public bool isSoundCached = false;

    public static Database Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Database();
            }
            return m_instance;
        }
    }

    public T[] GetEntries<T>() where T : DatabaseEntry
    {
        List<T> result = new List<T>();
        foreach (DatabaseEntry entry in m_entries.Values)
        {
            T t = entry as T;
            if (t != null)
            {
                result.Add(t);
            }
        }
        return result.ToArray();
    }
}
