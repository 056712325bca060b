/*
 * Declares LOD levels and the Normal, Reflection or Refraction state in which objects are drawn.
 */
using UnityEngine;

public enum LodLevel
{
    /// <summary>
    /// LodAuto is set to zero, so it is also the default of any unassigned LodLevel.
    /// </summary>
    LodAuto = 0,

    LodLowest,
    LodHightest
}

public enum LodState
{
    Normal,
    Reflection,
    Refraction
}
