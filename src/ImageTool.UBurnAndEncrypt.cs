/*
 * Drives a USB flash download to a device and handles the related form events. A background worker
 * runs UBurnWorker_DoWork, which prepares the link, checks and optionally clears flash block
 * protection, downloads every checked image row of dataGridView1 and then restores the protection.
 * The download erases first when the program settings ask for it, then writes each image page by
 * page and compares a host-side checksum with one computed by the device. Shared state is the
 * device info filled in by Uburn_QueryDeviceInfo, the device profile and the settings, so the
 * query has to run before the address, page and block sizes are used. The rest of the file handles
 * eFuse address-mode bits, the key and address text boxes, the encryption mode selector and the
 * file pickers.
 */
using System;
using System.Windows.Forms;
using System.Runtime;
using System.IO;
using System.IO.Ports;
using System.ComponentModel;
using System.Drawing;
using RtkUtils;

namespace ImageTool
{
    public partial class ImageTool : Form, DownloadInterface, AlarmInterface
    {
        /// <summary>
        /// Query device info, and check if device profile consist with device.
        /// </summary>
        private int Uburn_QueryDeviceInfo()
        {
            // Fills mDeviceInfo from the device. Every later size, page and block calculation in
            // this file reads that field, so it is only valid after this call succeeds.
            int ret = mUBurn.Query(ref mDeviceInfo, mRtSettings.ProgramConfig);
            if (ret != UErrno.OK)
            {
                HandleAlarm(AlarmLevel.Error, "Fail to query device info: {0}.", UErrno.GetErrorText(ret));
                return ret;
            }

            Download_UpdateLog("Device info:\n");
            Download_UpdateLog(string.Format("* DID:0x{0:X4}\n", mDeviceInfo.DID));
            Download_UpdateLog(string.Format("* ImageType:0x{0:X4}\n", mDeviceInfo.ImageType));
            // CmdSetVersion holds the major number in the high byte and the minor number in the
            // low byte, so 0x0102 is printed as "1.2".
            Download_UpdateLog(string.Format("* CmdSetVersion:{0}.{1}\n", (mDeviceInfo.CmdSetVersion >> 8) & 0xFF, mDeviceInfo.CmdSetVersion & 0xFF));

            if (mDeviceInfo.BootMediaType == RtkFlashType.NandFlash)
            {
                Download_UpdateLog("* BootMediaType:NAND\n");
                Download_UpdateLog(string.Format("* FlashMID:0x{0:X2}\n", mDeviceInfo.FlashMID));
                // Only Micron parts print the full 16-bit device ID. Other makers print just the
                // low byte.
                if (mDeviceInfo.FlashMID == FlashUtils.NAND_MFG_MICRON)
                {
                    Download_UpdateLog(string.Format("* FlashDID:0x{0:X4}\n", mDeviceInfo.FlashDID));
                }
                else
                {
                    Download_UpdateLog(string.Format("* FlashDID:0x{0:X2}\n", mDeviceInfo.FlashDID & 0xff));
                }
                Download_UpdateLog(string.Format("* FlashMFG:{0}\n", mDeviceInfo.FlashMFG));
                Download_UpdateLog(string.Format("* FlashModel:{0}\n", mDeviceInfo.FlashModel));
                // FlashCapacity is in bytes; 128 MB equals 1 Gb. For example, 134217728 bytes
                // prints as "1Gb/128MB", and integer division drops any fraction.
                Download_UpdateLog(string.Format("* FlashCapacity:{0}Gb/{1}MB\n", mDeviceInfo.FlashCapacity / 1024 / 1024 / 128, mDeviceInfo.FlashCapacity / 1024 / 1024));
                Download_UpdateLog(string.Format("* FlashBlockSize:{0}KB\n", mDeviceInfo.FlashBlockSize / 1024));
                Download_UpdateLog(string.Format("* FlashPageSize:{0}B\n", mDeviceInfo.FlashPageSize));
                Download_UpdateLog(string.Format("* FlashOobSize:{0}B\n", mDeviceInfo.FlashOobSize));
                Download_UpdateLog(string.Format("* FlashPagesPerBlock:{0}\n", mDeviceInfo.FlashPagesPerBlock));
                Download_UpdateLog(string.Format("* FlashBlocksPerLun:{0}\n", mDeviceInfo.FlashBlocksPerLun));
                Download_UpdateLog(string.Format("* FlashLunsPerTarget:{0}\n", mDeviceInfo.FlashLunsPerTarget));
                Download_UpdateLog(string.Format("* FlashTargets:{0}\n", mDeviceInfo.FlashTargets));
                Download_UpdateLog(string.Format("* FlashMaxBadBlocksPerLun:{0}\n", mDeviceInfo.FlashMaxBadBlocksPerLun));
                Download_UpdateLog(string.Format("* FlashReqHostEccLevel:{0}\n", mDeviceInfo.FlashReqHostEccLevel));

            }
            else
            {
                Download_UpdateLog("* BootMediaType:NOR\n");
                Download_UpdateLog(string.Format("* FlashMID:0x{0:X2}\n", mDeviceInfo.FlashMID));
                Download_UpdateLog(string.Format("* FlashDID:0x{0:X4}\n", mDeviceInfo.FlashDID));
            }

            // check flash type
            if (mDeviceInfo.BootMediaType != mDeviceProfile.Flash)
            {
                string mismatchText = string.Format("Flash type mis-match:\n* Device: {0}\n* Device Profile: {1}\n", mDeviceInfo.BootMediaType.ToString(), mDeviceProfile.Flash.ToString());
                HandleAlarm(AlarmLevel.Error, "{0}Please select a proper device profile for the attached device.", mismatchText);
                Download_UpdateLog("ERROR: " + mismatchText);
                return UErrno.SYS_PARAM;
            }

            if (mDeviceInfo.BootMediaType == RtkFlashType.NandFlash)
            {
                // A non-zero required host ECC level means the part needs ECC that this path does
                // not provide, so such models are rejected.
                if (mDeviceInfo.FlashReqHostEccLevel > 0)
                {
                    HandleAlarm(AlarmLevel.Error, "Unsupported NAND flash model, which has no internal ECC and requires {0} bit host ECC.", mDeviceInfo.FlashReqHostEccLevel);
                    Download_UpdateLog("ERROR: Unsupported NAND flash model!\n");
                    return UErrno.SYS_PARAM;
                }

                // update image path settings
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // Only rows whose first-column check box is set are validated. Columns 4 and 5
                    // hold the start and end addresses as hex text.
                    if ((Boolean)row.Cells[0].FormattedValue && row.Cells[0].FormattedValue != null)
                    {
                        string name = (String)row.Cells[1].FormattedValue;
                        uint startAddr = Convert.ToUInt32((String)row.Cells[4].FormattedValue, 16);
                        uint endAddr = Convert.ToUInt32((String)row.Cells[5].FormattedValue, 16);

                        // Both ends of every checked NAND range must sit on an erase-block
                        // boundary. With a 0x20000 block size, 0x100000 passes but 0x130000 fails
                        // (0x130000 / 0x20000 = 9.5), and the query returns SYS_PARAM.
                        if (startAddr % mDeviceInfo.FlashBlockSize != 0 || endAddr % mDeviceInfo.FlashBlockSize != 0)
                        {
                            HandleAlarm(AlarmLevel.Error, "{0} address range 0x{1:X8}-0x{2:X8} not aligned to NAND block size 0x{3:X}.", name, startAddr, endAddr, mDeviceInfo.FlashBlockSize);
                            Download_UpdateLog(string.Format("ERROR: {0} address range not aligned\n", name));
                            return UErrno.SYS_PARAM;
                        }
                    }
                }
            }

