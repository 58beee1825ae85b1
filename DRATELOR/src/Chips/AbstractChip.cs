using System;
using System.Collections.Generic;
using System.Linq;
using DebugService;
using DRATELOR.ConfigForms;

namespace DRATELOR.Chips
{
    /// <summary>
    /// Root of every chip: its sizes, registers, RAM areas, instruction patterns, compiler settings
    /// and configuration form. A family base fills these in its constructor; a chip class changes
    /// only what differs.
    /// </summary>
    public abstract class AbstractChip
    {
        /// <summary>
        /// Chip name, e.g. "HS16F3211". A project stores it to find the chip again.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Text shown for the chip.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Program memory the user can fill, in words.
        /// </summary>
        public int UserRomSize { get; set; }

        /// <summary>
        /// Address the chip starts at after a reset.
        /// </summary>
        public uint ResetAddr { get; set; }

        /// <summary>
        /// Size of the OTP body in words.
        /// </summary>
        public int OtpBodySize { get; set; }

        /// <summary>
        /// Word address of the configuration words.
        /// </summary>
        public int ConfigAddr { get; set; }

        /// <summary>
        /// The form that edits the chip's configuration words.
        /// </summary>
        public FormChipConfig ConfigForm { get; set; }

        /// <summary>
        /// Special function registers shown in the SFR window (bit fields as Bits).
        /// </summary>
        public List<Sfr> Sfrs { get; private set; }

        /// <summary>
        /// RAM areas read while debugging and shown in the RAM window.
        /// </summary>
        public List<Ram> Rams { get; private set; }

        /// <summary>
        /// RAM addresses of the program counter: [0] low byte, [1] high byte.
        /// </summary>
        public uint[] PCRegisterAddr { get; protected set; }

        /// <summary>
        /// Pattern of a call instruction (code &amp; MaskValue == Value).
        /// </summary>
        public InstItem CallInst { get; protected set; }

        /// <summary>
        /// Pattern of a return instruction (code &amp; MaskValue == Value).
        /// </summary>
        public InstItem ReturnInst { get; protected set; }

        /// <summary>
        /// Number of RAM banks, handed to the compiler.
        /// </summary>
        public int Banks { get; protected set; }

        /// <summary>
        /// Size of one RAM bank, handed to the compiler.
        /// </summary>
        public int RamBank { get; protected set; }

        /// <summary>
        /// Bytes of RAM common to all banks, handed to the compiler.
        /// </summary>
        public int Common { get; protected set; }

        /// <summary>
        /// Hardware stack depth, handed to the stack checker.
        /// </summary>
        public int StackLevel { get; protected set; }

        /// <summary>
        /// Extra compiler options of the chip's core.
        /// </summary>
        public string CLangCompilerOption { get; protected set; }

        /// <summary>
        /// File name of the C compiler, found beside the program.
        /// </summary>
        public string CCompileExeName { get; protected set; }

        /// <summary>
        /// True when the code image is protected after the compile.
        /// </summary>
        public bool CCSFileProtect { get; protected set; }

        /// <summary>
        /// Sets the values all chips share.
        /// </summary>
        protected AbstractChip()
        {
            Sfrs = new List<Sfr>();
            Rams = new List<Ram>();
            ResetAddr = 0;
            StackLevel = 8;
            CCompileExeName = "cc1.exe";
            CCSFileProtect = false;
        }

        /// <summary>
        /// Adds a visible RAM area whose display, read and write addresses are the same.
        /// </summary>
        protected void AddRam(int startAddr, int size, int bank)
        {
            Ram ram = new Ram();
            ram.StartAddr = startAddr;
            ram.UpdateAddr = startAddr;
            ram.ReadStartAddr = startAddr;
            ram.WriteStartAddr = startAddr;
            ram.Bank = bank;
            ram.Size = size;
            ram.Visable = true;
            Rams.Add(ram);
        }

        /// <summary>
        /// The compiler for a language: CompilerPicc for "C", null for any other.
        /// </summary>
        public AbstractCompiler GetCompiler(string languageName)
        {
            if (languageName == "C")
            {
                return new CompilerPicc();
            }
            return null;
        }

        /// <summary>
        /// The emulator the chip is debugged on: device type 2, version 0, with one simulator of
        /// type 2, version 0.
        /// </summary>
        public virtual DebugDevice GetDebugDevice(string deviceType)
        {
            DebugDevice device = new DebugDevice();
            device.Type = 2;
            device.Version = 0;

            DebugSimulator simulator = new DebugSimulator();
            simulator.Type = 2;
            simulator.Version = 0;
            simulator.Config = false;
            simulator.CodeFirst = true;
            simulator.ConfigID = 0;
            device.SimulatorList.Add(simulator);
            return device;
        }

        /// <summary>
        /// A new debugger of the chip's family.
        /// </summary>
        public abstract AbstractDebuger CreateDebuger();

        /// <summary>
        /// One new instance of every concrete chip class, ordered by name.
        /// </summary>
        public static List<AbstractChip> GetAllChips()
        {
            return typeof(AbstractChip).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(AbstractChip)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (AbstractChip)Activator.CreateInstance(t))
                .OrderBy(c => c.Name)
                .ToList();
        }

        /// <summary>
        /// A new chip with the given name, or null when no chip has it.
        /// </summary>
        public static AbstractChip CreateChip(string name)
        {
            AbstractChip found = null;
            foreach (AbstractChip chip in GetAllChips())
            {
                if (found == null && chip.Name == name)
                {
                    found = chip;
                }
                else
                {
                    // The other chips' forms are not needed.
                    chip.ConfigForm.Dispose();
                }
            }
            return found;
        }
    }
}
