// The host's part: what Unity's first scene and player loop would do.
using System;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("example: no scene yet");
            return 0;
        }
    }
}