            // Reaching here means every check passed, so ret still holds the OK from the query.
            return ret;
        }

        /// <summary>
        /// Check if flash is locked for erase or program
        /// </summary>
        /// <param name="protection">The value of flash related protection bits</param>
        private int UBurn_CheckFlashLock(out Boolean isLocked, out byte protection)
        {
            // The outputs are preset so a failed register read reports unlocked with no protection
            // bits.
            protection = 0;
            isLocked = false;
            int ret;

            // NAND reads the protection feature register. NOR reads status register 1. In both
            // cases the result counts as locked when any bit under the block-protection mask is
            // set.
            if (Uburn_IsNand())
            {
                // Check block protection bits of status register
                byte protectionMask = FlashUtils.NAND_REG_PROTECTION_BP_MASK;

                // Winbond and Micron use a different set of block-protection bits than the default
                // NAND mask.
                if (mDeviceInfo.FlashMID == FlashUtils.NAND_MFG_WINBOND || mDeviceInfo.FlashMID == FlashUtils.NAND_MFG_MICRON)
                {
                    // winbond and micron
                    protectionMask = FlashUtils.NAND_REG_PROTECTION_BP_MASK_WINBOND_MICRON;
                }

                // protection receives the raw register value, and the caller later writes it back
                // to restore the lock.
                ret = mUBurn.NAND_ReadStatusRegister(FlashUtils.NAND_CMD_GET_FEATURES, FlashUtils.NAND_REG_PROTECTION, out protection);
                if (ret == UErrno.OK)
                {
                    if ((protection & protectionMask) != 0)
                    {
                        isLocked = true;
                    }
                }
            }
            else
            {
                // Check block protection bits of status register
                byte[] status = new byte[2];
                byte protectionMask = FlashUtils.NOR_STATUS_REGISTER1_BP_MASK;
                byte length = 1;

                // Only one status byte is requested; the second buffer byte is not read
                // afterwards.
                ret = mUBurn.NOR_ReadStatusRegister(ref status, FlashUtils.NOR_CMD_READ_STATUS_REGISTER1, length);
                if (ret == UErrno.OK)
                {
                    protection = status[0];
                    if ((protection & protectionMask) != 0)
                    {
                        isLocked = true;
                    }
                }

            }
            return ret;
        }

        /// <summary>
        /// Returns OK to go on, SYS_CANCEL when the user or settings choose to abort, or the error
        /// from reading or clearing the lock. needUnlock tells the caller to write protection back
        /// after the operation.
        /// </summary>
        private int UBurn_CheckAndProcessFlashLock(bool isErase, out bool needUnlock, out byte protection)
        {
            // The saved setting picks the action. A Prompt value asks the user each time.
            int followUpAction = mRtSettings.FlashProtectionProcess;
            needUnlock = false;
            protection = 0;
            int ret;
            bool isLocked;

            ret = UBurn_CheckFlashLock(out isLocked, out protection);
            if (ret != UErrno.OK)
            {
                Download_UpdateLog(string.Format("ERROR: Flash protection check fail({0})!\n", ret));
                return ret;
            }

            if (isLocked)
            {
                // Block protection detected
                Download_UpdateLog("WARNING: Flash block protection detected!\n");
                if (followUpAction == RtSettings.FlashProtectionProcessPrompt)
                {
                    // This may show a modal dialog from the worker thread and blocks until the
                    // user picks an action.
                    followUpAction = ConfirmFlashProtectionProcess(protection, isErase);
                }
                if (followUpAction == RtSettings.FlashProtectionProcessUnlock)
                {
                    // needUnlock is set before the unlock attempt, so the caller knows to restore
                    // the original bits.
                    needUnlock = true;
                    Download_UpdateLog("Remove the flash block protection...\n");
                    ret = UBurn_UnlockFlash();
                    if (ret != UErrno.OK)
                    {
                        Download_UpdateLog("ERROR: Fail to remove the flash block protection!\n");
                        return ret;
                    }
                }
                else if (followUpAction == RtSettings.FlashProtectionProcessAbort)
                {
                    Download_UpdateLog("WARNING: Operation aborted for block protection.\n");
                    return UErrno.SYS_CANCEL;
                }
                else
                {
                    // Any action other than unlock or abort carries on with protection still set,
                    // so writes into protected blocks may fail later.
                    Download_UpdateLog("WARNING: Trying to operate with block protection!\n");
                }
            }

            return UErrno.OK;
        }

