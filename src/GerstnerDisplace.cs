/*
 * Adds nothing to Displace and switches the same displacement keywords.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof (WaterBase))]
public class GerstnerDisplace : Displace { }
