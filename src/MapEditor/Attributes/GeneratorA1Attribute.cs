using System;
using System.Collections.Generic;
using UnityEngine;

namespace MapEditor.Attributes
{
	public class GeneratorA1Attribute
	{		
		public GeneratorA1Attribute()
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
		
		const int k_startArg = 2;
		const int k_paramNum = 2;
		
		private static void OnGenerate(string attributeName, CSerialize csObj, TemplateData data)
		{
			IEnumerable<Vector2> poss = (IEnumerable<Vector2>)csObj.GetResult("GetWorldPos");
			string pack = (string)data.values[0];
			Dictionary<string, TemplateData> dic = TemplateManager.Instance.GetTemplate(pack);
			string type = TemplateManager.Instance.GetTemplateData(dic, TemplateKeyWord.k_prefab);
			TemplateData attri = dic[type];
			string[] nameList = PrefabManager.Instance.GetNameList((string)attri.debugValues[0]);
			
			float totalWeight = 0;
			int i;
			for (i = k_startArg; i < data.values.Length; i += k_paramNum)
			{
				float n = Mathf.Abs((float)data.values[i]);
				totalWeight += n;				
			}

			if (totalWeight == 0)
			{
				//数据有异
				return;
			}
			
			float[] rates = new float[(data.values.Length - k_startArg) / k_paramNum];
			for (i = 0; i < rates.Length; i++)
			{
				if (i == 0)
				{
					rates[i] += (Mathf.Abs((float)data.values[k_startArg + i * k_paramNum]) / totalWeight);
				}
				else
				{
					rates[i] += (Mathf.Abs((float)data.values[k_startArg + i * k_paramNum]) / totalWeight) + rates[i - 1];
				}
			}

			foreach (var pos in poss)
			{
				float sr = RandomManager.Instance.Range(0f, 1f);
				if (sr > (float)data.values[1])
				{
					//失败
				}
				else
				{
					//成功
					float r = RandomManager.Instance.Range(0f, 1f);					
					for (int k = 0; k < rates.Length; k++)
					{
						float min = 0;
						float max = rates[k];

						if (k > 0)
						{
							min = rates[k - 1];
						}

						if (r >= min && r <= max)
						{
							GameObject go = ObjectManager.Instance.CreateObjectFromTemplate(csObj.gameObject, pack, k);
							go.transform.position = new Vector3(pos.x, (float)data.values[k_startArg + k * k_paramNum + 1], pos.y);
							TemplateObject temp = go.GetComponent<TemplateObject>();
							temp.info.CheckSystemAttributes();
						}
					}
				}
			}
		}
	}
}
