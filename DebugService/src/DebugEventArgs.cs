/*
 * Event argument types: one carries a debug action cycle, the other a file path, line and program
 * counter value for an update.
 */
using System;

namespace DebugService
{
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
		public DebugUpdateValueEventArgs(string filePath,UInt32 pc,int line)
		{
			FilePath=filePath;
			Line=line;
			PCValue=pc;
		}
	}
}
