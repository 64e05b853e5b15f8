using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Reflection;
using System.ComponentModel;
using System.IO.Ports;
using System.Xml.Serialization;
using System.Management;
using Microsoft.Win32.SafeHandles;
#if MONO
using System.Data;
#else
using System.Linq;
using System.Xml.Linq;
#endif
using RtkUtils;

namespace ImageTool
{
    //////////////////////////////////////////////////////////////////////
    //
    // Main Program
    //
    //////////////////////////////////////////////////////////////////////
    public partial class ImageTool : Form, DownloadInterface, RtkUtils.AlarmInterface
    {
        private int download_images(BackgroundWorker worker, bool is_flashloader)
        {
            int ret = 0;

            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            if (!is_flashloader)
            {
                if (false == EraseFlashFromXmodem() )
                {
                    Download_UpdateLog("ERROR: Erase flash fail!\n");
                    return DOWNLOAD_FAIL;
                }
                if (worker.CancellationPending)
                    return DOWNLOAD_ABORT;
            }

            mXModem.XModemReset();

            serialPort1.DiscardInBuffer();

            /* verify handshake before download */
            if (false == mXModem.Handshake())
            {
                Console.WriteLine("handshake fail!!!");
                return DOWNLOAD_FAIL;
            }

            serialPort1.DiscardInBuffer();
            serialPort1.DiscardOutBuffer();

            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            if (is_flashloader == true) {
                Console.WriteLine("Download flashloader");

                string FloaderPath = GetFloaderPath();
                if (FloaderPath == null)
                    return DOWNLOAD_FAIL;
                ret = Tx_Data(FloaderPath, mDeviceProfile.FloaderAddress.ToString("X"), "Floader", 0, 0);
                if (ret < 0)
                    Download_UpdateLog("ERROR: Flashloader download fail!\n");
            }
            else
            {
                cal_sum = 0;
                foreach (DataGridViewRow dgr in dataGridView1.Rows)
                {
                    if (worker.CancellationPending)
                        return DOWNLOAD_ABORT;

                    if ((bool)dgr.Cells[0].FormattedValue)
                    {
                        ret = Tx_Data((string)dgr.Cells[2].FormattedValue, (string)dgr.Cells[4].FormattedValue, (string)dgr.Cells[1].FormattedValue, 0, 0);
                        if (ret < 0)
                            break;
                        
                        if (worker.CancellationPending)
                            return DOWNLOAD_ABORT;

                        cal_sum += CalculateChecksum((string)dgr.Cells[2].FormattedValue);
                    }
                }
            }

            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            if (ret >= 0)
            {
                if (mXModem.endTrans() < 0)
                {
                    /* When Ameba-Z enter floader usb mode, it will not return X while get 'x' cmd */
                    if (is_flashloader == true && IsChipAmebaZ())
                        ret = DOWNLOAD_OK;
                    else
                        ret = DOWNLOAD_FAIL;
                }
            }
            else
            {
                Console.WriteLine("Error code:{0}", ret);
            }
            return ret;
        }

        private uint CalculateChecksum(string filepath) {
            uint Sum = 0;
            uint value32 = 0;
            byte value8 = 0;

            FileStream img = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            uint len = (uint)img.Length;
            uint remain = len % 4;
            uint value32_count = (len - remain) / 4;

            using (BinaryReader binReader = new BinaryReader(img))
            {
                while (value32_count-- != 0)
                {
                    value32 = binReader.ReadUInt32();
                    Sum += value32;
                }
                for (int i = 0; i < remain; i++)
                {
                    value8 = binReader.ReadByte();
                    Sum += (uint)(value8 << (8 * i));
                }

                binReader.Close();
            }
            img.Close();

            return Sum;
        }

        private uint GetChecksumFromXmodem() {
            uint Sum = 0;
            foreach (DataGridViewRow dgr in dataGridView1.Rows)
            {
                if (true == (bool)dgr.Cells[0].FormattedValue)
                {
                    Sum += mXModem.Checksum((uint)Convert.ToInt32((string)dgr.Cells[4].FormattedValue, 16),
                                            (uint)new System.IO.FileInfo((string)dgr.Cells[2].FormattedValue).Length,
                                            mDeviceProfile.LargeCapacityFlashSupport);
                }
            }

            return Sum;
        }

