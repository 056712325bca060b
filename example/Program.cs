// The host's part: what Unity's first scene and player loop would do.
using System;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0)
            {
                using (XLua.LuaEnv env = new XLua.LuaEnv())
                {
                    return LuaRunner.RunLua(env, args[0]);
                }
            }
            Console.WriteLine("example: no scene yet");
            return 0;
        }
    }
}
