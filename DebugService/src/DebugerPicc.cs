/*
 * Drives a chip-debugging session over USB commands. Each control operation first pauses the
 * background RAM reader, then sends its commands, waits for the chip to stop when it runs freely,
 * and reads the PC back. Most operations end in UpdateValue, which maps the PC to a source file
 * and line, raises OnUpdatePC and resumes the reader. The address, line and function tables come
 * from the server and are built in OnStartDebug. OnStartDebug must therefore run before any other
 * operation, since they all use ramReader and those tables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DebugService {
	public class DebugerPicc : IDebuger {
		/// <summary>
		/// Holds the address, line, file and function tables used to map PC values; the constructor
		/// links it back to this instance.
		/// </summary>
		internal DebugerPiccServer server;

		/// <summary>
		/// Background reader of chip data, created in OnStartDebug. Before any command it is paused
		/// by setting stopReadNext and waiting on stopReadData, and UpdateValue resumes it.
		/// </summary>
		public DataReader ramReader;

		public Form MainWindow { get; set; }

		/// <summary>
		/// Last PC read from the chip, refreshed by GetPC after each step or stop and used as the
		/// key into the server's address table.
		/// </summary>
		public uint CurrentPC { get; set; }

		public uint ResetAddr { get; set; }

		/// <summary>
		/// GetPC packs PCAddrL little-endian into bytes 0-3 of CmdReadPC and PCAddrH into bytes
		/// 4-7.
		/// </summary>
		public uint PCAddrL { get; set; }

		public uint PCAddrH { get; set; }

		public String ProjectPath { get; set; }

		/// <summary>
		/// Upper bound for PC values: GetPC throws above it, and OnStepOver wraps its run target to
		/// 0 at or past it.
		/// </summary>
		public int MaxRomSize { get; set; }

		/// <summary>
		/// Its MaskValue and Value are compared against MachCodes in OnStepOver to recognise a call
		/// instruction.
		/// </summary>
		public InstItem CallInst { get; set; }

		public InstItem RetInst { get; set; }

		/// <summary>
		/// Machine code words indexed by ROM address; they are handed to the server in OnStartDebug
		/// and read through it in OnStepOver.
		/// </summary>
		public uint[] MachCodes { get; set; }

		public UsbCommand CmdReset { get; set; }

		public UsbCommand CmdStep { get; set; }

		public UsbCommand CmdRun { get; set; }

		public UsbCommand CmdReadPC { get; set; }

		public UsbCommand CmdWritePC { get; set; }

		public UsbCommand CmdRunToAddr { get; set; }

		public UsbCommand CmdQueryState { get; set; }

		public UsbCommand CmdPause { get; set; }

		public UsbCommand CmdAckOK { get; set; }

		public UsbCommand CmdAckNG { get; set; }

		public UsbCommand CmdSetBreakpoint { get; set; }

		public List<UsbCommand> ReadDataCommandList { get; set; }

		public List<UsbCommand> WriteDataCommandList { get; set; }

		public event EventHandler<EventArgs> OnUpdateValue;

		public event EventHandler<DebugUpdateValueEventArgs> OnUpdatePC;

		public string Name { get { return "DebugerPicc"; } }

		public DebugerPicc() {
			server = new DebugerPiccServer();
			CallInst = new InstItem();
			RetInst = new InstItem();
			server.Debuger = this;
		}

		public virtual void OnStartDebug() {
			// The debug file is generated first, because the code-line and variable lists are then
			// read from the project path with its extension changed to .d.
			server.GenerateDebugFile(ProjectPath);
			server.GenerateCodeLineList(System.IO.Path.ChangeExtension(ProjectPath, ".d"));
			server.GenerateVariableList(System.IO.Path.ChangeExtension(ProjectPath, ".d"));
			server.MachCodes = MachCodes;
			ramReader = new DataReader();
			// Reader updates are re-raised as this object's OnUpdateValue; OnExitDebug detaches
			// this handler again.
			ramReader.OnUpdateValue += RamReader_OnUpdateValue;
			ramReader.CmdAckNG = CmdAckNG;
			ramReader.CmdAckOK = CmdAckOK;
			ramReader.ReadDataCommandList = ReadDataCommandList;
			ramReader.Name = "PiccDebuger";
		}

		protected internal virtual void RamReader_OnUpdateValue(object sender, EventArgs e) {
			if (OnUpdateValue != null) {
				OnUpdateValue(this, e);
			}
		}

		public virtual void OnExitDebug() {
			if (ramReader != null) {
				ramReader.RamReaderExit();
				ramReader.OnUpdateValue -= RamReader_OnUpdateValue;
			}
		}

		public virtual void OnReset() {
			DebugServiceGlobal.DebugOutput(String.Format("Reset:PC AT:[{0:X4}]", CurrentPC));
			// Asks the reader to stop after its current read and waits up to 200 ms for its
			// signal. The wait's result is not checked, so the command below is sent either way;
			// the same pattern opens every control operation.
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			// After the reset the chip is waited on until it stops, then run to the first line of
			// main.
			CmdReset.SendForAck();
			WaitStop();
			RunToMainEntry();
		}

		public virtual void OnRun() {
			DebugServiceGlobal.DebugOutput(String.Format("FreeRun:PC AT:[{0:X4}]", CurrentPC));
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			CmdRun.SendForAck();
			// WaitStop blocks in a modal dialog until the chip reports it stopped or the user
			// pauses it, then reads the new PC.
			WaitStop();
			UpdateValue(true);
		}

		public virtual void OnStepIn() {
			DebugServiceGlobal.DebugOutput(String.Format("StepIn:PC AT:[{0:X4}]", CurrentPC));
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			if (server.RomAddrDictionary.ContainsKey(CurrentPC)) {
				RomAddrItem romAddrItem = server.RomAddrDictionary[CurrentPC];
				if (server.CfileDictionary.ContainsKey(romAddrItem.FilePath)
					&& server.CfileDictionary[romAddrItem.FilePath].LinesDictionary.ContainsKey(romAddrItem.LineNum)) {
					List<uint> romAddrList = server.CfileDictionary[romAddrItem.FilePath].LinesDictionary[romAddrItem.LineNum].RomAddrList;
					for (int i = 0; i < romAddrList.Count + 1; i++) {
						CmdStep.SendForAck();
						CurrentPC = GetPC();
						if (server.RomAddrDictionary.ContainsKey(CurrentPC)) {
							if (server.RomAddrDictionary[CurrentPC].LineNum == romAddrItem.LineNum) {
								continue;
							} else {
								break;
							}
						} else {
							DebugServiceGlobal.WarningOutput(String.Format("File {0},Line:{1} NOT IN TABLE",
								romAddrItem.FilePath, romAddrItem.LineNum));
						}
					}
				} else {
					DebugServiceGlobal.WarningOutput(String.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE,File {1},Line:{2}",
						CurrentPC, romAddrItem.FilePath, romAddrItem.LineNum));
				}
			} else {
				DebugServiceGlobal.WarningOutput(String.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE", CurrentPC));
			}
			UpdateValue(true);
		}

		public virtual void OnStepOver() {
			DebugServiceGlobal.DebugOutput(String.Format("StepOver:PC AT:[{0:X4}]", CurrentPC));
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			if (server.RomAddrDictionary.ContainsKey(CurrentPC)) {
				RomAddrItem romAddrItem = server.RomAddrDictionary[CurrentPC];
				if (server.CfileDictionary.ContainsKey(romAddrItem.FilePath)
					&& server.CfileDictionary[romAddrItem.FilePath].LinesDictionary.ContainsKey(romAddrItem.LineNum)) {
					List<uint> romAddrList = server.CfileDictionary[romAddrItem.FilePath].LinesDictionary[romAddrItem.LineNum].RomAddrList;
					// Iterates once per address of the line, testing the opcode stored at the
					// line's i-th address. A call is run over to CurrentPC + 1 and waited on
					// instead of being stepped into; any other instruction is stepped once. The
					// loop ends when the PC reaches a different known line.
					for (int i = 0; i < romAddrList.Count; i++) {
						if ((server.MachCodes[romAddrList[i]] & CallInst.MaskValue) == CallInst.Value) {
							uint target = CurrentPC + 1;
							// A target at or past MaxRomSize wraps to 0.
							if (target >= MaxRomSize) { target = 0; }
							// The target is sent low byte first and only 16 bits are kept; for
							// example 0x0121 goes out as 0x21, then 0x01.
							CmdRunToAddr.Dat[0] = (byte)(target & 0xFF);
							CmdRunToAddr.Dat[1] = (byte)((target >> 8) & 0xFF);
							CmdRunToAddr.SendForAck();
							WaitStop();
						} else {
							CmdStep.SendForAck();
							CurrentPC = GetPC();
						}
						if (server.RomAddrDictionary.ContainsKey(CurrentPC)) {
							if (server.RomAddrDictionary[CurrentPC].LineNum == romAddrItem.LineNum) {
								continue;
							} else {
								break;
							}
						} else {
							DebugServiceGlobal.WarningOutput(String.Format("File {0},Line:{1} NOT IN TABLE",
								romAddrItem.FilePath, romAddrItem.LineNum));
						}
					}
				} else {
					DebugServiceGlobal.WarningOutput(String.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE,File {1},Line:{2}",
						CurrentPC, romAddrItem.FilePath, romAddrItem.LineNum));
				}
			} else {
				DebugServiceGlobal.WarningOutput(String.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE", CurrentPC));
			}
			UpdateValue(true);
		}

		public virtual void OnStepOut() {
			DebugServiceGlobal.DebugOutput(String.Format("StepOut:PC AT:[{0:X4}]", CurrentPC));
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			if (server.RomAddrDictionary.ContainsKey(CurrentPC)) {
				RomAddrItem romAddrItem = server.RomAddrDictionary[CurrentPC];
				// The function containing the PC is found by the name recorded for that address in
				// the table.
				if (server.FunctionsDictionary.ContainsKey(romAddrItem.FunctionName)) {
					DebugServiceGlobal.DebugOutput(String.Format("StepOut:In Function:{0}", romAddrItem.FunctionName));
					FunctionItem function = server.FunctionsDictionary[romAddrItem.FunctionName];
					DebugServiceGlobal.DebugOutput(function.ToString());
					if (function.RomAddrList.Count > 0) {
						// The last address listed for the function is taken as its exit. The chip
						// runs there and, once stopped, steps once more. A function with no
						// addresses sends nothing and only refreshes the display.
						uint target = function.RomAddrList[function.RomAddrList.Count - 1];
						DebugServiceGlobal.DebugOutput(String.Format("StepOut:Exit Addr:[{0:X4}]", target));
						CmdRunToAddr.Dat[0] = (byte)(target & 0xFF);
						CmdRunToAddr.Dat[1] = (byte)((target >> 8) & 0xFF);
						CmdRunToAddr.SendForAck();
						WaitStop();
						// After stopping at the exit address, one further step moves the PC off it
						// before it is read again.
						CmdStep.SendForAck();
						CurrentPC = GetPC();
					}
				} else {
					DebugServiceGlobal.WarningOutput(String.Format("FUNC:[{0}] NOT FOUND IN TABLE", romAddrItem.FunctionName));
				}
			} else {
				DebugServiceGlobal.WarningOutput(String.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE", CurrentPC));
			}
			UpdateValue(true);
		}

		/// <summary>
		/// Steps one instruction at a time with no step limit; it ends only once the PC is an
		/// address in the table.
		/// </summary>
		protected internal virtual void RunToNextKnowPosition() {
			DebugServiceGlobal.WarningOutput(String.Format("Run To Next Know Position,Current PC AT:{0:X4}", CurrentPC));
			while (!server.RomAddrDictionary.ContainsKey(CurrentPC)) {
				CmdStep.SendForAck();
				CurrentPC = GetPC();
			}
		}

		public virtual void OnRunToLine(String filePath, int lineNum) {
			DebugServiceGlobal.DebugOutput(String.Format("RunToLine:PC AT:[{0:X4}] Destination Line:File[{1}] Line:[{2}]",
				CurrentPC, filePath, lineNum));
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			if (server.CfileDictionary.ContainsKey(filePath) && server.CfileDictionary[filePath].LinesDictionary.ContainsKey(lineNum)) {
				LineItem line = server.CfileDictionary[filePath].LinesDictionary[lineNum];
				// Runs to the line's first address. If the PC already sits on one of the line's
				// addresses, or the line has no code, nothing is sent and only the display is
				// refreshed. An unknown file or line throws instead.
				if (line.RomAddrList.Count > 0 && !line.RomAddrList.Contains(CurrentPC)) {
					uint target = line.RomAddrList[0];
					DebugServiceGlobal.DebugOutput(String.Format("Target Addr:{0:X4}",target));
					CmdRunToAddr.Dat[0] = (byte)(target & 0xFF);
					CmdRunToAddr.Dat[1] = (byte)((target >> 8) & 0xFF);
					CmdRunToAddr.SendForAck();
					WaitStop();
					UpdateValue(true);
					return;
				}
				UpdateValue(true);
			} else {
				DebugServiceGlobal.WarningOutput(String.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE,File {1},Line:{2}",
					CurrentPC, filePath, lineNum));
				throw new Exception(String.Format("Can not run to File:{0} Line:{1}",filePath,lineNum));
			}
		}

		/// <summary>
		/// The reader is paused but not resumed here, so it stays stopped until the next
		/// UpdateValue.
		/// </summary>
		public virtual void OnSetBreakpoint() {
			DebugServiceGlobal.DebugOutput("SetBreakpoint:");
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			CmdSetBreakpoint.SendForAck();
		}

		/// <summary>
		/// Runs to the first entry of main's line list. A main with no lines does nothing, and a
		/// missing main throws.
		/// </summary>
		protected internal virtual void RunToMainEntry() {
			if (server.FunctionsDictionary.ContainsKey("main")) {
				FunctionItem function = server.FunctionsDictionary["main"];
				if (function.LineNumList.Count > 0) {
					DebugServiceGlobal.DebugOutput(String.Format("MainEntry:Target:File:{0} Line:{1}"
					, function.FilePath, function.LineNumList[0]));
					OnRunToLine(function.FilePath, function.LineNumList[0]);
				}
			} else {
				throw new Exception("Main Entry not found");
			}
		}

		/// <summary>
		/// The PC is read only after the modal dialog closes, whether the chip stopped by itself or
		/// was paused by the user.
		/// </summary>
		protected internal virtual void WaitStop() {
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
		/// A PC outside the table is first stepped to the next known address, so OnUpdatePC gets a
		/// mapped file and line. The event is raised only when updatePC is true, and then the
		/// reader is resumed.
		/// </summary>
		protected internal virtual void UpdateValue(bool updatePC) {
			if (!server.RomAddrDictionary.ContainsKey(CurrentPC)) { RunToNextKnowPosition(); }
			if (updatePC) {
				if (server.RomAddrDictionary.ContainsKey(CurrentPC)) {
					RomAddrItem romAddrItem = server.RomAddrDictionary[CurrentPC];
					if (OnUpdatePC != null) {
						OnUpdatePC(this,
							new DebugUpdateValueEventArgs(romAddrItem.FilePath, CurrentPC, romAddrItem.LineNum));
					}
				} else {
					DebugServiceGlobal.WarningOutput(String.Format("PC VALUE:[{0:X4}] NOT FOUND IN TABLE", CurrentPC));
				}
			}
			// Clearing stopReadNext and setting startReadData lets the reader resume the reads it
			// paused for the command.
			ramReader.stopReadNext = false;
			ramReader.startReadData.Set();
		}

		public void UpdateValues(bool updatePC) {
			UpdateValue(updatePC);
		}

		/// <summary>
		/// Sends both PC register addresses and builds the PC from two reply bytes, ReadBuf[6] as
		/// high and ReadBuf[5] as low; for example 0x01 and 0x2A give 0x012A. The reply is
		/// acknowledged before the range check, and a PC above MaxRomSize throws. The reader is
		/// paused here but not resumed.
		/// </summary>
		protected internal virtual uint GetPC() {
			UInt32 pc = 0;
			DebugServiceGlobal.DebugOutput(String.Format("GetPC:OLD PC AT:[{0:X4}] PC_ADDR_H:[{1:X4}] PC_ADDR_L:[{2:X4}]",
				this.CurrentPC
				, this.PCAddrH
				, this.PCAddrL
				));
			ramReader.stopReadNext = true;
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			CmdReadPC.Dat[0] = (byte)(PCAddrL & 0xFF);
			CmdReadPC.Dat[1] = (byte)((PCAddrL >> 8) & 0xFF);
			CmdReadPC.Dat[2] = (byte)((PCAddrL >> 16) & 0xFF);
			CmdReadPC.Dat[3] = (byte)((PCAddrL >> 24) & 0xFF);
			CmdReadPC.Dat[4] = (byte)((PCAddrH) & 0xFF);
			CmdReadPC.Dat[5] = (byte)((PCAddrH >> 8) & 0xFF);
			CmdReadPC.Dat[6] = (byte)((PCAddrH >> 16) & 0xFF);
			CmdReadPC.Dat[7] = (byte)((PCAddrH >> 24) & 0xFF);
			CmdReadPC.SendForData();
			pc = (UInt32)((CmdReadPC.ReadBuf[6] << 8) | CmdReadPC.ReadBuf[5]);
			DebugServiceGlobal.DebugOutput(String.Format("NEW PC at:[{0:X4}]", pc));
			CmdAckOK.Send(false);
			if (pc > MaxRomSize) {
				String message = String.Format("Error:Invalid PC:[{0:X4}],PC Value Overflow", pc);
				DebugServiceGlobal.ErrorOutput(message);
				throw new Exception(message);
			}
			return pc;
		}

		/// <summary>
		/// Returns -1 for an address with no entry, as GetPCFile returns null.
		/// </summary>
		public virtual int GetPCLineNum(uint pcValue) {
			if (server.RomAddrDictionary.ContainsKey(pcValue)) {
				return server.RomAddrDictionary[pcValue].LineNum;
			} else {
				return -1;
			}
		}

		public virtual String GetPCFile(uint pcValue) {
			if (server.RomAddrDictionary.ContainsKey(pcValue)) {
				return server.RomAddrDictionary[pcValue].FilePath;
			} else {
				return null;
			}
		}

		/// <summary>
		/// Maps each breakpoint to the first address of its line. Breakpoints on unknown files,
		/// unknown lines or lines without code are skipped, so the result can be shorter than the
		/// input.
		/// </summary>
		public virtual List<uint> GetBreakpointAddrs(List<Breakpoint> breakpoints) {
			List<uint> addrs = new List<uint>();
			for (int i = 0; i < breakpoints.Count; i++) {
				if (server.CfileDictionary.ContainsKey(breakpoints[i].FilePath)) {
					FileItem fileItem = server.CfileDictionary[breakpoints[i].FilePath];
					if (fileItem.LinesDictionary.ContainsKey(breakpoints[i].LineNum)) {
						LineItem lineItem = fileItem.LinesDictionary[breakpoints[i].LineNum];
						if (lineItem.RomAddrList.Count > 0) {
							addrs.Add(lineItem.RomAddrList[0]);
						}
					}
				}
			}
			return addrs;
		}
	}
}
