/*
 * Defines the byte codes of a USB debugging protocol and a set of shared, prebuilt command objects
 * that other debugger classes pass on to the device layer. Request commands and the two
 * acknowledgements are UsbCommand instances built from two command IDs and a readable name.
 * Payload kinds are UsbDataCommand instances built from one data-type byte and a name. The static
 * fields are mutable and shared, so classes such as DebugerSn8c reuse these same instances instead
 * of creating their own.
 */
using DebugService;
using System;

namespace DRATELOR
{
    /// <summary>
    /// Holds only constants and shared static instances; the instances are built once, the first
    /// time the type is used.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// The two acknowledgement IDs also serve as the first constructor argument of every
        /// UsbCommand below, so changing either value changes how every command object is built,
        /// not just the ack replies.
        /// </summary>
        public const byte CMD_ID_ACK_OK = 0x01;
        public const byte CMD_ID_ACK_NG = 0x02;
        /// <summary>
        /// Each command ID is one byte; two entries sharing a value would give command objects that
        /// cannot be told apart by ID.
        /// </summary>
        public const byte CMD_ID_PROGRAM_DOWNLOAD = 0xA0;
        public const byte CMD_ID_SET_BREAKPOINT = 0xA1;
        public const byte CMD_ID_STEP = 0xA2;
        public const byte CMD_ID_RUN = 0xA3;
        public const byte CMD_ID_RUN_TO_ADDR = 0xA4;
        public const byte CMD_ID_STEP_OUT = 0xA5;
        public const byte CMD_ID_READ_DATA = 0xA6;
        public const byte CMD_ID_QUERY_STOP = 0xA7;
        public const byte CMD_ID_FIRMWARE_UPDATE = 0xA8;
        public const byte CMD_ID_PAUSE = 0xA9;
        public const byte CMD_ID_RESET = 0xAA;
        public const byte CMD_ID_READ_DEVICE_VER = 0xAC;
        public const byte CMD_ID_READ_CHIP_VER = 0xAD;
        public const byte CMD_ID_QUERY_SIMULATOR_CONNECT_STATE = 0xAE;
        public const byte CMD_ID_QUERY_DEVICE_TYPE = 0xAF;
        public const byte CMD_ID_READ_DEVICE_SERIAL = 0xB0;
        public const byte CMD_ID_READCODE = 0xB1;
        public const byte CMD_ID_ERASE_FLASH = 0xB2;
        public const byte CMD_ID_DOWNLOAD_CHIPCONFIG = 0xB3;

        public const byte CMD_ID_WRITE_PC = 0xB6;
        public const byte CMD_ID_FPGA_CONFIG = 0xB8;
        public const byte CMD_ID_READ_PC = 0xBA;
        public const byte CMD_ID_WRITE_DATA = 0xBB;
        public const byte CMD_ID_QUERY_SIMULATOR_TYPE = 0xBD;
        public const byte CMD_ID_QUERY_SIMULATOR_VER = 0xBE;

        public const byte CMD_ID_RUN_TO_CUR_AND_STEP = 0xBF;

        public const byte USB_DATA_LEN = 58;

        /// <summary>
        /// Data-type codes are a separate numbering from the command IDs and are passed to
        /// UsbDataCommand, so DAT_TYPE_CODE sharing the value 0x01 with CMD_ID_ACK_OK is not a
        /// clash.
        /// </summary>
        public const byte DAT_TYPE_CODE = 0x01;
        public const byte DAT_TYPE_RAM_DAT = 0x02;
        public const byte DAT_TYPE_FIRMWARE_DAT = 0x03;

        /// <summary>
        /// This second group of data types does not overlap the values of the first group.
        /// </summary>
        public const byte DAT_TYPE_READ_CODE_DAT = 0x17;
        public const byte DAT_TYPE_IDATA = 0x18;
        public const byte DAT_TYPE_XDATA = 0x19;
        public const byte DAT_TYPE_SFR = 0x1A;
        public const byte DAT_TYPE_PC = 0x1B;
        /// <summary>
        /// 数据数据
        /// </summary>
        public const byte DAT_TYPE_DATA = 0x1C;

