/*
 * Reuses the HS2302P chip under the name HS2312-P, changing only the user ROM size to 2048.
 */
using DRATELOR.Chips;

namespace DRATELOR.Src.Chips
{
    /// <summary>
    /// Sonix芯片ChipHS2312P
    /// </summary>
    public class ChipHS2312P : ChipHS2302P
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipHS2312P()
        {
            Name = Description = "HS2312-P";
            UserRomSize = 2048;
        }
    }
}
