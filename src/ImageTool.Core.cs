using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32.SafeHandles;
using RtkUtils;

namespace ImageTool
{
    /// <summary>
    /// Asks the user what to do with a flash block protection, returns one of RtSettings.FlashProtectionProcess*
    /// </summary>
    public delegate int ConfirmFlashProtectionDelegate(byte protection, bool isErase);

    /// <summary>
    /// Image encryption modes of the Encrypt tab
    /// </summary>
    public enum EncryptMode
    {
        ecb_encryption,
        ctr_encryption
    }

    public partial class ImageTool : Form, DownloadInterface, RtkUtils.AlarmInterface
    {
        private const int DOWNLOAD_OK = 0;
        private const int DOWNLOAD_FAIL = -1;
        private const int DOWNLOAD_ABORT = -2;
        private const byte XMODEM_NAK = 0x15;
        private const int RTK_VID = 0x0BDA;
        private const uint NOR_ERASE_SIZE_ALIGN = 0x1000;   // 4KB
        private const uint NAND_ERASE_SIZE_ALIGN = 0x20000; // 128KB
        private const string RtSettingsFile = "RtSettings.xml";

        private XModem mXModem;
        private UBurn mUBurn;
        private BackgroundWorker mUBurnWorker;
        private BackgroundWorker XModem_worker;
        private DeviceProfile mDeviceProfile = new DeviceProfile();
        private bool mDeviceProfileLoaded = false;
        private RtSettings mRtSettings = new RtSettings();
        private UDeviceInfo mDeviceInfo = new UDeviceInfo();
        private bool mIsUsb = false;
        private Stopwatch mStopwatch = new Stopwatch();
        private byte[] mEfuseBuf;
        private bool mFlashAccessOver16MB = false;
        private uint cal_sum = 0;
        private bool updateComListLater = false;

        private AESEncrypt encrypt;
        private EncryptMode encrypt_mode = EncryptMode.ecb_encryption;
        private BackgroundWorker encrypt_worker;
        private byte[] key = new byte[16];
        private byte[] iv = new byte[16];
        private string[] keys = { "000102030405060708090A0B0C0D0E0F", "000102030405060708090A0B0C0D0E0F" };

        private byte[] systemData;
        private byte[] calibData = Enumerable.Repeat((byte)0xFF, 4096).ToArray();
        private uint flashSize = 2; // MB
        private SystemDataMapForm table;

#if !MONO
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetCommMask(SafeFileHandle hFile, uint dwEvtMask);
#endif

        public ImageTool()
        {
            InitializeComponent();

            mUBurn = new UBurn(serialPort1);
            mXModem = new XModem(serialPort1);

            try
            {
                using (StreamReader reader = new StreamReader(Path.Combine(Application.StartupPath, RtSettingsFile)))
                {
                    mRtSettings = new RtSettings((RtSettings)new XmlSerializer(typeof(RtSettings)).Deserialize(reader));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Use default settings: {0}", ex.Message);
            }

            foreach (int baudrate in XModem.BaudRates)
            {
                comboBox_Baudrate.Items.Add(baudrate);
            }
            comboBox_Baudrate.SelectedItem = mRtSettings.Baudrate;
            if (comboBox_Baudrate.SelectedIndex < 0)
                comboBox_Baudrate.SelectedIndex = 0;
            HandleUpdateSerialPortComboBox();

            textBox_FlashStartAddr.Text = string.Format("0x{0:X8}", mRtSettings.EraseStartAddr);
            if (mRtSettings.EraseEndAddr > mRtSettings.EraseStartAddr)
                textBox_FlashEndAddr.Text = string.Format("0x{0:X8}", mRtSettings.EraseEndAddr);
            textBox_FlashSizeInKB.Text = mRtSettings.EraseSizeKB.ToString();
            rememberFlashProtectionProcessToolStripMenuItem.Checked = (mRtSettings.FlashProtectionProcess != RtSettings.FlashProtectionProcessPrompt);

            comboBox_EncMode.SelectedIndex = 0;
            comboBox_GenerateType.SelectedIndex = 0;
            comboBox_FlashSize.SelectedItem = flashSize.ToString();
            comboBox_BootOption.SelectedIndex = 0;
            comboBox_TriggerPin.SelectedIndex = 0;
            comboBox_TriggerPort.SelectedIndex = 0;
            comboBox_TriggerLevel.SelectedIndex = 0;
            comboBox_FlashRxMode.SelectedIndex = 0;
            comboBox_FlashSpeed.SelectedIndex = 0;
            comboBox_FlashSize2.SelectedIndex = 1;

            if (!string.IsNullOrEmpty(mRtSettings.Profile) && File.Exists(mRtSettings.Profile))
                LoadDeviceProfile(mRtSettings.Profile);
            SetButtonStatus(true, false);
        }

        private void ImageTool_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool bProfileUpdated, bRtSettingsUpdated;
            if (RebuildDeviceProfileAndRtSettings(out bProfileUpdated, out bRtSettingsUpdated))
                SaveRtSettings();
        }

