using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using System.IO;

namespace DRATELOR
{
    /// <summary>
    /// Represent an internal file group, which contains a number of files
    /// </summary>
    public class FileManager
    {
        /// <summary>
        /// Paths stored here point into DiskDirectory after AddFile, not at the file the user
        /// picked.
        /// </summary>
        public List<HsDocument> FileList { get; private set; }

        public List<FileManager> SubFileManagerList { get; set; }

        public string DiskDirectory { get; set; }

        public FileManager()
        {
            FileList = new List<HsDocument>();
            SubFileManagerList = new List<FileManager>();            
        }

        /// <summary>
        /// Add a file to the file group 
        /// </summary>
        /// <returns>true if sucessful </returns>
        public bool AddFile(string path)
        {
            if (File.Exists(path))
            {
                // The copy keeps only the file name, so files with the same name from different
                // folders map to one project path.
                string prjCachedPath = Path.Combine(DiskDirectory, Path.GetFileName(path));
                // The compare ignores case so a file already inside the project folder is not
                // copied onto itself; nor is one whose name the folder already holds, so the
                // duplicate check below can show its message.
                if (path.ToLower() != prjCachedPath.ToLower() && !File.Exists(prjCachedPath))
                {
                    File.Copy(path, prjCachedPath);
                }
                path = prjCachedPath;

                // Checks the project path, not the path the caller passed in.
                if (FindFile(path) == null)
                {
                    HsDocument file = new HsDocument(path);
                    FileList.Add(file);
                    return true;
                }
                else
                {
                    // Duplicates are refused with an error dialog instead of being added twice.
                    MessageBox.Show(string.Format("The file [{0}] is already in the project", path), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(string.Format("File [{0}] Not Exist", path), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Find specified file by file path
        /// </summary>
        /// <returns>the file Info if found , or null if not found </returns>
        public HsDocument FindFile(string path)
        {
            for (int i = 0; i < FileList.Count; i++)
            {
                // This compare is case sensitive, unlike the one in AddFile, so two paths
                // differing only in case are treated as different files.
                if (path == FileList[i].Path)
                {
                    return FileList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Remove the file from file group
        /// </summary>
        /// <returns>true if found </returns>
        public bool RemoveFile(string path)
        {
            HsDocument file = FindFile(path);

            if (file != null)
            {
                // Closes the open editor before dropping the entry; the file on disk is left in
                // place.
                file.Close();
                FileList.Remove(file);
                return true;

            }
            return false;
        }

        /// <summary>
        /// save all files in the group
        /// </summary> 
        public void SaveAllFiles()
        {
            for (int i = 0; i < FileList.Count; i++)
            {
                FileList[i].Save();
            }
        }

        /// <summary>
        /// Close all the files in the group
        /// </summary>
        public void CloseAllFiles()
        {
            for (int i = 0; i < FileList.Count; i++)
            {

                FileList[i].Close();

            }
        }

        /// <summary>
        /// Remove all file in the group
        /// </summary>
        public void ClearAllFiles()
        {
            // Closes editors first so no open form is left for a document that is no longer
            // listed.
            CloseAllFiles();
            FileList.Clear();
        }

        /// <summary>
        /// Get files that specify by its extension 
        /// </summary>
        /// <param name="fileExtString">The file extension string e.g ".asm;.c;.cpp"  if null returns all files</param>
        public List<HsDocument> GetFiles(string fileExtString = null)
        {
            List<HsDocument> result = new List<HsDocument>();

            string[] exts = null;
            if (fileExtString != null)
            {
               // An empty string gives one empty entry, which matches only files with no
               // extension.
               exts =  fileExtString.Split(';');
            }

            for (int i = 0; i < FileList.Count; i++)
            {
                string fileExt = Path.GetExtension(FileList[i].Path).ToLower();

                if (exts != null)
                {
                    if (exts.Contains(fileExt))
                    {
                        result.Add(FileList[i]);
                    }
                }
                else
                {
                    result.Add(FileList[i]);
                }

            }

            return result;
        }

        /// <summary>
        /// Get all Breakpoint infomation
        /// </summary>
        public List<BPInfo> GetBPInfo()
        {
            List<BPInfo> BPInfoList = new List<BPInfo>();

            for (int i = 0; i < FileList.Count; i++)
            {
                // Files with no open editor give no breakpoints, so the result only holds
                // breakpoints from open forms.
                List<int> subFileBP = FileList[i].GetBPLines();

                for (int j = 0; j < subFileBP.Count; j++)
                {
                    BPInfo info = new BPInfo();
                    info.FilePath = FileList[i].Path;
                    info.LineNum = subFileBP[j];

                    BPInfoList.Add(info);
                }
            }

            return BPInfoList;
        }

        public void ClearAllErrorMarks()
        {
            for (int i = 0; i < FileList.Count; i++)
            {
                FileList[i].ClearErrorMarks();
            }
        }

        public void ClearAllWarningMarks()
        {
            for (int i = 0; i < FileList.Count; i++)
            {
                FileList[i].ClearWarningMarks();
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("DiskDirectory:{0}\n", DiskDirectory);
            sb.AppendFormat("File Count:{0}\n", FileList.Count);
            for (int i = 0; i < FileList.Count; i++)
            {
                sb.AppendLine(FileList[i].Path);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Depth-first search of fm and its nested groups, comparing directories without regard to
        /// case; fm is passed in, so this instance's own fields are not used.
        /// </summary>
        public bool FindDiskDirectory(FileManager fm, string path)
        {
            if (fm.DiskDirectory.ToLower() == path.ToLower())
            {
                return true;
            }

            for (int i = 0; i < fm.SubFileManagerList.Count; i++)
            {
                if (FindDiskDirectory(fm.SubFileManagerList[i], path))
                {
                    return true;
                }
            }

            return false;

        }





    }
}
