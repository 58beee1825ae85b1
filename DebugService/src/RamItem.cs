/*
 * Describes a RAM region by its start address and size.
 */
namespace DebugService
{
	public class RamItem
	{
		public int StartAddr{get;set;}
		public int Size{get;set;}

		public RamItem()
		{

		}
		public RamItem(int addr,int size)
		{
			StartAddr=addr;
			Size=size;
		}
	}
}