        #region Device profile and settings

        private bool CheckDeviceProfile()
        {
            if (!mDeviceProfileLoaded)
            {
                HandleAlarm(AlarmLevel.Warning, "No device profile loaded, please open a device profile via File->Open first.");
                return false;
            }
            return true;
        }

        private void HandleOpenDeviceProfile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Device profile (*.rdev)|*.rdev";
            if (dlg.ShowDialog(this) == DialogResult.OK && LoadDeviceProfile(dlg.FileName))
            {
                mRtSettings.Profile = dlg.FileName;
                Download_UpdateLog(string.Format("Device profile {0} loaded.\n", dlg.FileName));
            }
        }

        private bool LoadDeviceProfile(string path)
        {
            DeviceProfile profile;
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    profile = (DeviceProfile)new XmlSerializer(typeof(DeviceProfile)).Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                HandleAlarm(AlarmLevel.Error, "Fail to load device profile {0}: {1}", path, ex.Message);
                return false;
            }

            mDeviceProfile = profile;
            mDeviceProfileLoaded = true;

            // Image rows: layout from the profile, image files and selection from the settings
            dataGridView1.Rows.Clear();
            for (int i = 0; i < profile.Images.Count; i++)
            {
                RtImageInfo info = (i < mRtSettings.Images.Count) ? mRtSettings.Images[i] : new RtImageInfo();
                DeviceImageInfo image = profile.Images[i];
                int row = dataGridView1.Rows.Add(info.Enabled, image.ImageName, info.ImagePath, null,
                    image.StartAddress, image.EndAddress, image.FullErase);
                dataGridView1.Rows[row].DefaultCellStyle.ForeColor = info.Enabled ? Color.FromName("WindowText") : Color.DarkGray;
            }

