using System;

namespace DebugService
{
	/// <summary>
	/// One data package of the emulator's USB protocol: [0]=0, [1]=0x25, [2]=0xDA, [3]=data type,
	/// [4]=length, [5..]=the bytes.
	/// </summary>
	public class UsbDataCommand
	{
		/// <summary>
		/// The package bytes, Length of them are sent.
		/// </summary>
		public byte[] Dat { get; private set; }

		/// <summary>
		/// Number of bytes of Dat in the package (at most 58).
		/// </summary>
		public int Length { get; set; }

		/// <summary>
		/// Data type byte of the package.
		/// </summary>
		public byte DatType { get; private set; }

		/// <summary>
		/// Label used in the log.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// An empty package of the given data type.
		/// </summary>
		public UsbDataCommand(byte datType, string name)
		{
			DatType = datType;
			Name = name;
			Dat = new byte[UsbCommand.USB_DATA_LEN];
		}

		/// <summary>
		/// Sends the package and reads its ack; an NG ack throws with its error text.
		/// </summary>
		public void SendForAck()
		{
			byte[] report = new byte[UsbHID.REPORT_LEN];
			report[1] = UsbCommand.HEADER1;
			report[2] = UsbCommand.HEADER2;
			report[3] = DatType;
			report[4] = (byte)Length;
			Array.Copy(Dat, 0, report, 5, Length);
			byte[] reply = new byte[UsbHID.REPORT_LEN];
			DebugServiceGlobal.DebugOutput(string.Format("USB Data:{0} Length:{1}", Name, Length));
			UsbHID.Exchange(report, reply);
			UsbCommand.CheckAck(Name, reply);
		}
	}
}
