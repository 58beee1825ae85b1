using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DebugService;
using DRATELOR.Chips;
using DRATELOR.Src.Chips;
using Xunit;

namespace DRATELOR.Tests
{
    /// <summary>
    /// The emulator stand-in under socat at the test App.config's usb-device.
    /// </summary>
    public sealed class DebugFixture : IDisposable
    {
        private readonly string link = AppSettingsLoader.GetProperty("usb-device");
        private readonly Process socat;

        public DebugFixture()
        {
            File.Delete(link);
            socat = Process.Start(new ProcessStartInfo("socat",
                string.Format("PTY,link={0},raw,echo=0 EXEC:\"mono {1}\"", link, FindBuilt("emulator.exe"))) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(link); i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>A built stand-in, e.g. stubs/emulator/bin/Debug/net48/emulator.exe.</summary>
        public static string FindBuilt(string name)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            string bin = Path.Combine(dir, "stubs", Path.GetFileNameWithoutExtension(name), "bin");
            string path = Directory.Exists(bin) ? Directory.GetFiles(bin, name, SearchOption.AllDirectories).FirstOrDefault() : null;
            if (path == null)
            {
                throw new FileNotFoundException(name + " is not built: build DRATELOR.sln first");
            }
            return path;
        }

        /// <summary>Stops the emulator: a read blocked on it then fails instead of hanging.</summary>
        public void Stop()
        {
            if (!socat.HasExited)
            {
                socat.Kill();
                socat.WaitForExit();
            }
            // Killed, socat leaves its link behind; other tests expect no device there.
            File.Delete(link);
        }

        public void Dispose()
        {
            UsbHID.Dispose();
            Stop();
        }
    }

    /// <summary>
    /// The debug job end to end: a project compiled by the cc1 stand-in, started with the main
    /// window's Debug > Start on the chip's own debugger, driven against the emulator stand-in.
    /// </summary>
    [Collection("Program.mainForm")]
    public class DebugTests : IClassFixture<DebugFixture>, IDisposable
    {
        // cc1 lays out one word per statement line, functions in file order, after the start word
        // at 0: line 5 at 1, 6 at 2, 7 (return) at 3, main's lines 11..15 at 4..8 (12 is a call).
        private const string Source =
            "unsigned char count;\n\nvoid add(void)\n{\n    count = count + 1;\n    count = count + 2;\n}\n\n" +
            "void main(void)\n{\n    count = 0;\n    add();\n    count = 5;\n    count = 6;\n}\n";

        private readonly DebugFixture fx;
        private readonly FormMain main;
        private readonly System.Windows.Forms.Timer watchdog;
        private readonly System.Threading.Timer guard;
        private readonly Dictionary<Form, DateTime> dialogs = new Dictionary<Form, DateTime>();
        private readonly List<string> messages = new List<string>();
        private readonly string dir;
        private readonly string cFile;
        private DebugUpdateValueEventArgs last;

