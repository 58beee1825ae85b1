using System;
using System.Collections.Generic;
using System.IO;
using DebugService;
using DebugSymbols;
using DRATELOR.Chips;

namespace DRATELOR
{
    /// <summary>
    /// Base of the chip families' debuggers. StartDebug connects to the emulator, downloads the
    /// project and starts Debuger; the run-control methods go to Debuger unless a family
    /// overrides them.
    /// </summary>
    public class AbstractDebuger
    {
        private List<UsbCommand> readDataCommandList;

        /// <summary>
        /// The source-level debugger.
        /// </summary>
        public IDebuger Debuger { get; set; }

        /// <summary>
        /// The disassembly debugger, or null when the family has none.
        /// </summary>
        public DebugerDisassembly DisassemblyDebuger { get; set; }

        /// <summary>
        /// The family's symbol manager.
        /// </summary>
        public SymbolManager Symbols { get; set; }

        /// <summary>
        /// The downloaded code words, address 0 first.
        /// </summary>
        public uint[] MachCodes { get; private set; }

        /// <summary>
        /// True while a debug session runs.
        /// </summary>
        public bool Debugging { get; protected set; }

        /// <summary>
        /// Holds the project being debugged (CurProject).
        /// </summary>
        public ProjectManager PrjManager { get; set; }

        /// <summary>
        /// The emulator device of the session, with ActiviteSimsulator chosen.
        /// </summary>
        public DebugDevice Device { get; private set; }

        /// <summary>
        /// Invoked when the session ends.
        /// </summary>
        public EventHandler<DebugEventArgs> OnDebugExit;

        /// <summary>
        /// Raised when the debugger stops at a new PC (file and line of it).
        /// </summary>
        public event EventHandler<DebugUpdateValueEventArgs> OnUpdatePC;

        /// <summary>
        /// Raised after the RAM values were read again (from the reader thread).
        /// </summary>
        public event EventHandler<EventArgs> OnUpdateValue;

        /// <summary>
        /// Starts a debug session on the emulator: checks the device and simulator against the
        /// chip, downloads the code image and configuration words, and starts Debuger. On any
        /// failure the device is closed and an Exception with the reason is thrown.
        /// </summary>
        public void StartDebug()
        {
            try
            {
                Project project = PrjManager.CurProject;
                AbstractChip chip = project.CurChip;

                UsbHID.Open();
                int deviceType = DebugDevice.GetConnectedDeviceType();
                int deviceVersion = DebugDevice.GetConnectedDeviceVer();
                byte[] serial = DebugDevice.GetConnectedDeviceSerialNumber();
                DRATELORGlobal.InfoOutput(string.Format("Device type:{0} version:{1} serial:{2}", deviceType, deviceVersion, System.Text.Encoding.ASCII.GetString(serial)));

                Device = chip.GetDebugDevice(deviceType.ToString());
                if (Device.Type != deviceType)
                {
                    throw new Exception(string.Format("The connected device (type {0}) does not fit chip {1} (type {2})", deviceType, chip.Name, Device.Type));
                }

                Commands.CmdQuerySimulatorConnectionState.SendForAck();
                if (Commands.CmdQuerySimulatorConnectionState.ReadBuf[5] == 0)
                {
                    throw new Exception("No simulator is connected to the device");
                }
                Commands.CmdQuerySimulatorType.SendForAck();
                int simulatorType = BitConverter.ToInt32(Commands.CmdQuerySimulatorType.ReadBuf, 5);
                Commands.CmdQuerySimulatorVer.SendForAck();
                int simulatorVersion = BitConverter.ToInt32(Commands.CmdQuerySimulatorVer.ReadBuf, 5);
                Device.ActiviteSimsulator = Device.SimulatorList.Find(s => s.Type == simulatorType && s.Version == simulatorVersion);
                if (Device.ActiviteSimsulator == null)
                {
                    throw new Exception(string.Format("The connected simulator (type {0}, version {1}) does not fit chip {2}", simulatorType, simulatorVersion, chip.Name));
                }

                MachCodes = ReadCodeImage(Path.ChangeExtension(project.ProjectPath, ".ccs"));
                if (Device.ActiviteSimsulator.CodeFirst)
                {
                    DownloadCode();
                    DownloadConfig(project);
                }
                else
                {
                    DownloadConfig(project);
                    DownloadCode();
                }

                readDataCommandList = CreateReadDataCommands(chip);
                OnDebugStarting();
                Debugging = true;
            }
            catch (Exception e)
            {
                UsbHID.Dispose();
                throw new Exception("Debug start failed: " + e.Message, e);
            }
        }

