using System;
using System.Collections.Generic;
using System.Threading;

namespace DebugService
{
	/// <summary>
	/// Reads the target's RAM on a background thread: one round over ReadDataCommandList per
	/// startReadData.Set(), then OnUpdateValue (raised on the reader thread). The values are in
	/// each command's ReadBuf from byte 5.
	/// </summary>
	public class DataReader
	{
		private readonly Thread thread;
		private volatile bool exit;

		/// <summary>
		/// Set by a debugger before it talks to the device: no new round starts, and a running
		/// round stops before its next command.
		/// </summary>
		public volatile bool stopReadNext;

		/// <summary>
		/// Set while the reader is idle, so a debugger can wait for a round to end.
		/// </summary>
		public ManualResetEventSlim stopReadData { get; private set; }

		/// <summary>
		/// Set to ask for one read round; the reader resets it when it takes it.
		/// </summary>
		public ManualResetEventSlim startReadData { get; private set; }

		/// <summary>
		/// Ack sent for a data reply with a good header.
		/// </summary>
		public UsbCommand CmdAckOK { get; set; }

		/// <summary>
		/// Ack sent for a data reply with a bad header.
		/// </summary>
		public UsbCommand CmdAckNG { get; set; }

		/// <summary>
		/// The RAM read commands of one round.
		/// </summary>
		public List<UsbCommand> ReadDataCommandList { get; set; }

		/// <summary>
		/// Name of the reader, used in its log lines.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Raised on the reader thread after each complete round.
		/// </summary>
		public event EventHandler<EventArgs> OnUpdateValue;

		/// <summary>
		/// Creates the reader and starts its thread, idle until startReadData is set.
		/// </summary>
		public DataReader()
		{
			stopReadData = new ManualResetEventSlim(true);
			startReadData = new ManualResetEventSlim(false);
			thread = new Thread(ReadLoop);
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Ends the reader thread after its current round and waits for it, so no read is left
		/// on the device.
		/// </summary>
		public void RamReaderExit()
		{
			exit = true;
			startReadData.Set();
			thread.Join();
		}

		private void ReadLoop()
		{
			while (!exit)
			{
				stopReadData.Set();
				startReadData.Wait();
				startReadData.Reset();
				stopReadData.Reset();
				if (exit || stopReadNext)
				{
					continue;
				}
				try
				{
					if (ReadRound())
					{
						OnUpdateValue?.Invoke(this, EventArgs.Empty);
					}
				}
				catch (Exception e)
				{
					DebugServiceGlobal.ErrorOutput(string.Format("{0} read data:{1}", Name, e.Message));
				}
			}
			stopReadData.Set();
		}

		/// <summary>
		/// Sends every read command and acks its reply; false when stopped before the end.
		/// </summary>
		private bool ReadRound()
		{
			if (ReadDataCommandList == null)
			{
				return true;
			}
			foreach (UsbCommand cmd in ReadDataCommandList)
			{
				if (stopReadNext || exit)
				{
					return false;
				}
				cmd.SendForData();
				byte[] buf = cmd.ReadBuf;
				if (buf[1] == UsbCommand.HEADER1 && buf[2] == UsbCommand.HEADER2 && buf[3] == 0x00 && buf[4] == UsbCommand.REPLY_DATA)
				{
					CmdAckOK.Send(false);
				}
				else
				{
					DebugServiceGlobal.WarningOutput(string.Format("{0}: bad reply to {1}", Name, cmd.Name));
					CmdAckNG.Send(false);
				}
			}
			return true;
		}
	}
}
