using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DebugService;

namespace DRATELOR
{
    /// <summary>
    /// The Debug menu, the View menu's RAM and SFR items and the debug session they drive.
    /// </summary>
    public partial class FormMain
    {
        /// <summary>
        /// The debugger of the running session, null when none runs.
        /// </summary>
        private AbstractDebuger debugger;

        private ToolStripMenuItem menuDebugStart;
        private ToolStripMenuItem menuDebugStop;
        private ToolStripMenuItem menuDebugReset;
        private ToolStripMenuItem menuDebugRun;
        private ToolStripMenuItem menuDebugStepIn;
        private ToolStripMenuItem menuDebugStepOver;
        private ToolStripMenuItem menuDebugStepOut;
        private ToolStripMenuItem menuDebugRunToCursor;
        private ToolStripMenuItem menuDebugToggleBreakpoint;
        private ToolStripMenuItem menuDebugDisassembly;

        private FormRamView ramView;
        private FormSfrView sfrView;

        partial void InitDebugMenu(MenuStrip menu)
        {
            ToolStripMenuItem menuDebug = new ToolStripMenuItem("&Debug");
            menuDebugStart = AddMenu(menuDebug.DropDownItems, "&Start", (s, e) => DoStartDebug());
            menuDebugStop = AddMenu(menuDebug.DropDownItems, "S&top", (s, e) => DebugAction(() => debugger.ExitDebug()));
            menuDebugReset = AddMenu(menuDebug.DropDownItems, "R&eset", (s, e) => DebugAction(() => debugger.Reset()));
            menuDebug.DropDownItems.Add(new ToolStripSeparator());
            menuDebugRun = AddMenu(menuDebug.DropDownItems, "&Run", (s, e) => DebugAction(() => debugger.Run()));
            menuDebugStepIn = AddMenu(menuDebug.DropDownItems, "Step &In", (s, e) => DebugAction(() => debugger.StepIn()));
            menuDebugStepOver = AddMenu(menuDebug.DropDownItems, "Step &Over", (s, e) => DebugAction(() => debugger.StepOver()));
            menuDebugStepOut = AddMenu(menuDebug.DropDownItems, "Step O&ut", (s, e) => DebugAction(() => debugger.StepOut()));
            menuDebugRunToCursor = AddMenu(menuDebug.DropDownItems, "Run To &Cursor",
                (s, e) => DebugAction(() => debugger.RunToLine(ActiveDocument.FilePath, ActiveDocument.Editor.CaretLine)));
            menuDebug.DropDownItems.Add(new ToolStripSeparator());
            menuDebugToggleBreakpoint = AddMenu(menuDebug.DropDownItems, "Toggle &Breakpoint",
                (s, e) => ActiveDocument.Editor.ToggleBreakpoint(ActiveDocument.Editor.CaretLine));
            menuDebugDisassembly = AddMenu(menuDebug.DropDownItems, "&Disassembly", menuDebugDisassembly_Click);
            menuDebugDisassembly.Checked = Program.IsDisassemblyDebuger;

            menuDebugRun.ShortcutKeys = Keys.F5;
            menuDebugStepIn.ShortcutKeys = Keys.F11;
            menuDebugStepOver.ShortcutKeys = Keys.F10;
            menuDebugStepOut.ShortcutKeys = Keys.Shift | Keys.F11;

            // The Debug menu goes before View, so the order is File, Project, Build, Debug, View.
            ToolStripMenuItem menuView = FindMenu(menu, "View");
            int index = menuView != null ? menu.Items.IndexOf(menuView) : menu.Items.Count;
            menu.Items.Insert(index, menuDebug);

            if (menuView != null)
            {
                AddMenu(menuView.DropDownItems, "&RAM", (s, e) => ShowRamView());
                AddMenu(menuView.DropDownItems, "S&FR", (s, e) => ShowSfrView());
            }

            menuDebug.DropDownOpening += (s, e) => UpdateDebugMenu();
            this.MdiChildActivate += (s, e) => UpdateDebugMenu();
            DocFormManager.OnDocumentFormOpened += DocFormManager_DebugDocumentFormOpened;
            this.FormClosing += (s, e) => { if (debugger != null) DebugAction(() => debugger.ExitDebug()); };
            UpdateDebugMenu();
        }

        private static ToolStripMenuItem FindMenu(MenuStrip menu, string text)
        {
            foreach (ToolStripItem item in menu.Items)
            {
                if (item is ToolStripMenuItem && item.Text.Replace("&", "") == text)
                {
                    return (ToolStripMenuItem)item;
                }
            }
            return null;
        }

        /// <summary>
        /// Enables the Debug items that apply: Start with a project that has a chip and no session,
        /// the session's items while debugging, Run To Cursor also needs a document, Toggle
        /// Breakpoint only a document.
        /// </summary>
        private void UpdateDebugMenu()
        {
            bool debugging = debugger != null;
            bool hasDocument = ActiveDocument != null;

            menuDebugStart.Enabled = !debugging && PrjManager.CurProject != null && PrjManager.CurProject.CurChip != null;
            menuDebugStop.Enabled = debugging;
            menuDebugReset.Enabled = debugging;
            menuDebugRun.Enabled = debugging;
            menuDebugStepIn.Enabled = debugging;
            menuDebugStepOver.Enabled = debugging;
            menuDebugStepOut.Enabled = debugging;
            menuDebugRunToCursor.Enabled = debugging && hasDocument;
            menuDebugToggleBreakpoint.Enabled = hasDocument;
            menuDebugDisassembly.Checked = Program.IsDisassemblyDebuger;
        }

