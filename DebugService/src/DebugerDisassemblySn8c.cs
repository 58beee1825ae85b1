using System.IO;

namespace DebugService
{
	/// <summary>
	/// The disassembly debugger on the disassembly section of the compiler's "&lt;project&gt;.lst".
	/// </summary>
	public class DebugerDisassemblySn8c : DebugerDisassembly
	{
		/// <summary>
		/// A debugger with an empty address table until OnStartDebug.
		/// </summary>
		public DebugerDisassemblySn8c()
		{
		}

		/// <summary>
		/// The listing itself; nothing is written.
		/// </summary>
		protected override string PrepareDisassemblyFile()
		{
			return Path.ChangeExtension(ProjectPath, ".lst");
		}
	}
}
