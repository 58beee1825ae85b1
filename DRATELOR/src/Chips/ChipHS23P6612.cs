/*
 * Takes the HS23P6610 layout and config form unchanged; only the name and description become
 * HS23P6612.
 */
using DRATELOR.Chips;
using DRATELOR.Src.GUIs.ConfigForms;

namespace DRATELOR.Src.Chips
{
    /// <summary>
    /// Sonix芯片ChipHS23P6612
    /// </summary>
    public class ChipHS23P6612 : ChipHS23P6610
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipHS23P6612()
        {
            Name = Description = "HS23P6612";
        }
    }
}
