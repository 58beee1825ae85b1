/*
 * Adapts the Sn8c debug service to the application's debugger base class and does all execution
 * control through a disassembly debugger. On debug start it copies the project's chip data, the
 * shared command objects and the ram reader into that disassembly debugger. It then starts it and
 * subscribes to its PC and value events. ExitDebug reverses this and releases the USB HID
 * resource. Breakpoint addresses come from both the source-level and the disassembly-level lists.
 */
using System;
using System.Collections.Generic;

namespace DRATELOR
{
    public class DebugerSn8c : AbstractDebuger
    {
        protected DebugService.DebugerSn8c sn8cDebuger;

        public DebugerSn8c() : base()
        {
            // Debuger and sn8cDebuger refer to the same object; the typed field is kept for
            // members such as ramReader.
            Debuger = sn8cDebuger = new DebugService.DebugerSn8c();
            Symbols = new DebugSymbols.SymbolManagerSn8c();
            DisassemblyDebuger = new DebugService.DebugerDisassemblySn8c();
        }

        /// <summary>
        /// Everything must be assigned before OnStartDebug is called. The handlers are subscribed
        /// on every start; ExitDebug unsubscribes them.
        /// </summary>
        protected override void OnDebugStarting()
        {
            base.OnDebugStarting();

            // 为反汇编调试器中的函数库调试器ramReader成员赋值，
            // 因为在反汇编调试器完成函数库的执行操作取得执行后断点后该值需要被用到
            DisassemblyDebuger.ramReader = sn8cDebuger.ramReader;

            DisassemblyDebuger.ProjectPath = PrjManager.CurProject.ProjectPath;
            DisassemblyDebuger.MachCodes = MachCodes;
            DisassemblyDebuger.MaxRomSize = PrjManager.CurProject.CurChip.UserRomSize;
            // 传递PC寄存器的低位和高位的地址
            uint[] regAddr = PrjManager.CurProject.CurChip.PCRegisterAddr;
            // PCRegisterAddr needs at least two entries; with fewer, this throws
            // IndexOutOfRangeException before OnStartDebug is reached.
            DisassemblyDebuger.PCAddrL = regAddr[0];
            DisassemblyDebuger.PCAddrH = regAddr[1];

            DisassemblyDebuger.CmdReset = Commands.CmdReset;
            DisassemblyDebuger.CmdRun = Commands.CmdRun;
            DisassemblyDebuger.CmdStep = Commands.CmdStep;
            DisassemblyDebuger.CmdAckNG = Commands.CmdAckNG;
            DisassemblyDebuger.CmdAckOK = Commands.CmdAckOK;
            DisassemblyDebuger.CmdPause = Commands.CmdPause;
            DisassemblyDebuger.CmdRunToAddr = Commands.CmdRunToAddr;
            DisassemblyDebuger.CmdReadPC = Commands.CmdReadPC;
            DisassemblyDebuger.CmdWritePC = Commands.CmdWritePC;
            DisassemblyDebuger.CmdQueryState = Commands.CmdQueryState;
            // 添加指令集指令
            DisassemblyDebuger.ReadDataCommandList = Debuger.ReadDataCommandList;
            // Copies Value and MaskValue into the existing CallInst and RetInst objects rather
            // than replacing those objects.
            DisassemblyDebuger.CallInst.Value = PrjManager.CurProject.CurChip.CallInst.Value;
            DisassemblyDebuger.CallInst.MaskValue = PrjManager.CurProject.CurChip.CallInst.MaskValue;
            DisassemblyDebuger.RetInst.Value = PrjManager.CurProject.CurChip.ReturnInst.Value;
            DisassemblyDebuger.RetInst.MaskValue = PrjManager.CurProject.CurChip.ReturnInst.MaskValue;

            DisassemblyDebuger.OnStartDebug();
            // Subscribed only after OnStartDebug returns, so events raised during startup do not
            // reach these handlers.
            DisassemblyDebuger.OnUpdatePC += Debuger_OnUpdatePC;
            DisassemblyDebuger.OnUpdateValue += Debuger_OnUpdateValue;
        }

        public override void ExitDebug()
        {
            // Does nothing when not debugging, so a repeated ExitDebug call has no effect.
            if (Debugging)
            {
                OnDebugExiting();
                DisassemblyDebuger.OnExitDebug();
                DisassemblyDebuger.OnUpdatePC -= Debuger_OnUpdatePC;
                DisassemblyDebuger.OnUpdateValue -= Debuger_OnUpdateValue;
                // Cleared before OnDebugExit fires, so handlers already see the stopped state; the
                // USB resource is released only after they return.
                Debugging = false;
                Console.WriteLine("Device offline");
                OnDebugExit?.Invoke(this, new DebugService.DebugEventArgs());
                DebugService.UsbHID.Dispose();    // 退出调试时，释放系统资源
            }
        }

        /// <summary>
        /// Execution control bypasses Debuger and goes straight to the disassembly debugger.
        /// </summary>
        public override void Reset()
        {
            DisassemblyDebuger.OnReset();
        }

        public override void Run()
        {
            DisassemblyDebuger.OnRun();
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

        public override void RunToLine(string filePath, int line)
        {
            DisassemblyDebuger.OnRunToLine(filePath, line);
        }

        public override List<uint> GetBreakpointAddrs(List<DebugService.Breakpoint> srcList, List<DebugService.Breakpoint> disList)
        {
            List<uint> srcAddrs = Debuger.GetBreakpointAddrs(srcList);
            List<uint> disAddrs = DisassemblyDebuger.GetBreakpointAddrs(disList);
            // Source addresses come first and duplicates are kept, so src [0x10, 0x20] and dis
            // [0x20] give [0x10, 0x20, 0x20].
            srcAddrs.AddRange(disAddrs);
            return srcAddrs;
        }
    }
}
