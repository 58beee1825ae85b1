/*
 * Shows a chip configuration page whose drop-down selections are packed into and unpacked from an
 * array of configuration words. The constructor fills each combo box, picks a default and only
 * then attaches one shared change handler, so building the page logs nothing. GetConfigWordValues
 * ORs each selection index, or a mapped code, into a fixed bit field of words 0 to 3.
 * SetConfigWordValues reverses this with shifts and masks, and each selection it changes fires the
 * handler, which logs the resulting words as hex. The form is built borderless and non-top-level
 * so it can be hosted inside another container.
 */
using System;
using System.Windows.Forms;

namespace DRATELOR.ConfigForms
{
    /// <summary>
    /// Per-chip page: the base type's GetConfigWordValues and SetConfigWordValues overrides carry
    /// the whole word layout for this chip.
    /// </summary>
    public class FormHS23F2211BConfig : FormChipConfig
    {
        /// <summary>
        /// Container that Dispose releases only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        internal ComboBox comboBoxTouch;
        internal ComboBox comboBoxWDT;
        internal ComboBox comboBoxProtect;
        internal ComboBox comboBoxFcpu;
        internal ComboBox comboBoxReadPort;
        internal ComboBox comboBoxSMT;
        internal ComboBox comboBoxPICMode;
        internal ComboBox comboBoxOTPReadCycle;
        internal ComboBox comboBoxEXT32K;
        internal ComboBox comboBoxBOR;
        internal ComboBox comboBoxClockType;
        internal ComboBox comboBoxLVD;
        internal ComboBox comboBoxFIRC;
        internal ComboBox comboBoxPWRT;
        internal ComboBox comboBoxOSCO;
        internal ComboBox comboBoxPB3;
        internal ComboBox comboBoxAutoLatch;
        internal GroupBox groupBox1;
        internal Label labelTouch;
        internal Label label16;
        internal Label label15;
        internal Label label14;
        internal Label label13;
        internal Label label12;
        internal Label labelPicMode;
        internal Label label10;
        internal Label label9;
        internal Label label8;
        internal Label label7;
        internal Label label6;
        internal Label label5;
        internal Label label4;
        internal Label label3;
        internal Label label2;
        internal Label label1;
        internal Label label11;
        internal ComboBox comboBoxHRC;

        /// <summary>
        /// Item order in each combo box is significant, because the selection index itself, or a
        /// code chosen from it, is what goes into the configuration bits.
        /// </summary>
        public FormHS23F2211BConfig()
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            // A non-top-level form can be added to another control's Controls collection and shown
            // as an embedded panel.
            this.TopLevel = false;

            this.comboBoxAutoLatch.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAutoLatch.Items.Add("不自动锁存数据");
            this.comboBoxAutoLatch.Items.Add("自动锁存数据");
            // The default index is set before the handler is attached, so this initial selection
            // produces no debug output; the same order holds for every combo box below.
            this.comboBoxAutoLatch.SelectedIndex = 0;
            this.comboBoxAutoLatch.SelectedIndexChanged += this.SelectedIndexChanged;
            // Disabled for the user, yet its index is still written to bit 13 of word 0 and can
            // still be changed by SetConfigWordValues.
            this.comboBoxAutoLatch.Enabled = false;

