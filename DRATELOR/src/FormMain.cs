using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DRATELOR.Chips;
using DRATELOR.ConfigForms;

namespace DRATELOR
{
    /// <summary>
    /// The main window: an MDI container for the documents, with the project file list, the menus
    /// and the message window.
    /// </summary>
    public partial class FormMain : Form
    {
        private MenuStrip menuMain;
        private ListView listViewProject;

        /// <summary>
        /// The open document windows.
        /// </summary>
        public DocumentFormManager DocFormManager { get; private set; }

        /// <summary>
        /// The open project (PrjManager.CurProject, null when none is open).
        /// </summary>
        public ProjectManager PrjManager { get; private set; }

        /// <summary>
        /// Compiles the open project; FormMain.Build.cs wires it.
        /// </summary>
        public CompilerManager CompileManager { get; private set; }

        /// <summary>
        /// The message window with the output, find in files, debug and error pages.
        /// </summary>
        public FormMessageInfo MessageInfo { get; private set; }

        /// <summary>
        /// The active document window, or null.
        /// </summary>
        public FormDocument ActiveDocument
        {
            get { return this.ActiveMdiChild as FormDocument; }
        }

        /// <summary>
        /// Creates the main window, its menus and its managers.
        /// </summary>
        public FormMain()
        {
            this.Text = "DRATELOR";
            this.IsMdiContainer = true;
            this.Size = new Size(1024, 720);
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);

            DocFormManager = new DocumentFormManager();
            PrjManager = new ProjectManager();
            CompileManager = new CompilerManager();
            MessageInfo = new FormMessageInfo(this, "Output");

            listViewProject = new ListView();
            listViewProject.View = View.Details;
            listViewProject.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listViewProject.Columns.Add("Project files", 196);
            listViewProject.FullRowSelect = true;
            listViewProject.MultiSelect = false;
            listViewProject.HideSelection = false;
            listViewProject.Dock = DockStyle.Left;
            listViewProject.Width = 200;
            listViewProject.DoubleClick += listViewProject_DoubleClick;
            this.Controls.Add(listViewProject);

            menuMain = new MenuStrip();
            this.MainMenuStrip = menuMain;
            this.Controls.Add(menuMain);

            ToolStripMenuItem menuFile = AddMenu(menuMain.Items, "&File");
            AddMenu(menuFile.DropDownItems, "&New", (s, e) => DocFormManager.NewDocument());
            AddMenu(menuFile.DropDownItems, "&Open...", menuFileOpen_Click);
            AddMenu(menuFile.DropDownItems, "&Save", (s, e) => { if (ActiveDocument != null) ActiveDocument.SaveDocument(); });
            AddMenu(menuFile.DropDownItems, "Close &All", (s, e) => DocFormManager.CloseAllForm());
            menuFile.DropDownItems.Add(new ToolStripSeparator());
            AddMenu(menuFile.DropDownItems, "E&xit", (s, e) => this.Close());

            ToolStripMenuItem menuProject = AddMenu(menuMain.Items, "&Project");
            AddMenu(menuProject.DropDownItems, "&New...", menuProjectNew_Click);
            AddMenu(menuProject.DropDownItems, "&Open...", menuProjectOpen_Click);
            AddMenu(menuProject.DropDownItems, "&Save", (s, e) => { if (PrjManager.CurProject != null) PrjManager.Save(); });
            menuProject.DropDownItems.Add(new ToolStripSeparator());
            AddMenu(menuProject.DropDownItems, "&Add File...", menuProjectAddFile_Click);
            AddMenu(menuProject.DropDownItems, "New &File...", menuProjectNewFile_Click);
            AddMenu(menuProject.DropDownItems, "&Remove File", menuProjectRemoveFile_Click);
            menuProject.DropDownItems.Add(new ToolStripSeparator());
            AddMenu(menuProject.DropDownItems, "&Chip...", (s, e) => { if (CheckProject()) DoChangeChip(PrjManager.CurProject); });
            AddMenu(menuProject.DropDownItems, "Chip C&onfig...", (s, e) => { if (CheckProject()) DoChipConfig(PrjManager.CurProject); });

            ToolStripMenuItem menuView = AddMenu(menuMain.Items, "&View");
            AddMenu(menuView.DropDownItems, "&Output", (s, e) => MessageInfo.ShowWindow(true));

            ToolStripMenuItem menuSearch = AddMenu(menuMain.Items, "&Search");
            AddMenu(menuSearch.DropDownItems, "Find in &Files...", menuSearchFindInFiles_Click);

            InitBuildMenu(menuMain);
            InitDebugMenu(menuMain);

            this.Activated += (s, e) => DocFormManager.CheckReload();
            this.FormClosing += (s, e) => { if (!e.Cancel) PrjManager.Close(); };
            this.Shown += FormMain_Shown;
        }

        /// <summary>
        /// Adds the Build menu (FormMain.Build.cs).
        /// </summary>
        partial void InitBuildMenu(MenuStrip menu);

        /// <summary>
        /// Adds the Debug menu (FormMain.Debug.cs).
        /// </summary>
        partial void InitDebugMenu(MenuStrip menu);

