/*
 * Holds one breakpoint as a source file path and a line number.
 */
namespace DebugService
{
	public class Breakpoint
	{
		public int LineNum{get;set;}
		public string FilePath{get;set;}
		public Breakpoint()
		{
		}
	}
}
