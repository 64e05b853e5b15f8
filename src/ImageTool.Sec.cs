/*
 * Builds the OTA bundle header and runs the secure-boot key, signature and MD5 steps of the
 * Generate and Security tabs. Key pairs, signatures and the MD5 value come from the external
 * SB.exe. Each call starts it with a command word, waits for it to exit, strips carriage returns,
 * and takes a fixed number of hex characters after a marker line. Any other output is shown as an
 * error. button4_SaveImage_Click copies the image and patches bytes 16 to 19. It then pads the
 * image to a 4-byte boundary and appends a 48-byte block followed by the signature bytes.
 * generate_OTA_All_header writes ota_header.bin, which button3_Generate_Click places in front of
 * the selected images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace ImageTool
{
    public partial class ImageTool : Form, DownloadInterface, RtkUtils.AlarmInterface
    {       
      
        /// <summary>
        /// Writes ota_header.bin as a 4-byte version, a 4-byte entry count, and one entry for each
        /// of Image3, Image4 and Image6 that is checked. The entries are written in that order,
        /// which is the same order button3_Generate_Click appends the images.
        /// </summary>
        private int generate_OTA_All_header()
        {
            uint header_version = Convert.ToUInt32(textBox_version.Text, 16);
            int Image_num = (checkBox3_Image3.Checked ? 1 : 0) + (checkBox3_Image4.Checked ? 1 : 0) + (checkBox3_Image6.Checked ? 1 : 0);
            uint TmpLen = 0;
            uint TmpOffset = 0;
            byte count = 0;
            
            ota_header[] ota_info;

            if(Image_num != 0)
            {
                ota_info = new ota_header[Image_num];
            
                using var img_otaAll_fs = new FileStream("ota_header.bin", FileMode.Create);
                var binOutAll = new BinaryWriter(img_otaAll_fs);

                // The version text is parsed as hex. Image_num is an int, so it is also written as
                // 4 bytes.
                binOutAll.Write(header_version);
                binOutAll.Write(Image_num);
                // The offset math assumes 8 header bytes plus 24 per entry. With two images, the
                // first image starts at 8+48 = 0x38.
                TmpOffset = 8 + (uint)Image_num * 24;

                if (checkBox3_Image3.Checked)
                {
                    TmpLen = (uint)(new FileInfo(textBox3_Image3.Text).Length);
                    // Each entry takes its tag bytes, the file length, the address from the text
                    // box parsed as hex, and a checksum of the file.
                    ota_info[count] = new ota_header(System.Text.Encoding.Default.GetBytes("OTA1"), TmpLen, Convert.ToUInt32(textBox3_Addr3.Text, 16), CalculateChecksum(textBox3_Image3.Text));
                    ota_info[count].Offset = TmpOffset;
                    // Each image follows the previous one. With a first image of 0x1000 bytes
                    // starting at 0x38, the second starts at 0x1038.
                    TmpOffset += ota_info[count].Image_len;
                    ota_info[count].store_to_file(binOutAll);
                    count++;
                }

                if (checkBox3_Image4.Checked)
                {
                    TmpLen = (uint)(new FileInfo(textBox3_Image4.Text).Length);
                    ota_info[count] = new ota_header(System.Text.Encoding.Default.GetBytes("OTA2"), TmpLen, Convert.ToUInt32(textBox3_Addr4.Text, 16), CalculateChecksum(textBox3_Image4.Text));
                    ota_info[count].Offset = TmpOffset;
                    TmpOffset += ota_info[count].Image_len;
                    ota_info[count].store_to_file(binOutAll);
                    count++;
                }

                if (checkBox3_Image6.Checked)
                {
                    TmpLen = (uint)(new FileInfo(textBox3_Image6.Text).Length);
                    ota_info[count] = new ota_header(System.Text.Encoding.Default.GetBytes("RDP"), TmpLen, Convert.ToUInt32(textBox3_Addr6.Text, 16), CalculateChecksum(textBox3_Image6.Text));
                    ota_info[count].Offset = TmpOffset;
                    TmpOffset += ota_info[count].Image_len;
                    ota_info[count].store_to_file(binOutAll);
                    count++;
                }


                binOutAll.Close();
            }

            // A return of 0 means no file was written. The caller then warns the user and stops.
            return Image_num;
        }

        private void comboBox_GenerateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            generate_Target_Change();
        }

        /// <summary>
        /// Switches the Generate tab between the all-images layout (index 0) and the OTA layout
        /// (index 1). It resets the addresses and the selections for the chosen layout.
        /// </summary>
        private void generate_Target_Change()
        {
            bool chipD = IsChipAmebaD();

            if (comboBox_GenerateType.SelectedIndex == 0)       // all images
            {
                // The pages are swapped only when the other page is currently first, so choosing
                // the same type again adds nothing.
                if (tabControl2.Controls[0] == tabPage_OTA)
                {
                    tabControl2.Controls.Remove(tabPage_OTA);
                    tabControl2.Controls.Add(tabPage_All);
                    // When IsChipAmebaD is true, the advanced system-data group is enabled only in
                    // the OTA layout. This matches the rule applied in LoadDeviceProfile.
                    if (true == chipD)
                    {
                        groupBox_AdvSysDataGen.Enabled = false;
                    }
                }
            }
            else if (comboBox_GenerateType.SelectedIndex == 1)
            {
                if (tabControl2.Controls[0] == tabPage_All)
                {
                    tabControl2.Controls.Remove(tabPage_All);
                    tabControl2.Controls.Add(tabPage_OTA);
                    if (true == chipD)
                    {
                        groupBox_AdvSysDataGen.Enabled = true;
                    }
                }
            }

            // Image1, Image2 and Image5, together with their labels, appear only in the all-images
            // layout.
            bool visible = (comboBox_GenerateType.SelectedIndex == 0);
            label90.Visible = checkBox3_Image1.Visible = checkBox3_Image2.Visible = checkBox3_Image5.Visible =
            textBox3_Image1.Visible = textBox3_Image2.Visible = textBox3_Image5.Visible =
            button3_Browse1.Visible = button3_Browse2.Visible = button3_Browse5.Visible =
            label28.Visible = label29.Visible = label91.Visible = label32.Visible = label35.Visible =
            textBox3_Addr1.Visible = textBox3_Addr2.Visible = textBox3_Addr5.Visible =
            visible;
            
            label34.Text = visible? "Offset3:": "Addr3:";
            label37.Text = visible? "Offset4:": "Addr4:";
            label31.Text = visible? "Offset6:": "Addr6:";
            // The all-images layout uses file offsets, and the OTA layout uses addresses. Each
            // default differs by 0x08000000 between the two layouts.
            textBox3_Addr3.Text = visible? "0x0000B000": "0x0800B000";
            textBox3_Addr4.Text = visible? "0x00080000": "0x08080000";
            textBox3_Addr6.Text = visible? "0x000FF000": "0x080FF000";
            
            // Every checkbox is cleared, so a selection never carries over from one layout to the
            // other.
            checkBox3_Image1.Checked = false;
            checkBox3_Image2.Checked = false;
            checkBox3_Image3.Checked = false;
            checkBox3_Image4.Checked = false;
            checkBox3_Image5.Checked = false;
            checkBox3_Image6.Checked = false;

            pictureBox3.Refresh();

         }
         
        /// <summary>
        /// Accepts only hex digits of either case. An empty string passes.
        /// </summary>
        private bool check_key_valid(string str)
        {
            foreach (var b in str)
            {
                if ((b < '0' || b > '9') && (b < 'A' || b > 'F') && (b < 'a' || b > 'f')) {
                    return false;
                }
            }
            return true;                
         }   

        /// <summary>
        /// A 0x or 0X prefix is dropped first, and whatever remains must be non-empty. For example,
        /// "0x" fails and "0x1F" passes.
        /// </summary>
        private bool check_hex_valid(string str)
        {
            if (str.StartsWith("0x") || str.StartsWith("0X"))
            {
                str = str.Substring(2);
            }
            return str != string.Empty && check_key_valid(str);
        }
         
        private void show_msg(string text, string caption)
        {
            RtkUtils.AlarmDialog.Show(this, text, caption);
        }

        private void button4_GenKeypair_Click(object sender, EventArgs e)
        {
            string output;
            string pub_key = "public key:\n";
            string pri_key = "private key:\n";
            int index;
            Process myp = new Process();

            // OK returns without generating anything. Cancel continues, and because an empty seed
            // passes check_key_valid, SB.exe receives "key " with no seed.
            if (richTextBox4_Seed.Text == string.Empty)
            {
                if (MessageBox.Show("Seed textbox is empty! It is recommended to input 32-byte seed." +
                "Or keypair is generated by random.", "Seed Empty",
                 MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    return;
                }
            }

            if (!check_key_valid(richTextBox4_Seed.Text))
            {
                output = "Error: Seed format error\n";
            }
            else
            {
                myp.StartInfo.UseShellExecute = false;
                myp.StartInfo.RedirectStandardOutput = true;
                myp.StartInfo.FileName = "SB.exe";
                myp.StartInfo.CreateNoWindow = true;
                myp.StartInfo.Arguments = "key " + richTextBox4_Seed.Text;
                myp.Start();
                myp.WaitForExit();
                output = myp.StandardOutput.ReadToEnd();
                myp.StandardOutput.Close();
                myp.Dispose();
                // Dropping the carriage returns lets the markers, which end in "\n", match output
                // that uses CRLF line endings.
                output = output.Replace("\r", "");
                if (output != string.Empty)
                {
                    index = output.IndexOf(pub_key);
                    if (index != -1)
                    {
                        // The public key is the 64 characters after its marker, and the private
                        // key is the 128 characters after its own marker.
                        richTextBox4_PublicKey.Text = output.Substring(index + pub_key.Length, 64).ToUpper();
                        index = output.IndexOf(pri_key);

                        if (index != -1)
                        {
                            richTextBox4_PrivateKey.Text = output.Substring(index + pri_key.Length, 128).ToUpper();
                            return;
                        }
                    }
                }
            }
            // This is reached on a bad seed and on any output that lacks the markers. In both
            // cases the raw text is shown.
            show_msg(output, "Error");
        }

        private void button4_SaveKeypair_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = "keypair.txt";
            
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                using (StreamWriter writer = new StreamWriter(saveFileDialog1.FileName))
                {
                    // Writes the same "public key:\n" and "private key:\n" markers that
                    // button4_LoadKeypair_Click looks for, using bare "\n" line breaks.
                    writer.Write("public key:" + "\n");
                    writer.Write(richTextBox4_PublicKey.Text);
                    writer.Write("\n" + "private key:" + "\n");
                    writer.Write(richTextBox4_PrivateKey.Text);
                    writer.Close();
                }
            }
        }

        private void button4_LoadKeypair_Click(object sender, EventArgs e)
        {
            String str;

            openFileDialog1.FileName = "keypair.txt";
            openFileDialog1.Filter = "text files (*.txt)|*.txt|All files (*.*)|*.*";
            
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                String key_path = openFileDialog1.FileName;
                string pub_key = "public key:\n";
                string pri_key = "private key:\n";
                int index;

                using (StreamReader reader = new StreamReader(key_path))
                {
                    str = reader.ReadToEnd();
                    // Text that is too short after a marker makes Substring throw, and that error
                    // is reported as a format error. The public key may already be filled in when
                    // the private-key part fails.
                    try
                    {
                        index = str.IndexOf(pub_key);
                        if (index != -1)
                        {
                            richTextBox4_PublicKey.Text = str.Substring(index + pub_key.Length, 64).ToUpper();
                        }
                        else
                        {
                            throw new FormatException();
                        }

                        index = str.IndexOf(pri_key);
                        if (index != -1)
                        {
                            richTextBox4_PrivateKey.Text = str.Substring(index + pri_key.Length, 128).ToUpper();
                        }
                        else
                        {
                            throw new FormatException();
                        }
                    }
                    catch (Exception)
                    {
                        show_msg("Load key fail. Key format error.\n", "Key Invalid");
                    }
                }

                // The seed is cleared because the loaded keys did not come from it.
                richTextBox4_Seed.Text = "";
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
            }
            // openFileDialog1 is shared with the image browse buttons, so its .bin filter is
            // restored afterwards.
            openFileDialog1.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";
        }

        private void button4_Browse_Click(object sender, EventArgs e)
        {
            uint len;

            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
                len = (uint)(new FileInfo(openFileDialog1.FileName).Length);

                // Files shorter than 0x20 bytes are rejected. Otherwise the length field is set to
                // the size minus 0x20, in hex, so a 0x1234-byte file gives "1214".
                if (len >= 0x20)
                {
                    textBox4_image.Text = openFileDialog1.FileName;
                    textBox4_image.SelectionStart = textBox4_image.Text.Length;
                    textBox4_len.Text = Convert.ToString((long)(len - 0x20), 16);
                }
                else
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Warning, "The size of image file can't be less than 0x20 bytes!");
                }
            }
        }


        private void button4_GenSig_Click(object sender, EventArgs e)
        {
            Process myp = new Process();
            string output;
            int index;
            string sig = "Signature:" + "\n";

            if (richTextBox4_PrivateKey.Text == string.Empty)
            {
                show_msg("Private Key is empty! Please generate keypair or load existing keypair.", "Private Key Invalid");
                return;
            }

            if (!check_key_valid(richTextBox4_PrivateKey.Text))
            {
                show_msg("Private Key is invalid! Please check keypair.", "Private Key Invalid");
                return;
            }
            
            if (!System.IO.File.Exists(textBox4_image.Text))
            {
                show_msg("Image doesn't exist! Please browse for valid image path.", "File Path Invalid");
                return;
            }

            if (textBox4_offset.Text == "")
            {
                show_msg("Please input offset.", "Offset Invalid");
                return;
            }

            if (textBox4_len.Text == "")
            {
                show_msg("Please input length.", "Length Invalid");
                return;
            }

            if (!check_hex_valid(textBox4_offset.Text))
            {
                show_msg("Offset is invalid! Please input a hex number.", "Offset Invalid");
                return;
            }

            if (!check_hex_valid(textBox4_len.Text))
            {
                show_msg("Length is invalid! Please input a hex number.", "Length Invalid");
                return;
            }

            myp.StartInfo.UseShellExecute = false;
            myp.StartInfo.RedirectStandardOutput = true;
            myp.StartInfo.FileName = "SB.exe";
			myp.StartInfo.CreateNoWindow = true;
            // SB.exe receives "signature", the quoted image path, the offset and length as typed,
            // and the private key.
            myp.StartInfo.Arguments = "signature \"" + textBox4_image.Text + "\" " + textBox4_offset.Text + " " + textBox4_len.Text + " " + richTextBox4_PrivateKey.Text;
            
            myp.Start();
            myp.WaitForExit();
            output = myp.StandardOutput.ReadToEnd();
            myp.StandardOutput.Close();
            myp.Dispose();
            output = output.Replace("\r", "");
            if (output != string.Empty)
            {
                index = output.IndexOf(sig);
                if (index != -1)
                {
                    // The signature is the 128 characters after "Signature:\n".
                    richTextBox4_Sig.Text = output.Substring(index + sig.Length, 128).ToUpper();
                    return;
                }
            }
            show_msg(output, "Error");
        }

        private void button4_SaveImage_Click(object sender, EventArgs e)
        {
            BinaryWriter binOut;
            BinaryReader binIn;
            byte[] buf = new byte[1024];
            byte[] temp;
            string path;
            int lastIndex = -1;
            bool chipZ = IsChipAmebaZ();

            if (richTextBox4_PublicKey.Text == string.Empty)
            {
                show_msg("Public Key is empty! Please generate keypair or load existing keypair.", "Public Key Invalid");
                return;
            }

            if (richTextBox4_Sig.Text == string.Empty)
            {
                show_msg("Signature is empty! Please generate signature.", "Signature Invalid");
                return;
            }

            if (!check_key_valid(richTextBox4_PublicKey.Text))
            {
                show_msg("Public Key is invalid! Please check keypair.", "Public Key Invalid");
                return;
            }

            if (!System.IO.File.Exists(textBox4_image.Text))
            {
                show_msg("Image doesn't exist! Please browse for valid image path.", "File Path Invalid");
                return;
            }

            // The default output name adds "-new" before ".bin" and drops everything up to the
            // last backslash.
            path = textBox4_image.Text.Replace(".bin", "-new.bin");
            lastIndex = path.LastIndexOf('\\');
            if (lastIndex >= 0)
            {
                saveFileDialog1.FileName = path.Substring(lastIndex + 1);
            }
            else
            {
                saveFileDialog1.FileName = path;
            }

            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                path = saveFileDialog1.FileName;
            }
            else
            {
                return;
            }

            using (binIn = new BinaryReader(System.IO.File.Open(textBox4_image.Text, FileMode.Open, FileAccess.Read)))                
            {
                using (binOut = new BinaryWriter(System.IO.File.Open(path, FileMode.Create)))
                {
                    int len = (int)(binIn.BaseStream.Length);
                    // The image end address rounded up to a multiple of 4. For address 0x1000 and
                    // length 0x105, 0x1104 rounds to 0x1104 and +4 gives 0x1108.
                    uint Image2TotalLen = ((Convert.ToUInt32(textBox_SecurityImageAddr.Text, 16) + (uint)len - 1) >> 2 << 2) + 4;
                    int readCnt = 0;
                    int left = len;

                    // When the image is 32 bytes or fewer, the output file is created but left
                    // empty.
                    if (len > 32)
                    {
                        readCnt = binIn.Read(buf, 0, 1024);
                        // Bytes 16 to 19 of the first block are overwritten with Image2TotalLen,
                        // least significant byte first.
                        buf[16] = (byte)(Image2TotalLen & 0xFF);
                        buf[17] = (byte)((Image2TotalLen >> 8) & 0xFF);
                        buf[18] = (byte)((Image2TotalLen >> 16) & 0xFF);
                        buf[19] = (byte)((Image2TotalLen >> 24) & 0xFF);

                        binOut.Write(buf, 0, readCnt);
                        left -= readCnt;

                        while (left > 0)
                        {
                            readCnt = binIn.Read(buf, 0, 1024);
                            binOut.Write(buf, 0, readCnt);
                            left -= readCnt;
                        }

                        // The padding brings the end up to Image2TotalLen. In the example above,
                        // 0x1108 minus 0x1000 minus 0x105 leaves 3 bytes of 0xFF.
                        readCnt = (int)(Image2TotalLen - Convert.ToUInt32(textBox_SecurityImageAddr.Text, 16)) - len;
                        while (readCnt-- > 0)
                        {
                            binOut.Write((byte)0xFF);
                        }

                        if (chipZ)
                        {
                            // Write offset
                            binOut.Write(Convert.ToUInt32(textBox_SecurityImageAddr.Text, 16) + Convert.ToUInt32(textBox4_offset.Text, 16));

                            // Write len
                            if ((ulong)(Convert.ToUInt32(textBox4_offset.Text, 16) + Convert.ToUInt32(textBox4_len.Text, 16)) > (ulong)len)
                            {
                                // The signed length is clamped to the end of the file. With a
                                // length of 0x1000, an offset of 0x20 and a requested length of
                                // 0x1000, this writes 0xFE0.
                                binOut.Write((uint)len-Convert.ToUInt32(textBox4_offset.Text, 16));
                            }
                            else
                            {
                                binOut.Write(Convert.ToUInt32(textBox4_len.Text, 16));
                            }

                            // Write sig_len
                            binOut.Write(0xFFFFFFFF);

                            // Write reserved
                            binOut.Write(0xFFFFFFFF);

                            // Write public key
                            temp = StringToByteArray(richTextBox4_PublicKey.Text);
                            // A 64-character public key gives 32 bytes. Together with the four
                            // 4-byte fields before it, that makes the 48 bytes that the other
                            // branch fills with 0xFF.
                            binOut.Write(temp, 0, temp.Length);
                        }
                        else
                        {
                            // Twelve uint values of 0xFFFFFFFF take the same 48 bytes as the
                            // offset, length, reserved fields and public key.
                            for (int i = 0; i < 12; i++)
                            {
                                binOut.Write(0xFFFFFFFF);
                            }
                        }

                        // Write signature
                        temp = StringToByteArray(richTextBox4_Sig.Text);
                        // A 128-character signature is appended as 64 bytes.
                        binOut.Write(temp, 0, temp.Length);
                    }
                    binOut.Close();
                }
                binIn.Close();
            }
        }

        /// <summary>
        /// Turns each pair of hex digits into one byte, so "0A1B" becomes {0x0A, 0x1B}.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        private void button4_CalMD5_Click(object sender, EventArgs e)
        {
            if (richTextBox4_PublicKey.Text == string.Empty)
            {
                show_msg("Public Key is empty! Please generate keypair or load existing keypair.", "Public Key Invalid");
                return;
            }

            if (!check_key_valid(richTextBox4_PublicKey.Text))
            {
                show_msg("Public Key is invalid! Please check keypair.", "Public Key Invalid");
                return;
            }

            Process myp = new Process();
            myp.StartInfo.UseShellExecute = false;
            myp.StartInfo.RedirectStandardOutput = true;
            myp.StartInfo.FileName = "SB.exe";
            myp.StartInfo.CreateNoWindow = true;
            // SB.exe receives "md5" and the public key text. The result is the 32 characters after
            // "MD5:\n".
            myp.StartInfo.Arguments = "md5 " + richTextBox4_PublicKey.Text;
            myp.Start();
            myp.WaitForExit();
            string output = myp.StandardOutput.ReadToEnd();
            myp.StandardOutput.Close();
            myp.Dispose();
            output = output.Replace("\r", "");
            string md5_msg = "MD5:" + "\n";

            if (output != string.Empty)
            {
                int index = output.IndexOf(md5_msg);
                if (index != -1)
                {
                    richTextBox4_MD5.Text = output.Substring(index + md5_msg.Length, 32).ToUpper();
                    return;
                }
            }
            show_msg(output, "Error");

        }



    }
}
