/*
 * Declares three option enums: a tone mode, a Simple or Advanced depth, and a map-texture or
 * manual mode.
 */
using UnityEngine;

public enum eLumDirMode { Brightness, MiddleTone, ShadowTone }

public enum ColorCorrectionPSlikeDepth { Simple, Advanced }
public enum ColorCorrectionPSlikeMode { UseMapTexture, ManuallyTweak }
