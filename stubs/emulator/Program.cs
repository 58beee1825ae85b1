// Stands in for the USB in-circuit emulator that DRATELOR debugs on. It speaks the emulator's
// 65-byte report protocol on stdin/stdout, so that, started as
//   socat PTY,link=/tmp/dratelor-usb,raw,echo=0 EXEC:"mono emulator.exe"
// the link is the device file DRATELOR opens (setting usb-device). It runs no code: its state
// (code words, config words, breakpoints, PC, stopped/running, 512 bytes of RAM) changes only
// by what the host sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Emulator
{
    /// <summary>
    /// The emulator device: reads a report, answers it, until stdin ends.
    /// </summary>
    public static class Program
    {
        const int ReportLen = 65;
        const byte TypeHostAck = 0x02;
        const byte ReplyAckOK = 0x01;
        const byte ReplyAckNG = 0x02;
        const byte ReplyData = 0x11;
        const byte ErrUnknownCommand = 1;

        const byte StateRunning = 0;
        const byte StateStopped = 1;

        static readonly byte[] Serial = Encoding.ASCII.GetBytes("EMU0000001");

        static Stream output;
        static List<byte> codeBytes = new List<byte>();
        static int downloadRemaining;
        static ushort[] codeWords = new ushort[0];
        static ushort[] configWords = new ushort[0];
        static byte configId;
        static List<int> breakpoints = new List<int>();
        static int pc;
        static byte state = StateStopped;
        static byte[] ram = new byte[512];

        /// <summary>
        /// Serves reports from stdin until it ends.
        /// </summary>
        public static int Main(string[] args)
        {
            Stream input = Console.OpenStandardInput();
            output = Console.OpenStandardOutput();
            byte[] report = new byte[ReportLen];
            while (ReadReport(input, report))
            {
                Handle(report);
            }
            return 0;
        }

        static bool ReadReport(Stream input, byte[] report)
        {
            int count = 0;
            while (count < ReportLen)
            {
                int n = input.Read(report, count, ReportLen - count);
                if (n <= 0)
                {
                    return false;
                }
                count += n;
            }
            return true;
        }

        static void Handle(byte[] r)
        {
            if (downloadRemaining > 0)
            {
                // A data package of the download: [3]=data type, [4]=length, [5..]=code bytes.
                int len = Math.Min((int)r[4], downloadRemaining);
                for (int i = 0; i < len; i++)
                {
                    codeBytes.Add(r[5 + i]);
                }
                downloadRemaining -= len;
                if (downloadRemaining == 0)
                {
                    codeWords = new ushort[codeBytes.Count / 2];
                    for (int i = 0; i < codeWords.Length; i++)
                    {
                        codeWords[i] = (ushort)(codeBytes[2 * i] | (codeBytes[2 * i + 1] << 8));
                    }
                }
                Ack();
                return;
            }
            if (r[3] == TypeHostAck)
            {
                // The host's ack of a data reply gets no answer.
                return;
            }
            if (r[1] != 0x25 || r[2] != 0xDA)
            {
                Nack(ErrUnknownCommand);
                return;
            }
            switch (r[4])
            {
                case 0xAF: // QUERY_DEVICE_TYPE
                    Ack(Int(2));
                    break;
                case 0xAC: // READ_DEVICE_VER
                    Ack(Int(0));
                    break;
                case 0xB0: // READ_DEVICE_SERIAL
                    byte[] serial = new byte[Serial.Length + 1];
                    serial[0] = (byte)Serial.Length;
                    Array.Copy(Serial, 0, serial, 1, Serial.Length);
                    Ack(serial);
                    break;
                case 0xAE: // QUERY_SIMULATOR_CONNECT_STATE
                    Ack(new byte[] { 1 });
                    break;
                case 0xBD: // QUERY_SIMULATOR_TYPE
                    Ack(Int(2));
                    break;
                case 0xBE: // QUERY_SIMULATOR_VER
                    Ack(Int(0));
                    break;
                case 0xAA: // RESET
                    pc = 0;
                    state = StateStopped;
                    Ack();
                    break;
                case 0xA2: // STEP
                    // The stub only moves PC to the next word and executes nothing, so a step
                    // never follows a jump, call or return the way a device running the code
                    // would.
                    pc++;
                    state = StateStopped;
                    Ack();
                    break;
                case 0xA3: // RUN
                    Run();
                    Ack();
                    break;
                case 0xA4: // RUN_TO_ADDR
                    pc = Word(r, 5);
                    state = StateStopped;
                    Ack();
                    break;
                case 0xA9: // PAUSE
                    state = StateStopped;
                    Ack();
                    break;
                case 0xA1: // SET_BREAKPOINT: count, then 2-byte LE addresses
                    breakpoints.Clear();
                    for (int i = 0; i < r[5]; i++)
                    {
                        breakpoints.Add(Word(r, 6 + 2 * i));
                    }
                    Ack();
                    break;
                case 0xB6: // WRITE_PC
                    pc = Word(r, 5);
                    Ack();
                    break;
                case 0xB3: // DOWNLOAD_CHIPCONFIG: config words, 2 bytes LE each
                    configWords = new ushort[29];
                    for (int i = 0; i < configWords.Length; i++)
                    {
                        configWords[i] = (ushort)Word(r, 5 + 2 * i);
                    }
                    Ack();
                    break;
                case 0xB8: // FPGA_CONFIG
                    configId = r[5];
                    Ack();
                    break;
                case 0xA0: // PROGRAM_DOWNLOAD: total byte count, then data packages
                    downloadRemaining = r[5] | (r[6] << 8) | (r[7] << 16) | (r[8] << 24);
                    codeBytes.Clear();
                    Ack();
                    break;
                case 0xBA: // READ_PC
                    Data(new byte[] { (byte)(pc & 0xFF), (byte)((pc >> 8) & 0xFF) });
                    break;
                case 0xA7: // QUERY_STOP
                    Data(new byte[] { state });
                    break;
                case 0xA6: // READ_DATA: start (2 LE), length (1)
                    int start = Word(r, 5);
                    // No command ever writes this RAM, so a read always returns zeros, where a
                    // device running the program would return the values its code stored.
                    byte[] values = new byte[r[7]];
                    for (int i = 0; i < values.Length; i++)
                    {
                        if (start + i < ram.Length)
                        {
                            values[i] = ram[start + i];
                        }
                    }
                    Data(values);
                    break;
                default:
                    Console.Error.WriteLine("emulator: unknown command {0:X2}", r[4]);
                    Nack(ErrUnknownCommand);
                    break;
            }
        }

        /// <summary>
        /// PC goes to the next breakpoint after it, wrapping; with none the device runs until Pause.
        /// </summary>
        static void Run()
        {
            if (breakpoints.Count == 0)
            {
                state = StateRunning;
                return;
            }
            int next = -1;
            int lowest = -1;
            foreach (int bp in breakpoints)
            {
                if (bp > pc && (next < 0 || bp < next))
                {
                    next = bp;
                }
                if (lowest < 0 || bp < lowest)
                {
                    lowest = bp;
                }
            }
            pc = next >= 0 ? next : lowest;
            state = StateStopped;
        }

        static int Word(byte[] r, int at)
        {
            return r[at] | (r[at + 1] << 8);
        }

        static byte[] Int(int value)
        {
            return BitConverter.GetBytes(value);
        }

        static void Ack(byte[] payload = null)
        {
            Reply(ReplyAckOK, payload);
        }

        static void Nack(byte errorId)
        {
            Reply(ReplyAckNG, new byte[] { errorId });
        }

        static void Data(byte[] payload)
        {
            Reply(ReplyData, payload);
        }

        static void Reply(byte kind, byte[] payload)
        {
            byte[] reply = new byte[ReportLen];
            reply[1] = 0x25;
            reply[2] = 0xDA;
            reply[3] = 0x00;
            reply[4] = kind;
            if (payload != null)
            {
                Array.Copy(payload, 0, reply, 5, Math.Min(payload.Length, ReportLen - 5));
            }
            output.Write(reply, 0, ReportLen);
            output.Flush();
        }
    }
}
