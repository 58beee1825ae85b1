/*
 * Runs each debugger type's start over one fixed listing written as demo.lst in a fresh temp
 * folder. It checks how each type maps addresses to file and line, and how it turns (file, line)
 * breakpoints into addresses. Start sets the project path, seven machine words and the ROM size,
 * then calls OnStartDebug and records the debugger so Dispose can call OnExitDebug on each before
 * deleting the folder. The listing has source rows tagged ;contain:file:line and, after a marker
 * row, disassembly rows. Which part a type reads decides the expected lines, so the same address
 * gives different lines per type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DebugService;
using Xunit;
using AsmDebuger = DebugService.DebugerAsm;
using PiccDebuger = DebugService.DebugerPicc;
using Sn8cDebuger = DebugService.DebugerSn8c;

namespace DRATELOR.Tests
{
    /// <summary>
    /// The debuggers' address tables, built by OnStartDebug from listings in the compiler's
    /// formats. Nothing here talks to the device.
    /// </summary>
    public class DebugServiceTests : IDisposable
    {
        /// <summary>
        /// One path holds a space and the other a drive colon ahead of the line's colon, so
        /// splitting the tag is tested on both.
        /// </summary>
        const string FileA = "/prj/my dir/a.c";
        const string FileB = @"C:\src\b.c";

        // Start word at 0 (no line), init at 1..2, main at 3..6 (a CALL on line 8), a variable,
        // then the disassembly section.
        static readonly string[] Listing =
        {
            "1 I [0000] 2803 _start GOTO 3",
            "2 I [0001] 3001 init MOVLW 1 ;contain:" + FileA + ":3",
            "3\tI\t[0002]\t0008\tinit\tRETURN\t;contain:" + FileA + ":4",
            "4 I [0003] 3002 main MOVLW 2 ;contain:" + FileA + ":7",
            "5 I [0004] 2001 main CALL 1 ;contain:" + FileA + ":8",
            "6 I [0005] 3005 main NOP ;contain:" + FileB + ":12",
            "7 I [0006] 0008 main RETURN ;contain:" + FileA + ":9",
            "8 V [0020] 2 counter",
            "; begin disassembly code",
            "\t0000:\t2803\tGOTO 3",
            "\t0001:\t3001\tMOVLW 1",
            "",
            "\t0002:\t0008\tRETURN",
        };

        readonly string dir;
        readonly string prj;
        /// <summary>
        /// Every debugger Start opened, kept so Dispose closes each even when an assertion ends a
        /// test early.
        /// </summary>
        readonly List<IDebuger> started = new List<IDebuger>();

        public DebugServiceTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "dratelor-ds-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            prj = Path.Combine(dir, "demo.hsprj");
            // Written at the path the Sn8c debuggers are expected to report as their file.
            File.WriteAllLines(Path.ChangeExtension(prj, ".lst"), Listing);
        }

        public void Dispose()
        {
            foreach (IDebuger d in started)
            {
                d.OnExitDebug();
            }
            Directory.Delete(dir, true);
        }

        T Start<T>(T debuger) where T : IDebuger
        {
            // Set before OnStartDebug builds the tables; the seven words equal the hex column of
            // the listing's code rows for addresses 0..6.
            debuger.ProjectPath = prj;
            debuger.MachCodes = new uint[] { 0x2803, 0x3001, 0x0008, 0x3002, 0x2001, 0x3005, 0x0008 };
            debuger.MaxRomSize = 0x3FF;
            debuger.OnStartDebug();
            started.Add(debuger);
            return debuger;
        }

        static List<Breakpoint> Bps(params object[] fileLine)
        {
            List<Breakpoint> list = new List<Breakpoint>();
            // Bps(FileA, 8, FileB, 12) gives two breakpoints; each pair must be (string, int) or
            // the cast fails.
            for (int i = 0; i < fileLine.Length; i += 2)
            {
                list.Add(new Breakpoint { FilePath = (string)fileLine[i], LineNum = (int)fileLine[i + 1] });
            }
            return list;
        }

        string Lst => Path.ChangeExtension(prj, ".lst");
        string Dis => Path.ChangeExtension(prj, ".dis");

        [Fact]
        public void DebugerAsm_MapsListingAddressesToSourceLines()
        {
            AsmDebuger asm = Start(new AsmDebuger());

            // Address 4 is the CALL row tagged FileA:8.
            Assert.Equal(8, asm.GetPCLineNum(4));
            Assert.Equal(FileA, asm.GetPCFile(4));
            Assert.Equal(4, asm.GetPCLineNum(2)); // tab separated row
            Assert.Equal(FileB, asm.GetPCFile(5)); // the colon of the drive stays in the path
            Assert.Equal(12, asm.GetPCLineNum(5));
            // The start word names no line and 0x30 is past the code: neither is in the table.
            Assert.Equal(-1, asm.GetPCLineNum(0));
            Assert.Null(asm.GetPCFile(0x30));
        }

        [Fact]
        public void DebugerAsm_BreakpointsGetTheFirstAddressOfTheirLine_UnknownOnesDropped()
        {
            AsmDebuger asm = Start(new AsmDebuger());

            // /prj/other.c:3 and FileA:5 have no row and are dropped; the rest keep request order,
            // FileA:3 giving address 1.
            List<uint> addrs = asm.GetBreakpointAddrs(Bps(FileA, 8, "/prj/other.c", 3, FileA, 5, FileB, 12, FileA, 3));

            Assert.Equal(new uint[] { 4, 5, 1 }, addrs);
        }

        [Fact]
        public void DebugerSn8c_MapsTheDisassemblyRowsToTheirListingLines()
        {
            Sn8cDebuger sn8c = Start(new Sn8cDebuger());

            // Each row maps to its own line of the listing, blank lines included.
            Assert.Equal(10, sn8c.GetPCLineNum(0));
            // Counting rows from 1: the marker is row 9, 0000 row 10, 0001 row 11, the blank row
            // 12, so 0002 is row 13.
            Assert.Equal(13, sn8c.GetPCLineNum(2));
            Assert.Equal(Lst, sn8c.GetPCFile(1));
            // The source rows before the marker are not read.
            Assert.Equal(-1, sn8c.GetPCLineNum(4));
            // Lst:12 is the blank row and FileA:8 a source row this debugger does not read, so
            // only Lst:13 maps.
            Assert.Equal(new uint[] { 2 }, sn8c.GetBreakpointAddrs(Bps(Lst, 13, Lst, 12, FileA, 8)));
        }

        [Fact]
        public void DebugerPicc_BuildsItsTablesFromTheListingThroughTheDFile()
        {
            PiccDebuger picc = Start(new PiccDebuger());

            Assert.Equal(8, picc.GetPCLineNum(4));
            Assert.Equal(FileA, picc.GetPCFile(4)); // a path with a space
            Assert.Equal(FileB, picc.GetPCFile(5));
            Assert.Equal(4, picc.GetPCLineNum(2));
            Assert.Equal(-1, picc.GetPCLineNum(0));
            // Address 7 is one past the seven words.
            Assert.Null(picc.GetPCFile(7));

            string[] d = File.ReadAllLines(Path.ChangeExtension(prj, ".d"));
            Assert.Contains("LINE 0004 8 main " + FileA, d);
            Assert.Contains("VAR 0020 2 counter", d);
            Assert.Equal(6, d.Count(l => l.StartsWith("LINE ")));
        }

        [Fact]
        public void DebugerPicc_BreakpointsGetTheFirstAddressOfTheirLine_UnknownOnesDropped()
        {
            PiccDebuger picc = Start(new PiccDebuger());

            // FileA:9 gives 6, FileA:8 gives 4 and FileB:12 gives 5; FileA:5 has no row and
            // /prj/a.c differs from FileA's path, so both are dropped.
            List<uint> addrs = picc.GetBreakpointAddrs(Bps(FileA, 9, FileA, 5, "/prj/a.c", 8, FileA, 8, FileB, 12));

            Assert.Equal(new uint[] { 6, 4, 5 }, addrs);
        }

        [Theory]
        [InlineData(FileA, 5)]
        [InlineData("/prj/other.c", 8)]
        public void DebugerPicc_RunToAnUnknownLineThrows(string file, int line)
        {
            PiccDebuger picc = Start(new PiccDebuger());

            // Assert.Throws needs exactly Exception, not a subclass.
            Exception e = Assert.Throws<Exception>(() => picc.OnRunToLine(file, line));
            Assert.Contains("Can not run to", e.Message);
        }

        [Fact]
        public void DebugerDisassembly_WritesTheDisFileAndMapsEachWordToItsLine()
        {
            DebugerDisassembly dis = Start(new DebugerDisassembly());

            // Eight rows: a first row without an address, then one row per word.
            string[] rows = File.ReadAllLines(Dis);
            Assert.Equal(8, rows.Length);
            for (uint addr = 0; addr < 7; addr++)
            {
                // GetPCLineNum counts from 1, hence minus 1 to index the rows.
                Assert.Equal(string.Format("\t{0:X4}:\t{1:X4}\tDW {1:X4}", addr, dis.MachCodes[addr]), rows[dis.GetPCLineNum(addr) - 1]);
                Assert.Equal(Dis, dis.GetPCFile(addr));
            }
            Assert.Equal(-1, dis.GetPCLineNum(7));
            // The marker line and lines past the code hold no address.
            Assert.Equal(new uint[] { 4, 0 }, dis.GetBreakpointAddrs(Bps(Dis, 6, Dis, 1, Dis, 9, Lst, 2, Dis, 2)));
        }

        [Fact]
        public void DebugerDisassemblySn8c_MapsTheListingsDisassemblyRowsToTheirLines()
        {
            DebugerDisassemblySn8c dis = Start(new DebugerDisassemblySn8c());

            // This variant writes no .dis file and reads the listing's disassembly rows instead.
            Assert.False(File.Exists(Dis));
            Assert.Equal(13, dis.GetPCLineNum(2)); // after a blank line
            Assert.StartsWith("\t0002:", Listing[12]);
            Assert.Equal(Lst, dis.GetPCFile(2));
            // The listing's disassembly rows stop at 0002.
            Assert.Equal(-1, dis.GetPCLineNum(3));
            // Lst:11 is the 0001 row; Lst:5 is a source row, outside the part read.
            Assert.Equal(new uint[] { 1 }, dis.GetBreakpointAddrs(Bps(Lst, 11, Lst, 5)));
        }
    }
}
