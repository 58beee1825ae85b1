using System.Windows.Forms;

namespace DRATELOR
{
    /// <summary>
    /// Find in files page of the message window: one "file(line): text" row per hit.
    /// </summary>
    public class FormFindInFiles : Form
    {
        private ListBox listBoxResults;

        /// <summary>
        /// Creates the page.
        /// </summary>
        public FormFindInFiles()
        {
            this.Text = "Find in Files";
            this.TopLevel = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;

            listBoxResults = new ListBox();
            listBoxResults.IntegralHeight = false;
            listBoxResults.HorizontalScrollbar = true;
            listBoxResults.Dock = DockStyle.Fill;
            this.Controls.Add(listBoxResults);
        }

        /// <summary>
        /// Lists one hit.
        /// </summary>
        public void AddSearchResult(string str)
        {
            listBoxResults.Items.Add(str);
        }

        /// <summary>
        /// Empties the list before a new search.
        /// </summary>
        public void ClearResults()
        {
            listBoxResults.Items.Clear();
        }
    }
}
