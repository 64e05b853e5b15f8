/*
 * Backs the eFuse tab. The Read and Program buttons check their input and then start
 * backgroundWorker_Efuse with a parameter word: bit 0 set means program, and bit 8 set means the
 * physical map. The worker decodes that word and runs the transfer. The shared mEfuseBuf holds the
 * map bytes. Load fills it from a .map or .bin file and redraws the grid. CheckEfuseProgramData
 * fills it from the grid cells just before programming. Save writes the grid's cell text back out
 * as a .map file. A grid's Tag selects its map: 0 means logical, and any other value means
 * physical.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ImageTool
{
    public partial class ImageTool : Form, DownloadInterface, RtkUtils.AlarmInterface
    {
        /// <summary>
        /// The grid whose Tag the Read, Program, Load and Save handlers use to choose between the
        /// logical and physical lengths from the device profile.
        /// </summary>
        private DataGridView GetCurrentEfuseTable()
        {
            DataGridView dataGridView;
            if (radioButton_EfuseSelectLogicalMap.Checked)
            {
                dataGridView = dataGridView_LogicalEfuseTable;
            }
            else
            {
                dataGridView = dataGridView_PhysicalEfuseTable;
            }
            return dataGridView;
        }

        private void button_EfuseRead_Click(object sender, EventArgs e)
        {
            UInt16 param = 0;
            DataGridView dataGridView = GetCurrentEfuseTable();

            if (!CheckDeviceProfile())
                return;

            if (!OpenSerialPort())
                return;

            // Bit 8 marks the physical map, and bit 0 stays clear for a read. A physical read
            // therefore sends 0x0100 and a logical read sends 0.
            if ((int)dataGridView.Tag != 0)
                param |= (0x1 << 8);


            // The buttons stay disabled until backgroundWorker_Efuse_RunWorkerCompleted closes the
            // serial port and enables them again.
            SetButtonStatus(false, false);
            backgroundWorker_Efuse.RunWorkerAsync(param);
        }

        /// <summary>
        /// Parses the grid into mEfuseBuf two bytes at a time. It returns false on a malformed
        /// table or a malformed cell, or when a pair isn't in word form and the user cancels the
        /// warning.
        /// </summary>
        private bool CheckEfuseProgramData(DataGridView tab)
        {
            int efuseLen;
            string str1 = null, str2 = null;
            byte data1, data2;
            bool bWordProgram = true;

            if ((int)tab.Tag == 0)
            {
                efuseLen = mDeviceProfile.LogicalEfuseLen;
            }
            else
            {
                efuseLen = mDeviceProfile.PhysicalEfuseLen;
            }

            // The grid must hold exactly one row per 16 bytes, so a 512-byte map needs 32 rows. A
            // grid that was never filled, or a length of 0, fails here.
            if (tab.Rows.Count != (efuseLen / 16) || efuseLen <= 0)
            {
                HandleAlarm(RtkUtils.AlarmLevel.Error, "Invalid eFuse map, please read the eFuse map again.");
                return false;
            }

            if (mEfuseBuf == null || mEfuseBuf.Length != efuseLen)
            {
                mEfuseBuf = new byte[efuseLen];
            }

            for (int i = 0; i < efuseLen; i+=2)
            {
                // Column 0 of each row holds the address label, so byte i sits in row i/16 at
                // column i%16+1. For example, i=18 reads row 1, column 3. Because i is even, its
                // partner at column i%16+2 is always in the same row.
                str1 = str2 = null;
                //get Data1
                if (tab.Rows[i / 16].Cells[i % 16 + 1].Value != null)
                {
                    str1 = tab.Rows[i / 16].Cells[i % 16 + 1].Value.ToString();
                }

                if (string.IsNullOrEmpty(str1))
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Error,
                        "Invalid eFuse data at address 0x{0:X3}.", i);
                    return false;
                }

                try
                {
                    data1 = byte.Parse(str1, System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Error,
                        "Invalid eFuse data at address 0x{0:X3}.", i);
                    return false;
                }

                //get Data2
                if (tab.Rows[i / 16].Cells[i % 16 + 2].Value != null)
                {
                    str2 = tab.Rows[i / 16].Cells[i % 16 + 2].Value.ToString();
                }

                if (string.IsNullOrEmpty(str2))
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Error,
                        "Invalid eFuse data at address 0x{0:X3}.", i + 1);
                    return false;
                }

                try
                {
                    data2 = byte.Parse(str2, System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Error,
                        "Invalid eFuse data at address 0x{0:X3}.", i + 1);
                    return false;
                }
                //if word programming, need data2 = ~data1
                if ((data1 == 0xFF && data2 != 0xFF) || (data1 != 0xFF && data2 == 0xFF))
                {
                   // The pair counts as not in word form when exactly one of its two bytes is
                   // 0xFF, as in 0x12,0xFF. Pairs where both bytes are 0xFF, or neither is, leave
                   // the flag set.
                   bWordProgram = false;
                }

                // The buffer is filled as the loop runs, so an early return on a bad cell leaves
                // the earlier pairs already overwritten.
                mEfuseBuf[i] = data1;
                mEfuseBuf[i + 1] = data2;
            }

            if (!bWordProgram)
            {
                // OK programs the map as it stands. Cancel returns false, and the caller then logs
                // that programming was aborted.
                if (RtkUtils.ConfirmDialog.Show(this, "eFuse should be programmed in WORD, click OK to program while click cancel to abort.", "WARNING") == DialogResult.OK)
                {
                    bWordProgram = true;
                }
            }
            return bWordProgram;
        }

        private void button_EfuseProgram_Click(object sender, EventArgs e)
        {
            // Bit 0 set makes backgroundWorker_Efuse_DoWork program the map instead of reading it.
            UInt16 param = 1;
            DataGridView dataGridView = GetCurrentEfuseTable();

            if (!CheckDeviceProfile())
                return;

            if (!OpenSerialPort())
                return;

            // This step fills mEfuseBuf, which is the buffer the worker then writes to the device.
            if (!CheckEfuseProgramData(dataGridView))
            {
                HandleAlarm(RtkUtils.AlarmLevel.Notice, "eFuse program aborted.");
                return;
            }

            if ((int)dataGridView.Tag != 0)
                param |= (0x1 << 8);

            SetButtonStatus(false, false);
            backgroundWorker_Efuse.RunWorkerAsync(param);
        }

        private void button_EfuseBrowseMapFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "map files (*.map)|*.map|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = false;
            dlg.FileName = "Efuse.map";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                textBox_EfuseMapFile.Text = dlg.FileName;
            }
        }

        private void button_EfuseLoad_Click(object sender, EventArgs e)
        {
            int efuseLen;
            bool bIsLogicalMap = ((int)GetCurrentEfuseTable().Tag == 0);
            string filename = textBox_EfuseMapFile.Text;

            if (string.IsNullOrEmpty(filename))
            {
                HandleAlarm(RtkUtils.AlarmLevel.Warning,
                    "No eFuse map file selected, click the \"Browse\" button to select "
                    + "an eFuse map file first.");
                return;
            }

            if (!System.IO.File.Exists(filename))
            {
                HandleAlarm(RtkUtils.AlarmLevel.Notice, "No such eFuse map file: {0}.", filename);
                return;
            }

            if (bIsLogicalMap)
            {
                efuseLen = mDeviceProfile.LogicalEfuseLen;
            }
            else
            {
                efuseLen = mDeviceProfile.PhysicalEfuseLen;
            }

            if (mEfuseBuf == null || mEfuseBuf.Length != efuseLen)
            {
                mEfuseBuf = new byte[efuseLen];
            }

            // The buffer is preset to 0xFF, so bytes beyond the end of a short file stay 0xFF.
            for (int i = 0; i < efuseLen; i++)
            {
                mEfuseBuf[i] = 0xff;
            }

            FileInfo fileInfo = new FileInfo(filename);
            // The extension comparison is case-sensitive, so a file ending in ".MAP" falls through
            // to the unsupported-type error.
            if (fileInfo.Extension.CompareTo(".map") == 0)
            {
                using (FileStream f = System.IO.File.OpenRead(filename))
                {
                    byte b;
                    byte highNibble = 0;
                    uint efuse_idx = 0;
                    while (f.Position != f.Length)
                    {
                        b = (byte)f.ReadByte();

                        // Each hex digit becomes a 4-bit value, and every other byte, such as
                        // spaces or line breaks, is skipped. The text "1A 2b" therefore loads as
                        // 0x1A, 0x2B.
                        if (isNumber(b))
                            b -= (byte)'0';
                        else if (isAlphabetUpper(b))
                            b = (byte)(b - 'A' + 10);
                        else if (isAlphabetLower(b))
                            b = (byte)(b - 'a' + 10);
                        else //undefined content
                            continue;

                        // efuse_idx counts digits rather than bytes. An even count stores the high
                        // nibble, and the next digit completes byte efuse_idx/2.
                        if (efuse_idx % 2 == 0)
                        {
                            highNibble = b;
                            efuse_idx++;
                        }
                        else
                        {
                            mEfuseBuf[efuse_idx / 2] = (byte)((highNibble << 4) + b);
                            efuse_idx++;
                        }

                        // Reading stops after efuseLen*2 digits, so any text past the map length
                        // is ignored.
                        if (efuse_idx >= (uint)efuseLen * 2)
                            break;
                    }

                    f.Close();
                }

            }
            else if (fileInfo.Extension.CompareTo(".bin") == 0)
            {
                FileStream f = System.IO.File.OpenRead(filename);
                uint efuse_idx = 0;

                while (f.Position != f.Length)
                {
                    // A .bin file is copied byte for byte until it ends or efuseLen bytes have
                    // been read.
                    mEfuseBuf[efuse_idx++] = (byte)f.ReadByte();

                    if (efuse_idx >= efuseLen)
                        break;
                }

                f.Close();
            }
            else
            {
                HandleAlarm(RtkUtils.AlarmLevel.Error,
                    "Unsupported file type, only map file and binary file are supported.");
                return;
            }

            // Redraws the grid of the currently selected map from mEfuseBuf.
            UpdateEfuseTable(bIsLogicalMap);

            HandleAlarm(RtkUtils.AlarmLevel.Notice, "eFuse map file loaded.");
        }

        private void button_EfuseSave_Click(object sender, EventArgs e)
        {
            int efuseLen;
            DataGridView dataGridView = GetCurrentEfuseTable();
            if ((int)dataGridView.Tag == 0)
            {

                efuseLen = mDeviceProfile.LogicalEfuseLen;
            }
            else
            {
                efuseLen = mDeviceProfile.PhysicalEfuseLen;
            }
            

            if (mEfuseBuf == null || mEfuseBuf.Length != efuseLen)
            {
                mEfuseBuf = new byte[efuseLen];
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "Efuse.map";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                using (StreamWriter f = new StreamWriter(new FileStream(dlg.FileName, FileMode.Create)))
                {
                    // Writes the grid's text rather than mEfuseBuf. Each row gives 16 cells
                    // separated by spaces and ended with CRLF, which is the layout the .map parser
                    // in button_EfuseLoad_Click reads back.
                    for (int i = 0; i < efuseLen / 16; i++)
                    {
                        for (int j = 0; j < 16; j++)
                        {
                            // A cell whose Value is null is written as empty text.
                            string str = string.Format("{0}", (string)dataGridView.Rows[i].Cells[j+1].Value);

                            if (j == 15)
                                str += "\r\n";
                            else
                                str += " ";

                            f.Write(str);
                        }
                    }
                    f.Close();
                }
            }
        }
        
    }
}
