using System;

namespace DebugService
{
	/// <summary>
	/// Message output of the debug service: one console line per call, prefixed with its level.
	/// </summary>
	public static class DebugServiceGlobal
	{
		/// <summary>
		/// Writes an information line.
		/// </summary>
		public static void InfoOutput(string msg)
		{
			Console.WriteLine("Info: " + msg);
		}

		/// <summary>
		/// Writes a debug trace line.
		/// </summary>
		public static void DebugOutput(string msg)
		{
			Console.WriteLine("Debug: " + msg);
		}

		/// <summary>
		/// Writes a warning line.
		/// </summary>
		public static void WarningOutput(string msg)
		{
			Console.WriteLine("Warning: " + msg);
		}

		/// <summary>
		/// Writes an error line.
		/// </summary>
		public static void ErrorOutput(string msg)
		{
			Console.WriteLine("Error: " + msg);
		}
	}
}
