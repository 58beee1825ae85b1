using System.Windows.Forms;

namespace DRATELOR
{
    /// <summary>
    /// Debug page of the message window: the debugger's messages, one row each.
    /// </summary>
    public class FormDebug : Form
    {
        private ListBox listBoxDebug;

        /// <summary>
        /// Creates the page.
        /// </summary>
        public FormDebug()
        {
            this.Text = "Debug";

            listBoxDebug = new ListBox();
            listBoxDebug.IntegralHeight = false;
            listBoxDebug.HorizontalScrollbar = true;
            listBoxDebug.Dock = DockStyle.Fill;
            this.Controls.Add(listBoxDebug);
        }

        /// <summary>
        /// Lists one debug message.
        /// </summary>
        public void AddDebugString(string msg)
        {
            listBoxDebug.Items.Add(msg);
            listBoxDebug.TopIndex = listBoxDebug.Items.Count - 1;
        }
    }
}
