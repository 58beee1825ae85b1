/*
 * Specialises the assembly debugger by giving it the SN8C address server.
 */
using System.Windows.Forms;

namespace DebugService {
	public class DebugerSn8c : DebugerAsm {
		public string Name { get { return "DebugerSn8c"; } }

		public DebugerSn8c() {
			server = new DebugAsmServerSn8c();
		}
	};
}