            comboBox_EncMode_SelectedIndexChanged(this, EventArgs.Empty);
            groupBox_AdvSysDataGen.Enabled = !(IsChipAmebaD() && comboBox_GenerateType.SelectedIndex == 0);
            SetButtonStatus(true, false);
            return true;
        }

        private string SerializeDeviceProfile()
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(DeviceProfile)).Serialize(writer, mDeviceProfile);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Takes the image layout from the image table into the device profile, and the user's choices into the settings
        /// </summary>
        private bool RebuildDeviceProfileAndRtSettings(out bool bProfileUpdated, out bool bRtSettingsUpdated)
        {
            RtSettings settings = new RtSettings(mRtSettings);
            bProfileUpdated = false;
            bRtSettingsUpdated = false;

            if (mDeviceProfileLoaded)
            {
                string before = SerializeDeviceProfile();
                settings.Images = new RtImageInfoList();
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    string start = (string)row.Cells[4].FormattedValue;
                    string end = (string)row.Cells[5].FormattedValue;
                    try
                    {
                        Convert.ToUInt32(start, 16);
                        Convert.ToUInt32(end, 16);
                    }
                    catch (Exception)
                    {
                        HandleAlarm(AlarmLevel.Error, "Invalid address range {0}-{1} for image {2}!", start, end, row.Index + 1);
                        return false;
                    }

                    DeviceImageInfo image = mDeviceProfile.Images[row.Index];
                    image.StartAddress = start;
                    image.EndAddress = end;
                    image.FullErase = (bool)row.Cells[6].FormattedValue;
                    settings.Images.Add(new RtImageInfo((string)row.Cells[2].FormattedValue, (bool)row.Cells[0].FormattedValue));
                }
                bProfileUpdated = (before != SerializeDeviceProfile());
            }

            settings.ComPort = comboBox_COM.Text;
            settings.Baudrate = Convert.ToInt32(comboBox_Baudrate.SelectedItem);
            try
            {
                settings.EraseStartAddr = Convert.ToUInt32(textBox_FlashStartAddr.Text, 16);
                settings.EraseEndAddr = Convert.ToUInt32(textBox_FlashEndAddr.Text, 16);
                settings.EraseSizeKB = Convert.ToInt32(textBox_FlashSizeInKB.Text);
            }
            catch (Exception)
            {
                // keep the last valid values
            }

            bRtSettingsUpdated = !settings.Equals(mRtSettings);
            mRtSettings = settings;
            return true;
        }

        private bool SaveDeviceProfile(string path)
        {
            try
            {
                File.WriteAllText(path, SerializeDeviceProfile(), System.Text.Encoding.Unicode);
            }
            catch (Exception ex)
            {
                HandleAlarm(AlarmLevel.Error, "Fail to save device profile {0}: {1}", path, ex.Message);
                return false;
            }
            return true;
        }

        private void SaveRtSettings()
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(Path.Combine(Application.StartupPath, RtSettingsFile)))
                {
                    new XmlSerializer(typeof(RtSettings)).Serialize(writer, mRtSettings);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Fail to save settings: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Flashloader file named by the device profile, beside the profile
        /// </summary>
        private string GetFloaderPath()
        {
            string path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(mRtSettings.Profile)), mDeviceProfile.FloaderFile);
            if (!File.Exists(path))
            {
                HandleAlarm(AlarmLevel.Error, "Flashloader {0} not found!", path);
                return null;
            }
            return path;
        }

        private bool IsChipAmebaZ()
        {
            return mDeviceProfile.DeviceName.StartsWith("AmebaZ", StringComparison.OrdinalIgnoreCase);
        }

        private bool IsChipAmebaD()
        {
            return mDeviceProfile.DeviceName.StartsWith("AmebaD", StringComparison.OrdinalIgnoreCase);
        }

        private void HandleUpdateSerialPortComboBox()
        {
            if (serialPort1.IsOpen)
            {
                updateComListLater = true;
                return;
            }
            updateComListLater = false;

            string current = (comboBox_COM.SelectedItem != null) ? comboBox_COM.Text : (mRtSettings.ComPort ?? "");
            string[] ports = SerialPort.GetPortNames();
            Array.Sort(ports);
            comboBox_COM.Items.Clear();
            comboBox_COM.Items.AddRange(ports);
            if (comboBox_COM.Items.Contains(current))
                comboBox_COM.SelectedItem = current;
            else if (comboBox_COM.Items.Count > 0)
                comboBox_COM.SelectedIndex = 0;
        }

        private void comboBox_COM_DropDown(object sender, EventArgs e)
        {
            HandleUpdateSerialPortComboBox();
        }

        private void checkSupportedFlashSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckDeviceProfile())
                return;

            using (var f = new CheckSupportedFlashSizeForm(this, (SpicAddrMode)mRtSettings.SpicAddrMode))
            {
                f.ShowDialog(this);
                mRtSettings.SpicAddrMode = (int)f.AddrMode;
            }
        }

        #endregion

        #region UART download

        private void AutoEnterDownloadMode()
        {
            // Bit0: DTR level, Bit1: RTS level, used for loader mode
            serialPort1.DtrEnable = (mRtSettings.DtrRtsConfig & 0x1) != 0;
            serialPort1.RtsEnable = (mRtSettings.DtrRtsConfig & 0x2) != 0;
            Thread.Sleep(100);
        }

        /// <summary>
        /// Handshake with the boot ROM, which then runs at the flashloader baudrate of the device profile
        /// </summary>
        private int EnterUartDownloadMode()
        {
            mXModem.baudrate = mDeviceProfile.FloaderBaudrate;
            if (!mXModem.Handshake())
            {
                Download_UpdateLog("ERROR: Handshake fail!\n");
                return DOWNLOAD_FAIL;
            }
            return DOWNLOAD_OK;
        }

        /// <summary>
        /// Sends a file (from fileOffset, txLength bytes or to its end when 0) to the address in 1KB XModem frames
        /// </summary>
        private int Tx_Data(string path, string addrHex, string name, int fileOffset, int txLength)
        {
            byte[] buf = new byte[1024];
            uint addr = Convert.ToUInt32(addrHex, 16);
            int ret, len;

            Download_UpdateLog(name + " download...\n");
            using (FileStream input = File.Open(path, FileMode.Open, FileAccess.Read))
            {
                long total = (txLength > 0) ? txLength : input.Length - fileOffset;
                long sent = 0;
                input.Seek(fileOffset, SeekOrigin.Begin);
                while (sent < total && (len = input.Read(buf, 0, (int)Math.Min(buf.Length, total - sent))) > 0)
                {
                    ret = mXModem.TxFrame(addr, buf, len);
                    if (ret != UErrno.OK)
                    {
                        Download_UpdateLog(string.Format("ERROR: {0} download fail, {1}!\n", name, UErrno.GetErrorText(ret)));
                        return DOWNLOAD_FAIL;
                    }
                    addr += (uint)len;
                    sent += len;
                    SetProgress((int)(100 * sent / total));
                }
            }
            Download_UpdateLog(name + " download done.\n");
            return DOWNLOAD_OK;
        }

        /// <summary>
        /// Shows the progress from a worker thread
        /// </summary>
        private void SetProgress(int value)
        {
            BeginInvoke(new Action(() => progressBar1.Value = value));
        }

        private void XModem_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int ret;
            bool needUnlock = false;
            byte lockState = 0;

            try
            {
                SetProgress(0);
                Download_UpdateLog("UART download started...\n");

                ret = Download_XmPrepare(XModem_worker);
                if (ret < 0)
                {
                    e.Result = ret;
                    return;
                }

                mStopwatch.Start();
                ret = XModem_CheckAndProcessFlashLock(false, out needUnlock, out lockState);
                if (ret >= 0)
                {
                    ret = download_images(XModem_worker, false);
                    if (ret >= 0)
                    {
                        if (cal_sum != GetChecksumFromXmodem())
                        {
                            Download_UpdateLog("ERROR: Checksum mismatch!\n");
                            ret = DOWNLOAD_FAIL;
                        }
                        else
                        {
                            Download_UpdateLog("All images download done.\n");
                        }
                    }

                    if (needUnlock)
                    {
                        Download_UpdateLog("Restore the flash block protection...\n");
                        if (XModem_LockFlash(lockState) < 0)
                            Download_UpdateLog("ERROR: Fail to restore the flash block protection!\n");
                    }
                }

                if (ret >= 0 && toolStripMenuItem_ResetAfterDownload.Checked)
                    mUBurn.NextOperation(UBurn.NEXTOP_RESET, 0);
            }
            catch (Exception ex)
            {
                Console.WriteLine("UART download exception: " + ex.Message);
                Download_UpdateLog("ERROR: UART download fail: " + ex.Message + "\n");
                ret = DOWNLOAD_FAIL;
                if (needUnlock)
                    XModem_LockFlash(lockState);
            }
            e.Result = ret;
        }

        private int XModem_CheckAndProcessFlashLock(bool isErase, out bool needUnlock, out byte lockState)
        {
            int followUpAction = mRtSettings.FlashProtectionProcess;
            needUnlock = false;
            lockState = 0;

            if (mXModem.ReadStatusRegister(ref lockState, FlashUtils.NOR_CMD_READ_STATUS_REGISTER1, 1) != UErrno.OK)
            {
                Download_UpdateLog("ERROR: Flash protection check fail!\n");
                return DOWNLOAD_FAIL;
            }
            if ((lockState & FlashUtils.NOR_STATUS_REGISTER1_BP_MASK) == 0)
                return DOWNLOAD_OK;

            Download_UpdateLog("WARNING: Flash block protection detected!\n");
            if (followUpAction == RtSettings.FlashProtectionProcessPrompt)
                followUpAction = ConfirmFlashProtectionProcess(lockState, isErase);

            if (followUpAction == RtSettings.FlashProtectionProcessUnlock)
            {
                needUnlock = true;
                Download_UpdateLog("Remove the flash block protection...\n");
                if (XModem_LockFlash(0) < 0)
                {
                    Download_UpdateLog("ERROR: Fail to remove the flash block protection!\n");
                    return DOWNLOAD_FAIL;
                }
            }
            else if (followUpAction == RtSettings.FlashProtectionProcessAbort)
            {
                Download_UpdateLog("WARNING: Operation aborted for block protection.\n");
                return DOWNLOAD_ABORT;
            }
            else
            {
                Download_UpdateLog("WARNING: Trying to operate with block protection!\n");
            }
            return DOWNLOAD_OK;
        }

        private int XModem_LockFlash(byte lockState)
        {
            byte[] status = new byte[1] { lockState };
            return mXModem.WriteStatusRegister(FlashUtils.NOR_CMD_WRITE_STATUS_REGISTER1, 1, status) == UErrno.OK ? DOWNLOAD_OK : DOWNLOAD_FAIL;
        }

        private int XModem_OtpSetSpicAddrMode(BackgroundWorker worker, SpicAddrMode mode)
        {
            // The UART flashloader answers the same OTP commands as over USB, on the same port
            return UBurn_OtpSetSpicAddrMode(worker, mode);
        }

        #endregion

        #region USB flash access over 16MB

        private bool CheckFlashAddressOver16MB(long endAddr)
        {
            return endAddr > UBurn.FLASH_BASE_ADDR + 0x1000000;
        }

        /// <summary>
        /// NOR flash access beyond 16MB needs the device in 4-byte address mode
        /// </summary>
        private int UBurn_CheckFlashAccessOver16MB()
        {
            SpicAddrMode mode;

            if (!mFlashAccessOver16MB || Uburn_IsNand())
                return UErrno.OK;

            int ret = UBurn_OtpQuerySpicAddrMode(out mode);
            if (ret == UErrno.OK && mode == SpicAddrMode.ThreeByteMode)
            {
                HandleAlarm(AlarmLevel.Error, "Flash access beyond 16MB, but the device supports flash size <=16MB only, "
                    + "please change it via Tools->Check Supported Flash Size first.");
                ret = UErrno.SYS_OVERRANGE;
            }
            return ret;
        }

        #endregion

        #region eFuse

        private void backgroundWorker_Efuse_DoWork(object sender, DoWorkEventArgs e)
        {
            UInt16 param = (UInt16)e.Argument;
            bool isProgram = (param & 0x1) != 0;
            bool isPhysical = (param & 0x100) != 0;
            int efuseLen = isPhysical ? mDeviceProfile.PhysicalEfuseLen : mDeviceProfile.LogicalEfuseLen;
            int ret;

            try
            {
                if (mIsUsb)
                    ret = Download_UsbPrepare(backgroundWorker_Efuse);
                else
                    ret = Download_XmPrepare(backgroundWorker_Efuse);

                if (ret == UErrno.OK)
                {
                    if (mEfuseBuf == null || mEfuseBuf.Length != efuseLen)
                        mEfuseBuf = new byte[efuseLen];

                    if (isProgram)
                        ret = isPhysical ? mUBurn.OtpWritePhysicalMap(0, efuseLen, ref mEfuseBuf) : mUBurn.OtpWriteLogicalMap(0, efuseLen, ref mEfuseBuf);
                    else
                        ret = isPhysical ? mUBurn.OtpReadPhysicalMap(0, efuseLen, ref mEfuseBuf) : mUBurn.OtpReadLogicalMap(0, efuseLen, ref mEfuseBuf);

                    if (ret == UErrno.OK && !isProgram)
                        this.Invoke(new Action(() => UpdateEfuseTable(!isPhysical)));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("eFuse exception: " + ex.Message);
                ret = UErrno.SYS_HW;
            }

            if (ret == UErrno.OK)
                Download_UpdateLog("eFuse {0} done.\n", isProgram ? "program" : "read");
            else
                HandleAlarm(AlarmLevel.Error, "eFuse {0} fail: {1}", isProgram ? "program" : "read", UErrno.GetErrorText(ret));
            e.Result = ret;
        }

        private void backgroundWorker_Efuse_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseSerialPort();
            SetButtonStatus(true, false);
        }

        private void UpdateEfuseTable(bool isLogical)
        {
            DataGridView grid = isLogical ? dataGridView_LogicalEfuseTable : dataGridView_PhysicalEfuseTable;

            grid.Rows.Clear();
            for (int row = 0; row < mEfuseBuf.Length / 16; row++)
            {
                object[] cells = new object[17];
                cells[0] = string.Format("0x{0:X3}", row * 16);
                for (int i = 0; i < 16; i++)
                {
                    cells[i + 1] = mEfuseBuf[row * 16 + i].ToString("X2");
                }
                grid.Rows.Add(cells);
            }
        }

        private bool isNumber(byte b)
        {
            return b >= '0' && b <= '9';
        }

        private bool isAlphabetUpper(byte b)
        {
            return b >= 'A' && b <= 'F';
        }

        private bool isAlphabetLower(byte b)
        {
            return b >= 'a' && b <= 'f';
        }

        private void radioButton_EfuseSelectMap_CheckedChanged(object sender, EventArgs e)
        {
            dataGridView_LogicalEfuseTable.Visible = radioButton_EfuseSelectLogicalMap.Checked;
            dataGridView_PhysicalEfuseTable.Visible = !radioButton_EfuseSelectLogicalMap.Checked;
        }

        #endregion

        #region Encrypt

        private unsafe void EncryptFunc(object sender, DoWorkEventArgs e)
        {
            CheckBox[] checkBoxes = { checkBox2_Image1, checkBox2_Image2, checkBox2_Image3, checkBox2_Image4, checkBox2_Image5 };
            TextBox[] images = { textBox2_Image1, textBox2_Image2, textBox2_Image3, textBox2_Image4, textBox2_Image5 };
            TextBox[] addrs = { textBox2_Addr1, textBox2_Addr2, textBox2_Addr3, textBox2_Addr4, textBox2_Addr5 };
            AESEncrypt.AES_KEY aesKey;

            if (!getKey_from_textBox())
                return;

            fixed (byte* pKey = &key[0])
            {
                encrypt.AES_set_encrypt_key(pKey, 128, &aesKey);
            }

            for (int i = 0; i < checkBoxes.Length; i++)
            {
                if ((bool)Invoke(new Func<bool>(() => checkBoxes[i].Checked))
                    && !encrypt_image((string)Invoke(new Func<string>(() => images[i].Text)), (string)Invoke(new Func<string>(() => addrs[i].Text)), i + 1, aesKey))
                    return;
            }
            BeginInvoke(new Action(() => richTextBox2.AppendText("Encryption done.\n")));
        }

        #endregion

        #region Generate

        private bool flash_addr_validate(string addr)
        {
            if (addr == "")
                return true;
            try
            {
                Convert.ToUInt32(addr, 16);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void generate_Layout_Changed(object sender, EventArgs e)
        {
            pictureBox1.Refresh();
        }

        private void comboBox_FlashSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            flashSize = Convert.ToUInt32(comboBox_FlashSize.SelectedItem);
            pictureBox1.Refresh();
        }

        private void button3_Browse_Click(object sender, EventArgs e)
        {
            Button[] buttons = { button3_Browse1, button3_Browse2, button3_Browse3, button3_Browse4, button3_Browse5, button3_Browse6 };
            TextBox[] images = { textBox3_Image1, textBox3_Image2, textBox3_Image3, textBox3_Image4, textBox3_Image5, textBox3_Image6 };
            TextBox image = images[Array.IndexOf(buttons, sender)];

            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                image.Text = openFileDialog1.FileName;
                image.SelectionStart = image.Text.Length;
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Shows the system data buffer on the UI, the inverse of generate_sysdata
        /// </summary>
        private void updateSystemDataOnUI()
        {
            bool isAmebaZ = IsChipAmebaZ();
            int index;

            textBox3_OTA2Addr.Text = string.Format("0x{0:X8}", BitConverter.ToUInt32(systemData, 0));
            for (index = 0; index < 7 && ((systemData[4] >> index) & 0x1) == 0; index++) ;
            comboBox_BootOption.SelectedIndex = index;

            checkBox3_ForceOption.Checked = (systemData[8] != 0xFF);
            if (checkBox3_ForceOption.Checked)
            {
                comboBox_TriggerPin.SelectedIndex = systemData[8] & 0x1F;
                comboBox_TriggerPort.SelectedIndex = (systemData[8] >> 5) & 0x3;
                comboBox_TriggerLevel.SelectedIndex = (systemData[8] >> 7) & 0x1;
            }

            uint value = BitConverter.ToUInt32(systemData, 16);
            textBox3_RDPAddr.Text = (value == 0xFFFFFFFF) ? "" : string.Format("0x{0:X8}", value);
            textBox3_RDPLen.Text = (value == 0xFFFFFFFF) ? "" : BitConverter.ToUInt32(systemData, 20).ToString();

            index = Array.IndexOf(new byte[] { 0xFF, 0x7F, 0x3F, 0x1F, 0x0F }, systemData[33]);
            if (index >= 0)
                comboBox_FlashRxMode.SelectedIndex = index;
            index = Array.IndexOf(new byte[] { 0x7F, 0xFF, 0x3F, 0x1F, 0x0F, 0x07, 0x03 }, systemData[35]);
            if (isAmebaZ && index >= 0 && index <= 1)
                index = 1 - index;
            if (index >= 0)
                comboBox_FlashSpeed.SelectedIndex = index;
            index = Array.IndexOf(new byte[] { 0x03, 0xFF, 0x0F, 0x1F, 0x3F, 0x7F }, systemData[39]);
            if (index >= 0)
                comboBox_FlashSize2.SelectedIndex = index;
            textBox3_FlashID.Text = string.Format("0x{0:X4}", BitConverter.ToUInt16(systemData, 36));
            textBox3_FlashStatus.Text = string.Format("0x{0:X4}", BitConverter.ToUInt16(systemData, 40));

            if (isAmebaZ || IsChipAmebaD())
            {
                CheckBox[] checkBoxes = { checkBox3_OTFMask1, checkBox3_OTFMask2 };
                TextBox[] addrs = { textBox3_OTFMask1_Addr, textBox3_OTFMask2_Addr };
                TextBox[] sizes = { textBox3_OTFMask1_Size, textBox3_OTFMask2_Size };
                for (int i = 0; i < 2; i++)
                {
                    value = BitConverter.ToUInt32(systemData, 80 + i * 4);
                    checkBoxes[i].Checked = (value != 0xFFFFFFFF);
                    if (!checkBoxes[i].Checked)
                        continue;
                    if (isAmebaZ)
                    {
                        addrs[i].Text = string.Format("0x{0:X6}", (value >> 1) & 0xFFFFFF);
                        sizes[i].Text = (((value >> 25) & 0x7F) * 4).ToString();
                    }
                    else
                    {
                        addrs[i].Text = string.Format("0x{0:X8}", BitConverter.ToUInt32(systemData, 88 + i * 4));
                        sizes[i].Text = (((value >> 8) & 0xFF) * 4).ToString();
                    }
                }
            }
        }

        private void button3_Generate_Click(object sender, EventArgs e)
        {
            CheckBox[] checkBoxes = { checkBox3_Image1, checkBox3_Image2, checkBox3_Image3, checkBox3_Image4, checkBox3_Image5, checkBox3_Image6 };
            TextBox[] images = { textBox3_Image1, textBox3_Image2, textBox3_Image3, textBox3_Image4, textBox3_Image5, textBox3_Image6 };
            TextBox[] addrs = { textBox3_Addr1, textBox3_Addr2, textBox3_Addr3, textBox3_Addr4, textBox3_Addr5, textBox3_Addr6 };
            bool isOta = (comboBox_GenerateType.SelectedIndex == 1);

            for (int i = 0; i < images.Length; i++)
            {
                if (checkBoxes[i].Checked && (!File.Exists(images[i].Text) || !flash_addr_validate(addrs[i].Text)))
                {
                    HandleAlarm(AlarmLevel.Error, "Image{0} file doesn't exist or its address is invalid!", i + 1);
                    return;
                }
            }

            saveFileDialog1.FileName = isOta ? "OTA_All.bin" : "Image_All.bin";
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
                using (FileStream output = new FileStream(saveFileDialog1.FileName, FileMode.Create))
                {
                    if (isOta)
                    {
                        // OTA header, then OTA1, OTA2 and RDP images one after another as the header's offsets say
                        if (generate_OTA_All_header() == 0)
                        {
                            HandleAlarm(AlarmLevel.Warning, "No OTA image selected!");
                            return;
                        }
                        byte[] header = File.ReadAllBytes("ota_header.bin");
                        output.Write(header, 0, header.Length);
                        foreach (int i in new int[] { 2, 3, 5 })
                        {
                            if (checkBoxes[i].Checked)
                            {
                                byte[] data = File.ReadAllBytes(images[i].Text);
                                output.Write(data, 0, data.Length);
                            }
                        }
                    }
                    else
                    {
                        // Each image at its offset (an empty offset follows the previous image), gaps 0xFF
                        long offset = 0, size = 0;
                        for (int i = 0; i < images.Length; i++)
                        {
                            if (!checkBoxes[i].Checked)
                                continue;
                            byte[] data = File.ReadAllBytes(images[i].Text);
                            offset = (addrs[i].Text != "") ? Convert.ToUInt32(addrs[i].Text, 16) : offset + size;
                            size = data.Length;
                            if (offset > output.Length)
                            {
                                byte[] gap = Enumerable.Repeat((byte)0xFF, (int)(offset - output.Length)).ToArray();
                                output.Seek(0, SeekOrigin.End);
                                output.Write(gap, 0, gap.Length);
                            }
                            output.Seek(offset, SeekOrigin.Begin);
                            output.Write(data, 0, data.Length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleAlarm(AlarmLevel.Error, "Fail to generate image: " + ex.Message);
            }
        }

        #endregion
    }
}
