/*
 * Fits the HS16F3211 chip to the HS16F3211H: new name and description, and, if the inherited
 * config form is an HS16F3211 form, it hides the touch option at index 0 and locks HRC at index 1.
 */
using DRATELOR.Chips;

namespace DRATELOR.Src.Chips
{
    /// <summary>
    /// Sonix芯片ChipHS16F3211H
    /// </summary>
    public class ChipHS16F3211H : ChipHS16F3211
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipHS16F3211H()
        {
            Description = Name = "HS16F3211H";
            ConfigForms.FormHS16F3211Config form = ConfigForm as ConfigForms.FormHS16F3211Config;
            // The "as" cast yields null when ConfigForm is some other form type, so every form
            // change is skipped instead of failing.
            if (form != null)
            {
                form.comboBoxTouch.SelectedIndex = 0;
                form.comboBoxTouch.Visible = false;
                form.labelTouch.Visible = false;
                form.comboBoxHRC.SelectedIndex = 1;
                form.comboBoxHRC.Enabled = false;
            }
        }
    }
}
