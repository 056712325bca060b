using UnityEngine;

/// <summary>
/// The area layout of one server-map block style (the "ServerMapData1..3" assets of the WorldMapUI bundle).
/// </summary>
public class ServerMapData : ScriptableObject
{
    public SMArea[] areas;
}
