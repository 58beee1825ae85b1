namespace DRATELOR
{
    /// <summary>
    /// A simulator (chip pod) an emulator device can carry.
    /// </summary>
    public class DebugSimulator
    {
        /// <summary>
        /// Simulator type.
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Simulator version.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// True when the simulator's FPGA is configured (ConfigID) before the chip config is sent.
        /// </summary>
        public bool Config { get; set; }

        /// <summary>
        /// True when the code is downloaded before the chip config.
        /// </summary>
        public bool CodeFirst { get; set; }

        /// <summary>
        /// FPGA configuration id sent when Config is true.
        /// </summary>
        public int ConfigID { get; set; }
    }
}
