/*
 * Shows the chip's configuration options as drop-down lists and converts between their selections
 * and an array of twenty 32-bit config words. The constructor fills each list, where an item's
 * position is usually the value stored in the word, and attaches one shared handler to every list.
 * GetConfigWordValues packs the current selections into words 0 to 3 of a fresh array, and
 * SetConfigWordValues reverses that packing to set the selections. After every change the handler
 * calls GetConfigWordValues and sends the packed words to the program's debug output, so loading
 * words through SetConfigWordValues also writes log lines.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DRATELOR.ConfigForms
{
    /// <summary>
    /// Overrides both config-word methods of FormChipConfig, so code holding the base type can read
    /// and write this chip's words without knowing the list layout.
    /// </summary>
    public class FormHS16F3211Config : FormChipConfig
    {
        /// <summary>
        /// Every list starts at index 0, and each index 0 packs to zero bits, so a newly built form
        /// returns all-zero words.
        /// </summary>
        public FormHS16F3211Config()
        {
            // InitializeComponent creates the combo boxes, so it must run before any of them is
            // touched below.
            InitializeComponent();
            // Clearing TopLevel lets the form be hosted as a child control inside another
            // container.
            this.TopLevel = false;

            // DropDownList prevents typed text, so SelectedIndex always points at one of the added
            // items. The bit packing relies on this.
            comboBoxAutoLatch.DropDownStyle = ComboBoxStyle.DropDownList;
            // The item order is the encoding: the first entry stores 0 in bit 13 and the second
            // stores 1.
            comboBoxAutoLatch.Items.Add("不自动锁存数据");
            comboBoxAutoLatch.Items.Add("自动锁存数据");
            comboBoxAutoLatch.SelectedIndex = 0;
            // The handler is attached after the default index is set, so the initial selection
            // does not trigger logging.
            comboBoxAutoLatch.SelectedIndexChanged += SelectedIndexChanged;

            // The box stays at index 0, so bit 13 of word 0 is written as 0 unless
            // SetConfigWordValues loads a 1.
            comboBoxAutoLatch.Enabled = false; //不使用自动锁存数据

            comboBoxPB3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPB3.Items.Add("复位脚");
            comboBoxPB3.Items.Add("IO");
            comboBoxPB3.SelectedIndex = 0;
            comboBoxPB3.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxOSCO.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxOSCO.Items.Add("IO");
            comboBoxOSCO.Items.Add("OSCO");
            comboBoxOSCO.SelectedIndex = 0;
            comboBoxOSCO.SelectedIndexChanged += SelectedIndexChanged;

            // Each index 0 to 7 is shifted straight into bits 8 to 10, so index 5 writes 0x500;
            // reordering these strings changes what each text stores.
            comboBoxPWRT.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPWRT.Items.Add("PWRT=WDT=18ms");
            comboBoxPWRT.Items.Add("PWRT=WDT=4.5ms");
            comboBoxPWRT.Items.Add("PWRT=WDT=288ms");
            comboBoxPWRT.Items.Add("PWRT=WDT=72ms");
            comboBoxPWRT.Items.Add("PWRT=640us,WDT=18ms");
            comboBoxPWRT.Items.Add("PWRT=640us,WDT=4.5ms");
            comboBoxPWRT.Items.Add("PWRT=640us,WDT=288ms");
            comboBoxPWRT.Items.Add("PWRT=640us,WDT=72ms");
            comboBoxPWRT.SelectedIndex = 0;
            comboBoxPWRT.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxFIRC.DropDownStyle = ComboBoxStyle.DropDownList;
            // FIRC index 3 packs as 3 << 6 = 0xC0 in word 0.
            comboBoxFIRC.Items.Add("4M");
            comboBoxFIRC.Items.Add("8M");
            comboBoxFIRC.Items.Add("1M");
            comboBoxFIRC.Items.Add("455K");
            comboBoxFIRC.SelectedIndex = 0;
            comboBoxFIRC.SelectedIndexChanged += SelectedIndexChanged;

            // Indexes 4 to 7 carry the same text but are different field values in bits 3 to 5, so
            // they are told apart by index, not by text.
            comboBoxLVD.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLVD.Items.Add("Disable");
            comboBoxLVD.Items.Add("2.0v");
            comboBoxLVD.Items.Add("2.2v");
            comboBoxLVD.Items.Add("2.4v");
            comboBoxLVD.Items.Add("2.6v");
            comboBoxLVD.Items.Add("2.6v");
            comboBoxLVD.Items.Add("2.6v");
            comboBoxLVD.Items.Add("2.6v");
            comboBoxLVD.SelectedIndex = 0;
            comboBoxLVD.SelectedIndexChanged += SelectedIndexChanged;

            // Clock type is the lowest field in word 0, at bit 2; bits 0, 1, 14 and 15 of word 0
            // are never set.
            comboBoxClockType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxClockType.Items.Add("IRC");
            comboBoxClockType.Items.Add("外部晶振");
            comboBoxClockType.SelectedIndex = 0;
            comboBoxClockType.SelectedIndexChanged += SelectedIndexChanged;

            // Enable comes first here, so an enabled BOR is stored as 0 in bit 12 of word 1. SMT
            // and Touch use the same order, while Protect and WDT list Disable first and store
            // Enable as 1.
            comboBoxBOR.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxBOR.Items.Add("Enable");
            comboBoxBOR.Items.Add("Disable");
            comboBoxBOR.SelectedIndex = 0;
            comboBoxBOR.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxEXT32K.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxEXT32K.Items.Add("不变");
            comboBoxEXT32K.Items.Add("增强");
            comboBoxEXT32K.SelectedIndex = 0;
            comboBoxEXT32K.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxOTPReadCycle.DropDownStyle = ComboBoxStyle.DropDownList;
            // These four entries get their stored bits from a switch in GetConfigWordValues, not
            // from the index itself.
            comboBoxOTPReadCycle.Items.Add("全周期");
            comboBoxOTPReadCycle.Items.Add("半周期");
            comboBoxOTPReadCycle.Items.Add("1/4周期");
            comboBoxOTPReadCycle.Items.Add("低功耗模式");
            comboBoxOTPReadCycle.SelectedIndex = 0;
            comboBoxOTPReadCycle.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxSMT.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSMT.Items.Add("Enable");
            comboBoxSMT.Items.Add("Disable");
            comboBoxSMT.SelectedIndex = 0;
            comboBoxSMT.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxReadPort.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxReadPort.Items.Add("Form Register");
            comboBoxReadPort.Items.Add("Form Pin");
            comboBoxReadPort.SelectedIndex = 0;
            comboBoxReadPort.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxFcpu.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFcpu.Items.Add("4分频");
            comboBoxFcpu.Items.Add("2分频");
            comboBoxFcpu.Items.Add("8分频");
            comboBoxFcpu.SelectedIndex = 0;
            comboBoxFcpu.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxProtect.DropDownStyle = ComboBoxStyle.DropDownList;
            // Disable is index 0, so choosing Enable sets bit 1 of word 1 (value 0x02).
            comboBoxProtect.Items.Add("Disable");
            comboBoxProtect.Items.Add("Enable");
            comboBoxProtect.SelectedIndex = 0;
            comboBoxProtect.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxWDT.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxWDT.Items.Add("Disable");
            comboBoxWDT.Items.Add("Enable");
            comboBoxWDT.SelectedIndex = 0;
            comboBoxWDT.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxTouch.DropDownStyle = ComboBoxStyle.DropDownList;
            // Enable is index 0, so word 3 is 0 when touch is enabled and 1 when it is disabled.
            comboBoxTouch.Items.Add("Enable");
            comboBoxTouch.Items.Add("Disable");
            comboBoxTouch.SelectedIndex = 0;
            comboBoxTouch.SelectedIndexChanged += SelectedIndexChanged;

            comboBoxHRC.DropDownStyle = ComboBoxStyle.DropDownList;
            // Index 1 sets bit 13 of word 2, which is 0x2000.
            comboBoxHRC.Items.Add("不加倍");
            comboBoxHRC.Items.Add("加倍");
            comboBoxHRC.SelectedIndex = 0;
            comboBoxHRC.SelectedIndexChanged += SelectedIndexChanged;
        }

        /// <summary>
        /// On every selection change, this logs all 20 config words as four-digit hex.
        /// </summary>
        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender is ignored and the whole array is rebuilt from every box, so each log
            // line shows the full current state and not only the field that changed.
            uint[] config = GetConfigWordValues();
            string str = "Configs:";
            for (int i = 0; i < config.Length; i++)
            {
                // X4 pads to at least four hex digits, so 0x258 prints as 0258, and each of the 20
                // words adds five characters to the line.
                str += String.Format(" {0:X4}", config[i]);
            }
            DRATELOR.DRATELORGlobal.DebugOutput(str);
        }

        /// <summary>
        /// This packs every selection into a new array of 20 words that starts at zero, so fields
        /// can simply be ORed in. Only words 0 to 3 receive bits and the rest stay zero. Every
        /// field fits in the low 16 bits, which matches the four-digit hex log. For example, PWRT
        /// index 2, FIRC index 1 and LVD index 3 give 0x200 | 0x40 | 0x18 = 0x258 in word 0.
        /// </summary>
        public override uint[] GetConfigWordValues()
        {
            // A new array on each call means no bits from an earlier call survive and the caller
            // gets an array of its own.
            uint[] config = new uint[20];
            // SelectedIndex is an int shifted before the cast to uint. The widest value here is 7
            // << 8 and the largest shift is 13, so every result stays far below the sign bit.
            config[0] |= (uint)(comboBoxAutoLatch.SelectedIndex << 13);
            config[0] |= (uint)(comboBoxPB3.SelectedIndex << 12);
            config[0] |= (uint)(comboBoxOSCO.SelectedIndex << 11);
            // The PWRT field is 3 bits wide (bits 8 to 10) for its 8 entries. FIRC uses bits 6 and
            // 7 for its 4 entries, and LVD uses bits 3 to 5 for its 8 entries. Each field's width
            // must cover its list count, or it spills into the neighbouring field.
            config[0] |= (uint)(comboBoxPWRT.SelectedIndex << 8);
            config[0] |= (uint)(comboBoxFIRC.SelectedIndex << 6);
            config[0] |= (uint)(comboBoxLVD.SelectedIndex << 3);
            config[0] |= (uint)(comboBoxClockType.SelectedIndex << 2);
            config[1] |= (uint)(comboBoxBOR.SelectedIndex << 12);
            config[1] |= (uint)(comboBoxEXT32K.SelectedIndex << 11);
            // The OTP read cycle is not the list index shifted into place. Each choice sets a
            // fixed bit pattern in bits 8 to 10, and SetConfigWordValues must decode the same
            // patterns.
            switch (comboBoxOTPReadCycle.SelectedIndex)
            {
                case 0:
                    // ORing 0 leaves bits 8 to 10 clear for the first choice.
                    config[1] |= 0;
                    break;
                case 1:
                    // Index 1 adds 0x400, index 2 adds 0x600 and index 3 adds 0x500. Read as a
                    // 3-bit field, these are 4, 6 and 5.
                    config[1] |= 1 << 10;
                    break;
                case 2:
                    config[1] |= (1 << 10) | (1 << 9);
                    break;
                case 3:
                    config[1] |= (1 << 10) | (1 << 8);
                    break;
            }
            config[1] |= (uint)(comboBoxSMT.SelectedIndex << 6);
            config[1] |= (uint)(comboBoxReadPort.SelectedIndex << 5);
            // The Fcpu list order does not match the field values: index 1 writes 2 and index 2
            // writes 3 into bits 2 and 3. Value 1 is never produced.
            switch (comboBoxFcpu.SelectedIndex)
            {
                case 0:
                    config[1] |= 0;
                    break;
                case 1:
                    // 0x02 << 2 is 0x08, and index 2 below adds 0x03 << 2 = 0x0C.
                    config[1] |= 0x02 << 2;     //2分频
                    break;
                case 2:
                    config[1] |= 0x03 << 2;     //8分频
                    break;
            }
            config[1] |= (uint)(comboBoxProtect.SelectedIndex << 1);
            // WDT sits in bit 0, so its index is ORed in without a shift.
            config[1] |= (uint)(comboBoxWDT.SelectedIndex);
            // HRC is bit 13 of word 2, and Touch is bit 0 of word 3.
            config[2] |= (uint)(comboBoxHRC.SelectedIndex << 13);
            // Word 3 carries only this one bit.
            config[3] |= (uint)(comboBoxTouch.SelectedIndex);

            // Words 4 to 19 come back as zero.
            return config;
        }

        /// <summary>
        /// This unpacks words back into selections, so the array needs at least 4 elements. Each
        /// assignment that changes an index raises SelectedIndexChanged, which logs the config
        /// words again, so one load can produce several log lines.
        /// </summary>
        public override void SetConfigWordValues(uint[] config)
        {
            // The auto-latch bit is restored even though the box is disabled, so a stored 1 still
            // shows up in the display.
            comboBoxAutoLatch.SelectedIndex = (int)(config[0] >> 13) & 1;
            comboBoxPB3.SelectedIndex = (int)(config[0] >> 12) & 1;
            // The handler fires as soon as each assignment changes an index. Log lines written
            // during a load therefore mix fields already loaded with fields that still hold their
            // old selections.
            comboBoxOSCO.SelectedIndex = (int)(config[0] >> 11) & 1;
            // The masks match the field widths used when packing. Because of this, every decoded
            // index stays within the list counts: 8 entries for PWRT and LVD, and 4 for FIRC.
            comboBoxPWRT.SelectedIndex = (int)(config[0] >> 8) & 7;
            // Example: word 0 = 0x258 gives PWRT (0x258 >> 8) & 7 = 2, FIRC (0x258 >> 6) & 3 = 9 &
            // 3 = 1, and LVD (0x258 >> 3) & 7 = 75 & 7 = 3. This matches the packing example.
            comboBoxFIRC.SelectedIndex = (int)(config[0] >> 6) & 3;
            comboBoxLVD.SelectedIndex = (int)(config[0] >> 3) & 7;
            comboBoxClockType.SelectedIndex = (int)(config[0] >> 2) & 1;
            // Bits 4, 7 and 13 to 15 of word 1 belong to no field, so any value in them is dropped
            // on load and is not written back by GetConfigWordValues.
            comboBoxBOR.SelectedIndex = (int)(config[1] >> 12) & 1;
            comboBoxEXT32K.SelectedIndex = (int)(config[1] >> 11) & 1;
            // The three bits 8 to 10 are matched as a whole, so only the patterns written by
            // GetConfigWordValues are recognised: 0 gives index 0, 4 (bit 10) gives 1, 6 (bits 10
            // and 9) gives 2, and 5 (bits 10 and 8) gives 3. Any other pattern leaves the current
            // selection unchanged.
            switch ((config[1] >> 8) & 0x7)
            {
                case 0:
                    comboBoxOTPReadCycle.SelectedIndex = 0;
                    break;
                case 4:
                    comboBoxOTPReadCycle.SelectedIndex = 1;
                    break;
                case 6:
                    comboBoxOTPReadCycle.SelectedIndex = 2;
                    break;
                case 5:
                    comboBoxOTPReadCycle.SelectedIndex = 3;
                    break;
            }
            // Each single-bit field is shifted down and masked with 1, which gives index 0 or 1,
            // and every two-item list accepts both.
            comboBoxSMT.SelectedIndex = (int)(config[1] >> 6) & 1;
            comboBoxReadPort.SelectedIndex = (int)(config[1] >> 5) & 1;
            // Bits 2 and 3 are decoded as 0, 2 or 3, mirroring the encoder. A stored value of 1
            // matches no case and keeps whatever divider was already selected.
            switch ((config[1] >> 2) & 0x3)
            {
                case 0:
                    comboBoxFcpu.SelectedIndex = 0;
                    break;
                case 2:
                    comboBoxFcpu.SelectedIndex = 1;
                    break;
                case 3:
                    comboBoxFcpu.SelectedIndex = 2;
                    break;
            }
            comboBoxProtect.SelectedIndex = (int)(config[1] >> 1) & 1;
            comboBoxWDT.SelectedIndex = (int)(config[1] >> 0) & 1;
            // Only bit 13 of word 2 and bit 0 of word 3 are read from those words, and words 4 and
            // above are not read at all.
            comboBoxHRC.SelectedIndex = (int)(config[2] >> 13) & 1;
            comboBoxTouch.SelectedIndex = (int)(config[3] >> 0) & 1;
        }

        #region Dispose and InitializeComponent
        /// <summary>
        /// The components field is never assigned in this class, so the null check keeps disposal
        /// from throwing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs whether disposing is true or false; only the components container
            // depends on the flag.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all controls, then adds them to groupBox1 between SuspendLayout and ResumeLayout
        /// so that layout is worked out once at the end. Rows are 26 pixels apart, with the label
        /// at x 6 and the list at x 155. List items are not added here; the constructor adds them
        /// after this method returns.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxHRC = new System.Windows.Forms.ComboBox();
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
            this.comboBoxReadPort = new System.Windows.Forms.ComboBox();
            this.comboBoxSMT = new System.Windows.Forms.ComboBox();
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
            this.groupBox1.Controls.Add(this.comboBoxReadPort);
            this.groupBox1.Controls.Add(this.comboBoxSMT);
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
            this.groupBox1.Size = new System.Drawing.Size(493, 498);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "芯片配置字";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 433);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(113, 12);
            this.label11.TabIndex = 69;
            this.label11.Text = "内置高速时钟频率：";
            // 
            // comboBoxHRC
            // 
            this.comboBoxHRC.FormattingEnabled = true;
            this.comboBoxHRC.Location = new System.Drawing.Point(155, 430);
            this.comboBoxHRC.Name = "comboBoxHRC";
            this.comboBoxHRC.Size = new System.Drawing.Size(333, 20);
            this.comboBoxHRC.TabIndex = 68;
            // 
            // labelTouch
            // 
            this.labelTouch.AutoSize = true;
            this.labelTouch.Location = new System.Drawing.Point(6, 407);
            this.labelTouch.Name = "labelTouch";
            this.labelTouch.Size = new System.Drawing.Size(41, 12);
            this.labelTouch.TabIndex = 67;
            this.labelTouch.Text = "触摸：";
            // 
            // comboBoxTouch
            // 
            this.comboBoxTouch.FormattingEnabled = true;
            this.comboBoxTouch.Location = new System.Drawing.Point(155, 404);
            this.comboBoxTouch.Name = "comboBoxTouch";
            this.comboBoxTouch.Size = new System.Drawing.Size(333, 20);
            this.comboBoxTouch.TabIndex = 66;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 381);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 65;
            this.label16.Text = "看门狗：";
            // 
            // comboBoxWDT
            // 
            this.comboBoxWDT.FormattingEnabled = true;
            this.comboBoxWDT.Location = new System.Drawing.Point(155, 378);
            this.comboBoxWDT.Name = "comboBoxWDT";
            this.comboBoxWDT.Size = new System.Drawing.Size(333, 20);
            this.comboBoxWDT.TabIndex = 64;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 355);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 12);
            this.label15.TabIndex = 63;
            this.label15.Text = "加密：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 329);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 62;
            this.label14.Text = "Fcpu：";
            // 
            // comboBoxProtect
            // 
            this.comboBoxProtect.FormattingEnabled = true;
            this.comboBoxProtect.Location = new System.Drawing.Point(155, 352);
            this.comboBoxProtect.Name = "comboBoxProtect";
            this.comboBoxProtect.Size = new System.Drawing.Size(333, 20);
            this.comboBoxProtect.TabIndex = 61;
            // 
            // comboBoxFcpu
            // 
            this.comboBoxFcpu.FormattingEnabled = true;
            this.comboBoxFcpu.Location = new System.Drawing.Point(155, 326);
            this.comboBoxFcpu.Name = "comboBoxFcpu";
            this.comboBoxFcpu.Size = new System.Drawing.Size(333, 20);
            this.comboBoxFcpu.TabIndex = 60;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 303);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 59;
            this.label13.Text = "读端口：";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 277);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(101, 12);
            this.label12.TabIndex = 58;
            this.label12.Text = "管脚施密特输入：";
            // 
            // comboBoxReadPort
            // 
            this.comboBoxReadPort.FormattingEnabled = true;
            this.comboBoxReadPort.Location = new System.Drawing.Point(155, 300);
            this.comboBoxReadPort.Name = "comboBoxReadPort";
            this.comboBoxReadPort.Size = new System.Drawing.Size(333, 20);
            this.comboBoxReadPort.TabIndex = 56;
            // 
            // comboBoxSMT
            // 
            this.comboBoxSMT.FormattingEnabled = true;
            this.comboBoxSMT.Location = new System.Drawing.Point(155, 274);
            this.comboBoxSMT.Name = "comboBoxSMT";
            this.comboBoxSMT.Size = new System.Drawing.Size(333, 20);
            this.comboBoxSMT.TabIndex = 55;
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
            // FormHS16F3211Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(517, 583);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormHS16F3211Config";
            this.Text = "FormHS16F3211Config";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Control Members
        /// <summary>
        /// Nothing in this class assigns this field, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        /// <summary>
        /// Being internal, these lists can be changed by other code in the same assembly without
        /// going through SetConfigWordValues. Such changes still fire the logging handler.
        /// </summary>
        internal ComboBox comboBoxTouch;
        internal ComboBox comboBoxWDT;
        internal ComboBox comboBoxProtect;
        internal ComboBox comboBoxFcpu;
        internal ComboBox comboBoxReadPort;
        internal ComboBox comboBoxSMT;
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
        internal Label labelTouch;
        internal Label label16;
        internal Label label15;
        internal Label label14;
        internal Label label13;
        internal Label label12;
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
        /// <summary>
        /// label11 and comboBoxHRC are declared last here, but InitializeComponent creates them and
        /// adds them to groupBox1 first.
        /// </summary>
        internal Label label11;
        internal ComboBox comboBoxHRC;
        #endregion
    }
}
