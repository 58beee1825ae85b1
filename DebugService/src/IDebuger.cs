using System;
using System.Collections.Generic;

namespace DebugService
{
	/// <summary>
	/// A debug engine: the settings the IDE hands in, the run-control actions and the events that
	/// report the current position and new values.
	/// </summary>
	public interface IDebuger
	{
		/// <summary>Path of the project file; the listing and debug files sit beside it.</summary>
		string ProjectPath { get; set; }
		/// <summary>The downloaded code words, indexed by address.</summary>
		uint[] MachCodes { get; set; }
		/// <summary>Highest valid code address.</summary>
		int MaxRomSize { get; set; }
		/// <summary>Address the chip starts at after reset.</summary>
		uint ResetAddr { get; set; }
		/// <summary>Address of the PC low register.</summary>
		uint PCAddrL { get; set; }
		/// <summary>Address of the PC high register.</summary>
		uint PCAddrH { get; set; }
		/// <summary>The PC last read from the device.</summary>
		uint CurrentPC { get; set; }
		/// <summary>Pattern of a call instruction.</summary>
		InstItem CallInst { get; set; }
		/// <summary>Pattern of a return instruction.</summary>
		InstItem RetInst { get; set; }
		/// <summary>Reset command.</summary>
		UsbCommand CmdReset { get; set; }
		/// <summary>Single step command.</summary>
		UsbCommand CmdStep { get; set; }
		/// <summary>Run command.</summary>
		UsbCommand CmdRun { get; set; }
		/// <summary>Read PC command.</summary>
		UsbCommand CmdReadPC { get; set; }
		/// <summary>Write PC command.</summary>
		UsbCommand CmdWritePC { get; set; }
		/// <summary>Run to address command.</summary>
		UsbCommand CmdRunToAddr { get; set; }
		/// <summary>Pause command.</summary>
		UsbCommand CmdPause { get; set; }
		/// <summary>Host ack OK of a data reply.</summary>
		UsbCommand CmdAckOK { get; set; }
		/// <summary>Host ack NG of a data reply.</summary>
		UsbCommand CmdAckNG { get; set; }
		/// <summary>Query run state command.</summary>
		UsbCommand CmdQueryState { get; set; }
		/// <summary>Set breakpoints command.</summary>
		UsbCommand CmdSetBreakpoint { get; set; }
		/// <summary>The RAM read commands of one read round.</summary>
		List<UsbCommand> ReadDataCommandList { get; set; }

		/// <summary>Raised with the file, line and PC where the target stopped.</summary>
		event EventHandler<DebugUpdateValueEventArgs> OnUpdatePC;
		/// <summary>Raised after the RAM values were read.</summary>
		event EventHandler<EventArgs> OnUpdateValue;

		/// <summary>Builds the address tables and starts the RAM reader.</summary>
		void OnStartDebug();
		/// <summary>Ends the RAM reader.</summary>
		void OnExitDebug();
		/// <summary>Resets the target.</summary>
		void OnReset();
		/// <summary>Runs the target until it stops.</summary>
		void OnRun();
		/// <summary>Steps one source line, into calls.</summary>
		void OnStepIn();
		/// <summary>Steps one source line, over calls.</summary>
		void OnStepOver();
		/// <summary>Runs out of the current function.</summary>
		void OnStepOut();
		/// <summary>Runs to the first address of a source line.</summary>
		void OnRunToLine(string filePath, int line);
		/// <summary>Sends CmdSetBreakpoint.</summary>
		void OnSetBreakpoint();
		/// <summary>Reports the position (when updatePC) and starts a RAM read round.</summary>
		void UpdateValues(bool updatePC);
		/// <summary>The addresses of the breakpoints' lines; unknown ones are dropped.</summary>
		List<uint> GetBreakpointAddrs(List<Breakpoint> breakpoints);
	}
}