        private bool IsFlashAddr(uint addr)
        {
            uint bank;

            bank = addr >> 24;
            if ((bank >= 0x08) && (bank < 0x10))
                return true;
            else
                return false;
        }

        private bool EraseFlashFromXmodem()
        {
            uint StartAddr;
            uint EndAddr;
            bool erase_success = false;
            byte erase_cnt = 0;

            foreach (DataGridViewRow dgr in dataGridView1.Rows)
            {
                if ((bool)dgr.Cells[0].FormattedValue)
                {
                    bool auto_cal_end_addr = (bool)dgr.Cells[6].FormattedValue;

                    StartAddr = Convert.ToUInt32((string)dgr.Cells[4].FormattedValue, 16);

                    if (auto_cal_end_addr)
                    {
                        EndAddr = Convert.ToUInt32((string)dgr.Cells[5].FormattedValue, 16);
                    }
                    else
                    {
                        /* 4K aligned erase */
                        EndAddr = (uint)(((StartAddr + (new System.IO.FileInfo((string)dgr.Cells[2].FormattedValue).Length) - 1) >> 12) + 1) << 12;
                    }

                    if (IsFlashAddr(StartAddr))
                    {
                        Download_UpdateLog(string.Format("NOR erase 0x{0:X8} - 0x{1:X8}, {2}KB.\n",
                                                     StartAddr, EndAddr, (EndAddr - StartAddr) >> 10));
                        erase_cnt = 0;
                        erase_success = false;
                        while (!erase_success && (erase_cnt < 3))
                        {
                            erase_success = mXModem.EraseFlash(StartAddr, (EndAddr - StartAddr) >> 12,
                                                               mDeviceProfile.LargeCapacityFlashSupport);
                            erase_cnt++;
                        }
                        if (erase_success == false)
                            return false;
                    }
                }
            }
            return true;
        }

        private bool OpenSerialPort()
        {
            /* Check current serial port state and close it */
            try
            {
                if (serialPort1.IsOpen == true)
                {
                    serialPort1.Close();
                    Thread.Sleep(20);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Fail to close serial port {0}:\n{1}", serialPort1.PortName, ex.Message);
            }

            /* Set serial port attributions */
            mXModem.baudrate = System.Convert.ToInt32(comboBox_Baudrate.SelectedItem);
            serialPort1.PortName = HwInfoUtils.GetSerialPortName(comboBox_COM.Text);
            serialPort1.BaudRate = System.Convert.ToInt32(comboBox_Baudrate.SelectedItem);
            serialPort1.Parity = Parity.None;
            serialPort1.StopBits = StopBits.One;
            serialPort1.DataBits = 8;

            /* Check device ID of serial port for USB debug */
            try
            {
                mIsUsb = HwInfoUtils.CheckSerialPortID(serialPort1.PortName, RTK_VID, 0x8730);
            }
            catch (Exception ex)
            {
                HandleAlarm(RtkUtils.AlarmLevel.Error, "Fail to get the device ID of serial port {0}:\n{1}",
                    serialPort1.PortName, ex.Message);
                return false;
            }

            /* Open serial port */
            try
            {
                serialPort1.Open();
                Download_UpdateLog(string.Format("{0} is opened." + "\n", serialPort1.PortName));
                comboBox_COM.Enabled = false;
                comboBox_Baudrate.Enabled = false;
                toolStripMenuItem_Open.Enabled = false;
            }
            catch (Exception ex)
            {
                HandleAlarm(RtkUtils.AlarmLevel.Error, "Fail to open serial port {0}: \n{1}",
                    serialPort1.PortName, ex.Message);
                return false;
            }

            return true;
        }

        private void CloseSerialPort()
        {
            /* Close serial port */
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.Close();
                    Download_UpdateLog(string.Format("{0} is closed." + "\n", serialPort1.PortName));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Fail to close serial port {0}: {1}", serialPort1.PortName, ex.Message);
            }

            /* Enable control */
            comboBox_COM.Enabled = true;
            comboBox_Baudrate.Enabled = true;
            toolStripMenuItem_Open.Enabled = true;

            mIsUsb = false;

            if (updateComListLater)
            {
                HandleUpdateSerialPortComboBox();
            }
        }

