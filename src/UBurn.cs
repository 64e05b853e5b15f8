/*
 * Talks to a flash loader on a target device over one SerialPort. It opens the port and
 * handshakes, queries device and flash geometry, then sends commands that begin with an opcode
 * byte and reads one-byte replies: ACK, NAK, ERR followed by an error code, or the echoed opcode
 * followed by a payload. Query must succeed before page transfers, reads or the NAND address
 * helpers run, because they read the boot media type and the page and block sizes from
 * mDeviceInfo. Commands build their frames in the shared mTxBuffer and most payloads land in
 * mRxBuffer, so calls on one instance must not run concurrently. Transfer numbers its data packets
 * with mStxPacketNo, which Reset restarts.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using System.Diagnostics;

using RtkUtils;

namespace ImageTool
{
    /// <summary>
    /// Command methods send one request and wait for its reply before returning. Most retry on a
    /// timeout or an unexpected reply byte, up to RequestRetryCnt or half of it, and discard both
    /// port buffers before each attempt so that stale bytes from an earlier exchange are not read
    /// as the reply.
    /// </summary>
    public class UBurn
    {
        // Basic Define
        const byte STX      = 0x02;
        /// <summary>
        /// Framing bytes: BAUDSET opens the handshake, EOT is sent by EndTransfer, ACK and NAK are
        /// one-byte replies, and ESC is the abort byte sent by Cancel.
        /// </summary>
        const byte EOT      = 0x04;
        const byte BAUDSET  = 0x05;
        const byte ACK      = 0x06;
        const byte NAK      = 0x15;
        const byte ESC      = 0x1B;

        // User Command
        const byte XM_ERASE = 0x17;
        /// <summary>
        /// XM_ opcodes are the NOR commands. Their address fields are byte offsets from
        /// FLASH_BASE_ADDR.
        /// </summary>
        const byte XM_READ  = 0x20;
        const byte XM_RXSTS = 0x21;
        const byte XM_TXSTS = 0x26;
        const byte XM_CHKSM = 0x27;

        // Response
        const byte ERR      = 0x80;

        // Query Command
        const byte QUERY    = 0x81;

        // Post Action/Next Operaton
        const byte NEXTOP   = 0x82;

        // Debug Command
        const byte DM_ERASE = 0x83;
        /// <summary>
        /// DM_ opcodes are the NAND commands. Their address fields carry page indices from
        /// NAND_GetPageAddress or NAND_GetBlockAlignedPageAddress. DM_RXSTS and DM_TXSTS are the
        /// exception: they carry a register command byte and a one-byte register address.
        /// </summary>
        const byte DM_READ  = 0x84;
        const byte DM_CHKBAD = 0x85;
        const byte DM_MKBAD = 0x86;
        const byte DM_RXSTS = 0x87;
        const byte DM_TXSTS = 0x88;
        const byte DM_CHKSM = 0x89;
        const byte DM_CHKBLK = 0x8A;

        // SOC OTP Commands
        const byte OTP_RRAW = 0x56;
        /// <summary>
        /// The RAW pair backs the OtpRead/WritePhysicalMap wrappers and the MAP pair backs the
        /// logical-map wrappers. All four go through OtpReadMap or OtpWriteMap.
        /// </summary>
        const byte OTP_WRAW = 0x57;
        const byte OTP_RMAP = 0x60;
        const byte OTP_WMAP = 0x61;

        // Retry
        const int RequestRetryCnt = 6;

        // QUERY payload size
        const int QueryPayloadSize = 129;

        // Flash Related
        public const int PageSize1KB = 0x400;
        /// <summary>
        /// Page sizes the reply parser accepts: NOR reads are accepted only with 1 KB pages, and
        /// NAND reads only with 2 KB or 4 KB pages (see ReceiveData).
        /// </summary>
        public const int PageSize2KB = 0x800;
        public const int PageSize4KB = 0x1000;

        const int PayloadExtraSize = 8;

        // NAND page status
        public const byte NAND_PAGE_STATUS_MASK = 0b_00000011;
        /// <summary>
        /// Two-bit page health values selected by NAND_PAGE_STATUS_MASK, ordered from OK (0) up to
        /// FATAL (3).
        /// </summary>
        public const byte NAND_PAGE_STATUS_OK = 0b_00000000;
        public const byte NAND_PAGE_STATUS_WARN = 0b_00000001;
        public const byte NAND_PAGE_STATUS_ERROR = 0b_00000010;
        public const byte NAND_PAGE_STATUS_FATAL = 0b_00000011;

        /// <summary>
        /// Callers pass absolute addresses. The NOR commands and the NAND page conversion subtract
        /// this base first, so 0x0800_1000 becomes offset 0x1000.
        /// </summary>
        public const uint FLASH_BASE_ADDR = 0x0800_0000;

        // Configurations that request fashloader
        // - bit0-1: NFTL tolerance level when bit flips detected
        public const uint CFG_NAND_BITFLIP_FAIL_LEVEL_MASK = 0b_00000011;
        /// <summary>
        /// Bits 0-1 choose at which page status level a bit flip counts as failure. Values must
        /// stay within CFG_NAND_BITFLIP_FAIL_LEVEL_MASK when combined with the erase-strategy bits
        /// below.
        /// </summary>
        public const uint CFG_NAND_BITFLIP_FAIL_AT_ERROR = 0b_00000000;
        public const uint CFG_NAND_BITFLIP_FAIL_AT_FATAL = 0b_00000001;
        // - bit2-3: NFTL erase pattern
        public const uint CFG_FLASH_ERASE_STRATEGY_MASK = 0b_0000_1100;
        public const uint CFG_FLASH_ERASE_BEFORE_WRITE = 0b_0000_0000;
        public const uint CFG_FLASH_ERASE_AT_WRITE = 0b_0000_0100;

        // NEXTOP code
        public const byte NEXTOP_NONE = 0;
        /// <summary>
        /// Opcode values for NextOperation. Handshake sends NEXTOP_RESET_WITH_DOWNLOAD_MODE when it
        /// finds the loader already running.
        /// </summary>
        public const byte NEXTOP_HOLD_ON = 1;
        public const byte NEXTOP_RESET = 2;
        public const byte NEXTOP_RESET_WITH_DOWNLOAD_MODE = 3;

        // Flashloader Timeout Settings
        const int Timeout_Default = 100;
        /// <summary>
        /// Millisecond budgets for the polling ReadByte helper, which checks every 10 ms, so 100
        /// allows about ten polls for the first reply byte.
        /// </summary>
        const int Timeout_NorEraseBlock = 100;
        const int Timeout_NorReadPage = 100;
        const int Timeout_NorWritePage = 100;
        const int Timeout_NandEraseBlock = 100;
        const int Timeout_NandReadPage = 100;
        const int Timeout_NandWritePage = 100;

        // Flashloader Data Structure
        const int BufferSize = 0x1008;

        /// <summary>
        /// Timeouts of the blocking SerialPort calls: mSerialPort.ReadByte, Read inside ReadBuffer,
        /// and Write. When one of them runs out it throws TimeoutException rather than returning a
        /// status.
        /// </summary>
        const int RxTimeout = 10000;
        const int TxTimeout = 10000;

        /// <summary>
        /// STX data packet layout: STX opcode, packet number and its bitwise complement at bytes
        /// 1-2, a little-endian 4-byte address at bytes 3-6, page data from byte 7, then one
        /// checksum byte. BufferSize 0x1008 (4104) holds the largest packet: 7 + 4096 + 1.
        /// </summary>
        const int StxOffset_Opcode = 0;
        const int StxOffset_PacketNo = 1;
        const int StxOffset_Addr = 3;
        const int StxOffset_Data = 7;

        // XM_CHECKSUM | XM_WRITE
        const int StxAddrLen = 4;
        /// <summary>
        /// Header (7 bytes) plus trailing checksum (1 byte) around the page data of an STX packet.
        /// </summary>
        const int StxPacketBaseLen = 8;
        /// <summary>
        /// Fills the part of the page slot that the caller's data does not cover, so a short final
        /// chunk is still sent as a full page.
        /// </summary>
        const byte StxPaddingByte = 0xFF;

        /// <summary>
        /// Byte offsets inside the 129-byte QUERY payload. Multi-byte fields are little-endian.
        /// </summary>
        const int QueryInfoOffset_DID = 0;
        const int QueryInfoOffset_ImageType = 2;
        const int QueryInfoOffset_CmdSetVersion = 4;
        const int QueryInfoOffset_BootMediaType = 6;
        const int QueryInfoOffset_FlashMID = 7;
        const int QueryInfoOffset_FlashDID = 8;
        const int QueryInfoOffset_FlashMFG = 10;
        const int QueryInfoOffset_FlashModel = 22;

        /// <summary>
        /// Flash geometry fields. The trailing comments give the width of each field, and Query
        /// assembles them byte by byte.
        /// </summary>
        const int QueryInfoOffset_FlashPageSize = 42; // 4B uint32
        const int QueryInfoOffset_FlashOobSize = 46; // 2B uint16
        const int QueryInfoOffset_FlashPagesPerBlock = 48; // 4B uint32
        const int QueryInfoOffset_FlashBlocksPerLun = 52; // 4B uint32
        const int QueryInfoOffset_FlashLunsPerTarget = 56; // 1B uint8

        const int QueryInfoOffset_FlashMaxBadBlocksPerLun = 57; // 2B uint16
        const int QueryInfoOffset_FlashReqHostEccLevel = 59; // 1B uint8
        const int QueryInfoOffset_FlashTargets = 60; // 1B uint8
        const int QueryInfoOffset_FlashCapacity = 61; // 4B uint32
        /// <summary>
        /// VerifyChecksum compares this byte with the 8-bit sum of bytes 0..127.
        /// </summary>
        const int QueryInfoOffset_Checksum = 128; // 1B uint8

        // Memeber Variables
        SerialPort mSerialPort;
        /// <summary>
        /// Shared frame buffers. Each command overwrites the start of mTxBuffer, and reply payloads
        /// (QUERY info, status bytes, checksums, read pages) are read into mRxBuffer, so a caller
        /// must copy data out before the next call.
        /// </summary>
        byte[] mRxBuffer = new byte[BufferSize];
        byte[] mTxBuffer = new byte[BufferSize];
        /// <summary>
        /// Sequence number of the next STX packet. It is a byte, so under default unchecked
        /// arithmetic it wraps from 255 to 0.
        /// </summary>
        byte mStxPacketNo = 1;
        /// <summary>
        /// Filled by Query. Until Query succeeds it holds whatever the UDeviceInfo constructor
        /// sets, and the NAND helpers divide by its page size.
        /// </summary>
        UDeviceInfo mDeviceInfo;

        // Functions

        // Serial Port Operation

        public UBurn(SerialPort port)
        {
            // Only configures the port; Activate opens it. Buffer sizes match BufferSize so a
            // whole STX packet fits in the driver buffers.
            mSerialPort = port;
            mSerialPort.ReadBufferSize = BufferSize;
            mSerialPort.WriteBufferSize = BufferSize;
            mSerialPort.ReadTimeout = RxTimeout;
            mSerialPort.WriteTimeout = TxTimeout;
            mDeviceInfo = new UDeviceInfo();
        }

        /// <summary>
        /// Sends ESC up to three times (RequestRetryCnt / 2), stopping at the first ACK, then drops
        /// any bytes that followed. Serial exceptions are only logged. Query calls this after it
        /// gives up.
        /// </summary>
        void Cancel()
        {
            int i;
            byte ch = 0;
            try
            {
                for (i = 0; i < RequestRetryCnt / 2; i++)
                {
                    // Discard all data
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    // ESC + ACK/NAK
                    WriteByte(ESC);

                    // Uses the 100 ms default, so each ESC attempt waits about ten polls for the
                    // ACK.
                    if ((ReadByte(ref ch) == UErrno.OK) && (ch == ACK))
                    {
                        break;
                    }
                }
                mSerialPort.DiscardInBuffer();
            }
            catch (Exception e)
            {
                Console.WriteLine("ESC TX exeption: {0}", e.Message);
            }
        }

        void WriteByte(byte b)
        {
            byte[] buf = new byte[1];
            buf[0] = b;
            mSerialPort.Write(buf, 0, 1);
        }

        void WriteBuffer(byte[] buf, int size)
        {
            mSerialPort.Write(buf, 0, size);
        }

        /// <summary>
        /// Polls BytesToRead every 10 ms and subtracts 10 from the budget after each empty poll, so
        /// timeout 25 gives polls at 25, 15 and 5 and then ends. A zero budget still makes one
        /// poll. Returns OK with ch set, SYS_TIMEOUT when the budget runs out, or SYS_HW when a
        /// poll threw and no later poll found data.
        /// </summary>
        int ReadByte(ref byte ch, uint timeoutInMilliseconds)
        {
            int status = UErrno.SYS_TIMEOUT;
            int raw;
            do
            {
                try
                {
                    if (mSerialPort.BytesToRead > 0)
                    {
                        raw = mSerialPort.ReadByte();
                        // A negative ReadByte result leaves status unchanged and polling
                        // continues.
                        if (raw >= 0)
                        {
                            ch = (byte)(raw & 0xff);
                            status = UErrno.OK;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    status = UErrno.SYS_HW; // rx exception
                }
                if (status == UErrno.OK)
                {
                    break;
                }
                // The 10 ms step and the budget subtraction must stay in step; changing one alone
                // changes how long every timeout constant really waits.
                SysUtils.AccurateWait(10);
                timeoutInMilliseconds = (timeoutInMilliseconds > 10) ? (timeoutInMilliseconds - 10) : 0;
            }
            while (timeoutInMilliseconds > 0);
            return status;
        }

        int ReadByte(ref byte ch)
        {
            return ReadByte(ref ch, Timeout_Default);
        }

        /// <summary>
        /// Reads exactly size bytes into buf starting at offset. Each Read blocks up to RxTimeout,
        /// and a timeout or port error arrives as an exception and becomes SYS_HW.
        /// </summary>
        int ReadBuffer(ref byte[] buf, int offset, int size)
        {
            int status = UErrno.SYS_HW;
            int actualSize;
            try
            {
                // SerialPort.Read may return fewer bytes than asked
                for (actualSize = 0; actualSize < size; )
                    actualSize += mSerialPort.Read(buf, offset + actualSize, size - actualSize);
                if (actualSize == size)
                {
                    status = UErrno.OK;
                }
                else
                {
                    Console.WriteLine("Serial port read error: expected data size {0} got {1}", size, actualSize);
                    status = UErrno.SYS_PROTO;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Serial port read exeption: " + e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        /// <summary>
        /// Adds sz bytes from buf[index] into a byte that wraps, and compares the sum with the byte
        /// just after them at buf[index + sz]. For example 0xF0 + 0x20 = 0x110 truncates to 0x10.
        /// The buffer must hold sz + 1 bytes from index.
        /// </summary>
        int VerifyChecksum(byte[] buf, int index, int sz)
        {
            int status = UErrno.SYS_CHK;
            int i;
            byte checksum = 0;
            byte checksum_recv = 0;
            // Verify Checksum
            checksum_recv = buf[sz + index];
            for (i = 0; i < sz; i++)
            {
                checksum += buf[i + index];
            }
            if (checksum == checksum_recv)
            {
                status = UErrno.OK;
            }
            return status;
        }

        /// <summary>
        /// Reads one page reply into data at offset. The first byte must be the read opcode that
        /// matches the queried media: DM_READ for NAND with 2 KB or 4 KB pages, or XM_READ for NOR
        /// with 1 KB pages. It is followed by FlashPageSize bytes and a checksum.
        /// </summary>
        int ReceiveData(ref byte[] data, int offset, uint timeoutInMilliseconds)
        {
            int status = UErrno.SYS_HW;
            int payloadSize;

            byte cmd = 0;
            try
            {
                status = ReadByte(ref cmd, timeoutInMilliseconds);
                if (status == UErrno.OK)
                {
                    // The opcode check also depends on DeviceInfo, so a NOR read on a NAND device,
                    // or any read before Query, falls through to the unexpected-opcode branch.
                    if ( (cmd == DM_READ && DeviceInfo.BootMediaType == RtkFlashType.NandFlash && (DeviceInfo.FlashPageSize == PageSize2KB || DeviceInfo.FlashPageSize == PageSize4KB))
                        || (cmd == XM_READ && DeviceInfo.BootMediaType == RtkFlashType.NorFlash && DeviceInfo.FlashPageSize == PageSize1KB))
                    {
                        payloadSize = (int)DeviceInfo.FlashPageSize;
                        // Reads the page plus its checksum byte, so data needs pageSize + 1 bytes
                        // from offset; with a 4 KB page that is 4097, within mRxBuffer.
                        status = ReadBuffer(ref data, offset, payloadSize + 1);
                        if (status == UErrno.OK)
                        {
                            // Verify Checksum
                            status = VerifyChecksum(data, offset, payloadSize);
                            if (status != UErrno.OK)
                            {
                                Console.WriteLine("READ checksum error: {0}", status);
                            }
                        }
                        else
                        {
                            Console.WriteLine("READ response error: {0}", status);
                        }
                    }
                    else if (cmd == ERR)
                    {
                        // The error code is read with the blocking ReadByte, so here a missing
                        // code waits up to RxTimeout and surfaces as an exception.
                        int eCode = mSerialPort.ReadByte();
                        if (eCode >= 0)
                        {
                            status = eCode & 0xff;
                            Console.WriteLine("READ response error: {0}", status);
                        }
                    }
                    else
                    {
                        status = UErrno.SYS_PROTO;
                        Console.WriteLine("READ response opcode unexpected: {0}", cmd);
                    }
                }
            }
            catch (Exception e)
            {
                status = UErrno.SYS_HW;
                Console.WriteLine("READ exeption: {0}", e.Message);
            }
            // On any failure the rest of the reply is dropped so that the next command does not
            // read its leftover bytes.
            if (status != UErrno.OK)
            {
                mSerialPort.DiscardInBuffer();
            }

            return status;
        }

        /// <summary>
        /// Restarts packet numbering at 1, the value set at construction.
        /// </summary>
        public void Reset()
        {
            mStxPacketNo = 1;
        }

        /// <summary>
        /// Reopens the serial port. It closes the port with up to ten attempts, waits 500 ms, then
        /// tries to open up to 100 times with 50 ms before each try (about 5 s in all), and on
        /// success waits another 100 ms. Failure returns 1 rather than a UErrno code. Handshake
        /// calls it after resetting the device.
        /// </summary>
        public int Activate()
        {
            int status = UErrno.OK;
            int i;
            for (i = 0; i < 10; i++)
            {
                status = UErrno.OK;
                try
                {
                    // IsOpen is checked first because closing an already closed port is skipped;
                    // the loop below spins until IsOpen reads false.
                    if (mSerialPort.IsOpen)
                    {
                        mSerialPort.Close();
                    }
                    while (mSerialPort.IsOpen) ;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Fail to close port {0}: {1}", mSerialPort.PortName, e.Message);
                    status = 1;
                }
                if (status == UErrno.OK)
                {
                    break;
                }
            }
            // Gives the port time to be released before the open attempts.
            SysUtils.AccurateWait(500);

            for (i = 0; i < 100; i++)
            {
                status = UErrno.OK;
                SysUtils.AccurateWait(50);
                try
                {
                    mSerialPort.Open();
                }
                catch (Exception)
                {
                    status = 1;
                    Console.WriteLine("Fail to open port {0}, retry cnt {1}", mSerialPort.PortName, i);
                }
                if (status == UErrno.OK)
                {
                    break;
                }
            }
            if (status == UErrno.OK)
            {
                Console.WriteLine("Open port {0} OK", mSerialPort.PortName);
                SysUtils.AccurateWait(100);
            }
            else
            {
                Console.WriteLine("Open port {0} fail: {1}", mSerialPort.PortName, status);
            }
            return status;
        }

        /// <summary>
        /// True only when the last successful Query reported a nonzero boot media byte.
        /// </summary>
        public bool IsBootFromNAND()
        {
            return mDeviceInfo.BootMediaType == RtkFlashType.NandFlash;
        }

        /// <summary>
        /// Sends one page as an STX packet and waits for the reply. The packet is 7 + pageSize + 1
        /// bytes; a 1 KB page sends 1032 bytes. xferSize must not exceed pageSize, and pageSize
        /// must be at most 4096 to fit mTxBuffer. Returns OK on ACK, the device's code on ERR,
        /// SYS_NAK on NAK, or SYS_TIMEOUT or SYS_PROTO after six failed attempts.
        /// </summary>
        public int Transfer(byte[] buf, int offset, int xferSize, int pageSize, uint address, bool isRAM)
        {
            int status = UErrno.SYS_HW;
            int i;
            byte checksum = 0;
            byte response = 0;

            mTxBuffer[0] = STX;
            mTxBuffer[1] = mStxPacketNo;
            // The complement lets the receiver check the packet number: number 3 is sent as 0x03,
            // 0xFC.
            mTxBuffer[2] = (byte)~mStxPacketNo;
            if (IsBootFromNAND() && !isRAM)
            {
                // NAND flash targets are addressed by page index, so 0x0800_1000 with 2 KB pages
                // becomes page 2. RAM targets and NOR use the address exactly as passed, without
                // subtracting FLASH_BASE_ADDR.
                uint pageAddress = NAND_GetPageAddress(address);
                mTxBuffer[3] = (byte)(pageAddress >> 0 & 0xff);
                mTxBuffer[4] = (byte)(pageAddress >> 8 & 0xff);
                mTxBuffer[5] = (byte)(pageAddress >> 16 & 0xff);
                mTxBuffer[6] = (byte)(pageAddress >> 24 & 0xff);
            }
            else
            {
                mTxBuffer[3] = (byte)(address >> 0 & 0xff);
                mTxBuffer[4] = (byte)(address >> 8 & 0xff);
                mTxBuffer[5] = (byte)(address >> 16 & 0xff);
                mTxBuffer[6] = (byte)(address >> 24 & 0xff);
            }

            // Padding comes first so that copying xferSize bytes afterwards leaves the tail of the
            // page as padding bytes; reversing the order would overwrite the data.
            mTxBuffer = SysUtils.Memset(mTxBuffer, StxOffset_Data, StxPaddingByte, pageSize);
            mTxBuffer = SysUtils.Memcpy(mTxBuffer, StxOffset_Data, buf, offset, xferSize);
            
            int index;
            // The checksum covers the address and data bytes (from offset 3 up to the end of the
            // page) but not STX or the packet-number bytes.
            for (index = StxOffset_Addr; index < StxOffset_Data + pageSize; index++)
            {
                checksum += mTxBuffer[index];
            }
            mTxBuffer[StxOffset_Data + pageSize] = checksum;

            try
            {
                status = UErrno.SYS_HW;
                // Only a timeout or an unexpected reply byte retries, and the retry resends the
                // same packet with the same number. ACK, ERR and NAK each end the loop.
                for (i = 0; i < (RequestRetryCnt); i++)
                {
                    // Discard all data
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    // Send Data
                    WriteBuffer(mTxBuffer, StxOffset_Data + pageSize + 1);

                    // Allows up to 5 s for the device to answer a page.
                    status = ReadByte(ref response, 5000);
                    if (status == UErrno.OK)
                    {
                        if (response == ACK)
                        { // ACK
                            // The number advances after ACK, ERR and NAK alike, so the next call
                            // always uses a fresh number unless the attempts timed out.
                            mStxPacketNo += 1;
                            status = UErrno.OK;
                            break;
                        }
                        else if (response == ERR)
                        { // ERR
                            // The error code must follow ERR within about one 10 ms poll, or the
                            // result becomes SYS_PROTO.
                            status = ReadByte(ref response, 10);
                            if (status == UErrno.OK)
                            {
                                status = response; // Error Code
                            }
                            else
                            {
                                status = UErrno.SYS_PROTO;
                            }

                            // Discard remaining data
                            mSerialPort.DiscardInBuffer();
                            Console.WriteLine("STX {0} error: {1}", mStxPacketNo, status);
                            mStxPacketNo += 1;
                            break;
                        }
                        else if (response == NAK)
                        {
                            status = UErrno.SYS_NAK;

                            // Discard remaining data
                            mSerialPort.DiscardInBuffer();
                            Console.WriteLine("STX {0} NAK", mStxPacketNo);
                            mStxPacketNo += 1;
                            break;
                        }
                        else
                        {
                            status = UErrno.SYS_PROTO;
                            // Discard remaining data
                            mSerialPort.DiscardInBuffer();
                            Console.WriteLine("STX {0} unexpected response {1}", mStxPacketNo, response);
                        }
                    }
                    else
                    {
                        Console.WriteLine("STX {0} timeout", mStxPacketNo);
                        status = UErrno.SYS_TIMEOUT;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("STX {0} exeption: {1}", mStxPacketNo, e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        /// <summary>
        /// Sends BAUDSET, 0 and waits for ACK, trying up to three times. Each reply is read with
        /// the blocking ReadByte, so a silent device costs up to RxTimeout per attempt. Any reply
        /// other than ACK or NAK just retries. A NAK means the loader is already running: the
        /// method resets it into download mode, reopens the port and repeats the handshake, this
        /// time accepting only ACK.
        /// </summary>
        public int Handshake()
        {
            byte[] buf = new byte[2] { BAUDSET, 0 };
            int status = UErrno.SYS_HW;
            int i;
            int readStatus;
            for (i = 0; i < RequestRetryCnt / 2; i++)
            {
                try
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();
                    mSerialPort.Write(buf, 0, 2);
                    readStatus = mSerialPort.ReadByte();
                    if (readStatus == ACK)
                    {
                        status = UErrno.OK;
                        break;
                    }
                    else if (readStatus == NAK)
                    {
                        status = UErrno.SYS_NAK;
                        break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Handshake error: " + e.Message);
                }
            }
            if (status == UErrno.SYS_NAK)
            {
                Console.WriteLine("Already in floader, reset...");
                // The device resets and reconnects, so the port is closed and reopened by Activate
                // before the handshake is sent again.
                status = NextOperation(NEXTOP_RESET_WITH_DOWNLOAD_MODE, 0);
                if (status != UErrno.OK)
                {
                    Console.WriteLine("Fail to reset: 0x{0:X2}", status);
                    return status;
                }
                status = Activate();
                if (status != UErrno.OK)
                {
                    Console.WriteLine("Fail to activate: 0x{0:X2}", status);
                    return status;
                }
                // Status is set back to SYS_HW on every attempt, so an attempt that throws or gets
                // a byte other than ACK leaves a failure result if it is the last one.
                for (i = 0; i < RequestRetryCnt / 2; i++)
                {
                    status = UErrno.SYS_HW;
                    try
                    {
                        mSerialPort.DiscardInBuffer();
                        mSerialPort.DiscardOutBuffer();
                        mSerialPort.Write(buf, 0, 2);
                        readStatus = mSerialPort.ReadByte();
                        if (readStatus == ACK)
                        {
                            status = UErrno.OK;
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Handshake error: " + e.Message);
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Sends EOT and waits for ACK, up to six times. A byte other than ACK retries, but the
        /// blocking ReadByte throws on timeout, so one silent attempt ends the method with SYS_HW.
        /// </summary>
        public int EndTransfer()
        {
            int status = UErrno.SYS_HW;
            int i;
            try
            {
                for (i = 0; i < RequestRetryCnt; i++)
                {
                    // Discard all data
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    // EOT
                    WriteByte(EOT);

                    if (mSerialPort.ReadByte() == ACK)
                    { // ACK
                        status = UErrno.OK;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("EOT error: " + e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        /// <summary>
        /// Sends QUERY followed by the 8-byte little-endian config value, then expects the byte 129
        /// and 129 payload bytes whose last byte is their checksum. On success it decodes the
        /// payload into mDeviceInfo and returns it through info. ERR with a code stops at once. A
        /// missing reply, a short read, a bad checksum or any other first byte retries, up to six
        /// times. If it still fails, Cancel is sent to abort.
        /// </summary>
        public int Query(ref UDeviceInfo info, ulong config)
        {
            int status = UErrno.OK;
            int i;
            byte response = 0;

            mTxBuffer[0]  = QUERY;
            mTxBuffer[1]  = (byte)(config >> 0 & 0xff);  // q_config[0]
            mTxBuffer[2]  = (byte)(config >> 8 & 0xff);
            mTxBuffer[3]  = (byte)(config >> 16 & 0xff);
            mTxBuffer[4]  = (byte)(config >> 24 & 0xff);
            mTxBuffer[5]  = (byte)(config >> 32 & 0xff);
            mTxBuffer[6]  = (byte)(config >> 40 & 0xff);
            mTxBuffer[7]  = (byte)(config >> 48 & 0xff);
            mTxBuffer[8]  = (byte)(config >> 56 & 0xff); // q_config[7]

            for (i = 0; i < RequestRetryCnt; i++)
            {
                status = UErrno.SYS_HW;
                try
                {
                    // Discard all data
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    // Send Data
                    WriteBuffer(mTxBuffer, (1 + 8));

                    // Wait Response
                    status = ReadByte(ref response, 5000);
                    if (status != UErrno.OK)
                    {
                        Console.WriteLine("NO QUERY response");
                        continue;
                    }

                    // The first reply byte is checked against the payload length 129, which is
                    // also the value of the QUERY opcode.
                    if (response == QueryPayloadSize)
                    {
                        status = ReadBuffer(ref mRxBuffer, 0, QueryPayloadSize);
                        if (status != UErrno.OK)
                        {
                            Console.WriteLine("QUERY response error: {0}", status);
                            status = UErrno.SYS_PROTO;
                            continue;
                        }
                        // Verifies bytes 0..127 against byte 128 before any field is decoded, so a
                        // corrupt reply never changes mDeviceInfo.
                        status = VerifyChecksum(mRxBuffer, QueryInfoOffset_DID, QueryInfoOffset_Checksum);
                        if (status == UErrno.OK)
                        {
                            mDeviceInfo.DID = (ushort)(mRxBuffer[QueryInfoOffset_DID + 0] + (mRxBuffer[QueryInfoOffset_DID + 1] << 8));
                            mDeviceInfo.ImageType = (ushort)(mRxBuffer[QueryInfoOffset_ImageType + 0] + (mRxBuffer[QueryInfoOffset_ImageType + 1] << 8));
                            mDeviceInfo.CmdSetVersion = (ushort)(mRxBuffer[QueryInfoOffset_CmdSetVersion + 0] + (mRxBuffer[QueryInfoOffset_CmdSetVersion + 1] << 8));
                            // Any nonzero media byte is taken as NAND, and this choice decides the
                            // addressing and read opcodes used by every later flash call.
                            mDeviceInfo.BootMediaType = mRxBuffer[QueryInfoOffset_BootMediaType] == 0 ? RtkFlashType.NorFlash : RtkFlashType.NandFlash;
                            mDeviceInfo.FlashMID = mRxBuffer[QueryInfoOffset_FlashMID];
                            mDeviceInfo.FlashDID = (ushort)(mRxBuffer[QueryInfoOffset_FlashDID + 0] + (mRxBuffer[QueryInfoOffset_FlashDID + 1] << 8));
                            // The name fields are fixed-width ASCII of 12 and 20 bytes; TrimEnd
                            // removes trailing white space only.
                            mDeviceInfo.FlashMFG = Encoding.ASCII.GetString(mRxBuffer, QueryInfoOffset_FlashMFG, 12).TrimEnd();
                            mDeviceInfo.FlashModel = Encoding.ASCII.GetString(mRxBuffer, QueryInfoOffset_FlashModel, 20).TrimEnd();

                            // Each byte is shifted into place and the sum is cast to uint; a top
                            // byte of 0x80 or more overflows int, and under default unchecked
                            // arithmetic the cast still yields the intended 32-bit value.
                            mDeviceInfo.FlashPageSize = (uint)(mRxBuffer[QueryInfoOffset_FlashPageSize + 0] + (mRxBuffer[QueryInfoOffset_FlashPageSize + 1] << 8) + (mRxBuffer[QueryInfoOffset_FlashPageSize + 2] << 16) + (mRxBuffer[QueryInfoOffset_FlashPageSize + 3] << 24));
                            mDeviceInfo.FlashOobSize = (ushort)(mRxBuffer[QueryInfoOffset_FlashOobSize + 0] + (mRxBuffer[QueryInfoOffset_FlashOobSize + 1] << 8));
                            mDeviceInfo.FlashPagesPerBlock = (uint)(mRxBuffer[QueryInfoOffset_FlashPagesPerBlock + 0] + (mRxBuffer[QueryInfoOffset_FlashPagesPerBlock + 1] << 8) + (mRxBuffer[QueryInfoOffset_FlashPagesPerBlock + 2] << 16) + (mRxBuffer[QueryInfoOffset_FlashPagesPerBlock + 3] << 24));
                            mDeviceInfo.FlashBlocksPerLun = (uint)(mRxBuffer[QueryInfoOffset_FlashBlocksPerLun + 0] + (mRxBuffer[QueryInfoOffset_FlashBlocksPerLun + 1] << 8) + (mRxBuffer[QueryInfoOffset_FlashBlocksPerLun + 2] << 16) + (mRxBuffer[QueryInfoOffset_FlashBlocksPerLun + 3] << 24));
                            mDeviceInfo.FlashLunsPerTarget = mRxBuffer[QueryInfoOffset_FlashLunsPerTarget];

                            mDeviceInfo.FlashMaxBadBlocksPerLun = (ushort)(mRxBuffer[QueryInfoOffset_FlashMaxBadBlocksPerLun + 0] + (mRxBuffer[QueryInfoOffset_FlashMaxBadBlocksPerLun + 1] << 8));
                            mDeviceInfo.FlashReqHostEccLevel = mRxBuffer[QueryInfoOffset_FlashReqHostEccLevel];
                            mDeviceInfo.FlashTargets = mRxBuffer[QueryInfoOffset_FlashTargets];
                            mDeviceInfo.FlashCapacity = (uint)(mRxBuffer[QueryInfoOffset_FlashCapacity + 0] + (mRxBuffer[QueryInfoOffset_FlashCapacity + 1] << 8) + (mRxBuffer[QueryInfoOffset_FlashCapacity + 2] << 16) + (mRxBuffer[QueryInfoOffset_FlashCapacity + 3] << 24));

                            info = mDeviceInfo;
                            status = UErrno.OK;
                            break;
                        }
                        else
                        {
                            Console.WriteLine("QUERY checksum error");
                            status = UErrno.SYS_CHK;
                            continue;
                        }
                    }
                    else if (response == ERR)
                    {
                        // The ERR code is read with the 100 ms default; if it arrives, the
                        // device's code is returned without further retries.
                        status = ReadByte(ref response);
                        if (status == UErrno.OK)
                        {
                            status = response & 0xFF;
                            Console.WriteLine("QUERY error: {0}", status);
                            break;
                        }
                        else
                        {
                            Console.WriteLine("NO QUERY error code");
                            status = UErrno.SYS_PROTO;
                            continue;
                        }
                    }
                    else
                    {
                        // Unexpected Response
                        status = UErrno.SYS_PROTO;
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("QUERY exeption: " + e.Message);
                    status = UErrno.SYS_HW;
                }
            }
            if (status == UErrno.OK)
            {
                Console.WriteLine("QUERY OK");
            }
            else
            {
                Console.WriteLine("QUERY FAIL: 0x{0:X2}", status);
                Cancel();
            }
            return status;
        }

        /// <summary>
        /// Sends NEXTOP, the opcode and a little-endian 4-byte operand, retrying up to six times
        /// until ACK. The blocking ReadByte throws on timeout, so a silent device ends the method
        /// with SYS_HW after the first attempt.
        /// </summary>
        public int NextOperation(byte opcode, uint operand)
        {
            int status = UErrno.SYS_HW;
            int i;
            // NEXTOP Command Structure
            mTxBuffer[0] = NEXTOP;
            mTxBuffer[1] = opcode;
            mTxBuffer[2] = (byte)(operand >> 0 & 0xff);
            mTxBuffer[3] = (byte)(operand >> 8 & 0xff);
            mTxBuffer[4] = (byte)(operand >> 16 & 0xff);
            mTxBuffer[5] = (byte)(operand >> 24 & 0xff);

            try
            {
                for (i = 0; i < (RequestRetryCnt); i++)
                {
                    // Discard all data
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    WriteBuffer(mTxBuffer, 1 + 1 + 4);

                    if (mSerialPort.ReadByte() == ACK)
                    {
                        status = UErrno.OK;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("NEXTOP error: " + e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        // SOC OTP

        public int OtpReadMap(byte cmd, int address, int size, uint timeout, ref byte[] buf)
        {
            // Asks for size bytes of the OTP map at address. The reply must echo cmd and be
            // followed by size data bytes, which are stored in buf[0..size-1]. There is a single
            // attempt. If no first byte arrives within timeout, the result stays SYS_UNKNOWN. ERR
            // returns the device's code, or the polling status when the code is missing.
            int status = UErrno.SYS_UNKNOWN;
            byte response = 0;
            int i;

            byte[] cmdBuffer = new byte[1 + 4 + 4];
            cmdBuffer[0] = cmd;
            cmdBuffer[1] = (byte)((address >> 0) & 0xff);
            cmdBuffer[2] = (byte)((address >> 8) & 0xff);
            cmdBuffer[3] = (byte)((address >> 16) & 0xff);
            cmdBuffer[4] = (byte)((address >> 24) & 0xff);
            cmdBuffer[5] = (byte)((size >> 0) & 0xff);
            cmdBuffer[6] = (byte)((size >> 8) & 0xff);
            cmdBuffer[7] = (byte)((size >> 16) & 0xff);
            cmdBuffer[8] = (byte)((size >> 24) & 0xff);

            try
            {
                // Discard all data
                mSerialPort.DiscardInBuffer();
                mSerialPort.DiscardOutBuffer();

                // Send Data
                WriteBuffer(cmdBuffer, 9);

                // The first reply byte uses the caller's timeout; the payload bytes below use the
                // blocking read, each waiting up to RxTimeout.
                if (ReadByte(ref response, timeout) == UErrno.OK)
                {
                    if (response == cmd)
                    {
                        // buf must hold at least size bytes, or the store throws and the exception
                        // handler returns SYS_HW.
                        for (i = 0; i < size; i++)
                        {
                            buf[i] = (byte)mSerialPort.ReadByte();
                        }
                        status = UErrno.OK;
                    }
                    else if (response == ERR)
                    {
                        status = ReadByte(ref response, 10);
                        if (status == UErrno.OK)
                        {
                            status = response; // Error Code
                            Console.WriteLine("OTP read error: {0}", status);
                        }
                        else
                        {
                            Console.WriteLine("OTP read error: no ERR payload {0}", status);
                        }
                    }
                    else
                    {
                        status = UErrno.SYS_PROTO;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("OTP read map fail: " + e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        public int OtpWriteMap(byte cmd, int address, int size, uint timeout, ref byte[] buf)
        {
            // Sends cmd, address, size and then size payload bytes in one frame and expects ACK.
            // There is a single attempt, and SYS_UNKNOWN is returned if nothing arrives within
            // timeout.
            int status = UErrno.SYS_UNKNOWN;
            byte response = 0;
            int i;

            byte[] cmdBuffer = new byte[1 + 4 + 4 + size];
            cmdBuffer[0] = cmd;
            cmdBuffer[1] = (byte)((address >> 0) & 0xff);
            cmdBuffer[2] = (byte)((address >> 8) & 0xff);
            cmdBuffer[3] = (byte)((address >> 16) & 0xff);
            cmdBuffer[4] = (byte)((address >> 24) & 0xff);
            cmdBuffer[5] = (byte)((size >> 0) & 0xff);
            cmdBuffer[6] = (byte)((size >> 8) & 0xff);
            cmdBuffer[7] = (byte)((size >> 16) & 0xff);
            cmdBuffer[8] = (byte)((size >> 24) & 0xff);
            
            // The payload is taken from buf starting at index address, not index 0: address 0x10
            // with size 4 sends buf[0x10..0x13]. buf must therefore cover address + size bytes.
            for (i = 0; i < size; i++)
            {
                cmdBuffer[9 + i] = buf[address + i];
            }

            try
            {
                // Discard all data
                mSerialPort.DiscardInBuffer();
                mSerialPort.DiscardOutBuffer();

                // Send Data
                WriteBuffer(cmdBuffer, 9 + size);

                if (ReadByte(ref response, timeout) == UErrno.OK)
                {
                    if (response == ACK)
                    {
                        status = UErrno.OK;
                    }
                    else if (response == ERR)
                    {
                        status = ReadByte(ref response, 10);
                        if (status == UErrno.OK)
                        {
                            status = response; // Error Code
                            Console.WriteLine("OTP write error: {0}", status);
                        }
                        else
                        {
                            Console.WriteLine("OTP write error: no ERR payload {0}", status);
                        }
                    }
                    else
                    {
                        status = UErrno.SYS_PROTO;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("OTP write map fail: " + e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        /// <summary>
        /// All four OTP wrappers give the first reply byte 5 s.
        /// </summary>
        public int OtpReadPhysicalMap(int address, int size, ref byte[] buf)
        {
            return OtpReadMap(OTP_RRAW, address, size, 5000, ref buf);
        }
        public int OtpWritePhysicalMap(int address, int size, ref byte[] buf)
        {
            return OtpWriteMap(OTP_WRAW, address, size, 5000, ref buf);
        }
        public int OtpReadLogicalMap(int address, int size, ref byte[] buf)
        {
            return OtpReadMap(OTP_RMAP, address, size, 5000, ref buf);
        }
        public int OtpWriteLogicalMap(int address, int size, ref byte[] buf)
        {
            return OtpWriteMap(OTP_WMAP, address, size, 5000, ref buf);
        }

        // Information Property
        public UDeviceInfo DeviceInfo { get { return mDeviceInfo; } }


        // NOR flash operations
        private int NOR_ReadFlashPage(ref byte[] buf, uint address)
        {
            int status = UErrno.SYS_HW;

            // Turns the absolute address into the offset that XM_READ carries; the caller's
            // variable is unaffected because uint is passed by value.
            address -= FLASH_BASE_ADDR;

            mTxBuffer[0] = XM_READ;

            mTxBuffer[1] = (byte)((address >> 0) & 0xff);
            mTxBuffer[2] = (byte)((address >> 8) & 0xff);
            mTxBuffer[3] = (byte)((address >> 16) & 0xff);
            mTxBuffer[4] = (byte)((address >> 24) & 0xff);
            
            try
            {
                mSerialPort.DiscardInBuffer();
                mSerialPort.DiscardOutBuffer();

                // Sends XM_READ and the 4-byte offset once, with no retry. ReceiveData then needs
                // a 1 KB NOR page on a NOR device, or it reports SYS_PROTO.
                WriteBuffer(mTxBuffer, 5);

                status = ReceiveData(ref buf, 0, Timeout_NorReadPage);
                if (status != UErrno.OK)
                {
                    Console.WriteLine("XM_READ address={0:X8} error: {1}", address, status);
                }
            }
            catch (Exception e)
            {
                status = UErrno.SYS_HW;
                Console.WriteLine("XM_READ address={0:X8} exeption: {1}", address, e.Message);
            }

            return status;
        }

        /// <summary>
        /// Erases sizeIn4KB 4 KB units at an absolute NOR address. The reply timeout is 100 ms for
        /// fewer than ten units and otherwise (units / 10 + 1) × 100 ms: 25 units give 300 ms. Up
        /// to three attempts: ACK returns OK and ERR with a code returns that code. A timeout, an
        /// unexpected byte or an ERR without a code tries again.
        /// </summary>
        public int NOR_EraseFlash(uint address, uint sizeIn4KB)
        {
            // Minimum 100 ms, extend 100 ms per 40KB to be safe enough
            uint timeout = ((sizeIn4KB / 10) == 0 ? 1 : ((sizeIn4KB / 10) + 1)) * 100;

            byte check = 0;
            int status = UErrno.SYS_HW;

            address -= FLASH_BASE_ADDR;
            mTxBuffer[0] = XM_ERASE;
            mTxBuffer[1] = (byte)((address >> 0) & 0xff);
            mTxBuffer[2] = (byte)((address >> 8) & 0xff);
            mTxBuffer[3] = (byte)((address >> 16) & 0xff);
            mTxBuffer[4] = (byte)((address >> 24) & 0xff);

            mTxBuffer[5] = (byte)((sizeIn4KB >> 0) & 0xff);
            mTxBuffer[6] = (byte)((sizeIn4KB >> 8) & 0xff);
            mTxBuffer[7] = (byte)((sizeIn4KB >> 16) & 0xff);
            mTxBuffer[8] = (byte)((sizeIn4KB >> 24) & 0xff);

            try
            {
                int retries = RequestRetryCnt / 2;
                for (int i = 0; i < retries; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();
                    // Sends XM_ERASE, the 4-byte offset and the 4-byte unit count, 9 bytes in all.
                    WriteBuffer(mTxBuffer, 5 + 4);

                    // Wait response
                    status = ReadByte(ref check, timeout);
                    if (status == UErrno.OK)
                    {
                        if (check == ACK)
                        {
                            // ACK
                            break;
                        }
                        else if (check == ERR)
                        {
                            // ERR
                            status = ReadByte(ref check, 10);
                            if (status == UErrno.OK)
                            {
                                status = check; // Error Code
                                Console.WriteLine("NOR erase addr=0x{0:X8} size=0x{1:X4} fail: {2}", address, sizeIn4KB, status);
                                break;
                            }
                            else
                            {
                                // An ERR with no code byte sets SYS_PROTO and then falls through
                                // to the next attempt.
                                status = UErrno.SYS_PROTO;
                            }
                        }
                        else
                        {
                            status = UErrno.SYS_PROTO;
                            continue;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("NOR erase addr=0x{0:X8} size=0x{1:X4} error: {2}", address, sizeIn4KB, e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        /// <summary>
        /// Reads a NOR status register. It sends XM_RXSTS, the register command and len, then
        /// expects the echoed XM_RXSTS and len bytes. The first byte is copied to status[0], and
        /// the second only when len is 2, so status needs room for len bytes. Any failure retries,
        /// up to six times, and the last attempt's status is returned.
        /// </summary>
        public int NOR_ReadStatusRegister(ref byte[] status, byte cmd, byte len)
        {
            int eStatus = UErrno.SYS_HW;
            byte response = 0;

            mTxBuffer[0] = XM_RXSTS;
            mTxBuffer[1] = cmd;
            mTxBuffer[2] = len;

            try
            {
                for (int i = 0; i < RequestRetryCnt; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    WriteBuffer(mTxBuffer, 3);

                    // Wait response
                    eStatus = ReadByte(ref response);
                    if (eStatus == UErrno.OK)
                    {
                        if (response == XM_RXSTS)
                        {
                            // len bytes go into mRxBuffer first; its earlier contents are
                            // overwritten.
                            eStatus = ReadBuffer(ref mRxBuffer, 0, len);
                            if (eStatus == UErrno.OK)
                            {
                                status[0] = mRxBuffer[0];
                                if (len == 2)
                                {
                                    status[1] = mRxBuffer[1];
                                }
                                break;
                            }
                            else
                            {
                                Console.WriteLine("XM_RXSTS cmd={0:X2} len={1} error: {2}", cmd, len, eStatus);
                            }
                        }
                        else
                        {
                            Console.WriteLine("XM_RXSTS cmd={0:X2} len={1} fail: got unexpected response opcode {2}", cmd, len, response);
                            eStatus = UErrno.SYS_PROTO;
                        }
                    }
                    else
                    {
                        Console.WriteLine("XM_RXSTS cmd={0:X2} len={1} fail: {2}", cmd, len, eStatus);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("XM_RXSTS cmd={0:X2} len={1} error: {2}", cmd, len, e.Message);
                eStatus = UErrno.SYS_HW;
            }
            return eStatus;
        }

        /// <summary>
        /// Writes a NOR status register. It sends XM_TXSTS, the command, len and the first len
        /// bytes of value (1 or 2), and waits for ACK, up to six attempts. When len is 2 the logs
        /// print the value as value[0] + value[1] × 256.
        /// </summary>
        public int NOR_WriteStatusRegister(byte cmd, byte len, byte[] value)
        {
            int eStatus = UErrno.SYS_HW;
            byte response = 0;

            mTxBuffer[0] = XM_TXSTS;
            mTxBuffer[1] = cmd;
            mTxBuffer[2] = len;
            mTxBuffer[3] = value[0];
            if (len == 2)
            {
                mTxBuffer[4] = value[1];
            }

            try
            {
                for (int i = 0; i < RequestRetryCnt; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    WriteBuffer(mTxBuffer, 3 + len);

                    // Wait response
                    eStatus = ReadByte(ref response);
                    if (eStatus == UErrno.OK)
                    {
                        if (response == ACK)
                        {
                            break;
                        }
                        else
                        {
                            if (len == 1)
                            {
                                Console.WriteLine("XM_TXSTS cmd={0:X2} len={1} val={2:X2} error: got unexpected response opcode {3}", cmd, len, value[0], response);
                            }
                            else
                            {
                                Console.WriteLine("XM_TXSTS cmd={0:X2} len={1} val={2:X4} error: got unexpected response opcode {3}", cmd, len, (value[0] + (value[1] << 8)), response);
                            }
                            eStatus = UErrno.SYS_PROTO;
                        }
                    }
                    else
                    {
                        if (len == 1)
                        {
                            Console.WriteLine("XM_TXSTS cmd={0:X2} len={1} val={2:X2} error: {3}", cmd, len, value[0], eStatus);
                        }
                        else
                        {
                            Console.WriteLine("XM_TXSTS cmd={0:X2} len={1} val={2:X4} error: {3}", cmd, len, (value[0] + (value[1] << 8)), eStatus);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (len == 1)
                {
                    Console.WriteLine("XM_TXSTS cmd={0:X2} len={1} val={2:X2} exeption: {3}", cmd, len, value[0], e.Message);
                }
                else
                {
                    Console.WriteLine("XM_TXSTS cmd={0:X2} len={1} val={2:X4} exeption: {3}", cmd, len, (value[0] + (value[1] << 8)), e.Message);
                }
                eStatus = UErrno.SYS_HW;
            }
            return eStatus;
        }

        /// <summary>
        /// Asks the device for a 32-bit checksum over size bytes at an absolute NOR address. It
        /// pauses 50 ms, clears both buffers and sends once. There is no try/catch here, so serial
        /// exceptions reach the caller. Any first reply byte other than XM_CHKSM, including ERR,
        /// gives SYS_PROTO.
        /// </summary>
        public int NOR_CalculateChecksum(ref uint result, uint address, uint size)
        {
            uint timeout;
            byte response = 0;

            address -= FLASH_BASE_ADDR;
            mTxBuffer[0] = XM_CHKSM;
            mTxBuffer[1] = (byte)((address >> 0) & 0xff);
            mTxBuffer[2] = (byte)((address >> 8) & 0xff);
            mTxBuffer[3] = (byte)((address >> 16) & 0xff);
            mTxBuffer[4] = (byte)((address >> 24) & 0xff);

            mTxBuffer[5] = (byte)((size >> 0) & 0xff);
            mTxBuffer[6] = (byte)((size >> 8) & 0xff);
            mTxBuffer[7] = (byte)((size >> 16) & 0xff);
            mTxBuffer[8] = (byte)((size >> 24) & 0xff);

            Thread.Sleep(50);
            mSerialPort.DiscardInBuffer();
            mSerialPort.DiscardOutBuffer();
            WriteBuffer(mTxBuffer, 9);

            // The timeout is the larger of 5000 ms and size / 1024 + 1 ms, so it grows past 5 s
            // only above about 5 MB: 8 MB gives 8193 ms.
            timeout = Math.Max(( (size / 1024) == 0 ? 1 : ((size / 1024) + 1) ), 5000);
            int status = ReadByte(ref response, timeout);
            if (status == UErrno.OK)
            {
                if (response == XM_CHKSM)
                {
                    status = ReadBuffer(ref mRxBuffer, 0, 4);
                    if (status == UErrno.OK)
                    {
                        // Little-endian assembly; result is left unchanged on any failure.
                        result = (uint)(mRxBuffer[0] + (mRxBuffer[1] << 8) + (mRxBuffer[2] << 16) + (mRxBuffer[3] << 24));
                    }
                }
                else
                {
                    status = UErrno.SYS_PROTO;
                }
            }
            return status;
        }

        // XM_READ, BootMediaType == Nor
        public int NOR_ReadFlash(uint address, uint sizeIn1KB, string file)
        {
            // Reads sizeIn1KB pages of 1 KB, starting at an absolute NOR address, into a file that
            // is created or overwritten. It stops at the first failed page, leaving the pages read
            // so far in the file. With sizeIn1KB 0 the file is empty and SYS_HW is returned.
            // File.Open runs outside the try, so an error opening the file reaches the caller.
            int status = UErrno.SYS_HW;

            uint curAddr;

            curAddr = address;

            using (BinaryWriter writer = new BinaryWriter(File.Open(file, FileMode.Create)))
            {
                try
                {
                    for (uint i = 0; i < sizeIn1KB; i++)
                    {
                        status = NOR_ReadFlashPage(ref mRxBuffer, curAddr);
                        if (status == UErrno.OK)
                        {
                            // Only the page bytes are written; the checksum byte after them in
                            // mRxBuffer is left out.
                            writer.Write(mRxBuffer, 0, PageSize1KB);
                        }
                        else
                        {
                            Console.WriteLine("rx_data is null");
                            break;
                        }
                        curAddr += PageSize1KB;
                    }
                }
                catch (Exception e)
                {
                    status = UErrno.SYS_HW;
                    Console.WriteLine("Read NOR flash address = {0: X6} exception: {1}", curAddr, e.Message);
                }
                finally
                {
                    writer.Close();
                }
            }
            return status;
        }


        // NAND flash operations
        private int NAND_ReadFlashPage(ref byte[] buf, uint address)
        {
            // address here is a page index, not a byte address. The reply must be DM_READ followed
            // by FlashPageSize bytes and a checksum, checked by ReceiveData. There is a single
            // attempt with a 100 ms budget for the first byte.
            int status = UErrno.SYS_HW;

            mTxBuffer[0] = DM_READ;

            // Command addr means request flash page address
            mTxBuffer[1] = (byte)((address >> 0) & 0xff);
            mTxBuffer[2] = (byte)((address >> 8) & 0xff);
            mTxBuffer[3] = (byte)((address >> 16) & 0xff);
            mTxBuffer[4] = (byte)((address >> 24) & 0xff);
            
            try
            {
                mSerialPort.DiscardInBuffer();
                mSerialPort.DiscardOutBuffer();

                WriteBuffer(mTxBuffer, 5);

                status = ReceiveData(ref buf, 0, Timeout_NandReadPage);
                if (status != UErrno.OK)
                {
                    Console.WriteLine("DM_READ address={0:X8} error: {1}", address, status);
                }
            }
            catch (Exception e)
            {
                status = UErrno.SYS_HW;
                Console.WriteLine("DM_READ address={0:X8} exeption: {1}", address, e.Message);
            }

            return status;
        }

        /// <summary>
        /// Erases the NAND block addressed by a page index, with a force flag byte of 1 or 0. Up to
        /// six attempts: ACK returns OK and ERR with a code returns the device's code as is.
        /// NAND_EraseFlash compares that code with UErrno values such as DEV_NAND_BAD_BLOCK.
        /// Timeouts, other bytes and an ERR with no code retry.
        /// </summary>
        public int NAND_EraseFlashBlock(uint address, bool force)
        {
            byte check = 0;
            int status = UErrno.SYS_HW;

            mTxBuffer[0] = DM_ERASE;
            mTxBuffer[1] = force ? (byte)1 : (byte)0;

            mTxBuffer[2] = (byte)((address >> 0) & 0xff);
            mTxBuffer[3] = (byte)((address >> 8) & 0xff);
            mTxBuffer[4] = (byte)((address >> 16) & 0xff);
            mTxBuffer[5] = (byte)((address >> 24) & 0xff);

            try
            {
                int i;
                int retries = RequestRetryCnt;
                for (i = 0; i < retries; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();
                    // Sends DM_ERASE, the flag and the 4-byte page index, 6 bytes in all.
                    WriteBuffer(mTxBuffer, 6);

                    // Wait response
                    status = ReadByte(ref check, Timeout_NandEraseBlock);
                    if (status == UErrno.OK)
                    {
                        if (check == ACK)
                        {
                            // ACK
                            Console.WriteLine("NAND erase addr=0x{0:X8} OK", address);
                            break;
                        }
                        else if (check == ERR)
                        {
                            // ERR
                            status = ReadByte(ref check, 10);
                            if (status == UErrno.OK)
                            {
                                status = check; // Error Code
                                Console.WriteLine("NAND erase addr=0x{0:X8} error: {1}", address, status);
                                break;
                            }
                            else
                            {
                                Console.WriteLine("NAND erase addr=0x{0:X8} error: no ERR payload {1}", address, status);
                            }
                        }
                        else
                        {
                            status = UErrno.SYS_PROTO;
                            Console.WriteLine("NAND erase addr=0x{0:X8} error: expected ACK/ERR response got {1}", address, check);
                        }
                    }
                    else
                    {
                        Console.WriteLine("NAND erase addr=0x{0:X8} no response: {1}", address, status);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("NAND erase addr=0x{0:X8} exeption: {1}", address, e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        public bool NAND_Is4KBPage()
        {
            // Relies on Query having set the page size.
            return (mDeviceInfo.FlashPageSize == PageSize4KB); 
        }

        public uint NAND_GetPageAddress(uint address)
        {
            // Converts an absolute address to a page index, rounding down within the page. With 2
            // KB pages, 0x0800_1800 gives 0x1800 / 0x800 = 3. A page size of 0 (no Query yet)
            // throws DivideByZeroException.
            return (address - FLASH_BASE_ADDR) / mDeviceInfo.FlashPageSize;
        }

        public uint NAND_GetBlockAlignedPageAddress(uint address)
        {
            // Rounds the address down to the start of its erase block, then converts it to a page
            // index. With 128 KB blocks and 2 KB pages, 0x0802_3000 becomes offset 0x20000, which
            // is page 64.
            address -= FLASH_BASE_ADDR;
            address -= (address % mDeviceInfo.FlashBlockSize);
            return address / mDeviceInfo.FlashPageSize;
        }

        public uint NAND_GetSizeInPage(uint size)
        {
            // Rounds up to whole pages: 5000 bytes with 2 KB pages give 2 + 1 = 3; 0 gives 0.
            return (size / mDeviceInfo.FlashPageSize) + (uint)(size % mDeviceInfo.FlashPageSize == 0 ? 0 : 1);
        }
        
        public int NAND_EraseFlash(uint address, uint sizeInPages, bool force)
        {
            // Erases every block that the page count covers, starting at the block holding
            // address. Blocks reported bad or worn are skipped. Any other error stops the loop and
            // is returned; otherwise the result is OK.
            int status = UErrno.OK;
            int i;

            // Align to erase block face
            int eraseStatus = UErrno.SYS_HW;
            // The start is moved back to its block boundary, but the block count below comes from
            // sizeInPages alone and does not include the offset of address inside its first block.
            uint startAddr = NAND_GetBlockAlignedPageAddress(address);
            uint pagesPerBlock = mDeviceInfo.FlashBlockSize / mDeviceInfo.FlashPageSize;
            // Rounds up to whole blocks: with 64 pages per block, 130 pages need 2 + 1 = 3 blocks.
            uint blocksInWholeImage = (sizeInPages / pagesPerBlock) + (uint)(sizeInPages % pagesPerBlock == 0 ? 0 : 1);

            Console.WriteLine("NAND_EraseFlashBlock addr=0x{0:X8} size={1} blocks={2}", address, sizeInPages, blocksInWholeImage);

            // for each blocks:
            for (i = 0; i < blocksInWholeImage; startAddr += pagesPerBlock, i++)
            {
                eraseStatus = NAND_EraseFlashBlock(startAddr, force);
                // A bad or worn block does not stop the erase of the remaining blocks.
                if (eraseStatus == UErrno.OK || eraseStatus == UErrno.DEV_NAND_BAD_BLOCK)
                {
                    continue;
                }
                if (eraseStatus == UErrno.DEV_NAND_WORN_BLOCK)
                {
                    continue;
                }
                else
                {
                    // This log shows the caller's address, not the block being erased.
                    Console.WriteLine("NAND_EraseFlashBlock addr=0x{0:X8} error={1}", address, eraseStatus);
                    status = eraseStatus;
                    break;
                }
            }
            return status;
        }

        public int NAND_CheckBadBlock(uint address, out byte status)
        {
            // Asks whether the block holding a page index is marked bad. The reply must be
            // DM_CHKBAD and one status byte, which goes to status. ERR with a code returns that
            // code at once. Timeouts, other bytes and a missing payload retry, up to six times.
            // status stays 0 unless a DM_CHKBAD payload arrives.
            byte check = 0;
            int res = UErrno.SYS_HW;
            status = 0;

            mTxBuffer[0] = DM_CHKBAD;

            mTxBuffer[1] = (byte)((address >> 0) & 0xff);
            mTxBuffer[2] = (byte)((address >> 8) & 0xff);
            mTxBuffer[3] = (byte)((address >> 16) & 0xff);
            mTxBuffer[4] = (byte)((address >> 24) & 0xff);

            try
            {
                int i;
                int retries = RequestRetryCnt;
                for (i = 0; i < retries; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();
                    WriteBuffer(mTxBuffer, 5);

                    // Wait response
                    res = ReadByte(ref check, Timeout_NandEraseBlock);
                    if (res == UErrno.OK)
                    {
                        if (check == DM_CHKBAD)
                        {
                            // DM_CHKBAD
                            res = ReadByte(ref check, 10);
                            if (res == UErrno.OK)
                            {
                                status = check;
                                break;
                            }
                            else
                            {
                                Console.WriteLine("DM_CHKBAD addr=0x{0:X8} error: no DM_CHKBAD payload {1}", address, res);
                            }
                        }
                        else if (check == ERR)
                        {
                            // ERR
                            res = ReadByte(ref check, 10);
                            if (res == UErrno.OK)
                            {
                                res = check; // Error Code
                                Console.WriteLine("DM_CHKBAD addr=0x{0:X8} error: {1}", address, res);
                                break;
                            }
                            else
                            {
                                Console.WriteLine("DM_CHKBAD addr=0x{0:X8} error: no ERR payload {1}", address, res);
                            }
                        }
                        else
                        {
                            res = UErrno.SYS_PROTO;
                            Console.WriteLine("DM_CHKBAD addr=0x{0:X8} error: expected DM_CHKBAD/ERR response got {1}", address, check);
                        }
                    }
                    else
                    {
                        Console.WriteLine("DM_CHKBAD addr=0x{0:X8} no response: {1}", address, res);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("DM_CHKBAD addr=0x{0:X8} exeption: {1}", address, e.Message);
                res = UErrno.SYS_HW;
            }
            return res;
        }

        public int NAND_MarkBadBlock(uint address)
        {
            // Marks the block at a page index as bad and expects ACK. ERR with a code returns it
            // at once, and other failures retry up to six times.
            byte check = 0;
            int i;
            int status = UErrno.SYS_HW;

            mTxBuffer[0] = DM_MKBAD;

            mTxBuffer[1] = (byte)((address >> 0) & 0xff);
            mTxBuffer[2] = (byte)((address >> 8) & 0xff);
            mTxBuffer[3] = (byte)((address >> 16) & 0xff);
            mTxBuffer[4] = (byte)((address >> 24) & 0xff);

            try
            {
                int retries = RequestRetryCnt;
                for (i = 0; i < retries; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();
                    WriteBuffer(mTxBuffer, 5);

                    // Wait response
                    status = ReadByte(ref check, Timeout_NandEraseBlock);
                    if (status == UErrno.OK)
                    {
                        if (check == ACK)
                        {
                            // ACK
                            Console.WriteLine("DM_MKBAD addr=0x{0:X8} OK", address);
                            break;
                        }
                        else if (check == ERR)
                        {
                            // ERR
                            status = ReadByte(ref check, 10);
                            if (status == UErrno.OK)
                            {
                                status = check; // Error Code
                                Console.WriteLine("DM_MKBAD addr=0x{0:X8} error: {1}", address, status);
                                break;
                            }
                            else
                            {
                                Console.WriteLine("DM_MKBAD addr=0x{0:X8} error: no ERR payload {1}", address, status);
                            }
                        }
                        else
                        {
                            status = UErrno.SYS_PROTO;
                            Console.WriteLine("DM_MKBAD addr=0x{0:X8} error: expected ACK/ERR response got {1}", address, check);
                        }
                    }
                    else
                    {
                        Console.WriteLine("DM_MKBAD addr=0x{0:X8} no response: {1}", address, status);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("DM_MKBAD addr=0x{0:X8} exeption: {1}", address, e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }

        public int NAND_CheckNandBlockStatus(uint address, out byte blockStatus, ref ulong[] pageStatus)
        {
            // Checks a whole NAND block at a page index. The reply must be DM_CHKBLK followed by
            // 17 bytes: a block status byte and two little-endian 64-bit page status words.
            // pageStatus must have at least two elements. The reply timeout scales with block
            // length: 100 ms × 64 pages per block gives 6400 ms.
            byte check = 0;
            int status = UErrno.SYS_HW;

            // Zero out return values
            blockStatus = 0;
            // The outputs are cleared before sending so that a failed call never leaves values
            // from an earlier block.
            pageStatus[0] = 0;
            pageStatus[1] = 0;

            mTxBuffer[0] = DM_CHKBLK;

            mTxBuffer[1] = (byte)((address >> 0) & 0xff);
            mTxBuffer[2] = (byte)((address >> 8) & 0xff);
            mTxBuffer[3] = (byte)((address >> 16) & 0xff);
            mTxBuffer[4] = (byte)((address >> 24) & 0xff);

            try
            {
                int retries = RequestRetryCnt;
                for (int i = 0; i < retries; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();
                    WriteBuffer(mTxBuffer, 5);

                    // Wait response
                    status = ReadByte(ref check, Timeout_NandEraseBlock * mDeviceInfo.FlashPagesPerBlock);
                    if (status == UErrno.OK)
                    {
                        if (check == DM_CHKBLK)
                        {
                            // DM_CHKBLK
                            status = ReadBuffer(ref mRxBuffer, 0, 1 + 8 + 8);
                            if (status == UErrno.OK)
                            {
                                blockStatus = mRxBuffer[0];
                                // pageStatus[0] holds the low 64 bits and pageStatus[1] the high
                                // ones, which is why the log prints [1] before [0].
                                pageStatus[0] = (ulong)mRxBuffer[1] + ((ulong)mRxBuffer[2] << 8) + ((ulong)mRxBuffer[3] << 16) + ((ulong)mRxBuffer[4] << 24) + ((ulong)mRxBuffer[5] << 32) + ((ulong)mRxBuffer[6] << 40) + ((ulong)mRxBuffer[7] << 48) + ((ulong)mRxBuffer[8] << 56);
                                pageStatus[1] = (ulong)mRxBuffer[9] + ((ulong)mRxBuffer[10] << 8) + ((ulong)mRxBuffer[11] << 16) + ((ulong)mRxBuffer[12] << 24) + ((ulong)mRxBuffer[13] << 32) + ((ulong)mRxBuffer[14] << 40) + ((ulong)mRxBuffer[15] << 48) + ((ulong)mRxBuffer[16] << 56);
                                Console.WriteLine("DM_CHKBLK addr=0x{0:X8} result: block status = 0x{1:X2}, page status = 0x{2:X16}{3:X16}", address, blockStatus, pageStatus[1], pageStatus[0]);
                                break;
                            }
                            else
                            {
                                Console.WriteLine("DM_CHKBLK addr=0x{0:X8} error: no DM_CHKBLK payload {1}", address, status);
                            }
                        }
                        else if (check == ERR)
                        {
                            // ERR
                            status = ReadByte(ref check, 10);
                            if (status == UErrno.OK)
                            {
                                status = check; // Error Code
                                Console.WriteLine("DM_CHKBLK addr=0x{0:X8} error: {1}", address, status);
                                break;
                            }
                            else
                            {
                                Console.WriteLine("DM_CHKBLK addr=0x{0:X8} error: no ERR payload {1}", address, status);
                            }
                        }
                        else
                        {
                            status = UErrno.SYS_PROTO;
                            Console.WriteLine("DM_CHKBLK addr=0x{0:X8} error: expected DM_CHKBLK/ERR response got {1}", address, check);
                        }
                    }
                    else
                    {
                        Console.WriteLine("DM_CHKBLK addr=0x{0:X8} no response: {1}", address, status);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("DM_CHKBLK addr=0x{0:X8} exeption: {1}", address, e.Message);
                status = UErrno.SYS_HW;
            }
            return status;
        }
        

        public int NAND_ReadStatusRegister(byte cmd, byte address, out byte status)
        {
            // Reads a NAND status register. It sends DM_RXSTS, the command and a one-byte register
            // address, and expects the echoed DM_RXSTS and one value byte, which goes to status.
            // Failures retry up to six times with the 100 ms default per byte.
            int eStatus = UErrno.SYS_HW;
            byte response = 0;

            mTxBuffer[0] = DM_RXSTS;
            mTxBuffer[1] = cmd;
            mTxBuffer[2] = address;

            status = 0;

            try
            {
                for (int i = 0; i < RequestRetryCnt; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    WriteBuffer(mTxBuffer, 3);

                    // Wait response
                    eStatus = ReadByte(ref response);
                    if (eStatus == UErrno.OK)
                    {
                        if (response == DM_RXSTS)
                        {
                            eStatus = ReadByte(ref response);
                            if (eStatus == UErrno.OK)
                            {
                                status = response;
                                break;
                            }
                            else
                            {
                                Console.WriteLine("DM_RXSTS cmd={0:X2} addr={1} error: {2}", cmd, address, eStatus);
                            }
                        }
                        else
                        {
                            Console.WriteLine("DM_RXSTS cmd={0:X2} addr={1} error: got unexpected response opcode {2}", cmd, address, response);
                            eStatus = UErrno.SYS_PROTO;
                        }
                    }
                    else
                    {
                        Console.WriteLine("DM_RXSTS cmd={0:X2} addr={1} error: {2}", cmd, address, eStatus);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("XM_RXSTS cmd={0:X2} addr={1} exeption: {2}", cmd, address, e.Message);
                eStatus = UErrno.SYS_HW;
            }
            return eStatus;
        }

        public int NAND_WriteStatusRegister(byte cmd, byte address, byte value)
        {
            // Writes one value byte to a NAND status register with DM_TXSTS, the command and the
            // register address, and waits for ACK, up to six attempts.
            int eStatus = UErrno.SYS_HW;
            byte response = 0;

            mTxBuffer[0] = DM_TXSTS;
            mTxBuffer[1] = cmd;
            mTxBuffer[2] = address;
            mTxBuffer[3] = value;

            try
            {
                for (int i = 0; i < RequestRetryCnt; i++)
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();

                    WriteBuffer(mTxBuffer, 4);

                    // Wait response
                    eStatus = ReadByte(ref response);
                    if (eStatus == UErrno.OK)
                    {
                        if (response == ACK)
                        {
                            break;
                        }
                        else
                        {
                            Console.WriteLine("DM_TXSTS cmd={0:X2} addr={1} val={2:X2} fail: got unexpected response opcode {3}", cmd, address, value, response);
                            eStatus = UErrno.SYS_PROTO;
                        }
                    }
                    else
                    {
                        Console.WriteLine("DM_TXSTS cmd={0:X2} addr={1} val={2:X2} error: {3}", cmd, address, value, eStatus);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("DM_TXSTS cmd={0:X2} addr={1} val={2:X2} error: {3}", cmd, address, value, e.Message);
                eStatus = UErrno.SYS_HW;
            }
            return eStatus;
        }

        public int NAND_CalculateChecksum(uint start, uint end, uint size, out uint result)
        {
            // Asks for a 32-bit checksum over a NAND range. start and end are absolute addresses
            // sent as page indices, and size is in bytes, sent as a page count rounded up. An
            // empty or reversed range, or size 0, returns SYS_HW without sending anything. There
            // is no try/catch, so serial exceptions reach the caller.
            result = 0;

            if (end <= start || size == 0)
            {
                Console.WriteLine("Invalid NAND range for checksum: start=0x{0:X8} end=0x{1:X8} size=0x{2:X8}", start, end, size);
                return UErrno.SYS_HW;
            }

            //send cmd
            mTxBuffer[0] = DM_CHKSM;
            // start and end are reused to hold the page indices; with 2 KB pages, 0x0800_0000 and
            // 0x0801_0000 become pages 0 and 32.
            start = NAND_GetPageAddress(start);
            mTxBuffer[1] = (byte)((start >> 0) & 0xff);
            mTxBuffer[2] = (byte)((start >> 8) & 0xff);
            mTxBuffer[3] = (byte)((start >> 16) & 0xff);
            mTxBuffer[4] = (byte)((start >> 24) & 0xff);

            end = NAND_GetPageAddress(end);
            mTxBuffer[5] = (byte)((end >> 0) & 0xff);
            mTxBuffer[6] = (byte)((end >> 8) & 0xff);
            mTxBuffer[7] = (byte)((end >> 16) & 0xff);
            mTxBuffer[8] = (byte)((end >> 24) & 0xff);

            // Rounds up: 70000 bytes with 2 KB pages give 35 pages.
            size = NAND_GetSizeInPage(size);
            mTxBuffer[9] = (byte)((size >> 0) & 0xff);
            mTxBuffer[10] = (byte)((size >> 8) & 0xff);
            mTxBuffer[11] = (byte)((size >> 16) & 0xff);
            mTxBuffer[12] = (byte)((size >> 24) & 0xff);

            Thread.Sleep(50);
            mSerialPort.DiscardInBuffer();
            mSerialPort.DiscardOutBuffer();
            WriteBuffer(mTxBuffer, 13);

            // Allows 10 ms per page with a 5 s floor: 1000 pages wait 10000 ms, 100 pages wait
            // 5000 ms.
            uint timeout = Math.Max(( size * 10 ), 5000);
            byte response = 0;
            int status = ReadByte(ref response, timeout);
            if (status == UErrno.OK)
            {
                if (response == DM_CHKSM)
                {
                    status = ReadBuffer(ref mRxBuffer, 0, 4);
                    if (status == UErrno.OK)
                    {
                        result = (uint)(mRxBuffer[0] + (mRxBuffer[1] << 8) + (mRxBuffer[2] << 16) + (mRxBuffer[3] << 24));
                    }
                }
                else if(response == ERR)
                {
                    status = ReadByte(ref response, 10);
                    if (status == UErrno.OK)
                    {
                        status = response; // Error Code
                        Console.WriteLine("NAND checksum error: {0}", status);
                    }
                    else
                    {
                        Console.WriteLine("NAND checksum error: no ERR payload {0}", status);
                    }
                }
                else
                {
                    status = UErrno.SYS_PROTO;
                }
            }
            return status;
        }

        public int NAND_ReadFlash(uint start, uint end, uint sizeInPages, string file)
        {
            // Copies good NAND pages from the absolute range [start, end) into a file that is
            // created or overwritten. Pages that fail with DEV_NAND_BAD_BLOCK are skipped and not
            // written, so the file holds only good pages back to back. It stops once sizeInPages
            // good pages are written; any other error stops early.
            int status = UErrno.SYS_HW;

            // Convert absolute flash addresses to page addresses
            uint startPage = NAND_GetPageAddress(start);
            // end is exclusive: with 2 KB pages, start 0x0800_0000 and end 0x0800_8000 cover pages
            // 0 to 15.
            uint endPage = NAND_GetPageAddress(end);
            uint currentPage = 0;
            uint goodPageCount = 0;

            using (BinaryWriter writer = new BinaryWriter(File.Open(file, FileMode.Create)))
            {
                try
                {
                    for (currentPage = startPage; currentPage < endPage; currentPage += 1)
                    {
                        status = NAND_ReadFlashPage(ref mRxBuffer, currentPage);
                        if (status == UErrno.OK)
                        {
                            writer.Write(mRxBuffer, 0, (int)mDeviceInfo.FlashPageSize);
                            // The count is incremented before the comparison, so sizeInPages 0
                            // still writes the first good page and then stops.
                            if ((++goodPageCount) < sizeInPages)
                            {
                                continue;
                            }
                            else
                            {
                                // Got enough good pages
                                break;
                            }
                        }
                        else
                        {
                            if (status == UErrno.DEV_NAND_BAD_BLOCK)
                            {
                                Console.WriteLine("Read NAND flash page {0:X6} warning: bad block", currentPage);
                                // A bad page is not counted and the scan moves on. If pages 3 and
                                // 4 are bad and 12 pages are wanted, the scan reads on through
                                // page 13.
                                status = UErrno.OK;
                                continue;
                            }
                            else
                            {
                                Console.WriteLine("Read NAND flash page {0:X6} error: {1}", currentPage, status);
                                break;
                            }
                        }
                    }

                    // Not enough good pages
                    if (goodPageCount < sizeInPages)
                    {
                        // Reaching this point with too few good pages replaces any earlier status,
                        // including an error that stopped the scan, with DEV_NAND_BAD_BLOCK.
                        Console.WriteLine("Read NAND flash page {0:X6}-{1:X6} for {2} pages fail: no enough good blocks", startPage, endPage, sizeInPages);
                        status = UErrno.DEV_NAND_BAD_BLOCK;
                    }

                }
                catch (Exception e)
                {
                    status = UErrno.SYS_HW;
                    Console.WriteLine("Read NAND flash page {0:X6} exception: {1}", currentPage, e.Message);
                }
                finally
                {
                    writer.Close();
                }
            }
            return status;
        }
    }
}
