/*
 * Base for objects exposed to Lua by name: each instance keeps three string-keyed tables
 * (value-returning delegates, void delegates and plain arguments), and the indexer looks names up
 * across them. Subclasses register their callables in a constructor or Awake, and the Test classes
 * call each other through LuaScriptManager tables.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All CSharp objects that LuaScript uses should inherit from this class
/// </summary>
public abstract class CSharpClass 
{
    public Dictionary<string, object> m_args { get; set; }
    public Dictionary<string, MyDelegate> m_funcList { get; set; }
    public Dictionary<string, MyVoidDelegate> m_funcVoidList { get; set; }
    public GameObject gameObject;
    public Transform transform;
    public CSharpClass()
    {
        m_args = new Dictionary<string, object>();
        m_funcList = new Dictionary<string, MyDelegate>();
        m_funcVoidList = new Dictionary<string, MyVoidDelegate>();
    }


    /// <summary>
    /// Lookup order is void delegates, then value delegates, then args, so a name in more than one
    /// table resolves to the first; unknown names give null.
    /// </summary>
    public object this[string memberName]
    {
        get
        {
            if (m_funcVoidList.ContainsKey(memberName))
                return m_funcVoidList[memberName];
            if (m_funcList.ContainsKey(memberName))
                return m_funcList[memberName]; 
            if (m_args.ContainsKey(memberName))
                return m_args[memberName];
            return null; 
        }
        // Only existing args are overwritten; a new name is silently dropped, and delegate entries
        // cannot be set this way.
        set
        {
            if (m_args.ContainsKey(memberName))
                m_args[memberName] = value;
        }

    }
    
    //--------Event-------
    event System.EventHandler es;
    public event System.EventHandler gameOver
    {
        // Synchronized makes each accessor hold a lock while it runs, so concurrent subscribe and
        // unsubscribe calls do not lose handlers.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            es += value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            //实例不关心时去掉自己的关注
            es -= value;
        }
    }
    //--------Event ^-------



    public virtual void Awake()
    {
        Debug.LogError("Awake: You should override this in your own class");
    }
    public virtual void Start()
    {
        Debug.LogError("Start: You should override this in your own class");
    }
    public virtual void Update()
    {
        Debug.LogError("Start: You should override this in your own class");
    }
    public virtual void OnGUI()
    {
    }
    public virtual void TestSpeed(params object[] args)
    {
    }
}

public class Test : CSharpClass
{
    public Test()
    {
        MyDelegate func = new MyDelegate(PrintLines);
        m_funcList.Add("PrintLines", func);
    }

    public override void Awake()
    {
        Debug.Log("Test Awake");
    }

    public override void Start()
    {

        // Calling PrintLines(null, msg) packs both into args, so args[0] is null and msg is the
        // second element.
        TestEventArgs msg = new TestEventArgs();
        msg.args[0] = 2;
        PrintLines(null, msg);
        Debug.Log("Test Start");
    }

    public override void Update()
    {
    }


    public object  PrintLines(params object[] args)
    {
        Debug.Log("PintLines: " + args[0]);
        // Needs a Test1 already constructed, since Test1 registers itself as "Test1" in its
        // constructor.
        LuaCSharpObj table = LuaScriptManager.instance.GetLuaTable("Test1");
        Debug.Log("return of CSharp: " + table.CallFunction("PrintLines1", 22));
        return null;
    }

}

public class Test1 : CSharpClass
{
    public Test1()
    {
        MyDelegate func = new MyDelegate(PrintLines1);
        m_funcList.Add("PrintLines1", func);
        // Registration happens in the constructor, so the table is available as soon as the object
        // exists.
        LuaScriptManager.instance.AddLuaTable("Test1", this);
    }

    public override void Awake()
    {
        Debug.Log("Test Awake 1");
    }

    public override void Start()
    {
        Debug.Log("Test Start 1");
    }

    public override void Update()
    {
    }


    public object PrintLines1(params object[] args)
    {
        Debug.Log("PintLines1: " + args[0]);
        LuaCSharpObj table = LuaScriptManager.instance.GetLuaTable("LuaMessageMgr");
        table.CallVoidFunction("ReceiveMessage", "LuaError", "This is not error");
        // Returning args[0] lets the caller log it; Test passes 22.
        return args[0];
    }

}

public class CSTestSpeed : CSharpClass
{
    public CSTestSpeed()
    {
        // Registered in the void table, so the indexer returns it before any same-named value
        // delegate.
        MyVoidDelegate func = new MyVoidDelegate(TestSpeed);
        m_funcVoidList.Add("TestSpeed", func);
    }

    public override void Awake()
    {
       
    }

    public override void Start()
    {
    }

    public override void Update()
    {
    }

    public override void TestSpeed(params object[] args)
    {
        Vector3 v1 = Vector3.zero;
    }
}
