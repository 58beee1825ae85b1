using System.IO;

namespace DebugService
{
	/// <summary>
	/// Debugs the downloaded code word by word. OnStartDebug writes "&lt;project&gt;.dis", a marker
	/// line and then one "\tADDR:\tCODE\tDW CODE" row per word of MachCodes, and maps each address
	/// to its line in that file: address a is on line a + 2.
	/// </summary>
	public class DebugerDisassembly : DebugerAsm
	{
		/// <summary>
		/// The marker line that starts the disassembly rows.
		/// </summary>
		public const string DisassemblyMarker = "; begin disassembly code";

		/// <summary>
		/// A debugger with an empty address table until OnStartDebug.
		/// </summary>
		public DebugerDisassembly()
		{
			server = new DebugAsmServerSn8c();
		}

		/// <summary>
		/// Writes the disassembly file, maps its rows and starts the RAM reader. A ramReader set
		/// before (the source debugger's) is kept, so one reader serves both debuggers.
		/// </summary>
		public override void OnStartDebug()
		{
			string disFile = PrepareDisassemblyFile();
			server = new DebugAsmServerSn8c();
			server.GenerateDebugLineList(disFile);
			if (ramReader == null)
			{
				ramReader = new DataReader();
				ramReader.OnUpdateValue += RamReader_OnUpdateValue;
				ramReader.CmdAckNG = CmdAckNG;
				ramReader.CmdAckOK = CmdAckOK;
				ramReader.ReadDataCommandList = ReadDataCommandList;
				ramReader.Name = "DisassemblyDebuger";
			}
		}

		/// <summary>
		/// Writes "&lt;project&gt;.dis" from MachCodes and returns its path.
		/// </summary>
		protected virtual string PrepareDisassemblyFile()
		{
			string disFile = Path.ChangeExtension(ProjectPath, ".dis");
			using (StreamWriter sw = new StreamWriter(disFile, false))
			{
				sw.WriteLine(DisassemblyMarker);
				for (int addr = 0; addr < MachCodes.Length; addr++)
				{
					sw.WriteLine("\t{0:X4}:\t{1:X4}\tDW {1:X4}", addr, MachCodes[addr]);
				}
			}
			return disFile;
		}
	}
}
