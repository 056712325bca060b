/*
 * Measures the cost of 10,000 calls of "TestSpeed" through the first LuaMono component, then
 * through the second, and then 10,000 direct calls of TestSpeedFunc. The elapsed milliseconds are
 * stored in public fields for inspection. The object needs at least two LuaMono components and a
 * TestSpeed component, or the index or lookup throws.
 */
using UnityEngine;
using System.Diagnostics;
public class TestMain : MonoBehaviour
{
    public float NLuaCost;
    public float CSharpCost;
    public float OriginCost;
    public float UniCost;
    private Stopwatch stopwatch = new Stopwatch();
	// Use this for initialization
	void Start ()
	{
	    stopwatch.Start();
	    LuaMono NLua = this.GetComponents<LuaMono>()[0];
	    for (int i = 0; i < 10000; i++)
	    {
	        NLua.CallVoidFunction("TestSpeed");
	    }
        stopwatch.Stop();
        NLuaCost = (float)(stopwatch.Elapsed.TotalMilliseconds);
        // The stopwatch is reset before it is restarted, so each recorded figure covers only its
        // own loop.
        stopwatch.Reset();
        stopwatch.Start();
        LuaMono HybridCLR = this.GetComponents<LuaMono>()[1];
        for (int i = 0; i < 10000; i++)
        {
            HybridCLR.CallVoidFunction("TestSpeed");
        }
        stopwatch.Stop();
        CSharpCost = (float)(stopwatch.Elapsed.TotalMilliseconds);
        stopwatch.Reset();
        stopwatch.Start();
        for (int i = 0; i < 10000; i++)
        {
            // GetComponent is called inside the timed loop, so OriginCost includes one component
            // lookup per call.
            GetComponent<TestSpeed>().TestSpeedFunc();
        }
        stopwatch.Stop();
        OriginCost = (float)(stopwatch.Elapsed.TotalMilliseconds);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
