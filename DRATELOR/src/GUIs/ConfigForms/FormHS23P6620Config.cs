/*
 * Edits a chip's configuration words through drop-down lists and pin check boxes. The constructor
 * fills every list, so an item's position is the raw value written to its field.
 * GetConfigWordValues ORs each index or check state into words 0-2 at fixed shifts, and
 * SetConfigWordValues masks and shifts the same fields back out to restore the controls. Both
 * methods have to keep the same bit positions, or a saved configuration reloads to a different
 * screen.
 */
using DRATELOR.ConfigForms;
using System.Windows.Forms;

namespace DRATELOR.Src.GUIs.ConfigForms
{
    public partial class FormHS23P6620Config : FormChipConfig
    {
        /// <summary>
        /// Every list starts at index 0 and no box is checked, so a new form encodes to zero in
        /// words 0-2.
        /// </summary>
        public FormHS23P6620Config() : base()
        {
            // The controls are created here, so this has to run before any list below is touched.
            InitializeComponent();
            comboBoxRTC.Items.Clear();
            comboBoxRTC.Items.Add("Disable");
            comboBoxRTC.Items.Add("Enable");
            comboBoxRTC.SelectedIndex = 0;

            // The item order is the encoding: LVD_L, LVD_M and LVD_H become 0, 1 and 2 in bits
            // 12-11.
            comboBoxLVD.Items.Clear();
            comboBoxLVD.Items.Add("LVD_L");
            comboBoxLVD.Items.Add("LVD_M");
            comboBoxLVD.Items.Add("LVD_H");
            comboBoxLVD.SelectedIndex = 0;

            comboBoxRST_TM.Items.Clear();
            comboBoxRST_TM.Items.Add("18ms");
            comboBoxRST_TM.Items.Add("36ms");
            comboBoxRST_TM.Items.Add("72ms");
            comboBoxRST_TM.Items.Add("144ms");
            comboBoxRST_TM.SelectedIndex = 0;

            comboBoxRST_SEL.Items.Clear();
            comboBoxRST_SEL.Items.Add("IO");
            comboBoxRST_SEL.Items.Add("RST_PIN");
            comboBoxRST_SEL.SelectedIndex = 0;

            comboBoxWDTEN.Items.Clear();
            comboBoxWDTEN.Items.Add("Always on");
            comboBoxWDTEN.Items.Add("Disable when sleep");
            comboBoxWDTEN.Items.Add("Disable");
            comboBoxWDTEN.SelectedIndex = 0;

            // Six entries, indexes 0-5, fit the three bits at 4-2. Fosc/16 is index 3 and encodes
            // as 3<<2 = 0xC.
            comboBoxFCPU.Items.Clear();
            comboBoxFCPU.Items.Add("Fcpu=Fosc/2");
            comboBoxFCPU.Items.Add("Fcpu=Fosc/4");
            comboBoxFCPU.Items.Add("Fcpu=Fosc/8");
            comboBoxFCPU.Items.Add("Fcpu=Fosc/16");
            comboBoxFCPU.Items.Add("Fcpu=Fosc/32");
            comboBoxFCPU.Items.Add("Fcpu=Fosc/64");
            comboBoxFCPU.SelectedIndex = 0;

            comboBoxProtect.Items.Clear();
            comboBoxProtect.Items.Add("Disable");
            comboBoxProtect.Items.Add("Enable");
            comboBoxProtect.SelectedIndex = 0;

            // Enable is listed first here, so Enable encodes as 0 and Disable as 1.
            comboBoxP4PD_EN.Items.Clear();
            comboBoxP4PD_EN.Items.Add("Enable");
            comboBoxP4PD_EN.Items.Add("Disable");
            comboBoxP4PD_EN.SelectedIndex = 0;

            comboBox_RDCYC.Items.Clear();
            comboBox_RDCYC.Items.Add("Full");
            comboBox_RDCYC.Items.Add("1/2");
            comboBox_RDCYC.Items.Add("1/4");
            comboBox_RDCYC.SelectedIndex = 0;

            comboBoxLOWP.Items.Clear();
            comboBoxLOWP.Items.Add("Disable");
            comboBoxLOWP.Items.Add("Enable");
            comboBoxLOWP.SelectedIndex = 0;

            comboBoxHIRC.Items.Clear();
            comboBoxHIRC.Items.Add("8M");
            comboBoxHIRC.Items.Add("16M");
            comboBoxHIRC.SelectedIndex = 0;
        }

