/*
 * Turns the project and its chip settings into one argument string for the chip's C compiler. It
 * queues that compiler in Manager.CommandExe, optionally followed by a CCS protection step and a
 * stack check, and then runs the queue. The queue is cleared first, so each Compile call runs only
 * its own commands, in the order compile, protect, stack check. GetMessageLocation separately
 * parses one line of compiler output into path, message type and line number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RedirectDll;

namespace DRATELOR
{
    /// <summary>
    /// PICC编译器
    /// </summary>
    public class CompilerPicc : AbstractCompiler
    {
        /// <summary>
        /// 创建实例
        /// </summary>
        public CompilerPicc()
        {
            this.Name = "cc1";            
        }

        public override Tuple<string, string, int> GetMessageLocation(string srcMsg)
        {
            string strType = string.Empty;
            int line = 0;

            string pattern = @"^(warnning|error):([\s\S]+)\((\d+)\):\((\d+)\)";
            Tuple<string, string, int> messageTuple = null;
            Match m = Regex.Match(srcMsg, pattern);

            if (m.Success)
            {
                string strPath = m.Groups[2].Value;
                // A line number too large for int leaves line at 0.
                int.TryParse(m.Groups[3].Value, out line);
                strType = m.Groups[1].Value.ToLower();
                messageTuple = new Tuple<string, string, int>(strPath, strType, line);
            }

            return messageTuple;
        }

        /// <summary>
        /// 编译
        /// </summary>
        /// <returns></returns>
        public override bool Compile(Project project)
        {
            // Each option is appended with its value in quotes and trailing spaces, so the parts
            // can simply be concatenated.
            string commandParameter = "";

            //芯片参数
            commandParameter += string.Format("-chip  \"{0}\" ", project.CurChip.Name);

            //芯片FLASH
            commandParameter += string.Format("-rom-size  \"{0}\" ", project.CurChip.UserRomSize);

            //芯片bank
            commandParameter += string.Format("-banks  \"{0}\" ", project.CurChip.Banks);

            //芯片ram bank
            commandParameter += string.Format("-ram-bank  \"{0}\" ", project.CurChip.RamBank);

            //芯片共用
            commandParameter += string.Format("-common  \"{0}\" ", project.CurChip.Common);

            //增加debug参数设置
            commandParameter += string.Format("-debug  \"{0}\" ", "false");

            //--OPT优化选项
            if (Manager.CompileConfiguration.ToLower() == "debug")
            {//debug编译
                commandParameter += string.Format("--OPT={0}  ", "debug");
            }
            else if (Manager.CompileConfiguration.ToLower() == "release")
            {//release编译
                // Release passes the project's OptLevel. A configuration other than debug or
                // release, compared ignoring case, adds no --OPT option at all.
                commandParameter += string.Format("--OPT={0}  ", project.OptLevel);
            }
            //其它选项
            commandParameter += string.Format("{0} ", project.CurChip.CLangCompilerOption);

            //-prj-name工程名 输出文件的工程名
            commandParameter += string.Format("-prj-name \"{0}\" ", Path.GetFileNameWithoutExtension(project.ProjectPath));

            //-work-dir工作目录 工程的路径
            commandParameter += string.Format("-work-dir \"{0}\" ", Path.GetDirectoryName(project.ProjectPath));

            //-output-dir输出目录
            commandParameter += string.Format("-output-dir \"{0}\" ", project.OutputDir);

            //PICC路径
            commandParameter += string.Format("-picc-path \"{0}\" ", AppSettingsLoader.GetProperty("picc-path"));

            // Each config word becomes four upper-case hex digits plus a space, so 0x3FF4 and
            // 0x100 give -config "3FF4 0100 ". An empty array gives -config "".
            string strConfig = "";
            //添加config
            for (int i = 0; i < project.ConfigValues.Length; i++)
            {
                strConfig += string.Format("{0:X4} ",project.ConfigValues[i]);
            }
            commandParameter += string.Format("-config \"{0}\" ", strConfig);

            // Library projects ask for lib output; every other output type asks for ccs.
            if (project.PrjOutputType == EmPrjOutputType.Lib)
            {
                commandParameter += string.Format("-out-type \"{0}\" ", "lib");
            }
            else
            {
                commandParameter += string.Format("-out-type \"{0}\" ", "ccs");
            }

            //添加目录 -I
            List<string> directoryList = project.GetDirectories();
            // Include folders are the project's folders followed by the include folder beside the
            // running executable. Each is written as one quoted "-Ifolder" argument so that spaces
            // in paths survive.
            string directoryString = "";
            //添加软件include目录
            directoryList.Add(string.Format("{0}\\include", Path.GetDirectoryName(Application.ExecutablePath)));
            foreach (string strDirectory in directoryList)
            {
                directoryString += string.Format("\"-I{0}\" ", strDirectory);
            }
            //添加源文件
            string strFiles = "";
            // Only .c and .lpp files are passed, each one quoted.
            List<HsDocument> lstFiles = project.GetFiles(".c;.lpp");
            for (int i = 0; i < lstFiles.Count; i++)
            {
                strFiles += string.Format("\"{0}\" ", lstFiles[i].Path);
            }

            //组合命令
            string compileCommand = string.Format("{0} {1} {2}", commandParameter, directoryString, strFiles);
            // The full argument string is echoed to the output before anything runs.
            Manager.ShowMessage(compileCommand+"\r\n");

            // Clearing drops commands queued by an earlier build so that they are not run again.
            Manager.CommandExe.cmdList.Clear();
            //添加编译命令
            RedirectDll.Command compileCmd = new Command();
            string strExePath = string.Format("{0}\\{1}", Manager.ExecutablePath, project.CurChip.CCompileExeName);
            compileCmd.Cmd = string.Format("\"{0}\"", strExePath);
            DRATELORGlobal.InfoOutput("Compile EXE:" + compileCmd.Cmd);
            // The executable is checked before anything is queued. When it is missing, the
            // exception leaves the queue empty and nothing runs.
            if (!File.Exists(strExePath))
            {
                throw new Exception(string.Format("File {0} not found,compile exit!", compileCmd.Cmd));
            }
                
            compileCmd.Arguments = compileCommand;
            Manager.CommandExe.cmdList.Add(compileCmd);

            //加密命令
            if (project.CurChip.CCSFileProtect)
            {
                RedirectDll.Command protectCmd = new Command();
                protectCmd.Cmd = string.Format("\"{0}\\{1}\" ", Manager.ExecutablePath,"ccs_e.exe");
                // The protection tool gets the project path with its extension changed to .ccs,
                // plus the -E switch.
                protectCmd.Arguments = string.Format("\"{0}\" {1}", Path.ChangeExtension(project.ProjectPath, ".ccs"),"-E");
                Manager.CommandExe.cmdList.Add(protectCmd);
            }

            //添加检查堆栈命令
            if (project.DisableStackOverflowCheck)
            {
                RedirectDll.Command stackCheckCmd = new Command();
                stackCheckCmd.Cmd = string.Format("\"{0}\\{1}\" ", Manager.ExecutablePath, "StackChecker.exe");
                // The stack checker gets the project's .lst path and the chip's StackLevel.
                stackCheckCmd.Arguments = string.Format("\"{0}\" {1}", Path.ChangeExtension(project.ProjectPath, ".lst"), project.CurChip.StackLevel);
                Manager.CommandExe.cmdList.Add(stackCheckCmd);
            }

            //执行命令
            Manager.CommandExe.ExeCommands();

            // Returns true whenever no exception is thrown; nothing returned by ExeCommands is
            // examined here.
            return true;
        }        
    }
}
