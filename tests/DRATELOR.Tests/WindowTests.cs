/*
 * Window tests that drive FormMain through its document manager, editors, message pages, project
 * commands and chip config dialog. Each test gets a new FormMain set as Program.mainForm and its
 * own temp folder. Dispose closes all document windows before disposing the main form, then clears
 * Program.mainForm and deletes the folder. The helpers write files, build a project through
 * DoNewProject and DoAddFile, search control trees, count an editor's private mark sets through
 * reflection, and answer modal dialogs from a timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRATELOR.Chips;
using ZGuiLib.Controls;
using Xunit;

namespace DRATELOR.Tests
{
    /// <summary>
    /// DRATELOR's windows, with a FormMain as Program.mainForm and a project in a temp folder.
    /// </summary>
    [Collection("Program.mainForm")]
    public class WindowTests : IDisposable
    {
        private readonly FormMain main;
        private readonly string dir;

        public WindowTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "dratelor-wt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            main = new FormMain();
            Program.mainForm = main;
        }

        public void Dispose()
        {
            // The document windows are closed before the main form that holds them is disposed.
            main.DocFormManager.CloseAllForm();
            main.Dispose();
            // Program.mainForm is cleared rather than restored to an earlier form.
            Program.mainForm = null;
            Directory.Delete(dir, true);
        }

        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        private Project NewProject(params string[] files)
        {
            // The project file goes under dir/prj. Each file is added through the main form, and
            // the manager's current project is returned.
            main.DoNewProject(Path.Combine(dir, "prj", "test.hsprj"));
            foreach (string file in files)
            {
                main.DoAddFile(file);
            }
            return main.PrjManager.CurProject;
        }

        /// <summary>
        /// Depth-first search: each child is checked, then its whole subtree, before the next
        /// sibling. The first match is returned, or null if there is none.
        /// </summary>
        private static T FindPage<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? FindPage<T>(c);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static int MarkCount(DocumentEditor editor, string field)
        {
            // Reads the named private field and then its Count property by reflection. A wrong
            // field name makes GetField return null, and the call then throws.
            object set = typeof(DocumentEditor).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
            return (int)set.GetType().GetProperty("Count").GetValue(set);
        }

        /// <summary>
        /// Runs action on the modal dialog that call opens, then closes it with result.
        /// </summary>
        private static void OnDialog(Action call, Action<Form> action, DialogResult result)
        {
            // The timer ticks on the UI thread while call's modal loop runs. The first tick that
            // finds a modal form stops the timer so action runs once, and setting DialogResult on
            // the modal form closes it with that result.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dlg != null)
                {
                    timer.Stop();
                    action(dlg);
                    dlg.DialogResult = result;
                }
            };
            timer.Start();
            call();
            // The timer is disposed only after call returns, meaning after the dialog has closed.
            timer.Dispose();
        }

        [Fact]
        public void DocumentFormManager_NumbersUntitledDocumentsWithoutReusingNumbers()
        {
            // A standalone manager, not the main form's, used only for numbering.
            DocumentFormManager manager = new DocumentFormManager();
            FormDocument first = manager.NewDocument();
            FormDocument second = manager.NewDocument();
            first.Close();
            FormDocument third = manager.NewDocument();

            // Closing the first window does not free its number, so the third document gets 2, not
            // 0.
            Assert.Equal(new[] { "Text - 0", "Text - 1", "Text - 2" }, new[] { first.Text, second.Text, third.Text });
            // An untitled document has no path and counts as saved.
            Assert.Null(third.FilePath);
            Assert.True(third.Saved);
            manager.CloseAllForm();
        }

        [Fact]
        public void DocumentFormManager_ShowDocumentReusesTheWindowOfAnOpenFile()
        {
            string path = WriteFile("a.c", "int a;\n");
            int opened = 0;
            main.DocFormManager.OnDocumentFormOpened += (s, e) => opened++;

            FormDocument form = main.DocFormManager.ShowDocument(path);

            // Showing the same path again returns the existing window, and the opened event fires
            // only once.
            Assert.Same(form, main.DocFormManager.ShowDocument(path));
            Assert.Equal(1, opened);
            Assert.Equal("int a;\n", form.Editor.Text);
            // Documents shown through the main form's manager become MDI children of it.
            Assert.Same(main, form.MdiParent);
        }

        [Fact]
        public void DocumentFormManager_CloseAllFormClosesEveryWindowAndRaisesAllClosedOnce()
        {
            int allClosed = 0;
            main.DocFormManager.OnAllDocumentFormClosed += (s, e) => allClosed++;
            FormDocument a = main.DocFormManager.ShowDocument(WriteFile("a.c", "a"));
            FormDocument b = main.DocFormManager.ShowDocument(WriteFile("b.c", "b"));
            // An untitled document is open too, and it is closed along with the file windows.
            main.DocFormManager.NewDocument();

            a.Close();
            // Closing one of three windows does not raise the all-closed event.
            Assert.Equal(0, allClosed);
            main.DocFormManager.CloseAllForm();

            // CloseAllForm raises the event exactly once, and no window remains for b's path.
            Assert.Equal(1, allClosed);
            Assert.Null(main.DocFormManager.FindDocumentForm(b.FilePath));
        }

        [Fact]
        public void CheckReload_RereadsOnlyFilesChangedOnDisk()
        {
            string changed = WriteFile("changed.c", "old");
            string kept = WriteFile("kept.c", "old");
            FormDocument changedForm = main.DocFormManager.ShowDocument(changed);
            FormDocument keptForm = main.DocFormManager.ShowDocument(kept);
            // The kept file is changed only in its editor; its disk copy and timestamp stay as
            // they were.
            keptForm.Editor.Text = "edited";
            File.WriteAllText(changed, "new");
            // The write time is moved a minute ahead, so it differs from the time noted when the
            // window opened.
            File.SetLastWriteTimeUtc(changed, DateTime.UtcNow.AddMinutes(1));

            main.DocFormManager.CheckReload();

            // The changed file is reloaded from disk and marked saved, while the unchanged file
            // keeps its unsaved editor text.
            Assert.Equal("new", changedForm.Editor.Text);
            Assert.True(changedForm.Saved);
            Assert.Equal("edited", keptForm.Editor.Text);
        }

        [Fact]
        public void HsDocument_CreateFileRefusesAnExistingFile()
        {
            string path = WriteFile("a.c", "keep");

            // CreateFile throws an IOException when the file already exists, and the contents are
            // left untouched.
            Assert.Throws<IOException>(() => new HsDocument(path).CreateFile());
            Assert.Equal("keep", File.ReadAllText(path));
        }

        [Fact]
        public void HsDocument_SavedIsFalseAfterAnEditUntilSaved()
        {
            string path = WriteFile("a.c", "int a;\n");
            // This HsDocument is separate from the window's. Its Saved state and Save follow the
            // editor open on the same path.
            HsDocument doc = new HsDocument(path);
            FormDocument form = main.DocFormManager.ShowDocument(path);
            Assert.True(doc.Saved);

            form.Editor.Text = "int b;\n";
            Assert.False(doc.Saved);
            // Save writes the open editor's text to disk.
            doc.Save();

            Assert.True(doc.Saved);
            Assert.Equal("int b;\n", File.ReadAllText(path));
        }

        [Fact]
        public void HsDocument_GetBPLinesListsTheEditorsBreakpointsOnlyWhenOpen()
        {
            string path = WriteFile("a.c", "1\n2\n3\n4\n");
            HsDocument doc = new HsDocument(path);
            // With no window open on the path, no breakpoints are listed.
            Assert.Empty(doc.GetBPLines());

            FormDocument form = main.DocFormManager.ShowDocument(path);
            form.Editor.ToggleBreakpoint(3);
            form.Editor.ToggleBreakpoint(1);

            Assert.Equal(new List<int> { 1, 3 }, doc.GetBPLines());
        }

        [Fact]
        public void HsDocument_ClearMarksClearsEachKindInTheOpenEditor()
        {
            string path = WriteFile("a.c", "1\n2\n3\n");
            HsDocument doc = new HsDocument(path);
            DocumentEditor editor = main.DocFormManager.ShowDocument(path).Editor;
            editor.SetErrorMark(1);
            editor.SetWarningMark(2);

            // Clearing error marks leaves the warning marks in place.
            doc.ClearErrorMarks();
            Assert.Equal(0, MarkCount(editor, "_errorLines"));
            Assert.Equal(1, MarkCount(editor, "_warningLines"));
            doc.ClearWarningMarks();

            Assert.Equal(0, MarkCount(editor, "_warningLines"));
        }

        [Fact]
        public void FileManager_GetBPInfoListsBreakpointsOfOpenFilesWithTheirPaths()
        {
            Project project = NewProject(WriteFile("a.c", "1\n2\n3\n"), WriteFile("b.c", "1\n2\n"));
            List<HsDocument> files = project.GetFiles(null);
            main.DocFormManager.ShowDocument(files[0].Path).Editor.ToggleBreakpoint(2);
            main.DocFormManager.ShowDocument(files[1].Path).Editor.ToggleBreakpoint(1);
            // Closing b's window drops its breakpoint from the project's list.
            main.DocFormManager.FindDocumentForm(files[1].Path).Close();

            List<BPInfo> info = project.FileManager.GetBPInfo();

            // Each entry is reported here as path:line, and only files with an open window
            // contribute.
            Assert.Equal(new[] { files[0].Path + ":2" }, info.Select(i => i.FilePath + ":" + i.LineNum));
        }

        [Fact]
        public void MessageInfo_PagesReceiveOutputErrorsAndDebugStrings()
        {
            main.MessageInfo.ShowOutputString("compiled");
            main.MessageInfo.AddListError("error:a.c(3):(1) oops");
            main.MessageInfo.AddDebugString("PC=0x0010");

            Assert.Contains("compiled", main.MessageInfo.FrmOutput.Controls[0].Text);
            // The error list's first item holds the whole message line as its text.
            Assert.Equal("error:a.c(3):(1) oops", ((ListView)FindPage<FormErrList>(main.MessageInfo).Controls[0]).Items[0].Text);
            Assert.Equal("PC=0x0010", ((ListBox)FindPage<FormDebug>(main.MessageInfo).Controls[0]).Items[0]);
        }

        [Fact]
        public void FindInFiles_ListsEveryHitAsFileLineText()
        {
            Project project = NewProject(WriteFile("a.c", "int x;\nvoid f() { x = 1; }\n"), WriteFile("b.c", "int y;\n"));
            List<HsDocument> files = project.GetFiles(null);
            main.DocFormManager.ShowDocument(files[1].Path).Editor.Text = "int y;\r\nint x2;\r\n";

            main.DoFindInFiles("x");

            // Hits are given as path(line): text, with 1-based line numbers and line endings
            // stripped, in file order and then line order.
            Assert.Equal(new object[] { files[0].Path + "(1): int x;", files[0].Path + "(2): void f() { x = 1; }", files[1].Path + "(2): int x2;" },
                ((ListBox)main.MessageInfo.FrmFindInFiles.Controls[0]).Items.Cast<object>());
        }

        [Fact]
        public void DoSetChip_SetsTheChipAndItsDefaultConfigWords_ClosingTheProjectSavesThem()
        {
            Project project = NewProject(WriteFile("main.c", "int x;\n"));
            // A preset value shows that DoSetChip replaces the words rather than keeping them.
            project.ConfigValues = new uint[] { 0xFFFF };
            AbstractChip chip = AbstractChip.GetAllChips().First(c => c.Name == "HS16F3211H");

            main.DoSetChip(project, chip);

            Assert.Same(chip, project.CurChip);
            // The project takes the chip form's default config words.
            Assert.Equal(chip.ConfigForm.GetConfigWordValues(), project.ConfigValues);

            // Another project closes this one: its chip, words, files and open edits are saved.
            string cFile = project.GetFiles(null).Single().Path;
            main.DocFormManager.ShowDocument(cFile).Editor.Text = "int y;\n";
            // Opening another project closes this one, and its chip, words, file list and unsaved
            // editor text are written out.
            main.DoNewProject(Path.Combine(dir, "other", "other.hsprj"));
            // Project.Load reads the saved file directly, without a ProjectManager.
            Project saved = Project.Load(project.ProjectPath);
            Assert.Equal("HS16F3211H", saved.CurChip.Name);
            Assert.Equal(project.ConfigValues, saved.ConfigValues);
            Assert.Equal(new[] { cFile }, saved.GetFiles(null).Select(f => f.Path));
            Assert.Equal("int y;\n", File.ReadAllText(cFile));
        }

        [Theory]
        [InlineData(DialogResult.OK)]
        [InlineData(DialogResult.Cancel)]
        public void DoChipConfig_LoadsTheProjectsWordsAndStoresTheFormsWordsOnOK(DialogResult result)
        {
            Project project = NewProject();
            AbstractChip chip = AbstractChip.GetAllChips().First(c => c.Name == "HS16F3211H");
            main.DoSetChip(project, chip);
            uint[] stored = (uint[])project.ConfigValues.Clone();
            // Bit 12 of word 0 is set on top of the defaults, and the project gets its own clone
            // so stored is not shared with it.
            stored[0] |= 1u << 12;
            project.ConfigValues = (uint[])stored.Clone();
            uint[] shown = null;
            uint[] chosen = null;

            // While the dialog is open, the form's words are read as shown, then bit 11 of word 0
            // is set in the form.
            OnDialog(() => main.DoChipConfig(project), dlg =>
            {
                shown = chip.ConfigForm.GetConfigWordValues();
                chosen = (uint[])shown.Clone();
                chosen[0] |= 1u << 11;
                chip.ConfigForm.SetConfigWordValues(chosen);
            }, result);

            // The form was loaded with the project's stored words before it was shown.
            Assert.Equal(stored, shown);
            // OK stores the form's words in the project, while Cancel keeps the stored ones.
            Assert.Equal(result == DialogResult.OK ? chosen : stored, project.ConfigValues);
            // Closing the dialog does not dispose the chip's config form, so it can be shown
            // again.
            Assert.False(chip.ConfigForm.IsDisposed);
        }
    }
}