        /// <summary>
        /// Unlocking writes zero to the whole protection register or status register 1.
        /// </summary>
        private int UBurn_UnlockFlash()
        {
            return UBurn_LockFlash(0);
        }

        /// <summary>
        /// Writes the given byte to the NAND protection feature register, or to NOR status register
        /// 1. Passing back the value read by UBurn_CheckFlashLock restores the earlier lock.
        /// </summary>
        private int UBurn_LockFlash(byte protection)
        {
            int ret;
            if (Uburn_IsNand())
            {
                ret = mUBurn.NAND_WriteStatusRegister(FlashUtils.NAND_CMD_SET_FEATURES, FlashUtils.NAND_REG_PROTECTION, protection);
            }
            else
            {
                byte[] status = new byte[1] { protection };
                ret = mUBurn.NOR_WriteStatusRegister(FlashUtils.NOR_CMD_WRITE_STATUS_REGISTER1, 1, status);
            }

            return ret;
        }

        /// <summary>
        /// Runs on the UI thread. It shows the confirmation dialog modally and returns the action
        /// chosen there.
        /// </summary>
        private int HandleConfirmFlashProtectionProcess(byte protection, bool isErase)
        {
            int followUpAction;
            bool isRemembered = this.rememberFlashProtectionProcessToolStripMenuItem.Checked;
            using (FlashProtectionProcessConfirmForm confirmForm = new FlashProtectionProcessConfirmForm(this, protection, isRemembered))
            {
                confirmForm.ShowDialog();
                // When the user asks to remember the choice, it is saved into the settings and the
                // menu check is set, so later runs use that action without asking unless the saved
                // value is Prompt.
                if (confirmForm.RememberFollowUpAction)
                {
                    mRtSettings.FlashProtectionProcess = confirmForm.FollowUpAction;
                    this.rememberFlashProtectionProcessToolStripMenuItem.Checked = true;
                }
                followUpAction = confirmForm.FollowUpAction;
            }
            return followUpAction;
        }

        /// <summary>
        /// The worker thread calls this, so Invoke moves the dialog onto the UI thread and waits
        /// for it to close; the returned object is unboxed to the chosen action.
        /// </summary>
        private int ConfirmFlashProtectionProcess(byte protection, bool isErase)
        {
            int followUpAction = RtSettings.FlashProtectionProcessPrompt;
            if (this.InvokeRequired)
            {
                followUpAction = (int)this.Invoke(new ConfirmFlashProtectionDelegate(HandleConfirmFlashProtectionProcess), protection, isErase);
            }
            else
            {
                followUpAction = HandleConfirmFlashProtectionProcess(protection, isErase);
            }
            return followUpAction;
        }

        /// <summary>
        /// Reads which SPI address mode the eFuse selects for NOR. Three-byte mode is the result on
        /// NAND, on an unprogrammed byte, or when bit 1 is clear.
        /// </summary>
        private int UBurn_OtpQuerySpicAddrMode(out SpicAddrMode mode)
        {
            int ret = -1;
            int index;
            byte[] efuse = new byte[mDeviceProfile.LogicalEfuseLen];

            // This preset stays in place when the read fails, so callers still get a usable mode
            // along with the error.
            mode = SpicAddrMode.ThreeByteMode; // Default value as safe

            if (Uburn_IsNand())
            {
                return UErrno.OK;
            }

            // Read eFuse from floader preset environment, exclude from progress indicator
            ret = mUBurn.OtpReadLogicalMap(0, mDeviceProfile.LogicalEfuseLen, ref efuse);
            if (ret != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Fail to read eFuse ({0})!\n", UErrno.GetErrorText(ret));
                return ret;
            }

            // For NOR supports more than 16MB
            index = 2;
            int efValue = efuse[index]; // eFuse[0x2] bit[1]

            // 0xFF is treated as an unprogrammed byte and means the default of 16 MB or less.
            // Otherwise 0x02 selects four-byte mode and 0x00 selects three-byte mode.
            if (efValue != 0xFF)
            {
                if (((efValue >> 1) & 0x1) == 0x1)
                {
                    mode = SpicAddrMode.FourByteMode;
                    Download_UpdateLog("Current supported Flash size >16MB\n");
                }
                else
                {
                    Download_UpdateLog("Current supported Flash size <=16MB\n");
                }
            }
            else
            {
                Download_UpdateLog("Current supported Flash size <=16MB as default\n");
            }

            return ret;
        }

