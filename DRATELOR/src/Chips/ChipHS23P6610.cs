/*
 * Defines the HS23P6610 memory layout, with reset at 0, 2044 user ROM, a 2048 OTP body and config
 * at 2048, and attaches an HS23P6620 config form.
 */
using DRATELOR.Chips;
using DRATELOR.Src.GUIs.ConfigForms;

namespace DRATELOR.Src.Chips
{
    /// <summary>
    /// Sonix芯片ChipHS23P6610
    /// </summary>
    public class ChipHS23P6610 : ChipSonixBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipHS23P6610()
        {
            Name = Description = "HS23P6610";
            ResetAddr = 0x000;
            UserRomSize = 2044;
            OtpBodySize = 2048;
            ConfigAddr = 2048;

            ConfigForm = new FormHS23P6620Config();
            // Back-reference from the form to this chip.
            ConfigForm.Chip = this;
        }
    }
}
