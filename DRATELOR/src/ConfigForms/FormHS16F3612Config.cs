/*
 * Shows the chip's configuration options as drop-down lists and converts between those choices and
 * packed configuration words. The constructor fills each list and picks a default.
 * GetConfigWordValues packs each selected index into bit fields of words 0 to 3.
 * SetConfigWordValues reads the same fields back into selections, so the two methods must use the
 * same shifts and masks. Two further methods show or hide a single option together with its label.
 */
using System.Windows.Forms;

namespace DRATELOR.ConfigForms
{
    public partial class FormHS16F3612Config : FormChipConfig
    {
        /// <summary>
        /// InitializeComponent must run first because it creates the combo boxes. Each list is
        /// filled before its SelectedIndex is set, since an index past the item count throws. The
        /// order of the items matters, because GetConfigWordValues stores the index and not the
        /// text.
        /// </summary>
        public FormHS16F3612Config()
        {
            InitializeComponent();
            // Setting TopLevel to false lets this form be placed inside another container as a
            // child control instead of opening as its own window.
            base.TopLevel = false;
            comboBoxENVDDL.Items.Clear();
            comboBoxENVDDL.Items.Add("不自动锁存数据");
            comboBoxENVDDL.Items.Add("自动锁存数据");
            comboBoxENVDDL.SelectedIndex = 0;
            comboBoxRsetPin.Items.Clear();
            comboBoxRsetPin.Items.Add("As IO");
            comboBoxRsetPin.Items.Add("As Reset Pin");
            // The reset pin defaults to index 1, which sets bit 12 of word 0.
            comboBoxRsetPin.SelectedIndex = 1;
            comboBoxOSCO.Items.Clear();
            comboBoxOSCO.Items.Add("As IO");
            comboBoxOSCO.Items.Add("As  OSCO");
            comboBoxOSCO.SelectedIndex = 0;
            comboBoxPWRT.Items.Clear();
            comboBoxPWRT.Items.Add("PWRT=WDT=18ms");
            comboBoxPWRT.Items.Add("PWRT=WDT=4.5ms");
            comboBoxPWRT.Items.Add("PWRT=WDT=288ms");
            comboBoxPWRT.Items.Add("PWRT=WDT=72ms");
            comboBoxPWRT.Items.Add("PWRT=WDT=18ms");
            comboBoxPWRT.Items.Add("PWRT=4.5ms,WDT=4.5ms");
            comboBoxPWRT.Items.Add("PWRT=4.5ms,WDT=288ms");
            comboBoxPWRT.Items.Add("PWRT=4.5ms,WDT=72ms");
            // Three bits hold the PWRT index, so all eight entries can be stored.
            comboBoxPWRT.SelectedIndex = 0;
            comboBoxLVD.Items.Clear();
            comboBoxLVD.Items.Add("Disable(1.65v)");
            comboBoxLVD.Items.Add("2.0v");
            comboBoxLVD.Items.Add("2.2v");
            comboBoxLVD.Items.Add("2.4v");
            comboBoxLVD.Items.Add("2.6v");
            comboBoxLVD.Items.Add("3.6v");
            comboBoxLVD.SelectedIndex = 0;
            comboBoxOSCMode.Items.Clear();
            comboBoxOSCMode.Items.Add("IRC");
            comboBoxOSCMode.Items.Add("LP");
            comboBoxOSCMode.Items.Add("HS");
            comboBoxOSCMode.Items.Add("XT");
            comboBoxOSCMode.Items.Add("IRC&RTC");
            comboBoxOSCMode.SelectedIndex = 0;
            comboBoxBorFilter.Items.Clear();
            comboBoxBorFilter.Items.Add("Enable");
            comboBoxBorFilter.Items.Add("Disable");
            comboBoxBorFilter.SelectedIndex = 0;
            comboBoxROTP.Items.Clear();
            comboBoxROTP.Items.Add("Full,工作电压宽但电流较大");
            comboBoxROTP.Items.Add("1/2,工作电压稍窄电流稍小");
            comboBoxROTP.Items.Add("1/4,工作电流肖，综合主频小于2MHZ");
            comboBoxROTP.Items.Add("Low Power,电流很小但综合主频小于1MHZ");
            comboBoxROTP.SelectedIndex = 0;
            comboBoxRPORT.Items.Clear();
            comboBoxRPORT.Items.Add("Form Register");
            comboBoxRPORT.Items.Add("Form Pins");
            comboBoxRPORT.SelectedIndex = 0;
            comboBoxFsys.Items.Clear();
            comboBoxFsys.Items.Add("4'clock");
            comboBoxFsys.Items.Add("2'clock");
            comboBoxFsys.Items.Add("8'clock");
            comboBoxFsys.Items.Add("16'clock");
            comboBoxFsys.Items.Add("32'clock");
            comboBoxFsys.Items.Add("64'clock");
            comboBoxFsys.Items.Add("128'clock");
            comboBoxFsys.Items.Add("256'clock");
            comboBoxFsys.SelectedIndex = 0;
            comboBoxProtect.Items.Clear();
            comboBoxProtect.Items.Add("Disable");
            comboBoxProtect.Items.Add("Enable");
            comboBoxProtect.SelectedIndex = 0;
            comboBoxWDT.Items.Clear();
            comboBoxWDT.Items.Add("Disable");
            comboBoxWDT.Items.Add("Enable");
            comboBoxWDT.SelectedIndex = 0;
            comboBoxHRCSel.Items.Clear();
            comboBoxHRCSel.Items.Add("8M");
            comboBoxHRCSel.Items.Add("16M");
            comboBoxHRCSel.SelectedIndex = 0;
            comboBoxTouchEn.Items.Clear();
            comboBoxTouchEn.Items.Add("Enable");
            comboBoxTouchEn.Items.Add("Disable");
            // Touch defaults to index 1 ("Disable"), which sets bit 13 of word 3.
            comboBoxTouchEn.SelectedIndex = 1;
            

        }

