using System;
using System.Collections.Generic;
using UnityEngine;

namespace MapEditor.Attributes
{
	public class GeneratorA2Attribute
	{
		private static string m_genTemplate = string.Empty;
		private static float m_scale;
		private static GameObject m_tempObj = null;
		private static string[] m_prefabNameList;
		private static int m_curDataIndex;

		public GeneratorA2Attribute()
		{
			
		}
		
		public static void OnManualChanged(CSerialize csObj, TemplateData d)
		{
		}

#if UNITY_EDITOR
        public static TemplateData OnCustomInspectorGUI(string attributeName, CSerialize csObj, TemplateData data)
		{
			return data;
		}
#endif
		
		private static void OnGenerate(string attributeName, CSerialize csObj, TemplateData data)
		{
			m_curDataIndex = 0;
			
			m_genTemplate = data.values[m_curDataIndex].ToString();
			m_curDataIndex++;
			m_scale = float.Parse(data.values[m_curDataIndex].ToString());
			m_curDataIndex++;
			float size = float.Parse(data.values[m_curDataIndex].ToString());		
			m_curDataIndex++;
			
			TileRect tr = (TileRect)csObj.GetResult("GetTileRect");
			Vector2 leftBottom = new Vector2(tr.x, tr.y);
			Vector2 leftTop = new Vector2(tr.x, tr.y + tr.h);
			Vector2 rightTop = new Vector2(tr.x + tr.w, tr.y + tr.h);
			Vector2 rightBottom = new Vector2(tr.x + tr.w, tr.y);

			Vector2 leftBottomW = TilePostion.TPostoWPos(leftBottom);
			Vector2 leftTopW = TilePostion.TPostoWPos(leftTop);
			Vector2 rightTopW = TilePostion.TPostoWPos(rightTop);
			Vector2 rightBottomW = TilePostion.TPostoWPos(rightBottom);
			if (null == m_tempObj)
			{
				m_tempObj = new GameObject();
				m_tempObj.transform.parent = csObj.gameObject.transform;
			}

			Dictionary<string, TemplateData> pack = TemplateManager.Instance.GetTemplate(m_genTemplate);
			if (pack == null)
			{
				return;
			}
			string type = TemplateManager.Instance.GetTemplateData(pack, TemplateKeyWord.k_prefab);
			if (type == null)
			{
				return;
			}
			TemplateData attri = pack[type];
			m_prefabNameList = PrefabManager.Instance.GetNameList(attri.debugValues[0].ToString());
			
			float s = size * m_scale;
			for (float x = rightTopW.x; x < leftBottomW.x; x += s)
			{
				for (float y = rightBottomW.y; y < leftTopW.y; y += s)
				{
					Vector2 curV2 = new Vector2(x, y);
					Vector2 tv = TilePostion.WPostoTPos(curV2);
					if (tr.x <= tv.x && tv.x <= tr.x + tr.w &&
					    tr.y <= tv.y && tv.y <= tr.y + tr.h)
					{
						GenerateSingle(new Vector3(x, 0, y), csObj, data);
					}
				}
			}

			if (null != m_tempObj)
			{
				ObjectManager.Instance.DestroyImmediate(m_tempObj);
			}
		}

		private static void GenerateSingle(Vector3 offset, CSerialize csObj, TemplateData data)
		{
			m_tempObj.transform.position = offset;
			float height = float.Parse(data.values[m_curDataIndex].ToString());
			int num = int.Parse(data.values[m_curDataIndex + 1].ToString());
			List<GameObject> cObjList = new List<GameObject>();
			for (int i = 0; i < num; i++)
			{
				float offsetX = float.Parse(data.values[m_curDataIndex + 2 + 3 * i].ToString());
				float offsetZ = float.Parse(data.values[m_curDataIndex + 3 + 3 * i].ToString());
				float scale = float.Parse(data.values[m_curDataIndex + 4 + 3 * i].ToString());
				
				Vector3 tempV3 = new Vector3(offsetX, 0, offsetZ);
				float angle = UnityEngine.Random.Range(0, 4) * 90;
				GameObject go = ObjectManager.Instance.CreateObjectFromTemplate(csObj.gameObject, m_genTemplate, UnityEngine.Random.Range(0, m_prefabNameList.Length));
				go.transform.position = tempV3 * 4 * m_scale + offset;
				go.transform.localScale = new Vector3(scale * m_scale, scale * m_scale, scale * m_scale);
				go.transform.Rotate(new Vector3(0, angle, 0));
				go.transform.parent = m_tempObj.transform;
				cObjList.Add(go);
			}
			float angle1 = UnityEngine.Random.Range(0, 4) * 90;
			m_tempObj.transform.RotateAround(m_tempObj.transform.position, Vector3.up, angle1);
			m_tempObj.transform.Translate(new Vector3(0, height, 0));
			foreach (GameObject go in cObjList)
			{
				go.transform.parent = csObj.gameObject.transform;
				TemplateObject temp = go.GetComponent<TemplateObject>();
				temp.info.CheckSystemAttributes();
			}
			
			m_tempObj.transform.RotateAround(m_tempObj.transform.position, Vector3.up, -angle1);
		}
	}
}
