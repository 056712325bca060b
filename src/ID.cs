/// <summary>
/// A database entry's identifier: a name compared by value, usable as a dictionary key.
/// </summary>
public sealed class ID
{
    private const string k_noID = "<NoID>";

    public static readonly ID NoID = new ID(k_noID);

    private readonly string m_name;

    private ID(string name)
    {
        m_name = name;
    }

    /// <summary>
    /// An empty name gives NoID.
    /// </summary>
    public static ID CreateID(string name)
    {
        if (string.IsNullOrEmpty(name) || name == k_noID)
        {
            return NoID;
        }
        return new ID(name);
    }

    public static bool IsNullOrNoID(ID id)
    {
        return id == null || id.Equals(NoID);
    }

    public override bool Equals(object obj)
    {
        ID other = obj as ID;
        return other != null && other.m_name == m_name;
    }

    public override int GetHashCode()
    {
        return m_name.GetHashCode();
    }

    public override string ToString()
    {
        return m_name;
    }
}