        /// <summary>
        /// Programs byte 2 bit 1 of the eFuse so that it matches mode, then reads the map back to
        /// check it. Cancellation is checked between each device step, and the method returns early
        /// with OK when nothing needs to change.
        /// </summary>
        private int UBurn_OtpSetSpicAddrMode(BackgroundWorker worker, SpicAddrMode mode)
        {
            int ret = -1;
            int index;
            byte[] efuse = new byte[mDeviceProfile.LogicalEfuseLen];

            if (Uburn_IsNand())
            {
                return UErrno.OK;
            }

            if (worker.CancellationPending)
            {
                return UErrno.SYS_CANCEL;
            }

            // Read eFuse from floader preset environment
            ret = mUBurn.OtpReadLogicalMap(0, mDeviceProfile.LogicalEfuseLen, ref efuse);
            if (ret != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Fail to read eFuse ({0})!\n", UErrno.GetErrorText(ret));
                return ret;
            }

            if (worker.CancellationPending)
            {
                return UErrno.SYS_CANCEL;
            }

            // For NOR supports more than 16MB
            index = 2;
            int efValue = efuse[index]; // eFuse[0x2] bit[1]

            if (efValue != 0xFF)
            {
                // This comparison, and the one after verification, rely on the integer value of
                // mode being the bit value itself: 0 for three-byte and 1 for four-byte, which
                // matches the 0x02 written below.
                if (((efValue >> 1) & 0x1) == (int)mode)
                {
                    Download_UpdateLog("No need to change supported Flash size\n");
                    return UErrno.OK;
                }
                else
                {
                    // Clears bit 1 and then sets it from mode, keeping the other bits. For
                    // example, 0x00 with four-byte mode becomes 0x02.
                    efValue &= ~0x2;
                    efValue |= (((int)mode << 1) & 0x2);
                }
            }
            else
            {
                // An unprogrammed 0xFF already means 16 MB or less, so it is replaced only when
                // four-byte mode is wanted.
                if (mode == SpicAddrMode.FourByteMode)
                {
                    efValue = 0x02; // Default is <16MB
                }
                else
                {
                    Download_UpdateLog("No need to change default supported Flash size\n");
                    return UErrno.OK;
                }
            }

            efuse[index] = (byte)(efValue & 0xFF);

            if (worker.CancellationPending)
            {
                return UErrno.SYS_CANCEL;
            }

            Download_UpdateLog("Program eFuse to change supported Flash size to {0}16MB...\n", mode == SpicAddrMode.FourByteMode ? ">" : "<=");

            // Write eFuse from floader preset environment
            ret = mUBurn.OtpWriteLogicalMap(index, 1, ref efuse);
            if (ret != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Fail to program eFuse[0x{0:X}] ({1})!\n", index, UErrno.GetErrorText(ret));
                return ret;
            }

            if (worker.CancellationPending)
            {
                return UErrno.SYS_CANCEL;
            }

            // Verify programming
            ret = mUBurn.OtpReadLogicalMap(0, mDeviceProfile.LogicalEfuseLen, ref efuse);
            if (ret != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Fail to read eFuse ({0})!\n", UErrno.GetErrorText(ret));
                return ret;
            }

            efValue = efuse[index]; // eFuse[0x2] bit[1]
            if (((efValue >> 1) & 0x1) == (int)mode)
            {
                Download_UpdateLog("Program eFuse done\n");
                return UErrno.OK;
            }
            else
            {
                // A mismatch after programming falls through to the general failure message and
                // returns SYS_CHK.
                Download_UpdateLog("ERROR: Fail to verify eFuse[0x{0:X}]!\n", index);
            }

            Download_UpdateLog("ERROR: Fail to program eFuse\n");
            return UErrno.SYS_CHK;
        }

        /// <summary>
        /// Worker body. Each step stores its error code in e.Result and returns at the first
        /// failure, and UBurnWorker_RunWorkerCompleted reports that result.
        /// </summary>
        private void UBurnWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int ret = 0;
            int extRet = 0;

            byte flashProtection = 0x0;
            bool needUnlock = false;

            // NextOp: 1.Reset; 2:Reboot; 3:Nothing;
            byte NextOp = UBurn.NEXTOP_HOLD_ON;

            uint Param = 0x00;

            try
            {
                SetProgress(0);
                Download_UpdateLog("USB download started...\n");

                ret = Download_UsbPrepare(mUBurnWorker);
                if (ret != UErrno.OK)
                {
                    e.Result = ret;
                    return;
                }

                ret = UBurn_CheckFlashAccessOver16MB();
                if (ret != UErrno.OK)
                {
                    e.Result = ret;
                    return;
                }

                // Cancellation is checked between steps, but not during UBurn_DownloadImage, which
                // polls it itself.
                if (mUBurnWorker.CancellationPending)
                {
                    e.Result = UErrno.SYS_CANCEL;
                    return;
                }

                // Check flash block protection and unlock if user selected
                ret = UBurn_CheckAndProcessFlashLock(false, out needUnlock, out flashProtection);
                if (ret != UErrno.OK)
                {
                    e.Result = ret;
                    return;
                }

                if (mUBurnWorker.CancellationPending)
                {
                    e.Result = UErrno.SYS_CANCEL;
                    return;
                }

                // The stopwatch starts only once the actual download begins, so preparation and
                // lock handling are not timed.
                mStopwatch.Start();
                // Download image
                ret = UBurn_DownloadImage();

                // Protection is restored whether or not the download succeeded, so a failed
                // download does not leave the flash unlocked.
                if (needUnlock)
                {
                    Download_UpdateLog("Restore the flash block protection...\n");
                    extRet = UBurn_LockFlash(flashProtection);
                    if (extRet != UErrno.OK)
                    {
                        Download_UpdateLog(string.Format("ERROR: Fail to restore the flash block protection ({0})!\n", extRet));
                    }
                }

                // A download error takes priority over an error from restoring protection when
                // choosing the result.
                if (ret != UErrno.OK)
                {
                    e.Result = ret;
                    return;
                }
                else if (extRet != UErrno.OK)
                {
                    e.Result = extRet;
                    return;
                }
                else
                {
                    e.Result = UErrno.OK;
                }

                // A cancellation arriving after a successful download keeps the OK result but
                // skips the next operation.
                if (mUBurnWorker.CancellationPending)
                {
                    return;
                }

                // NextOp: 1.Reset; 2:Reboot; 3:Nothing;
                if (this.toolStripMenuItem_ResetAfterDownload.Checked)
                {
                    NextOp = UBurn.NEXTOP_RESET;
                }
                ret = mUBurn.NextOperation(NextOp, Param);
                if (ret != UErrno.OK)
                {
                    Download_UpdateLog("WARNING: NEXTOP fail ({0})!\n", ret);
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes SYS_HW, and a best-effort relock is tried when protection
                // had been cleared.
                e.Result = UErrno.SYS_HW;

                Console.WriteLine("USB download exception: " + ex.Message);
                if (needUnlock)
                    UBurn_LockFlash(flashProtection);
            }
        }

