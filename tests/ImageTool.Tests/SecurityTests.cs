/*
 * Checks the Security tab of the main window: Ed25519 key pairs derived from a fixed seed, the MD5
 * of the public key, signing an image, and refusal of bad input. Each test opens a window with a
 * device profile and the seed already typed, then presses the tab's buttons through reflection.
 * Handlers that open a file dialog or message box are started with ClickLater and answered through
 * Ui, since a modal dialog would block a plain Click. Results are checked against the window's
 * text boxes, against the saved file's bytes, and by verifying the signature with BouncyCastle.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Org.BouncyCastle.Math.EC.Rfc8032;
using Xunit;

namespace ImageTool.Tests
{
    /// <summary>Security tab, through the SB.exe stand-in that the build puts beside the program</summary>
    public class SecurityTests
    {
        const string Seed = "9D61B19DEFFD5A60BA844AF492EC2CC44449C5697B326919703BAC031CAE7F60"; // RFC 8032 test 1
        const string PublicKey = "D75A980182B10AB7D54BFED3C964073A0EE172F3DAA62325AF021A68F707511A";

        /// <summary>
        /// Turns each pair of hex digits into one byte, e.g. "9D61" gives { 0x9D, 0x61 }; a
        /// trailing odd digit is dropped.
        /// </summary>
        static byte[] Hex(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

        static Window SecurityWindow(string profile = "AmebaZ_NOR.rdev")
        {
            // The current directory is set to the test assembly's folder before the window is
            // created, so the Security tab's actions run from there.
            Environment.CurrentDirectory = Window.Folder;
            var w = new Window();
            w.OpenProfile(Files.Profile(profile));
            w.SetText("richTextBox4_Seed", Seed);
            return w;
        }

        [Fact]
        public void KeypairFromTheSeedIsSavedAndLoadedBack()
        {
            // Files.Random(0, 0) creates an empty file in a fresh temp folder; only that folder is
            // used here.
            string path = Path.Combine(Path.GetDirectoryName(Files.Random(0, 0)), "keypair.txt");
            using (var w = SecurityWindow())
            {
                w.Click("button4_GenKeypair_Click");
                Assert.Equal(PublicKey, w.Text("richTextBox4_PublicKey"));
                // The private key box holds the seed's hex followed by the public key's hex.
                Assert.Equal(Seed + PublicKey, w.Text("richTextBox4_PrivateKey"));
                w.ClickLater("button4_SaveKeypair_Click");
                Ui.AnswerFile(path);
            }
            // A new Window deletes the saved settings and opens no profile, so the keys it shows
            // can only have come from the loaded file.
            using (var w = new Window())
            {
                w.ClickLater("button4_LoadKeypair_Click");
                Ui.AnswerFile(path);
                Assert.Equal(PublicKey, w.Text("richTextBox4_PublicKey"));
                Assert.Equal(Seed + PublicKey, w.Text("richTextBox4_PrivateKey"));
            }
        }

        [Fact]
        public void PublicKeyMd5()
        {
            using (var w = SecurityWindow())
            {
                w.Click("button4_GenKeypair_Click");
                w.Click("button4_CalMD5_Click");
                using (MD5 md5 = MD5.Create())
                    Assert.Equal(BitConverter.ToString(md5.ComputeHash(Hex(PublicKey))).Replace("-", ""), w.Text("richTextBox4_MD5"));
            }
        }

        [Theory]
        [InlineData("AmebaZ_NOR.rdev")]
        [InlineData("AmebaD_NAND.rdev")]
        public void SignedImageHoldsASignatureThatVerifiesOverTheRange(string profile)
        {
            string image = Files.Random(3001, 11);
            byte[] data = File.ReadAllBytes(image);
            string signed = image.Replace(".bin", "-new.bin");
            using (var w = SecurityWindow(profile))
            {
                w.Click("button4_GenKeypair_Click");
                w.ClickLater("button4_Browse_Click");
                Ui.AnswerFile(image);
                // The length shown is the file size minus the 0x20-byte header, in lowercase hex:
                // 3001 - 32 = 2969 = "b99".
                Assert.Equal((3001 - 0x20).ToString("x"), w.Text("textBox4_len"));
                w.Click("button4_GenSig_Click");
                w.ClickLater("button4_SaveImage_Click");
                Ui.AnswerFile(signed);
            }

            byte[] output = File.ReadAllBytes(signed);
            // 3001 rounded up to a multiple of 4 is 3004.
            uint total = 0x08000000 + 3004; // the image's end, 4-byte aligned
            Assert.Equal(total, BitConverter.ToUInt32(output, 16));
            Assert.Equal(data.Take(16), output.Take(16));
            // Only bytes 16 to 19 of the original image are rewritten; bytes 20 to 3000 are
            // compared unchanged.
            Assert.Equal(data.Skip(20), output.Skip(20).Take(3001 - 20));
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF }, output.Skip(3001).Take(3));
            byte[] signature = output.Skip(output.Length - 64).ToArray();
            if (profile.StartsWith("AmebaZ"))
            {
                // For AmebaZ, after the padding come four little-endian words (signed start
                // 0x08000020, signed length 2969, then two all-ones words), then the public key
                // and the 64-byte signature, 3116 bytes in all.
                Assert.Equal(new uint[] { 0x08000020, 3001 - 0x20, 0xFFFFFFFF, 0xFFFFFFFF },
                    Enumerable.Range(0, 4).Select(i => BitConverter.ToUInt32(output, 3004 + i * 4)));
                Assert.Equal(Hex(PublicKey), output.Skip(3004 + 16).Take(32));
                Assert.Equal(3004 + 16 + 32 + 64, output.Length);
            }
            else
            {
                // For AmebaD the same 48 bytes are all 0xFF, which gives the same 3116-byte total.
                Assert.True(output.Skip(3004).Take(48).All(b => b == 0xFF));
                Assert.Equal(3004 + 48 + 64, output.Length);
            }
            // The signature covers the input file's bytes from 0x20 to its end, so rewriting bytes
            // 16 to 19 leaves it valid; starting one byte earlier must fail, which pins the start
            // at 0x20.
            Assert.True(Ed25519.Verify(signature, 0, Hex(PublicKey), 0, data, 0x20, 3001 - 0x20));
            Assert.False(Ed25519.Verify(signature, 0, Hex(PublicKey), 0, data, 0x1F, 3001 - 0x20));
        }

        [Fact]
        public void BadSeedSmallImageAndKeylessFileAreRefused()
        {
            string keyless = Path.Combine(Path.GetDirectoryName(Files.Random(0, 0)), "keypair.txt");
            File.WriteAllText(keyless, "nothing here\n");
            using (var w = SecurityWindow())
            {
                // "XYZ" is not a valid seed, so no key pair is made and the key boxes stay empty.
                w.SetText("richTextBox4_Seed", "XYZ");
                w.ClickLater("button4_GenKeypair_Click");
                Assert.Equal("Error: Seed format error\n", Ui.Answer());

                w.ClickLater("button4_Browse_Click");
                // 0x1F bytes is one byte below the 0x20-byte minimum.
                Ui.AnswerFile(Files.Random(0x1F, 1));
                Assert.Equal("The size of image file can't be less than 0x20 bytes!", Ui.Answer());
                Assert.Equal("", w.Text("textBox4_image"));

                w.ClickLater("button4_LoadKeypair_Click");
                Ui.AnswerFile(keyless);
                Assert.Equal("Load key fail. Key format error.\n", Ui.Answer());
                // The keys stay empty after the failed load, because the earlier bad seed filled
                // nothing.
                Assert.Equal("", w.Text("richTextBox4_PublicKey"));
                Assert.Equal("", w.Text("richTextBox4_PrivateKey"));
            }
        }
    }
}
