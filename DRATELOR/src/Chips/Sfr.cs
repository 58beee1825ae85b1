using System.Collections.Generic;

namespace DRATELOR.Chips
{
    /// <summary>
    /// A special function register, or one bit of it (then Addr is the bit number and the read and
    /// write addresses repeat the register's address).
    /// </summary>
    public class Sfr
    {
        /// <summary>
        /// Register or bit name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Register address, or the bit number for a bit.
        /// </summary>
        public int Addr { get; set; }

        /// <summary>
        /// Address the value is read from.
        /// </summary>
        public int ReadAddr { get; set; }

        /// <summary>
        /// Address the value is written to.
        /// </summary>
        public int WriteAddr { get; set; }

        /// <summary>
        /// True when the register is shown.
        /// </summary>
        public bool Visable { get; set; }

        /// <summary>
        /// The register's bits, bit 0 first.
        /// </summary>
        public List<Sfr> Bits { get; private set; }

        /// <summary>
        /// Creates a register or bit with no bits of its own.
        /// </summary>
        public Sfr(string name, int addr, int readAddr, int writeAddr, bool visable)
        {
            Name = name;
            Addr = addr;
            ReadAddr = readAddr;
            WriteAddr = writeAddr;
            Visable = visable;
            Bits = new List<Sfr>();
        }
    }

    /// <summary>
    /// One RAM area of a chip.
    /// </summary>
    public class Ram
    {
        /// <summary>
        /// First address shown.
        /// </summary>
        public int StartAddr { get; set; }

        /// <summary>
        /// First address refreshed.
        /// </summary>
        public int UpdateAddr { get; set; }

        /// <summary>
        /// First address read from the emulator.
        /// </summary>
        public int ReadStartAddr { get; set; }

        /// <summary>
        /// First address written to the emulator.
        /// </summary>
        public int WriteStartAddr { get; set; }

        /// <summary>
        /// RAM bank of the area.
        /// </summary>
        public int Bank { get; set; }

        /// <summary>
        /// Size in bytes.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// True when the area is shown.
        /// </summary>
        public bool Visable { get; set; }
    }
}
