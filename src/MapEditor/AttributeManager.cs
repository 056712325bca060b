/*
 * Maps attribute names to handler methods found by reflection and dispatches editor events to
 * them. On first use of Instance, Init scans the executing assembly for classes in
 * MapEditor.Attributes whose names end in "Attribute". It turns any of five known methods on each
 * class into typed delegates and files each one in its own table, keyed by the class name without
 * "Attribute". The Call methods look a handler up by that name, run it, and report whether one was
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Serialization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace MapEditor
{
	public class AttributeManager
	{		
		private Dictionary<string, OnManualChangedDelegate> OnManualChangedMethods;
		private Dictionary<string, OnSystemChangedDelegate> OnSystemChangedMethods;
		private Dictionary<string, OnCustomInspectorGUIDelegate> OnCustomInspectorGUIMethods;
		private Dictionary<string, OnDrawGizmosDelegate> OnDrawGizmosMethods;
		private Dictionary<string, OnDrawGizmosSelectedDelegate> OnDrawGizmosSelectedMethods;

		/// <summary>
		/// Created lazily on first access, and Init runs here, so the tables exist before any Call
		/// method is reached through Instance.
		/// </summary>
		private static AttributeManager m_intance = null;
		public static AttributeManager Instance
		{
			get
			{
				if (m_intance == null)
				{
					m_intance = new AttributeManager();
					m_intance.Init();
				}
				return m_intance;
			}
		}

		/// <summary>
		/// The tables stay null here, so an instance built directly needs Init() before any Call
		/// method.
		/// </summary>
		public AttributeManager()
		{
		}

		public void Init()
		{
			OnManualChangedMethods = new Dictionary<string, OnManualChangedDelegate>();
			OnSystemChangedMethods = new Dictionary<string, OnSystemChangedDelegate>();
			OnCustomInspectorGUIMethods = new Dictionary<string, OnCustomInspectorGUIDelegate>();
			OnDrawGizmosMethods = new Dictionary<string, OnDrawGizmosDelegate>();
			OnDrawGizmosSelectedMethods = new Dictionary<string, OnDrawGizmosSelectedDelegate>();

			string nameSpace = "MapEditor.Attributes";
			// Matching classes only need the namespace and name suffix; no base type or interface
			// is required.
			List<Type> classes = Assembly.GetExecutingAssembly().GetTypes().Where(t => t.IsClass && t.Namespace == nameSpace && t.Name.EndsWith("Attribute")).ToList();
			foreach (var clz in classes)
			{
				string attriName = clz.Name;
				// Replace removes every occurrence of "Attribute", so AnnulusTileRect45Attribute
				// registers as AnnulusTileRect45, the key callers later pass as attriDefName.
				Regex reg	 = new Regex(@"Attribute");
				attriName = reg.Replace(attriName, string.Empty);
				
				// A missing method gives null and leaves that event unregistered. In the attribute
				// classes, OnCustomInspectorGUI and the gizmo methods exist only when UNITY_EDITOR
				// is defined, so they register only in editor builds.
				MethodInfo m1 = clz.GetMethod("OnManualChanged");
				MethodInfo m2 = clz.GetMethod("OnSystemChanged");
				MethodInfo m3 = clz.GetMethod("OnCustomInspectorGUI");
				MethodInfo m4 = clz.GetMethod("OnDrawGizmos");
				MethodInfo m5 = clz.GetMethod("OnDrawGizmosSelected");

				// CreateDelegate throws if a found method's signature does not match the delegate
				// type.
				Init(attriName,
					m1 == null ? null : (OnManualChangedDelegate)Delegate.CreateDelegate(typeof(OnManualChangedDelegate), m1),
					m2 == null ? null : (OnSystemChangedDelegate)Delegate.CreateDelegate(typeof(OnSystemChangedDelegate), m2),
					m3 == null ? null : (OnCustomInspectorGUIDelegate)Delegate.CreateDelegate(typeof(OnCustomInspectorGUIDelegate), m3),
					m4 == null ? null : (OnDrawGizmosDelegate)Delegate.CreateDelegate(typeof(OnDrawGizmosDelegate), m4),
					m5 == null ? null : (OnDrawGizmosSelectedDelegate)Delegate.CreateDelegate(typeof(OnDrawGizmosSelectedDelegate), m5)
				);
			}
		}

		/// <summary>
		/// Null delegates are skipped so an absent method leaves no entry; registering a name again
		/// overwrites its earlier handler.
		/// </summary>
		public void Init(string attriName, OnManualChangedDelegate method1, OnSystemChangedDelegate method2, OnCustomInspectorGUIDelegate method3, OnDrawGizmosDelegate method4, OnDrawGizmosSelectedDelegate method5)
		{
			if (method1 != null)
			OnManualChangedMethods[attriName] = method1;
			if (method2 != null)
			OnSystemChangedMethods[attriName] = method2;
			if (method3 != null)
			OnCustomInspectorGUIMethods[attriName] = method3;
			if (method4 != null)
			OnDrawGizmosMethods[attriName] = method4;
			if (method5 != null)
			OnDrawGizmosSelectedMethods[attriName] = method5;
		}
  
		/// <summary>
		/// False means no handler ran for this name.
		/// </summary>
		public bool CallOnManualChanged(string attriDefName, CSerialize csObj, TemplateData data)
		{
			if (OnManualChangedMethods.ContainsKey(attriDefName))
			{			
				OnManualChangedMethods[attriDefName](csObj, data);
				return true;
			}
			return false;
		}

		public bool CallOnSystemChanged(string attriDefName, CSerialize csObj, TemplateData data)
		{
			if (OnSystemChangedMethods.ContainsKey(attriDefName))
			{
				OnSystemChangedMethods[attriDefName](csObj, data);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The handler returns possibly replaced data, which is written back through ref; with no
		/// handler the caller's data is left as it was.
		/// </summary>
		public bool CallOnCustomInspectorGUI(string attriDefName, string attriName, CSerialize csObj, ref TemplateData data)
		{
			if (OnCustomInspectorGUIMethods.ContainsKey(attriDefName))
			{
				data = OnCustomInspectorGUIMethods[attriDefName](attriName, csObj, data);
				return true;
			}
			return false;
		}

		public bool CallOnDrawGizmos(string attriDefName, CSerialize csObj, TemplateData data)
		{
			// Returning early avoids ContainsKey, which throws on a null key.
			if (attriDefName == null)
			return false;
			if (OnDrawGizmosMethods.ContainsKey(attriDefName))
			{
				OnDrawGizmosMethods[attriDefName](csObj, data);
				return true;
			}
			return false;
		}

		public bool CallOnDrawGizmosSelected(string attriDefName, CSerialize csObj, TemplateData data)
		{
			if (attriDefName == null) 
			return false;
			if (OnDrawGizmosSelectedMethods.ContainsKey(attriDefName))
			{
				OnDrawGizmosSelectedMethods[attriDefName](csObj, data);
				return true;
			}
			return false;
		}
	}
}
