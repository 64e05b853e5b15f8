/*
 * Implements the AES block cipher on raw pointers. The static constructor builds the forward and
 * inverse S-boxes once. private_AES_set_encrypt_key expands a 128, 192 or 256-bit key into the
 * round-key words of an AES_KEY, and private_AES_set_decrypt_key reuses that expansion with the
 * round keys reversed. AES_encrypt and AES_decrypt copy one 16-byte block into a stack state and
 * run the round steps over it. Decryption needs a schedule from the decrypt setup and encryption
 * one from the encrypt setup; the two schedules are not interchangeable.
 */
using System;

namespace ImageTool
{
    /// <summary>
    /// AES block cipher core (FIPS-197): key schedules and single-block encrypt/decrypt on an AES_KEY.
    /// </summary>
    public partial class AESEncrypt
    {
        /// <summary>
        /// Filled by the static constructor; InvSbox is the inverse permutation, so
        /// InvSbox[Sbox[x]] == x for every byte x.
        /// </summary>
        private static readonly byte[] Sbox = new byte[256];
        private static readonly byte[] InvSbox = new byte[256];

        static AESEncrypt()
        {
            // S-box (FIPS-197 5.1.1): multiplicative inverse in GF(2^8), then the affine transformation.
            for (int a = 0; a < 256; a++)
            {
                int b = 0;
                // Searches every candidate for the multiplicative inverse of a. For a = 0 the loop
                // is skipped and b stays 0, so Sbox[0] = 0x63. For a = 1, b = 1 and s =
                // 0x01^0x02^0x04^0x08^0x10^0x63 = 0x7c.
                while (a != 0 && Mul((byte)a, (byte)b) != 1)
                {
                    b++;
                }
                int s = b ^ Rotl8(b, 1) ^ Rotl8(b, 2) ^ Rotl8(b, 3) ^ Rotl8(b, 4) ^ 0x63;
                Sbox[a] = (byte)s;
                InvSbox[s] = (byte)a;
            }
        }

        private static int Rotl8(int x, int n)
        {
            // The mask drops bits shifted past bit 7, e.g. Rotl8(0x81, 1) = 0x03.
            return ((x << n) | (x >> (8 - n))) & 0xff;
        }

        private static byte XTime(byte x)
        {
            // Multiplies by x in GF(2^8): shift left and, if the top bit was set, reduce by 0x1b,
            // the low byte of x^8+x^4+x^3+x+1; e.g. XTime(0x80) = 0x1b.
            return (byte)((x << 1) ^ ((x & 0x80) != 0 ? 0x1b : 0));
        }

        private static byte Mul(byte a, byte b)
        {
            byte p = 0;
            // For each set bit of b, XORs in a times the matching power of x. Mul(0x57, 0x13): p =
            // 0x57, then ^0xae, skip 0x47 and 0x8e, then ^0x07, giving 0xfe.
            for (; b != 0; b >>= 1, a = XTime(a))
            {
                if ((b & 1) != 0)
                    p ^= a;
            }
            return p;
        }

        private static uint SubWord(uint w)
        {
            return ((uint)Sbox[w >> 24] << 24) | ((uint)Sbox[(w >> 16) & 0xff] << 16) | ((uint)Sbox[(w >> 8) & 0xff] << 8) | Sbox[w & 0xff];
        }

        unsafe private int private_AES_set_encrypt_key(byte* userKey, int bits, AES_KEY* key)
        {
            // Returns -1 for null pointers, -2 for an unsupported key length and 0 on success.
            if (userKey == null || key == null)
                return -1;
            if (bits != 128 && bits != 192 && bits != 256)
                return -2;

            // 4, 6 or 8 key words give 10, 12 or 14 rounds; rd_key must hold 4 * (rounds + 1)
            // words, that is 44, 52 or 60.
            int nk = bits / 32;
            key->rounds = nk + 6;
            uint* w = key->rd_key;
            uint rcon = 0x01;
            for (int i = 0; i < nk; i++)
            {
                w[i] = GETU32(userKey + 4 * i);
            }
            for (int i = nk; i < 4 * (key->rounds + 1); i++)
            {
                uint temp = w[i - 1];
                if (i % nk == 0)
                {
                    // Every nk words the previous word is rotated left one byte, substituted, and
                    // the round constant is XORed into its top byte. rcon runs 0x01, 0x02, ...
                    // 0x80, 0x1b, 0x36.
                    temp = SubWord((temp << 8) | (temp >> 24)) ^ (rcon << 24);
                    rcon = XTime((byte)rcon);
                }
                else if (nk > 6 && i % nk == 4)
                {
                    // Reached only for 256-bit keys (nk = 8), at the middle of each group of eight
                    // words.
                    temp = SubWord(temp);
                }
                w[i] = w[i - nk] ^ temp;
            }
            return 0;
        }

