/*
 * UART download protocol (boot ROM and UART flashloader), as XModem uses it.
 * All multi-byte numbers are little-endian; sum8 = 8-bit sum (mod 256) of the bytes named.
 * Opcodes: STX 0x02, EOT 0x04, BAUDSET 0x05, ACK 0x06, NAK 0x15, XM_ERASE 0x17, XM_READ 0x20,
 *          XM_RXSTS 0x21, XM_TXSTS 0x26, XM_CHKSM 0x27, ERR 0x80 (an error reply is always ERR, code).
 *
 * Handshake:  BAUDSET, index                    -> ACK
 *             index 0 = keep the rate, n >= 1 = BaudRates[n - 1].
 * Data frame: STX, pktNo, ~pktNo, addr(4), data(1024, padded with 0xFF), sum8(addr + data)
 *                                               -> ACK | NAK | ERR, code
 *             addr is absolute: RAM (< 0x08000000) or NOR flash (0x08xxxxxx). pktNo starts at 1.
 * End:        EOT                               -> ACK
 *             In the boot ROM this starts the flashloader loaded to RAM; the idle flashloader then
 *             sends NAK every 200 ms until it receives a byte (so NAKs may precede any reply).
 * Flashloader commands; off = addr - 0x08000000, 3 bytes (4 bytes with large capacity flash):
 *   XM_ERASE, off, sizeIn4KB(4)                 -> ACK | ERR, code           (erased = 0xFF)
 *   XM_READ, off                                -> XM_READ, data(1024), sum8(data)
 *   XM_CHKSM, off, size(4)                      -> XM_CHKSM, sum32(4)
 *                                                  sum32 = sum of the LE uint32 words of size bytes from off,
 *                                                  trailing 1-3 bytes add b[i] << (8 * i)
 *   XM_RXSTS, cmd, len                          -> XM_RXSTS, status(len)     (cmd 0x05 SR1, 0x35 SR2, 0x15 SR3)
 *   XM_TXSTS, cmd, len, values(len)             -> ACK                       (cmd 0x01 SR1 [+SR2], 0x31 SR2, 0x11 SR3)
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace ImageTool
{
    /// <summary>
    /// UART download to the boot ROM and to the UART flashloader
    /// </summary>
    public class XModem
    {
        const byte STX      = 0x02;
        const byte EOT      = 0x04;
        const byte BAUDSET  = 0x05;
        const byte ACK      = 0x06;
        const byte NAK      = 0x15;

        const byte XM_ERASE = 0x17;
        const byte XM_READ  = 0x20;
        const byte XM_RXSTS = 0x21;
        const byte XM_TXSTS = 0x26;
        const byte XM_CHKSM = 0x27;

        const byte ERR      = 0x80;

        const int FrameSize = 1024;
        const int FrameOffset_Addr = 3;
        const int FrameOffset_Data = 7;
        /// <summary>
        /// Total attempts, counting the first one.
        /// </summary>
        const int RetryCnt = 3;

        const int Timeout_Handshake = 1000;
        const int Timeout_Frame = 2000;
        const int Timeout_Reply = 1000;
        /// <summary>
        /// Short, since the code is expected right after ERR.
        /// </summary>
        const int Timeout_ErrCode = 100;

        /// <summary>
        /// Baud rates selectable by BAUDSET (index + 1)
        /// </summary>
        public static readonly int[] BaudRates = { 115200, 230400, 460800, 921600, 1500000, 2000000 };

        /// <summary>
        /// Baud rate requested in the handshake
        /// </summary>
        public int baudrate;

        /// <summary>
        /// Set by the program before a flash erase (true) or read (false)
        /// </summary>
        public bool eraseflash;

        SerialPort mSerialPort;
        /// <summary>
        /// 7 header bytes, 1024 data bytes and the sum, 1032 in all. Every command builds its
        /// request here, so only one command may run at a time.
        /// </summary>
        byte[] mTxBuffer = new byte[FrameOffset_Data + FrameSize + 1];
        /// <summary>
        /// 1024 read bytes plus their sum8; status and checksum replies use the start.
        /// </summary>
        byte[] mRxBuffer = new byte[FrameSize + 1];
        byte mPacketNo = 1;

        /// <summary>
        /// Creates the downloader on the (shared) serial port
        /// </summary>
        public XModem(SerialPort port)
        {
            // The port is only used here, never opened or closed.
            mSerialPort = port;
        }

        /// <summary>
        /// Resets the packet number to 1
        /// </summary>
        public void XModemReset()
        {
            // Needed before each new download so that its first frame is numbered 1.
            mPacketNo = 1;
        }

        /// <summary>
        /// Sends BAUDSET with the index of baudrate, true when the board answers ACK
        /// </summary>
        public bool Handshake()
        {
            byte ch = 0;
            // IndexOf gives -1 for a rate not in BaudRates, so the index byte becomes 0 and the
            // board keeps its rate; 921600 sends 4.
            byte[] buf = new byte[2] { BAUDSET, (byte)(Array.IndexOf(BaudRates, baudrate) + 1) };
            for (int i = 0; i < RetryCnt; i++)
            {
                try
                {
                    // Drops stale bytes, such as idle NAKs or a late reply, so the byte read next
                    // answers this write.
                    Discard();
                    mSerialPort.Write(buf, 0, 2);
                    Stopwatch sw = Stopwatch.StartNew();
                    // Bytes other than ACK are skipped until the time is up; each read gets only
                    // the time that is left.
                    while (sw.ElapsedMilliseconds < Timeout_Handshake
                        && ReadByte(ref ch, Timeout_Handshake - (int)sw.ElapsedMilliseconds) == UErrno.OK)
                    {
                        if (ch == ACK)
                        {
                            return true;
                        }
                    }
                    // The loop then sends BAUDSET again, up to RetryCnt times.
                    Console.WriteLine("Handshake timeout");
                }
                catch (Exception e)
                {
                    Console.WriteLine("Handshake error: " + e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Sends one STX frame of 1024 bytes (data padded with 0xFF) to address
        /// </summary>
        /// <returns>UErrno.OK, a SYS_ error or the DEV_ code of an ERR reply</returns>
        public int TxFrame(uint address, byte[] data, int length)
        {
            int status = UErrno.SYS_HW;
            byte ch = 0;
            byte sum = 0;

            if (length > FrameSize)
            {
                return UErrno.SYS_PARAM;
            }
            mTxBuffer[0] = STX;
            mTxBuffer[1] = mPacketNo;
            // The complement lets the board check the number: 1 gives 0xFE.
            mTxBuffer[2] = (byte)~mPacketNo;
            PutUInt(address, FrameOffset_Addr, 4);
            Array.Copy(data, 0, mTxBuffer, FrameOffset_Data, length);
            for (int i = FrameOffset_Data + length; i < FrameOffset_Data + FrameSize; i++)
            {
                mTxBuffer[i] = 0xFF;
            }
            // The sum starts at the address, so STX and the packet numbers are left out, as in
            // sum8(addr + data).
            for (int i = FrameOffset_Addr; i < FrameOffset_Data + FrameSize; i++)
            {
                sum += mTxBuffer[i];
            }
            mTxBuffer[FrameOffset_Data + FrameSize] = sum;

            try
            {
                // Only a NAK or an unknown byte leads to a resend. A timeout, an ACK or an ERR
                // ends the loop at once, and after three NAKs the result is SYS_NAK.
                for (int i = 0; i < RetryCnt; i++)
                {
                    Discard();
                    mSerialPort.Write(mTxBuffer, 0, FrameOffset_Data + FrameSize + 1);
                    // This uses ReadByte, not ReadReply, so a NAK here counts as a rejected frame
                    // and leads to a resend.
                    status = ReadByte(ref ch, Timeout_Frame);
                    if (status != UErrno.OK)
                    {
                        Console.WriteLine("STX {0} addr=0x{1:X8} timeout", mPacketNo, address);
                        break;
                    }
                    if (ch == ACK)
                    {
                        // The number advances only on ACK, so a resent frame keeps its number;
                        // being a byte, it goes from 255 to 0.
                        mPacketNo++;
                        break;
                    }
                    else if (ch == ERR)
                    {
                        status = ReadError();
                        Console.WriteLine("STX {0} addr=0x{1:X8} error: {2}", mPacketNo, address, status);
                        break;
                    }
                    // Kept so the last failure is returned if all attempts fail.
                    status = (ch == NAK) ? UErrno.SYS_NAK : UErrno.SYS_PROTO;
                    Console.WriteLine("STX {0} addr=0x{1:X8} got 0x{2:X2}, retry", mPacketNo, address, ch);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("STX {0} addr=0x{1:X8} exception: {2}", mPacketNo, address, e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        /// <summary>
        /// Sends EOT, 0 when the board answers ACK, -1 otherwise
        /// </summary>
        public int endTrans()
        {
            byte ch = 0;
            byte[] buf = new byte[1] { EOT };
            try
            {
                for (int i = 0; i < RetryCnt; i++)
                {
                    Discard();
                    mSerialPort.Write(buf, 0, 1);
                    // ReadReply skips the NAKs an idle flashloader sends, so only a real ACK
                    // counts.
                    if (ReadReply(ref ch, Timeout_Frame) == UErrno.OK && ch == ACK)
                    {
                        return 0;
                    }
                }
                Console.WriteLine("EOT: no ACK");
            }
            catch (Exception e)
            {
                Console.WriteLine("EOT exception: " + e.Message);
            }
            return -1;
        }

        /// <summary>
        /// Sum of the 32-bit words of len bytes of flash from addr (0 on failure)
        /// </summary>
        public uint Checksum(uint addr, uint len, bool largeCapacity)
        {
            byte ch = 0;
            mTxBuffer[0] = XM_CHKSM;
            // The size is the opcode byte plus a 3 or 4 byte offset; the 4-byte length follows.
            int size = 1 + PutOffset(addr, largeCapacity, 1);
            PutUInt(len, size, 4);
            try
            {
                Discard();
                mSerialPort.Write(mTxBuffer, 0, size + 4);
                // Waits 5 s plus 1 ms per KB, so 1 MB gets 6024 ms.
                if (ReadReply(ref ch, 5000 + (int)(len / 1024)) == UErrno.OK)
                {
                    if (ch == XM_CHKSM && ReadBuffer(mRxBuffer, 0, 4, Timeout_Reply) == UErrno.OK)
                    {
                        // BitConverter uses host byte order; the value on the wire is
                        // little-endian.
                        return BitConverter.ToUInt32(mRxBuffer, 0);
                    }
                    // Logs the board's error code after ERR, or else the unexpected byte.
                    Console.WriteLine("XM_CHKSM addr=0x{0:X8} len=0x{1:X8} fail: {2}", addr, len, ch == ERR ? ReadError() : ch);
                }
                else
                {
                    Console.WriteLine("XM_CHKSM addr=0x{0:X8} len=0x{1:X8} timeout", addr, len);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("XM_CHKSM addr=0x{0:X8} len=0x{1:X8} exception: {2}", addr, len, e.Message);
            }
            return 0;
        }

        /// <summary>
        /// Erases sizeIn4KB 4 KB sectors of flash from addr
        /// </summary>
        public bool EraseFlash(uint addr, uint sizeIn4KB, bool largeCapacity)
        {
            byte ch = 0;
            mTxBuffer[0] = XM_ERASE;
            int size = 1 + PutOffset(addr, largeCapacity, 1);
            PutUInt(sizeIn4KB, size, 4);
            try
            {
                Discard();
                mSerialPort.Write(mTxBuffer, 0, size + 4);
                // 1 s, extended by 25 ms per 4 KB
                if (ReadReply(ref ch, 1000 + (int)sizeIn4KB * 25) == UErrno.OK)
                {
                    if (ch == ACK)
                    {
                        return true;
                    }
                    Console.WriteLine("XM_ERASE addr=0x{0:X8} size=0x{1:X4} fail: {2}", addr, sizeIn4KB, ch == ERR ? ReadError() : ch);
                }
                else
                {
                    Console.WriteLine("XM_ERASE addr=0x{0:X8} size=0x{1:X4} timeout", addr, sizeIn4KB);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("XM_ERASE addr=0x{0:X8} size=0x{1:X4} exception: {2}", addr, sizeIn4KB, e.Message);
            }
            return false;
        }

        /// <summary>
        /// Reads sizeInKB KB of flash from addr into file
        /// </summary>
        public bool ReadFlash(uint addr, uint sizeInKB, string file, bool largeCapacity)
        {
            int status = UErrno.SYS_HW;
            byte ch = 0;
            try
            {
                // An existing file is truncated. On a failure the blocks read so far stay in it.
                using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    // One 1 KB block per request; a sizeInKB of 0 leaves an empty file.
                    for (uint k = 0; k < sizeInKB; k++, addr += FrameSize)
                    {
                        mTxBuffer[0] = XM_READ;
                        int size = 1 + PutOffset(addr, largeCapacity, 1);
                        for (int i = 0; i < RetryCnt; i++)
                        {
                            // Cleared on every attempt so that the ERR check below reacts only to
                            // this attempt's reply.
                            ch = 0;
                            Discard();
                            mSerialPort.Write(mTxBuffer, 0, size);
                            status = ReadReply(ref ch, Timeout_Reply);
                            if (status == UErrno.OK)
                            {
                                if (ch == XM_READ)
                                {
                                    status = ReadBuffer(mRxBuffer, 0, FrameSize + 1, Timeout_Frame);
                                    // The 1025th byte must equal the 8-bit sum of the 1024 data
                                    // bytes.
                                    if (status == UErrno.OK && Sum8(mRxBuffer, FrameSize) != mRxBuffer[FrameSize])
                                    {
                                        status = UErrno.SYS_CHK;
                                    }
                                }
                                else
                                {
                                    status = (ch == ERR) ? ReadError() : UErrno.SYS_PROTO;
                                }
                            }
                            if (status == UErrno.OK)
                            {
                                break;
                            }
                            Console.WriteLine("XM_READ addr=0x{0:X8} fail: {1}", addr, status);
                            // The board reported an error, so the same request is not sent again.
                            if (ch == ERR)
                            {
                                break;
                            }
                        }
                        if (status != UErrno.OK)
                        {
                            return false;
                        }
                        // Only the data is written; the sum byte is left out.
                        fs.Write(mRxBuffer, 0, FrameSize);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("XM_READ addr=0x{0:X8} exception: {1}", addr, e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the NOR status register(s) of cmd; status gets the first byte
        /// </summary>
        public int ReadStatusRegister(ref byte status, byte cmd, byte len)
        {
            int eStatus = UErrno.SYS_HW;
            byte ch = 0;
            mTxBuffer[0] = XM_RXSTS;
            mTxBuffer[1] = cmd;
            mTxBuffer[2] = len;
            try
            {
                Discard();
                mSerialPort.Write(mTxBuffer, 0, 3);
                eStatus = ReadReply(ref ch, Timeout_Reply);
                if (eStatus == UErrno.OK)
                {
                    if (ch == XM_RXSTS)
                    {
                        eStatus = ReadBuffer(mRxBuffer, 0, len, Timeout_Reply);
                        if (eStatus == UErrno.OK)
                        {
                            // status is set only on success; otherwise the caller's value stays
                            // unchanged.
                            status = mRxBuffer[0];
                        }
                    }
                    else
                    {
                        eStatus = (ch == ERR) ? ReadError() : UErrno.SYS_PROTO;
                    }
                }
                if (eStatus != UErrno.OK)
                {
                    Console.WriteLine("XM_RXSTS cmd={0:X2} len={1} fail: {2}", cmd, len, eStatus);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("XM_RXSTS cmd={0:X2} len={1} exception: {2}", cmd, len, e.Message);
                eStatus = UErrno.SYS_HW;
            }
            return eStatus;
        }

        /// <summary>
        /// Writes len bytes of values to the NOR status register(s) of cmd
        /// </summary>
        public int WriteStatusRegister(byte cmd, byte len, byte[] values)
        {
            int eStatus = UErrno.SYS_HW;
            byte ch = 0;
            mTxBuffer[0] = XM_TXSTS;
            mTxBuffer[1] = cmd;
            mTxBuffer[2] = len;
            try
            {
                // values must hold len bytes, or the copy throws and SYS_HW is returned.
                Array.Copy(values, 0, mTxBuffer, 3, len);
                Discard();
                mSerialPort.Write(mTxBuffer, 0, 3 + len);
                eStatus = ReadReply(ref ch, Timeout_Reply);
                if (eStatus == UErrno.OK && ch != ACK)
                {
                    eStatus = (ch == ERR) ? ReadError() : UErrno.SYS_PROTO;
                }
                if (eStatus != UErrno.OK)
                {
                    Console.WriteLine("XM_TXSTS cmd={0:X2} len={1} fail: {2}", cmd, len, eStatus);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("XM_TXSTS cmd={0:X2} len={1} exception: {2}", cmd, len, e.Message);
                eStatus = UErrno.SYS_HW;
            }
            return eStatus;
        }

        void Discard()
        {
            mSerialPort.DiscardInBuffer();
            mSerialPort.DiscardOutBuffer();
        }

        // Writes the little-endian value into mTxBuffer at index
        void PutUInt(uint value, int index, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Least significant byte first: 0x08001000 gives 00 10 00 08.
                mTxBuffer[index + i] = (byte)(value >> (8 * i));
            }
        }

        // Writes the flash offset of addr into mTxBuffer at index, returns its size
        int PutOffset(uint addr, bool largeCapacity, int index)
        {
            int count = largeCapacity ? 4 : 3;
            // A 3-byte offset covers 16 MB of flash; large capacity flash needs 4 bytes.
            PutUInt(addr - UBurn.FLASH_BASE_ADDR, index, count);
            return count;
        }

        static byte Sum8(byte[] buf, int size)
        {
            byte sum = 0;
            for (int i = 0; i < size; i++)
            {
                sum += buf[i];
            }
            return sum;
        }

        // Polls for one byte until the timeout ends (the port's ReadTimeout is not used)
        int ReadByte(ref byte ch, int timeoutInMilliseconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (true)
            {
                if (mSerialPort.BytesToRead > 0)
                {
                    // -1 means the end of the stream; the loop then goes on polling until the time
                    // is up.
                    int raw = mSerialPort.ReadByte();
                    if (raw >= 0)
                    {
                        ch = (byte)raw;
                        return UErrno.OK;
                    }
                }
                // The time check comes after the read attempt, so a zero or negative remaining
                // time from ReadReply still takes a byte that is already waiting.
                if (sw.ElapsedMilliseconds >= timeoutInMilliseconds)
                {
                    return UErrno.SYS_TIMEOUT;
                }
                Thread.Sleep(1);
            }
        }

        // Reads the first byte of a reply, skipping the NAKs of an idle flashloader
        int ReadReply(ref byte ch, int timeoutInMilliseconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            int status;
            do
            {
                status = ReadByte(ref ch, timeoutInMilliseconds - (int)sw.ElapsedMilliseconds);
            }
            while (status == UErrno.OK && ch == NAK && sw.ElapsedMilliseconds < timeoutInMilliseconds);
            // A run of NAKs that lasts until the time is up is idle noise, not an answer, so it
            // counts as a timeout.
            if (status == UErrno.OK && ch == NAK)
            {
                status = UErrno.SYS_TIMEOUT;
            }
            return status;
        }

        // Reads size bytes; SerialPort.Read may return fewer, so loop until done or the timeout ends
        int ReadBuffer(byte[] buf, int offset, int size, int timeoutInMilliseconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (size > 0)
            {
                int n = mSerialPort.BytesToRead;
                if (n > 0)
                {
                    // Read may return fewer bytes than asked, so the offset and the count move by
                    // n.
                    n = mSerialPort.Read(buf, offset, Math.Min(n, size));
                    offset += n;
                    size -= n;
                }
                else if (sw.ElapsedMilliseconds >= timeoutInMilliseconds)
                {
                    return UErrno.SYS_TIMEOUT;
                }
                else
                {
                    Thread.Sleep(1);
                }
            }
            return UErrno.OK;
        }

        // Reads the code after ERR
        int ReadError()
        {
            byte code = 0;
            // The board's code is returned as the status; if no code follows ERR, SYS_PROTO is
            // returned.
            return (ReadByte(ref code, Timeout_ErrCode) == UErrno.OK) ? code : UErrno.SYS_PROTO;
        }
    }
}