        /// <summary>
        /// Sends the flash loader file in 2048-byte chunks to consecutive addresses starting at
        /// imageAddr. It stops at the first transfer error or once the whole file length has been
        /// sent.
        /// </summary>
        private int UBurn_TxFloaderData(string imagePath, uint imageAddr)
        {
            int ret = 0;
            Byte[] buf = new Byte[2048];
            int len;
            long txSum = 0;
            long imageLen;

            using (Stream input = File.Open(imagePath, FileMode.Open, FileAccess.Read))
            {
                uint addr = imageAddr;

                imageLen = input.Length;
                txSum = 0;
                len = input.Read(buf, 0, 2048);
                while (len > 0)
                {
                    // The last argument is true here, unlike the image transfers, which pass
                    // false.
                    ret = mUBurn.Transfer(buf, 0, len, 2048, addr, true);

                    if (ret != UErrno.OK)
                    {
                        break;
                    }

                    txSum += len;
                    // The loop stops on the byte count rather than waiting for Read to return 0,
                    // so no empty read is issued after the last chunk.
                    if (txSum >= imageLen)
                    {
                        break;
                    }
                    addr += (uint)len;
                    len = input.Read(buf, 0, 2048);
                }
                input.Close();
            }

            if (ret == UErrno.OK)
            {
                Console.WriteLine("Floader TX done: image length = {0} TX size = {1}", imageLen, txSum);
            }
            else
            {
                Console.WriteLine("Floader TX fail: image length = {0} TX size = {1} error = {2}", imageLen, txSum, UErrno.GetErrorText(ret));
            }
            return ret;
        }

        /// <summary>
        /// Rounds an address down to its erase block. With a 0x20000 block, 0x21800 becomes
        /// 0x20000.
        /// </summary>
        private uint UBurn_GetBlockAlignedNandAddress(uint address)
        {
            return address - (address % mDeviceInfo.FlashBlockSize);
        }

        /// <summary>
        /// Writes one image file page by page between startAddr and endAddr, updates progress and
        /// logs the outcome. On NAND, a block reported bad or worn is skipped by rewinding the file
        /// and starting again in the next block.
        /// </summary>
        private int UBurn_TxImageData(string imageName, string imagePath, uint startAddr, uint endAddr)
        {
            int ret = 0;
            Byte[] buf = new Byte[4096];
            int len;
            // Each read asks for one flash page of data, so the page size must not exceed the
            // 4096-byte buffer.
            int pageSize = (int)mDeviceInfo.FlashPageSize;
            long txSum = 0;
            long imageLen;

            using (Stream input = File.Open(imagePath, FileMode.Open, FileAccess.Read))
            {
                Download_UpdateLog(imageName + " download...\n");
                // BeginInvoke updates the label on the UI thread without waiting for it.
                BeginInvoke(new Action(() => label4.Text = imageName + ":"));

                imageLen = input.Length;

                Console.WriteLine("Image {0} TX: length = 0x{1:X} startAddr = 0x{2:X} endAddr = 0x{3:X}", imageName, imageLen, startAddr, endAddr);

                txSum = 0;
                len = input.Read(buf, 0, pageSize);

                if (Uburn_IsNand())
                {
                    // Writing starts at the block containing startAddr, which is block-aligned
                    // already when the query check has passed.
                    uint currBlockAddr = UBurn_GetBlockAlignedNandAddress(startAddr);
                    uint pos = currBlockAddr;

                    while (len > 0)
                    {
                        // Running past endAddr, for example after skipping bad blocks, fails with
                        // SYS_OVERRANGE instead of writing outside the partition.
                        if (pos >= endAddr)
                        {
                            Console.WriteLine("Image TX fail: overrange addr = 0x{0:X} end addr = 0x{1:X}", pos, endAddr);
                            ret = UErrno.SYS_OVERRANGE;
                            break;
                        }

                        // transfer must be page-aligned
                        ret = mUBurn.Transfer(buf, 0, len, pageSize, pos, false);

                        if (ret == UErrno.OK)
                        {
                            currBlockAddr = UBurn_GetBlockAlignedNandAddress(pos);
                            // pos advances by one page. Progress is refreshed only when the next
                            // page starts a new block, so with 2048-byte pages and 0x20000 blocks
                            // it updates every 64 pages.
                            pos += mDeviceInfo.FlashPageSize;
                            uint nextBlockAddr = UBurn_GetBlockAlignedNandAddress(pos);

                            txSum += len;
                            if (nextBlockAddr > currBlockAddr)
                            {
                                SetProgress((int)(100 * txSum / imageLen));
                            }

                            if (txSum >= imageLen)
                            {
                                SetProgress(100);
                                Console.WriteLine("Image TX done: image length = 0x{0:X} TX size = 0x{1:X}", imageLen, txSum);
                                break;
                            }
                            len = input.Read(buf, 0, pageSize);
                        }
                        else if (UErrno.DEV_NAND_BAD_BLOCK == ret || UErrno.DEV_NAND_WORN_BLOCK == ret)
                        {
                            /* rollback when bad block since next block addr already assigned to pos */
                            Console.WriteLine("STX rollback from ADDR=0x{0:X8} txSum={1:X}", pos, txSum);
                            // pos is the page that failed. The file is moved back by the bytes
                            // already written into this block plus the unsent buffer, so the whole
                            // block's data is written again from the start of the next block.
                            currBlockAddr = UBurn_GetBlockAlignedNandAddress(pos);
                            long rollbackSize = pos - currBlockAddr + len;
                            if (pos > currBlockAddr)
                            {
                                txSum -= pos - pageSize - currBlockAddr;
                            }
                            // For example, with 0x800 pages and a failure at block offset 0x1000,
                            // rollbackSize is 0x1800, and writing resumes at the following block
                            // address.
                            input.Seek(-rollbackSize, SeekOrigin.Current);

                            // prepare to transfer in next block
                            pos = currBlockAddr + mDeviceInfo.FlashBlockSize;
                            len = input.Read(buf, 0, pageSize);
                            Console.WriteLine("STX rollback to ADDR=0x{0:X8} with SIZE=0x{1:X8} txSum={2:X}", pos, rollbackSize, txSum);
                        }
                        else
                        {
                            // handle other download fail
                            Console.WriteLine("Fail to TX image {0}: {1}", imageName, ret);
                            break;
                        }
                    }
                }
                else
                {
                    // NOR flash
                    uint pos = startAddr;
                    while (len > 0)
                    {
                        ret = mUBurn.Transfer(buf, 0, len, pageSize, pos, false);
                        if (ret != UErrno.OK)
                        {
                            Console.WriteLine("Image TX error: addr = {0:X8} TX size = {1:X}", pos, txSum);
                            break;
                        }
                        pos += (uint)len;
                        txSum += len;
                        // Progress is a percentage of bytes sent. 0x1800 of 0x3000 bytes shows 50.
                        SetProgress((int)(100 * txSum / imageLen));

                        if (txSum >= imageLen)
                        {
                            Console.WriteLine("Image TX done: image length = 0x{0:X} TX size = 0x{1:X}", imageLen, txSum);
                            break;
                        }
                        len = input.Read(buf, 0, pageSize);
                    }
                }

                if (ret == UErrno.OK)
                {
                    Download_UpdateLog(imageName + " download done.\n");
                }
                else
                {
                    Download_UpdateLog(string.Format("ERROR: " + imageName + " download fail, {0}!\n", UErrno.GetErrorText(ret)));
                }

                input.Close();
            }
            return ret;
        }

