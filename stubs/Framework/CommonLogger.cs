// Stand-in for the maker's framework logger: one line a message, with its level, to standard error.
using System;

namespace Zenlebex.Framework.Logging
{
    public static class CommonLogger
    {
        public static void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public static void Warn(string message)
        {
            Write("WARN", message);
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        private static void Write(string level, string message)
        {
            Console.Error.WriteLine(level + " " + message);
        }
    }
}