        // The decrypt schedule is the encrypt schedule with the round keys in reverse order (used by the inverse cipher).
        unsafe private int private_AES_set_decrypt_key(byte* userKey, int bits, AES_KEY* key)
        {
            int ret = private_AES_set_encrypt_key(userKey, bits, key);
            if (ret != 0)
                return ret;

            uint* w = key->rd_key;
            // Swaps 4-word round keys from both ends toward the middle. With 10 rounds, keys 0 and
            // 10 swap, then 1 and 9, up to 4 and 6, while key 5 stays.
            for (int i = 0, j = 4 * key->rounds; i < j; i += 4, j -= 4)
            {
                for (int k = 0; k < 4; k++)
                {
                    uint t = w[i + k];
                    w[i + k] = w[j + k];
                    w[j + k] = t;
                }
            }
            return 0;
        }

        // The state is kept as 16 bytes in input order: byte (row r, column c) is s[4 * c + r].
        unsafe private void AddRoundKey(byte* s, uint* rk)
        {
            for (int c = 0; c < 4; c++)
            {
                // Each round-key word is XORed into one 4-byte column, using the same GETU32 load
                // as the key bytes so the byte order matches.
                PUTU32(s + 4 * c, GETU32(s + 4 * c) ^ rk[c]);
            }
        }

        unsafe private static void SubBytes(byte* s, byte[] box)
        {
            for (int i = 0; i < 16; i++)
            {
                s[i] = box[s[i]];
            }
        }

        // Row r is rotated left by r columns (right by r when inverse).
        unsafe private static void ShiftRows(byte* s, bool inverse)
        {
            // The copy is needed because the rotation reads bytes the loop would already have
            // overwritten. Row 0 never moves; forward, s[1] takes t[5], inverse, s[1] takes t[13].
            byte* t = stackalloc byte[16];
            for (int i = 0; i < 16; i++)
            {
                t[i] = s[i];
            }
            for (int c = 0; c < 4; c++)
            {
                for (int r = 1; r < 4; r++)
                {
                    s[4 * c + r] = t[4 * ((inverse ? c - r + 4 : c + r) % 4) + r];
                }
            }
        }

        unsafe private static void MixColumns(byte* s, bool inverse)
        {
            for (int c = 0; c < 4; c++, s += 4)
            {
                if (inverse)
                {
                    // InvMixColumns = MixColumns after multiplying by {04}x^2 + {05} (pre-step below).
                    byte u = XTime(XTime((byte)(s[0] ^ s[2])));
                    byte v = XTime(XTime((byte)(s[1] ^ s[3])));
                    s[0] ^= u;
                    s[1] ^= v;
                    s[2] ^= u;
                    s[3] ^= v;
                }
                // a0 saves the first byte because s[0] changes before the last line needs it, and
                // all is taken before any byte changes. s[i] ^ all ^ XTime(s[i] ^ s[i+1]) equals
                // 2*s[i] + 3*s[i+1] + s[i+2] + s[i+3].
                byte a0 = s[0];
                byte all = (byte)(s[0] ^ s[1] ^ s[2] ^ s[3]);
                s[0] ^= (byte)(all ^ XTime((byte)(s[0] ^ s[1])));
                s[1] ^= (byte)(all ^ XTime((byte)(s[1] ^ s[2])));
                s[2] ^= (byte)(all ^ XTime((byte)(s[2] ^ s[3])));
                s[3] ^= (byte)(all ^ XTime((byte)(s[3] ^ a0)));
            }
        }

        /// <summary>
        /// Encrypts one 16-byte block with an encrypt key schedule (FIPS-197 Cipher).
        /// </summary>
        unsafe public void AES_encrypt(byte* cin, byte* cout, AES_KEY* key)
        {
            // Working on a stack copy lets cin and cout point at the same block.
            byte* s = stackalloc byte[16];
            uint* rk = key->rd_key;
            for (int i = 0; i < 16; i++)
            {
                s[i] = cin[i];
            }
            AddRoundKey(s, rk);
            for (int round = 1; round <= key->rounds; round++)
            {
                SubBytes(s, Sbox);
                ShiftRows(s, false);
                // The final round omits MixColumns; round keys advance four words per round.
                if (round != key->rounds)
                    MixColumns(s, false);
                AddRoundKey(s, rk + 4 * round);
            }
            for (int i = 0; i < 16; i++)
            {
                cout[i] = s[i];
            }
        }

        /// <summary>
        /// Decrypts one 16-byte block with a decrypt key schedule (FIPS-197 InvCipher).
        /// </summary>
        unsafe public void AES_decrypt(byte* cin, byte* cout, AES_KEY* key)
        {
            byte* s = stackalloc byte[16];
            uint* rk = key->rd_key;
            for (int i = 0; i < 16; i++)
            {
                s[i] = cin[i];
            }
            // With the reversed schedule, the first key used is the last encryption round key, and
            // InvMixColumns is skipped after the final AddRoundKey.
            AddRoundKey(s, rk);
            for (int round = 1; round <= key->rounds; round++)
            {
                ShiftRows(s, true);
                SubBytes(s, InvSbox);
                AddRoundKey(s, rk + 4 * round);
                if (round != key->rounds)
                    MixColumns(s, true);
            }
            for (int i = 0; i < 16; i++)
            {
                cout[i] = s[i];
            }
        }
    }
}