        /// <summary>
        /// Builds 20 words, but only words 0 to 3 receive bits and the rest stay zero. With the
        /// default selections, word 0 is 0x1000, words 1 and 2 are 0, and word 3 is 0x2000.
        /// </summary>
        public override uint[] GetConfigWordValues()
        {
            uint[] configWords = new uint[20];
            // Word 0 layout: bits 13, 12 and 11 hold single-bit options, bits 8-10 hold PWRT, bits
            // 3-5 hold LVD and bits 0-2 hold the clock mode. Bits 6 and 7 stay zero.
            configWords[0] |= (uint)(comboBoxENVDDL.SelectedIndex << 13);
            configWords[0] |= (uint)(comboBoxRsetPin.SelectedIndex << 12);
            configWords[0] |= (uint)(comboBoxOSCO.SelectedIndex << 11);
            configWords[0] |= (uint)(comboBoxPWRT.SelectedIndex << 8);
            configWords[0] |= (uint)(comboBoxLVD.SelectedIndex << 3);
            configWords[0] |= (uint)(comboBoxOSCMode.SelectedIndex << 0);

            configWords[1] |= (uint)(comboBoxBorFilter.SelectedIndex << 11);

            // Bits 8-10 of word 1 hold a code for each entry rather than the list index: index 0
            // gives 0, 1 gives 4, 2 gives 6 and 3 gives 1. For example, index 2 gives 0x06 << 8 =
            // 0x600.
            switch (comboBoxROTP.SelectedIndex)
            {
                case 0:
                    configWords[1] |= 0x00 << 8;
                    break;
                case 1:
                    configWords[1] |= 0x04 << 8;
                    break;
                case 2:
                    configWords[1] |= 0x06 << 8;
                    break;
                case 3:
                    configWords[1] |= 0x01 << 8;
                    break;
            }


            // The rest of word 1: bit 5 holds the read port, bits 2-4 the system divider, bit 1
            // protection and bit 0 the watchdog.
            configWords[1] |= (uint)(comboBoxRPORT.SelectedIndex << 5);
            configWords[1] |= (uint)(comboBoxFsys.SelectedIndex << 2);
            configWords[1] |= (uint)(comboBoxProtect.SelectedIndex << 1);
            configWords[1] |= (uint)(comboBoxWDT.SelectedIndex << 0);


            // Words 2 and 3 each use only bit 13.
            configWords[2] |= (uint)(comboBoxHRCSel.SelectedIndex << 13);

            configWords[3] |= (uint)(comboBoxTouchEn.SelectedIndex << 13);



            return configWords;
        }

        /// <summary>
        /// Undoes GetConfigWordValues with the same shifts and masks. configs must hold at least
        /// four elements, because words 0 to 3 are indexed.
        /// </summary>
        public override void SetConfigWordValues(uint[] configs)
        {

            comboBoxENVDDL.SelectedIndex = (int)((configs[0]>>13)&1);
            comboBoxRsetPin.SelectedIndex = (int)((configs[0]>>12)&1);
            comboBoxOSCO.SelectedIndex = (int)((configs[0]>>11)&1);
            comboBoxPWRT.SelectedIndex = (int)((configs[0]>>8)&7);
            comboBoxLVD.SelectedIndex = (int)((configs[0]>>3)&7);
            comboBoxOSCMode.SelectedIndex = (int)((configs[0] >> 0) & 7);

            comboBoxBorFilter.SelectedIndex = (int)((configs[1]>>11)&1);

            // Turns the three-bit code back into a list index, so 0x600 in word 1 gives code 6 and
            // index 2. Codes 2, 3, 5 and 7 match no case and leave the current selection
            // unchanged.
            switch ((configs[1] >> 8) & 7)
            {
                case 0x00:
                    comboBoxROTP.SelectedIndex = 0;
                    break;
                case 0x04:
                    comboBoxROTP.SelectedIndex = 1;
                    break;
                case 0x06:
                    comboBoxROTP.SelectedIndex = 2;
                    break;
                case 0x01:
                    comboBoxROTP.SelectedIndex = 3;
                    break;
            }


            comboBoxRPORT.SelectedIndex = (int)((configs[1] >> 5) & 1);
            comboBoxFsys.SelectedIndex = (int)((configs[1]>>2)&7);
            comboBoxProtect.SelectedIndex = (int)((configs[1]>>1)&1);
            comboBoxWDT.SelectedIndex = (int)((configs[1]>>0)&1);


            comboBoxHRCSel.SelectedIndex = (int)((configs[2]>>13)&1);

            comboBoxTouchEn.SelectedIndex = (int)((configs[3] >> 13) & 1);

        }

        /// <summary>
        /// Shows or hides the latch option and its label together. A hidden box keeps its
        /// selection, so GetConfigWordValues still writes it into bit 13 of word 0.
        /// </summary>
        public void SetENVDDLVisable(bool v)
        {
            comboBoxENVDDL.Visible = v;
            labelENVDDL.Visible = v;

        }

        /// <summary>
        /// Shows or hides the touch option and its label together; its index still goes into bit 13
        /// of word 3.
        /// </summary>
        public void SetTouchVisable(bool v)
        {
            comboBoxTouchEn.Visible = v;
            labelTouch.Visible = v;
        }
    }
}
