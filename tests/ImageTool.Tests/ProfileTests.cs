/*
 * Drives the main window through profile handling: a device profile filling the image grid, edits
 * written by Save and Save As and read back from both files, settings restored in a new window
 * made with keepSettings, the COM port list refreshing, and eFuse map and binary files loaded and
 * saved. Rows reads each grid row as text, and CopyOfProfile gives a test its own writable profile
 * so saves never touch the shared one.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace ImageTool.Tests
{
    /// <summary>Device profiles, settings, COM list, image grid and eFuse map files</summary>
    public class ProfileTests
    {
        /// <summary>
        /// Column 3, the Browse cell clicked below, is skipped, so index 3 of each returned row
        /// holds the first address column and index 4 the second.
        /// </summary>
        static string[][] Rows(Window w) => w.On(x => x.Get<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => new[] { 0, 1, 2, 4, 5, 6 }.Select(c => Convert.ToString(r.Cells[c].FormattedValue)).ToArray()).ToArray());

        static string CopyOfProfile()
        {
            string dir = Path.GetDirectoryName(Files.Random(0, 0));
            // The flash loader file is copied beside the profile too; File.Copy does not
            // overwrite, so this throws if either file is already in the directory.
            File.Copy(Files.Profile("floader_amebaz.bin"), Path.Combine(dir, "floader_amebaz.bin"));
            File.Copy(Files.Profile("AmebaZ_NOR.rdev"), Path.Combine(dir, "AmebaZ_NOR.rdev"));
            return Path.Combine(dir, "AmebaZ_NOR.rdev");
        }

        [Fact]
        public void OpenProfileFillsTheImageGrid()
        {
            string image = Files.Random(10, 1);
            using (var w = new Window())
            {
                w.OpenProfile(Files.Profile("AmebaZ_NOR.rdev"));
                Assert.Equal(new[]
                {
                    new[] { "False", "boot_all", "", "0x08000000", "0x08004000", "False" },
                    new[] { "False", "system", "", "0x08009000", "0x0800A000", "True" },
                    new[] { "False", "image2_all_ota1", "", "0x0800B000", "0x08100000", "False" },
                }, Rows(w));

                // The Browse cell picks the image file; enabling a row changes its colour
                Ui.Post(() => w.Call("dataGridView1_CellContentClick", w.Form, new DataGridViewCellEventArgs(3, 1)));
                // The Browse click is posted rather than run directly, so its file dialog can be
                // answered here.
                Ui.AnswerFile(image);
                w.SetRow(1, true, image);
                Assert.Equal(image, Rows(w)[1][2]);
                // An enabled row is drawn in WindowText and a disabled one in DarkGray.
                Assert.Equal(SystemColors.WindowText, w.On(x => x.Get<DataGridView>("dataGridView1").Rows[1].DefaultCellStyle.ForeColor));
                w.SetRow(1, false, image);
                Assert.Equal(Color.DarkGray, w.On(x => x.Get<DataGridView>("dataGridView1").Rows[1].DefaultCellStyle.ForeColor));
            }
        }

        [Fact]
        public void EditsSavedBySaveAndSaveAsComeBackWhenReopened()
        {
            string profile = CopyOfProfile(), copy = Path.Combine(Path.GetDirectoryName(profile), "copy.rdev");
            using (var w = new Window())
            {
                w.OpenProfile(profile);
                // Only row 2's end address changes; with null for the start, the reopened profile
                // is expected to keep 0x0800B000.
                w.SetRow(2, false, "", null, "0x08200000");
                w.ClickLater("toolStripMenuItem_Save_Click");
                Assert.Contains("overwrite the device profile", Ui.Answer("OK"));
                Ui.WaitFor(() => w.Log.Contains("saved"), "the save");

                // Made after Save, so only the Save As copy gets it: the reopened profile still
                // shows 0x08000000 in row 0, the copy 0x08001000.
                w.SetRow(0, false, "", "0x08001000");
                w.ClickLater("toolStripMenuItem_SaveAs_Click");
                Ui.AnswerFile(copy);
                Ui.WaitFor(() => w.Log.Contains(copy + " saved"), "the save as");
            }
            // Load throws unless each file is well-formed XML.
            new XmlDocument().Load(profile);
            new XmlDocument().Load(copy);
            using (var w = new Window())
            {
                w.OpenProfile(profile);
                Assert.Equal(new[] { "0x08000000", "0x08009000", "0x0800B000" }, Rows(w).Select(r => r[3]));
                Assert.Equal("0x08200000", Rows(w)[2][4]);
                w.OpenProfile(copy);
                Assert.Equal(new[] { "0x08001000", "0x08009000", "0x0800B000" }, Rows(w).Select(r => r[3]));
            }
        }

        [Fact]
        public void SettingsComeBackAtTheNextStart()
        {
            string image = Files.Random(10, 2), copy = CopyOfProfile();
            RtSettings saved;
            using (var w = new Window())
            {
                w.OpenProfile(Files.Profile("AmebaZ_NOR.rdev"));
                w.SetRow(2, true, image);
                w.On(x => x.Get<ComboBox>("comboBox_Baudrate").SelectedIndex = 3);
                w.SetText("textBox_FlashStartAddr", "0x08010000");
                w.SetText("textBox_FlashEndAddr", "0x08020000");
                w.SetText("textBox_FlashSizeInKB", "64");
                // The settings are read after the window is disposed; the using block then
                // disposes it a second time.
                w.Dispose();
                saved = w.Get<RtSettings>("mRtSettings");
            }
            using (var w = new Window(keepSettings: true))
            {
                // keepSettings starts the new window with the settings the first one left,
                // compared with RtSettings.Equals.
                Assert.True(saved.Equals(w.Get<RtSettings>("mRtSettings")));
                Assert.Equal(new[] { "True", "image2_all_ota1", image }, Rows(w)[2].Take(3));
                Assert.Equal(SystemColors.WindowText, w.On(x => x.Get<DataGridView>("dataGridView1").Rows[2].DefaultCellStyle.ForeColor));
                // Baud rate index 3 is expected to read back as 921600.
                Assert.Equal(new[] { "921600", "0x08010000", "0x08020000", "64" },
                    new[] { "comboBox_Baudrate", "textBox_FlashStartAddr", "textBox_FlashEndAddr", "textBox_FlashSizeInKB" }.Select(w.Text));

                // Only another profile opened: it is the one loaded at the next start
                w.OpenProfile(copy);
            }
            using (var w = new Window(keepSettings: true))
            {
                // The third window loads the copy and marks a profile as loaded.
                Assert.Equal(copy, w.Get<RtSettings>("mRtSettings").Profile);
                Assert.True(w.Get<bool>("mDeviceProfileLoaded"));
            }
        }

        static object[] Ports(Window w) => w.On(x => x.Get<ComboBox>("comboBox_COM").Items.Cast<object>().ToArray());

        [Fact]
        public void ComListShowsThePortsWhenDroppedDownOrLaterWhenThePortIsOpen()
        {
            using (var first = new Board("/dev/ttyUSB45"))
            using (var w = new Window())
            {
                w.SelectPort(first.Link);
                Assert.True(w.On(x => x.Form.Download_OpenSerialPort()));
                using (var second = new Board("/dev/ttyUSB46"))
                {
                    w.Click("comboBox_COM_DropDown");
                    // A dropdown while the port is open leaves the list as it was; once the port
                    // closes, the new port is expected without another dropdown.
                    Assert.DoesNotContain(second.Link, Ports(w));
                    w.On(x => x.Form.Download_CloseSerialPort());
                    Assert.Contains(second.Link, Ports(w));
                }
            }
        }

        /// <summary>
        /// One row per 16 bytes in upper-case hex, separated by spaces and ended with CRLF; a
        /// partial last row would be dropped, though 512 bytes make exactly 32 rows.
        /// </summary>
        static string MapText(byte[] data) => string.Concat(Enumerable.Range(0, data.Length / 16).Select(row =>
            string.Join(" ", data.Skip(row * 16).Take(16).Select(b => b.ToString("X2"))) + "\r\n"));

        /// <summary>
        /// Loads the file named in the text box, expects the confirmation, saves to saved.map
        /// beside it and returns the saved text.
        /// </summary>
        string LoadAndSaveMap(Window w, string file)
        {
            string saved = Path.Combine(Path.GetDirectoryName(file), "saved.map");
            w.SetText("textBox_EfuseMapFile", file);
            w.ClickLater("button_EfuseLoad_Click");
            Assert.Equal("eFuse map file loaded.", Ui.Answer());
            w.ClickLater("button_EfuseSave_Click");
            Ui.AnswerFile(saved);
            return File.ReadAllText(saved);
        }

        [Fact]
        public void EfuseMapAndBinFilesLoadIntoTheTableAndSaveBackTheSameBytes()
        {
            byte[] data = File.ReadAllBytes(Files.Random(512, 3));
            string map = Path.Combine(Path.GetDirectoryName(Files.Random(0, 0)), "Efuse.map");
            // Written in lower case, so the load must accept it while the save is expected in
            // upper case.
            File.WriteAllText(map, MapText(data).ToLower());
            using (var w = new Window())
            {
                w.OpenProfile(Files.Profile("AmebaZ_NOR.rdev"));
                w.ClickLater("button_EfuseBrowseMapFile_Click");
                Ui.AnswerFile(map);
                Assert.Equal(map, w.Text("textBox_EfuseMapFile"));
                // Map files are only read: one that is open elsewhere for reading loads
                using (File.OpenRead(map))
                    Assert.Equal(MapText(data), LoadAndSaveMap(w, map));
                // Same size and seed as data under a .bin name; the test expects the same table
                // from it.
                string bin = Files.Random(512, 3, "efuse.bin");
                using (File.OpenRead(bin))
                    Assert.Equal(MapText(data), LoadAndSaveMap(w, bin));

                // A .txt file with the same bytes is refused.
                w.SetText("textBox_EfuseMapFile", Files.Random(512, 3, "efuse.txt"));
                w.ClickLater("button_EfuseLoad_Click");
                Assert.Equal("Unsupported file type, only map file and binary file are supported.", Ui.Answer());
            }
        }
    }
}
