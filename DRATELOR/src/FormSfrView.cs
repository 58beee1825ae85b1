using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRATELOR.Chips;
using ZGuiLib;

namespace DRATELOR
{
    /// <summary>
    /// SFR window: one row per visable register of the chip (name, address, value) with its bits
    /// as child rows, refreshed after each read round of the debugger.
    /// </summary>
    public class FormSfrView : Form
    {
        private AbstractDebuger debuger;

        /// <summary>
        /// The rows and the registers they show, in the same order.
        /// </summary>
        private List<Tuple<ZListTreeViewItem, Sfr>> rows = new List<Tuple<ZListTreeViewItem, Sfr>>();

        /// <summary>
        /// The register list: columns Name, Address, Value.
        /// </summary>
        public ZListTreeView SfrList { get; private set; }

        /// <summary>
        /// Creates the window with an empty list.
        /// </summary>
        public FormSfrView()
        {
            this.Text = "SFR";
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.ClientSize = new System.Drawing.Size(360, 480);

            SfrList = new ZListTreeView();
            SfrList.Columns.Add("Name", 160);
            SfrList.Columns.Add("Address", 80);
            SfrList.Columns.Add("Value", 80);
            SfrList.Dock = DockStyle.Fill;
            SfrList.Parent = this;

            // Closing hides the window, so View > SFR shows the same one again.
            this.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        /// <summary>
        /// Lists the registers of debuger's chip and follows its read rounds; null stops following
        /// and keeps the last values shown.
        /// </summary>
        public void SetDebuger(AbstractDebuger debuger)
        {
            if (this.debuger != null)
            {
                this.debuger.OnUpdateValue -= Debuger_OnUpdateValue;
            }
            this.debuger = debuger;
            if (debuger == null)
            {
                return;
            }

            SfrList.Items.Clear();
            rows.Clear();
            foreach (Sfr sfr in debuger.PrjManager.CurProject.CurChip.Sfrs)
            {
                if (!sfr.Visable)
                {
                    continue;
                }
                ZListTreeViewItem item = new ZListTreeViewItem(new string[] { sfr.Name, string.Format("0x{0:X2}", sfr.Addr), "--" });
                foreach (Sfr bit in sfr.Bits)
                {
                    // A bit's Addr is its position in the register.
                    item.Items.Add(new ZListTreeViewItem(new string[] { bit.Name, string.Format("bit {0}", bit.Addr), "-" }));
                }
                SfrList.AddItem(item);
                rows.Add(new Tuple<ZListTreeViewItem, Sfr>(item, sfr));
            }

            debuger.OnUpdateValue += Debuger_OnUpdateValue;
        }

        private void Debuger_OnUpdateValue(object sender, EventArgs e)
        {
            // Raised on the reader thread: the values are copied here and shown on the window's
            // thread.
            AbstractDebuger current = debuger;
            if (current == null)
            {
                return;
            }
            // The device has 512 bytes of RAM, so every register address is below 0x200.
            uint[] values = FormRamView.ReadValues(current.Debuger.ReadDataCommandList, 0x200);
            if (IsHandleCreated)
            {
                BeginInvoke(new Action<uint[]>(ShowValues), values);
            }
        }

        private void ShowValues(uint[] values)
        {
            foreach (Tuple<ZListTreeViewItem, Sfr> row in rows)
            {
                uint value = values[row.Item2.ReadAddr];
                row.Item1.SubItems[2].Text = string.Format("{0:X2}", value);
                for (int i = 0; i < row.Item2.Bits.Count; i++)
                {
                    row.Item1.Items[i].SubItems[2].Text = ((value >> row.Item2.Bits[i].Addr) & 1).ToString();
                }
            }
            SfrList.Invalidate();
        }
    }
}
