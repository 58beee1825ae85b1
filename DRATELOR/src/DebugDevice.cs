/*
 * Holds the list of simulators found and the one chosen, and offers static helpers that send a
 * query command and decode the reply from that command's ReadBuf. Type and version replies carry a
 * 32-bit value in bytes 5 to 8, least significant byte first. The serial reply carries a length
 * byte at index 5 followed by that many bytes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DebugService;

namespace DRATELOR
{
    /// <summary>
    /// 仿真器设备
    /// </summary>
    public class DebugDevice
    {
        public const uint PID = 0x5751;
        public const uint VID = 0x484;

        /// <summary>
        /// 仿真器列表
        /// </summary>
        public List<DebugSimulator> SimulatorList { get; private set; }

        /// <summary>
        /// 当前选择的仿真器
        /// </summary>
        public DebugSimulator ActiviteSimsulator { get; set; }

        /// <summary>
        /// 读设备的版本
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// 仿真器类型
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 创建仿真器实例
        /// </summary>
        public DebugDevice()
        {
            SimulatorList = new List<DebugSimulator>();
        }

        /// <summary>
        /// 读取设备类型
        /// </summary>
        /// <returns>设备类型</returns>
        public static int GetConnectedDeviceType()
        {
            Commands.CmdReadDeviceType.SendForAck();

            // Byte 8 ends up as the highest byte: bytes 5 to 8 = 01 02 00 00 give 0x00000201. A
            // set top bit in byte 8 makes the result negative.
            return ((Commands.CmdReadDeviceType.ReadBuf[8] << 8 | Commands.CmdReadDeviceType.ReadBuf[7]) << 8 |
                    Commands.CmdReadDeviceType.ReadBuf[6]) << 8 | Commands.CmdReadDeviceType.ReadBuf[5];
        }

        /// <summary>
        /// 读取设备版本
        /// </summary>
        /// <returns>设备版本</returns>
        public static int GetConnectedDeviceVer()
        {
            Commands.CmdReadDeviceVersion.SendForAck();

            // Decoded the same way as the device type, from bytes 5 to 8 of the reply.
            return ((Commands.CmdReadDeviceVersion.ReadBuf[8] << 8 | Commands.CmdReadDeviceVersion.ReadBuf[7]) << 8 |
                    Commands.CmdReadDeviceVersion.ReadBuf[6]) << 8 | Commands.CmdReadDeviceVersion.ReadBuf[5];
        }

        /// <summary>
        /// 读取设备序列号
        /// </summary>
        /// <returns>设备序列号</returns>
        public static byte[] GetConnectedDeviceSerialNumber()
        {
            Commands.CmdReadDeviceSerial.SendForAck();
            int serialLength = Commands.CmdReadDeviceSerial.ReadBuf[5];
            // A length byte of 0 yields an empty array. Otherwise the bytes from index 6 onward
            // are copied.
            byte[] serial = new byte[serialLength];

            for (int i = 0; i < serialLength; ++i)
            {
                serial[i] = Commands.CmdReadDeviceSerial.ReadBuf[6 + i];
            }

            return serial;
        }
    }
}