        public override uint[] GetConfigWordValues()
        {
            // Twenty words are returned, but only words 0-2 are filled and the rest stay zero.
            uint[] configValues = new uint[20];
            // Word 0 fields: RTC bit 13, LVD 12-11, RST_TM 10-9, RST_SEL 8, WDTEN 6-5, FCPU 4-2,
            // Protect 1, P4PD_EN 0. Bit 7 is never written. For example, RTC Enable with LVD_H and
            // everything else at 0 gives 0x2000 | 0x1000 = 0x3000.
            configValues[0] |= (uint)(comboBoxRTC.SelectedIndex << 13);

            configValues[0] |= (uint)(comboBoxLVD.SelectedIndex << 11);

            configValues[0] |= (uint)(comboBoxRST_TM.SelectedIndex << 9);

            configValues[0] |= (uint)(comboBoxRST_SEL.SelectedIndex << 8);

            configValues[0] |= (uint)(comboBoxWDTEN.SelectedIndex << 5);

            configValues[0] |= (uint)(comboBoxFCPU.SelectedIndex << 2);

            configValues[0] |= (uint)(comboBoxProtect.SelectedIndex << 1);

            configValues[0] |= (uint)comboBoxP4PD_EN.SelectedIndex;

            // The read duty cycle is not stored as its index. Full writes nothing, 1/2 sets bit 2
            // (0x4), and 1/4 sets bits 2 and 1 (0x6). An index outside 0-2 writes nothing.
            switch (comboBox_RDCYC.SelectedIndex)
            {
                case 0:
                    configValues[1] |= 0x000;
                    break;
                case 1:
                    configValues[1] |= 0x004;
                    break;
                case 2:
                    configValues[1] |= 0x006;
                    break;
            }
            // LOWP takes bit 0, below the RDCYC bits, so the two fields never overlap.
            configValues[1] |= (uint)comboBoxLOWP.SelectedIndex;

            // The pin boxes fill bits 3-13: P51 at 3, P40 at 4, P41 at 5, then P00 through P07 at
            // 6-13. For example, LOWP Enable, RDCYC 1/4 and only P00 checked give 1 | 0x6 | 0x40 =
            // 0x47.
            configValues[1] |= (uint)(BoolToInt(checkBoxP51.Checked) << 3);

            configValues[1] |= (uint)(BoolToInt(checkBoxP40.Checked) << 4);

            configValues[1] |= (uint)(BoolToInt(checkBoxP41.Checked) << 5);

            configValues[1] |= (uint)(BoolToInt(checkBoxP00.Checked) << 6);

            configValues[1] |= (uint)(BoolToInt(checkBoxP01.Checked) << 7);

            configValues[1] |= (uint)(BoolToInt(checkBoxP02.Checked) << 8);

            configValues[1] |= (uint)(BoolToInt(checkBoxP03.Checked) << 9);

            configValues[1] |= (uint)(BoolToInt(checkBoxP04.Checked) << 10);

            configValues[1] |= (uint)(BoolToInt(checkBoxP05.Checked) << 11);

            configValues[1] |= (uint)(BoolToInt(checkBoxP06.Checked) << 12);

            configValues[1] |= (uint)(BoolToInt(checkBoxP07.Checked) << 13);


            // HIRC is the only field in word 2, at bit 8, so 16M sets 0x100.
            configValues[2] |= (uint)(comboBoxHIRC.SelectedIndex << 8);


            return configValues;
        }