        /// <summary>
        /// A main window on the test's thread. Its watchdog, ticking in the modal loops, closes a
        /// message box at once (keeping its text) and any other dialog left open for 15 s, so a
        /// test fails instead of hanging; after 60 s the emulator is stopped to end a blocked read.
        /// </summary>
        public DebugTests(DebugFixture fx)
        {
            this.fx = fx;
            dir = Path.Combine(Path.GetTempPath(), "dratelor-dbg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            cFile = Path.Combine(dir, "main.c");
            File.WriteAllText(cFile, Source);
            main = new FormMain();
            Program.mainForm = main;
            watchdog = new System.Windows.Forms.Timer { Interval = 200 };
            watchdog.Tick += (s, e) => CloseDialogs();
            watchdog.Start();
            guard = new System.Threading.Timer(_ => fx.Stop(), null, 60000, Timeout.Infinite);
        }

        private void CloseDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Modal).ToList())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    f.Close();
                }
                else if (!dialogs.ContainsKey(f))
                {
                    dialogs[f] = DateTime.Now;
                }
                else if (DateTime.Now - dialogs[f] > TimeSpan.FromSeconds(15))
                {
                    messages.Add("dialog left open: " + f.Text);
                    f.Close();
                }
            }
        }

        /// <summary>The main window's running session, null when none runs.</summary>
        private AbstractDebuger Debugger
        {
            get { return (AbstractDebuger)typeof(FormMain).GetField("debugger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main); }
        }

        /// <summary>Takes the texts of the message boxes shown so far.</summary>
        private List<string> TakeMessages()
        {
            List<string> taken = messages.ToList();
            messages.Clear();
            return taken;
        }

        public void Dispose()
        {
            guard.Dispose();
            Program.IsDisassemblyDebuger = false;
            if (Debugger != null)
            {
                Debugger.ExitDebug();
            }
            if (main.PrjManager.CurProject != null)
            {
                main.PrjManager.Close();
            }
            watchdog.Dispose();
            main.Dispose();
            Program.mainForm = null;
            Directory.Delete(dir, true);
            // A message box a test did not expect fails it.
            Assert.Empty(messages);
        }

        /// <summary>
        /// A project in dir for chip with main.c, compiled by cc1 as CompilerPicc runs it.
        /// </summary>
        private Project NewProject(AbstractChip chip)
        {
            main.DoNewProject(Path.Combine(dir, "demo.hsprj"));
            main.DoSetChip(main.PrjManager.CurProject, chip);
            main.DoAddFile(cFile);

            var psi = new ProcessStartInfo("mono", string.Format("\"{0}\" -chip \"{1}\" {2} -prj-name \"demo\" -work-dir \"{3}\" -out-type \"ccs\" \"{4}\"",
                DebugFixture.FindBuilt("cc1.exe"), chip.Name, chip.CLangCompilerOption, dir, cFile)) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process cc1 = Process.Start(psi))
            {
                string output = cc1.StandardOutput.ReadToEnd();
                cc1.WaitForExit();
                Assert.True(cc1.ExitCode == 0, output);
            }
            return main.PrjManager.CurProject;
        }

        /// <summary>Debug > Start on a new project for chip; the PC updates land in last.</summary>
        private AbstractDebuger Start(AbstractChip chip)
        {
            NewProject(chip);
            main.DoStartDebug();
            AbstractDebuger debugger = Debugger;
            Assert.NotNull(debugger);
            debugger.OnUpdatePC += (s, e) => last = e;
            return debugger;
        }

        private void AssertAt(int line, uint pc)
        {
            Assert.Equal(cFile, last.FilePath);
            Assert.Equal(line, last.Line);
            Assert.Equal(pc, last.PCValue);
        }

        [Fact]
        public void PiccSession_ResetLandsOnMain_StepsFollowTheSourceLines()
        {
            AbstractDebuger d = Start(new ChipHS2312P());
            // Start resets: the window for main.c is opened with main's first line current.
            Assert.Equal(11, main.DocFormManager.FindDocumentForm(cFile).Editor.CaretLine);

            d.StepOver();
            AssertAt(12, 5);
            d.StepOver();                 // 12 calls add: runs over it
            AssertAt(13, 6);
            d.RunToLine(cFile, 5);
            AssertAt(5, 1);
            d.StepOut();                  // past add's return word (the emulator runs no returns)
            AssertAt(11, 4);
            d.Reset();
            AssertAt(11, 4);
        }

        [Fact]
        public void PiccRun_StopsAtTheBreakpointToggledInTheEditor()
        {
            AbstractDebuger d = Start(new ChipHS2312P());
            // Toggled while debugging: BreakpointChanged downloads it.
            main.DocFormManager.FindDocumentForm(cFile).Editor.ToggleBreakpoint(14);
            Assert.Equal(new byte[] { 1, 7, 0 }, Commands.CmdSetBreakpoint.Dat.Take(3));

            d.Run();
            AssertAt(14, 7);
        }

        [Fact]
        public void PiccDisassemblyMode_StepsOneWord()
        {
            AbstractDebuger d = Start(new ChipHS2312P());
            Program.IsDisassemblyDebuger = true;
            d.Reset();
            Assert.Equal(Path.Combine(dir, "demo.dis"), last.FilePath);
            Assert.Equal(0u, last.PCValue);
            int line = last.Line;

            d.StepIn();
            Assert.Equal(1u, last.PCValue);
            Assert.Equal(line + 1, last.Line);
        }

        [Fact]
        public void HS16F3211HReset_DownloadsTheBreakpointsAgain()
        {
            NewProject(new ChipHS16F3211H());
            main.DocFormManager.ShowDocument(cFile).Editor.ToggleBreakpoint(14);
            main.DoStartDebug();
            AbstractDebuger d = Debugger;
            d.OnUpdatePC += (s, e) => last = e;
            // The device forgets the breakpoint; Reset must send it again.
            Array.Clear(Commands.CmdSetBreakpoint.Dat, 0, Commands.CmdSetBreakpoint.Dat.Length);
            d.Debuger.OnSetBreakpoint();

            d.Reset();
            Assert.Equal(new byte[] { 1, 7, 0 }, Commands.CmdSetBreakpoint.Dat.Take(3));
            d.Run();
            AssertAt(14, 7);
        }

        [Theory]
        [InlineData(typeof(ChipHS23P6516))]
        [InlineData(typeof(ChipHS23P6612))]
        public void SonixChips_StepAndStopAtBreakpointsOnTheListingLines(Type chipType)
        {
            AbstractDebuger d = Start((AbstractChip)Activator.CreateInstance(chipType));
            d.Reset();
            Assert.Equal(Path.Combine(dir, "demo.lst"), last.FilePath);
            Assert.Equal(0u, last.PCValue);
            int line = last.Line;

            d.StepOver();
            Assert.Equal(1u, last.PCValue);
            Assert.Equal(line + 1, last.Line);

            // A breakpoint on the listing row of address 0003, in the window showing the PC.
            FormDocument listing = main.DocFormManager.FindDocumentForm(last.FilePath);
            listing.Editor.ToggleBreakpoint(line + 3);
            d.Run();
            Assert.Equal(3u, last.PCValue);
            Assert.Equal(line + 3, listing.Editor.CaretLine);

            // Step out steps the return word at 0003; a step the device refuses is shown and
            // ends the step out.
            d.StepOut();
            Assert.Equal(4u, last.PCValue);
            d.DisassemblyDebuger.CmdStep = Commands.CmdReadCode;
            d.StepOut();
            Assert.Equal(new[] { "Unknown command" }, TakeMessages());
            Assert.Equal(4u, last.PCValue);
        }

        [Fact]
        public void HS23P10_StepsOnTheCLines()
        {
            AbstractDebuger d = Start(new ChipHS23P10());
            // The start word belongs to no line: reset steps on to the first C line.
            d.Reset();
            AssertAt(5, 1);
            d.StepOver();
            AssertAt(6, 2);
        }

        /// <summary>A chip whose emulator would be of another type than the one connected.</summary>
        private class ChipOnOtherDevice : ChipHS2302P
        {
            public override DebugDevice GetDebugDevice(string deviceType)
            {
                DebugDevice device = base.GetDebugDevice(deviceType);
                device.Type = 3;
                return device;
            }
        }

        [Fact]
        public void StartDebug_RefusesADeviceTypeTheChipDoesNotFit()
        {
            NewProject(new ChipOnOtherDevice());
            main.DoStartDebug();
            Assert.Null(Debugger);
            Assert.Single(TakeMessages());
            Assert.False(UsbHID.IsOpen);
        }

        [Fact]
        public void RamReaderUpdate_ReachesTheRamWindow()
        {
            AbstractDebuger d = Start(new ChipHS2312P());
            using (FormRamView ram = new FormRamView())
            {
                ram.Show();
                ram.SetDebuger(d);
                // The view ends with the chip's RAM area 0x20..0x5F, the only part shown.
                Assert.Equal(0x60, ram.HexView.Data.Length);
                Assert.Equal(new uint[] { 0, 1, 1 }, new[] { 0x1F, 0x20, 0x5F }.Select(a => ram.HexView.DataMask[a]));
                // The reset's read round may still be on its way; then a round of our own.
                WaitForNewData(ram, ram.HexView.Data);
                uint[] marked = Enumerable.Repeat(0xA5u, ram.HexView.Data.Length).ToArray();
                ram.HexView.Data = marked;
                d.Debuger.UpdateValues(false);

                // The round runs on the reader thread and reaches the window through BeginInvoke.
                WaitForNewData(ram, marked);
                Assert.Equal(0u, ram.HexView.Data[0x20]);        // the emulator's RAM
                Assert.Equal(0xA5u, ram.HexView.OldData[0x20]);  // shown red: changed
            }
        }

        private static void WaitForNewData(FormRamView ram, uint[] data)
        {
            for (int i = 0; i < 20 && ram.HexView.Data == data; i++)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
        }

        [Fact]
        public void ExitDebug_ReleasesTheDevice()
        {
            AbstractDebuger d = Start(new ChipHS2312P());
            Assert.True(UsbHID.IsOpen);
            d.ExitDebug();
            Assert.False(UsbHID.IsOpen);
            Assert.False(d.Debugging);
            Assert.Null(Debugger);
        }

        [Fact]
        public void SendForAck_NGAnswer_RaisesTheUsbErrMsgText()
        {
            UsbHID.Open();
            try
            {
                // The emulator answers a command it doesn't know with NG, error id 1.
                Exception e = Assert.Throws<Exception>(() => Commands.CmdReadCode.SendForAck());
                Assert.Equal("Unknown command", e.Message);
            }
            finally
            {
                UsbHID.Dispose();
            }
        }
    }
}
