/*
 * Tests for the model layer. They cover config words round-tripping through each chip's config
 * form, the chip factory (form type, debugger type, PC register address, RAM bounds, register
 * addresses), project save and load, language deduction, compiler message parsing, the command
 * runner, file groups, and debug start without a device. Each test gets its own temp folder from
 * the class constructor, and Dispose deletes it. ModelMainFormTests also swaps Program.mainForm
 * for a new FormMain and puts the previous one back afterwards. Both classes join the
 * "Program.mainForm" collection, so xUnit never runs them in parallel with the other tests that
 * share the main form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DebugService;
using DRATELOR.Chips;
using DRATELOR.ConfigForms;
using DRATELOR.Src.GUIs.ConfigForms;
using RedirectDll;
using Xunit;

namespace DRATELOR.Tests
{
    /// <summary>
    /// DRATELOR's model: config words, chips, projects, compiler messages, the command runner.
    /// (In the collection of the other form tests: forms built on two threads at once crash
    /// libgdiplus's text measuring.)
    /// </summary>
    [Collection("Program.mainForm")]
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder; the "N"
        /// format gives 32 hex digits with no dashes.
        /// </summary>
        private readonly string dir;

        public ModelTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "dratelor-model-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The delete is recursive, so anything a test wrote under the folder goes with it,
            // project subfolders included.
            Directory.Delete(dir, true);
        }

        // Every field of each form set away from its default; the switch-coded fields (OTP read
        // cycle, Fcpu, ROTP, RDCYC) with codes that differ from their list index.
        [Theory]
        [InlineData(typeof(FormHS16F3211Config), new uint[] { 0x3DB4, 0x1D6F, 0x2000, 0x0001 })]
        [InlineData(typeof(FormHS23F2211BConfig), new uint[] { 0x1378, 0x0E09, 0x2000, 0x0001 })]
        [InlineData(typeof(FormHS16F3612Config), new uint[] { 0x2E2C, 0x093F, 0x2000, 0x0000 })]
        [InlineData(typeof(FormHS23P6620Config), new uint[] { 0x3757, 0x20AF, 0x0100, 0x0000 })]
        public void ConfigForm_WordsRoundTrip(Type formType, uint[] words)
        {
            // The form is handed a full 20-word block with the theory's words at the front and
            // zeros after them. The equality check compares all 20 returned words, so the form
            // must give the trailing zeros back as well.
            uint[] config = new uint[20];
            Array.Copy(words, config, words.Length);
            // The form is built through its parameterless constructor, and the using block
            // disposes it.
            using (FormChipConfig form = (FormChipConfig)Activator.CreateInstance(formType))
            {
                form.SetConfigWordValues(config);
                Assert.Equal(config, form.GetConfigWordValues());
            }
        }

        /// <summary>
        /// Each row names a chip, its expected config form type, its expected debugger type and the
        /// expected first entry of PCRegisterAddr. The HS16F and HS23xxP-style names expect 0x02,
        /// and the HS23P names and BL08P154 expect 0xCE.
        /// </summary>
        [Theory]
        [InlineData("HS16F3211", typeof(FormHS16F3211Config), typeof(DebugerHS16F3612), 0x02u)]
        [InlineData("HS16F3311", typeof(FormHS16F3211Config), typeof(DebugerHS16F3612), 0x02u)]
        [InlineData("HS16F3211H", typeof(FormHS16F3211Config), typeof(DebugerHS16F3612), 0x02u)]
        [InlineData("HS16F6830", typeof(FormHS16F3211Config), typeof(DebugerHS16F3612), 0x02u)]
        [InlineData("HS16F3612", typeof(FormHS16F3612Config), typeof(DebugerHS16F3612), 0x02u)]
        [InlineData("HS2300P", typeof(FormHS23F2211BConfig), typeof(DebugerPicc), 0x02u)]
        [InlineData("BL08P153", typeof(FormHS23F2211BConfig), typeof(DebugerPicc), 0x02u)]
        [InlineData("HS2302P", typeof(FormHS23F2211BConfig), typeof(DebugerPicc), 0x02u)]
        [InlineData("HS2312-P", typeof(FormHS23F2211BConfig), typeof(DebugerPicc), 0x02u)]
        [InlineData("HS23P46", typeof(FormHS23P6620Config), typeof(DebugerSn8c), 0xCEu)]
        [InlineData("HS23P6516", typeof(FormHS23P6620Config), typeof(DebugerSn8c), 0xCEu)]
        [InlineData("HS23P6610", typeof(FormHS23P6620Config), typeof(DebugerHS23P6631), 0xCEu)]
        [InlineData("HS23P6612", typeof(FormHS23P6620Config), typeof(DebugerHS23P6631), 0xCEu)]
        [InlineData("HS23P10", typeof(FormHS23P6620Config), typeof(DebugerAc0), 0xCEu)]
        [InlineData("BL08P154", typeof(FormHS23P6620Config), typeof(DebugerAc0), 0xCEu)]
        public void Chip_GetsFamilyFormDebugerAndSizes(string name, Type formType, Type debugerType, uint pcLowAddr)
        {
            AbstractChip chip = AbstractChip.CreateChip(name);

            Assert.IsType(formType, chip.ConfigForm);
            // The form's Chip property must point back to the very chip instance that owns it.
            Assert.Same(chip, chip.ConfigForm.Chip);
            Assert.IsType(debugerType, chip.CreateDebuger());
            Assert.Equal(pcLowAddr, chip.PCRegisterAddr[0]);
            Assert.True(chip.UserRomSize > 0);
            Assert.NotEmpty(chip.Rams);
            // Every RAM block must lie inside 0 to 0x200. For example, a block at 0x1F0 of size
            // 0x20 ends at 0x210 and fails.
            Assert.All(chip.Rams, ram => Assert.True(ram.StartAddr >= 0 && ram.StartAddr + ram.Size <= 0x200));
            // CreateChip builds a config form for the chip, so each test disposes it.
            chip.ConfigForm.Dispose();
        }

        [Fact]
        public void HS23P6516_EachRegisterHasAnAddressOfItsOwn()
        {
            AbstractChip chip = AbstractChip.CreateChip("HS23P6516");
            // Only the register list is checked, so the form is disposed straight away.
            chip.ConfigForm.Dispose();

            // The SFR count equals the count of distinct addresses only when no two registers
            // share an address.
            Assert.Equal(chip.Sfrs.Count, chip.Sfrs.Select(s => s.Addr).Distinct().Count());
            // Each register's read and write addresses both equal its Addr.
            Assert.All(chip.Sfrs, s => Assert.Equal(new[] { s.Addr, s.Addr }, new[] { s.ReadAddr, s.WriteAddr }));
            // Order matters here: the registers at 0xB0 through 0xB4 must appear in this sequence
            // in the Sfrs list.
            Assert.Equal(new[] { "LCD_CT0", "LCD_DB", "LCD_ADDR", "LCD_CT1", "LCD_CT2" },
                chip.Sfrs.Where(s => s.Addr >= 0xB0 && s.Addr <= 0xB4).Select(s => s.Name));
        }

        [Fact]
        public void GetAllChips_HasEveryConcreteChip_CreateChipKnowsOnlyTheirNames()
        {
            List<AbstractChip> chips = AbstractChip.GetAllChips();
            string[] names = chips.Select(c => c.Name).ToArray();
            // GetAllChips creates one config form for each chip, and all of them are disposed.
            chips.ForEach(c => c.ConfigForm.Dispose());

            // The factory lists exactly 15 chips, and no two share a name.
            Assert.Equal(15, names.Length);
            Assert.Equal(names.Length, names.Distinct().Count());
            // A name that no chip has gives null rather than an exception.
            Assert.Null(AbstractChip.CreateChip("HS99X"));
        }

        [Theory]
        [InlineData("HS16F3211H")]
        [InlineData("HS16F6830")]
        public void Chip_LocksHrcDoubled(string name)
        {
            // Disposing the form at the end of the using block is the only cleanup this test needs
            // for the chip.
            using (FormChipConfig form = AbstractChip.CreateChip(name).ConfigForm)
            {
                // For these two chips, word 2 defaults to 0x2000.
                Assert.Equal(0x2000u, form.GetConfigWordValues()[2]);
                // Find searches child controls recursively; indexing [0] throws if the HRC combo
                // box is absent, and the box must be disabled.
                Assert.False(form.Controls.Find("comboBoxHRC", true)[0].Enabled);
            }
        }

        [Fact]
        public void Project_SavedAndLoaded_KeepsChipOptionsWordsAndFiles()
        {
            string prjPath = Path.Combine(dir, "prj", "demo.hsprj");
            Project project = new ProjectManager().New(prjPath);
            // All file paths below are built under the project file manager's own directory.
            string prjDir = project.FileManager.DiskDirectory;
            project.CurChip = AbstractChip.CreateChip("HS23P6610");
            project.OptLevel = "9";
            project.OutputDir = "bin";
            project.ConfigValues = new uint[] { 0x1234, 0x0005 };
            project.PrjOutputType = EmPrjOutputType.Lib;
            project.DisableStackOverflowCheck = true;
            project.FileManager.FileList.Add(new HsDocument(Path.Combine(prjDir, "main.c")));
            // A sub-group whose folder sits under the project directory; its file is listed after
            // the root file when the project is loaded.
            FileManager lib = new FileManager { DiskDirectory = Path.Combine(prjDir, "lib") };
            lib.FileList.Add(new HsDocument(Path.Combine(prjDir, "lib", "util.asm")));
            project.FileManager.SubFileManagerList.Add(lib);
            project.Save();

            Assert.DoesNotContain(dir, File.ReadAllText(prjPath));
            // A second ProjectManager opens the file, so nothing is shared with the saved instance
            // except the file on disk.
            Project loaded = new ProjectManager().Open(prjPath);
            Assert.IsType<DRATELOR.Src.Chips.ChipHS23P6610>(loaded.CurChip);
            Assert.Equal(prjPath, loaded.ProjectPath);
            Assert.Equal("9", loaded.OptLevel);
            Assert.Equal("bin", loaded.OutputDir);
            Assert.Equal(new uint[] { 0x1234, 0x0005 }, loaded.ConfigValues);
            Assert.Equal(EmPrjOutputType.Lib, loaded.PrjOutputType);
            Assert.True(loaded.DisableStackOverflowCheck);
            // GetFiles(null) lists the root group's files first, then the sub-group's.
            Assert.Equal(new[] { Path.Combine(prjDir, "main.c"), Path.Combine(prjDir, "lib", "util.asm") },
                loaded.GetFiles(null).Select(f => f.Path));
            // GetDirectories likewise gives the root directory before the sub-group's.
            Assert.Equal(new[] { prjDir, Path.Combine(prjDir, "lib") }, loaded.GetDirectories());
            // Saving and loading produce two separate chip instances, each with its own form to
            // dispose.
            project.CurChip.ConfigForm.Dispose();
            loaded.CurChip.ConfigForm.Dispose();
        }

        [Theory]
        [InlineData("main.c;boot.asm", "C")]
        [InlineData("boot.asm", "ASM")]
        [InlineData("readme.txt", "")]
        public void GetDeduceLanguageType_FollowsTheFilesInTheTree(string files, string language)
        {
            // A bare Project without a ProjectManager. Its files sit only in a sub-group, so
            // deduction has to walk into sub-groups.
            Project project = new Project();
            project.ProjectPath = Path.Combine(dir, "demo.hsprj");
            FileManager sub = new FileManager { DiskDirectory = Path.Combine(dir, "src") };
            foreach (string file in files.Split(';'))
            {
                sub.FileList.Add(new HsDocument(Path.Combine(sub.DiskDirectory, file)));
            }
            project.FileManager.SubFileManagerList.Add(sub);

            // Any .c file gives "C" even when an .asm file is present. Only .asm files give "ASM",
            // and a tree with neither gives an empty string.
            Assert.Equal(language, project.GetDeduceLanguageType());
        }

        /// <summary>
        /// The expected format is kind, colon, path, "(line)", colon, "(column)", then the text.
        /// The "warnning" spelling is parsed as written, and a Windows path with a drive colon and
        /// a space still parses. A summary line without this shape gives null.
        /// </summary>
        [Theory]
        [InlineData("error:/p/main.c(12):(3) missing ';'", "/p/main.c", "error", 12)]
        [InlineData("warnning:C:\\p\\a b.c(4):(1) unused variable", "C:\\p\\a b.c", "warnning", 4)]
        [InlineData("cc1: 3 functions, 40 words", null, null, 0)]
        public void CompilerPicc_GetMessageLocation(string line, string file, string kind, int lineNum)
        {
            // The tuple holds the file path, the message kind and the line number.
            Tuple<string, string, int> location = new CompilerPicc().GetMessageLocation(line);

            if (file == null)
            {
                Assert.Null(location);
            }
            else
            {
                Assert.Equal(Tuple.Create(file, kind, lineNum), location);
            }
        }

        [Fact]
        public void RtRedirector_StopsAtTheFirstFailingCommand()
        {
            // The redirector runs cmdList in order, and each test adds its commands to that public
            // list.
            RtRedirector redirector = new RtRedirector();
            List<string> lines = new List<string>();
            List<int> threads = new List<int>();
            // Each output line and the id of the thread that delivered it are recorded.
            redirector.OnOutput += (s, e) => { lines.Add(e.Line); threads.Add(Thread.CurrentThread.ManagedThreadId); };
            // The quoted path with a trailing space must still launch. The command prints "one" to
            // stdout and "two" to stderr, then exits with 3. Both commands need /bin/sh.
            redirector.cmdList.Add(new Command { Cmd = "\"/bin/sh\" ", Arguments = "-c \"echo one; echo two 1>&2; exit 3\"" });
            redirector.cmdList.Add(new Command { Cmd = "/bin/sh", Arguments = "-c \"echo never\"" });

            // The checks that follow expect all output to have been delivered by the time
            // ExeCommands returns.
            redirector.ExeCommands();

            // A non-zero exit code makes Succeeded false, and the second command never runs, so
            // "never" is absent.
            Assert.False(redirector.Succeeded);
            // The lines are sorted before comparing, because stdout and stderr lines may arrive in
            // either order.
            Assert.Equal(new[] { "one", "two" }, lines.OrderBy(l => l));
            // Every OnOutput call must have happened on the test's own thread.
            Assert.All(threads, id => Assert.Equal(Thread.CurrentThread.ManagedThreadId, id));

            // With the failing command removed, the remaining one runs alone. The lines list keeps
            // the earlier output, so only its last entry is checked.
            redirector.cmdList.RemoveAt(0);
            redirector.ExeCommands();
            Assert.True(redirector.Succeeded);
            Assert.Equal("never", lines.Last());
        }
    }

    /// <summary>
    /// The model parts that reach Program.mainForm or the USB device (shared with the other tests
    /// that use them, so they never run at the same time).
    /// </summary>
    [Collection("Program.mainForm")]
    public class ModelMainFormTests : IDisposable
    {
        private readonly string dir;
        private readonly string prjDir;
        /// <summary>
        /// The main form in place before this test, restored in Dispose.
        /// </summary>
        private readonly FormMain previous;

        public ModelMainFormTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "dratelor-model-" + Guid.NewGuid().ToString("N"));
            prjDir = Path.Combine(dir, "prj");
            Directory.CreateDirectory(prjDir);
            previous = Program.mainForm;
            // The code under test reaches the main form through the static Program.mainForm, so a
            // fresh FormMain is put there.
            Program.mainForm = new FormMain();
        }

        public void Dispose()
        {
            // The test's own form is disposed before the previous one is restored.
            Program.mainForm.Dispose();
            Program.mainForm = previous;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes a one-line C source into dir, outside prjDir, so AddFile has a file that must be
        /// copied into the project folder.
        /// </summary>
        private string WriteFile(string name)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "int x;\n");
            return path;
        }

        [Fact]
        public void FileManager_AddFile_CopiesIntoTheProjectFolder_RefusesADuplicate()
        {
            // AddFile copies the source into DiskDirectory, and the list entry points at the copy,
            // not the source.
            FileManager fm = new FileManager { DiskDirectory = prjDir };
            string src = WriteFile("main.c");

            Assert.True(fm.AddFile(src));
            Assert.Equal(Path.Combine(prjDir, "main.c"), fm.FileList.Single().Path);
            Assert.True(File.Exists(Path.Combine(prjDir, "main.c")));

            // The second add gets the duplicate check's message box, closed here.
            string box = null;
            // The WinForms timer ticks on the UI thread while the message box's modal loop runs.
            // Each tick records the title of the last modal form and closes it, which lets AddFile
            // return.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    System.Windows.Forms.Form f = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(o => o.Modal);
                    if (f != null)
                    {
                        box = f.Text;
                        f.Close();
                    }
                };
                timer.Start();
                Assert.False(fm.AddFile(src));
            }
            // The box is titled "ERROR", and the list still holds the single file.
            Assert.Equal("ERROR", box);
            Assert.Single(fm.FileList);
            // A group whose folder already holds the name takes that file.
            Assert.True(new FileManager { DiskDirectory = prjDir }.AddFile(src));
        }

        [Fact]
        public void FileManager_GetFilesByExtension_RemoveFile_FindDiskDirectory()
        {
            FileManager fm = new FileManager { DiskDirectory = prjDir };
            fm.AddFile(WriteFile("main.c"));
            fm.AddFile(WriteFile("boot.asm"));
            // The sub-group folder is spelled "Lib" while the lookup below uses "lib", so
            // FindDiskDirectory compares names without regard to case.
            fm.SubFileManagerList.Add(new FileManager { DiskDirectory = Path.Combine(prjDir, "Lib") });
            string main = Path.Combine(prjDir, "main.c");

            // The filter is a semicolon-separated list of extensions, so boot.asm is left out.
            Assert.Equal(new[] { main }, fm.GetFiles(".c;.lpp").Select(f => f.Path));
            // Without a filter, both root files are listed; the empty sub-group adds none.
            Assert.Equal(2, fm.GetFiles().Count);
            Assert.True(fm.FindDiskDirectory(fm, Path.Combine(prjDir, "lib")));
            Assert.False(fm.FindDiskDirectory(fm, Path.Combine(prjDir, "other")));
            // RemoveFile returns true only when the path was in the list. A second removal gives
            // false, and the file on disk is left in place.
            Assert.True(fm.RemoveFile(main));
            Assert.False(fm.RemoveFile(main));
            Assert.True(File.Exists(main));
        }

        [Fact]
        public void StartDebug_WithoutDevice_ThrowsAndStartsNoSession()
        {
            ProjectManager manager = new ProjectManager();
            Project project = manager.New(Path.Combine(prjDir, "demo.hsprj"));
            project.CurChip = AbstractChip.CreateChip("HS23P46");
            AbstractDebuger debuger = project.CurChip.CreateDebuger();
            // The debugger reaches the project through the manager it is given.
            debuger.PrjManager = manager;

            // Assert.Throws matches the exact type Exception, not a subclass, and the message must
            // start with "Debug start failed".
            Exception e = Assert.Throws<Exception>(() => debuger.StartDebug());

            Assert.StartsWith("Debug start failed", e.Message);
            // After the failure no debug session is marked as running, and the USB HID device is
            // not left open.
            Assert.False(debuger.Debugging);
            Assert.False(UsbHID.IsOpen);
            project.CurChip.ConfigForm.Dispose();
        }
    }
}