        /// <summary>
        /// Follows the breakpoints of every document window, those opened later included.
        /// </summary>
        private void DocFormManager_DebugDocumentFormOpened(object sender, EventArgs e)
        {
            foreach (Form child in this.MdiChildren)
            {
                FormDocument form = child as FormDocument;
                if (form != null)
                {
                    // Removed first so a window is not subscribed twice.
                    form.Editor.BreakpointChanged -= Editor_BreakpointChanged;
                    form.Editor.BreakpointChanged += Editor_BreakpointChanged;
                }
            }
        }

        private void Editor_BreakpointChanged(object sender, EventArgs e)
        {
            if (debugger != null)
            {
                DebugAction(DoDownloadBreakpoints);
            }
        }

        private void menuDebugDisassembly_Click(object sender, EventArgs e)
        {
            Program.IsDisassemblyDebuger = !Program.IsDisassemblyDebuger;
            menuDebugDisassembly.Checked = Program.IsDisassemblyDebuger;
        }

        /// <summary>
        /// Starts a session on the open project: the chip's debugger downloads the code, the open
        /// documents get the debugger, the breakpoints go to the device and the chip is reset.
        /// </summary>
        public void DoStartDebug()
        {
            Project project = PrjManager.CurProject;
            AbstractDebuger newDebugger = project.CurChip.CreateDebuger();
            newDebugger.PrjManager = PrjManager;
            newDebugger.OnUpdatePC += Debugger_OnUpdatePC;
            newDebugger.OnDebugExit += Debugger_OnDebugExit;

            if (!DebugAction(newDebugger.StartDebug))
            {
                return;
            }
            debugger = newDebugger;

            foreach (HsDocument doc in project.GetFiles(null))
            {
                doc.OnNewDebuger(debugger);
            }
            if (ramView != null)
            {
                ramView.SetDebuger(debugger);
            }
            if (sfrView != null)
            {
                sfrView.SetDebuger(debugger);
            }
            UpdateDebugMenu();

            if (DebugAction(DoDownloadBreakpoints))
            {
                DebugAction(() => debugger.Reset());
            }
        }

        /// <summary>
        /// Sends the breakpoints of the project's open editors and of the disassembly window to the
        /// device: count, then 2-byte LE addresses.
        /// </summary>
        public void DoDownloadBreakpoints()
        {
            if (debugger == null)
            {
                return;
            }

            List<Breakpoint> srcList = new List<Breakpoint>();
            foreach (BPInfo info in PrjManager.CurProject.FileManager.GetBPInfo())
            {
                srcList.Add(new Breakpoint { FilePath = info.FilePath, LineNum = info.LineNum });
            }
            // The disassembly window is the open window of the disassembly debugger's file (the .dis
            // it writes or the .lst it reads); that debugger drops the breakpoints of other files.
            List<Breakpoint> disList = new List<Breakpoint>();
            foreach (Form child in this.MdiChildren)
            {
                FormDocument form = child as FormDocument;
                if (form != null && form.FilePath != null)
                {
                    foreach (int line in form.Editor.GetAllBreakpoints())
                    {
                        disList.Add(new Breakpoint { FilePath = form.FilePath, LineNum = line });
                    }
                }
            }

            List<uint> addrs = debugger.GetBreakpointAddrs(srcList, disList);

            byte[] dat = Commands.CmdSetBreakpoint.Dat;
            Array.Clear(dat, 0, dat.Length);
            dat[0] = (byte)addrs.Count;
            for (int i = 0; i < addrs.Count; i++)
            {
                dat[1 + i * 2] = (byte)(addrs[i] & 0xFF);
                dat[2 + i * 2] = (byte)((addrs[i] >> 8) & 0xFF);
            }
            debugger.Debuger.OnSetBreakpoint();
        }

        /// <summary>
        /// Runs a debugger call; an exception is shown and written to the debug page instead of
        /// thrown. Returns whether the call succeeded.
        /// </summary>
        private bool DebugAction(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception ex)
            {
                MessageInfo.AddDebugString(ex.Message);
                MessageBox.Show(ex.Message, "Debug", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void Debugger_OnUpdatePC(object sender, DebugUpdateValueEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<DebugUpdateValueEventArgs>(Debugger_OnUpdatePC), sender, e);
                return;
            }

            // A window opened here missed the debugger handed out at the start, so it gets it
            // now and clears its mark when the session ends or moves to another file.
            FormDocument form = DocFormManager.FindDocumentForm(e.FilePath);
            if (form == null)
            {
                form = DocFormManager.ShowDocument(e.FilePath);
                form.OnNewDebuger(debugger);
            }
            form.Editor.SetCurrentLine(e.Line);
        }

        private void Debugger_OnDebugExit(object sender, DebugEventArgs e)
        {
            debugger = null;
            if (ramView != null)
            {
                ramView.SetDebuger(null);
            }
            if (sfrView != null)
            {
                sfrView.SetDebuger(null);
            }
            UpdateDebugMenu();
        }

        private void ShowRamView()
        {
            if (ramView == null)
            {
                ramView = new FormRamView();
                ramView.Owner = this;
                ramView.SetDebuger(debugger);
            }
            ramView.Show();
            ramView.BringToFront();
        }

        private void ShowSfrView()
        {
            if (sfrView == null)
            {
                sfrView = new FormSfrView();
                sfrView.Owner = this;
                sfrView.SetDebuger(debugger);
            }
            sfrView.Show();
            sfrView.BringToFront();
        }
    }
}
