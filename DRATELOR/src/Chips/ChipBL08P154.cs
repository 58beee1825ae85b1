using DRATELOR.Chips;

namespace DRATELOR.Src.Chips
{
    /// <summary>
    /// Sonix芯片BL08P154
    /// </summary>
    public class ChipBL08P154 : ChipHS23P10
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipBL08P154()
        {
            // Only the name and description change; everything else comes from ChipHS23P10.
            Description = Name = "BL08P154";
        }
    }
}
