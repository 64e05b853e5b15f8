/*
 * Tests the generate side of the window: system data saved, cleared and loaded back, a map form
 * edit reaching the saved file, the calibration file, the flash layout drawing, the combined image
 * and the OTA image with its header. SystemDataFields fixes one order of controls that Fields
 * reads and SetFields writes, so a list of values can be set and later compared as strings. Save
 * clicks a handler without waiting, answers its save dialog with a path in the test file directory
 * and returns the bytes written there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ImageTool.Tests
{
    public class GenerateTests
    {
        /// <summary>
        /// SetFields pairs values with these names by index, so values must follow this order and
        /// kind: an int for a ComboBox, a bool for a CheckBox, a string otherwise, or the cast
        /// throws.
        /// </summary>
        static readonly string[] SystemDataFields = { "textBox3_OTA2Addr", "comboBox_BootOption", "checkBox3_ForceOption",
            "comboBox_TriggerPin", "comboBox_TriggerPort", "comboBox_TriggerLevel", "textBox3_RDPAddr", "textBox3_RDPLen",
            "comboBox_FlashRxMode", "comboBox_FlashSpeed", "comboBox_FlashSize2", "textBox3_FlashID", "textBox3_FlashStatus",
            "checkBox3_OTFMask1", "textBox3_OTFMask1_Addr", "textBox3_OTFMask1_Size", "checkBox3_OTFMask2" };

        static string[] Fields(Window w) => w.On(x => SystemDataFields.Select(name =>
        {
            Control c = x.Get<Control>(name);
            // Combo boxes give their index and check boxes "True" or "False", so two arrays match
            // only if every control holds the same state.
            return c is ComboBox ? ((ComboBox)c).SelectedIndex.ToString() : c is CheckBox ? ((CheckBox)c).Checked.ToString() : c.Text;
        }).ToArray());

        static void SetFields(Window w, params object[] values) => w.On(x =>
        {
            // Only the first values.Length fields are set; the rest keep their state.
            for (int i = 0; i < values.Length; i++)
            {
                Control c = x.Get<Control>(SystemDataFields[i]);
                if (c is ComboBox) ((ComboBox)c).SelectedIndex = (int)values[i];
                else if (c is CheckBox) ((CheckBox)c).Checked = (bool)values[i];
                else c.Text = (string)values[i];
            }
        });

        /// <summary>
        /// Files.Random(0, 0) is called only for its directory, so saved files sit beside the test
        /// images.
        /// </summary>
        static string Temp(string name) => Path.Combine(Path.GetDirectoryName(Files.Random(0, 0)), name);

        static byte[] Save(Window w, string handler, string name)
        {
            string path = Temp(name);
            w.ClickLater(handler);
            Ui.AnswerFile(path);
            return File.ReadAllBytes(path);
        }

        [Theory]
        [InlineData("AmebaZ_NOR.rdev", "0x012345")]
        [InlineData("AmebaD_NAND.rdev", "0x08012345")]
        public void SystemDataSavedThenLoadedGivesTheSameBytesAndFields(string profile, string otfAddr)
        {
            using (var w = new Window())
            {
                w.OpenProfile(Files.Profile(profile));
                w.On(x => x.Get<ComboBox>("comboBox_GenerateType").SelectedIndex = 1); // system data is enabled in OTA mode
                SetFields(w, "0x08100000", 2, true, 5, 1, 1, "0x08200000", "4096", 2, 1, 3, "0x1234", "0x0042", true, otfAddr, "64", false);
                string[] fields = Fields(w);
                string path = Temp("system.bin");
                w.ClickLater("button3_SaveSystemData_Click");
                Ui.AnswerFile(path);
                byte[] saved = File.ReadAllBytes(path);

                // All but the last field get a value differing from the one set above, so the load
                // must restore each of them for the comparison to pass.
                SetFields(w, "", 0, false, 0, 0, 0, "", "", 0, 0, 0, "0x0000", "0x0000", false, "", "", false);
                w.ClickLater("button3_LoadSystemData_Click");
                Ui.AnswerFile(path);

                Assert.Equal(fields, Fields(w));
                // System data is 4096 bytes, and saving again after the load must give the same
                // bytes, so nothing is lost between bytes and fields either way.
                Assert.Equal(4096, saved.Length);
                Assert.Equal(saved, Save(w, "button3_SaveSystemData_Click", "again.bin"));
            }
        }

        [Fact]
        public void AnEditInTheMapFormLandsInSystemBin()
        {
            using (var w = new Window())
            {
                w.OpenProfile(Files.Profile("AmebaZ_NOR.rdev"));
                w.Click("button3_EditSystemData_Click");
                w.On(x =>
                {
                    var map = x.Get<SystemDataMapForm>("table");
                    var grid = (DataGridView)typeof(SystemDataMapForm).GetField("dataGridView_Map", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
                    // Row 0x10, column 1 + 5 is read as byte 5 of the row starting at 0x10 * 16 =
                    // 0x100, which the save below expects at offset 0x105.
                    grid.Rows[0x10].Cells[1 + 5].Value = "A5";
                    map.Close();
                });
                Assert.Equal(0xA5, Save(w, "button3_SaveSystemData_Click", "system.bin")[0x105]);
            }
        }

        [Fact]
        public void CalibrationDataIs4KBOfFF()
        {
            using (var w = new Window())
                Assert.Equal(Enumerable.Repeat((byte)0xFF, 4096), Save(w, "button3_SaveCalibData_Click", "calibration.bin"));
        }

        [Fact]
        public void LayoutDrawsTheCheckedImagesAndTheirOverlapInRed()
        {
            using (var w = new Window())
            using (var bitmap = new Bitmap(502, 19))
            {
                w.On(x =>
                {
                    x.Get<ComboBox>("comboBox_FlashSize").SelectedItem = "1";
                    x.Get<TextBox>("textBox3_Image1").Text = Files.Random(0x80000, 1);
                    x.Get<TextBox>("textBox3_Addr1").Text = "0x00000000";
                    x.Get<TextBox>("textBox3_Image2").Text = Files.Random(0x80000, 2);
                    x.Get<TextBox>("textBox3_Addr2").Text = "0x00040000";
                    x.Get<CheckBox>("checkBox3_Image1").Checked = true;
                    x.Get<CheckBox>("checkBox3_Image2").Checked = true;
                    // The paint handler is called directly with a Graphics on the bitmap, so its
                    // drawing can be read back pixel by pixel.
                    using (Graphics g = Graphics.FromImage(bitmap))
                        x.Call("pictureBox1_Paint", x.Get<PictureBox>("pictureBox1"), new PaintEventArgs(g, new Rectangle(0, 0, 502, 19)));
                });
                // Image 1 covers 0 to 0x80000 and image 2 0x40000 to 0xC0000, overlapping from
                // 0x40000 to 0x80000; x = 60, 200, 300 and 450 are expected in image 1 only, the
                // overlap, image 2 only and past image 2.
                Assert.Equal(Color.LightSkyBlue.ToArgb(), bitmap.GetPixel(60, 8).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(200, 8).ToArgb());
                Assert.Equal(Color.LightPink.ToArgb(), bitmap.GetPixel(300, 8).ToArgb());
                Assert.NotEqual(Color.LightPink.ToArgb(), bitmap.GetPixel(450, 8).ToArgb());
            }
        }

        static void CheckImage(Window w, int index, string image, string addr) => w.On(x =>
        {
            x.Get<CheckBox>("checkBox3_Image" + index).Checked = true;
            x.Get<TextBox>("textBox3_Image" + index).Text = image;
            x.Get<TextBox>("textBox3_Addr" + index).Text = addr;
        });

        [Fact]
        public void CombinedImageHoldsEachImageAtItsOffsetWithGapsOfFF()
        {
            string a = Files.Random(3000, 1), b = Files.Random(5000, 2), c = Files.Random(700, 3);
            using (var w = new Window())
            {
                CheckImage(w, 1, a, "0x00000000");
                CheckImage(w, 3, b, "0x0000B000");
                // Image 2 stays unchecked and is left out; image 4 has no offset and is expected
                // straight after image 3, at 0xB000 + 5000 = 50056.
                CheckImage(w, 4, c, ""); // an empty offset follows the previous image
                byte[] all = Save(w, "button3_Generate_Click", "Image_All.bin");

                // The file ends with the last image, 45056 + 5000 + 700 = 50756 bytes, with no
                // padding after it.
                Assert.Equal(0xB000 + 5000 + 700, all.Length);
                Assert.Equal(File.ReadAllBytes(a), all.Take(3000));
                // The gap from the end of image 1 at 3000 up to image 3 at 0xB000 must be all
                // 0xFF.
                Assert.True(all.Skip(3000).Take(0xB000 - 3000).All(x => x == 0xFF));
                Assert.Equal(File.ReadAllBytes(b), all.Skip(0xB000).Take(5000));
                Assert.Equal(File.ReadAllBytes(c), all.Skip(0xB000 + 5000));
            }
        }

        /// <summary>
        /// Adds byte i shifted by 8 * (i % 4), summing the data as little-endian 32-bit words
        /// modulo 2^32; a short tail counts in the low bytes, so 01 02 03 04 05 gives 0x04030201 +
        /// 0x05 = 0x04030206.
        /// </summary>
        static uint Checksum(byte[] data)
        {
            uint sum = 0;
            for (int i = 0; i < data.Length; i++)
                sum += (uint)data[i] << (8 * (i % 4));
            return sum;
        }

        [Fact]
        public void OtaImageHeaderMatchesItsImages()
        {
            string[] images = { Files.Random(3000, 4), Files.Random(4001, 5), Files.Random(1024, 6) };
            Environment.CurrentDirectory = Path.GetDirectoryName(images[0]);
            using (var w = new Window())
            {
                w.On(x => x.Get<ComboBox>("comboBox_GenerateType").SelectedIndex = 1);
                w.SetText("textBox_version", "0x00000002");
                CheckImage(w, 3, images[0], "0x0800B000");
                CheckImage(w, 4, images[1], "0x08080000");
                CheckImage(w, 6, images[2], "0x080FF000");
                byte[] ota = Save(w, "button3_Generate_Click", "OTA_All.bin");

                Assert.Equal(2u, BitConverter.ToUInt32(ota, 0));
                Assert.Equal(3u, BitConverter.ToUInt32(ota, 4));
                // Images 3, 4 and 6 are expected under these labels; the last is filled to 4 bytes
                // with a zero.
                string[] labels = { "OTA1", "OTA2", "RDP\0" };
                uint[] addrs = { 0x0800B000, 0x08080000, 0x080FF000 };
                // Data starts after an 8-byte head and one 24-byte entry per image, 8 + 3 * 24 =
                // 80, each image following the previous one without a gap: 80, 3080, 7081.
                int offset = 8 + 3 * 24;
                for (int i = 0; i < 3; i++)
                {
                    byte[] data = File.ReadAllBytes(images[i]);
                    int entry = 8 + i * 24;
                    Assert.Equal(labels[i], System.Text.Encoding.ASCII.GetString(ota, entry, 4));
                    // After the label come five words: 24, the checksum, the length, the offset in
                    // this file and the flash address.
                    Assert.Equal(new uint[] { 24, Checksum(data), (uint)data.Length, (uint)offset, addrs[i] },
                        Enumerable.Range(0, 5).Select(k => BitConverter.ToUInt32(ota, entry + 4 + k * 4)));
                    Assert.Equal(data, ota.Skip(offset).Take(data.Length));
                    offset += data.Length;
                }
            }
        }
    }
}
