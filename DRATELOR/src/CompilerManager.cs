/*
 * Runs a project build by picking the compiler that the project's chip offers for the project's
 * language, raising the project's compile-start event, and handing the project to that compiler.
 * Progress text goes both to the global log and to any subscriber of the manager's message event.
 */
using RedirectDll;
using System;
using System.Windows.Forms;

namespace DRATELOR
{
    public class CompilerManager
    {
        /// <summary>
        /// Reset to false at the start of each StartCompile; nothing in this class sets it to true.
        /// </summary>
        public bool Success { get; set; }

        private Project m_CurrentProject;

        /// <summary>
        /// 重定向控件程序exe
        /// </summary>
        public  RtRedirector CommandExe { get; set; }

        /// <summary>
        /// 编译器程序目录
        /// </summary>
        public string ExecutablePath { get; private set; }

        /// <summary>
        /// 当前编译器
        /// </summary>
        public AbstractCompiler CurrentCompiler { get; private set; }

        /// <summary>
        /// 要编译的项目
        /// </summary>
        public Project CurrentProject
        {
            get { return m_CurrentProject; }
            set { m_CurrentProject = value; }
        }

        /// <summary>
        /// 编译管理器消息事件
        /// </summary>
        public event EventHandler<CompileManagerMessageEventArgs> OnCompileManagerMessage;

        #region 参数
        /// <summary>
        /// 编译模式名称
        /// </summary>
        public string CompileConfiguration { get; set; }
        #endregion

        public CompilerManager()
        {
        }

        /// <summary>
        /// Logs first, then raises the event only if a handler is attached, so the message still
        /// reaches the log when no one subscribes.
        /// </summary>
        public void ShowMessage(string msg)
        {
            DRATELORGlobal.InfoOutput(msg);
            if (OnCompileManagerMessage != null)
            {
                OnCompileManagerMessage.Invoke(this, new CompileManagerMessageEventArgs(msg));
            }
        }

        public bool StartCompile(Project project)
        {
            if (project == null)
            {
                return false;
            }
            this.CurrentProject = project;

            // Directory of the running executable, which may differ from
            // Environment.CurrentDirectory; both are logged to help trace path problems.
            this.ExecutablePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            DRATELORGlobal.InfoOutput("Start Compile:CurrentDirectory :" + Environment.CurrentDirectory);
            DRATELORGlobal.InfoOutput("Start Compile:ExecutablePath :" + this.ExecutablePath);
            this.Success = false;

            ShowMessage(string.Format("Project : {0}\r\n", project.ProjectPath));

            // A chip with no usable name triggers the main form's chip selection before any
            // compiler lookup.
            if (project.CurChip == null || project.CurChip.Name == null || project.CurChip.Name == "")
            {
                Program.mainForm.DoChangeChip(project);
            }
            string languageName = project.GetDeduceLanguageType();
            AbstractCompiler compiler = project.CurChip.GetCompiler(languageName);
            this.CurrentCompiler = compiler;
            if (compiler != null)
            {
                // Set before Compile runs, so the compiler has this manager available during the
                // build.
                compiler.Manager = this;
                //编译开始事件
                CompileEventArgs e = new CompileEventArgs();
                e.CompileProject = project;
                e.Compiler = compiler;
                e.CompileConfiguration = this.CompileConfiguration;
                // Raised before Compile, so handlers see the project, the compiler and the
                // configuration before any build output is produced.
                this.CurrentProject.OnCompileStart(e);

                // The result is the compiler's own return value; Success is not updated here.
                return compiler.Compile(project);
            }
            else
            {
                ShowMessage("没有找到适合的编译器，无法编译该项目");
            }
            return false;
        }
    }
}
