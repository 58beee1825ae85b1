/*
 * Drives the main window's compile on small C projects, each written into a fresh temp folder. It
 * checks the result through the compile manager's flag, the image and listing written beside the
 * project, the arguments of the first queued command, the output pane's text and the error list.
 * Each test builds a project with NewProject, optionally clicks Build menu items, calls DoCompile
 * and reads results through the private helpers. Two of those helpers reach non-public fields by
 * reflection. The constructor sets the static Program.mainForm and Dispose clears it; the
 * collection named after that static groups the classes that set it.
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
    /// Build > Compile: FormMain's compile through CompilerManager.StartCompile, CompilerPicc and the
    /// cc1 stand-in, on a project in a temp folder.
    /// </summary>
    [Collection("Program.mainForm")]
    public class CompileTests : IDisposable
    {
        private const string MainC = "#include \"util.h\"\nint count;\n\nvoid main(void)\n{\n    count = add(count);\n}\n";
        private const string UtilC = "int add(int v)\n{\n    return v + 1;\n}\n";

        private readonly FormMain main;
        private readonly string dir;

        public CompileTests()
        {
            // A GUID suffix gives each test instance its own folder, which Dispose deletes
            // recursively.
            dir = Path.Combine(Path.GetTempPath(), "dratelor-ct-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            main = new FormMain();
            Program.mainForm = main;
        }

        public void Dispose()
        {
            // Open documents are closed, the form disposed and the static cleared before the
            // folder is deleted.
            main.DocFormManager.CloseAllForm();
            main.Dispose();
            Program.mainForm = null;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A new project "test.hsprj" on the chip HS16F3211 with the given files (name, text),
        /// written into the project folder.
        /// </summary>
        private Project NewProject(params string[] nameAndText)
        {
            // Arguments must come in (name, text) pairs; an odd count indexes past the end on the
            // last name.
            main.DoNewProject(Path.Combine(dir, "test.hsprj"));
            Project project = main.PrjManager.CurProject;
            main.DoSetChip(project, AbstractChip.CreateChip("HS16F3211"));
            // NewProject("main.c", MainC, "util.c", UtilC) runs at i = 0 and i = 2, writing and
            // adding two files.
            for (int i = 0; i < nameAndText.Length; i += 2)
            {
                string path = Path.Combine(dir, nameAndText[i]);
                File.WriteAllText(path, nameAndText[i + 1]);
                main.DoAddFile(path);
            }
            return project;
        }

        private string Arguments
        {
            get { return main.CompileManager.CommandExe.cmdList[0].Arguments; }
        }

        private string OutputText
        {
            // Empty when nothing was compiled, as Compile_NoProject_DoesNothing expects.
            get { return main.MessageInfo.FrmOutput.Controls[0].Text; }
        }

        private ListView.ListViewItemCollection ErrorRows
        {
            get
            {
                // The error page is a private field of FormMessageInfo, so renaming that field
                // breaks this lookup only at run time; its first control is taken as the ListView
                // of reported rows.
                Form page = (Form)typeof(FormMessageInfo).GetField("_frmErrList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.MessageInfo);
                return ((ListView)page.Controls[0]).Items;
            }
        }

        private static HashSet<int> Marks(DocumentEditor editor, string field)
        {
            // Reads a private set of marked line numbers by field name, such as _errorLines or
            // _warningLines from the theory data.
            return (HashSet<int>)typeof(DocumentEditor).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
        }

        private void ClickBuildMenu(string text)
        {
            // Menu texts include the ampersand mnemonic; First throws if a menu or item text is
            // not found.
            ToolStripMenuItem build = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&Build");
            build.DropDownItems.OfType<ToolStripMenuItem>().First(m => m.Text == text).PerformClick();
        }

        [Fact]
        public void Compile_WritesListingAndImageBesideProject()
        {
            Project project = NewProject("main.c", MainC, "util.c", UtilC, "util.h", "int add(int v);\n");
            // The -config assertion expects each word as four hex digits plus a space, 0x3F2
            // becoming 03F2.
            project.ConfigValues = new uint[] { 0x3F2, 0x3FFF };

            // The output pane's text is the failure message, so a failed compile shows its log.
            Assert.True(main.DoCompile(), OutputText);

            Assert.True(main.CompileManager.Success);
            string[] image = File.ReadAllLines(Path.Combine(dir, "test.ccs"));
            string listing = File.ReadAllText(Path.Combine(dir, "test.lst"));
            Assert.Equal(0x2800, Convert.ToInt32(image[0], 16) & 0x3800);
            // Listing rows name their source as ;contain:path:line.
            Assert.Contains(";contain:" + Path.Combine(dir, "main.c") + ":6", listing);
            Assert.Contains(";contain:" + Path.Combine(dir, "util.c") + ":3", listing);
            Assert.Contains("-chip  \"HS16F3211\"", Arguments);
            Assert.Contains("-rom-size  \"" + project.CurChip.UserRomSize + "\"", Arguments);
            Assert.Contains("-config \"03F2 3FFF \"", Arguments);
            Assert.Contains("\"-I" + dir + "\"", Arguments);
            Assert.Contains("\"" + Path.Combine(dir, "main.c") + "\"", Arguments);
            Assert.Contains("\"" + Path.Combine(dir, "util.c") + "\"", Arguments);
            // Headers reach the compiler through the -I folder, never as a quoted file argument.
            Assert.DoesNotContain("util.h\"", Arguments);
            Assert.EndsWith("Compile succeeded.", OutputText.TrimEnd());
        }

        [Theory]
        [InlineData("#error stop here", "_errorLines", false)]
        [InlineData("#warning look here", "_warningLines", true)]
        public void Compile_MessageLine_GoesToErrorListAndMarksOpenEditor(string directive, string marks, bool success)
        {
            NewProject("main.c", "void main(void)\n{\n" + directive + "\n}\n");
            // Opened first so the compile has an editor to mark.
            FormDocument form = main.DocFormManager.ShowDocument(Path.Combine(dir, "main.c"));

            Assert.Equal(success, main.DoCompile());

            Assert.Equal(success, main.CompileManager.Success);
            Assert.Single(ErrorRows);
            // The text after the directive's first space, such as "stop here", must appear in the
            // row.
            Assert.Contains(directive.Substring(directive.IndexOf(' ') + 1), ErrorRows[0].Text);
            Assert.Equal(new[] { 3 }, Marks(form.Editor, marks));
            Assert.EndsWith(success ? "Compile succeeded." : "Compile failed.", OutputText.TrimEnd());

            // The next compile starts with an empty list.
            form.Editor.Text = "void main(void)\n{\n}\n";
            // In the #error case, success shows the edited text, not the file written at setup,
            // reached the compiler.
            Assert.True(main.DoCompile());
            Assert.Empty(ErrorRows);
        }

        [Fact]
        public void Compile_AsmOnlyProject_ReportsNoCompiler()
        {
            // Only an assembly file: DoCompile returns false and no image is written.
            NewProject("main.asm", "NOP\n");

            Assert.False(main.DoCompile());

            Assert.False(main.CompileManager.Success);
            Assert.Contains("没有找到适合的编译器", OutputText);
            Assert.False(File.Exists(Path.Combine(dir, "test.ccs")));
        }

        [Theory]
        [InlineData("&Debug", "--OPT=debug ")]
        [InlineData("&Release", "--OPT=7 ")]
        public void Compile_Configuration_PassesOptLevel(string menuItem, string option)
        {
            Project project = NewProject("main.c", MainC);
            // Release is clicked first so each case switches from a known configuration; Release
            // must then pass the project's level 7.
            project.OptLevel = "7";
            ClickBuildMenu("&Release");
            ClickBuildMenu(menuItem);

            // The result is not asserted; only the built arguments are checked.
            main.DoCompile();

            Assert.Contains(option, Arguments);
        }

        [Fact]
        public void Compile_NoProject_DoesNothing()
        {
            Assert.False(main.DoCompile());

            Assert.Null(main.CompileManager.CurrentProject);
            Assert.Equal("", OutputText);
        }
    }
}
