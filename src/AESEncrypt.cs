/*
 * Provides 128-bit AES encryption of byte buffers in ECB or CTR mode through raw pointers. Each
 * public wrapper first expands the caller's key into an AES_KEY round-key schedule with
 * AES_set_encrypt_key, then feeds 16-byte blocks to AES_encrypt, either directly or through
 * Modes.CRYPTO_ctr128_encrypt. The expanded key is created per call and lives only on the stack of
 * that call.
 */
using System;

namespace ImageTool
{
    public partial class AESEncrypt
    {
        /// <summary>
        /// Holds the expanded key. 60 words is enough for the largest AES schedule: 15 round keys
        /// of 4 words each for a 256-bit key.
        /// </summary>
        public struct AES_KEY
        {
            unsafe public fixed uint rd_key[60];
            public int rounds;
        }

        public AESEncrypt()
        {
        }

        unsafe private uint GETU32(byte* pt)
        {
            // Reads 4 bytes as a big-endian word; bytes 01 02 03 04 give 0x01020304.
            return ((uint)(*(pt)) << 24) ^ ((uint)*(pt + 1) << 16) ^ ((uint)*(pt + 2) << 8) ^ ((uint)*(pt + 3));
        }

        /// <summary>
        /// Inverse of GETU32: 0x01020304 is written back as bytes 01 02 03 04.
        /// </summary>
        unsafe private void PUTU32(byte* ct, uint st)
        {
            *(ct) = ((byte)((st) >> 24));
            *(ct + 1) = ((byte)((st) >> 16));
            *(ct + 2) = ((byte)((st) >> 8));
            *(ct + 3) = ((byte)(st));
        }

        public void memset(byte[] buf, byte val, int size)
        {
            int i;
            for (i = 0; i < size; ++i)
            {
                buf[i] = val;
            }
        }

        private String AES_options()
        {
            return "aes(partial)";
        }

        unsafe public int AES_set_encrypt_key(byte* userKey, int bits, AES_KEY* key)
        {
            return private_AES_set_encrypt_key(userKey, bits, key);
        }

        unsafe private int AES_set_decrypt_key(byte* userKey, int bits, AES_KEY* key)
        {
            return private_AES_set_decrypt_key(userKey, bits, key);
        }

        unsafe public void AES_ctr128_encrypt(byte* input, byte* output, uint length, AES_KEY* key, byte* ivec, byte* ecount_buf, uint* num)
        {
            Modes.CRYPTO_ctr128_encrypt(input, output, length, key, ivec, ecount_buf, num, new Modes.block128_f(AES_encrypt));
        }

        unsafe private void AES_ecb_encrypt(byte* cin, byte* cout, AES_KEY* key, int enc)
        {
            // Only the value 1 encrypts; any other value decrypts.
            if (1 == enc)
                AES_encrypt(cin, cout, key);
            else
                AES_decrypt(cin, cout, key);
        }

        unsafe public void AES_ecb_encrypt_round(byte* cin, byte* cout, uint len, AES_KEY* key, int enc)
        {
            // Steps 16 bytes per pass, so len 32 runs two blocks with both pointers advancing in
            // step.
            for (int i = 0; i < len; i += 16)
            {
                AES_ecb_encrypt(cin, cout, key, enc);
                cin += 16;
                cout += 16;
            }
        }

        unsafe public void AES_encrypt_wrap(byte* cin, byte* cout, uint len, byte* userKey)
        {
            AES_KEY key;
            // The key length is fixed at 128 bits, so userKey must point to at least 16 bytes.
            AES_set_encrypt_key(userKey, 128, &key);
            AES_ecb_encrypt_round(cin, cout, len, &key, 1);
        }

        unsafe public void AES_ctr128_encrypt_wrap(byte* cin, byte* cout, uint len, byte* userKey, byte* ivec)
        {
            AES_KEY key;
            byte[] ecount = new byte[16];
            uint numbuf = 0;
            // The array is pinned so that ecount_buf stays valid for the whole CTR call.
            fixed (byte* ecount_buf = &ecount[0])
            {
                memset(ecount, 0x00, 16);
                // A zeroed counter buffer and numbuf 0 make every call start from a fresh
                // keystream position at ivec.
                AES_set_encrypt_key(userKey, 128, &key);
                AES_ctr128_encrypt(cin, cout, len, &key, ivec, ecount_buf, &numbuf);
            }
        }
    }
}
