using System;
using System.Collections.Generic;

namespace DebugService
{
	/// <summary>
	/// One command of the emulator's USB protocol. The request is [0]=0, [1]=0x25, [2]=0xDA,
	/// [3]=type, [4]=id, [5..62]=Dat; the reply read back lands in ReadBuf.
	/// </summary>
	public class UsbCommand
	{
		/// <summary>
		/// Payload bytes per report.
		/// </summary>
		public const int USB_DATA_LEN = 58;
		internal const byte HEADER1 = 0x25;
		internal const byte HEADER2 = 0xDA;
		internal const byte REPLY_ACK_OK = 0x01;
		internal const byte REPLY_ACK_NG = 0x02;
		internal const byte REPLY_DATA = 0x11;

		/// <summary>
		/// Texts for the error id an NG reply carries in byte 5.
		/// </summary>
		internal static readonly List<USBErrMsg> ErrMsgList = new List<USBErrMsg>
		{
			new USBErrMsg(1, "Unknown command"),
			new USBErrMsg(2, "Invalid parameter"),
			new USBErrMsg(3, "Device busy"),
			new USBErrMsg(4, "Download failed"),
			new USBErrMsg(5, "Simulator not connected"),
		};

		private readonly byte type;
		private readonly byte id;

		/// <summary>
		/// Payload sent in bytes 5..62 of the request.
		/// </summary>
		public byte[] Dat { get; private set; }

		/// <summary>
		/// The last reply read for this command.
		/// </summary>
		public byte[] ReadBuf { get; private set; }

		/// <summary>
		/// Label used in the log.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// What the command is about, e.g. a UsbCommandExtraDatReadRam for a RAM read.
		/// </summary>
		public object ExtraDat { get; set; }

		/// <summary>
		/// A command with the given type byte, id byte and label.
		/// </summary>
		public UsbCommand(byte type, byte id, string name)
		{
			this.type = type;
			this.id = id;
			Name = name;
			Dat = new byte[USB_DATA_LEN];
			ReadBuf = new byte[UsbHID.REPORT_LEN];
		}

		/// <summary>
		/// Sends the command; with waitAck it also reads the ack as SendForAck does.
		/// </summary>
		public void Send(bool waitAck)
		{
			if (waitAck)
			{
				SendForAck();
			}
			else
			{
				UsbHID.Write(BuildReport());
			}
		}

		/// <summary>
		/// Sends the command and reads its ack into ReadBuf; an NG ack throws with its error text.
		/// </summary>
		public void SendForAck()
		{
			Log();
			UsbHID.Exchange(BuildReport(), ReadBuf);
			CheckAck(Name, ReadBuf);
		}

		/// <summary>
		/// Sends the command and reads its data reply into ReadBuf; the caller checks and acks it.
		/// </summary>
		public void SendForData()
		{
			Log();
			UsbHID.Exchange(BuildReport(), ReadBuf);
		}

		private void Log()
		{
			if (ExtraDat != null)
			{
				DebugServiceGlobal.DebugOutput(string.Format("USB Command:{0} {1}", Name, ExtraDat));
			}
			else
			{
				DebugServiceGlobal.DebugOutput(string.Format("USB Command:{0}", Name));
			}
		}

		private byte[] BuildReport()
		{
			byte[] report = new byte[UsbHID.REPORT_LEN];
			report[1] = HEADER1;
			report[2] = HEADER2;
			report[3] = type;
			report[4] = id;
			Array.Copy(Dat, 0, report, 5, USB_DATA_LEN);
			return report;
		}

		/// <summary>
		/// Throws unless the reply is an OK ack; an NG ack throws the text of its error id.
		/// </summary>
		internal static void CheckAck(string name, byte[] reply)
		{
			if (reply[1] == HEADER1 && reply[2] == HEADER2 && reply[3] == 0x00 && reply[4] == REPLY_ACK_OK)
			{
				return;
			}
			if (reply[1] == HEADER1 && reply[2] == HEADER2 && reply[3] == 0x00 && reply[4] == REPLY_ACK_NG)
			{
				throw new Exception(GetErrMsg(reply[5]));
			}
			throw new Exception(string.Format("{0}: unexpected reply from the USB device", name));
		}

		/// <summary>
		/// The text of an error id; unknown ids give a text with the number.
		/// </summary>
		internal static string GetErrMsg(int msgID)
		{
			foreach (USBErrMsg msg in ErrMsgList)
			{
				if (msg.MsgID == msgID)
				{
					return msg.MsgText;
				}
			}
			return string.Format("USB device error {0}", msgID);
		}
	}
}
