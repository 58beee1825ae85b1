using System.IO;

namespace DRATELOR
{
    /// <summary>
    /// Holds the open project and creates, opens, saves and closes it.
    /// </summary>
    public class ProjectManager
    {
        /// <summary>
        /// The open project, or null.
        /// </summary>
        public Project CurProject { get; private set; }

        /// <summary>
        /// Creates a project file at prjPath (and its folder when needed) and opens it.
        /// </summary>
        public Project New(string prjPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(prjPath));
            Project project = new Project();
            project.ProjectPath = prjPath;
            project.Save();
            CurProject = project;
            return project;
        }

        /// <summary>
        /// Opens the project file at prjPath.
        /// </summary>
        public Project Open(string prjPath)
        {
            CurProject = Project.Load(prjPath);
            return CurProject;
        }

        /// <summary>
        /// Saves the project file and all its open files.
        /// </summary>
        public void Save()
        {
            if (CurProject == null)
            {
                return;
            }
            CurProject.Save();
            foreach (HsDocument doc in CurProject.GetFiles(null))
            {
                doc.Save();
            }
        }

        /// <summary>
        /// Saves the project as Save does, then closes the editors of its files and the project.
        /// </summary>
        public void Close()
        {
            if (CurProject == null)
            {
                return;
            }
            Save();
            foreach (HsDocument doc in CurProject.GetFiles(null))
            {
                doc.Close();
            }
            CurProject = null;
        }
    }
}
