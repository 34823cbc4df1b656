// Stand-in for the maker's library Alpha.Util.Log: only the members that this program calls.
using System;

namespace Alpha.Util.Log
{
    public static class Logger
    {
        public static void Debug(string message)
        {
            Console.Error.WriteLine("DEBUG " + message);
        }

        public static void Error(string message)
        {
            Console.Error.WriteLine("ERROR " + message);
        }

        public static void Error(string message, Exception error)
        {
            Console.Error.WriteLine("ERROR " + message + " " + error);
        }
    }
}
