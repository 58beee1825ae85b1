/*
 * Wraps a project file path and forwards each operation to the editor form open for that path,
 * found through Program.mainForm.DocFormManager. Each method looks the form up again on every call
 * and does nothing when none is open. BPInfo pairs a file path with a breakpoint line and is
 * filled in by FileManager.GetBPInfo.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using System.IO;



namespace DRATELOR
{
    public class HsDocument
    {
        public string Path { get; set; }

        /// <summary>
        /// Reports true when no form is open for Path, so a file that was never opened counts as
        /// saved.
        /// </summary>
        public bool Saved
        {
            get
            {
                FormDocument form = Program.mainForm.DocFormManager.FindDocumentForm(Path);
             
                if (form == null || form.Saved)
                {
                    return true;
                }

                return false;
            }
        }

        public HsDocument()
        {

        }

        public HsDocument(string path)
        {
            this.Path = path;
        }

        public void CreateFile()
        {
            FileStream fs;

            // FileMode.CreateNew throws an IOException if the file already exists; the stream is
            // closed right away, leaving an empty file.
            fs = new FileStream(Path, FileMode.CreateNew, FileAccess.ReadWrite);

            fs.Close();
        }

        public void Close()
        {
            FormDocument form = Program.mainForm.DocFormManager.FindDocumentForm(Path);
            if (form != null)
            {
                form.Close();
            }
        }

        public void Save()
        {
            FormDocument form = Program.mainForm.DocFormManager.FindDocumentForm(Path);
            if (form != null)
            {
                form.SaveDocument();
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when no form is open, so GetBPInfo can loop over the
        /// result without a check.
        /// </summary>
        public List<int> GetBPLines()
        {
            FormDocument form = Program.mainForm.DocFormManager.FindDocumentForm(Path);
            var result = new List<int>();

            if (form != null)
            {
                result.AddRange(form.Editor.GetAllBreakpoints());
            }

            return result;
        }

        public void ClearErrorMarks()
        {
            FormDocument form = Program.mainForm.DocFormManager.FindDocumentForm(Path);

            if (form != null)
            {
                form.Editor.ClearErrorMark();
            }
        }

        public void ClearWarningMarks()
        {
            FormDocument form = Program.mainForm.DocFormManager.FindDocumentForm(Path);

            if (form != null)
            {
                form.Editor.ClearWarningMark();
            }
        }

        public void OnNewDebuger(AbstractDebuger debuger)
        {
            FormDocument form = Program.mainForm.DocFormManager.FindDocumentForm(Path);

            if (form != null)
            {
                form.OnNewDebuger(debuger);
            }
        }
    }


    public class BPInfo
    {
        public string FilePath { get; set; }
        public int LineNum { get; set; }

        public BPInfo()
        {

        }
    }

}
