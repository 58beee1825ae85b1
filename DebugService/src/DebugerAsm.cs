/*
 * Runs an assembly-level debug session on a target device through preconfigured USB commands,
 * mapping the target's PC to listing lines with DebugAsmServer. OnStartDebug must come first,
 * because it parses the project's .lst file and creates ramReader, which every other action uses.
 * Each run or step action pauses background RAM reading, sends its command, waits for the target
 * to stop, and reads the PC back. UpdateValue then advances to a mapped address, raises OnUpdatePC
 * and resumes RAM reading. The caller must set the Cmd* properties, the PC addresses, MachCodes,
 * MaxRomSize and CallInst before these actions run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace DebugService
{
	public class DebugerAsm : IDebuger
	{
		#region  interface
		public event EventHandler<EventArgs> OnUpdateValue;
		public event EventHandler<DebugUpdateValueEventArgs> OnUpdatePC;
		public uint CurrentPC { get; set; }

		#endregion
		/// <summary>
		/// Created as the base parser in the constructor and filled by OnStartDebug.
		/// </summary>
		internal DebugAsmServer server;
		/// <summary>
		/// ram reader
		/// </summary>
		public DataReader ramReader;
		public string Name => "DebugerAsm";
		public Form MainWindow { get; set; }
		public string ProjectPath { get; set; }
		public int MaxRomSize { get; set; }
		public uint ResetAddr { get; set; }
		public InstItem CallInst { get; set; }
		public InstItem RetInst { get; set; }
		/// <summary>
		/// rom machine codes
		/// </summary>
		public uint[] MachCodes { get; set; }
		/// <summary>
		/// GetPC packs PCAddrL into CmdReadPC bytes 0–3 and PCAddrH into bytes 4–7, low byte first.
		/// </summary>
		public uint PCAddrL { get; set; }
		public uint PCAddrH { get; set; }
		public UsbCommand CmdReset { get; set; }
		public UsbCommand CmdStep { get; set; }
		public UsbCommand CmdRun { get; set; }
		public UsbCommand CmdReadPC { get; set; }
		public UsbCommand CmdWritePC { get; set; }
		public UsbCommand CmdRunToAddr { get; set; }
		public UsbCommand CmdPause { get; set; }
		public UsbCommand CmdAckOK { get; set; }
		public UsbCommand CmdAckNG { get; set; }
		public UsbCommand CmdQueryState { get; set; }
		public UsbCommand CmdSetBreakpoint { get; set; }
		public List<UsbCommand> ReadDataCommandList { get; set; }
		public List<UsbCommand> WriteDataCommandList { get; set; }

		public DebugerAsm()
		{
			server = new DebugAsmServer();
			CallInst = new InstItem();
			RetInst = new InstItem();
		}

		public virtual void OnStartDebug()
		{
			// The listing path is ProjectPath with its extension replaced; for example,
			// "dir/app.prj" becomes "dir/app.lst".
			server.GenerateDebugLineList(Path.ChangeExtension(ProjectPath, ".lst"));
			ramReader = new DataReader();
			ramReader.OnUpdateValue += RamReader_OnUpdateValue;
			ramReader.CmdAckNG = CmdAckNG;
			ramReader.CmdAckOK = CmdAckOK;
			ramReader.ReadDataCommandList = ReadDataCommandList;
			ramReader.Name = "AsmDebuger";
			server.PrintInfo();
		}
		protected internal virtual void RamReader_OnUpdateValue(object sender, EventArgs e)
		{
			OnUpdateValue?.Invoke(this, e);
		}
		public virtual void OnExitDebug()
		{
			if (ramReader != null)
			{
				ramReader.RamReaderExit();
				ramReader.OnUpdateValue -= RamReader_OnUpdateValue;
			}
		}
		public virtual void OnReset()
		{
			DebugServiceGlobal.DebugOutput(string.Format("Reset:PC AT:[{0:X4}]", CurrentPC));

			// Asks the RAM reader to stop and waits up to 200 ms for it to do so. The result is
			// ignored, so the command is sent even if the wait times out.
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");

			// WaitStop blocks on a modal dialog until the target halts and then refreshes
			// CurrentPC.
			CmdReset.SendForAck();
			WaitStop();
			UpdateValue(true);
		}
		public virtual void OnRun()
		{
			DebugServiceGlobal.DebugOutput(string.Format("Run:PC AT:[{0:X4}]", CurrentPC));

			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");

			CmdRun.SendForAck();
			WaitStop();
			UpdateValue(true);
		}
		
		public virtual void OnStepIn()
		{
			DebugServiceGlobal.DebugOutput(string.Format("StepIn:PC AT:[{0:X4}]", CurrentPC));

			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");

			// Sends one step command per code word of the current source line and reads the PC
			// after each. For example, a line with three code words gets three steps. If the PC
			// has no table entry, no step is sent.
			AsmAddrItem addrItem = server.GetAddrItem(CurrentPC);
			if (addrItem != null)
			{
				AsmLineItem lineItem = server.GetLineItem(addrItem.FilePath, addrItem.LineNum);
				int lineInstCount = lineItem.CodeList.Count;
				DebugServiceGlobal.DebugOutput(string.Format("Line Inst Count:{0}", lineInstCount));
				for (int i = 0; i < lineInstCount; i++)
				{
					CmdStep.SendForAck();
					CurrentPC = GetPC();
				}
			}

			UpdateValue(true);
		}
		public virtual void OnStepOver()
		{
			DebugServiceGlobal.DebugOutput(string.Format("StepOver:PC AT:[{0:X4}]", CurrentPC));

			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");

			// MachCodes is indexed directly by PC. A word is a call when its bits under MaskValue
			// equal Value; for example, with MaskValue 0xF000 and Value 0x8000, the word 0x8123
			// matches.
			uint curValue = MachCodes[CurrentPC];
			DebugServiceGlobal.DebugOutput(string.Format("CurInst[{0:X4}] CallInstValue:[{1:X4}] CallInstMaskValue:[{2:X4}]", curValue, CallInst.Value, CallInst.MaskValue));
			if ((curValue & CallInst.MaskValue) == CallInst.Value)
			{
				// Runs to the word right after the call instead of stepping into it. A destPC
				// equal to MaxRomSize is past the last word, so it wraps to 0 as well; for
				// example, PC 0x0FFF with MaxRomSize 0x1000 wraps to 0.
				uint destPC = CurrentPC + 1;
				// destPC equal to MaxRomSize is past the last word, so it wraps too.
				if (destPC >= MaxRomSize)
				{
					DebugServiceGlobal.WarningOutput("PC Value Overflow,will set to 0");
					destPC = 0;
				}
				DebugServiceGlobal.DebugOutput(string.Format("Find Call Inst,Will run to addr:[{0:X4}]", destPC));
				// Only the low 16 bits of the address are sent, low byte first; for example,
				// 0x0123 becomes Dat[0]=0x23 and Dat[1]=0x01.
				CmdRunToAddr.Dat[0] = (byte)((destPC) & 0xFF);
				CmdRunToAddr.Dat[1] = (byte)((destPC >> 8) & 0xFF);
				CmdRunToAddr.SendForAck();
				WaitStop();
			}
			else
			{
				AsmAddrItem addrItem = server.GetAddrItem(CurrentPC);
				if (addrItem != null)
				{
					AsmLineItem lineItem = server.GetLineItem(addrItem.FilePath, addrItem.LineNum);
					int lineInstCount = lineItem.CodeList.Count;
					DebugServiceGlobal.DebugOutput(string.Format("Line Inst Count:{0}", lineInstCount));
					for (int i = 0; i < lineInstCount; i++)
					{
						CmdStep.SendForAck();
						CurrentPC = GetPC();
					}
				}
			}
			UpdateValue(true);
		}
		public virtual void OnStepOut()
		{
			DebugServiceGlobal.DebugOutput(string.Format("StepOut:PC AT:[{0:X4}]", CurrentPC));

			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			// Step-out is handled entirely by the modal form, which gets this debugger and the RAM
			// reader.
			FormDebugerAsmStepOut form = new FormDebugerAsmStepOut();
			form.Debuger = this;
			form.ramReader = this.ramReader;
			form.ShowDialog();
			form.Dispose();
			UpdateValue(true);
		}
		/// <summary>
		/// Single-steps, reading the PC after each step, until the PC has an AddrMap entry. No step
		/// limit is applied.
		/// </summary>
		protected internal virtual void RunToNextKnowPosition()
		{
			DebugServiceGlobal.WarningOutput("Run To Next Know Position");
			while (server.GetAddrItem(CurrentPC) == null)
			{
				CmdStep.SendForAck();
				CurrentPC = GetPC();
			}
		}
		public virtual void OnRunToLine(string filePath, int line)
		{
			DebugServiceGlobal.DebugOutput(string.Format("RunToLine:PC AT:[{0:X4}] Destination Line:File[{1}] Line:[{2}]", CurrentPC, filePath, line));

			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");

			// An unknown file throws. A known file with an unknown line sends no run command but
			// still refreshes the PC and resumes reading.
			if (server.FileMap.ContainsKey(filePath))
			{
				AsmLineItem lineItem = server.GetLineItem(filePath, line);
				if (lineItem != null)
				{
					// The target is the first address listed for the line.
					uint addr = lineItem.CodeList[0].Item1;
					DebugServiceGlobal.DebugOutput(string.Format("\nTarget Line:{0}", addr));
					CmdRunToAddr.Dat[0] = (byte)((addr) & 0xFF);
					CmdRunToAddr.Dat[1] = (byte)((addr >> 8) & 0xFF);
					CmdRunToAddr.SendForAck();
					WaitStop();
				}
				UpdateValue(true);
			}
			else
			{
				DebugServiceGlobal.WarningOutput(string.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE,File {1},Line:{2}", CurrentPC, filePath, line));

				throw new Exception(string.Format("Can not run to File:{0} Line:{1}", filePath, line));
			}
		}
		public virtual void OnSetBreakpoint()
		{
			DebugServiceGlobal.DebugOutput("SetBreakpoint:");

			//stop send any data from USB
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");

			// UpdateValue is not called here, so RAM reading stays paused after this command.
			CmdSetBreakpoint.SendForAck();
		}

		/// <summary>
		/// The dialog receives the pause and state-query commands and stays modal until it closes;
		/// the PC is read only after that.
		/// </summary>
		protected internal virtual void WaitStop()
		{
			FormQueryMachineState formQueryMachineState = new FormQueryMachineState();
			formQueryMachineState.CmdAckNG = CmdAckNG;
			formQueryMachineState.CmdAckOK = CmdAckOK;
			formQueryMachineState.CmdPause = CmdPause;
			formQueryMachineState.CmdQueryState = CmdQueryState;
			formQueryMachineState.ShowDialog();
			formQueryMachineState.Dispose();
			CurrentPC = GetPC();
		}
		/// <summary>
		/// Even with updatePC false, an unmapped PC is first stepped forward to a mapped address.
		/// RAM reading is always resumed at the end.
		/// </summary>
		protected internal virtual void UpdateValue(bool updatePC)
		{
			if (server.GetAddrItem(CurrentPC) == null)
			{
				RunToNextKnowPosition();
			}
			if (updatePC)
			{
				AsmAddrItem addrItem = server.GetAddrItem(CurrentPC);
				if (addrItem != null)
				{
					OnUpdatePC?.Invoke(this, new DebugUpdateValueEventArgs(addrItem.FilePath, CurrentPC, addrItem.LineNum));
				}
				else
				{
					DebugServiceGlobal.WarningOutput(string.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE", CurrentPC));
				}
			}

			ramReader.stopReadNext = false;
			ramReader.startReadData.Set();
		}
		public void UpdateValues(bool updatePC)
		{
			UpdateValue(updatePC);
		}
		/// <summary>
		/// 读取当前程序计数器值
		/// </summary>
		protected internal virtual uint GetPC()
		{
			// Pauses RAM reading and does not resume it, which is why callers follow up with
			// UpdateValue.
			uint curPC = 0;
			DebugServiceGlobal.DebugOutput(string.Format("GetCurrentPC:OLD PC AT:[{0:X4}]", CurrentPC));

			//stop send any data from USB
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");

			CmdReadPC.Dat[0] = (byte)((PCAddrL >> 0) & 0xFF);
			CmdReadPC.Dat[1] = (byte)((PCAddrL >> 8) & 0xFF);
			CmdReadPC.Dat[2] = (byte)((PCAddrL >> 16) & 0xFF);
			CmdReadPC.Dat[3] = (byte)((PCAddrL >> 24) & 0xFF);
			CmdReadPC.Dat[4] = (byte)((PCAddrH >> 0) & 0xFF);
			CmdReadPC.Dat[5] = (byte)((PCAddrH >> 8) & 0xFF);
			CmdReadPC.Dat[6] = (byte)((PCAddrH >> 16) & 0xFF);
			CmdReadPC.Dat[7] = (byte)((PCAddrH >> 24) & 0xFF);

			CmdReadPC.SendForData();
			// The PC is the reply's bytes 6 (high) and 5 (low); for example, 0x12 and 0x34 give
			// 0x1234. An OK acknowledgement is then sent without waiting.
			curPC = ((uint)CmdReadPC.ReadBuf[6] << 8) | (CmdReadPC.ReadBuf[5]);
			DebugServiceGlobal.DebugOutput(string.Format("NEW PC at:[{0:X4}]", curPC));

			CmdAckOK.Send(false);
			return curPC;
		}

		/// <summary>
		/// Returns -1 and logs a warning when the address is not in the table.
		/// </summary>
		public virtual int GetPCLineNum(uint pcValue)
		{
			AsmAddrItem item = server.GetAddrItem(pcValue);
			if (item != null)
			{
				return item.LineNum;
			}
			else
			{
				DebugServiceGlobal.WarningOutput(string.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE", pcValue));
			}
			return -1;
		}
		/// <summary>
		/// Returns null and logs a warning when the address is not in the table.
		/// </summary>
		public virtual string GetPCFile(uint pcValue)
		{
			AsmAddrItem item = server.GetAddrItem(pcValue);
			if (item != null)
			{
				return item.FilePath;
			}
			else
			{
				DebugServiceGlobal.WarningOutput(string.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE", pcValue));
			}
			return null;
		}
		/// <summary>
		/// Each breakpoint maps to the first address of its line. Breakpoints in unknown files, or
		/// on lines with no code, are left out, and the output follows the input order without
		/// removing duplicates.
		/// </summary>
		public virtual List<uint> GetBreakpointAddrs(List<Breakpoint> breakpoints)
		{
			List<uint> ret = new List<uint>();
			for (int i = 0; i < breakpoints.Count; i++)
			{
				if (server.FileMap.ContainsKey(breakpoints[i].FilePath))
				{
					AsmLineItem lineItem = server.GetLineItem(breakpoints[i].FilePath, breakpoints[i].LineNum);
					if (lineItem != null)
					{
						ret.Add(lineItem.CodeList[0].Item1);
					}
				}
			}
			return ret;
		}
	}
}
