/*
 * Holds a length with start and end addresses; ToString prints both addresses as at least four hex
 * digits.
 */
namespace DebugService
{
	public class UsbCommandExtraDatReadRam
	{
		public int Length{get;set;}
		public int StartAddr{get;set;}
		public int EndAddr{get;set;}

		public UsbCommandExtraDatReadRam()
		{

		}

		public override string ToString()
		{
			return string.Format("Length:{0} StartAddr:{1:X4} EndAddr:{2:X4}",Length,StartAddr,EndAddr);
		}
	}
}
