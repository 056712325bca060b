/*
 * Enumerates camera types, with tCameraCutScene fixed at zero and each later member numbered
 * upward from it.
 */
using UnityEngine;

public enum tCameraType
{
    tCameraCutScene = 0,
    tCameraFree,
    tCameraBrower,
    tCameraFollow,
}