        private static ToolStripMenuItem AddMenu(ToolStripItemCollection items, string text, EventHandler click = null)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            if (click != null)
            {
                item.Click += click;
            }
            items.Add(item);
            return item;
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            // The message window floats over the lower part of the main window.
            MessageInfo.StartPosition = FormStartPosition.Manual;
            MessageInfo.Location = new Point(this.Left + listViewProject.Width, this.Bottom - MessageInfo.Height);
            MessageInfo.Width = this.Width - listViewProject.Width;
            MessageInfo.ShowWindow(true);
        }

        private bool CheckProject()
        {
            if (PrjManager.CurProject == null)
            {
                MessageBox.Show("No project is open.", "DRATELOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lists the open project's files and shows the project in the title.
        /// </summary>
        public void RefreshProjectList()
        {
            listViewProject.Items.Clear();
            Project project = PrjManager.CurProject;

            if (project == null)
            {
                this.Text = "DRATELOR";
                return;
            }

            foreach (HsDocument doc in project.GetFiles(null))
            {
                ListViewItem item = new ListViewItem(Path.GetFileName(doc.Path));
                item.Tag = doc.Path;
                item.ToolTipText = doc.Path;
                listViewProject.Items.Add(item);
            }

            this.Text = string.Format("DRATELOR - {0}{1}", project.ProjectPath,
                project.CurChip != null ? " [" + project.CurChip.Name + "]" : "");
        }

        /// <summary>
        /// Path of the file selected in the project list, or null.
        /// </summary>
        internal string SelectedProjectFile
        {
            get
            {
                return listViewProject.SelectedItems.Count > 0 ? (string)listViewProject.SelectedItems[0].Tag : null;
            }
        }

        private void listViewProject_DoubleClick(object sender, EventArgs e)
        {
            string path = SelectedProjectFile;
            if (path != null)
            {
                DocFormManager.ShowDocument(path);
            }
        }

        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "C files (*.c;*.h)|*.c;*.h|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    DocFormManager.ShowDocument(dlg.FileName);
                }
            }
        }

        private void menuProjectNew_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "DRATELOR project (*.hsprj)|*.hsprj";
                dlg.DefaultExt = "hsprj";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    DoNewProject(dlg.FileName);
                }
            }
        }

        private void menuProjectOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "DRATELOR project (*.hsprj)|*.hsprj";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    DoOpenProject(dlg.FileName);
                }
            }
        }

        private void menuProjectAddFile_Click(object sender, EventArgs e)
        {
            if (!CheckProject())
            {
                return;
            }
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "C files (*.c;*.h)|*.c;*.h|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    DoAddFile(dlg.FileName);
                }
            }
        }

        private void menuProjectNewFile_Click(object sender, EventArgs e)
        {
            if (!CheckProject())
            {
                return;
            }
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "C files (*.c;*.h)|*.c;*.h|All files (*.*)|*.*";
                dlg.DefaultExt = "c";
                dlg.OverwritePrompt = false;
                dlg.InitialDirectory = PrjManager.CurProject.FileManager.DiskDirectory;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        DoNewFile(dlg.FileName);
                    }
                    catch (IOException ex)
                    {
                        MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void menuProjectRemoveFile_Click(object sender, EventArgs e)
        {
            string path = SelectedProjectFile;
            if (CheckProject() && path != null)
            {
                DoRemoveFile(path);
            }
        }

        private void menuSearchFindInFiles_Click(object sender, EventArgs e)
        {
            if (!CheckProject())
            {
                return;
            }
            string text = AskText("Find in Files", "Find what:");
            if (!string.IsNullOrEmpty(text))
            {
                DoFindInFiles(text);
            }
        }

        /// <summary>
        /// Closes the open project and creates a new one at prjPath.
        /// </summary>
        public void DoNewProject(string prjPath)
        {
            if (PrjManager.CurProject != null)
            {
                PrjManager.Close();
            }
            PrjManager.New(prjPath);
            RefreshProjectList();
        }

        /// <summary>
        /// Closes the open project and opens the one at prjPath.
        /// </summary>
        public void DoOpenProject(string prjPath)
        {
            if (PrjManager.CurProject != null)
            {
                PrjManager.Close();
            }
            PrjManager.Open(prjPath);
            RefreshProjectList();
        }

        /// <summary>
        /// Adds an existing file to the open project (FileManager.AddFile copies it into the
        /// project folder).
        /// </summary>
        public void DoAddFile(string path)
        {
            PrjManager.CurProject.FileManager.AddFile(path);
            RefreshProjectList();
        }

        /// <summary>
        /// Creates an empty file (refused when it exists), adds it to the open project and opens it.
        /// </summary>
        public void DoNewFile(string path)
        {
            new HsDocument(path).CreateFile();
            DoAddFile(path);
            DocFormManager.ShowDocument(path);
        }

        /// <summary>
        /// Removes a file from the open project and closes its window; the file stays on disk.
        /// </summary>
        public void DoRemoveFile(string path)
        {
            PrjManager.CurProject.FileManager.RemoveFile(path);
            RefreshProjectList();
        }

        /// <summary>
        /// Lists every line of the open project's files that contains text as "file(line): text"
        /// on the find in files page. An open window's text is searched instead of its file.
        /// </summary>
        public void DoFindInFiles(string text)
        {
            MessageInfo.FrmFindInFiles.ClearResults();

            foreach (HsDocument doc in PrjManager.CurProject.GetFiles(null))
            {
                FormDocument form = DocFormManager.FindDocumentForm(doc.Path);
                string content = form != null ? form.Editor.Text : File.ReadAllText(doc.Path);
                string[] lines = content.Split('\n');

                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i].TrimEnd('\r');
                    if (line.Contains(text))
                    {
                        MessageInfo.AddSearchResult(string.Format("{0}({1}): {2}", doc.Path, i + 1, line.Trim()));
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick the project's chip from every chip class; see DoSetChip.
        /// </summary>
        public void DoChangeChip(Project project)
        {
            List<AbstractChip> chips = AbstractChip.GetAllChips();

            using (Form dlg = CreateDialog("Chip"))
            {
                ListBox list = new ListBox();
                list.Dock = DockStyle.Fill;
                list.IntegralHeight = false;
                foreach (AbstractChip chip in chips)
                {
                    list.Items.Add(chip.Name);
                    if (project.CurChip != null && project.CurChip.Name == chip.Name)
                    {
                        list.SelectedIndex = list.Items.Count - 1;
                    }
                }
                list.DoubleClick += (s, e) => { if (list.SelectedIndex >= 0) dlg.DialogResult = DialogResult.OK; };
                dlg.ClientSize = new Size(260, 360);
                dlg.Controls.Add(list);
                list.BringToFront();

                if (dlg.ShowDialog(this) == DialogResult.OK && list.SelectedIndex >= 0)
                {
                    DoSetChip(project, chips[list.SelectedIndex]);
                }
            }
        }

        /// <summary>
        /// Makes chip the project's chip, with its default config words (those of the chip's new
        /// config form).
        /// </summary>
        public void DoSetChip(Project project, AbstractChip chip)
        {
            project.CurChip = chip;
            project.ConfigValues = chip.ConfigForm != null ? chip.ConfigForm.GetConfigWordValues() : new uint[0];
            RefreshProjectList();
        }

        /// <summary>
        /// Shows the chip's config form in an OK/Cancel dialog, loaded with the project's config
        /// words; OK stores the form's words in the project.
        /// </summary>
        public void DoChipConfig(Project project)
        {
            if (project.CurChip == null)
            {
                DoChangeChip(project);
                if (project.CurChip == null)
                {
                    return;
                }
            }

            FormChipConfig configForm = project.CurChip.ConfigForm;
            if (configForm == null)
            {
                MessageBox.Show(string.Format("The chip {0} has no configuration words.", project.CurChip.Name), "Chip Config");
                return;
            }

            using (Form dlg = CreateDialog("Chip Config - " + project.CurChip.Name))
            {
                Panel panel = new Panel();
                panel.Dock = DockStyle.Fill;
                dlg.Controls.Add(panel);
                panel.BringToFront();

                if (project.ConfigValues != null && project.ConfigValues.Length > 0)
                {
                    configForm.SetConfigWordValues(project.ConfigValues);
                }
                configForm.TopLevel = false;
                configForm.FormBorderStyle = FormBorderStyle.None;
                configForm.Dock = DockStyle.Fill;
                dlg.ClientSize = new Size(configForm.Width, configForm.Height + 40);
                configForm.Parent = panel;
                configForm.Show();
                // Mono disables every other open form, this hosted one too, when a dialog starts.
                dlg.Shown += (s, e) => configForm.Enabled = true;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    project.ConfigValues = configForm.GetConfigWordValues();
                }

                // The chip keeps its form: take it out before the dialog is disposed.
                panel.Controls.Remove(configForm);
            }
        }

        /// <summary>
        /// A fixed dialog with OK and Cancel along its bottom.
        /// </summary>
        private static Form CreateDialog(string title)
        {
            Form dlg = new Form();
            dlg.Text = title;
            dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            dlg.MinimizeBox = false;
            dlg.MaximizeBox = false;
            dlg.ShowInTaskbar = false;
            dlg.StartPosition = FormStartPosition.CenterParent;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            dlg.Controls.Add(buttons);
            dlg.AcceptButton = ok;
            dlg.CancelButton = cancel;
            return dlg;
        }

        /// <summary>
        /// Asks for one line of text; null when cancelled.
        /// </summary>
        private string AskText(string title, string prompt)
        {
            using (Form dlg = CreateDialog(title))
            {
                Label label = new Label { Text = prompt, Location = new Point(8, 10), AutoSize = true };
                TextBox box = new TextBox { Location = new Point(8, 32), Width = 300 };
                dlg.Controls.Add(label);
                dlg.Controls.Add(box);
                dlg.ClientSize = new Size(320, 100);
                dlg.ActiveControl = box;
                return dlg.ShowDialog(this) == DialogResult.OK ? box.Text : null;
            }
        }
    }
}
