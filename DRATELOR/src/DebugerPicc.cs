/*
 * Drives a PICC target through two engines: the source-level DebugService.DebugerPicc and a
 * DebugerDisassembly. At session start, the disassembly engine is given the current chip's RAM
 * reader, ROM size, PC registers, command codes and call/return patterns, then started and hooked
 * to the class's update handlers. Each run or step command goes to the disassembly engine when
 * Program.IsDisassemblyDebuger is set and to the source engine otherwise. Breakpoint addresses are
 * gathered from both engines. ExitDebug removes the hooks, raises OnDebugExit and disposes UsbHID.
 */
using System;
using System.Collections.Generic;
using DebugService;
using DebugSymbols;
using DRATELOR;


namespace DRATELOR
{
    public class DebugerPicc : AbstractDebuger
    {
       
        /// <summary>
        /// Typed reference to the same instance held in Debuger, kept so its ramReader can be read
        /// without a cast.
        /// </summary>
        protected DebugService.DebugerPicc piccDebuger;
        

        public DebugerPicc()
        {
            this.DisassemblyDebuger = new DebugerDisassembly();
            this.Debuger = piccDebuger = new DebugService.DebugerPicc();
            this.Symbols = new SymbolManagerPicc();
        }

        protected override void OnDebugStarting()
        {
            base.OnDebugStarting();
            // Every setting below is read from PrjManager.CurProject at each start, so a project
            // with a chip must be open, and chip changes between sessions are picked up.
            this.DisassemblyDebuger.ramReader = piccDebuger.ramReader;
            this.DisassemblyDebuger.ProjectPath = PrjManager.CurProject.ProjectPath;
            this.DisassemblyDebuger.MachCodes = this.MachCodes;
            this.DisassemblyDebuger.MaxRomSize = PrjManager.CurProject.CurChip.UserRomSize;
            // Index 0 goes to PCAddrL and index 1 to PCAddrH, so the array needs at least two
            // entries.
            var regs = PrjManager.CurProject.CurChip.PCRegisterAddr;
            this.DisassemblyDebuger.PCAddrL = regs[0];
            this.DisassemblyDebuger.PCAddrH = regs[1];
            this.DisassemblyDebuger.CmdReset = Commands.CmdReset;
            this.DisassemblyDebuger.CmdRun = Commands.CmdRun;
            this.DisassemblyDebuger.CmdStep = Commands.CmdStep;
            this.DisassemblyDebuger.CmdAckNG = Commands.CmdAckNG;
            this.DisassemblyDebuger.CmdAckOK = Commands.CmdAckOK;
            this.DisassemblyDebuger.CmdPause = Commands.CmdPause;
            this.DisassemblyDebuger.CmdRunToAddr = Commands.CmdRunToAddr;
            this.DisassemblyDebuger.CmdReadPC = Commands.CmdReadPC;
            this.DisassemblyDebuger.CmdWritePC = Commands.CmdWritePC;
            this.DisassemblyDebuger.CmdQueryState = Commands.CmdQueryState;
            this.DisassemblyDebuger.ReadDataCommandList = this.Debuger.ReadDataCommandList;

            // Value and MaskValue are copied one by one into the disassembly engine's existing
            // CallInst and RetInst instead of replacing those objects.
            this.DisassemblyDebuger.CallInst.Value = PrjManager.CurProject.CurChip.CallInst.Value;
            this.DisassemblyDebuger.CallInst.MaskValue = PrjManager.CurProject.CurChip.CallInst.MaskValue;
            this.DisassemblyDebuger.RetInst.Value = PrjManager.CurProject.CurChip.ReturnInst.Value;
            this.DisassemblyDebuger.RetInst.MaskValue = PrjManager.CurProject.CurChip.ReturnInst.MaskValue;
            // Started only after every setting above is assigned, and its events are subscribed
            // afterward.
            this.DisassemblyDebuger.OnStartDebug();
            this.DisassemblyDebuger.OnUpdatePC += new EventHandler<DebugUpdateValueEventArgs>(this.Debuger_OnUpdatePC);

            this.DisassemblyDebuger.OnUpdateValue += new EventHandler<EventArgs>(this.Debuger_OnUpdateValue);

        }

        public override void ExitDebug()
        {
            if (this.Debugging)
            {
                this.OnDebugExiting();
                this.DisassemblyDebuger.OnExitDebug();
                // Removing with a new delegate works because delegates compare by target and
                // method, so repeated start and exit cycles do not stack handlers.
                this.DisassemblyDebuger.OnUpdatePC -= new EventHandler<DebugUpdateValueEventArgs>(this.Debuger_OnUpdatePC);
                this.DisassemblyDebuger.OnUpdateValue -= new EventHandler<EventArgs>(this.Debuger_OnUpdateValue);
                // Debugging is cleared before OnDebugExit fires, so listeners already see the
                // session as stopped, and a second ExitDebug call does nothing.
                this.Debugging = false;
                Console.WriteLine("Device offline");
                if (this.OnDebugExit != null)
                    this.OnDebugExit(this, new DebugEventArgs());
                UsbHID.Dispose();
            }
        }

        public override void Reset()
        {
            // The mode flag is read on each call, so switching it mid-session redirects the next
            // command.
            if (Program.IsDisassemblyDebuger)
                this.DisassemblyDebuger.OnReset();
            else
                this.Debuger.OnReset();
        }

        public override void Run()
        {
            if (Program.IsDisassemblyDebuger)
                this.DisassemblyDebuger.OnRun();
            else
                this.Debuger.OnRun();
        }

        public override void StepIn()
        {
            if (Program.IsDisassemblyDebuger)
                this.DisassemblyDebuger.OnStepIn();
            else
                this.Debuger.OnStepIn();
        }

        public override void StepOver()
        {
            if (Program.IsDisassemblyDebuger)
                this.DisassemblyDebuger.OnStepOver();
            else
                this.Debuger.OnStepOver();
        }

        public override void StepOut()
        {
            if (Program.IsDisassemblyDebuger)
                this.DisassemblyDebuger.OnStepOut();
            else
                this.Debuger.OnStepOut();
        }

        public override void RunToLine(string filePath, int line)
        {
            if (Program.IsDisassemblyDebuger)
                this.DisassemblyDebuger.OnRunToLine(filePath, line);
            else
                this.Debuger.OnRunToLine(filePath, line);
        }
        /// <summary>
        /// 获取断点地址
        /// </summary>
        public override List<uint> GetBreakpointAddrs(List<Breakpoint> srcList, List<Breakpoint> disList)
        {
            // The list from the source engine is extended in place with the disassembly addresses,
            // source addresses first, and duplicates are kept.
            List<uint> addrs = this.Debuger.GetBreakpointAddrs(srcList);
            List<uint> disAddrs = this.DisassemblyDebuger.GetBreakpointAddrs(disList);
            addrs.AddRange(disAddrs);
            return addrs;
        }
    }
}