            this.comboBoxPB3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPB3.Items.Add("复位脚");
            this.comboBoxPB3.Items.Add("IO");
            this.comboBoxPB3.SelectedIndex = 0;
            this.comboBoxPB3.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxOSCO.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOSCO.Items.Add("IO");
            this.comboBoxOSCO.Items.Add("OSCO");
            this.comboBoxOSCO.SelectedIndex = 0;
            this.comboBoxOSCO.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxPWRT.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPWRT.Items.Add("PWRT=WDT=18ms");
            this.comboBoxPWRT.Items.Add("PWRT=WDT=4.5ms");
            this.comboBoxPWRT.Items.Add("PWRT=WDT=288ms");
            this.comboBoxPWRT.Items.Add("PWRT=WDT=72ms");
            this.comboBoxPWRT.Items.Add("PWRT=640us,WDT=18ms");
            this.comboBoxPWRT.Items.Add("PWRT=640us,WDT=4.5ms");
            this.comboBoxPWRT.Items.Add("PWRT=640us,WDT=288ms");
            this.comboBoxPWRT.Items.Add("PWRT=640us,WDT=72ms");
            // Eight items match the 3-bit field at bits 10..8 of word 0, so every decoded value
            // 0..7 selects an existing item.
            this.comboBoxPWRT.SelectedIndex = 0;
            this.comboBoxPWRT.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxFIRC.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFIRC.Items.Add("4M");
            this.comboBoxFIRC.Items.Add("8M");
            this.comboBoxFIRC.Items.Add("1M");
            this.comboBoxFIRC.Items.Add("455K");
            // Four items fill the 2-bit field at bits 7..6 of word 0.
            this.comboBoxFIRC.SelectedIndex = 0;
            this.comboBoxFIRC.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxLVD.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLVD.Items.Add("Disable");
            this.comboBoxLVD.Items.Add("2.0v");
            this.comboBoxLVD.Items.Add("2.2v");
            this.comboBoxLVD.Items.Add("2.4v");
            this.comboBoxLVD.Items.Add("2.6v");
            this.comboBoxLVD.Items.Add("2.6v");
            this.comboBoxLVD.Items.Add("2.6v");
            this.comboBoxLVD.Items.Add("2.6v");
            // Eight entries fill the 3-bit field at bits 5..3 of word 0, so decoding with mask 7
            // cannot select past the list.
            this.comboBoxLVD.SelectedIndex = 0;
            this.comboBoxLVD.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxClockType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxClockType.Items.Add("IRC");
            this.comboBoxClockType.Items.Add("外部晶振");
            this.comboBoxClockType.SelectedIndex = 0;
            this.comboBoxClockType.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxBOR.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBOR.Items.Add("Enable");
            this.comboBoxBOR.Items.Add("Disable");
            this.comboBoxBOR.SelectedIndex = 0;
            this.comboBoxBOR.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxEXT32K.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEXT32K.Items.Add("不变");
            this.comboBoxEXT32K.Items.Add("增强");
            this.comboBoxEXT32K.SelectedIndex = 0;
            this.comboBoxEXT32K.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxOTPReadCycle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOTPReadCycle.Items.Add("全周期");
            this.comboBoxOTPReadCycle.Items.Add("半周期");
            this.comboBoxOTPReadCycle.Items.Add("1/4周期");
            this.comboBoxOTPReadCycle.Items.Add("低功耗模式");
            this.comboBoxOTPReadCycle.SelectedIndex = 0;
            this.comboBoxOTPReadCycle.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxPICMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPICMode.Items.Add("正常模式");
            this.comboBoxPICMode.Items.Add("PIC模式");
            // Defaults to the second item, unlike the other boxes here, which start at index 0.
            this.comboBoxPICMode.SelectedIndex = 1;
            this.comboBoxPICMode.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxSMT.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSMT.Items.Add("Enable");
            this.comboBoxSMT.Items.Add("Disable");
            this.comboBoxSMT.SelectedIndex = 0;
            this.comboBoxSMT.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxReadPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxReadPort.Items.Add("Form Register");
            this.comboBoxReadPort.Items.Add("Form Pin");
            this.comboBoxReadPort.SelectedIndex = 0;
            this.comboBoxReadPort.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxFcpu.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFcpu.Items.Add("4分频");
            this.comboBoxFcpu.Items.Add("2分频");
            this.comboBoxFcpu.Items.Add("8分频");
            this.comboBoxFcpu.SelectedIndex = 0;
            this.comboBoxFcpu.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxProtect.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProtect.Items.Add("Disable");
            this.comboBoxProtect.Items.Add("Enable");
            this.comboBoxProtect.SelectedIndex = 0;
            this.comboBoxProtect.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxWDT.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxWDT.Items.Add("Disable");
            this.comboBoxWDT.Items.Add("Enable");
            this.comboBoxWDT.SelectedIndex = 0;
            this.comboBoxWDT.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxTouch.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTouch.Items.Add("Enable");
            this.comboBoxTouch.Items.Add("Disable");
            this.comboBoxTouch.SelectedIndex = 0;
            this.comboBoxTouch.SelectedIndexChanged += this.SelectedIndexChanged;