        private void switch_baudrate_to(int baud)
        {
            if (serialPort1.IsOpen)
                serialPort1.Close();
            do
            {
            } while (serialPort1.IsOpen);
            serialPort1.BaudRate = baud;
            serialPort1.Open();
        }

        private void backgroundWorker_Erase_Read_DoWork(object sender, DoWorkEventArgs e)
        {
            int ret = 0;
            bool needUnlock = false;
            byte lockState = 0;
            bool IsErasing = (bool)e.Argument;

            uint StartAddr = Convert.ToUInt32(textBox_FlashStartAddr.Text, 16);
            uint EndAddr = Convert.ToUInt32(textBox_FlashEndAddr.Text, 16);
            uint InputSize = EndAddr - StartAddr;
            uint sizeInKB = Convert.ToUInt32(textBox_FlashSizeInKB.Text);
            uint sizeInBytes = sizeInKB * 1024;
            string saveFilename = string.Format("0x{0:X8}", StartAddr) + ".bin";

            mFlashAccessOver16MB = CheckFlashAddressOver16MB(StartAddr + sizeInBytes);

            Invoke(new Action(() => SetButtonStatus(false, false)));

            try
            {
                if (serialPort1.IsOpen)
                {
                    if (mIsUsb)
                    {
                        /* USB serial prepare */
                        ret = Download_UsbPrepare(backgroundWorker_Erase_Read);
                        if (ret != UErrno.OK)
                            return;

                        ret = UBurn_CheckFlashAccessOver16MB();
                        if (ret != UErrno.OK)
                            return;

                        if (IsErasing)
                        {
                            /* CheckUnlockNand */
                            ret = UBurn_CheckAndProcessFlashLock(true, out needUnlock, out lockState);
                            if (ret != UErrno.OK)
                                return;

                            if (Uburn_IsNand())
                            {
                                uint sizeInPages = mUBurn.NAND_GetSizeInPage(InputSize);

                                ret = mUBurn.NAND_EraseFlash(StartAddr, sizeInPages, false);
                                if (ret == UErrno.OK)
                                {
                                    Download_UpdateLog("NAND flash erase done.\n");
                                }
                                else
                                {
                                    Download_UpdateLog(string.Format("ERROR: NAND flash erase fail, {0}!\n", UErrno.GetErrorText(ret)));
                                }
                            }
                            else
                            {
                                ulong value = sizeInKB / 4;
                                int mod;
                                if (sizeInKB % 4 == 0)
                                    mod = 0;
                                else
                                    mod = 1;
                                uint sizeIn4KB = (uint)((long)value + mod);

                                ret = mUBurn.NOR_EraseFlash(StartAddr, sizeIn4KB);
                                if (ret == UErrno.OK)
                                {
                                    Download_UpdateLog("NOR flash erase done.\n");
                                }
                                else
                                {
                                    Download_UpdateLog(string.Format("ERROR: NOR flash erase fail, {0}!\n", UErrno.GetErrorText(ret)));
                                }
                            }
                            /* Restore the flash lock */
                            if (needUnlock)
                            {
                                Download_UpdateLog("Restore the flash block protection...\n");

                                ret = UBurn_LockFlash(lockState);
                                if (ret != UErrno.OK)
                                    Download_UpdateLog(string.Format("ERROR: Fail to restore the flash block protection ({0})!\n", ret));
                            }
                        }
                        else
                        {
                            if (Uburn_IsNand())
                            {
                                uint sizeInPages = mUBurn.NAND_GetSizeInPage(sizeInBytes);

                                ret = mUBurn.NAND_ReadFlash(StartAddr, EndAddr, sizeInPages, saveFilename);
                                if (ret == UErrno.OK)
                                {
                                    Download_UpdateLog("NAND flash read done.\n");
                                }
                                else
                                {
                                    Download_UpdateLog(string.Format("ERROR: NAND flash read fail, {0}!\n", UErrno.GetErrorText(ret)));
                                }
                            }
                            else
                            {
                                ret = mUBurn.NOR_ReadFlash(StartAddr, sizeInKB, saveFilename);
                                if (ret == UErrno.OK)
                                {
                                    Download_UpdateLog("NOR flash read done.\n");
                                }
                                else
                                {
                                    Download_UpdateLog(string.Format("ERROR: NOR flash read fail!\n"));
                                }
                            }
                        }
                    }
                    else
                    {
                        /* XModem serial prepare */
                        ret = Download_XmPrepare(backgroundWorker_Erase_Read);
                        if (ret < 0)
                            return;

                        if (IsErasing)
                        {
                            ulong value = sizeInKB / 4;
                            int mod;
                            if (sizeInKB % 4 == 0)
                                mod = 0;
                            else
                                mod = 1;
                            uint sizeIn4KB = (uint)((long)value + mod);
                            ret = XModem_CheckAndProcessFlashLock(true, out needUnlock, out lockState);
                            if (ret < 0)
                                return;

                            if (mXModem.EraseFlash(StartAddr, sizeIn4KB, mDeviceProfile.LargeCapacityFlashSupport) == true)
                            {
                                Download_UpdateLog("Falsh erase done.\n");
                            }
                            else
                            {
                                Download_UpdateLog("ERROR: Flash erase fail!\n");
                            }
                            /* Restore the flash lock */
                            if (needUnlock)
                            {
                                Download_UpdateLog("Restore the flash block protection...\n");

                                ret = XModem_LockFlash(lockState);
                                if (ret < 0)
                                    Download_UpdateLog(string.Format("ERROR: Fail to restore the flash block protection ({0})!\n", ret));
                            }
                        }
                        else
                        {
                            if (mXModem.ReadFlash(StartAddr, sizeInKB, saveFilename, mDeviceProfile.LargeCapacityFlashSupport) == true)
                            {
                                Download_UpdateLog("Flash read done.\n");
                            }
                            else
                            {
                                Download_UpdateLog("ERROR: Flash read fail!\n");
                            }
                        }
                    }
                }
                else
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Info, "Serial port {0} unexpectedly closed!", serialPort1.PortName);
                }
            }
            catch (Exception ex)
            {
                Download_UpdateLog(string.Format("ERROR: Flash {0} fail: {1}!\n", IsErasing ? "erase" : "read", ex.Message));
            }
        }

        void backgroundWorker_Erase_Read_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetButtonStatus(true, false);
            CloseSerialPort();
        }

        bool CheckFlashAddress(bool isRead)
        {
            uint StartAddr = 0;
            uint EndAddr = 0;
            uint sizeInKB;
            bool NandFlashAccessible = false;

            if (mDeviceProfileLoaded)
                NandFlashAccessible = (mDeviceProfile.Flash == RtkFlashType.NandFlash);

            try
            {
                StartAddr = Convert.ToUInt32(textBox_FlashStartAddr.Text, 16);
            }
            catch (Exception)
            {
                HandleAlarm(RtkUtils.AlarmLevel.Error, "Invalid flash start address: {0}", textBox_FlashStartAddr.Text);
                return false;
            }
            if (NandFlashAccessible)
            {
                try
                {
                    EndAddr = Convert.ToUInt32(textBox_FlashEndAddr.Text, 16);
                }
                catch (Exception)
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Error, "Invalid Flash end address: {0}", textBox_FlashEndAddr.Text);
                    return false;
                }
            }
            try
            {
                sizeInKB = Convert.ToUInt32(textBox_FlashSizeInKB.Text);
            }
            catch (Exception)
            {
                HandleAlarm(RtkUtils.AlarmLevel.Error, "Invalid Flash size: {0}", textBox_FlashSizeInKB.Text);
                return false;
            }

            if (NandFlashAccessible)
            {
                if (EndAddr <= StartAddr)
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Info, "NAND flash start address should be less than end address!");
                    return false;
                }

                if (isRead)
                {
                    uint readSizeInB = sizeInKB * 1024;
                    if (StartAddr + readSizeInB > EndAddr)
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Info, "NAND flash size exceeds the end address!");
                        return false;
                    }
                    Download_UpdateLog(string.Format("NAND flash read: Start Addr = 0x{0:X8}, End Addr = 0x{1:X8}, Size = {2}KB\n",
                        StartAddr, EndAddr, sizeInKB));
                }
                else
                {
                    if ((StartAddr & (NAND_ERASE_SIZE_ALIGN - 1)) != 0)
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Info, "NAND flash start address should be 128KB aligned!");
                        return false;
                    }
                    if ((EndAddr & (NAND_ERASE_SIZE_ALIGN - 1)) != 0)
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Info, "NAND flash end address should be 128KB aligned!");
                        return false;
                    }
                    Download_UpdateLog(string.Format("NAND flash erase: Start Addr = 0x{0:X8}, End Addr = 0x{1:X8}\n",
                        StartAddr, EndAddr));
                }
            }
            else
            {
                if ((StartAddr & (NOR_ERASE_SIZE_ALIGN - 1)) != 0)
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Info, "NOR flash start address should be 4KB aligned!");
                    return false;
                }
                if (sizeInKB <= 0)
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Info, "Invalid NOR flash size: {0}!", sizeInKB);
                    return false;
                }

                Download_UpdateLog(string.Format("NOR flash {0}: Start Addr = 0x{1:X8}, Size = {2}KB\n",
                    isRead ? "read" : "erase", StartAddr, sizeInKB));
            }

            return true;
        }

        private void button_Erase_Click(object sender, EventArgs e)
        {
            if (!CheckDeviceProfile())
                return;

            if (false == CheckFlashAddress(false))
                return;

            if (false == OpenSerialPort())
                return;

            if (!mIsUsb && mDeviceProfile.Flash == RtkFlashType.NandFlash)
            {
                CloseSerialPort();
                AlarmUtils.HandleAlarm(
                    this, RtkUtils.AlarmLevel.Info, "NAND operations via UART are not supported yet, please check the COM port and "
                        + "make sure the device profile matches the attached device!");
                return;
            }

            if (!mIsUsb)
            {
                mXModem.eraseflash = true;
            }

            backgroundWorker_Erase_Read.RunWorkerAsync(true);
        }

        private void button_Read_Click(object sender, EventArgs e)
        {
            if (!CheckDeviceProfile())
                return;

            if (false == CheckFlashAddress(true))
                return;

            if (false == OpenSerialPort())
                return;

            if (!mIsUsb && mDeviceProfile.Flash == RtkFlashType.NandFlash)
            {
                CloseSerialPort();
                AlarmUtils.HandleAlarm(
                    this, RtkUtils.AlarmLevel.Info, "NAND operations via UART are not supported yet, please check the COM port and "
                        + "make sure the device profile matches the attached device!");
                return;
            }

            Download_UpdateLog("Flash read...\n");
            if (!mIsUsb)
            {
                mXModem.eraseflash = false;
            }

            backgroundWorker_Erase_Read.RunWorkerAsync(false);
        }

        private void SetButtonStatus(bool status, bool is_download)
        {
            button_Erase.Enabled = status;
            button_Read.Enabled = status;
            button_EfuseRead.Enabled = status;
            button_EfuseProgram.Enabled = status;
            if (mDeviceProfile.Flash == RtkFlashType.NandFlash)
            {
                nandFlashBadBlockManagementToolStripMenuItem.Enabled = status;
                nandFlashStatusRegisterAccessToolStripMenuItem.Enabled = status;
                norFlashStatusRegisterAccessToolStripMenuItem.Enabled = false;
                checkSupportedFlashSizeToolStripMenuItem.Enabled = false;
            }
            else
            {
                nandFlashBadBlockManagementToolStripMenuItem.Enabled = false;
                nandFlashStatusRegisterAccessToolStripMenuItem.Enabled = false;
                norFlashStatusRegisterAccessToolStripMenuItem.Enabled = status;
                checkSupportedFlashSizeToolStripMenuItem.Enabled = status;
            }

            if (!is_download)
                button_Download.Enabled = status;
        }

        bool VerifyImages()
        {
            bool success = true;
            mFlashAccessOver16MB = false;

            foreach (DataGridViewRow dgr in dataGridView1.Rows)
            {
                if ((bool)dgr.Cells[0].FormattedValue)  //Enable
                {
                    string imageFile = (string)dgr.Cells[2].FormattedValue;
                    string startAddrStr = (string)dgr.Cells[4].FormattedValue;
                    string endAddrStr = (string)dgr.Cells[5].FormattedValue;
                    
                    if (!File.Exists(imageFile))
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Error, "No such file {0} for image {1}!", imageFile, dgr.Index + 1);
                        success = false;
                        break;
                    }

                    if (string.IsNullOrEmpty(startAddrStr))
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Error, "No start address specified for image {0}!", dgr.Index + 1);
                        success = false;
                        break;
                    }

                    if (string.IsNullOrEmpty(endAddrStr))
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Error, "No end address specified for image {0}!", dgr.Index + 1);
                        success = false;
                        break;
                    }

                    uint startAddr, endAddr;

                    try
                    {
                        startAddr = Convert.ToUInt32(startAddrStr, 16);
                    }
                    catch
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Error, "Invalid start address {0} for image {1}!", startAddrStr, dgr.Index + 1);
                        success = false;
                        break;
                    }

                    try
                    {
                        endAddr = Convert.ToUInt32(endAddrStr, 16);
                    }
                    catch
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Error, "Invalid end address {0} for image {1}!", endAddrStr, dgr.Index + 1);
                        success = false;
                        break;
                    }

                    if (startAddr >= endAddr)
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Error, "Invalid address range {0}-{1} for image {2}!",
                            startAddrStr, endAddrStr, dgr.Index + 1);
                        success = false;
                        break;
                    }

                    long imageSize = new System.IO.FileInfo(imageFile).Length;
                    if (imageSize > endAddr - startAddr)
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Error, "Image file {0} is too large for image {1}, please adjust the memory layout!",
                            imageFile, dgr.Index + 1);
                        success = false;
                        break;
                    }

                    if (CheckFlashAddressOver16MB(startAddr + imageSize))
                        mFlashAccessOver16MB = true;
                }
            }

            return success;
        }

        private void button_Start_Click(object sender, EventArgs e)
        {
            if (!CheckDeviceProfile())
                return;

            if (button_Download.Text == "Download")
            {
                if (!VerifyImages())
                    return;

                if (false == OpenSerialPort())
                    return;

                if (!mIsUsb && mDeviceProfile.Flash == RtkFlashType.NandFlash)
                {
                    CloseSerialPort();
                    AlarmUtils.HandleAlarm(
                        this, RtkUtils.AlarmLevel.Info, "NAND download via UART are not supported yet, please check the COM port and "
                            + "make sure the device profile matches the attached device!");
                    return;
                }

                label4.Text = "Progress:";

                /* UBurn USB download */
                if (mIsUsb)
                {
                    if (mUBurnWorker == null)
                    {
                        mUBurnWorker = new BackgroundWorker();
                        mUBurnWorker.WorkerSupportsCancellation = true;
                        mUBurnWorker.DoWork += UBurnWorker_DoWork;
                        mUBurnWorker.RunWorkerCompleted += UBurnWorker_RunWorkerCompleted;
                    }
                    if (!mUBurnWorker.IsBusy)
                    {
                        button_Download.Text = "Stop";
                        mUBurnWorker.RunWorkerAsync();
                        timer_UpdateTime.Start();
                        SetButtonStatus(false, true);
                    }
                    else
                    {
                        Download_UpdateLog("USB download is ongoing, please wait until it is finished.\n");
                    }
                }
                /* XModem UART download */
                else
                {
                    if (XModem_worker == null)
                    {
                        XModem_worker = new BackgroundWorker();
                        XModem_worker.WorkerSupportsCancellation = true;
                        XModem_worker.DoWork += XModem_worker_DoWork;
                        XModem_worker.RunWorkerCompleted += XModem_worker_RunWorkerCompleted;
                    }

                    foreach (DataGridViewRow dgr in dataGridView1.Rows)  //check the item
                    {
                        if (true == (bool)dgr.Cells[0].FormattedValue)
                        {
                            if (!File.Exists((string)dgr.Cells[2].FormattedValue) || ((string)dgr.Cells[4].FormattedValue) == "")
                            {
                                HandleAlarm(RtkUtils.AlarmLevel.Error, "Image{0} file doesn't exist or you have not input the address!", dgr.Index + 1);
                                return;
                            }
                        }
                    }

                    if (!XModem_worker.IsBusy)
                    {
                        button_Download.Text = "Stop";
                        XModem_worker.RunWorkerAsync();
                        timer_UpdateTime.Start();
                        SetButtonStatus(false, true);
                    }
                    else
                    {
                        Download_UpdateLog("UART download is ongoing, please wait until it is finished.\n");
                    }
                }
            }
            else if (button_Download.Text == "Stop")
            {
                if (mIsUsb)
                {
                    if (mUBurnWorker.IsBusy)
                        mUBurnWorker.CancelAsync();
                }
                else
                {
                    if (XModem_worker.IsBusy)
                        XModem_worker.CancelAsync();
                }
                button_Download.Text = "Download";
            }
        }

        void XModem_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int ret = (int)e.Result;

            mStopwatch.Stop();
            timer_UpdateTime.Stop();
            UpdatePassTime();
            mStopwatch.Reset();

            if (ret < 0)
            {
                if (ret == DOWNLOAD_ABORT)
                    Download_UpdateLog("WARN: Images download aborted!\n");
                else
                {
                    Download_UpdateLog("ERROR: Images download fail!\n");
                    HandleAlarm(RtkUtils.AlarmLevel.Info, "Images download fail");
                }
            }

            CloseSerialPort();

            SetButtonStatus(true, true);
            button_Download.Text = "Download";
        }

        private void UpdatePassTime()
        {
            long elapsedTime = mStopwatch.ElapsedMilliseconds;

            uint ms = (uint)(elapsedTime % 1000);
            uint sec = (uint)((elapsedTime / 1000) % 60);
            uint mins = (uint)(elapsedTime / 60000);

            label42.Text = string.Format("{0:D2}:{1:D2}.{2:D3}", mins, sec, ms);
        }

        private void timer_UpdateTime_Tick(object sender, EventArgs e)
        {
            UpdatePassTime();
        }

        //For Update Textbox can union progress
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            richTextBox1.Select();
            richTextBox1.Select(richTextBox1.TextLength, 0);
            richTextBox1.ScrollToCaret();
        }

        #region DownloadInterface

        public bool Download_OpenSerialPort()
        {
            return OpenSerialPort();
        }

        public void Download_CloseSerialPort()
        {
            CloseSerialPort();
        }

        public bool Download_IsSerialPortOpen()
        {
            return serialPort1.IsOpen;
        }

        public bool Download_IsUsb()
        {
            return mIsUsb;
        }

        public void Download_UpdateLog(string log)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        richTextBox1.AppendText(log);
                    }));
                }
                else
                {
                    richTextBox1.AppendText(log);
                }
            }
            catch
            {
                //ignore to avoid user interruption
            }
        }

        public void Download_UpdateLog(string format, params object[] objects)
        {
            string log = string.Format(format, objects);
            Download_UpdateLog(log);
        }

        public int Download_UsbPrepare(BackgroundWorker worker)
        {
            int ret = UErrno.OK;

            if (worker.CancellationPending)
                return UErrno.SYS_CANCEL;

            /* Activate the chip */
            ret = Uburn_Activate();
            if (ret != UErrno.OK)
                return ret;

            if (worker.CancellationPending)
                return UErrno.SYS_CANCEL;

            /* Handshake with the device */
            ret = Uburn_Handshake();
            if (ret != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Handshake fail!\n");
                return ret;
            }

            if (worker.CancellationPending)
                return UErrno.SYS_CANCEL;

            /* Download flashloader */
            ret = Uburn_DownloadFloader();
            if (ret != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Flashloader download fail!\n");
                return ret;
            }

            if (worker.CancellationPending)
                return UErrno.SYS_CANCEL;

            /* Activate the chip again after flashloader downloaded */
            ret = Uburn_Activate();
            if (ret != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Flashloader boot fail!\n");
                return ret;
            }

            if (worker.CancellationPending)
                return UErrno.SYS_CANCEL;

            /* Query status of the flashloader */
            ret = Uburn_QueryDeviceInfo();
            if (ret != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Device query fail!\n");
                return ret;
            }

            return ret;
        }

        public int Download_XmPrepare(BackgroundWorker worker)
        {
            int ret = DOWNLOAD_OK;

            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            AutoEnterDownloadMode();

            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            ret = EnterUartDownloadMode();
            if (ret < 0)
            {
                Download_UpdateLog("ERROR: Enter download mode fail!\n");
                return ret;
            }
            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            serialPort1.DiscardInBuffer();
            serialPort1.DiscardOutBuffer();
            switch_baudrate_to(mDeviceProfile.FloaderBaudrate);

#if !MONO
            SetCommMask(serialPort1.BaseStream.GetType().GetField("_handle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(
                serialPort1.BaseStream) as SafeFileHandle, 0x1F9);
#endif

            ret = download_images(worker, true);
            if (ret < 0)
            {
                Download_UpdateLog("ERROR: Flashloader download fail!\n");
                return ret;
            }

            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            Thread.Sleep(500);
            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            serialPort1.DiscardInBuffer();
            switch_baudrate_to(mDeviceProfile.FloaderBaudrate);

            if (worker.CancellationPending)
                return DOWNLOAD_ABORT;

            try
            {
                byte data;

                do
                {
                    data = (byte)serialPort1.ReadByte();
                } while (data != XMODEM_NAK);
            }
            catch (Exception)
            {
                Download_UpdateLog("ERROR: Flashloader boot fail!\n");
                return DOWNLOAD_FAIL;
            }

            return DOWNLOAD_OK; /* =0 */
        }

        public UDeviceInfo Download_UsbGetDeviceInfo()
        {
            return mDeviceInfo;
        }

        public int Download_UsbCheckNandBadBlock(uint address, out byte status)
        {
            return mUBurn.NAND_CheckBadBlock(address, out status);
        }

        public int Download_UsbCheckNandBlockStatus(uint address, out byte blockStatus, ref ulong[] pageStatus)
        {
            return mUBurn.NAND_CheckNandBlockStatus(address, out blockStatus, ref pageStatus);
        }

        public int Download_UsbMarkBadBlock(uint address, bool bad)
        {
            int ret;

            if (bad)
                ret = mUBurn.NAND_MarkBadBlock(address);
            else
                ret = mUBurn.NAND_EraseFlashBlock(address, true);

            return ret;
        }

        public int Download_XmReadNorStatusRegister(ref byte status, byte cmd, byte len)
        {
            int ret = DOWNLOAD_OK; /* =0 */

            if (mXModem.ReadStatusRegister(ref status, cmd, len) == UErrno.OK)
                ret = 1;

            return ret;
        }

        public int Download_XmWriteNorStatusRegister(byte cmd, byte len, byte[] status)
        {
            int ret = DOWNLOAD_OK; /* =0 */

            if (mXModem.WriteStatusRegister(cmd, len, status) == UErrno.OK)
                ret = 1;

            return ret;
        }

        //////////////////////////////////////////////////////////////////////
        //
        // USB functions
        //
        //////////////////////////////////////////////////////////////////////
        public int Download_UsbReadNorStatusRegister(ref byte[] status, byte cmd, byte len)
        {
            return mUBurn.NOR_ReadStatusRegister(ref status, cmd, len);
        }

        public int Download_UsbReadNandStatusRegister(byte cmd, byte address, out byte status)
        {
            return mUBurn.NAND_ReadStatusRegister(cmd, address, out status);
        }

        public int Download_UsbWriteNorStatusRegister(byte cmd, byte len, byte[] status)
        {
            return mUBurn.NOR_WriteStatusRegister(cmd, len, status);
        }

        public int Download_UsbWriteNandStatusRegister(byte cmd, byte address, byte status)
        {
            return mUBurn.NAND_WriteStatusRegister(cmd, address, status);
        }

        public int Download_SetSpicAddrMode(BackgroundWorker worker, SpicAddrMode mode)
        {
            if (!Download_IsSerialPortOpen())
            {
                AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error, "Serial port unexpectedly closed!");
                return DOWNLOAD_FAIL;
            }

            int ret = DOWNLOAD_OK;
            if (Download_IsUsb())
            {
                ret = Download_UsbPrepare(worker);
                if (ret != UErrno.OK)
                    return ret;

                if (worker.CancellationPending)
                    return UErrno.SYS_CANCEL;

                ret = UBurn_OtpSetSpicAddrMode(worker, mode);
            }
            else
            {
                ret = Download_XmPrepare(worker);
                if (ret < 0)
                    return ret;

                if (worker.CancellationPending)
                    return DOWNLOAD_ABORT;

                ret = XModem_OtpSetSpicAddrMode(worker, mode);
            }

            return ret;
        }

        public void HandleAlarm(RtkUtils.AlarmLevel level, string text)
        {
            AlarmUtils.HandleAlarm(this, level, text);
        }

        public void HandleAlarm(RtkUtils.AlarmLevel level, string format, params object[] objects)
        {
            AlarmUtils.HandleAlarm(this, level, format, objects);
        }
        #endregion

        #region UBurn

        private int Uburn_Activate()
        {
            return mUBurn.Activate();
        }

        private bool Uburn_IsNand()
        {
            return mUBurn.IsBootFromNAND();
        }
        #endregion
    }
}