        /// <summary>
        /// Reverses GetConfigWordValues field by field. The configs array needs at least three
        /// elements, or indexing it throws.
        /// </summary>
        public override void SetConfigWordValues(uint[] configs)
        {
            // Each mask matches the field width used when encoding. For example, 0x3000 in word 0
            // gives RTC (0x3000>>13)&1 = 1 and LVD (0x3000>>11)&3 = 2.
            comboBoxRTC.SelectedIndex = (int)((configs[0] >> 13) & 0x01);
            comboBoxLVD.SelectedIndex = (int)((configs[0] >> 11) & 0x03);
            comboBoxRST_TM.SelectedIndex = (int)((configs[0] >> 9) & 0x03);
            comboBoxRST_SEL.SelectedIndex = (int)((configs[0] >> 8) & 0x01);
            comboBoxWDTEN.SelectedIndex = (int)((configs[0] >> 5) & 0x03);
            comboBoxFCPU.SelectedIndex = (int)((configs[0] >> 2) & 0x07);
            comboBoxProtect.SelectedIndex = (int)((configs[0] >> 1) & 0x01);
            comboBoxP4PD_EN.SelectedIndex = (int)(configs[0] & 0x01);
            // RDCYC is decoded from bits 2-1 of the encoded value written above (0x4 gives 2, 0x6
            // gives 3); a value of 1 matches no case and leaves the current selection.
            switch ((configs[1] >> 1) & 0x03)
            {
                case 0:
                    comboBox_RDCYC.SelectedIndex = 0;
                    break;
                case 2:
                    comboBox_RDCYC.SelectedIndex = 1;
                    break;
                case 3:
                    comboBox_RDCYC.SelectedIndex = 2;
                    break;
            }
            // LOWP is read from bit 0 alone, so the RDCYC bits above it do not affect it; 0x47
            // gives Enable.
            comboBoxLOWP.SelectedIndex = (int)(configs[1] & 0x01);

            // Each pin box is restored from the same bit it was written to; 0x47 checks only P00
            // (bit 6).
            checkBoxP51.Checked = IntToBool((int)((configs[1] >> 3) & 0x01));

            checkBoxP40.Checked = IntToBool((int)((configs[1] >> 4) & 0x01));

            checkBoxP41.Checked = IntToBool((int)((configs[1] >> 5) & 0x01));

            checkBoxP00.Checked = IntToBool((int)((configs[1] >> 6) & 0x01));

            checkBoxP01.Checked = IntToBool((int)((configs[1] >> 7) & 0x01));

            checkBoxP02.Checked = IntToBool((int)((configs[1] >> 8) & 0x01));

            checkBoxP03.Checked = IntToBool((int)((configs[1] >> 9) & 0x01));

            checkBoxP04.Checked = IntToBool((int)((configs[1] >> 10) & 0x01));

            checkBoxP05.Checked = IntToBool((int)((configs[1] >> 11) & 0x01));

            checkBoxP06.Checked = IntToBool((int)((configs[1] >> 12) & 0x01));

            checkBoxP07.Checked = IntToBool((int)((configs[1] >> 13) & 0x01));

            // Only bit 8 is read, so any other bits in word 2 are ignored.
            comboBoxHIRC.SelectedIndex = (int)((configs[2] >> 8) & 0x01);
        }

        /// <summary>
        /// Turns a check state into the 0 or 1 that is shifted into a pin bit.
        /// </summary>
        private int BoolToInt(bool en)
        {
            return en == false ? 0 : 1;
        }

        /// <summary>
        /// Any nonzero value counts as checked; the callers pass a single masked bit.
        /// </summary>
        private bool IntToBool(int v)
        {
            return v == 0 ? false : true ;
        }
    }
}
