using System.Windows.Forms;

namespace DRATELOR
{
    /// <summary>
    /// Error list page of the message window: one row per compiler error or warning line; a
    /// click opens the file at the line.
    /// </summary>
    public class FormErrList : Form
    {
        private DoubleClickListView listViewErr;

        /// <summary>
        /// Creates the page.
        /// </summary>
        public FormErrList()
        {
            this.Text = "Error List";

            listViewErr = new DoubleClickListView();
            listViewErr.View = View.Details;
            listViewErr.HeaderStyle = ColumnHeaderStyle.None;
            listViewErr.Columns.Add("Message", 2000);
            listViewErr.FullRowSelect = true;
            listViewErr.MultiSelect = false;
            listViewErr.HideSelection = false;
            listViewErr.Dock = DockStyle.Fill;
            listViewErr.OnMouseLeftDown += listViewErr_OnMouseLeftDown;
            this.Controls.Add(listViewErr);
        }

        /// <summary>
        /// Lists one compiler line.
        /// </summary>
        public void AddListError(string msg)
        {
            listViewErr.Items.Add(msg);
        }

        /// <summary>
        /// Empties the list before a new compile.
        /// </summary>
        public void ClearResults()
        {
            listViewErr.Items.Clear();
        }

        private void listViewErr_OnMouseLeftDown(object sender, MouseEventArgs e)
        {
            ListViewItem item = listViewErr.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                item.Selected = true;
                OpenErrorLocation(item);
            }
        }

        /// <summary>
        /// Opens the file of the row's compiler message at its line.
        /// </summary>
        internal void OpenErrorLocation(ListViewItem item)
        {
            AbstractCompiler compiler = Program.mainForm.CompileManager.CurrentCompiler;
            if (compiler == null)
            {
                return;
            }

            var location = compiler.GetMessageLocation(item.Text);
            if (location != null)
            {
                FormDocument form = Program.mainForm.DocFormManager.ShowDocument(location.Item1);
                form.Editor.GotoLine(location.Item3);
            }
        }
    }
}
