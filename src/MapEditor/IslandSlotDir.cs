namespace MapEditor
{
    /// <summary>
    /// The facing of an island slot (the city's port side), as the map data stores it. The map
    /// editor's MapEditorTypes.cs declares the same enum but stays out of the build with the rest of
    /// the editor; the runtime (GameUtils, LodCity) needs only this enum. Remove this file when
    /// MapEditorTypes.cs comes into the build.
    /// </summary>
    public enum IslandSlotDir
    {
        D90 = 0,
        D180 = 1,
        D270 = 2,
        D360 = 3,
    }
}