        /// <summary>
        /// The code words of a .ccs file (one hex word per line).
        /// </summary>
        private static uint[] ReadCodeImage(string ccsPath)
        {
            if (!File.Exists(ccsPath))
            {
                throw new Exception(string.Format("Code image {0} not found, compile the project first", ccsPath));
            }
            List<uint> codes = new List<uint>();
            foreach (string line in File.ReadAllLines(ccsPath))
            {
                if (line.Trim().Length > 0)
                {
                    codes.Add(Convert.ToUInt32(line.Trim(), 16));
                }
            }
            return codes.ToArray();
        }

        /// <summary>
        /// Downloads MachCodes: the byte count, then packages of at most 58 bytes, each word as
        /// two bytes, low byte first.
        /// </summary>
        private void DownloadCode()
        {
            byte[] bytes = new byte[MachCodes.Length * 2];
            for (int i = 0; i < MachCodes.Length; i++)
            {
                bytes[2 * i] = (byte)MachCodes[i];
                bytes[2 * i + 1] = (byte)(MachCodes[i] >> 8);
            }

            Array.Clear(Commands.CmdDownload.Dat, 0, Commands.CmdDownload.Dat.Length);
            Array.Copy(BitConverter.GetBytes(bytes.Length), Commands.CmdDownload.Dat, 4);

            List<UsbDataCommand> packages = new List<UsbDataCommand>();
            for (int offset = 0; offset < bytes.Length; offset += Commands.USB_DATA_LEN)
            {
                UsbDataCommand package = new UsbDataCommand(Commands.DatCmdCode.DatType, Commands.DatCmdCode.Name);
                package.Length = Math.Min(Commands.USB_DATA_LEN, bytes.Length - offset);
                Array.Copy(bytes, offset, package.Dat, 0, package.Length);
                packages.Add(package);
            }

            Downloader downloader = new Downloader();
            downloader.Caption = "Download Code";
            downloader.CmdDownload = Commands.CmdDownload;
            downloader.DataCmdList = packages;
            if (!downloader.DownLoad())
            {
                throw new Exception("Code download failed");
            }
        }

        /// <summary>
        /// Configures the simulator (when it needs it) and downloads the project's configuration
        /// words, two bytes each, low byte first.
        /// </summary>
        private void DownloadConfig(Project project)
        {
            if (Device.ActiviteSimsulator.Config)
            {
                Commands.CmdFPGAConfig.Dat[0] = (byte)Device.ActiviteSimsulator.ConfigID;
                Commands.CmdFPGAConfig.SendForAck();
            }

            byte[] dat = Commands.CmdDownloadChipConfig.Dat;
            Array.Clear(dat, 0, dat.Length);
            for (int i = 0; i < project.ConfigValues.Length && 2 * i + 1 < dat.Length; i++)
            {
                dat[2 * i] = (byte)project.ConfigValues[i];
                dat[2 * i + 1] = (byte)(project.ConfigValues[i] >> 8);
            }
            Commands.CmdDownloadChipConfig.SendForAck();
        }

        /// <summary>
        /// One READ_DATA command per 58 bytes of each of the chip's RAM areas.
        /// </summary>
        private static List<UsbCommand> CreateReadDataCommands(AbstractChip chip)
        {
            List<UsbCommand> list = new List<UsbCommand>();
            foreach (Ram ram in chip.Rams)
            {
                for (int offset = 0; offset < ram.Size; offset += Commands.USB_DATA_LEN)
                {
                    int length = Math.Min(Commands.USB_DATA_LEN, ram.Size - offset);
                    int readAddr = ram.ReadStartAddr + offset;
                    UsbCommand cmd = new UsbCommand(Commands.CMD_ID_ACK_OK, Commands.CMD_ID_READ_DATA, "Read Data");
                    cmd.Dat[0] = (byte)readAddr;
                    cmd.Dat[1] = (byte)(readAddr >> 8);
                    cmd.Dat[2] = (byte)length;
                    UsbCommandExtraDatReadRam extra = new UsbCommandExtraDatReadRam();
                    extra.StartAddr = ram.StartAddr + offset;
                    extra.Length = length;
                    extra.EndAddr = extra.StartAddr + length - 1;
                    cmd.ExtraDat = extra;
                    list.Add(cmd);
                }
            }
            return list;
        }