        /// <summary>
        /// Performs the handshake and logs any error except SYS_PERM. The code is returned
        /// unchanged, so the caller still sees SYS_PERM.
        /// </summary>
        private int Uburn_Handshake()
        {
            int ret = 0;
            ret = mUBurn.Handshake();
            switch (ret)
            {
                case UErrno.OK:
                    break;

                case UErrno.SYS_PERM:
                    break;

                default:
                    Console.WriteLine("Handshake fail: {0}", UErrno.GetErrorText(ret));
                    break;
            }
            return ret;
        }

        private int Uburn_DownloadFloader()
        {
            int ret = 0;

            Console.WriteLine("Download flashloader");

            string path = GetFloaderPath();
            // A null path from GetFloaderPath, for example when no file was chosen, is reported as
            // a cancellation.
            if (path == null)
            {
                return UErrno.SYS_CANCEL;
            }

            // reset TX state
            mUBurn.Reset();

            ret = UBurn_TxFloaderData(path, mDeviceProfile.FloaderAddress);

            if (ret == UErrno.OK)
            {
                // for progress bar processing
                ret = mUBurn.EndTransfer();
            }

            return ret;
        }

        /// <summary>
        /// Optionally erases, then sends and checksums each checked row in grid order. It stops at
        /// the first failure and returns that code, or SYS_CANCEL as soon as cancellation is seen.
        /// </summary>
        private int UBurn_DownloadImage()
        {
            int ret = 0;
            int imageCount = 0;
            bool eraseBeforeWrite = false;

            // The erase strategy comes from the bits under CFG_FLASH_ERASE_STRATEGY_MASK in
            // ProgramConfig.
            if ((mRtSettings.ProgramConfig & UBurn.CFG_FLASH_ERASE_STRATEGY_MASK) == UBurn.CFG_FLASH_ERASE_BEFORE_WRITE)
            {
                eraseBeforeWrite = true;
            }

            mUBurn.Reset();

            if (mUBurnWorker.CancellationPending)
            {
                return UErrno.SYS_CANCEL;
            }

            if (eraseBeforeWrite)
            {
                ret = UBurn_EraseFlash();
                // A cancelled erase is not logged as an error. The cancellation check that follows
                // turns it into SYS_CANCEL.
                if (ret != UErrno.OK && ret != UErrno.SYS_CANCEL)
                {
                    Download_UpdateLog(string.Format("ERROR: Erase flash fail, {0}!\n", UErrno.GetErrorText(ret)));
                    return ret;
                }
            }

            if (mUBurnWorker.CancellationPending)
            {
                return UErrno.SYS_CANCEL;
            }

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (mUBurnWorker.CancellationPending)
                {
                    return UErrno.SYS_CANCEL;
                }

                // Column 0 is the select box, 1 the name, 2 the file path, and 4 and 5 the hex
                // start and end addresses.
                if ((Boolean)row.Cells[0].FormattedValue)
                {
                    uint startAddr = Convert.ToUInt32((String)row.Cells[4].FormattedValue, 16);
                    uint endAddr = Convert.ToUInt32((String)row.Cells[5].FormattedValue, 16);

                    string path = (String)row.Cells[2].FormattedValue;
                    string name = (String)row.Cells[1].FormattedValue;

                    // imageCount counts rows that were attempted, including the one that failed.
                    ++imageCount;
                    ret = UBurn_TxImageData(name, path, startAddr, endAddr);
                    if (ret != UErrno.OK)
                    {
                        break;
                    }

                    if (mUBurnWorker.CancellationPending)
                    {
                        return UErrno.SYS_CANCEL;
                    }

                    // Each image is verified right after it is written, so a mismatch stops the
                    // run before the next image.
                    ret = UBurn_Checksum(startAddr, endAddr, path);
                    if (ret != UErrno.OK)
                    {
                        Download_UpdateLog(string.Format("ERROR: {0} checksum fail, {1}!\n", name, UErrno.GetErrorText(ret)));
                        break;
                    }
                }
            }

            if (imageCount == 0)
            {
                Download_UpdateLog("No images selected!\n");
            }
            else if (ret == UErrno.OK && imageCount > 0)
            {
                Download_UpdateLog("All images download done.\n");
            }

