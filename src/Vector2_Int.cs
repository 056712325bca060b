/// <summary>
/// An integer grid coordinate (the server map's block coordinates); compared by value, so it serves as a dictionary key.
/// </summary>
public struct Vector2_Int : System.IEquatable<Vector2_Int>
{
    public int x;
    public int y;

    public Vector2_Int(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// From a map coordinate held in a Vector2 (whole numbers, as WorldMapConfig.PosToCoordinate gives them).
    /// </summary>
    public Vector2_Int(UnityEngine.Vector2 v)
    {
        x = (int)v.x;
        y = (int)v.y;
    }

    public UnityEngine.Vector2 ToVector2()
    {
        return new UnityEngine.Vector2(x, y);
    }

    public static Vector2_Int operator +(Vector2_Int a, Vector2_Int b)
    {
        return new Vector2_Int(a.x + b.x, a.y + b.y);
    }

    public bool Equals(Vector2_Int other)
    {
        return x == other.x && y == other.y;
    }

    public override bool Equals(object obj)
    {
        return obj is Vector2_Int && Equals((Vector2_Int)obj);
    }

    public override int GetHashCode()
    {
        return x * 73856093 ^ y * 19349663;
    }

    public override string ToString()
    {
        return string.Format("({0}, {1})", x, y);
    }
}
