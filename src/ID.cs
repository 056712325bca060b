using System;

/// <summary>
/// Names a database entry. Two IDs with the same name are equal, so an ID works as a dictionary
/// key (DatabaseTable). An empty or null name gives NoID.
/// </summary>
public sealed class ID : IEquatable<ID>
{
    public static readonly ID NoID = new ID("NoID");

    private readonly string m_name;

    private ID(string name)
    {
        m_name = name;
    }

    public static ID CreateID(string name)
    {
        if (string.IsNullOrEmpty(name) || name == NoID.m_name)
        {
            return NoID;
        }
        return new ID(name);
    }

    public static bool IsNullOrNoID(ID id)
    {
        return ReferenceEquals(id, null) || id.Equals(NoID);
    }

    public bool Equals(ID other)
    {
        return !ReferenceEquals(other, null) && string.Equals(m_name, other.m_name, StringComparison.Ordinal);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ID);
    }

    public override int GetHashCode()
    {
        return StringComparer.Ordinal.GetHashCode(m_name);
    }

    public override string ToString()
    {
        return m_name;
    }
}
