/*
 * Both UpdatePoint overloads are empty, so updates leave empty city points unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointEmptyCity
{
				public static void UpdatePoint(Dictionary<string, object> info, GameObject obj)
				{
				}

				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
				}
}
