using System;
using System.IO;
using System.Windows.Forms;
using DebugService;
using ZGuiLib.Controls;

namespace DRATELOR
{
    /// <summary>
    /// A document window (MDI child of the main window) editing one file, or an untitled text.
    /// </summary>
    public class FormDocument : Form
    {
        private DateTime fileTime;
        private AbstractDebuger debuger;

        /// <summary>
        /// The editor filling the window.
        /// </summary>
        public DocumentEditor Editor { get; private set; }

        /// <summary>
        /// The file shown; null for an untitled document.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// False after an edit until the document is saved.
        /// </summary>
        public bool Saved { get; private set; }

        /// <summary>
        /// The manager listing this window; closing the window removes it from there.
        /// </summary>
        public DocumentFormManager FormManager { get; set; }

        /// <summary>
        /// Creates the window and its editor.
        /// </summary>
        public FormDocument()
        {
            Editor = new DocumentEditor();
            Editor.Dock = DockStyle.Fill;
            Editor.TextChanged += (s, e) => Saved = false;
            this.Controls.Add(Editor);
            this.Size = new System.Drawing.Size(640, 420);
            Saved = true;
        }

        /// <summary>
        /// Loads the file into the editor and shows the window.
        /// </summary>
        public void LoadAndShowFile(string filePath)
        {
            FilePath = filePath;
            this.Text = Path.GetFileName(filePath);
            ReadFile();
            ShowInMainWindow();
        }

        /// <summary>
        /// Shows the window with an empty untitled text; saving it asks for a path.
        /// </summary>
        public void OnNewDocument()
        {
            FilePath = null;
            Editor.Text = "";
            Saved = true;
            ShowInMainWindow();
        }

        /// <summary>
        /// Writes the editor's text to the file; an untitled document asks for a path first (and
        /// stays unsaved when that is cancelled).
        /// </summary>
        public void SaveDocument()
        {
            if (FilePath == null)
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = "C files (*.c;*.h)|*.c;*.h|All files (*.*)|*.*";
                    dlg.DefaultExt = "c";
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    FilePath = dlg.FileName;
                    this.Text = Path.GetFileName(FilePath);
                    // Mono repaints an MDI child's caption only when the window changes size.
                    this.Width += 1;
                    this.Width -= 1;
                }
            }

            File.WriteAllText(FilePath, Editor.Text);
            fileTime = File.GetLastWriteTimeUtc(FilePath);
            Saved = true;
        }

        /// <summary>
        /// Reads the file again when it changed on disk since it was loaded or saved.
        /// </summary>
        public void Reload()
        {
            if (FilePath != null && File.Exists(FilePath) && File.GetLastWriteTimeUtc(FilePath) != fileTime)
            {
                ReadFile();
            }
        }

        /// <summary>
        /// Shows the debugger's current line while it is in this file; cleared when the debug
        /// session ends.
        /// </summary>
        public void OnNewDebuger(AbstractDebuger debuger)
        {
            DetachDebuger();
            this.debuger = debuger;
            debuger.OnUpdatePC += Debuger_OnUpdatePC;
            debuger.OnDebugExit += Debuger_OnDebugExit;
        }

        private void Debuger_OnUpdatePC(object sender, DebugUpdateValueEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => Debuger_OnUpdatePC(sender, e)));
                return;
            }

            if (e.FilePath == FilePath)
            {
                Editor.SetCurrentLine(e.Line);
            }
            else
            {
                Editor.ClearCurrentLine();
            }
        }

        private void Debuger_OnDebugExit(object sender, DebugEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => Debuger_OnDebugExit(sender, e)));
                return;
            }

            DetachDebuger();
            Editor.ClearCurrentLine();
        }

        private void DetachDebuger()
        {
            if (debuger != null)
            {
                debuger.OnUpdatePC -= Debuger_OnUpdatePC;
                debuger.OnDebugExit -= Debuger_OnDebugExit;
                debuger = null;
            }
        }

        private void ReadFile()
        {
            fileTime = File.GetLastWriteTimeUtc(FilePath);
            Editor.Text = File.ReadAllText(FilePath);
            Saved = true;
        }

        private void ShowInMainWindow()
        {
            if (Program.mainForm != null && Program.mainForm.IsMdiContainer)
            {
                this.MdiParent = Program.mainForm;
            }
            this.Show();
        }

        /// <summary>
        /// Takes the window out of its manager once, whether it is closed or only disposed.
        /// </summary>
        private void RemoveFromManager()
        {
            DetachDebuger();
            DocumentFormManager manager = FormManager;
            if (manager != null)
            {
                FormManager = null;
                manager.RemoveDocumentForm(this);
            }
        }

        /// <summary>
        /// Closing removes the window from FormManager.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            RemoveFromManager();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// A window closed before it was ever shown is only disposed; it leaves FormManager too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveFromManager();
            }
            base.Dispose(disposing);
        }
    }
}