            return ret;
        }

        /// <summary>
        /// Compares a host-side sum of the file with the device's checksum of the written range. It
        /// returns SYS_CHK on mismatch, or the device call's error.
        /// </summary>
        private int UBurn_Checksum(uint start, uint end, string filepath)
        {
            int ret = UErrno.SYS_PARAM;
            uint checksum = 0, checksumFromDevice = 0;
            uint filelen = (uint)(new FileInfo(filepath).Length);

            if (mDeviceInfo.BootMediaType == RtkFlashType.NandFlash)
            {
                int ret_len;
                int buf_len = 0;
                int page_size = (int)mDeviceInfo.FlashPageSize;
                Byte[] buf = new Byte[4096];

                using (Stream input_stream = File.Open(filepath, FileMode.Open, FileAccess.Read))
                {
                    // The buffer is filled with 0xFF before each read, so a short final page is
                    // summed as if padded with erased bytes. For example, a 5000-byte file with
                    // 2048-byte pages is summed as three full pages.
                    SysUtils.Memset(buf, 0, 0xFF, page_size);
                    ret_len = input_stream.Read(buf, 0, page_size);
                    while (ret_len > 0)
                    {
                        for (int i = 0; i < page_size; i += 4)
                        {
                            // Adds each page as little-endian 32-bit words into a uint. The loop
                            // covers the whole page size regardless of how many bytes were read.
                            checksum += buf[i] | (uint)buf[i + 1] << 8 | (uint)buf[i + 2] << 16 | (uint)buf[i + 3] << 24;
                        }
                        buf_len += ret_len;
                        if (buf_len >= filelen)
                        {
                            break;
                        }
                        SysUtils.Memset(buf, 0, 0xFF, page_size);
                        ret_len = input_stream.Read(buf, 0, page_size);
                    }
                    input_stream.Close();
                }

                // The device computes its checksum over the NAND range, given the file length.
                ret = mUBurn.NAND_CalculateChecksum(start, end, filelen, out checksumFromDevice);
                if (ret == UErrno.OK && checksum != checksumFromDevice)
                {
                    Console.WriteLine("Checksum error: checksum=0x{0:X8} checksumFromDevice=0x{1:X8}", checksum, checksumFromDevice);
                    ret = UErrno.SYS_CHK;
                }

                return ret;
            }

            using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    uint temp4ByteValue = 0;
                    byte temp1ByteValue = 0;
                    // NOR sums only the file's real bytes. For example, a 10-byte file gives two
                    // little-endian words, and the leftover bytes add b0 + (b1 << 8).
                    uint leftover = filelen % 4;
                    uint totalSets = (filelen - leftover) / 4;
                    int i = 0;

                    while (totalSets-- != 0)
                    {
                        temp4ByteValue = br.ReadUInt32();
                        checksum += temp4ByteValue;
                    }

                    for (; i < leftover; i++)
                    {
                        temp1ByteValue = br.ReadByte();
                        // Leftover bytes are shifted to their little-endian position, as if the
                        // last word were zero-padded.
                        checksum += (uint)(temp1ByteValue << (i * 8));
                    }
                    br.Close();
                }
                fs.Close();
            }

            // Unlike NAND, the NOR device checksum is taken from start over filelen bytes, with no
            // end address.
            ret = mUBurn.NOR_CalculateChecksum(ref checksumFromDevice, start, filelen);
            if (ret == UErrno.OK && checksum != checksumFromDevice)
            {
                ret = UErrno.SYS_CHK;
            }

            return ret;
        }

        /// <summary>
        /// Erases the range of each checked row. NAND uses the full start-to-end range, and a
        /// failure stops the loop. NOR uses 4 KB sectors, retries up to three times and goes on to
        /// the next row, so ret reflects the last erase tried.
        /// </summary>
        private int UBurn_EraseFlash()
        {
            uint startAddr = 0;
            uint endAddr = 0;
            uint eraseSize = 0;
            int ret = 0;

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (mUBurnWorker.CancellationPending)
                {
                    return UErrno.SYS_CANCEL;
                }

                if ((Boolean)row.Cells[0].FormattedValue)
                {
                    startAddr = Convert.ToUInt32((String)row.Cells[4].FormattedValue, 16);
                    if (mDeviceInfo.BootMediaType == RtkFlashType.NandFlash)
                    {
                        endAddr = Convert.ToUInt32((String)row.Cells[5].FormattedValue, 16);

                        Download_UpdateLog(string.Format("NAND erase 0x{0:X8} - 0x{1:X8}, {2}KB.\n", startAddr, endAddr, (endAddr - startAddr) >> 10));

                        // The NAND erase length is passed as a count of pages over the whole
                        // range.
                        eraseSize = (endAddr - startAddr) / mDeviceInfo.FlashPageSize;

                        ret = mUBurn.NAND_EraseFlash(startAddr, eraseSize, false);
                        if (ret != UErrno.OK)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // NOR rows whose start address is not a flash address are not erased.
                        if (IsFlashAddr(startAddr))
                        {
                            // When column 6 is checked, the row's end address is used. Otherwise
                            // the file length is rounded up to a 4 KB boundary above startAddr.
                            if ((Boolean)row.Cells[6].FormattedValue)
                            {
                                endAddr = Convert.ToUInt32((String)row.Cells[5].FormattedValue, 16);
                            }
                            else
                            {
                                // For example, start 0x1000 and length 0x1801 give ((0x2800 >> 12)
                                // + 1) << 12 = 0x3000, so two 4 KB sectors are erased.
                                endAddr = (uint)(((new FileInfo((string)row.Cells[2].FormattedValue).Length + startAddr - 1) >> 12) + 1) << 12;
                            }

                            Download_UpdateLog(string.Format("NOR erase 0x{0:X8} - 0x{1:X8}, {2}KB.\n", startAddr, endAddr, (endAddr - startAddr) >> 10));

                            eraseSize = (endAddr - startAddr) >> 12;

                            for (int i = 0; i < 3; i++)
                            {
                                ret = mUBurn.NOR_EraseFlash(startAddr, eraseSize);
                                if (ret == UErrno.OK)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. It stops timing, shows the elapsed time,
        /// reports cancellation or failure as a warning, and then re-enables the controls.
        /// </summary>
        private void UBurnWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mStopwatch.Stop();
            timer_UpdateTime.Stop();
            UpdatePassTime();
            // The stopwatch is reset only after the elapsed time has been shown, so the next run
            // starts from zero.
            mStopwatch.Reset();

            if (e.Result != null)
            {
                // The worker always stores an int error code, so the unboxing matches what DoWork
                // sets.
                int ret = (int)e.Result;
                if (ret == UErrno.SYS_CANCEL)
                {
                    Download_UpdateLog(string.Format("{0}!\n", UErrno.GetErrorText(ret)));
                    HandleAlarm(AlarmLevel.Warning, "{0}!\n", UErrno.GetErrorText(ret));
                }
                else if (ret != UErrno.OK)
                {
                    Download_UpdateLog(string.Format("ERROR: USB download fail, {0}!\n", UErrno.GetErrorText(ret)));
                    HandleAlarm(AlarmLevel.Warning, "USB download error: {0}!\n", UErrno.GetErrorText(ret));
                }
            }

            // Close serial port if opened
            CloseSerialPort();

            // Reset and enable related widgets
            SetButtonStatus(true, true);
            button_Download.Text = "Download";
        }

        private void richTextBox2_TextChanged(object sender, EventArgs e)
        {
            // set the current caret position to the end
            richTextBox2.Select();
            // Moves the caret to the end of the log so newly added lines stay in view.
            richTextBox2.Select(richTextBox2.TextLength, 0);
            // scroll it automatically
            richTextBox2.ScrollToCaret();
        }

        private void textBox_Key_GotFocus(object sender, EventArgs e)
        {
            // GrayText marks placeholder text. It is cleared on focus, and the colour changes so
            // it is no longer treated as a placeholder.
            if (textBox_Key.ForeColor == Color.FromName("GrayText"))
            {
                textBox_Key.Clear();
                textBox_Key.ForeColor = Color.FromName("DarkGray");
            }
        }

        private void textBox_Key_LostFocus(object sender, EventArgs e)
        {
            // An empty box falls back to the key stored for the current mode. Only 32-character
            // text, which is 16 bytes in hex, is saved back into keys.
            if (textBox_Key.Text == "")
            {
                textBox_Key.Text = keys[comboBox_EncMode.SelectedIndex];
            }
            if (textBox_Key.Text.Length == 32)
            {
                keys[comboBox_EncMode.SelectedIndex] = textBox_Key.Text;
            }
        }

        /// <summary>
        /// Parses the key text as hex byte pairs into key, reading the text on the UI thread
        /// through Invoke. For example, "0A1B" gives key[0] = 0x0A and key[1] = 0x1B, and an odd
        /// trailing character is ignored.
        /// </summary>
        bool getKey_from_textBox()
        {
            try
            {
                string s = (string)Invoke(new Func<string>(() => textBox_Key.Text));
                string st;
                for (int i = 0; i < s.Length / 2; ++i)
                {
                    st = s.Substring(i * 2, 2);
                    key[i] = byte.Parse(st, System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch (Exception ex)
            {
                // Bad hex digits, or more pairs than key can hold, raise an exception that is
                // reported here, and the method returns false.
                HandleAlarm(AlarmLevel.Warning, "Invalid Key: " + ex.Message);
                return false;
            }
            return true;
        }

        private void textBox2_Addr1_LostFocus(object sender, EventArgs e)
        {
            try
            {
                // An emptied address box is refilled with its default text when it loses focus.
                if (textBox2_Addr1.Text == "")
                {
                    textBox2_Addr1.Text = "0x08000000";
                }
            }
            catch (Exception ex)
            {
                HandleAlarm(AlarmLevel.Warning, "Invalid address: " + ex.Message);
            }
        }

        private void textBox2_Addr2_LostFocus(object sender, EventArgs e)
        {
            try
            {
                // Same empty-box default as the first address box, with its own value.
                if (textBox2_Addr2.Text == "")
                {
                    textBox2_Addr2.Text = "0x0800B000";
                }
            }
            catch (Exception ex)
            {
                HandleAlarm(AlarmLevel.Warning, "Invalid address: " + ex.Message);
            }
        }

        private void comboBox_EncMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isAmebaD = IsChipAmebaD();

            // The first item selects ECB, which has no IV, so on AmebaD chips the IV box is
            // disabled. Any other item selects CTR and enables it.
            if (comboBox_EncMode.SelectedItem == comboBox_EncMode.Items[0])
            {
                encrypt_mode = EncryptMode.ecb_encryption;
                if (isAmebaD)
                {
                    textBox_IV.Enabled = false;
                }
            }
            else
            {
                encrypt_mode = EncryptMode.ctr_encryption;
                if (isAmebaD)
                {
                    textBox_IV.Enabled = true;
                }
            }
            // Each mode keeps its own key in keys, indexed by the selected item.
            textBox_Key.Text = keys[comboBox_EncMode.SelectedIndex];
        }

        private void button2_Browse1_Click(object sender, EventArgs e)
        {
            // The preset file name is only a suggestion shown in the open dialog.
            openFileDialog1.FileName = "boot_all.bin";

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    textBox2_Image1.Text = openFileDialog1.FileName;
                    // Placing the caret at the end keeps the file-name end of a long path visible.
                    textBox2_Image1.SelectionStart = textBox2_Image1.Text.Length;
                    // The chosen folder becomes the starting folder for the next browse.
                    openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    HandleAlarm(AlarmLevel.Error, "Fail to read file from disk: \n" + ex.Message);
                }
            }
        }

        private void button2_Browse2_Click(object sender, EventArgs e)
        {
            // Same flow as the first browse button, with a different suggested file name.
            openFileDialog1.FileName = "image2_all_ota1.bin";

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    textBox2_Image2.Text = openFileDialog1.FileName;
                    textBox2_Image2.SelectionStart = textBox2_Image2.Text.Length;
                    openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    HandleAlarm(AlarmLevel.Error, "Fail to read file from disk: \n" + ex.Message);
                }
            }
        }

        private void button2_Browse3_Click(object sender, EventArgs e)
        {
            // No file name is suggested for the third image.
            openFileDialog1.FileName = "";

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    textBox2_Image3.Text = openFileDialog1.FileName;
                    textBox2_Image3.SelectionStart = textBox2_Image3.Text.Length;
                    openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    HandleAlarm(AlarmLevel.Error, "Fail to read file from disk: \n" + ex.Message);
                }
            }
        }
    }
}
