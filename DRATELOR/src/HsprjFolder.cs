using System.Collections.Generic;

namespace DRATELOR
{
    /// <summary>
    /// HS工程文件夹
    /// </summary>
    public class HsprjFolder
    {
        /// <summary>
        /// 文件夹的路径
        /// </summary>
        public string FolderPath { get; set; }
        /// <summary>
        /// 该文件下的文件
        /// </summary>
        public List<string> FileList { get; set; }
        /// <summary>
        /// 子文件夹列表
        /// </summary>
        public List<HsprjFolder> SubFolderList { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HsprjFolder()
        {
            // Both lists start empty rather than null, so callers can add to or iterate a new
            // folder's files and subfolders without a null check.
            FileList       = new List<string>();
            SubFolderList  = new List<HsprjFolder>();
        }
    }
}
