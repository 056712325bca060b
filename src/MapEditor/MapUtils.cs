namespace MapEditor
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using UnityEngine;
	
	
	/// <summary>
	/// Static helpers for the map editor: logging, path joining, gizmo line lists and packed-colour
	/// conversion.
	/// </summary>
	public class MapUtils 
	{
		private static GameObject ContainerExportLayer;
		
		public MapUtils()
		{
		}
		
		/// <summary>
		/// Not marked Conditional, so it logs in every build, unlike Log and LogError.
		/// </summary>
		public static void LogInfo(object o)
		{
			UnityEngine.Debug.Log("<color=green>Info :</color> " + o);
		}
		
		/// <summary>
		/// Calls to this method, and the evaluation of their arguments, are dropped unless the
		/// caller's build defines MAPEDITOR_DEBUG_LOG.
		/// </summary>
		[Conditional("MAPEDITOR_DEBUG_LOG")]
		public static void Log(object o)
		{
			UnityEngine.Debug.Log(o);
		}
		
		/// <summary>
		/// Kept only when MAPEDITOR_DEBUG_ERROR is defined; the Assert overloads below depend on
		/// the same symbol.
		/// </summary>
		[Conditional("MAPEDITOR_DEBUG_ERROR")]
		public static void LogError(object o)
		{
			UnityEngine.Debug.LogError(o);
		}
		
		[Conditional("MAPEDITOR_DEBUG_ERROR")]
		public static void LogError(object o, UnityEngine.Object obj)
		{
			UnityEngine.Debug.LogError(o, obj);
		}
		
		/// <summary>
		/// Needs at least one argument, or args[0] throws. Path.Combine restarts from any rooted
		/// segment, so ("a", "/b") gives "/b".
		/// </summary>
		public static string pathJoin(params string[] args)
		{
			string result = args[0];
			for (int i = 1; i < args.Length; i++)
			{
				result = System.IO.Path.Combine(result, args[i]);
			}
			return result;
		}
		
		[Conditional("MAPEDITOR_DEBUG_ERROR")]
		public static void Assert(bool b, params object[] arr)
		{
			if (!b)
			{
				// Each argument is turned into text with ToString, so a null element throws here.
				string[] value = System.Array.ConvertAll<object, string>(arr, delegate(object o)
    {
        return o.ToString();
    });
				MapUtils.LogError("Asset failed: " + string.Join(" ", value));
			}
		}
		
		[Conditional("MAPEDITOR_DEBUG_ERROR")]
		public static void Assert(bool b, UnityEngine.Object obj, params object[] arr)
		{
			if (!b)
			{
				string[] value = System.Array.ConvertAll<object, string>(arr, delegate(object o)
    {
        return o.ToString();
    });
				MapUtils.LogError("Asset failed: " + string.Join(" ", value), obj);
			}
		}
		
		/// <summary>
		/// A point marker (IslandDefaultType's march points): a circle of radius 0.5, the size
		/// TowerMarker draws its points with.
		/// </summary>
		public static UnityEngine.Vector3[] GetGizmosCircle(float x, float y)
		{
			return GetGizmosCircle(x, y, 0.5f);
		}
		
		/// <summary>
		/// Returns pairs of segment endpoints for GizmosDrawLines. The circle lies flat at height
		/// 0, and the y argument becomes world Z. Stepping 0.1 rad up to 2π gives about 63 points.
		/// A final pair then joins the first point to the last one.
		/// </summary>
		public static UnityEngine.Vector3[] GetGizmosCircle(float x, float y, float r)
		{
			List<UnityEngine.Vector3> lines = new List<UnityEngine.Vector3>();
			UnityEngine.Vector3 last = UnityEngine.Vector3.zero;
			UnityEngine.Vector3 firstV = UnityEngine.Vector3.zero;
			for (float a = 0f; a < 3.14159274f * 2f; a += 0.1f)
			{
				float x2 = x + r * UnityEngine.Mathf.Cos(a);
				float y2 = y + r * UnityEngine.Mathf.Sin(a);
				UnityEngine.Vector3 current = new UnityEngine.Vector3(x2, 0f, y2);
				// Only the first pass has a exactly 0, because a starts at 0 and only grows.
				if (a == 0f)
				{
					firstV = current;
				}
				else
				{
					lines.Add(last);
					lines.Add(current);
				}
				last = current;
			}
			lines.Add(firstV);
			lines.Add(last);
			return lines.ToArray();
		}
		
		public static UnityEngine.Vector3[] GetGizmosCircle(float x, float y, float h, float r)
		{
			List<UnityEngine.Vector3> lines = new List<UnityEngine.Vector3>();
			UnityEngine.Vector3 last = UnityEngine.Vector3.zero;
			UnityEngine.Vector3 firstV = UnityEngine.Vector3.zero;
			for (float a = 0f; a < 3.14159274f * 2f; a += 0.1f)
			{
				float x2 = x + r * UnityEngine.Mathf.Cos(a);
				float y2 = y + r * UnityEngine.Mathf.Sin(a);
				UnityEngine.Vector3 current = new UnityEngine.Vector3(x2, h, y2);
				if (a == 0f)
				{
					firstV = current;
				}
				else
				{
					lines.Add(last);
					lines.Add(current);
				}
				last = current;
			}
			lines.Add(firstV);
			lines.Add(last);
			return lines.ToArray();
		}
		
		public static UnityEngine.Vector3[] GetGizmosTileRect45(float tileX, float tileY, float tileW, float tileH)
		{
			// Four segments times two endpoints, matching the pair stride of GizmosDrawLines.
			UnityEngine.Vector3[] lines = new UnityEngine.Vector3[4 * 2];
			return lines;
		}
		
		/// <summary>
		/// Keys or values must be strings, or CopyTo into string[] fails. The order follows the
		/// dictionary's enumeration. An empty dictionary gives an empty array.
		/// </summary>
		public static string[] GetDictionary2Options(IDictionary idi, bool isKey)
		{
			string[] result = new string[idi.Count];
			if (isKey)
			{
				idi.Keys.CopyTo(result, 0);
			}
			else
			{
				idi.Values.CopyTo(result, 0);
			}
			return result;
		}
		
		public static void GenMenuOptions(bool isClear, CSerialize csObj, string templateName, ref Dictionary<string, string[]> allListOptions, ref Dictionary<string, object[]> allParam, ref Dictionary<string, int[]> allListOptionsKeys)
		{
		}
		
		public static void OnInspectorGUITemplateSelect(ref CSerialize csObj, ref int templateIndex, ref string templateName, ref Dictionary<string, object[]> allParam, Dictionary<string, string[]> allListOptions, Dictionary<string, int[]> allListOptionsKeys)
		{
		}
		
		public static void OnInspectorGUIAttribute(ref CSerialize csObj, ref string templateName, ref Dictionary<string, object[]> allParam, Dictionary<string, string[]> allListOptions, Dictionary<string, int[]> allListOptionsKeys)
		{
		}
		
		public static void OnSceneGUIAttribute(ref CSerialize csObj, ref string templateName, ref Dictionary<string, object[]> allParam, Dictionary<string, string[]> allListOptions, Dictionary<string, int[]> allListOptionsKeys)
		{
		}
		
		public static void OnInspectorGUIHelpBox(TemplateData data)
		{
		}
		
		/// <summary>
		/// Unpacks 0xAARRGGBB. For example, 0x80FF0000 gives a=128, r=255, g=0, b=0. The long mask
		/// keeps a negative int's top byte within 0–255.
		/// </summary>
		public static UnityEngine.Color32 GetColor32(int c)
		{
			return new UnityEngine.Color32
			{
				a = (byte)((c & 4278190080L) >> 24),
				r = (byte)((c & 16711680) >> 16),
				g = (byte)((c & 65280) >> 8),
				b = (byte)(c & 255)
			};
		}
		
		public static UnityEngine.Color GetColor(int c)
		{
			// The implicit Color32-to-Color conversion divides each channel by 255.
			UnityEngine.Color32 c2 = MapUtils.GetColor32(c);
			return c2;
		}
		
		/// <summary>
		/// Expects an even length, since the last index is i + 1. Gizmos only draw when this is
		/// called from a gizmo callback.
		/// </summary>
		public static void GizmosDrawLines(UnityEngine.Vector3[] lines)
		{
			for (int i = 0; i < lines.Length; i += 2)
			{
				UnityEngine.Gizmos.DrawLine(lines[i], lines[i + 1]);
			}
		}
		
		public static void FoucsOnCSerializeObj()
		{
		}
		
		private static void FoucsOnCSerializeObj(UnityEngine.Transform t)
		{
		}
		
		public static void FoucsOnContainerExport()
		{
		}
		
		public static string GetMapTypeName()
		{
			return string.Empty;
		}
    }
}
