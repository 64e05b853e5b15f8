using System.IO;

namespace ImageTool
{
    /// <summary>
    /// OTA header defined in Flash
    /// </summary>
    public class ota_header
    {
        private byte[] label;
        private uint header_len;  //16Byte partition table + 8Byte OTA header
        private uint check_sum; //file checksum
        private uint image_len;
        private uint offset;  //default 0
        private uint flash_addr;

        /// <summary>
        /// The label is expected to be at most 4 bytes; shorter labels are padded with zeros when
        /// written.
        /// </summary>
        public ota_header(byte[] label, uint ilen, uint addr, uint sum)
        {
            this.label = label;
            image_len = ilen;
            flash_addr = addr;
            check_sum = sum;
            // The header length is always 24, whatever the label.
            header_len = 24;            
        }

        /// <summary>
        /// OTA image length
        /// </summary>
        public uint Image_len
        {
            get { return image_len; }
        }

        /// <summary>
        /// Store offset
        /// </summary>
        public uint Offset
        {
            // Write-only. If it is never set, store_to_file writes 0.
            set { this.offset = value; }
        }

        /// <summary>
        /// Header length
        /// </summary>
        public uint Header_len
        {
            get { return header_len; }
        }

        /// <summary>
        /// Store OTA header in .bin file
        /// </summary>
        /// <param name="bw"></param>
        public void store_to_file(BinaryWriter bw)
        {
            // A 3-byte label gives one padding byte; a label of 4 or more bytes gets none.
            int left = 4 - label.Length;

            //Write label
            bw.Write(label);
            //Align 4Byte
            for (; left > 0; left--)
            {
                bw.BaseStream.WriteByte(0);
            }

            //Write OTA header
            bw.Write(header_len);
            bw.Write(check_sum);
            bw.Write(image_len);
            bw.Write(offset);
            bw.Write(flash_addr);
        }
    }
}
