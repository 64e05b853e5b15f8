/*
 * Turns the form's controls into AES-encrypted image files and a 4096-byte system data block, and
 * draws a flash layout bar. The browse buttons fill image path boxes. The encrypt button checks
 * the ticked images and starts a background worker, and encrypt_image encrypts one file per call
 * in ECB or CTR mode into a sibling file with "-en" added to its name. Two paint handlers draw the
 * bar, with overlaps in red, and its colour legend. generate_sysdata fills the shared systemData
 * buffer, which the edit, save and load buttons then use. Calls share the encrypt object, the
 * worker, the iv array, systemData and the open dialog's last folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Security;
using RtkUtils;

namespace ImageTool
{
	public partial class ImageTool : Form, DownloadInterface, AlarmInterface
	{
		/// <summary>
		/// Puts the chosen file's path into the Image4 box. openFileDialog1 is shared by all the
		/// browse buttons, so setting its InitialDirectory makes the next dialog, from any button,
		/// open in this file's folder.
		/// </summary>
		private void button2_Browse4_Click(object sender, EventArgs e)
		{
			// Clears the previous selection so the dialog does not open with another button's file
			// name already filled in.
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					textBox2_Image4.Text = openFileDialog1.FileName;
					// Puts the caret at the end of the text so a long path shows its file name
					// rather than its drive and first folders.
					textBox2_Image4.SelectionStart = textBox2_Image4.Text.Length;
					openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
				}
				catch (Exception ex)
				{
					HandleAlarm(AlarmLevel.Error, "Fail to read file from disk: \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Same as the Image4 handler, but fills the Image5 box; it shares the dialog and its
		/// remembered folder.
		/// </summary>
		private void button2_Browse5_Click(object sender, EventArgs e)
		{
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					textBox2_Image5.Text = openFileDialog1.FileName;
					textBox2_Image5.SelectionStart = textBox2_Image5.Text.Length;
					openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
				}
				catch (Exception ex)
				{
					HandleAlarm(AlarmLevel.Error, "Fail to read file from disk: \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Checks every ticked image row and, if all pass, starts encryption on a background worker
		/// so the UI stays responsive. The first failing row raises an error alarm and stops the
		/// whole run, so no image is encrypted.
		/// </summary>
		private void button_Encrypt_Click(object sender, EventArgs e)
		{
			// The AESEncrypt instance is created on the first click and reused by later runs.
			if (encrypt == null)
			{
				encrypt = new AESEncrypt();
			}
			// CTR mode also needs an address for each ticked image, because encrypt_image builds
			// the last IV bytes from it. ECB mode only checks that the file exists.
			if (encrypt_mode == EncryptMode.ctr_encryption)
			{
				if (checkBox2_Image1.Checked && (!File.Exists(textBox2_Image1.Text) || textBox2_Addr1.Text == ""))
				{
					HandleAlarm(AlarmLevel.Error, "Image1 file doesn't exist or you have not input the address!");
					return;
				}
				if (checkBox2_Image2.Checked && (!File.Exists(textBox2_Image2.Text) || textBox2_Addr2.Text == ""))
				{
					HandleAlarm(AlarmLevel.Error, "Image2 file doesn't exist or you have not input the address!");
					return;
				}
				if (checkBox2_Image3.Checked && (!File.Exists(textBox2_Image3.Text) || textBox2_Addr3.Text == ""))
				{
					HandleAlarm(AlarmLevel.Error, "Image3 file doesn't exist or you have not input the address!");
					return;
				}
				if (checkBox2_Image4.Checked && (!File.Exists(textBox2_Image4.Text) || textBox2_Addr4.Text == ""))
				{
					HandleAlarm(AlarmLevel.Error, "Image4 file doesn't exist or you have not input the address!");
					return;
				}
				if (checkBox2_Image5.Checked && (!File.Exists(textBox2_Image5.Text) || textBox2_Addr5.Text == ""))
				{
					HandleAlarm(AlarmLevel.Error, "Image5 file doesn't exist or you have not input the address!");
					return;
				}
			}
			else
			{
				if (checkBox2_Image1.Checked && !File.Exists(textBox2_Image1.Text))
				{
					HandleAlarm(AlarmLevel.Error, "Image1 file doesn't exist!");
					return;
				}
				if (checkBox2_Image2.Checked && !File.Exists(textBox2_Image2.Text))
				{
					HandleAlarm(AlarmLevel.Error, "Image2 file doesn't exist!");
					return;
				}
				if (checkBox2_Image3.Checked && !File.Exists(textBox2_Image3.Text))
				{
					HandleAlarm(AlarmLevel.Error, "Image3 file doesn't exist!");
					return;
				}
				if (checkBox2_Image4.Checked && !File.Exists(textBox2_Image4.Text))
				{
					HandleAlarm(AlarmLevel.Error, "Image4 file doesn't exist!");
					return;
				}
				if (checkBox2_Image5.Checked && !File.Exists(textBox2_Image5.Text))
				{
					HandleAlarm(AlarmLevel.Error, "Image5 file doesn't exist!");
					return;
				}
			}
			// The worker is created and EncryptFunc is attached once only; attaching it on every
			// click would run the handler several times per start.
			if (encrypt_worker == null)
			{
				encrypt_worker = new BackgroundWorker();
				encrypt_worker.DoWork += EncryptFunc;
			}
			// A click while a run is still going only writes to the console; nothing is queued.
			if (!encrypt_worker.IsBusy)
			{
				encrypt_worker.RunWorkerAsync();
				richTextBox2.AppendText("Encryption start...\n");
			}
			else
				Console.WriteLine("encrypt worker is busy");
		}

		/// <summary>
		/// The five CheckedChanged handlers grey out both the path and the address text of an
		/// unticked row, and restore the normal window text colour when it is ticked again.
		/// </summary>
		private void checkBox2_Image1_CheckedChanged(object sender, EventArgs e)
		{
			textBox2_Image1.ForeColor = textBox2_Addr1.ForeColor = (checkBox2_Image1.Checked ? Color.FromName("WindowText") : Color.FromName("DarkGray"));
		}

		private void checkBox2_Image2_CheckedChanged(object sender, EventArgs e)
		{
			textBox2_Image2.ForeColor = textBox2_Addr2.ForeColor = (checkBox2_Image2.Checked ? Color.FromName("WindowText") : Color.FromName("DarkGray"));
		}

		private void checkBox2_Image3_CheckedChanged(object sender, EventArgs e)
		{
			textBox2_Image3.ForeColor = textBox2_Addr3.ForeColor = (checkBox2_Image3.Checked ? Color.FromName("WindowText") : Color.FromName("DarkGray"));
		}

		private void checkBox2_Image4_CheckedChanged(object sender, EventArgs e)
		{
			textBox2_Image4.ForeColor = textBox2_Addr4.ForeColor = (checkBox2_Image4.Checked ? Color.FromName("WindowText") : Color.FromName("DarkGray"));
		}

		private void checkBox2_Image5_CheckedChanged(object sender, EventArgs e)
		{
			textBox2_Image5.ForeColor = textBox2_Addr5.ForeColor = (checkBox2_Image5.Checked ? Color.FromName("WindowText") : Color.FromName("DarkGray"));
		}

		/// <summary>
		/// Pads the open stream in place, so the file on disk grows, and leaves the position at the
		/// start for the caller's reads. AmebaZ pads with 0xFF up to exactly 4080 bytes and fails
		/// if the file is already 4080 bytes or larger; 4080 is 255×16. Other chips pad with zeros
		/// to the next multiple of 16. Returns false only in the AmebaZ size case.
		/// </summary>
		private bool rdp_image_size_16byte_aligned(FileStream stream)
		{
			int length = (int)stream.Length;
			int padCount;
			byte padValue;
			if (IsChipAmebaZ())
			{
				if (length < 4080)
				{
					padCount = 4080 - length;
				}
				else
				{
					HandleAlarm(AlarmLevel.Error, "RDP region is 4KB. The image is larger than 4KB!\n");
					return false;
				}
				padValue = 255;
			}
			else
			{
				// Rounds up to a multiple of 16. For length 100: (99>>4)+1 = 7, 7<<4 = 112, so 12
				// bytes of padding. A length already aligned, such as 64, gives 0. A length of 0
				// gives 0 as well.
				padCount = ((length - 1 >> 4) + 1 << 4) - length;
				padValue = 0;
			}
			stream.Seek(0L, SeekOrigin.End);
			for (; padCount != 0; padCount--)
			{
				stream.WriteByte(padValue);
			}
			stream.Seek(0L, SeekOrigin.Begin);
			return true;
		}

		/// <summary>
		/// Encrypts filePath into "name-en.ext" next to it; for example fw.bin becomes fw-en.bin,
		/// and an existing file of that name is overwritten. In ECB mode the source is first padded
		/// in place and a 4-byte XOR checksum of the padded plaintext is added after the
		/// ciphertext. In CTR mode the shared iv is filled first. Progress lines go to richTextBox2
		/// through BeginInvoke, because this runs on the worker thread.
		/// </summary>
		private unsafe bool encrypt_image(string filePath, string image_addr, int index, AESEncrypt.AES_KEY aes_key)
		{
			FileStream fileStream;
			BinaryWriter binaryWriter;
			bool appendChecksum = false;
			int readCount = 0;
			uint ctrNum = 0u;
			int i;
			int j;
			byte[] inBuf = new byte[1024];
			byte[] outBuf = new byte[1024];
			byte[] ecountBuf = new byte[16];
			byte[] checksum = new byte[4];
			bool isAmebaZ = IsChipAmebaZ();
			bool isAmebaD = IsChipAmebaD();
			BeginInvoke(new Action(() => richTextBox2.AppendText($"Image{index} encrypt start...\n")));
			if (encrypt_mode == EncryptMode.ctr_encryption)
			{
				if (isAmebaD)
				{
					try
					{
						// The text box is read through Invoke because this runs off the UI thread.
						// Each pair of hex digits becomes one iv byte, and an odd last digit is
						// ignored. Bad hex, or more bytes than iv holds, lands in the catch below.
						string ivText = (string)Invoke(new Func<string>(() => textBox_IV.Text));
						for (i = 0; i < ivText.Length / 2; i++)
						{
							string hexByte = ivText.Substring(i * 2, 2);
							iv[i] = byte.Parse(hexByte, System.Globalization.NumberStyles.HexNumber);
						}
					}
					catch (Exception ex)
					{
						HandleAlarm(AlarmLevel.Warning, "Invalid IV: " + ex.Message);
						return false;
					}
				}
				// The last four iv bytes come from the image address. A "0x" or "0X" prefix is
				// removed and the hex is left-padded to 8 digits. The address text must be at
				// least 2 characters long for addr[1] to be read.
				string addr = image_addr;
				if (addr[1] == 'x' || addr[1] == 'X')
				{
					addr = addr.Substring(2);
				}
				addr = addr.PadLeft(8, '0');
				iv[12] = 0;
				// For "0x8000A000", addr becomes "8000A000". On other chips iv[13..15] = 0x00,
				// 0x0A, 0x00, taken from hex digits 1–6, which is (address >> 4) & 0xFFFFFF.
				// AmebaZ takes only digit 2 for iv[13], which is (address >> 20) & 0xF.
				if (isAmebaZ)
				{
					iv[13] = byte.Parse(addr.Substring(2, 1), System.Globalization.NumberStyles.HexNumber);
				}
				else
				{
					iv[13] = byte.Parse(addr.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
				}
				iv[14] = byte.Parse(addr.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
				iv[15] = byte.Parse(addr.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
			}
			if (encrypt_mode == EncryptMode.ecb_encryption)
			{
				try
				{
					// ECB needs write access because rdp_image_size_16byte_aligned appends padding
					// to this same file. Only UnauthorizedAccessException is turned into an alarm
					// here.
					fileStream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite);
				}
				catch (UnauthorizedAccessException)
				{
					HandleAlarm(AlarmLevel.Error, "Fail to open file {0}: It should be writable and readable.\n", filePath);
					return false;
				}
				appendChecksum = true;
				// The checksum starts at zero and runs across the whole file.
				Array.Clear(checksum, 0, 4);
				if (!rdp_image_size_16byte_aligned(fileStream))
				{
					fileStream.Close();
					return false;
				}
			}
			else
			{
				fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read);
			}
			binaryWriter = new BinaryWriter(File.Open(Path.ChangeExtension(filePath, null) + "-en" + Path.GetExtension(filePath), FileMode.Create));
			readCount = fileStream.Read(inBuf, 0, 1024);
			// Processes the file in 1024-byte chunks and writes exactly readCount output bytes per
			// chunk.
			while (readCount != 0)
			{
				if (appendChecksum)
				{
					// XORs each 4-byte word of plaintext into the checksum, bytes 0..3 in turn.
					// Because ECB input is padded to a multiple of 16, a chunk read here is whole
					// 4-byte words.
					for (i = 0; i < readCount; i += 4)
					{
						for (j = 0; j < 4; j++)
						{
							checksum[j] = (byte)(checksum[j] ^ inBuf[i + j]);
						}
					}
				}
				// The buffers are pinned with fixed so the raw pointers passed to AESEncrypt stay
				// valid while it runs.
				fixed (byte* pIn = &inBuf[0])
				{
					fixed (byte* pOut = &outBuf[0])
					{
						if (encrypt_mode == EncryptMode.ecb_encryption)
						{
							encrypt.AES_ecb_encrypt_round(pIn, pOut, (uint)readCount, &aes_key, 1);
						}
						else
						{
							fixed (byte* pIv = &iv[0])
							{
								fixed (byte* pEcount = &ecountBuf[0])
								{
									// ctrNum and ecountBuf are cleared before every chunk, while
									// iv is passed by address and never reset here. Any counter
									// state carried from one chunk to the next can only be in iv.
									ctrNum = 0u;
									encrypt.memset(ecountBuf, 0, 16);
									encrypt.AES_ctr128_encrypt(pIn, pOut, (uint)readCount, &aes_key, pIv, pEcount, &ctrNum);
								}
							}
						}
					}
				}
				binaryWriter.Write(outBuf, 0, readCount);
				readCount = fileStream.Read(inBuf, 0, 1024);
			}
			// The 4-byte checksum follows the last ciphertext block, so the output is 4 bytes
			// longer than the padded input.
			if (appendChecksum)
			{
				binaryWriter.Write(checksum, 0, 4);
			}
			binaryWriter.Flush();
			binaryWriter.Close();
			fileStream.Close();
			BeginInvoke(new Action(() => richTextBox2.AppendText($"Image{index} encrypt done!\n")));
			return true;
		}

		/// <summary>
		/// Draws a 500-pixel bar standing for flashSize×1024×1024 bytes, with one coloured block
		/// per ticked, existing image whose address passes flash_addr_validate. usedEnd tracks the
		/// right edge of what is drawn so far, and any part of a later image that starts before it
		/// is painted red. The order of images 1 to 6 matters, because overlap is only checked
		/// against earlier blocks.
		/// </summary>
		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			Pen pen = new Pen(Color.Gray, 1f);
			int barX = 0;
			int barY = 0;
			int barWidth = 500;
			int barHeight = 17;
			int fillX = 0;
			int fillY = 1;
			int fillWidth = 0;
			int fillHeight = 16;
			int usedEnd = 0;
			uint imageAddr = 0u;
			long imageSize = 0L;
			Graphics graphics = e.Graphics;
			graphics.DrawRectangle(pen, barX, barY, barWidth, barHeight);
			SolidBrush brush;
			SolidBrush overlapBrush = new SolidBrush(Color.Red);
			if (checkBox3_Image1.Checked && File.Exists(textBox3_Image1.Text) && flash_addr_validate(textBox3_Addr1.Text))
			{
				if (textBox3_Addr1.Text != "")
				{
					imageAddr = Convert.ToUInt32(textBox3_Addr1.Text, 16);
				}
				else
				{
					// An empty address places this image right after the previous one drawn: the
					// previous address plus the previous image's size in bytes.
					imageAddr += (uint)imageSize;
				}
				imageSize = new FileInfo(textBox3_Image1.Text).Length;
				if (imageSize != 0)
				{
					brush = new SolidBrush(Color.LightSkyBlue);
					// Scales a byte address to pixels. With flashSize 2 (2,097,152 bytes) and
					// address 0x10000: 500×65536/2097152 = 15, +1 = 16. Only images 1 and 2 add
					// this 1-pixel offset.
					fillX = (int)((long)barWidth * imageAddr / (flashSize * 1024u * 1024u)) + 1;
					fillWidth = (int)((long)barWidth * imageSize / (flashSize * 1024u * 1024u));
					// An image smaller than one pixel's worth of flash is still drawn 1 pixel wide
					// so it stays visible.
					if (fillWidth < 1)
					{
						fillWidth = 1;
					}
					graphics.FillRectangle(brush, fillX, fillY, fillWidth, fillHeight);
					brush.Dispose();
					usedEnd = fillX + fillWidth;
				}
			}
			if (checkBox3_Image2.Checked && File.Exists(textBox3_Image2.Text) && flash_addr_validate(textBox3_Addr2.Text))
			{
				if (textBox3_Addr2.Text != "")
				{
					imageAddr = Convert.ToUInt32(textBox3_Addr2.Text, 16);
				}
				else
				{
					imageAddr += (uint)imageSize;
				}
				imageSize = new FileInfo(textBox3_Image2.Text).Length;
				if (imageSize != 0)
				{
					brush = new SolidBrush(Color.LightPink);
					fillX = (int)((long)barWidth * imageAddr / (flashSize * 1024u * 1024u)) + 1;
					fillWidth = (int)((long)barWidth * imageSize / (flashSize * 1024u * 1024u));
					if (fillWidth < 1)
					{
						fillWidth = 1;
					}
					// When the block starts inside earlier blocks, the overlapping span is drawn
					// red. If it reaches past usedEnd, the remainder is drawn in its own colour
					// and usedEnd moves forward; otherwise it lies wholly inside and usedEnd
					// stays.
					if (fillX < usedEnd)
					{
						if (fillX + fillWidth > usedEnd)
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, usedEnd - fillX, fillHeight);
							graphics.FillRectangle(brush, usedEnd, fillY, fillWidth - (usedEnd - fillX), fillHeight);
							usedEnd = fillX + fillWidth;
						}
						else
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, fillWidth, fillHeight);
						}
					}
					else
					{
						graphics.FillRectangle(brush, fillX, fillY, fillWidth, fillHeight);
						usedEnd = fillX + fillWidth;
					}
					brush.Dispose();
				}
			}
			if (checkBox3_Image3.Checked && File.Exists(textBox3_Image3.Text) && flash_addr_validate(textBox3_Addr3.Text))
			{
				if (textBox3_Addr3.Text != "")
				{
					imageAddr = Convert.ToUInt32(textBox3_Addr3.Text, 16);
				}
				else
				{
					imageAddr += (uint)imageSize;
				}
				imageSize = new FileInfo(textBox3_Image3.Text).Length;
				// With generate type 1, addresses at or above UBurn.FLASH_BASE_ADDR are turned
				// into offsets from that base before scaling. This happens for images 3, 4 and 6
				// only.
				if (comboBox_GenerateType.SelectedIndex == 1 && imageAddr >= UBurn.FLASH_BASE_ADDR)
				{
					imageAddr -= UBurn.FLASH_BASE_ADDR;
				}
				if (imageSize != 0)
				{
					brush = new SolidBrush(Color.LightGreen);
					fillX = (int)((long)barWidth * imageAddr / (flashSize * 1024u * 1024u));
					fillWidth = (int)((long)barWidth * imageSize / (flashSize * 1024u * 1024u));
					if (fillWidth < 1)
					{
						fillWidth = 1;
					}
					if (fillX < usedEnd)
					{
						if (fillX + fillWidth > usedEnd)
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, usedEnd - fillX, fillHeight);
							graphics.FillRectangle(brush, usedEnd, fillY, fillWidth - (usedEnd - fillX), fillHeight);
							usedEnd = fillX + fillWidth;
						}
						else
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, fillWidth, fillHeight);
						}
					}
					else
					{
						graphics.FillRectangle(brush, fillX, fillY, fillWidth, fillHeight);
						usedEnd = fillX + fillWidth;
					}
					brush.Dispose();
				}
			}
			if (checkBox3_Image4.Checked && File.Exists(textBox3_Image4.Text) && flash_addr_validate(textBox3_Addr4.Text))
			{
				if (textBox3_Addr4.Text != "")
				{
					imageAddr = Convert.ToUInt32(textBox3_Addr4.Text, 16);
				}
				else
				{
					imageAddr += (uint)imageSize;
				}
				imageSize = new FileInfo(textBox3_Image4.Text).Length;
				if (comboBox_GenerateType.SelectedIndex == 1 && imageAddr >= UBurn.FLASH_BASE_ADDR)
				{
					imageAddr -= UBurn.FLASH_BASE_ADDR;
				}
				if (imageSize != 0)
				{
					brush = new SolidBrush(Color.Orange);
					fillX = (int)((long)barWidth * imageAddr / (flashSize * 1024u * 1024u));
					fillWidth = (int)((long)barWidth * imageSize / (flashSize * 1024u * 1024u));
					if (fillWidth < 1)
					{
						fillWidth = 1;
					}
					if (fillX < usedEnd)
					{
						if (fillX + fillWidth > usedEnd)
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, usedEnd - fillX, fillHeight);
							graphics.FillRectangle(brush, usedEnd, fillY, fillWidth - (usedEnd - fillX), fillHeight);
							usedEnd = fillX + fillWidth;
						}
						else
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, fillWidth, fillHeight);
						}
					}
					else
					{
						graphics.FillRectangle(brush, fillX, fillY, fillWidth, fillHeight);
						usedEnd = fillX + fillWidth;
					}
					brush.Dispose();
				}
			}
			if (checkBox3_Image5.Checked && File.Exists(textBox3_Image5.Text) && flash_addr_validate(textBox3_Addr5.Text))
			{
				if (textBox3_Addr5.Text != "")
				{
					imageAddr = Convert.ToUInt32(textBox3_Addr5.Text, 16);
				}
				else
				{
					imageAddr += (uint)imageSize;
				}
				imageSize = new FileInfo(textBox3_Image5.Text).Length;
				if (imageSize != 0)
				{
					brush = new SolidBrush(Color.Gray);
					fillX = (int)((long)barWidth * imageAddr / (flashSize * 1024u * 1024u));
					fillWidth = (int)((long)barWidth * imageSize / (flashSize * 1024u * 1024u));
					if (fillWidth < 1)
					{
						fillWidth = 1;
					}
					if (fillX < usedEnd)
					{
						if (fillX + fillWidth > usedEnd)
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, usedEnd - fillX, fillHeight);
							graphics.FillRectangle(brush, usedEnd, fillY, fillWidth - (usedEnd - fillX), fillHeight);
							usedEnd = fillX + fillWidth;
						}
						else
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, fillWidth, fillHeight);
						}
					}
					else
					{
						graphics.FillRectangle(brush, fillX, fillY, fillWidth, fillHeight);
						usedEnd = fillX + fillWidth;
					}
					brush.Dispose();
				}
			}
			if (checkBox3_Image6.Checked && File.Exists(textBox3_Image6.Text) && flash_addr_validate(textBox3_Addr6.Text))
			{
				if (textBox3_Addr6.Text != "")
				{
					imageAddr = Convert.ToUInt32(textBox3_Addr6.Text, 16);
				}
				else
				{
					imageAddr += (uint)imageSize;
				}
				imageSize = new FileInfo(textBox3_Image6.Text).Length;
				if (comboBox_GenerateType.SelectedIndex == 1 && imageAddr >= UBurn.FLASH_BASE_ADDR)
				{
					imageAddr -= UBurn.FLASH_BASE_ADDR;
				}
				if (imageSize != 0)
				{
					brush = new SolidBrush(Color.BurlyWood);
					fillX = (int)((long)barWidth * imageAddr / (flashSize * 1024u * 1024u));
					fillWidth = (int)((long)barWidth * imageSize / (flashSize * 1024u * 1024u));
					if (fillWidth < 1)
					{
						fillWidth = 1;
					}
					if (fillX < usedEnd)
					{
						if (fillX + fillWidth > usedEnd)
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, usedEnd - fillX, fillHeight);
							graphics.FillRectangle(brush, usedEnd, fillY, fillWidth - (usedEnd - fillX), fillHeight);
							usedEnd = fillX + fillWidth;
						}
						else
						{
							graphics.FillRectangle(overlapBrush, fillX, fillY, fillWidth, fillHeight);
						}
					}
					else
					{
						graphics.FillRectangle(brush, fillX, fillY, fillWidth, fillHeight);
						usedEnd = fillX + fillWidth;
					}
					brush.Dispose();
				}
			}
			pen.Dispose();
			overlapBrush.Dispose();
		}

		/// <summary>
		/// Draws the colour legend next to the layout bar, one swatch per row 31 pixels apart,
		/// using the same colours as pictureBox1_Paint. The Image1, Image2 and Image5 swatches
		/// (rows 0, 1 and 4) appear only when generate type index 0 is selected.
		/// </summary>
		private void pictureBox3_Paint(object sender, PaintEventArgs e)
		{
			SolidBrush solidBrush;
			int x = 0;
			int y = 2;
			int width = 30;
			int height = 17;
			int rowStep = 31;
			Graphics graphics = e.Graphics;
			if (comboBox_GenerateType.SelectedIndex == 0)
			{
				solidBrush = new SolidBrush(Color.LightSkyBlue);
				graphics.FillRectangle(solidBrush, x, y, width, height);
				solidBrush.Dispose();
				solidBrush = new SolidBrush(Color.LightPink);
				graphics.FillRectangle(solidBrush, x, y + rowStep, width, height);
				solidBrush.Dispose();
			}
			solidBrush = new SolidBrush(Color.LightGreen);
			graphics.FillRectangle(solidBrush, x, y + rowStep * 2, width, height);
			solidBrush.Dispose();
			solidBrush = new SolidBrush(Color.Orange);
			graphics.FillRectangle(solidBrush, x, y + rowStep * 3, width, height);
			solidBrush.Dispose();
			if (comboBox_GenerateType.SelectedIndex == 0)
			{
				solidBrush = new SolidBrush(Color.Gray);
				graphics.FillRectangle(solidBrush, x, y + rowStep * 4, width, height);
				solidBrush.Dispose();
			}
			solidBrush = new SolidBrush(Color.BurlyWood);
			graphics.FillRectangle(solidBrush, x, y + rowStep * 5, width, height);
			solidBrush.Dispose();
		}

		/// <summary>
		/// Rebuilds systemData from the controls, then opens a SystemDataMapForm on that buffer
		/// with base address 0 and this form as its parent.
		/// </summary>
		private void button3_EditSystemData_Click(object sender, EventArgs e)
		{
			generate_sysdata();
			table = new SystemDataMapForm();
			table.SetMemoryBuffer(systemData);
			table.SetBaseAddr(0u);
			table.SetParentForm(this);
			table.Show();
		}

		/// <summary>
		/// Writes all 4096 bytes of systemData, rebuilt from the current controls, to the chosen
		/// file, replacing any existing one.
		/// </summary>
		private void button3_SaveSystemData_Click(object sender, EventArgs e)
		{
			saveFileDialog1.FileName = "system.bin";
			if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				generate_sysdata();
				using (BinaryWriter binaryWriter = new BinaryWriter(new FileStream(saveFileDialog1.FileName, FileMode.Create)))
				{
					binaryWriter.Write(systemData, 0, 4096);
					binaryWriter.Close();
				}
			}
		}

		/// <summary>
		/// Fills the shared 4096-byte systemData block. Fields that a call does not write keep
		/// their earlier values, whether from the 0xFF start, a previous call or a loaded file.
		/// Multi-byte values are stored little-endian. When groupBox_AdvSysDataGen is disabled the
		/// buffer is left exactly as it is.
		/// </summary>
		private void generate_sysdata()
		{
			bool isAmebaZ = IsChipAmebaZ();
			bool isAmebaD = IsChipAmebaD();
			if (systemData == null)
			{
				systemData = new byte[4096];
				for (int i = 0; i < 4096; i++)
				{
					systemData[i] = byte.MaxValue;
				}
			}
			if (!groupBox_AdvSysDataGen.Enabled)
			{
				return;
			}
			uint value;
			if (textBox3_OTA2Addr.Text != "")
			{
				value = Convert.ToUInt32(textBox3_OTA2Addr.Text, 16);
			}
			else
			{
				// Default OTA2 address used when the box is empty; hex text in the box overrides
				// it.
				value = 0x08080000u;
			}
			systemData[0] = (byte)(value & 0xFF);
			systemData[1] = (byte)((value >> 8) & 0xFF);
			systemData[2] = (byte)((value >> 16) & 0xFF);
			systemData[3] = (byte)((value >> 24) & 0xFF);
			// Shifting 255 left by the selected index and truncating to a byte clears that many
			// low bits: index 0 gives 0xFF, 1 gives 0xFE, 2 gives 0xFC.
			byte option = (byte)(255 << comboBox_BootOption.SelectedIndex);
			systemData[4] = option;
			if (checkBox3_ForceOption.Checked)
			{
				option = 0;
				// Packs the trigger into byte 8: pin index in bits 0–4, port index from bit 5,
				// level index in bit 7. Pin 3, port 1, level 1 gives 3 | 0x20 | 0x80 = 0xA3.
				option = (byte)(option | comboBox_TriggerPin.SelectedIndex);
				option = (byte)(option | (comboBox_TriggerPort.SelectedIndex << 5));
				option = (byte)(option | (comboBox_TriggerLevel.SelectedIndex << 7));
				systemData[8] = option;
			}
			else
			{
				systemData[8] = byte.MaxValue;
			}
			// The RDP address, read as hex, goes to bytes 16–19 and the length, read as decimal,
			// goes to 20–23. If either box is empty, both fields keep their previous contents.
			if (textBox3_RDPAddr.Text != "" && textBox3_RDPLen.Text != "")
			{
				value = Convert.ToUInt32(textBox3_RDPAddr.Text, 16);
				systemData[16] = (byte)(value & 0xFF);
				systemData[17] = (byte)((value >> 8) & 0xFF);
				systemData[18] = (byte)((value >> 16) & 0xFF);
				systemData[19] = (byte)((value >> 24) & 0xFF);
				value = Convert.ToUInt32(textBox3_RDPLen.Text);
				systemData[20] = (byte)(value & 0xFF);
				systemData[21] = (byte)((value >> 8) & 0xFF);
				systemData[22] = (byte)((value >> 16) & 0xFF);
				systemData[23] = (byte)((value >> 24) & 0xFF);
			}
			// Each selection clears more high bits of byte 33: 0xFF, 0x7F, 0x3F, 0x1F, 0x0F. Any
			// other index leaves the byte unchanged.
			switch (comboBox_FlashRxMode.SelectedIndex)
			{
			case 0:
				systemData[33] = byte.MaxValue;
				break;
			case 1:
				systemData[33] = 127;
				break;
			case 2:
				systemData[33] = 63;
				break;
			case 3:
				systemData[33] = 31;
				break;
			case 4:
				systemData[33] = 15;
				break;
			}
			// Byte 35 works the same way, except that AmebaZ and the other chips swap the values
			// for indexes 0 and 1.
			switch (comboBox_FlashSpeed.SelectedIndex)
			{
			case 0:
				if (isAmebaZ)
				{
					systemData[35] = byte.MaxValue;
				}
				else
				{
					systemData[35] = 127;
				}
				break;
			case 1:
				if (isAmebaZ)
				{
					systemData[35] = 127;
				}
				else
				{
					systemData[35] = byte.MaxValue;
				}
				break;
			case 2:
				systemData[35] = 63;
				break;
			case 3:
				systemData[35] = 31;
				break;
			case 4:
				systemData[35] = 15;
				break;
			case 5:
				systemData[35] = 7;
				break;
			case 6:
				systemData[35] = 3;
				break;
			}
			switch (comboBox_FlashSize2.SelectedIndex)
			{
			case 0:
				systemData[39] = 3;
				break;
			case 1:
				systemData[39] = byte.MaxValue;
				break;
			case 2:
				systemData[39] = 15;
				break;
			case 3:
				systemData[39] = 31;
				break;
			case 4:
				systemData[39] = 63;
				break;
			case 5:
				systemData[39] = 127;
				break;
			}
			// The flash ID and status are read as hex; only their low 16 bits are stored, in bytes
			// 36–37 and 40–41.
			value = Convert.ToUInt32(textBox3_FlashID.Text, 16);
			systemData[36] = (byte)(value & 0xFF);
			systemData[37] = (byte)((value >> 8) & 0xFF);
			value = Convert.ToUInt32(textBox3_FlashStatus.Text, 16);
			systemData[40] = (byte)(value & 0xFF);
			systemData[41] = (byte)((value >> 8) & 0xFF);
			// AmebaZ packs each on-the-fly mask into one word: address & 0xFFFFFF in bits 1–24 and
			// size/4 in bits 25–31. Address 0x100000 with size 64 gives 0x200000 | (16 << 25) =
			// 0x20200000.
			if (isAmebaZ)
			{
				if (checkBox3_OTFMask1.Checked)
				{
					value = 0u;
					value |= (Convert.ToUInt32(textBox3_OTFMask1_Addr.Text, 16) & 0xFFFFFF) << 1;
					value |= (Convert.ToUInt32(textBox3_OTFMask1_Size.Text, 10) / 4 & 0x7F) << 25;
					systemData[80] = (byte)(value & 0xFF);
					systemData[81] = (byte)((value >> 8) & 0xFF);
					systemData[82] = (byte)((value >> 16) & 0xFF);
					systemData[83] = (byte)((value >> 24) & 0xFF);
				}
				if (checkBox3_OTFMask2.Checked)
				{
					value = 0u;
					value |= (Convert.ToUInt32(textBox3_OTFMask2_Addr.Text, 16) & 0xFFFFFF) << 1;
					value |= (Convert.ToUInt32(textBox3_OTFMask2_Size.Text, 10) / 4 & 0x7F) << 25;
					systemData[84] = (byte)(value & 0xFF);
					systemData[85] = (byte)((value >> 8) & 0xFF);
					systemData[86] = (byte)((value >> 16) & 0xFF);
					systemData[87] = (byte)((value >> 24) & 0xFF);
				}
			}
			else
			{
				// Chips that are neither AmebaZ nor AmebaD stop here, so their OTF mask bytes are
				// not written.
				if (!isAmebaD)
				{
					return;
				}
				if (checkBox3_OTFMask1.Checked)
				{
					value = 0u;
					// On AmebaD the mask word holds only size/4 in bits 8–15, and the full hex
					// address goes separately to bytes 88–91; mask 2 uses bytes 84–87 and 92–95.
					value |= (Convert.ToUInt32(textBox3_OTFMask1_Size.Text, 10) / 4 & 0xFF) << 8;
					systemData[80] = (byte)(value & 0xFF);
					systemData[81] = (byte)((value >> 8) & 0xFF);
					systemData[82] = (byte)((value >> 16) & 0xFF);
					systemData[83] = (byte)((value >> 24) & 0xFF);
					value = Convert.ToUInt32(textBox3_OTFMask1_Addr.Text, 16);
					systemData[88] = (byte)(value & 0xFF);
					systemData[89] = (byte)((value >> 8) & 0xFF);
					systemData[90] = (byte)((value >> 16) & 0xFF);
					systemData[91] = (byte)((value >> 24) & 0xFF);
				}
				if (checkBox3_OTFMask2.Checked)
				{
					value = 0u;
					value |= (Convert.ToUInt32(textBox3_OTFMask2_Size.Text, 10) / 4 & 0xFF) << 8;
					systemData[84] = (byte)(value & 0xFF);
					systemData[85] = (byte)((value >> 8) & 0xFF);
					systemData[86] = (byte)((value >> 16) & 0xFF);
					systemData[87] = (byte)((value >> 24) & 0xFF);
					value = Convert.ToUInt32(textBox3_OTFMask2_Addr.Text, 16);
					systemData[92] = (byte)(value & 0xFF);
					systemData[93] = (byte)((value >> 8) & 0xFF);
					systemData[94] = (byte)((value >> 16) & 0xFF);
					systemData[95] = (byte)((value >> 24) & 0xFF);
				}
			}
		}

		/// <summary>
		/// Loads up to 4096 bytes of the chosen file into systemData and refreshes the controls
		/// from it. A newly created buffer starts zero-filled, unlike generate_sysdata's 0xFF fill.
		/// A shorter file leaves the buffer's tail as it was.
		/// </summary>
		private void button3_LoadSystemData_Click(object sender, EventArgs e)
		{
			openFileDialog1.FileName = "system.bin";
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				textBox3_SystemPath.Text = openFileDialog1.FileName;
				openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
				using (Stream stream = File.Open(openFileDialog1.FileName, FileMode.Open, FileAccess.Read))
				{
					if (systemData == null)
					{
						systemData = new byte[4096];
					}
					stream.Read(systemData, 0, 4096);
					updateSystemDataOnUI();
					stream.Close();
				}
			}
		}

		/// <summary>
		/// Writes the first 4096 bytes of calibData unchanged; calibData must already hold at least
		/// that many bytes.
		/// </summary>
		private void button3_SaveCalibData_Click(object sender, EventArgs e)
		{
			saveFileDialog1.FileName = "calibration.bin";
			if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				using (BinaryWriter binaryWriter = new BinaryWriter(new FileStream(saveFileDialog1.FileName, FileMode.Create)))
				{
					binaryWriter.Write(calibData, 0, 4096);
					binaryWriter.Close();
				}
			}
		}
	}
}
