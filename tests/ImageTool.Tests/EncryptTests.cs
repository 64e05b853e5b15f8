/*
 * Checks the tool's AES code two ways: directly against the FIPS-197 AES-128 example, and through
 * the window, where an image is encrypted in ECB or CTR mode and the "-en.bin" file it writes is
 * compared with output rebuilt from the framework's AES. Encrypting prepares a window with a
 * profile, a mode, the fixed key and IV and one checked image. Each window test then clicks the
 * encrypt handler and waits for the log line before reading the file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Xunit;

namespace ImageTool.Tests
{
    public class EncryptTests
    {
        /// <summary>
        /// Reads each pair of hex digits as one byte, with no checks; an odd last character is
        /// dropped by the integer division.
        /// </summary>
        static byte[] Hex(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

        /// <summary>
        /// Encrypting types this same key into textBox_Key, so FrameworkEcb reproduces what the
        /// tool should write.
        /// </summary>
        static readonly byte[] Key = Hex("000102030405060708090A0B0C0D0E0F");

        /// <summary>AES-128 in ECB mode by the framework, the independent reference</summary>
        static byte[] FrameworkEcb(byte[] data)
        {
            // With PaddingMode.None the input must be whole 16-byte blocks or TransformFinalBlock
            // throws; callers pass 4080 bytes or counters rounded up to 16.
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                return aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Matches the signature of the private AES_set_decrypt_key so CreateDelegate can bind it
        /// to the instance; a different signature makes CreateDelegate throw.
        /// </summary>
        unsafe delegate int SetKey(byte* userKey, int bits, AESEncrypt.AES_KEY* key);

        [Fact]
        public unsafe void Aes128KnownAnswerOfFips197EncryptsAndDecrypts()
        {
            var aes = new AESEncrypt();
            byte[] plain = Hex("00112233445566778899AABBCCDDEEFF"), cipher = new byte[16], back = new byte[16];
            AESEncrypt.AES_KEY key;
            fixed (byte* pKey = Key, pPlain = plain, pCipher = cipher, pBack = back)
            {
                aes.AES_encrypt_wrap(pPlain, pCipher, 16, pKey);
                var setDecryptKey = (SetKey)Delegate.CreateDelegate(typeof(SetKey), aes,
                    typeof(AESEncrypt).GetMethod("AES_set_decrypt_key", BindingFlags.NonPublic | BindingFlags.Instance));
                // Builds the 128-bit decryption schedule; the next call is expected to return the
                // plaintext with it.
                setDecryptKey(pKey, 128, &key);
                aes.AES_ecb_encrypt_round(pCipher, pBack, 16, &key, 0);
            }
            Assert.Equal(Hex("69C4E0D86A7B0430D8CDB78070B4C55A"), cipher);
            Assert.Equal(plain, back);
        }

        static Window Encrypting(string profile, int mode, string image, string addr)
        {
            var w = new Window();
            w.OpenProfile(Files.Profile(profile));
            w.On(x =>
            {
                x.Get<ComboBox>("comboBox_EncMode").SelectedIndex = mode;
                x.Get<TextBox>("textBox_Key").Text = "000102030405060708090A0B0C0D0E0F";
                x.Get<TextBox>("textBox_IV").Text = "F0F1F2F3F4F5F6F7F8F9FAFB";
                x.Get<CheckBox>("checkBox2_Image1").Checked = true;
                x.Get<TextBox>("textBox2_Image1").Text = image;
                x.Get<TextBox>("textBox2_Addr1").Text = addr;
            });
            return w;
        }

        [Fact]
        public void EcbModePadsTheImageAndAppendsTheXorChecksum()
        {
            string image = Files.Random(1000, 7);
            // The 1000 image bytes padded with 0xFF to 4080, which is 255 whole AES blocks.
            byte[] plain = File.ReadAllBytes(image).Concat(Enumerable.Repeat((byte)0xFF, 4080 - 1000)).ToArray();
            using (var w = Encrypting("AmebaZ_NOR.rdev", 0, image, "0x08000000"))
            {
                Assert.Equal(SystemColors.WindowText, w.On(x => x.Get<TextBox>("textBox2_Image1").ForeColor));
                w.Click("button_Encrypt_Click");
                Ui.WaitFor(() => w.Text("richTextBox2").Contains("Encryption done"), "the encryption");
            }

            byte[] output = File.ReadAllBytes(image.Replace(".bin", "-en.bin"));
            byte[] checksum = new byte[4];
            // XOR by position modulo 4 over the padded plaintext, not the ciphertext: bytes 0, 4,
            // 8 and so on fold into checksum[0].
            for (int i = 0; i < plain.Length; i++)
                checksum[i % 4] ^= plain[i];
            Assert.Equal(FrameworkEcb(plain).Concat(checksum), output);
        }

        [Fact]
        public void CtrModeTakesTheCounterFromTheIvAndTheFlashAddress()
        {
            string image = Files.Random(3000, 8);
            byte[] plain = File.ReadAllBytes(image);
            using (var w = Encrypting("AmebaD_NAND.rdev", 1, image, "0x0800B000"))
            {
                w.Click("button_Encrypt_Click");
                Ui.WaitFor(() => w.Text("richTextBox2").Contains("Encryption done"), "the encryption");
            }

            // Counter blocks: IV bytes 0-11, then 00 80 0B 00 from the address, counting up big-endian
            byte[] counters = new byte[(plain.Length + 15) / 16 * 16];
            for (int block = 0; block < counters.Length / 16; block++)
            {
                Hex("F0F1F2F3F4F5F6F7F8F9FAFB").CopyTo(counters, block * 16);
                // 0x00800B00 equals the address 0x0800B000 shifted right by 4; block 2 uses
                // 0x00800B02.
                uint counter = 0x00800B00u + (uint)block;
                // Stores the counter big-endian in bytes 12 to 15, after the 12 IV bytes.
                for (int i = 0; i < 4; i++)
                    counters[block * 16 + 15 - i] = (byte)(counter >> (8 * i));
            }
            byte[] keystream = FrameworkEcb(counters);
            // For 3000 bytes the keystream covers 188 blocks (3008 bytes) but only 3000 are used:
            // the CTR output must be exactly as long as the image, with no padding or checksum.
            Assert.Equal(plain.Select((b, i) => (byte)(b ^ keystream[i])), File.ReadAllBytes(image.Replace(".bin", "-en.bin")));
        }

        [Fact]
        public void MissingImageOrEmptyAddressIsRefused()
        {
            string image = Files.Random(100, 9);
            using (var w = Encrypting("AmebaD_NAND.rdev", 1, image, ""))
            {
                w.ClickLater("button_Encrypt_Click");
                // In CTR mode an empty address gives this message; after switching to ECB with a
                // missing file, the expected message no longer mentions the address.
                Assert.Equal("Image1 file doesn't exist or you have not input the address!", Ui.Answer());
                w.On(x => x.Get<TextBox>("textBox2_Image1").Text = image + ".missing");
                w.On(x => x.Get<ComboBox>("comboBox_EncMode").SelectedIndex = 0);
                w.ClickLater("button_Encrypt_Click");
                Assert.Equal("Image1 file doesn't exist!", Ui.Answer());
            }
            // Neither refused click may write an output file.
            Assert.False(File.Exists(image.Replace(".bin", "-en.bin")));
        }
    }
}
