using DRATELOR.Chips;

namespace DRATELOR.Src.Chips
{
    /// <summary>
    /// Sonix芯片BL08P153
    /// </summary>
    public class ChipBL08P153 : ChipHS2300P
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipBL08P153()
        {
            // Only the name and description change; sizes and config form come from ChipHS2300P.
            Description = Name = "BL08P153";
        }
    }
}
