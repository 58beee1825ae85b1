using System;
using System.Configuration;
using System.IO;

namespace DebugService
{
	/// <summary>
	/// The emulator's HID device, opened as a file at the path of the setting usb-device. Every
	/// report is 65 bytes; one exchange (a report out and its reply in) runs at a time.
	/// </summary>
	public class UsbHID
	{
		/// <summary>
		/// Length of every report, report id byte included.
		/// </summary>
		public const int REPORT_LEN = 65;

		private static FileStream stream;
		private static readonly object locker = new object();

		/// <summary>
		/// True while the device file is open.
		/// </summary>
		public static bool IsOpen
		{
			get { return stream != null; }
		}

		/// <summary>
		/// Opens the device file named by the setting usb-device; an open device is closed first.
		/// Throws an Exception saying why when it can't.
		/// </summary>
		public static void Open()
		{
			string path = ConfigurationManager.AppSettings["usb-device"];
			if (string.IsNullOrEmpty(path))
			{
				throw new Exception("USB device not set: the setting usb-device is missing");
			}
			Dispose();
			try
			{
				FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
				lock (locker)
				{
					stream = fs;
				}
			}
			catch (Exception e)
			{
				throw new Exception(string.Format("Can not open USB device {0}: {1}", path, e.Message));
			}
			DebugServiceGlobal.InfoOutput(string.Format("USB device opened:{0}", path));
		}

		/// <summary>
		/// Closes the device file; does nothing when it is not open.
		/// </summary>
		public static void Dispose()
		{
			lock (locker)
			{
				if (stream != null)
				{
					stream.Close();
					stream = null;
				}
			}
		}

		/// <summary>
		/// Writes one report and expects no reply.
		/// </summary>
		internal static void Write(byte[] report)
		{
			lock (locker)
			{
				WriteReport(report);
			}
		}

		/// <summary>
		/// Writes one report and reads its 65-byte reply into reply.
		/// </summary>
		internal static void Exchange(byte[] report, byte[] reply)
		{
			lock (locker)
			{
				WriteReport(report);
				int count = 0;
				while (count < REPORT_LEN)
				{
					int n = stream.Read(reply, count, REPORT_LEN - count);
					if (n <= 0)
					{
						throw new Exception("USB device closed while reading");
					}
					count += n;
				}
			}
		}

		private static void WriteReport(byte[] report)
		{
			if (stream == null)
			{
				throw new Exception("USB device is not open");
			}
			stream.Write(report, 0, REPORT_LEN);
			stream.Flush();
		}
	}
}
