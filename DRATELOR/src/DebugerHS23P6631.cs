/*
 * Reuses the Sn8c debugger unchanged, except that step in, step over and step out are each
 * forwarded directly to DisassemblyDebuger.
 */
using DebugService;

namespace DRATELOR
{
    public class DebugerHS23P6631 : DebugerSn8c
    {
        public DebugerHS23P6631() : base()
        {
        }

        public override void StepIn()
        {
            DisassemblyDebuger.OnStepIn();
        }

        public override void StepOver()
        {
            DisassemblyDebuger.OnStepOver();
        }

        public override void StepOut()
        {
            DisassemblyDebuger.OnStepOut();
        }
    }
}