        /// <summary>
        /// Each request command is built with CMD_ID_ACK_OK as the first argument, its own ID as
        /// the second and a readable name.
        /// </summary>
        public static UsbCommand CmdReset = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_RESET, "Reset");
        public static UsbCommand CmdDownload = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_PROGRAM_DOWNLOAD, "Download");
        public static UsbCommand CmdSetBreakpoint = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_SET_BREAKPOINT, "Breakpoint");
        public static UsbCommand CmdStep = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_STEP, "Step");
        public static UsbCommand CmdRun = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_RUN, "Run");
        public static UsbCommand CmdReadCode = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_READCODE, "Read Code");

        public static UsbCommand CmdWriteData = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_WRITE_DATA, "Write Data");
        public static UsbCommand CmdReadData = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_READ_DATA, "Read Data");

        public static UsbCommand CmdWritePC = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_WRITE_PC, "Write PC");
        public static UsbCommand CmdReadPC = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_READ_PC, "Read PC");
        public static UsbCommand CmdFPGAConfig = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_FPGA_CONFIG, "FPGA Config");

        public static UsbCommand CmdRunToAddr = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_RUN_TO_ADDR, "Run To Cursor");
        public static UsbCommand CmdQueryState = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_QUERY_STOP, "Query State");
        public static UsbCommand CmdRunToCurAndStep = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_RUN_TO_CUR_AND_STEP, "Run To Cursor And Step");
        public static UsbCommand CmdPause = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_PAUSE, "Pause");
        public static UsbCommand CmdDownloadChipConfig = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_DOWNLOAD_CHIPCONFIG, "Download chip configword");

        public static UsbCommand CmdQuerySimulatorConnectionState = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_QUERY_SIMULATOR_CONNECT_STATE, "Query Simulator Connection State");
        public static UsbCommand CmdQuerySimulatorType = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_QUERY_SIMULATOR_TYPE, "Query Simulator Type");
        public static UsbCommand CmdQuerySimulatorVer = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_QUERY_SIMULATOR_VER, "Query Simulator Version");

        public static UsbCommand CmdReadDeviceSerial = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_READ_DEVICE_SERIAL, "Read Device Serial Number");
        public static UsbCommand CmdReadDeviceVersion = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_READ_DEVICE_VER, "Read Device Verison");
        public static UsbCommand CmdReadDeviceType = new UsbCommand(CMD_ID_ACK_OK, CMD_ID_QUERY_DEVICE_TYPE, "Read Device Type");

        // ack值        
        public static UsbCommand CmdAckOK = new UsbCommand(CMD_ID_ACK_NG, CMD_ID_ACK_OK, "OK");
        /// <summary>
        /// Both acknowledgement objects pass CMD_ID_ACK_NG as the first argument, unlike the
        /// request commands, and differ only in their second ID and name.
        /// </summary>
        public static UsbCommand CmdAckNG = new UsbCommand(CMD_ID_ACK_NG, CMD_ID_ACK_NG, "NG");

        /// <summary>
        /// DatCmdData is built from DAT_TYPE_RAM_DAT rather than DAT_TYPE_DATA, and DatCmdCodeRead
        /// uses the 0x17 code from the second group.
        /// </summary>
        public static UsbDataCommand DatCmdCode = new UsbDataCommand(DAT_TYPE_CODE, "Code Data");
        public static UsbDataCommand DatCmdData = new UsbDataCommand(DAT_TYPE_RAM_DAT, "Data Data");
        public static UsbDataCommand DatCmdCodeRead = new UsbDataCommand(DAT_TYPE_READ_CODE_DAT, "Data Read Code");
    }
}
