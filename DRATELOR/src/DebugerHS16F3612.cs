/*
 * Runs the Picc reset, then sends the breakpoints to the device again, then refreshes values
 * through Debuger.UpdateValues.
 */
namespace DRATELOR
{
    /// <summary>
    /// HS16F3612调试器 - 该调试器在普通的Picc调试器基础上增加复位复位后刷新数据的功能
    /// </summary>
    public class DebugerHS16F3612 : DebugerPicc
    {
        public DebugerHS16F3612()
        {
        }

        public override void Reset()
        {
            base.Reset();
            Program.mainForm.DoDownloadBreakpoints();
            Debuger.UpdateValues(false);
        }
    }
}
