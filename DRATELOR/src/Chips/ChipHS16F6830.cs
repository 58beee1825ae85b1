/*
 * Renames the HS16F3311 chip to HS16F6830 and, on its config form, selects HRC index 1 and
 * disables the list so it cannot change.
 */
using DRATELOR.Chips;

namespace DRATELOR.Src.Chips
{
    /// <summary>
    /// Sonix芯片ChipHS16F6830
    /// </summary>
    public class ChipHS16F6830 : ChipHS16F3311
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipHS16F6830()
        {
            Description = Name = "HS16F6830";
            (ConfigForm as ConfigForms.FormHS16F3211Config).comboBoxHRC.SelectedIndex = 1;
            (ConfigForm as ConfigForms.FormHS16F3211Config).comboBoxHRC.Enabled = false;
        }
    }
}
