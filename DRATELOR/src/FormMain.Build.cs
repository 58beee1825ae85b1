using System;
using System.Windows.Forms;
using RedirectDll;

namespace DRATELOR
{
    /// <summary>
    /// The Build menu: compiles the open project with CompileManager and shows the result.
    /// </summary>
    public partial class FormMain
    {
        private ToolStripMenuItem menuBuildDebug;
        private ToolStripMenuItem menuBuildRelease;

        /// <summary>
        /// Set when the running compile printed an error line.
        /// </summary>
        private bool compileHasError;

        partial void InitBuildMenu(MenuStrip menu)
        {
            CompileManager.CommandExe = new RtRedirector();
            CompileManager.CommandExe.OnOutput += CommandExe_OnOutput;
            CompileManager.OnCompileManagerMessage += (s, e) => MessageInfo.ShowOutputString(e.Message);

            ToolStripMenuItem menuBuild = new ToolStripMenuItem("&Build");
            // After File and Project.
            menu.Items.Insert(2, menuBuild);
            ToolStripMenuItem menuCompile = new ToolStripMenuItem("&Compile", null, (s, e) => DoCompile());
            menuCompile.ShortcutKeys = Keys.F7;
            menuBuild.DropDownItems.Add(menuCompile);
            menuBuild.DropDownItems.Add(new ToolStripSeparator());
            menuBuildDebug = new ToolStripMenuItem("&Debug", null, (s, e) => SetCompileConfiguration("Debug"));
            menuBuildRelease = new ToolStripMenuItem("&Release", null, (s, e) => SetCompileConfiguration("Release"));
            menuBuild.DropDownItems.Add(menuBuildDebug);
            menuBuild.DropDownItems.Add(menuBuildRelease);
            SetCompileConfiguration("Debug");
        }

        /// <summary>
        /// Compiles with "Debug" or "Release" from now on, and checks that menu item.
        /// </summary>
        public void SetCompileConfiguration(string configuration)
        {
            CompileManager.CompileConfiguration = configuration;
            menuBuildDebug.Checked = configuration == "Debug";
            menuBuildRelease.Checked = configuration == "Release";
        }

        /// <summary>
        /// Compiles the open project (nothing happens when none is open). The compiler's lines go to
        /// the Output page, its error and warning lines also to the error list and as marks into the
        /// file's editor. Returns CompileManager.Success: the compiler ran, every command succeeded
        /// and no error line was printed.
        /// </summary>
        public bool DoCompile()
        {
            Project project = PrjManager.CurProject;
            if (project == null)
            {
                return false;
            }

            compileHasError = false;
            MessageInfo.FrmErrList.ClearResults();
            bool success;
            try
            {
                success = CompileManager.StartCompile(project) && CompileManager.CommandExe.Succeeded && !compileHasError;
            }
            catch (Exception ex)
            {
                // CompilerPicc throws when the compiler program is missing.
                MessageInfo.ShowOutputString(ex.Message);
                success = false;
            }
            CompileManager.Success = success;
            MessageInfo.ShowOutputString(success ? "Compile succeeded." : "Compile failed.");
            return success;
        }

        /// <summary>
        /// One line of the compiler's output (raised on the thread running the compile, this one).
        /// </summary>
        private void CommandExe_OnOutput(object sender, RedirectOutputEventArgs e)
        {
            MessageInfo.ShowOutputString(e.Line);

            AbstractCompiler compiler = CompileManager.CurrentCompiler;
            Tuple<string, string, int> location = compiler != null ? compiler.GetMessageLocation(e.Line) : null;
            if (location == null)
            {
                return;
            }

            MessageInfo.AddListError(e.Line);
            FormDocument form = DocFormManager.ShowDocument(location.Item1);
            if (location.Item2 == "error")
            {
                compileHasError = true;
                form.Editor.SetErrorMark(location.Item3);
            }
            else
            {
                form.Editor.SetWarningMark(location.Item3);
            }
        }
    }
}