            this.comboBoxHRC.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxHRC.Items.Add("不加倍");
            this.comboBoxHRC.Items.Add("加倍");
            this.comboBoxHRC.SelectedIndex = 0;
            this.comboBoxHRC.SelectedIndexChanged += this.SelectedIndexChanged;
        }

        /// <summary>
        /// Shared handler for every combo box; each call rebuilds the full word array from the
        /// current selections instead of tracking which box changed.
        /// </summary>
        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            var configWords = GetConfigWordValues();
            string outstr = "Configs:";
            for (var i = 0; i < configWords.Length; i++)
            {
                // X4 pads each word to four hex digits, and all 20 words are written, e.g.
                // "Configs: 0540 0000 0000 0000 ..." for PWRT index 5 (0x500) plus FIRC index 1
                // (0x40).
                outstr += string.Format(" {0:X4}", configWords[i]);
            }
            DRATELORGlobal.DebugOutput(outstr);
        }

        public override uint[] GetConfigWordValues()
        {
            // A new uint array starts as all zeros, so each field is simply ORed in; only words
            // 0..3 are written and words 4..19 stay zero.
            uint[] configWords = new uint[20];
            // Word 0 layout: bit 13 auto-latch, bit 12 PB3, bit 11 OSCO, bits 10..8 PWRT, bits
            // 7..6 FIRC, bits 5..3 LVD, bit 2 clock type.
            configWords[0] |= (uint)(this.comboBoxAutoLatch.SelectedIndex << 13);
            configWords[0] |= (uint)(this.comboBoxPB3.SelectedIndex << 12);
            configWords[0] |= (uint)(this.comboBoxOSCO.SelectedIndex << 11);
            configWords[0] |= (uint)(this.comboBoxPWRT.SelectedIndex << 8);
            configWords[0] |= (uint)(this.comboBoxFIRC.SelectedIndex << 6);
            configWords[0] |= (uint)(this.comboBoxLVD.SelectedIndex << 3);
            configWords[0] |= (uint)(this.comboBoxClockType.SelectedIndex << 2);
            // Word 1 takes BOR at bit 12 and EXT32K at bit 11; the read-cycle and Fcpu fields
            // below use codes that differ from the selection index.
            configWords[1] |= (uint)(this.comboBoxBOR.SelectedIndex << 12);
            configWords[1] |= (uint)(this.comboBoxEXT32K.SelectedIndex << 11);
            // The 3-bit field at bits 10..8 is set from a code, not from the index: index 1 writes
            // 4 (0x400), index 2 writes 6 (0x600), index 3 writes 5 (0x500).
            switch (this.comboBoxOTPReadCycle.SelectedIndex)
            {
                case 0: // Normal
                    configWords[1] |= 0x0000;
                    break;
                case 1: // 1/2
                    configWords[1] |= 4 << 8;
                    break;
                case 2: // 1/4
                    configWords[1] |= 6 << 8;
                    break;
                case 3: // Low Power
                    configWords[1] |= 5 << 8;
                    break;
            }
            configWords[1] |= (uint)(this.comboBoxSMT.SelectedIndex << 6);
            configWords[1] |= (uint)(this.comboBoxReadPort.SelectedIndex << 5);
            // Bits 3..2 take code 0, 2 or 3 for indices 0, 1, 2, so code 1 is never produced; e.g.
            // index 2 gives 3 << 2 = 0x0C.
            switch (this.comboBoxFcpu.SelectedIndex)
            {
                case 0: // 4div
                    configWords[1] |= 0x0000;
                    break;
                case 1: // 2div
                    configWords[1] |= 0x0002 << 2;
                    break;
                case 2: // 8div
                    configWords[1] |= 0x0003 << 2;
                    break;
            }
            // Bit 1 is protection and bit 0 the watchdog, both taken straight from a two-item
            // index.
            configWords[1] |= (uint)(this.comboBoxProtect.SelectedIndex << 1);
            configWords[1] |= (uint)this.comboBoxWDT.SelectedIndex;
            // Word 2 holds only the HRC choice at bit 13, and word 3 only the touch choice at bit
            // 0.
            configWords[2] |= (uint)(this.comboBoxHRC.SelectedIndex << 13);
            configWords[3] |= (uint)this.comboBoxTouch.SelectedIndex;

            return configWords;
        }

        /// <summary>
        /// Assigning SelectedIndex raises SelectedIndexChanged whenever the value actually differs,
        /// so loading a configuration can log several intermediate word arrays.
        /// </summary>
        public override void SetConfigWordValues(uint[] config)
        {
            // A null array leaves every selection as it was.
            if (config == null)
                return;

            // Indexes config[0] through config[3], so the array needs at least four elements; each
            // mask keeps the decoded index inside its box's item count, e.g. bit 13 masked with 1
            // gives 0 or 1.
            this.comboBoxAutoLatch.SelectedIndex = (int)(config[0] >> 13) & 0x0001;
            this.comboBoxPB3.SelectedIndex = (int)(config[0] >> 12) & 0x0001;
            this.comboBoxOSCO.SelectedIndex = (int)(config[0] >> 11) & 0x0001;
            this.comboBoxPWRT.SelectedIndex = (int)(config[0] >> 8) & 0x0007;
            this.comboBoxFIRC.SelectedIndex = (int)(config[0] >> 6) & 0x0003;
            this.comboBoxLVD.SelectedIndex = (int)(config[0] >> 3) & 0x0007;
            this.comboBoxClockType.SelectedIndex = (int)(config[0] >> 2) & 0x0001;
            this.comboBoxBOR.SelectedIndex = (int)(config[1] >> 12) & 0x0001;
            this.comboBoxEXT32K.SelectedIndex = (int)(config[1] >> 11) & 0x0001;
            // Reverses the code mapping used when packing: 4 gives index 1, 6 gives 2, 5 gives 3;
            // the codes 1, 2, 3 and 7 match no case and leave the current selection unchanged.
            switch ((config[1] >> 8) & 0x0007)
            {
                case 0:
                    this.comboBoxOTPReadCycle.SelectedIndex = 0;
                    break;
                case 4:
                    this.comboBoxOTPReadCycle.SelectedIndex = 1;
                    break;
                case 6:
                    this.comboBoxOTPReadCycle.SelectedIndex = 2;
                    break;
                case 5:
                    this.comboBoxOTPReadCycle.SelectedIndex = 3;
                    break;
            }
            this.comboBoxSMT.SelectedIndex = (int)(config[1] >> 6) & 0x0001;
            this.comboBoxReadPort.SelectedIndex = (int)(config[1] >> 5) & 0x0001;
            // Field value 1 matches no case, so the Fcpu selection then keeps its previous value.
            switch ((config[1] >> 2) & 0x0003)
            {
                case 0: // 4div
                    this.comboBoxFcpu.SelectedIndex = 0;
                    break;
                case 2: // 2div
                    this.comboBoxFcpu.SelectedIndex = 1;
                    break;
                case 3: // 8div
                    this.comboBoxFcpu.SelectedIndex = 2;
                    break;
            }
            this.comboBoxProtect.SelectedIndex = (int)(config[1] >> 1) & 0x0001;
            this.comboBoxWDT.SelectedIndex = (int)(config[1] >> 0) & 0x0001;
            this.comboBoxHRC.SelectedIndex = (int)(config[2] >> 13) & 0x0001;
            this.comboBoxTouch.SelectedIndex = (int)(config[3] >> 0) & 0x0001;
        }

        /// <summary>
        /// Releases the designer container when disposing, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: labels sit at x 6 and each combo box at x 155, width 333, in rows 26
        /// pixels apart from y 14 to y 456 inside one group box; the constructor later sets each
        /// box's drop-down style and items.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelTouch = new System.Windows.Forms.Label();
            this.comboBoxTouch = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBoxWDT = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBoxProtect = new System.Windows.Forms.ComboBox();
            this.comboBoxFcpu = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.labelPicMode = new System.Windows.Forms.Label();
            this.comboBoxReadPort = new System.Windows.Forms.ComboBox();
            this.comboBoxSMT = new System.Windows.Forms.ComboBox();
            this.comboBoxPICMode = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxOTPReadCycle = new System.Windows.Forms.ComboBox();
            this.comboBoxEXT32K = new System.Windows.Forms.ComboBox();
            this.comboBoxBOR = new System.Windows.Forms.ComboBox();
            this.comboBoxClockType = new System.Windows.Forms.ComboBox();
            this.comboBoxLVD = new System.Windows.Forms.ComboBox();
            this.comboBoxFIRC = new System.Windows.Forms.ComboBox();
            this.comboBoxPWRT = new System.Windows.Forms.ComboBox();
            this.comboBoxOSCO = new System.Windows.Forms.ComboBox();
            this.comboBoxPB3 = new System.Windows.Forms.ComboBox();
            this.comboBoxAutoLatch = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxHRC = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.comboBoxHRC);
            this.groupBox1.Controls.Add(this.labelTouch);
            this.groupBox1.Controls.Add(this.comboBoxTouch);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.comboBoxWDT);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.comboBoxProtect);
            this.groupBox1.Controls.Add(this.comboBoxFcpu);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.labelPicMode);
            this.groupBox1.Controls.Add(this.comboBoxReadPort);
            this.groupBox1.Controls.Add(this.comboBoxSMT);
            this.groupBox1.Controls.Add(this.comboBoxPICMode);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBoxOTPReadCycle);
            this.groupBox1.Controls.Add(this.comboBoxEXT32K);
            this.groupBox1.Controls.Add(this.comboBoxBOR);
            this.groupBox1.Controls.Add(this.comboBoxClockType);
            this.groupBox1.Controls.Add(this.comboBoxLVD);
            this.groupBox1.Controls.Add(this.comboBoxFIRC);
            this.groupBox1.Controls.Add(this.comboBoxPWRT);
            this.groupBox1.Controls.Add(this.comboBoxOSCO);
            this.groupBox1.Controls.Add(this.comboBoxPB3);
            this.groupBox1.Controls.Add(this.comboBoxAutoLatch);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(507, 478);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "芯片配置字";
            // 
            // labelTouch
            // 
            this.labelTouch.AutoSize = true;
            this.labelTouch.Location = new System.Drawing.Point(6, 433);
            this.labelTouch.Name = "labelTouch";
            this.labelTouch.Size = new System.Drawing.Size(41, 12);
            this.labelTouch.TabIndex = 67;
            this.labelTouch.Text = "触摸：";
            // 
            // comboBoxTouch
            // 
            this.comboBoxTouch.FormattingEnabled = true;
            this.comboBoxTouch.Location = new System.Drawing.Point(155, 430);
            this.comboBoxTouch.Name = "comboBoxTouch";
            this.comboBoxTouch.Size = new System.Drawing.Size(333, 20);
            this.comboBoxTouch.TabIndex = 66;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 407);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 65;
            this.label16.Text = "看门狗：";
            // 
            // comboBoxWDT
            // 
            this.comboBoxWDT.FormattingEnabled = true;
            this.comboBoxWDT.Location = new System.Drawing.Point(155, 404);
            this.comboBoxWDT.Name = "comboBoxWDT";
            this.comboBoxWDT.Size = new System.Drawing.Size(333, 20);
            this.comboBoxWDT.TabIndex = 64;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 381);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 12);
            this.label15.TabIndex = 63;
            this.label15.Text = "加密：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 355);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 62;
            this.label14.Text = "Fcpu：";
            // 
            // comboBoxProtect
            // 
            this.comboBoxProtect.FormattingEnabled = true;
            this.comboBoxProtect.Location = new System.Drawing.Point(155, 378);
            this.comboBoxProtect.Name = "comboBoxProtect";
            this.comboBoxProtect.Size = new System.Drawing.Size(333, 20);
            this.comboBoxProtect.TabIndex = 61;
            // 
            // comboBoxFcpu
            // 
            this.comboBoxFcpu.FormattingEnabled = true;
            this.comboBoxFcpu.Location = new System.Drawing.Point(155, 352);
            this.comboBoxFcpu.Name = "comboBoxFcpu";
            this.comboBoxFcpu.Size = new System.Drawing.Size(333, 20);
            this.comboBoxFcpu.TabIndex = 60;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 329);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 59;
            this.label13.Text = "读端口：";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 303);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(101, 12);
            this.label12.TabIndex = 58;
            this.label12.Text = "管脚施密特输入：";
            // 
            // labelPicMode
            // 
            this.labelPicMode.AutoSize = true;
            this.labelPicMode.Location = new System.Drawing.Point(6, 277);
            this.labelPicMode.Name = "labelPicMode";
            this.labelPicMode.Size = new System.Drawing.Size(59, 12);
            this.labelPicMode.TabIndex = 57;
            this.labelPicMode.Text = "PIC模式：";
            // 
            // comboBoxReadPort
            // 
            this.comboBoxReadPort.FormattingEnabled = true;
            this.comboBoxReadPort.Location = new System.Drawing.Point(155, 326);
            this.comboBoxReadPort.Name = "comboBoxReadPort";
            this.comboBoxReadPort.Size = new System.Drawing.Size(333, 20);
            this.comboBoxReadPort.TabIndex = 56;
            // 
            // comboBoxSMT
            // 
            this.comboBoxSMT.FormattingEnabled = true;
            this.comboBoxSMT.Location = new System.Drawing.Point(155, 300);
            this.comboBoxSMT.Name = "comboBoxSMT";
            this.comboBoxSMT.Size = new System.Drawing.Size(333, 20);
            this.comboBoxSMT.TabIndex = 55;
            // 
            // comboBoxPICMode
            // 
            this.comboBoxPICMode.FormattingEnabled = true;
            this.comboBoxPICMode.Location = new System.Drawing.Point(155, 274);
            this.comboBoxPICMode.Name = "comboBoxPICMode";
            this.comboBoxPICMode.Size = new System.Drawing.Size(333, 20);
            this.comboBoxPICMode.TabIndex = 54;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 251);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(71, 12);
            this.label10.TabIndex = 53;
            this.label10.Text = "读OTP周期：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 225);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(107, 12);
            this.label9.TabIndex = 52;
            this.label9.Text = "外部32K晶振增强：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 199);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 12);
            this.label8.TabIndex = 51;
            this.label8.Text = "BOR滤波：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 173);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 50;
            this.label7.Text = "时钟选择：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 147);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 12);
            this.label6.TabIndex = 49;
            this.label6.Text = "LVD：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 48;
            this.label5.Text = "FIRC：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 47;
            this.label4.Text = "PWRT：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 46;
            this.label3.Text = "OSCO：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 45;
            this.label2.Text = "PB3功能：";
            // 
            // comboBoxOTPReadCycle
            // 
            this.comboBoxOTPReadCycle.FormattingEnabled = true;
            this.comboBoxOTPReadCycle.Location = new System.Drawing.Point(155, 248);
            this.comboBoxOTPReadCycle.Name = "comboBoxOTPReadCycle";
            this.comboBoxOTPReadCycle.Size = new System.Drawing.Size(333, 20);
            this.comboBoxOTPReadCycle.TabIndex = 44;
            // 
            // comboBoxEXT32K
            // 
            this.comboBoxEXT32K.FormattingEnabled = true;
            this.comboBoxEXT32K.Location = new System.Drawing.Point(155, 222);
            this.comboBoxEXT32K.Name = "comboBoxEXT32K";
            this.comboBoxEXT32K.Size = new System.Drawing.Size(333, 20);
            this.comboBoxEXT32K.TabIndex = 43;
            // 
            // comboBoxBOR
            // 
            this.comboBoxBOR.FormattingEnabled = true;
            this.comboBoxBOR.Location = new System.Drawing.Point(155, 196);
            this.comboBoxBOR.Name = "comboBoxBOR";
            this.comboBoxBOR.Size = new System.Drawing.Size(333, 20);
            this.comboBoxBOR.TabIndex = 42;
            // 
            // comboBoxClockType
            // 
            this.comboBoxClockType.FormattingEnabled = true;
            this.comboBoxClockType.Location = new System.Drawing.Point(155, 170);
            this.comboBoxClockType.Name = "comboBoxClockType";
            this.comboBoxClockType.Size = new System.Drawing.Size(333, 20);
            this.comboBoxClockType.TabIndex = 41;
            // 
            // comboBoxLVD
            // 
            this.comboBoxLVD.FormattingEnabled = true;
            this.comboBoxLVD.Location = new System.Drawing.Point(155, 144);
            this.comboBoxLVD.Name = "comboBoxLVD";
            this.comboBoxLVD.Size = new System.Drawing.Size(333, 20);
            this.comboBoxLVD.TabIndex = 40;
            // 
            // comboBoxFIRC
            // 
            this.comboBoxFIRC.FormattingEnabled = true;
            this.comboBoxFIRC.Location = new System.Drawing.Point(155, 118);
            this.comboBoxFIRC.Name = "comboBoxFIRC";
            this.comboBoxFIRC.Size = new System.Drawing.Size(333, 20);
            this.comboBoxFIRC.TabIndex = 39;
            // 
            // comboBoxPWRT
            // 
            this.comboBoxPWRT.FormattingEnabled = true;
            this.comboBoxPWRT.Location = new System.Drawing.Point(155, 92);
            this.comboBoxPWRT.Name = "comboBoxPWRT";
            this.comboBoxPWRT.Size = new System.Drawing.Size(333, 20);
            this.comboBoxPWRT.TabIndex = 38;
            // 
            // comboBoxOSCO
            // 
            this.comboBoxOSCO.FormattingEnabled = true;
            this.comboBoxOSCO.Location = new System.Drawing.Point(155, 66);
            this.comboBoxOSCO.Name = "comboBoxOSCO";
            this.comboBoxOSCO.Size = new System.Drawing.Size(333, 20);
            this.comboBoxOSCO.TabIndex = 37;
            // 
            // comboBoxPB3
            // 
            this.comboBoxPB3.FormattingEnabled = true;
            this.comboBoxPB3.Location = new System.Drawing.Point(155, 40);
            this.comboBoxPB3.Name = "comboBoxPB3";
            this.comboBoxPB3.Size = new System.Drawing.Size(333, 20);
            this.comboBoxPB3.TabIndex = 36;
            // 
            // comboBoxAutoLatch
            // 
            this.comboBoxAutoLatch.FormattingEnabled = true;
            this.comboBoxAutoLatch.Location = new System.Drawing.Point(155, 14);
            this.comboBoxAutoLatch.Name = "comboBoxAutoLatch";
            this.comboBoxAutoLatch.Size = new System.Drawing.Size(333, 20);
            this.comboBoxAutoLatch.TabIndex = 35;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 34;
            this.label1.Text = "自动锁存数据：";
            // 
            // comboBoxHRC
            // 
            this.comboBoxHRC.FormattingEnabled = true;
            this.comboBoxHRC.Location = new System.Drawing.Point(155, 456);
            this.comboBoxHRC.Name = "comboBoxHRC";
            this.comboBoxHRC.Size = new System.Drawing.Size(333, 20);
            this.comboBoxHRC.TabIndex = 68;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 456);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(113, 12);
            this.label11.TabIndex = 69;
            this.label11.Text = "内置高速时钟频率：";
            // 
            // FormHS23F2211BConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(533, 502);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormHS23F2211BConfig";
            this.Text = "FormHS23F2211BConfig";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
