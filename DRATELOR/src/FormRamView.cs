using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DebugService;
using DRATELOR.Chips;
using ZGuiLib;

namespace DRATELOR
{
    /// <summary>
    /// RAM window: the chip's RAM in a hex view, refreshed after each read round of the debugger.
    /// Addresses outside the chip's visable RAM areas show "--", values changed by the last round
    /// show red.
    /// </summary>
    public class FormRamView : Form
    {
        private AbstractDebuger debuger;

        /// <summary>
        /// The hex view; Data holds the values by display address, OldData those of the round
        /// before.
        /// </summary>
        public ZHexDataView HexView { get; private set; }

        /// <summary>
        /// Creates the window with an empty view.
        /// </summary>
        public FormRamView()
        {
            this.Text = "RAM";
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.ClientSize = new System.Drawing.Size(760, 360);

            HexView = new ZHexDataView();
            HexView.Mode = FormatMode.HEX16;
            HexView.Dock = DockStyle.Fill;
            HexView.Parent = this;
            SetLayout(null);

            // Closing hides the window, so View > RAM shows the same one again.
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
        /// Shows the RAM of debuger's chip and follows its read rounds; null stops following and
        /// keeps the last values shown.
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

            SetLayout(debuger.PrjManager.CurProject.CurChip);
            // The commands hold the last round read (zeros before the first): the values the next
            // round is compared with.
            HexView.Data = HexView.OldData = ReadValues(debuger.Debuger.ReadDataCommandList, HexView.Data.Length);
            debuger.OnUpdateValue += Debuger_OnUpdateValue;
        }

        /// <summary>
        /// One slot per address up to the end of the chip's last RAM area; a slot is shown when a
        /// visable area covers it.
        /// </summary>
        private void SetLayout(AbstractChip chip)
        {
            int size = 0;
            if (chip != null)
            {
                foreach (Ram ram in chip.Rams)
                {
                    size = Math.Max(size, ram.StartAddr + ram.Size);
                }
            }

            uint[] mask = new uint[size];
            uint[] map = new uint[size];
            for (int i = 0; i < size; i++)
            {
                map[i] = (uint)i;
            }
            if (chip != null)
            {
                foreach (Ram ram in chip.Rams)
                {
                    if (ram.Visable)
                    {
                        for (int i = ram.StartAddr; i < ram.StartAddr + ram.Size; i++)
                        {
                            mask[i] = 1;
                        }
                    }
                }
            }

            HexView.DataMask = mask;
            HexView.AddrMap = map;
            HexView.Data = new uint[size];
            HexView.OldData = new uint[size];
            HexView.Init();
            HexView.Invalidate();
        }

        /// <summary>
        /// The values of a read round by display address: each command's ReadBuf[5..] holds
        /// ExtraDat.Length bytes from ExtraDat.StartAddr. Addresses from size up are left out.
        /// </summary>
        internal static uint[] ReadValues(List<UsbCommand> commands, int size)
        {
            uint[] values = new uint[size];
            foreach (UsbCommand cmd in commands)
            {
                UsbCommandExtraDatReadRam extra = (UsbCommandExtraDatReadRam)cmd.ExtraDat;
                for (int i = 0; i < extra.Length && extra.StartAddr + i < size; i++)
                {
                    values[extra.StartAddr + i] = cmd.ReadBuf[5 + i];
                }
            }
            return values;
        }

        private void Debuger_OnUpdateValue(object sender, EventArgs e)
        {
            // Raised on the reader thread: the values are copied here, before the next round can
            // overwrite the commands, and shown on the window's thread.
            AbstractDebuger current = debuger;
            if (current == null)
            {
                return;
            }
            uint[] values = ReadValues(current.Debuger.ReadDataCommandList, HexView.Data.Length);
            if (IsHandleCreated)
            {
                BeginInvoke(new Action<uint[]>(ShowValues), values);
            }
        }

        private void ShowValues(uint[] values)
        {
            HexView.OldData = HexView.Data;
            HexView.Data = values;
            HexView.Invalidate();
        }
    }
}
