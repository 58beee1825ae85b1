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
    /// The emulator stand-in under socat at the test App.config's usb-device, and one UI thread
    /// holding the main window. A watchdog on that thread closes every message box at once (its
    /// text is kept for the test) and any other dialog left open for 15 s, so a test fails instead
    /// of hanging; Ui() gives up after 60 s and kills the emulator to free a blocked read.
    /// </summary>
    public sealed class DebugFixture : IDisposable
    {
        private const string Link = "/tmp/dratelor-usb-test";
        private readonly Process socat;
        private readonly Form marshal;
        private readonly Dictionary<Form, DateTime> dialogs = new Dictionary<Form, DateTime>();

        /// <summary>The texts of the message boxes closed since the last TakeMessages.</summary>
        private readonly List<string> messages = new List<string>();

        public FormMain Main { get; private set; }

        public DebugFixture()
        {
            File.Delete(Link);
            socat = Process.Start(new ProcessStartInfo("socat",
                string.Format("PTY,link={0},raw,echo=0 EXEC:\"mono {1}\"", Link, FindBuilt("emulator.exe"))) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(Link); i++)
            {
                Thread.Sleep(100);
            }

            Form created = null;
            var ready = new ManualResetEventSlim();
            var ui = new Thread(() =>
            {
                created = new Form();
                IntPtr handle = created.Handle;
                var watchdog = new System.Windows.Forms.Timer { Interval = 200 };
                watchdog.Tick += (s, e) => CloseDialogs();
                watchdog.Start();
                Main = new FormMain();
                ready.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.Wait();
            marshal = created;
        }

        private void CloseDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (messages)
                    {
                        messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    }
                    f.Close();
                }
                else if (!dialogs.ContainsKey(f))
                {
                    dialogs[f] = DateTime.Now;
                }
                else if (DateTime.Now - dialogs[f] > TimeSpan.FromSeconds(15))
                {
                    lock (messages)
                    {
                        messages.Add("dialog left open: " + f.Text);
                    }
                    f.Close();
                }
            }
        }

        /// <summary>Takes the message box texts shown so far.</summary>
        public List<string> TakeMessages()
        {
            lock (messages)
            {
                List<string> taken = messages.ToList();
                messages.Clear();
                return taken;
            }
        }

        /// <summary>
        /// Runs action on the UI thread; its exception is thrown here, and so is a message box it
        /// showed.
        /// </summary>
        public void Ui(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            marshal.BeginInvoke(new Action(() =>
            {
                try { action(); } catch (Exception e) { error = e; } finally { done.Set(); }
            }));
            if (!done.Wait(TimeSpan.FromSeconds(60)))
            {
                socat.Kill();
                done.Wait(TimeSpan.FromSeconds(20));
                throw new TimeoutException("UI thread blocked; the emulator was stopped");
            }
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
            Assert.Empty(TakeMessages());
        }

        /// <summary>A built stand-in: the first file of that name under stubs/.</summary>
        public static string FindBuilt(string name)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return Directory.GetFiles(Path.Combine(dir, "stubs"), name, SearchOption.AllDirectories).First();
        }

        public void Dispose()
        {
            UsbHID.Dispose();
            if (!socat.HasExited)
            {
                socat.Kill();
                socat.WaitForExit();
            }
            // Killed, socat leaves its link behind; other tests expect no device there.
            File.Delete(Link);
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
        private readonly string dir;
        private readonly string cFile;
        private DebugUpdateValueEventArgs last;

        public DebugTests(DebugFixture fx)
        {
            this.fx = fx;
            dir = Path.Combine(Path.GetTempPath(), "dratelor-dbg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            cFile = Path.Combine(dir, "main.c");
            File.WriteAllText(cFile, Source);
            fx.Ui(() => Program.mainForm = fx.Main);
        }

        public void Dispose()
        {
            fx.Ui(() =>
            {
                Program.IsDisassemblyDebuger = false;
                if (fx.Main.Debugger != null)
                {
                    fx.Main.Debugger.ExitDebug();
                }
                if (fx.Main.PrjManager.CurProject != null)
                {
                    fx.Main.PrjManager.Close();
                }
            });
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A project in dir for chip with main.c, compiled by cc1 as CompilerPicc runs it.
        /// </summary>
        private Project NewProject(AbstractChip chip)
        {
            FormMain main = fx.Main;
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
            fx.Main.DoStartDebug();
            AbstractDebuger debugger = fx.Main.Debugger;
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
            fx.Ui(() =>
            {
                AbstractDebuger d = Start(new ChipHS2312P());
                // Start resets: the window for main.c is opened with main's first line current.
                Assert.Equal(11, fx.Main.DocFormManager.FindDocumentForm(cFile).Editor.CaretLine);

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
            });
        }

        [Fact]
        public void PiccRun_StopsAtTheBreakpointToggledInTheEditor()
        {
            fx.Ui(() =>
            {
                AbstractDebuger d = Start(new ChipHS2312P());
                // Toggled while debugging: BreakpointChanged downloads it.
                fx.Main.DocFormManager.FindDocumentForm(cFile).Editor.ToggleBreakpoint(14);
                Assert.Equal(new byte[] { 1, 7, 0 }, Commands.CmdSetBreakpoint.Dat.Take(3));

                d.Run();
                AssertAt(14, 7);
            });
        }

        [Fact]
        public void PiccDisassemblyMode_StepsOneWord()
        {
            fx.Ui(() =>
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
            });
        }

        [Fact]
        public void HS16F3211HReset_DownloadsTheBreakpointsAgain()
        {
            fx.Ui(() =>
            {
                NewProject(new ChipHS16F3211H());
                fx.Main.DocFormManager.ShowDocument(cFile).Editor.ToggleBreakpoint(14);
                fx.Main.DoStartDebug();
                AbstractDebuger d = fx.Main.Debugger;
                d.OnUpdatePC += (s, e) => last = e;
                // The device forgets the breakpoint; Reset must send it again.
                Array.Clear(Commands.CmdSetBreakpoint.Dat, 0, Commands.CmdSetBreakpoint.Dat.Length);
                d.Debuger.OnSetBreakpoint();

                d.Reset();
                Assert.Equal(new byte[] { 1, 7, 0 }, Commands.CmdSetBreakpoint.Dat.Take(3));
                d.Run();
                AssertAt(14, 7);
            });
        }

        [Theory]
        [InlineData(typeof(ChipHS23P6516))]
        [InlineData(typeof(ChipHS23P6612))]
        public void SonixChips_StepOnTheListingLines(Type chipType)
        {
            fx.Ui(() =>
            {
                AbstractDebuger d = Start((AbstractChip)Activator.CreateInstance(chipType));
                d.Reset();
                Assert.Equal(Path.Combine(dir, "demo.lst"), last.FilePath);
                Assert.Equal(0u, last.PCValue);
                int line = last.Line;

                d.StepOver();
                Assert.Equal(1u, last.PCValue);
                Assert.Equal(line + 1, last.Line);
            });
        }

        [Fact]
        public void HS23P10_StepsOnTheCLines()
        {
            fx.Ui(() =>
            {
                AbstractDebuger d = Start(new ChipHS23P10());
                // The start word belongs to no line: reset steps on to the first C line.
                d.Reset();
                AssertAt(5, 1);
                d.StepOver();
                AssertAt(6, 2);
            });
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
            fx.Ui(() =>
            {
                NewProject(new ChipOnOtherDevice());
                fx.Main.DoStartDebug();
                Assert.Null(fx.Main.Debugger);
                Assert.Single(fx.TakeMessages());
                Assert.False(UsbHID.IsOpen);
            });
        }

        [Fact]
        public void RamReaderUpdate_ReachesTheRamWindow()
        {
            var ram = new FormRamView[1];
            fx.Ui(() =>
            {
                AbstractDebuger d = Start(new ChipHS2312P());
                ram[0] = new FormRamView();
                ram[0].Show();
                ram[0].SetDebuger(d);
                // The view ends with the chip's RAM area 0x20..0x5F, the only part shown.
                Assert.Equal(0x60, ram[0].HexView.Data.Length);
                Assert.Equal(new uint[] { 0, 1, 1 }, new[] { 0x1F, 0x20, 0x5F }.Select(a => ram[0].HexView.DataMask[a]));
                ram[0].HexView.Data = Enumerable.Repeat(0xA5u, ram[0].HexView.Data.Length).ToArray();
                d.Debuger.UpdateValues(false);
            });

            // The round runs on the reader thread and reaches the window through BeginInvoke.
            uint value = 0xA5;
            for (int i = 0; i < 50 && value == 0xA5; i++)
            {
                Thread.Sleep(100);
                fx.Ui(() => value = ram[0].HexView.Data[0x20]);
            }
            fx.Ui(() =>
            {
                Assert.Equal(0u, ram[0].HexView.Data[0x20]);        // the emulator's RAM
                Assert.Equal(0xA5u, ram[0].HexView.OldData[0x20]);  // shown red: changed
                ram[0].Dispose();
            });
        }

        [Fact]
        public void ExitDebug_ReleasesTheDevice()
        {
            fx.Ui(() =>
            {
                AbstractDebuger d = Start(new ChipHS2312P());
                Assert.True(UsbHID.IsOpen);
                d.ExitDebug();
                Assert.False(UsbHID.IsOpen);
                Assert.False(d.Debugging);
                Assert.Null(fx.Main.Debugger);
            });
        }

        [Fact]
        public void SendForAck_NGAnswer_RaisesTheUsbErrMsgText()
        {
            fx.Ui(() =>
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
            });
        }
    }
}