        /// <summary>
        /// Hands the project's and chip's values and the commands to Debuger, starts it and
        /// subscribes to its updates.
        /// </summary>
        protected virtual void OnDebugStarting()
        {
            Project project = PrjManager.CurProject;
            AbstractChip chip = project.CurChip;
            Debuger.ProjectPath = project.ProjectPath;
            Debuger.MachCodes = MachCodes;
            Debuger.MaxRomSize = chip.UserRomSize;
            Debuger.ResetAddr = chip.ResetAddr;
            Debuger.PCAddrL = chip.PCRegisterAddr[0];
            Debuger.PCAddrH = chip.PCRegisterAddr[1];
            Debuger.CmdReset = Commands.CmdReset;
            Debuger.CmdStep = Commands.CmdStep;
            Debuger.CmdRun = Commands.CmdRun;
            Debuger.CmdReadPC = Commands.CmdReadPC;
            Debuger.CmdWritePC = Commands.CmdWritePC;
            Debuger.CmdRunToAddr = Commands.CmdRunToAddr;
            Debuger.CmdPause = Commands.CmdPause;
            Debuger.CmdAckOK = Commands.CmdAckOK;
            Debuger.CmdAckNG = Commands.CmdAckNG;
            Debuger.CmdQueryState = Commands.CmdQueryState;
            Debuger.CmdSetBreakpoint = Commands.CmdSetBreakpoint;
            Debuger.ReadDataCommandList = readDataCommandList;
            Debuger.CallInst.Value = chip.CallInst.Value;
            Debuger.CallInst.MaskValue = chip.CallInst.MaskValue;
            Debuger.RetInst.Value = chip.ReturnInst.Value;
            Debuger.RetInst.MaskValue = chip.ReturnInst.MaskValue;
            Debuger.OnStartDebug();
            Debuger.OnUpdatePC += Debuger_OnUpdatePC;
            Debuger.OnUpdateValue += Debuger_OnUpdateValue;
        }

        /// <summary>
        /// Stops Debuger and drops the subscriptions.
        /// </summary>
        protected void OnDebugExiting()
        {
            Debuger.OnExitDebug();
            Debuger.OnUpdatePC -= Debuger_OnUpdatePC;
            Debuger.OnUpdateValue -= Debuger_OnUpdateValue;
        }

        /// <summary>
        /// Passes a debugger's PC update on to OnUpdatePC.
        /// </summary>
        protected void Debuger_OnUpdatePC(object sender, DebugUpdateValueEventArgs e)
        {
            OnUpdatePC?.Invoke(this, e);
        }

        /// <summary>
        /// Passes a debugger's value update on to OnUpdateValue.
        /// </summary>
        protected void Debuger_OnUpdateValue(object sender, EventArgs e)
        {
            OnUpdateValue?.Invoke(this, e);
        }

        /// <summary>
        /// Ends the session: stops the debugger, raises OnDebugExit and closes the device.
        /// </summary>
        public virtual void ExitDebug()
        {
            if (Debugging)
            {
                OnDebugExiting();
                Debugging = false;
                Console.WriteLine("Device offline");
                OnDebugExit?.Invoke(this, new DebugEventArgs());
                UsbHID.Dispose();
            }
        }

        /// <summary>
        /// Resets the chip.
        /// </summary>
        public virtual void Reset()
        {
            Debuger.OnReset();
        }

        /// <summary>
        /// Runs until a breakpoint.
        /// </summary>
        public virtual void Run()
        {
            Debuger.OnRun();
        }

        /// <summary>
        /// Steps one line, into calls.
        /// </summary>
        public virtual void StepIn()
        {
            Debuger.OnStepIn();
        }

        /// <summary>
        /// Steps one line, over calls.
        /// </summary>
        public virtual void StepOver()
        {
            Debuger.OnStepOver();
        }

        /// <summary>
        /// Runs until the current function returns.
        /// </summary>
        public virtual void StepOut()
        {
            Debuger.OnStepOut();
        }

        /// <summary>
        /// Runs to a line of a file.
        /// </summary>
        public virtual void RunToLine(string filePath, int line)
        {
            Debuger.OnRunToLine(filePath, line);
        }

        /// <summary>
        /// The code addresses of the source breakpoints (disList is for families with a
        /// disassembly debugger).
        /// </summary>
        public virtual List<uint> GetBreakpointAddrs(List<Breakpoint> srcList, List<Breakpoint> disList)
        {
            return Debuger.GetBreakpointAddrs(srcList);
        }
    }
}
