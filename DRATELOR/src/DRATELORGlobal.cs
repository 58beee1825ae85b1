using System;

namespace DRATELOR
{
    /// <summary>
    /// The program's messages: one console line per call, with its level.
    /// </summary>
    public static class DRATELORGlobal
    {
        /// <summary>
        /// Writes an information line.
        /// </summary>
        public static void InfoOutput(string msg)
        {
            Console.WriteLine("Info: " + msg);
        }

        /// <summary>
        /// Writes a debug line.
        /// </summary>
        public static void DebugOutput(string msg)
        {
            Console.WriteLine("Debug: " + msg);
        }
    }
}
