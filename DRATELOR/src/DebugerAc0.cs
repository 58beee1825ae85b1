/*
 * Builds a debugger whose engine is a DebugerAsm and whose symbols come from SymbolManagerAsm.
 */
using DebugService;
using DebugSymbols;
using System.Windows.Forms;



namespace DRATELOR
{
    public class DebugerAc0 : AbstractDebuger
    {

        public DebugerAc0()
        {
            this.Debuger = new DebugerAsm();
            this.Symbols = new SymbolManagerAsm();
        }
    }
}
