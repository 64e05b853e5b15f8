/*
 * Tests drive the tool's main window over USB serial ports against a Board object opened on the
 * same port, then check the log, the message boxes and the Board's flash, register and eFuse
 * files. Each test creates the Board before the Window, so the Window is disposed first. Handlers
 * are triggered by name and every message box is answered through Ui.Answer, in the order the tool
 * raises them. Job clears the log first so an earlier job's text cannot satisfy the wait. Dialog,
 * Ctl and Press reach tool dialogs and their private controls and handlers by reflection.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ImageTool.Tests
{
    /// <summary>USB (UBurn) jobs against the board stand-in (stubs/board.py) as a USB board on /dev/ttyACM6..9</summary>
    public class UsbTests
    {
        /// <summary>
        /// Each test opens its own Board on one of these ports; tests in one xUnit class run one
        /// after another, so a port is never opened by two of them at once.
        /// </summary>
        const string Acm6 = "/dev/ttyACM6", Acm7 = "/dev/ttyACM7", Acm8 = "/dev/ttyACM8", Acm9 = "/dev/ttyACM9";
        /// <summary>
        /// Shared NAND options, appended to others such as the protection value; 0x1000000 is a 16
        /// MB flash.
        /// </summary>
        const string Nand = "--nand --flash-size 0x1000000";

        static Window Open(string profile, string port)
        {
            var w = new Window();
            // ProfileWithRow returns a rooted temp path, which is used as is; a bare name is
            // resolved through Files.Profile.
            w.OpenProfile(Path.IsPathRooted(profile) ? profile : Files.Profile(profile));
            w.SelectPort(port);
            return w;
        }

        /// <summary>A copy of a profile and its flashloader in a temp folder, with an image row added</summary>
        static string ProfileWithRow(string name, string row)
        {
            // The flashloader name is the text between the first FloaderFile tags; index 1 throws
            // if the tag is absent.
            string dir = TempDir(), src = Files.Profile(name);
            string text = File.ReadAllText(src);
            string floader = text.Split(new[] { "<FloaderFile>", "</FloaderFile>" }, StringSplitOptions.None)[1];
            // The flashloader is copied next to the new profile, the same place it had beside the
            // source profile.
            File.Copy(Path.Combine(Path.GetDirectoryName(src), floader), Path.Combine(dir, floader));
            // Replace inserts the row before every closing Images tag, so a profile with one such
            // tag gains exactly one row.
            File.WriteAllText(Path.Combine(dir, name), text.Replace("</Images>", row + "</Images>"));
            return Path.Combine(dir, name);
        }

        static byte[] Bytes(int size, int seed) => File.ReadAllBytes(Files.Random(size, seed));

        /// <summary>
        /// A GUID in "N" format gives each call a fresh folder; nothing here deletes it.
        /// </summary>
        static string TempDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "usb-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// The wait ends only when every text is in the log at once; the joined texts name what was
        /// awaited if it times out.
        /// </summary>
        static void WaitLog(Window w, params string[] texts) =>
            Ui.WaitFor(() => texts.All(t => w.Log.Contains(t)), string.Join(", ", texts));

        /// <summary>
        /// The download is taken as ended once the start button's caption reads "Download" again.
        /// </summary>
        static void WaitDownload(Window w) =>
            Ui.WaitFor(() => w.Text("button_Download") == "Download", "the download to end");

        /// <summary>Runs a job's handler on a cleared log, waits for its text and the port to close</summary>
        static void Job(Window w, string handler, string done)
        {
            // Clearing the log first stops a done text or " is closed." left by an earlier job
            // from ending this wait early.
            w.SetText("richTextBox1", "");
            w.Click(handler);
            WaitLog(w, done, " is closed.");
        }

        /// <summary>
        /// GetField returns null for an unknown name, which then throws; the cast throws if the
        /// field has another type. Tests call this inside Ui.Run.
        /// </summary>
        static T Ctl<T>(Form f, string name) => (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        /// <summary>
        /// The handler runs on the calling thread with the form as sender, which is why tests wrap
        /// it in Ui.Run or Ui.Post.
        /// </summary>
        static void Press(Form f, string handler) =>
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });

        /// <summary>Opens a tool dialog of the main window through its menu handler</summary>
        static Form Dialog(Window w, string menuHandler)
        {
            // The menu handler is queued with ClickLater, so this call returns while the dialog is
            // shown and WaitDialog can then fetch it.
            w.ClickLater(menuHandler);
            return Ui.WaitDialog();
        }

        /// <summary>Runs the test in a temp working folder, where flash reads are saved</summary>
        static void InTempFolder(Action<string> test)
        {
            string cwd = Environment.CurrentDirectory, dir = TempDir();
            // Read jobs save their file in the current directory, named by the start address, so
            // the switch puts it in the fresh folder.
            Environment.CurrentDirectory = dir;
            try
            {
                test(dir);
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later tests in the temp
                // folder.
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void NorDownloadStopsThenWritesTheImagesAndResetsTheBoard()
        {
            using (var board = new Board(Acm6))
            using (var w = Open("AmebaZ_NOR.rdev", Acm6))
            {
                string boot = Files.Random(5000, 1), app = Files.Random(20000, 3);
                w.SetRow(0, true, boot);
                w.SetRow(2, true, app);

                w.Click("button_Start_Click");
                // The second click while the first job runs cancels it; the boot area must still
                // read 0xFF.
                w.Click("button_Start_Click");
                Assert.Equal("Operation cancelled(0x130)!\n", Ui.Answer());
                WaitLog(w, " is closed.");
                Assert.True(board.Flash(0, 5000).All(b => b == 0xFF));

                // The menu item is checked through w.On, not set from the test thread.
                w.On(x => x.Get<ToolStripMenuItem>("toolStripMenuItem_ResetAfterDownload").Checked = true);
                w.Click("button_Start_Click");
                WaitDownload(w);

                Assert.Contains("* BootMediaType:NOR", w.Log);
                Assert.Contains("All images download done", w.Log);
                Assert.Equal(File.ReadAllBytes(boot), board.Flash(0, 5000));
                Assert.Equal(File.ReadAllBytes(app), board.Flash(0xB000, 20000));
                // Reset after download: the board is back in its boot ROM, which ACKs the baud rate set
                using (var port = new SerialPort(Acm6) { ReadTimeout = 3000 })
                {
                    port.Open();
                    // The reply byte is compared against the expected value within the 3-second
                    // read timeout.
                    port.Write(new byte[] { 0x05, 0x00 }, 0, 2);
                    Assert.Equal(0x06, port.ReadByte());
                }
            }
        }

        [Fact]
        public void NandDownloadUnlocksTheProtectionWritesPagesAndRestoresIt()
        {
            // The Board starts with protection value 0x38 in register a0, which must hold again
            // after the download.
            using (var board = new Board(Acm7, Nand + " --nand-protect 0x38"))
            using (var w = Open("AmebaD_NAND.rdev", Acm7))
            {
                // 140000 bytes is more than one 0x20000 NAND block, so the app write crosses a
                // block boundary.
                string boot = Files.Random(5000, 4), app = Files.Random(140000, 5);
                w.SetRow(0, true, boot);
                w.SetRow(1, true, app);

                w.Click("button_Start_Click");
                // A protected NAND device makes the tool ask how to handle the protection before
                // writing.
                Form confirm = Ui.WaitDialog();
                Assert.IsType<FlashProtectionProcessConfirmForm>(confirm);
                Ui.Run(() =>
                {
                    Ctl<RadioButton>(confirm, "radioButton_Unlock").Checked = true;
                    Ctl<Button>(confirm, "button_OK").PerformClick();
                });
                WaitDownload(w);

                Assert.Contains("* BootMediaType:NAND", w.Log);
                Assert.Contains("All images download done", w.Log);
                Assert.Equal(File.ReadAllBytes(boot), board.Flash(0, 5000));
                Assert.Equal(File.ReadAllBytes(app), board.Flash(0x100000, 140000));
                // Register a0 back at 0x38 shows the unlock was undone after writing.
                Assert.Equal("0x38", board.Reg("a0"));
            }
        }

        [Fact]
        public void NorReadAndEraseOverUsbAndAnEraseBeyondTheFlashLogsTheDeviceError()
        {
            // An 8 MB flash: offsets 0 to 0x7FFFFF, reached through addresses from 0x08000000.
            using (var board = new Board(Acm8, "--flash-size 0x800000"))
            using (var w = Open("AmebaZ_NOR.rdev", Acm8))
            {
                byte[] data = Bytes(8192, 6);
                // Address 0x08010000 maps to flash offset 0x10000, where the data is poked.
                Board.Poke(board.FlashFile, 0x10000, data);
                InTempFolder(dir =>
                {
                    w.SetText("textBox_FlashStartAddr", "0x08010000");
                    w.SetText("textBox_FlashSizeInKB", "8");
                    Job(w, "button_Read_Click", "NOR flash read done.");
                    // 8 KB read gives 8192 bytes, saved as "0x08010000.bin" in the working folder.
                    Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "0x08010000.bin")));

                    w.SetText("textBox_FlashSizeInKB", "4");
                    // A 4 KB erase clears offsets 0x10000 to 0x10FFF; the second half of the data
                    // must survive.
                    Job(w, "button_Erase_Click", "NOR flash erase done.");
                    Assert.True(board.Flash(0x10000, 4096).All(b => b == 0xFF));
                    Assert.Equal(data.Skip(4096), board.Flash(0x11000, 4096));

                    // A read whose file cannot be created says so
                    Directory.CreateDirectory(Path.Combine(dir, "0x08011000.bin"));
                    w.SetText("textBox_FlashStartAddr", "0x08011000");
                    Job(w, "button_Read_Click", "ERROR: Flash read fail: ");

                    // 0x08800000 is offset 0x800000, one byte past the 8 MB flash, so the erase is
                    // overrange.
                    w.SetText("textBox_FlashStartAddr", "0x08800000");
                    Job(w, "button_Erase_Click", "ERROR: NOR flash erase fail, Operation overrange(0x24)!");
                });
            }
        }

        [Fact]
        public void NandReadAndEraseOverUsb()
        {
            using (var board = new Board(Acm9, Nand))
            using (var w = Open("AmebaD_NAND.rdev", Acm9))
            {
                byte[] data = Bytes(0x40000, 7);
                Board.Poke(board.FlashFile, 0x40000, data);
                InTempFolder(dir =>
                {
                    w.SetText("textBox_FlashStartAddr", "0x08040000");
                    // The end address is 0x40000 bytes past the start, but the read below checks
                    // only 132 KB.
                    w.SetText("textBox_FlashEndAddr", "0x08080000");
                    w.SetText("textBox_FlashSizeInKB", "132");
                    Job(w, "button_Read_Click", "NAND flash read done.");
                    // 132 KB is 135168 bytes, the length the saved file must have even though the
                    // end address covers more.
                    Assert.Equal(data.Take(132 * 1024), File.ReadAllBytes(Path.Combine(dir, "0x08040000.bin")));

                    // The erase follows the end address: 0x08040000 to 0x08060000 is 0x20000
                    // bytes, one block, and the second half stays.
                    w.SetText("textBox_FlashEndAddr", "0x08060000");
                    Job(w, "button_Erase_Click", "NAND flash erase done.");
                    Assert.True(board.Flash(0x40000, 0x20000).All(b => b == 0xFF));
                    Assert.Equal(data.Skip(0x20000), board.Flash(0x60000, 0x20000));
                });
            }
        }

        [Fact]
        public void NandRegisterAccessReadsAndWritesTheProtectionRegister()
        {
            using (var board = new Board(Acm6, Nand + " --nand-protect 0x38"))
            using (var w = Open("AmebaD_NAND.rdev", Acm6))
            {
                Form f = Dialog(w, "nandFlashStatusRegisterAccessToolStripMenuItem_Click");
                Ui.Run(() => Press(f, "button_NandRxStatus_Click"));
                WaitLog(w, "NAND flash register access done");
                // The label holds the register value the Board was started with.
                Assert.Equal("0x38", Ui.Run(() => Ctl<Label>(f, "label_NandRxStsRegVal").Text));

                w.SetText("richTextBox1", "");
                Ui.Run(() =>
                {
                    // The written value replaces the Board's 0x38 and is then read back from
                    // register a0.
                    Ctl<TextBox>(f, "textBox_NandTxStsRegVal").Text = "0x08";
                    Press(f, "button_NandTxStatus_Click");
                });
                // A successful write raises a message box that must be answered before the log
                // line follows.
                Assert.Equal("Succeed to write flash register.", Ui.Answer());
                WaitLog(w, "NAND flash register access done");
                Assert.Equal("0x08", board.Reg("a0"));
                Ui.Run(() => f.Close());
            }
        }

        [Fact]
        public void NorStatusRegisterAccessOverUsb()
        {
            // The Board starts with status register 1 set to 0x1C, which the read must show.
            using (var board = new Board(Acm7, "--sr1 0x1C"))
            using (var w = Open("AmebaZ_NOR.rdev", Acm7))
            {
                Form f = Dialog(w, "norFlashStatusRegisterAccessToolStripMenuItem_Click");
                Ui.Run(() => Press(f, "button_NorRxStatus_Click"));
                WaitLog(w, "NOR flash register access done");
                Assert.Equal("0x1C", Ui.Run(() => Ctl<Label>(f, "label_NorRxStsRegVal").Text));

                w.SetText("richTextBox1", "");
                Ui.Run(() =>
                {
                    Ctl<TextBox>(f, "textBox_NorTxStsRegVal").Text = "0x40";
                    Press(f, "button_NorTxStatus_Click");
                });
                Assert.Equal("Succeed to write flash register.", Ui.Answer());
                WaitLog(w, "NOR flash register access done");
                Assert.Equal("0x40", board.Reg("sr1"));
                Ui.Run(() => f.Close());
            }
        }

        [Fact]
        public void NandBadBlockManagementChecksShowsAndMarksBlocks()
        {
            // Block 3 starts out bad on the Board.
            using (var board = new Board(Acm8, Nand + " --bad-blocks 3"))
            using (var w = Open("AmebaD_NAND.rdev", Acm8))
            {
                Form f = Dialog(w, "nandFlashBadBlockManagementToolStripMenuItem_Click");
                Ui.Run(() =>
                {
                    // Checking 5 blocks covers blocks 0 to 4, so exactly block 3 is found bad.
                    Ctl<TextBox>(f, "textBox_BlockCount").Text = "5";
                    Press(f, "button_CheckBadBlocks_Click");
                });
                WaitLog(w, "NAND bad block check done: 1 bad block(s) in 5 block(s)");
                string[] rows = Ui.Run(() => Ctl<ListBox>(f, "listBox_BadBlocks").Items.Cast<string>().ToArray());
                // Page numbers are 64 per block: block 2 starts at page 0x80 (128) and block 3 at
                // 0xC0 (192).
                Assert.Contains("Block 2 (page 0x00000080): Good", rows);
                Assert.Contains("Block 3 (page 0x000000C0): Bad", rows);

                Ui.Run(() =>
                {
                    Ctl<TextBox>(f, "textBox_Block").Text = "3";
                    Press(f, "button_BlockStatus_Click");
                });
                // Block status 0x01 is what the tool reports for the bad block 3.
                WaitLog(w, "NAND block 3: Block status: 0x01");
                Assert.StartsWith("Block status: 0x01", Ui.Run(() => Ctl<Label>(f, "label_BlockStatus").Text));

                Ui.Run(() => Ctl<TextBox>(f, "textBox_Block").Text = "5");
                // Ui.Post is used because the handler blocks on a confirmation box, which
                // Ui.Answer then answers.
                Ui.Post(() => Press(f, "button_MarkBad_Click"));
                Assert.Equal("Mark block 5 as BAD block?", Ui.Answer());
                WaitLog(w, "NAND block 5 marked bad");
                // The Board keeps bad block numbers one per line in a side file; marking block 5
                // adds it after 3.
                Assert.Equal(new[] { "3", "5" }, File.ReadAllLines(board.FlashFile + ".bad"));

                Ui.Post(() => Press(f, "button_MarkGood_Click"));
                Assert.StartsWith("Mark block 5 as GOOD block?", Ui.Answer());
                WaitLog(w, "NAND block 5 marked good");
                // Marking block 5 good removes it, leaving only the block the Board started with.
                Assert.Equal(new[] { "3" }, File.ReadAllLines(board.FlashFile + ".bad"));
                Ui.Run(() => f.Close());
            }
        }

        [Fact]
        public void AccessBeyond16MBIsRefusedUntilTheSupportedFlashSizeIsSetAbove16MB()
        {
            // The added row starts at 0x09000000, flash offset 0x1000000, the first byte past 16
            // MB.
            string profile = ProfileWithRow("AmebaZ_NOR.rdev", "<DeviceImageInfo><ImageName>big</ImageName><StartAddress>0x09000000</StartAddress>"
                + "<EndAddress>0x09100000</EndAddress><FullErase>false</FullErase></DeviceImageInfo>");
            // A 32 MB flash, so the Board itself can hold data beyond 16 MB.
            using (var board = new Board(Acm9, "--flash-size 0x2000000"))
            using (var w = Open(profile, Acm9))
            {
                string image = Files.Random(6000, 8);
                // Row 3 is the row added to the profile copy.
                w.SetRow(3, true, image);
                const string alarm = "Flash access beyond 16MB, but the device supports flash size <=16MB only";

                w.Click("button_Start_Click");
                Assert.StartsWith(alarm, Ui.Answer());
                // After the warning, the download fails overrange and raises a second box.
                Assert.Equal("USB download error: Operation overrange(0x124)!\n", Ui.Answer());
                WaitDownload(w);
                InTempFolder(dir =>
                {
                    w.SetText("textBox_FlashStartAddr", "0x09000000");
                    w.SetText("richTextBox1", "");
                    w.Click("button_Read_Click");
                    Assert.StartsWith(alarm, Ui.Answer());
                    // The read logs its start and closes the port but saves no file.
                    WaitLog(w, "NOR flash read: Start Addr = 0x09000000", " is closed.");
                    Assert.False(File.Exists(Path.Combine(dir, "0x09000000.bin")));
                });
                // The offset past 16 MB must still be erased-state after both refused jobs.
                Assert.True(board.Flash(0x1000000, 6000).All(b => b == 0xFF));

                Form f = Dialog(w, "checkSupportedFlashSizeToolStripMenuItem_Click");
                w.SetText("richTextBox1", "");
                // Closing the dialog while it works, and declining to abort, keeps it and its port open
                Ui.Post(() =>
                {
                    Ctl<RadioButton>(f, "radioButton_Gt16MB").Checked = true;
                    Press(f, "button_Apply_Click");
                    f.Close();
                });
                // Answering Cancel declines the abort, so the dialog stays visible and finishes
                // its work.
                Assert.Equal("Process not completed yet, confirm to abort!", Ui.Answer("Cancel"));
                Assert.True(Ui.Run(() => f.Visible));
                WaitLog(w, "Program eFuse done", " is closed.");
                // Byte 2 of the logical eFuse file is what the apply step programs.
                Assert.Equal(0x02, File.ReadAllBytes(board.EfuseLogicalFile)[2]);
                Ui.Run(() => f.Close());

                // With the eFuse set, the same download that was refused now writes the image past
                // 16 MB.
                w.Click("button_Start_Click");
                WaitDownload(w);
                Assert.Contains("All images download done", w.Log);
                Assert.Equal(File.ReadAllBytes(image), board.Flash(0x1000000, 6000));
            }
        }

        [Fact]
        public void EfuseReadAndProgramOverUsbLogicalAndPhysical()
        {
            using (var board = new Board(Acm6))
            using (var w = Open("AmebaZ_NOR.rdev", Acm6))
            {
                // Logical map gets bytes at 0x10, physical at 0x20, one row apart from each other.
                Board.Poke(board.EfuseLogicalFile, 0x10, new byte[] { 0xAB, 0x54 });
                Board.Poke(board.EfusePhysicalFile, 0x20, new byte[] { 0xCD, 0x32 });
                foreach (bool physical in new[] { false, true })
                {
                    w.On(x => x.Get<RadioButton>("radioButton_EfuseSelectPhysicalMap").Checked = physical);
                    var grid = w.Get<DataGridView>(physical ? "dataGridView_PhysicalEfuseTable" : "dataGridView_LogicalEfuseTable");
                    Job(w, "button_EfuseRead_Click", "eFuse read done.");
                    // Each grid row shows 16 bytes, so 32 rows are 512 logical bytes and 16 rows
                    // are 256 physical bytes.
                    Assert.Equal(physical ? 16 : 32, Ui.Run(() => grid.Rows.Count));
                    // Row 1 starts at 0x10 and row 2 at 0x20; cell 1 is the first byte of the row.
                    Assert.Equal(physical ? "CD" : "AB", Ui.Run(() => grid.Rows[physical ? 2 : 1].Cells[1].Value));

                    Ui.Run(() =>
                    {
                        // Cells 1 and 2 of row 0 are addresses 0 and 1; address 2 must stay 0xFF.
                        grid.Rows[0].Cells[1].Value = "12";
                        grid.Rows[0].Cells[2].Value = "ED";
                    });
                    Job(w, "button_EfuseProgram_Click", "eFuse program done.");
                    byte[] efuse = File.ReadAllBytes(physical ? board.EfusePhysicalFile : board.EfuseLogicalFile);
                    Assert.Equal(new byte[] { 0x12, 0xED, 0xFF }, efuse.Take(3));
                }

                // An empty cell is refused, not programmed with the value of the cell before it
                Ui.Run(() => w.Get<DataGridView>("dataGridView_PhysicalEfuseTable").Rows[0].Cells[3].Value = null);
                w.ClickLater("button_EfuseProgram_Click");
                Assert.Equal("Invalid eFuse data at address 0x002.", Ui.Answer());
                Assert.Equal("eFuse program aborted.", Ui.Answer());
                // Nothing reached the physical file: byte 2 still reads 0xFF.
                Assert.Equal(0xFF, File.ReadAllBytes(board.EfusePhysicalFile)[2]);
            }
        }

        [Fact]
        public void UsbDownloadRefusesANandProfileOnANorDeviceAndAnUnalignedNandRange()
        {
            // Both Boards run together; the window starts on the NOR one and is moved to the NAND
            // one.
            using (var nor = new Board(Acm7))
            using (var nand = new Board(Acm8, Nand))
            using (var w = Open("AmebaD_NAND.rdev", Acm7))
            {
                w.SetRow(0, true, Files.Random(3000, 9));
                w.Click("button_Start_Click");
                Assert.StartsWith("Flash type mis-match:\n* Device: NorFlash\n* Device Profile: NandFlash\n", Ui.Answer());
                Assert.Equal("USB download error: Invalid parameter(0x103)!\n", Ui.Answer());
                WaitDownload(w);

                w.SelectPort(Acm8);
                // 0x08000000 to 0x08010000 is 0x10000 bytes, half of a 0x20000 NAND block, so the
                // range is refused.
                w.SetRow(0, true, Files.Random(3000, 9), "0x08000000", "0x08010000");
                w.Click("button_Start_Click");
                Assert.Equal("boot address range 0x08000000-0x08010000 not aligned to NAND block size 0x20000.", Ui.Answer());
                // The second box is answered without checking its text.
                Ui.Answer();
                WaitDownload(w);
                // The refusal happens before any write, so the NAND flash stays erased.
                Assert.True(nand.Flash(0, 3000).All(b => b == 0xFF));
            }
        }

        [Fact]
        public void NandDownloadMovesDataPastABadBlockAndTheChecksumPasses()
        {
            // Block 1, offsets 0x20000 to 0x3FFFF, starts out bad.
            using (var board = new Board(Acm9, Nand + " --bad-blocks 1"))
            using (var w = Open("AmebaD_NAND.rdev", Acm9))
            {
                string path = Files.Random(200000, 10);
                byte[] image = File.ReadAllBytes(path);
                w.SetRow(0, true, path);

                w.Click("button_Start_Click");
                WaitDownload(w);

                Assert.Contains("All images download done", w.Log);
                Assert.Equal(image.Take(0x20000), board.Flash(0, 0x20000));
                // The first 131072 bytes fill block 0; the other 68928 skip bad block 1 and land
                // from 0x40000, block 2.
                Assert.Equal(image.Skip(0x20000), board.Flash(0x40000, 200000 - 0x20000));
            }
        }

        [Fact]
        public void NandJobsOnAUartPortAreRefused()
        {
            // A ttyUSB name, not ttyACM, makes the tool treat the port as UART.
            const string uart = "/dev/ttyUSB56";
            using (var board = new Board(uart, "--nand"))
            using (var w = Open("AmebaD_NAND.rdev", uart))
            {
                w.SetRow(0, true, Files.Random(3000, 11));
                // ClickLater is needed because the refusal box blocks the handler until answered.
                w.ClickLater("button_Start_Click");
                Assert.StartsWith("NAND download via UART are not supported yet", Ui.Answer());

                w.SetText("textBox_FlashEndAddr", "0x08020000");
                w.ClickLater("button_Erase_Click");
                Assert.StartsWith("NAND operations via UART are not supported yet", Ui.Answer());
                // Both refusals happen before the tool's serial port is opened.
                Assert.False(w.On(x => x.Get<SerialPort>("serialPort1").IsOpen));
            }
        }
    }
}
