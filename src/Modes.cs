namespace ImageTool
{
    /// <summary>
    /// Block cipher modes of operation (OpenSSL's modes API).
    /// </summary>
    public class Modes
    {
        /// <summary>
        /// Encrypts one 16-byte block with the given key schedule.
        /// </summary>
        public unsafe delegate void block128_f(byte* input, byte* output, AESEncrypt.AES_KEY* key);

        /// <summary>
        /// CTR mode: XORs input with the keystream block(ivec), block(ivec + 1), ...; ivec is a 128-bit big-endian
        /// counter. *num is the position inside the current keystream block ecount_buf, so calls can be chained.
        /// </summary>
        public static unsafe void CRYPTO_ctr128_encrypt(byte* input, byte* output, uint len, AESEncrypt.AES_KEY* key, byte* ivec, byte* ecount_buf, uint* num, block128_f block)
        {
            uint n = *num;
            while (len-- > 0)
            {
                if (n == 0)
                {
                    block(ivec, ecount_buf, key);
                    ctr128_inc(ivec);
                }
                *output++ = (byte)(*input++ ^ ecount_buf[n]);
                n = (n + 1) % 16;
            }
            *num = n;
        }

        private static unsafe void ctr128_inc(byte* counter)
        {
            for (int i = 15; i >= 0; i--)
            {
                if (++counter[i] != 0)
                    break;
            }
        }
    }
}
