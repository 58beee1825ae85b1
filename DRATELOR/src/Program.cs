using System;
using System.Windows.Forms;

namespace DRATELOR
{
    /// <summary>
    /// Entry point of DRATELOR.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main window; the documents, compiler and debugger reach the windows through it.
        /// </summary>
        public static FormMain mainForm;

        /// <summary>
        /// True when the Debug menu's Disassembly item is checked: the debugger then steps the
        /// downloaded code word by word instead of the source lines.
        /// </summary>
        public static bool IsDisassemblyDebuger { get; set; }

        /// <summary>
        /// Runs the main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            mainForm = new FormMain();
            Application.Run(mainForm);
        }
    }
}
