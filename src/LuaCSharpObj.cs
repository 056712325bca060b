/*
 * Wraps a CSharpClass so its members and functions can be looked up by name. Only the CSharpClass
 * script type forwards reads and writes; any other type reads null and ignores writes.
 */
using UnityEngine;

public class LuaCSharpObj
{
	public enum ScriptType
	{
		LuaTable,
		CSharpClass,
	}

	public ScriptType scriptType;
	public CSharpClass csClass;
	public LuaCSharpObj(CSharpClass obj)
	{
		scriptType = ScriptType.CSharpClass;
		csClass = obj;
	}

	/// <summary>
	/// Leaves scriptType at LuaTable, its first and default value, so the indexer stays inert until
	/// SetScriptType is called.
	/// </summary>
	public LuaCSharpObj()
	{

	}

	public void SetScriptType(CSharpClass obj)
	{
		scriptType = ScriptType.CSharpClass;
		csClass = obj;
	}

	public object this[string memberName]
	{
		get
		{
			if (scriptType == ScriptType.CSharpClass)
			{
				return csClass[memberName];
			}

			return null;
		}
		set
		{
			if (scriptType == ScriptType.CSharpClass)
			{
				csClass[memberName] = value;
			}
		}
	}

	public void CallVoidFunction(string funcName, params object[] args)
	{
		MyVoidDelegate vFunc = (MyVoidDelegate)this[funcName];
		vFunc(args);
	}

	public object CallFunction(string funcName, params object[] args)
	{
		MyDelegate vFunc = (MyDelegate)this[funcName];
		return vFunc(args);
	}
}
