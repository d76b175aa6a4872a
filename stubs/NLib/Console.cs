// Stand-in for the maker's NLib: Console, the game's log (to stdout); assert reports and goes on, as Unity's does.
using System.Diagnostics;

namespace NLib
{
    public static class Console
    {
        public static void trace(string format, params object[] args) { write("trace", format, args); }

        public static void debug(string format, params object[] args) { write("debug", format, args); }

        public static void assert(bool condition)
        {
            if (!condition)
                write("assert", "failed in " + caller(), null);
        }

        public static void assert(bool condition, string format, params object[] args)
        {
            if (!condition)
                write("assert", "failed in " + caller() + ": " + format, args);
        }

        private static string caller()
        {
            var method = new StackFrame(2).GetMethod();
            return method == null ? "?" : method.DeclaringType.Name + "." + method.Name;
        }

        private static void write(string level, string format, object[] args)
        {
            System.Console.WriteLine("[" + level + "] " + (args == null || args.Length == 0 ? format : string.Format(format, args)));
        }
    }
}
