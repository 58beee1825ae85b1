using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using DRATELOR.Chips;

namespace DRATELOR
{
    /// <summary>
    /// What a compile produces: a code image (.ccs) or a library (.lib).
    /// </summary>
    public enum EmPrjOutputType
    {
        /// <summary>
        /// Code image.
        /// </summary>
        Ccs,
        /// <summary>
        /// Library.
        /// </summary>
        Lib
    }

    /// <summary>
    /// A project: its chip, compile options, configuration words and files. Saved as XML in the
    /// *.hsprj file, with the file names relative to the project folder.
    /// </summary>
    public class Project
    {
        private string m_ProjectPath;
        private string m_ChipName;

        /// <summary>
        /// Path of the .hsprj file; the project folder is its directory.
        /// </summary>
        [XmlIgnore]
        public string ProjectPath
        {
            get { return m_ProjectPath; }
            set
            {
                m_ProjectPath = value;
                FileManager.DiskDirectory = Path.GetDirectoryName(value);
            }
        }

        /// <summary>
        /// The project's chip.
        /// </summary>
        [XmlIgnore]
        public AbstractChip CurChip { get; set; }

        /// <summary>
        /// Name of the chip; saved, and used to create CurChip on load.
        /// </summary>
        public string ChipName
        {
            get { return CurChip != null ? CurChip.Name : m_ChipName; }
            set { m_ChipName = value; }
        }

        /// <summary>
        /// Optimisation level of a release compile.
        /// </summary>
        public string OptLevel { get; set; }

        /// <summary>
        /// Folder the compiler writes its output to.
        /// </summary>
        public string OutputDir { get; set; }

        /// <summary>
        /// The chip's configuration words.
        /// </summary>
        public uint[] ConfigValues { get; set; }

        /// <summary>
        /// What a compile produces.
        /// </summary>
        public EmPrjOutputType PrjOutputType { get; set; }

        /// <summary>
        /// When true the compile also runs the stack checker.
        /// </summary>
        public bool DisableStackOverflowCheck { get; set; }

        /// <summary>
        /// The file tree as saved in the project file (filled by Save, read by Load).
        /// </summary>
        public HsprjFolder Folder { get; set; }

        /// <summary>
        /// The project's files; the root's DiskDirectory is the project folder.
        /// </summary>
        [XmlIgnore]
        public FileManager FileManager { get; private set; }

        /// <summary>
        /// An empty project with default options.
        /// </summary>
        public Project()
        {
            FileManager = new FileManager();
            Folder = new HsprjFolder();
            OptLevel = "2";
            OutputDir = "Output";
            ConfigValues = new uint[0];
            PrjOutputType = EmPrjOutputType.Ccs;
        }

        /// <summary>
        /// "C" when the project holds .c or .lpp files, "ASM" when it holds only .asm files,
        /// otherwise an empty string.
        /// </summary>
        public string GetDeduceLanguageType()
        {
            if (GetFiles(".c;.lpp").Count > 0)
            {
                return "C";
            }
            if (GetFiles(".asm").Count > 0)
            {
                return "ASM";
            }
            return string.Empty;
        }

        /// <summary>
        /// Before a compile: saves the project's files and clears their error and warning marks.
        /// </summary>
        public void OnCompileStart(CompileEventArgs e)
        {
            foreach (FileManager fm in GetFileManagers(FileManager))
            {
                fm.SaveAllFiles();
                fm.ClearAllErrorMarks();
                fm.ClearAllWarningMarks();
            }
        }

        /// <summary>
        /// The project's files with one of the extensions (e.g. ".c;.lpp"), or all files for null.
        /// </summary>
        public List<HsDocument> GetFiles(string exts)
        {
            List<HsDocument> files = new List<HsDocument>();
            foreach (FileManager fm in GetFileManagers(FileManager))
            {
                files.AddRange(fm.GetFiles(exts));
            }
            return files;
        }

        /// <summary>
        /// The folders of the project's file tree, the project folder first.
        /// </summary>
        public List<string> GetDirectories()
        {
            List<string> dirs = new List<string>();
            foreach (FileManager fm in GetFileManagers(FileManager))
            {
                dirs.Add(fm.DiskDirectory);
            }
            return dirs;
        }

        /// <summary>
        /// Writes the project file at ProjectPath.
        /// </summary>
        public void Save()
        {
            Folder = ToFolder(FileManager, FileManager.DiskDirectory);
            XmlSerializer serializer = new XmlSerializer(typeof(Project));
            using (StreamWriter writer = new StreamWriter(ProjectPath))
            {
                serializer.Serialize(writer, this);
            }
        }

        /// <summary>
        /// Reads the project file at path: options, chip (by name) and file tree.
        /// </summary>
        public static Project Load(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Project));
            Project project;
            using (StreamReader reader = new StreamReader(path))
            {
                project = (Project)serializer.Deserialize(reader);
            }
            project.ProjectPath = path;
            project.CurChip = AbstractChip.CreateChip(project.ChipName);
            FillFileManager(project.FileManager, project.Folder, project.FileManager.DiskDirectory);
            return project;
        }

        /// <summary>
        /// fm and every group below it, depth first.
        /// </summary>
        private static List<FileManager> GetFileManagers(FileManager fm)
        {
            List<FileManager> list = new List<FileManager>();
            list.Add(fm);
            foreach (FileManager sub in fm.SubFileManagerList)
            {
                list.AddRange(GetFileManagers(sub));
            }
            return list;
        }

        /// <summary>
        /// The saved form of a file group: paths made relative to the project folder.
        /// </summary>
        private static HsprjFolder ToFolder(FileManager fm, string prjDir)
        {
            HsprjFolder folder = new HsprjFolder();
            folder.FolderPath = ToRelative(fm.DiskDirectory, prjDir);
            foreach (HsDocument doc in fm.FileList)
            {
                folder.FileList.Add(ToRelative(doc.Path, prjDir));
            }
            foreach (FileManager sub in fm.SubFileManagerList)
            {
                folder.SubFolderList.Add(ToFolder(sub, prjDir));
            }
            return folder;
        }

        /// <summary>
        /// Rebuilds a file group from its saved form.
        /// </summary>
        private static void FillFileManager(FileManager fm, HsprjFolder folder, string prjDir)
        {
            fm.DiskDirectory = Path.Combine(prjDir, folder.FolderPath ?? "");
            foreach (string file in folder.FileList)
            {
                fm.FileList.Add(new HsDocument(Path.Combine(prjDir, file)));
            }
            foreach (HsprjFolder subFolder in folder.SubFolderList)
            {
                FileManager sub = new FileManager();
                FillFileManager(sub, subFolder, prjDir);
                fm.SubFileManagerList.Add(sub);
            }
        }

        /// <summary>
        /// path relative to dir when it lies inside dir, otherwise path itself.
        /// </summary>
        private static string ToRelative(string path, string dir)
        {
            string prefix = dir.TrimEnd('\\', '/');
            if (path.ToLower() == prefix.ToLower())
            {
                return string.Empty;
            }
            if (path.ToLower().StartsWith(prefix.ToLower() + "\\") || path.ToLower().StartsWith(prefix.ToLower() + "/"))
            {
                return path.Substring(prefix.Length + 1);
            }
            return path;
        }
    }
}
