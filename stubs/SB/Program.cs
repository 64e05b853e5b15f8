// Stand-in for the maker's SB.exe (secure boot helper), which cannot be had. Written from ImageTool's callers in
// ImageTool.Sec.cs (button4_GenKeypair_Click, button4_GenSig_Click, button4_CalMD5_Click): it prints the labels they
// search for, each followed by a newline and the hex value, and on any error a one-line "Error: ..." message.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Org.BouncyCastle.Math.EC.Rfc8032;

namespace SB
{
    /// <summary>
    /// Command line: "key [seed]", "signature image offset length privatekey", "md5 publickey" (all values in hex).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            try
            {
                string cmd = args.Length > 0 ? args[0] : string.Empty;
                if (cmd == "key")
                {
                    byte[] seed = new byte[Ed25519.SecretKeySize];
                    if (args.Length > 1 && args[1] != string.Empty)
                    {
                        seed = ParseHex(args[1], Ed25519.SecretKeySize, "seed");
                    }
                    else
                    {
                        using (var rng = RandomNumberGenerator.Create())
                        {
                            rng.GetBytes(seed);
                        }
                    }
                    byte[] pub = new byte[Ed25519.PublicKeySize];
                    Ed25519.GeneratePublicKey(seed, 0, pub, 0);
                    Console.Write("public key:\n" + ToHex(pub) + "\nprivate key:\n" + ToHex(seed.Concat(pub).ToArray()) + "\n");
                }
                else if (cmd == "signature" && args.Length == 5)
                {
                    if (!File.Exists(args[1]))
                    {
                        throw new ArgumentException("image file not found: " + args[1]);
                    }
                    byte[] image = File.ReadAllBytes(args[1]);
                    long offset = ParseNumber(args[2], "offset");
                    long length = ParseNumber(args[3], "length");
                    byte[] key = ParseHex(args[4], Ed25519.SecretKeySize + Ed25519.PublicKeySize, "private key");
                    if (offset > image.Length)
                    {
                        throw new ArgumentException("offset is beyond the end of the image");
                    }
                    int count = (int)Math.Min(length, image.Length - offset);
                    byte[] sig = new byte[Ed25519.SignatureSize];
                    Ed25519.Sign(key, 0, image, (int)offset, count, sig, 0);
                    Console.Write("Signature:\n" + ToHex(sig) + "\n");
                }
                else if (cmd == "md5" && args.Length == 2)
                {
                    byte[] pub = ParseHex(args[1], Ed25519.PublicKeySize, "public key");
                    using (var md5 = MD5.Create())
                    {
                        Console.Write("MD5:\n" + ToHex(md5.ComputeHash(pub)) + "\n");
                    }
                }
                else
                {
                    throw new ArgumentException("usage: SB.exe key [seed] | signature <image> <offset> <length> <private key> | md5 <public key>");
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Write("Error: " + ex.Message.Replace("\r", " ").Replace("\n", " ") + "\n");
                return 1;
            }
        }

        /// <summary>
        /// Parses a hex string of exactly size bytes.
        /// </summary>
        private static byte[] ParseHex(string hex, int size, string name)
        {
            if (hex.Length != size * 2 || !hex.All(Uri.IsHexDigit))
            {
                throw new ArgumentException(name + " must be " + size * 2 + " hex characters");
            }
            return Enumerable.Range(0, size).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        /// <summary>
        /// Parses a hex number, with or without 0x.
        /// </summary>
        private static long ParseNumber(string hex, string name)
        {
            if (hex.StartsWith("0x") || hex.StartsWith("0X"))
            {
                hex = hex.Substring(2);
            }
            if (hex == string.Empty || hex.Length > 8 || !hex.All(Uri.IsHexDigit))
            {
                throw new ArgumentException(name + " must be a hex number");
            }
            return Convert.ToInt64(hex, 16);
        }

        private static string ToHex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", string.Empty);
        }
    }
}
