using System;

namespace DebugService
{
	/// <summary>
	/// Description of DebugEventArgs.
	/// </summary>
	public class DebugEventArgs:EventArgs
	{

		public DebugActionCycle ActionCycle{get;set;}
		public DebugEventArgs()
		{
		}
	}
	public class DebugUpdateValueEventArgs:EventArgs
	{
		public string FilePath{get;set;}
		public int Line{get;set;}
		public UInt32 PCValue{get;set;}
		/// <summary>
		/// Arguments come as path, PC, line, which differs from the property order.
		/// </summary>
		public DebugUpdateValueEventArgs(string f,UInt32 pc,int l)
		{
			FilePath=f;
			Line=l;
			PCValue=pc;
		}
	}
}
