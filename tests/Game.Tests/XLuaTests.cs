/*
 * Exercises the Lua bridge end to end. Each test opens its own LuaEnv in a using block so the
 * state is disposed afterwards, runs Lua chunks with DoString, and checks either the object array
 * of returned values or the exception raised. Calls are checked in both directions: Lua into C#
 * statics, structs, records and reflected objects, and C# into Lua functions fetched as typed
 * delegates. Other tests cover errors crossing each way, module loading through a custom loader,
 * and running Lua files through Example.LuaRunner.
 */
using System;
using UnityEngine;
using XLua;
using Xunit;

namespace Game.Tests
{
    // The XLua stand-in through a real LuaEnv, with the generated wraps of src/CSObjectWrap.
    public class XLuaTests
    {
        [Fact]
        public void LuaCallsStaticsStructsAndObjectsThroughWrapAndReflection()
        {
            using (LuaEnv env = new LuaEnv())
            {
                // The chunk returns nine values, and r[i] holds return position i, so reordering
                // the return list breaks the casts and indexes below.
                object[] r = env.DoString(@"
                    -- a static through its generated wrap (InvokeCSharpWrap)
                    CS.InvokeCSharp.SetSwfResolution(1136, 640)
                    -- a struct through its generated wrap (XLuaStructMiniMapIconWrap): constructor, fields
                    local icon = CS.XLuaStruct.MiniMapIcon()
                    icon.pos = 1230045
                    icon.type = icon.type + 3
                    -- a record with arrays through its wrap's constructor (LuaRelicsBuffsWrap)
                    local relics = CS.LuaBattleDispatcherUtils.LuaRelicsBuffs({ 7, 8, 9 }, { 1230045 })
                    -- Vector3 by reflection, by value: the position read is a copy
                    local go = CS.UnityEngine.GameObject('ship')
                    go.transform.position = CS.UnityEngine.Vector3(3, 4, 0)
                    local p = go.transform.position
                    p.x = 30
                    local d = CS.UnityEngine.Vector3.Distance(go.transform.position, CS.UnityEngine.Vector3.zero)
                    -- a C# object by reflection: constructor, property set/get, static method
                    go.name = go.name .. '_1'
                    return icon, d, go.transform.position.x, p.x, go, go.name, CS.System.String.Concat('ab', 'cd'), relics, relics.buffs[2]
                ");
                Assert.Equal(1136, InvokeCSharp.swfWidth);
                Assert.Equal(640, InvokeCSharp.swfHeight);
                // The struct comes back boxed; type is 3 because Lua added 3 to the value the
                // wrap's constructor left, which this check requires to be 0.
                XLuaStruct.MiniMapIcon icon = (XLuaStruct.MiniMapIcon)r[0];
                Assert.Equal(1230045, icon.pos);
                Assert.Equal(3, icon.type);
                // Distance from (3, 4, 0) to zero is sqrt(9 + 16) = 5, so setting p.x to 30 left
                // the transform unchanged.
                Assert.Equal(5.0, (double)r[1], 5);
                // position.x is still 3 while r[3] is 30, which shows the edit touched only the
                // Lua-side copy.
                Assert.Equal(3.0, (double)r[2], 5);
                Assert.Equal(30.0, (double)r[3], 5);
                Assert.Equal("ship_1", ((GameObject)r[4]).name);
                Assert.Equal("ship_1", r[5]);
                Assert.Equal("abcd", r[6]);
                Assert.Equal(new[] { 7, 8, 9 }, ((LuaBattleDispatcherUtils.LuaRelicsBuffs)r[7]).buffs);
                // Lua integers come back as long, hence 9L; buffs[2] yields 9 from { 7, 8, 9 }, so
                // the C# array is indexed from zero in Lua.
                Assert.Equal(9L, r[8]);
            }
        }

        [Fact]
        public void CSharpCallsLuaFunctionAsTypedDelegateThroughGeneratedBridge()
        {
            using (LuaEnv env = new LuaEnv())
            {
                env.DoString("function hypot(a, b) return math.sqrt(a * a + b * b) end");
                Func<double, double, double> hypot = env.Global.Get<Func<double, double, double>>("hypot");
                // Checking the delegate's Target type pins the call to XLua.DelegateBridge.
                Assert.Equal("XLua.DelegateBridge", hypot.Target.GetType().FullName);
                // hypot(3, 4) computes sqrt(9 + 16) = 5 inside Lua.
                Assert.Equal(5.0, hypot(3, 4), 5);
            }
        }

        [Fact]
        public void LuaErrorReachesCSharpAsExceptionWithTheLuaMessage()
        {
            using (LuaEnv env = new LuaEnv())
            {
                env.DoString("function fail(x) error('bad point ' .. x) end");
                Action<string> fail = env.Global.Get<Action<string>>("fail");
                // The Lua error is raised only when the delegate is invoked, and it surfaces as a
                // LuaException carrying both the message and the Lua traceback.
                LuaException e = Assert.Throws<LuaException>(() => fail("42"));
                Assert.Contains("bad point 42", e.Message);
                Assert.Contains("stack traceback", e.Message);
            }
        }

        [Fact]
        public void WrongArgumentsToAGeneratedConstructorRaiseTheWrapsError()
        {
            using (LuaEnv env = new LuaEnv())
            {
                // The wrap rejects a string where it expects arrays.
                LuaException e = Assert.Throws<LuaException>(() => env.DoString("CS.LuaBattleDispatcherUtils.LuaRelicsBuffs('x')"));
                Assert.Contains("invalid arguments to LuaBattleDispatcherUtils.LuaRelicsBuffs constructor", e.Message);
                // the state is usable after the error
                Assert.Equal(2L, env.DoString("return 1 + 1")[0]);
            }
        }

        [Fact]
        public void CSharpExceptionInACalledMethodBecomesALuaErrorThatPcallCatches()
        {
            using (LuaEnv env = new LuaEnv())
            {
                // pcall returns false plus the error text, in which the FormatException from Parse
                // appears after the prefix "c# exception:".
                object[] r = env.DoString("return pcall(CS.System.Int32.Parse, 'not a number')");
                Assert.Equal(false, r[0]);
                Assert.Contains("c# exception:System.FormatException", (string)r[1]);
            }
        }

        [Fact]
        public void OverloadIsChosenByArgumentCountAndOutValuesComeBackAsResults()
        {
            using (LuaEnv env = new LuaEnv())
            {
                // TryParse takes only the string from Lua; its out value comes back as a second
                // result after the bool. Max(2, 9) and Max(2, 9, 11) must each resolve to an
                // overload matching their argument count.
                object[] r = env.DoString(@"
                    local ok, n = CS.System.Int32.TryParse('17')
                    return CS.UnityEngine.Mathf.Max(2, 9), CS.UnityEngine.Mathf.Max(2, 9, 11), ok, n
                ");
                Assert.Equal(9.0, Convert.ToDouble(r[0]));
                Assert.Equal(11.0, Convert.ToDouble(r[1]));
                Assert.Equal(true, r[2]);
                Assert.Equal(17L, r[3]);
            }
        }

        [Fact]
        public void RequireReadsModulesThroughACustomLoader()
        {
            using (LuaEnv env = new LuaEnv())
            {
                // The loader returns chunk bytes only for "consts" and null for any other name, so
                // require('missing') finds nothing in CustomLoaders.
                env.AddLoader((ref string name) => name == "consts" ? System.Text.Encoding.UTF8.GetBytes("return { SA_PosType = { Island = 3 } }") : null);
                Assert.Equal(3L, env.DoString("return require('consts').SA_PosType.Island")[0]);
                LuaException e = Assert.Throws<LuaException>(() => env.DoString("require('missing')"));
                Assert.Contains("no such file 'missing' in CustomLoaders", e.Message);
            }
        }

        [Fact]
        public void SameCSharpObjectIsTheSameLuaValue()
        {
            using (LuaEnv env = new LuaEnv())
            {
                GameObject go = new GameObject("a");
                env.Global.Set("g1", go);
                env.Global.Set("g2", go);
                // rawequal ignores __eq metamethods, so true means both globals hold the same Lua
                // value for the one C# object.
                Assert.Equal(true, env.DoString("return rawequal(g1, g2)")[0]);
            }
        }

        [Fact]
        public void ExampleRunsALuaFileWithItsSiblingModulesAndFailsOnALuaError()
        {
            // A fresh GUID-named folder keeps the Lua files of separate runs apart.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "xlua_run_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "fleet.lua"), "return { size = 3 }");
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "ok.lua"), "assert(require('fleet').size == 3)");
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "bad.lua"), "local f = require('fleet')\nerror('sunk ' .. f.size)");
            using (LuaEnv env = new LuaEnv())
            {
                // RunLua returns 0 when the file runs cleanly; require('fleet') has to resolve to
                // the sibling fleet.lua for the assert inside ok.lua to pass.
                Assert.Equal(0, Example.LuaRunner.RunLua(env, System.IO.Path.Combine(dir, "ok.lua")));
                // bad.lua raises a Lua error after loading fleet, and RunLua reports it as 1
                // instead of throwing.
                Assert.Equal(1, Example.LuaRunner.RunLua(env, System.IO.Path.Combine(dir, "bad.lua")));
            }
            System.IO.Directory.Delete(dir, true);
        }
    }
}
