/*
 * Collects static editor helpers that other map-editor code calls directly. Logging goes through
 * UnityEngine.Debug, and Log, LogError and the Assert variants are compiled only when their
 * symbols are defined. The geometry helpers build flat arrays of line-segment endpoints on the x/z
 * plane, two entries per segment, and GizmosDrawLines then draws them pair by pair inside a gizmo
 * callback. A shared GetGrid builds both the axis-aligned and the 45-degree grids and rectangles,
 * and GetGridMesh builds matching meshes. The remaining helpers unpack colours, join paths, repeat
 * strings, form buff ids and run outside tools.
 */
namespace MapEditor
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using UnityEngine;
	
	
	public class MapUtils 
	{
		private static GameObject ContainerExportLayer;
		
		public MapUtils()
		{
		}
		
		public static void LogInfo(object o)
		{
			UnityEngine.Debug.Log("<color=green>Info :</color> " + o);
		}
		
		/// <summary>
		/// Calls to this method, argument evaluation included, are dropped at compile time unless
		/// MAPEDITOR_DEBUG_LOG is defined where the call is compiled.
		/// </summary>
		[Conditional("MAPEDITOR_DEBUG_LOG")]
		public static void Log(object o)
		{
			UnityEngine.Debug.Log(o);
		}
		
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
		/// Folds Path.Combine over the parts, so pathJoin("a", "b", "c") gives a/b/c with the
		/// platform separator; a rooted later part replaces everything before it, and an empty args
		/// array throws on args[0].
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
		
		/// <summary>
		/// Runs only when MAPEDITOR_DEBUG_ERROR is defined, and the LogError it calls has the same
		/// condition; every element of arr must be non-null, since ToString is called on each.
		/// </summary>
		[Conditional("MAPEDITOR_DEBUG_ERROR")]
		public static void Assert(bool b, params object[] arr)
		{
			if (!b)
			{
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
		/// Samples the angle from 0 in 0.1 radian steps below 2π, which gives 63 points at world
		/// height 0, with y mapped to world z. Each new point adds a segment from the previous one,
		/// and the closing segment adds one more, so there are 63 segments and 126 entries.
		/// </summary>
		public static UnityEngine.Vector3[] GetGizmosCircle(float x, float y, float r)
		{
			List<UnityEngine.Vector3> lines = new List<UnityEngine.Vector3>();
			UnityEngine.Vector3 last = UnityEngine.Vector3.zero;
			UnityEngine.Vector3 firstV = UnityEngine.Vector3.zero;
			for (float a = 0f; a < UnityEngine.Mathf.PI * 2f; a += 0.1f)
			{
				float x2 = x + r * UnityEngine.Mathf.Cos(a);
				float y2 = y + r * UnityEngine.Mathf.Sin(a);
				UnityEngine.Vector3 current = new UnityEngine.Vector3(x2, 0f, y2);
				// a starts at exactly 0 and only grows, so this branch runs just for the first
				// sample, which has no earlier point to join.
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
			for (float a = 0f; a < UnityEngine.Mathf.PI * 2f; a += 0.1f)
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
			UnityEngine.Vector3[] lines = new UnityEngine.Vector3[4 * 2];
			return lines;
		}
		
		/// <summary>
		/// Copies in the dictionary's own enumeration order; the keys or values must be strings, or
		/// the copy into a string array throws.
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
		/// Unpacks an ARGB int with alpha in the top byte: 0x80FF0000 gives a=128, r=255, g=0, b=0.
		/// The alpha mask does not fit in an int, so it is a long; a negative c widens with its
		/// sign, and the mask keeps only the top byte.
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
		
		/// <summary>
		/// Relies on the implicit Color32 to Color conversion, which divides each channel by 255,
		/// so 128 becomes about 0.502.
		/// </summary>
		public static UnityEngine.Color GetColor(int c)
		{
			return MapUtils.GetColor32(c);
		}
		
		public static void GizmosDrawLines(UnityEngine.Vector3[] lines)
		{
			// Draws lines[0] to lines[1], lines[2] to lines[3] and so on, so the array must have
			// an even length; Gizmos drawing works only inside OnDrawGizmos or
			// OnDrawGizmosSelected.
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
		
		/// <summary>
		/// Appends s count times: ("ab", 3) gives "ababab", and a count of 0 or less appends
		/// nothing.
		/// </summary>
		public static string RepeatString(string s, int count)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < count; i++)
			{
				sb.Append(s);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Tower templates are named "Tower", "TowerT", ...
		/// </summary>
		public static bool IsTower(string templateName)
		{
			return templateName != null && templateName.StartsWith("Tower");
		}

		/// <summary>
		/// The buff table's id of a buff at a level: the buff id followed by a two-digit level.
		/// </summary>
		public static int GetBuffID(int buffID, int buffLv)
		{
			// GetBuffID(12, 3) gives 1203. Levels must stay within 0 to 99 for ids to stay
			// distinct, since GetBuffID(12, 100) equals GetBuffID(13, 0).
			return buffID * 100 + buffLv;
		}

		[Conditional("MAPEDITOR_DEBUG_ERROR")]
		public static void AssertToPoint(bool b, Vector2 pos, params object[] arr)
		{
			if (!b)
			{
				string[] value = System.Array.ConvertAll<object, string>(arr, delegate(object o)
    {
        return o.ToString();
    });
				MapUtils.LogError("Asset failed at " + pos + ": " + string.Join(" ", value));
			}
		}

		/// <summary>
		/// Runs an outside tool and waits for it; a tool that cannot be started is reported, and
		/// the caller goes on.
		/// </summary>
		public static void RunCmd(string cmd, string args)
		{
			ProcessStartInfo info = new ProcessStartInfo(cmd, args);
			// With shell execution off, cmd is started as an executable rather than through the
			// system shell, and only a Win32Exception from starting it is caught; WaitForExit
			// blocks the calling thread, the editor included, until the tool exits.
			info.UseShellExecute = false;
			try
			{
				using (Process p = Process.Start(info))
				{
					p.WaitForExit();
				}
			}
			catch (System.ComponentModel.Win32Exception e)
			{
				UnityEngine.Debug.LogError("RunCmd " + cmd + ": " + e.Message);
			}
		}

		public static void GizmosDrawSecPointLines(List<Vector3> points)
		{
			// Joins consecutive points into an open polyline: n points make n - 1 segments, and
			// fewer than two points draw nothing.
			for (int i = 0; i + 1 < points.Count; i++)
			{
				Gizmos.DrawLine(points[i], points[i + 1]);
			}
		}

		// The 45-degree grid's axes on the x/z plane, as TilePostion places tiles.
		private static readonly Vector3 k_axis45U = new Vector3(-0.70710678f, 0f, -0.70710678f);
		/// <summary>
		/// Both axes have length 1, since 0.7071² twice is 1, and they are at right angles, since
		/// their dot product is 0.5 - 0.5 = 0, so cell sizes keep their length after the turn.
		/// </summary>
		private static readonly Vector3 k_axis45V = new Vector3(-0.70710678f, 0f, 0.70710678f);

		/// <summary>
		/// Line pairs of a grid of nw x nh cells of tw x th, from (x, y) along the axes u and v.
		/// </summary>
		private static Vector3[] GetGrid(float x, float y, int nw, int nh, float tw, float th, Vector3 u, Vector3 v)
		{
			// Lays nw + 1 lines along v and nh + 1 lines along u from origin o; for nw = 2 and nh
			// = 1 that is 5 segments, or 10 entries, in the layout GizmosDrawLines expects.
			Vector3 o = new Vector3(x, 0f, y);
			List<Vector3> lines = new List<Vector3>();
			for (int i = 0; i <= nw; i++)
			{
				lines.Add(o + u * (i * tw));
				lines.Add(o + u * (i * tw) + v * (nh * th));
			}
			for (int j = 0; j <= nh; j++)
			{
				lines.Add(o + v * (j * th));
				lines.Add(o + v * (j * th) + u * (nw * tw));
			}
			return lines.ToArray();
		}

		public static Vector3[] GetGizmosGrid(float x, float y, int nw, int nh, float tw, float th)
		{
			return GetGrid(x, y, nw, nh, tw, th, Vector3.right, Vector3.forward);
		}

		public static Vector3[] GetGizmosGrid45(float x, float y, int nw, int nh, float tw, float th)
		{
			return GetGrid(x, y, nw, nh, tw, th, k_axis45U, k_axis45V);
		}

		public static Vector3[] GetGizmosRect(float x, float z, float w, float h)
		{
			return GetGrid(x, z, 1, 1, w, h, Vector3.right, Vector3.forward);
		}

		public static Vector3[] GetGizmosRect45(float x, float z, float w, float h)
		{
			return GetGrid(x, z, 1, 1, w, h, k_axis45U, k_axis45V);
		}

		/// <summary>
		/// The centres of the tw x th tiles that fill the 45-degree rectangle from (x, y).
		/// </summary>
		public static Vector2[] GetTilesInRect45(float x, float y, float w, float h, float tw, float th)
		{
			List<Vector2> tiles = new List<Vector2>();
			// Counts are truncated, so only whole tiles fit: w = 2.5 with tw = 1 gives two
			// columns. Each centre sits half a tile in from its cell's corner along both axes and
			// is returned as (x, z).
			for (int i = 0; i < (int)(w / tw); i++)
			{
				for (int j = 0; j < (int)(h / th); j++)
				{
					Vector3 c = new Vector3(x, 0f, y) + k_axis45U * ((i + 0.5f) * tw) + k_axis45V * ((j + 0.5f) * th);
					tiles.Add(new Vector2(c.x, c.z));
				}
			}
			return tiles.ToArray();
		}

		private static Mesh GetGridMesh(int row, int col, float w, float h, Vector3 u, Vector3 v)
		{
			// Vertex (r, c) sits at index r * (col + 1) + c, and uv spreads 0 to 1 across the
			// grid, so row and col of 0 divide by zero.
			Vector3[] vertices = new Vector3[(row + 1) * (col + 1)];
			Vector2[] uv = new Vector2[vertices.Length];
			for (int r = 0; r <= row; r++)
			{
				for (int c = 0; c <= col; c++)
				{
					vertices[r * (col + 1) + c] = u * (c * w) + v * (r * h);
					uv[r * (col + 1) + c] = new Vector2((float)c / col, (float)r / row);
				}
			}
			int[] triangles = new int[row * col * 6];
			int t = 0;
			for (int r = 0; r < row; r++)
			{
				for (int c = 0; c < col; c++)
				{
					// Each cell is two triangles over its corners i0 and i0 + 1 and the pair above
					// them, i1 and i1 + 1; for a 1 x 1 grid the indices are 0, 2, 1 and 1, 2, 3.
					int i0 = r * (col + 1) + c;
					int i1 = i0 + col + 1;
					triangles[t++] = i0;
					triangles[t++] = i1;
					triangles[t++] = i0 + 1;
					triangles[t++] = i0 + 1;
					triangles[t++] = i1;
					triangles[t++] = i1 + 1;
				}
			}
			Mesh mesh = new Mesh();
			mesh.vertices = vertices;
			mesh.uv = uv;
			mesh.triangles = triangles;
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
			return mesh;
		}

		public static Mesh getRectMesh(int row, int col, float w, float h)
		{
			// With u = +x and v = +z the triangles wind clockwise seen from above, so
			// RecalculateNormals points them up along +y.
			return GetGridMesh(row, col, w, h, Vector3.right, Vector3.forward);
		}

		public static Mesh getRect45Mesh(int row, int col, float w, float h)
		{
			return GetGridMesh(row, col, w, h, k_axis45U, k_axis45V);
		}

		/// <summary>
		/// A flat disc of radius r on the x/z plane, a fan of n triangles around the centre.
		/// </summary>
		public static Mesh getCircleMesh(float r, int n)
		{
			Vector3[] vertices = new Vector3[n + 1];
			int[] triangles = new int[n * 3];
			for (int i = 0; i < n; i++)
			{
				float a = 2f * Mathf.PI * i / n;
				vertices[i + 1] = new Vector3(r * Mathf.Cos(a), 0f, r * Mathf.Sin(a));
				triangles[i * 3] = 0;
				// (i + 1) % n + 1 wraps the last triangle back to the first rim vertex, and
				// vertices[0] stays at its default zero as the centre; for n = 4 the triangles are
				// (0,2,1), (0,3,2), (0,4,3) and (0,1,4). No uv is set.
				triangles[i * 3 + 1] = (i + 1) % n + 1;
				triangles[i * 3 + 2] = i + 1;
			}
			Mesh mesh = new Mesh();
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
			return mesh;
		}

		public static string GetMapTypeName()
		{
			return string.Empty;
		}
    }
}
