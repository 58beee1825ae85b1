using System.Windows.Forms;

namespace DRATELOR
{
    /// <summary>
    /// Output page of the message window: the compiler's and the program's messages.
    /// </summary>
    public class FormOutput : Form
    {
        private TextBox textBoxOutput;

        /// <summary>
        /// Creates the page.
        /// </summary>
        public FormOutput()
        {
            this.Text = "Output";
            this.TopLevel = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;

            textBoxOutput = new TextBox();
            textBoxOutput.Multiline = true;
            textBoxOutput.ReadOnly = true;
            textBoxOutput.ScrollBars = ScrollBars.Both;
            textBoxOutput.WordWrap = false;
            textBoxOutput.Dock = DockStyle.Fill;
            this.Controls.Add(textBoxOutput);
        }

        /// <summary>
        /// Appends msg as a line.
        /// </summary>
        public void ShowString(string msg)
        {
            textBoxOutput.AppendText(msg.EndsWith("\n") ? msg : msg + "\r\n");
        }
    }
}
