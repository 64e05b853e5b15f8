/*
 * Runs the main window's UART jobs (download, stop, flash erase and read, status-register access,
 * eFuse read and program) against a board process serving a pseudo-terminal, and checks their
 * effects in the board's flash, register and eFuse files, in the log, or in message boxes. Each
 * test starts the Board first and then opens a window with the AmebaZ NOR profile on that port.
 * The window is disposed before the board. Jobs run on BackgroundWorkers, so the tests poll
 * IsBusy, the Download button's text or the log through Ui.WaitFor. Handlers that show a modal
 * prompt are started with ClickLater and answered with Ui.Answer or Protection.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ImageTool.Tests
{
    /// <summary>UART jobs against the board stand-in (stubs/board.py) as a UART NOR board on /dev/ttyUSB50</summary>
    public class UartTests
    {
        const string Port = "/dev/ttyUSB50";
        /// <summary>
        /// Served by no board; only the handshake test uses it.
        /// </summary>
        const string SilentPort = "/dev/ttyUSB51";

        /// <summary>Runs a private event handler of a dialog on the UI thread</summary>
        static void Click(Form form, string handler) => Ui.Run(() =>
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty }));

        /// <summary>
        /// Waits until the named BackgroundWorker field of the window is no longer busy.
        /// </summary>
        static void Idle(Window w, string worker) =>
            Ui.WaitFor(() => !w.Get<BackgroundWorker>(worker).IsBusy, worker + " to end");

        /// <summary>
        /// The button reads "Stop" while a download runs, so the wait ends only when the worker is
        /// idle and the button is back to "Download".
        /// </summary>
        static void WaitDownload(Window w) =>
            Ui.WaitFor(() => !w.Get<BackgroundWorker>("XModem_worker").IsBusy && w.Text("button_Download") == "Download", "the download to end");

        /// <summary>
        /// SelectPort refreshes the port list, so the board's link must already exist; that is why
        /// every test creates the Board before calling this.
        /// </summary>
        static Window Open(string port)
        {
            var w = new Window();
            w.OpenProfile(Files.Profile("AmebaZ_NOR.rdev"));
            w.SelectPort(port);
            return w;
        }

        /// <summary>Answers the flash protection prompt with a radio button and OK</summary>
        static void Protection(string radio)
        {
            // WaitDialog without a type takes the last visible form that is not a main window.
            Form dialog = Ui.WaitDialog();
            Assert.IsType<FlashProtectionProcessConfirmForm>(dialog);
            Ui.Run(() =>
            {
                ((RadioButton)Ui.Field(dialog, radio)).Checked = true;
                ((Button)Ui.Field(dialog, "button_OK")).PerformClick();
            });
            // Waiting for the prompt to close keeps a later WaitDialog from finding it again.
            Ui.WaitFor(() => !dialog.Visible, "the prompt to close");
        }

        [Fact]
        public void DownloadWritesTheEnabledImagesAndNotADisabledRow()
        {
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                string boot = Files.Random(5000, 1), system = Files.Random(100, 2), app = Files.Random(20000, 3);
                w.SetRow(0, true, boot);
                w.SetRow(1, false, system);
                w.SetRow(2, true, app);

                w.Click("button_Start_Click");
                WaitDownload(w);

                Assert.Contains("All images download done", w.Log);
                // Offsets are into the board's flash file: row 0 lands at 0 and row 2 at 0xB000,
                // while the disabled row's area at 0x9000 stays erased (0xFF).
                Assert.Equal(File.ReadAllBytes(boot), board.Flash(0, 5000));
                Assert.Equal(File.ReadAllBytes(app), board.Flash(0xB000, 20000));
                Assert.True(board.Flash(0x9000, 100).All(b => b == 0xFF));
            }
        }

        [Fact]
        public void StopAbortsARunningDownload()
        {
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                // A 1,000,000-byte image keeps the transfer running long enough for Stop to arrive
                // while it is still running.
                w.SetRow(2, true, Files.Random(1000000, 4));
                w.Click("button_Start_Click");
                Ui.WaitFor(() => w.Log.Contains("image2_all_ota1 download..."), "the image download");
                Assert.Equal("Stop", w.Text("button_Download"));

                // The same handler acts as Stop while a download runs.
                w.Click("button_Start_Click");
                WaitDownload(w);

                Assert.Contains("Images download aborted", w.Log);
                Assert.DoesNotContain("All images download done", w.Log);
            }
        }

        [Fact]
        public void UnlockingAProtectedFlashWritesTheImagesAndRestoresTheProtection()
        {
            // "--sr1 0x1C" starts the board with those bits set in status register 1, so the
            // download first asks how to handle the protection.
            using (var board = new Board(Port, "--sr1 0x1C"))
            using (var w = Open(Port))
            {
                string boot = Files.Random(5000, 5);
                w.SetRow(0, true, boot);
                w.Click("button_Start_Click");
                Protection("radioButton_Unlock");
                WaitDownload(w);

                Assert.Contains("All images download done", w.Log);
                Assert.Equal(File.ReadAllBytes(boot), board.Flash(0, 5000));
                // After unlocking and writing, the status register is back to its starting value.
                Assert.Equal("0x1C", board.Reg("sr1"));
            }
        }

        [Fact]
        public void ProtectedFlashAbortLeavesItUntouchedAndTryFailsOnTheChecksum()
        {
            using (var board = new Board(Port, "--sr1 0x1C"))
            using (var w = Open(Port))
            {
                w.SetRow(0, true, Files.Random(5000, 6));
                w.Click("button_Start_Click");
                Protection("radioButton_Abort");
                WaitDownload(w);
                Assert.Contains("Operation aborted for block protection", w.Log);
                // Aborting at the prompt writes nothing, so no image's download line appears.
                Assert.DoesNotContain("boot_all download", w.Log);

                w.Click("button_Start_Click");
                // "Try" writes with the protection still on: the checksum fails, the flash stays
                // erased, and the register keeps its value.
                Protection("radioButton_Try");
                Assert.Equal("Images download fail", Ui.Answer());
                WaitDownload(w);
                Assert.Contains("ERROR: Checksum mismatch!", w.Log);
                Assert.True(board.Flash(0, 5000).All(b => b == 0xFF));
                Assert.Equal("0x1C", board.Reg("sr1"));
            }
        }

        [Fact]
        public void ATooLargeImageOrAnEmptyAddressStopsBeforeThePortIsOpened()
        {
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                // 0x4001 bytes is one byte more than 0x4000.
                string large = Files.Random(0x4001, 7);
                w.SetRow(0, true, large);
                w.ClickLater("button_Start_Click");
                Assert.Equal(string.Format("Image file {0} is too large for image 1, please adjust the memory layout!", large), Ui.Answer());

                // An empty start address for row 0 is refused before any transfer.
                w.SetRow(0, true, Files.Random(100, 8), "");
                w.ClickLater("button_Start_Click");
                Assert.Equal("No start address specified for image 1!", Ui.Answer());

                // Neither refusal opened the serial port.
                Assert.DoesNotContain("is opened", w.Log);
                w.SetRow(0, false, "", "0x08000000");   // closing alarms on an empty address
            }
        }

        [Fact]
        public void NoBoardAnsweringEndsInTheHandshakeError()
        {
            // A pty that nobody serves
            var info = new ProcessStartInfo("python3", "-c \"import os, sys, tty, time, signal; m, s = os.openpty(); tty.setraw(s); "
                + "l = sys.argv[1]; os.path.islink(l) and os.unlink(l); os.symlink(os.ttyname(s), l); "
                + "signal.signal(15, lambda *a: (os.unlink(l), os._exit(0))); print('ready', flush=True); time.sleep(300)\" " + SilentPort);
            // Standard output is redirected so the script's "ready" line can be read.
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (var silent = Process.Start(info))
            {
                try
                {
                    // Waiting for "ready" ensures the symlink exists before the window lists the
                    // ports.
                    Assert.Equal("ready", silent.StandardOutput.ReadLine());
                    using (var w = Open(SilentPort))
                    {
                        w.SetRow(0, true, Files.Random(100, 9));
                        w.Click("button_Start_Click");
                        Assert.Equal("Images download fail", Ui.Answer());
                        WaitDownload(w);
                        Assert.Contains("ERROR: Handshake fail!", w.Log);
                    }
                }
                finally
                {
                    // SIGTERM runs the script's handler, which removes the symlink before exiting.
                    Process.Start("kill", "-TERM " + silent.Id).WaitForExit();
                    silent.WaitForExit(5000);
                }
            }
        }

        [Fact]
        public void EraseSetsTheRangeTo0xFF()
        {
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                byte[] data = File.ReadAllBytes(Files.Random(0x3000, 10));
                // 0x3000 random bytes at flash offset 0x10000 cover the 4 KB to erase plus 4 KB on
                // each side.
                Board.Poke(board.FlashFile, 0x10000, data);
                w.SetText("textBox_FlashStartAddr", "0x08011000");
                w.SetText("textBox_FlashSizeInKB", "4");

                w.Click("button_Erase_Click");
                Idle(w, "backgroundWorker_Erase_Read");

                // 0x08011000 maps to flash offset 0x11000; the erased 4 KB must be all 0xFF.
                Assert.True(board.Flash(0x11000, 0x1000).All(b => b == 0xFF));
                // The blocks before and after must be unchanged, showing the erase did not spread
                // past its 4 KB.
                Assert.Equal(data.Take(0x1000), board.Flash(0x10000, 0x1000));
                Assert.Equal(data.Skip(0x2000), board.Flash(0x12000, 0x1000));
            }
        }

        [Fact]
        public void ReadSavesTheFlashBytesInTheWorkingFolder()
        {
            string cwd = Environment.CurrentDirectory;
            // A fresh temp folder receives the read file.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "it-" + Guid.NewGuid().ToString("N"))).FullName;
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                byte[] data = File.ReadAllBytes(Files.Random(0x2000, 12));
                Board.Poke(board.FlashFile, 0x10000, data);
                w.SetText("textBox_FlashStartAddr", "0x08010000");
                w.SetText("textBox_FlashSizeInKB", "8");
                try
                {
                    // Read saves into the current directory; it is restored in finally so later
                    // tests do not run in the temp folder.
                    Environment.CurrentDirectory = dir;
                    w.Click("button_Read_Click");
                    Idle(w, "backgroundWorker_Erase_Read");
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                }

                Assert.Contains("Flash read done", w.Log);
                // The file is named after the start address and holds the 8 KB poked at offset
                // 0x10000.
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "0x08010000.bin")));
            }
        }

        [Fact]
        public void InvalidFlashStartAddressOrSizeIsRefused()
        {
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                // Each case gives the handler, start address, size in KB, and the expected
                // message: "G" is not a hex digit, 0x08010100 is not a multiple of 0x1000, and
                // "four" is not a number.
                foreach (var c in new[] {
                    new[] { "button_Read_Click", "0x0801G000", "4", "Invalid flash start address: 0x0801G000" },
                    new[] { "button_Erase_Click", "0x08010100", "4", "NOR flash start address should be 4KB aligned!" },
                    new[] { "button_Erase_Click", "0x08010000", "four", "Invalid Flash size: four" } })
                {
                    w.SetText("textBox_FlashStartAddr", c[1]);
                    w.SetText("textBox_FlashSizeInKB", c[2]);
                    w.ClickLater(c[0]);
                    Assert.Equal(c[3], Ui.Answer());
                }
                // None of the three refusals opened the port.
                Assert.DoesNotContain("is opened", w.Log);
            }
        }

        [Fact]
        public void NorStatusRegisterAccessReadsAndWritesSr1()
        {
            using (var board = new Board(Port, "--sr1 0x1C"))
            using (var w = Open(Port))
            {
                w.ClickLater("norFlashStatusRegisterAccessToolStripMenuItem_Click");
                var form = Assert.IsType<NorFlashRegisterAccessForm>(Ui.WaitDialog());

                Click(form, "button_NorRxStatus_Click");
                // The read shows the board's starting value 0x1C in the dialog.
                Ui.WaitFor(() => ((Label)Ui.Field(form, "label_NorRxStsRegVal")).Text == "0x1C", "SR1 to show");
                Ui.WaitFor(() => w.Log.Contains("NOR flash register access done"), "the read to end");

                Ui.Run(() => ((TextBox)Ui.Field(form, "textBox_NorTxStsRegVal")).Text = "0x00");
                Click(form, "button_NorTxStatus_Click");
                // Waits until a form other than the register dialog is the last visible one.
                Ui.WaitFor(() => Application.OpenForms.Cast<Form>().Last(f => f.Visible) != form, "the message box");
                Assert.Equal("Succeed to write flash register.", Ui.Answer());
                // The log line is counted by exact matches, once for the read and once for the
                // write.
                Ui.WaitFor(() => w.Log.Split('\n').Count(l => l == "NOR flash register access done") == 2, "the write to end");
                Assert.Equal("0x00", board.Reg("sr1"));
                // The dialog is closed so disposing the window is not blocked by it.
                Ui.Run(() => form.Close());
            }
        }

        [Fact]
        public void CheckSupportedFlashSizeAbove16MBProgramsTheEfuseBit()
        {
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                w.ClickLater("checkSupportedFlashSizeToolStripMenuItem_Click");
                var form = Assert.IsType<CheckSupportedFlashSizeForm>(Ui.WaitDialog());
                Ui.Run(() => ((RadioButton)Ui.Field(form, "radioButton_Gt16MB")).Checked = true);
                Click(form, "button_Apply_Click");
                Ui.WaitFor(() => w.Log.Contains("is closed"), "the eFuse program to end");
                Ui.Run(() => form.Close());

                Assert.Contains("Program eFuse done", w.Log);
                // Choosing above 16 MB sets byte 2 of the logical eFuse to 0x02.
                Assert.Equal(0x02, File.ReadAllBytes(board.EfuseLogicalFile)[2]);
            }
        }

        /// <summary>
        /// Flattens a grid row by row into its cell strings, leaving out the first cell of each
        /// row.
        /// </summary>
        static string[] Table(Window w, string grid) => w.On(x =>
            x.Get<DataGridView>(grid).Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Skip(1))
                .Select(c => (string)c.Value).ToArray());

        /// <summary>
        /// The first count bytes as two-digit uppercase hex strings, matching the table's cell
        /// text.
        /// </summary>
        static string[] Hex(byte[] data, int count) => data.Take(count).Select(b => b.ToString("X2")).ToArray();

        [Fact]
        public void EfuseReadFillsTheLogicalAndPhysicalTables()
        {
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                byte[] logical = File.ReadAllBytes(Files.Random(1024, 13)), physical = File.ReadAllBytes(Files.Random(512, 14));
                // Both eFuse files get random contents before any read.
                Board.Poke(board.EfuseLogicalFile, 0, logical);
                Board.Poke(board.EfusePhysicalFile, 0, physical);

                w.Click("button_EfuseRead_Click");
                Idle(w, "backgroundWorker_Efuse");
                // The second read uses the physical map, selected by this radio button.
                w.On(x => x.Get<RadioButton>("radioButton_EfuseSelectPhysicalMap").Checked = true);
                w.Click("button_EfuseRead_Click");
                Idle(w, "backgroundWorker_Efuse");

                // The logical table shows the first 512 of the 1024 bytes, and the physical table
                // the first 256 of 512.
                Assert.Equal(Hex(logical, 512), Table(w, "dataGridView_LogicalEfuseTable"));
                Assert.Equal(Hex(physical, 256), Table(w, "dataGridView_PhysicalEfuseTable"));
            }
        }

        [Fact]
        public void EfuseProgramWritesAnEditedWord()
        {
            using (var board = new Board(Port))
            using (var w = Open(Port))
            {
                w.Click("button_EfuseRead_Click");
                Idle(w, "backgroundWorker_Efuse");
                w.On(x =>
                {
                    // Row 1's cells 1 and 2 map to logical bytes 0x10 and 0x11, so each row holds
                    // 16 bytes.
                    DataGridViewRow row = x.Get<DataGridView>("dataGridView_LogicalEfuseTable").Rows[1];
                    row.Cells[1].Value = "12";
                    row.Cells[2].Value = "34";
                });
                w.Click("button_EfuseProgram_Click");
                Idle(w, "backgroundWorker_Efuse");

                Assert.Contains("eFuse program done", w.Log);
                byte[] expected = Enumerable.Repeat((byte)0xFF, 1024).ToArray();
                expected[0x10] = 0x12;
                expected[0x11] = 0x34;
                // A fresh board's logical eFuse is all 0xFF, so only the two edited bytes differ
                // from the expected image.
                Assert.Equal(expected, File.ReadAllBytes(board.EfuseLogicalFile));
            }
        }
    }
}
