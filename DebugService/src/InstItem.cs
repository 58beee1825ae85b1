/*
 * Holds an instruction pattern, matched when an instruction masked with MaskValue equals Value.
 */
using System;

namespace DebugService
{
	public class InstItem
	{
		public Int32 Value;
		public Int32 MaskValue;

		public InstItem()
		{

		}
		public InstItem(int value, int maskValue)
		{
			Value=value;
			MaskValue=maskValue;
		}
	}
}
