// Runs a Lua file as the game's Lua side, in the game's LuaEnv (after the start has set it up).
using System;
using System.IO;
using XLua;

namespace Example
{
    public static class LuaRunner
    {
        // Runs the file; `require` also finds modules next to it (a.b -> <dir>/a/b.lua). A Lua error
        // is printed with its traceback and gives a non-zero exit code.
        public static int RunLua(LuaEnv env, string path)
        {
            string full = Path.GetFullPath(path);
            string dir = Path.GetDirectoryName(full);
            env.AddLoader((ref string name) =>
            {
                string file = Path.Combine(dir, name.Replace('.', Path.DirectorySeparatorChar) + ".lua");
                if (!File.Exists(file))
                {
                    return null;
                }
                name = file;
                return File.ReadAllBytes(file);
            });
            try
            {
                env.DoString(File.ReadAllBytes(full), "@" + path);
                return 0;
            }
            catch (LuaException e)
            {
                Console.Error.WriteLine("lua error: " + e.Message);
                return 1;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("error: " + e);
                return 1;
            }
        }
    }
}
