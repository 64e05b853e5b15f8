/*
 * Reads or writes a single NAND flash register over USB through a DownloadInterface. Each button
 * click opens the serial port, rejects non-USB connections, and starts the shared BackgroundWorker
 * with true for a read or false for a write. The worker disables both buttons, checks the port,
 * prepares USB and confirms the boot media is NAND, checking for cancellation between these steps.
 * It then calls UsbNandRxStatus or UsbNandTxStatus, which read the controls through Invoke and map
 * the selected indexes to a command byte and a register address. RunWorkerCompleted closes the
 * port, re-enables the buttons and logs the result code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace ImageTool
{
    public partial class NandFlashRegisterAccessForm : Form
    {
        /* Error code for an unsupported register or an invalid register value */
        private const int ERROR_UNSUPPORTED_REGISTER = UErrno.SYS_PARAM;

        /// <summary>
        /// Connection shared by every operation. The click handlers open the port and
        /// RunWorkerCompleted closes it, so the two must stay paired.
        /// </summary>
        private DownloadInterface mDownloadInterface;

        public NandFlashRegisterAccessForm(DownloadInterface downloadInterface)
        {
            InitializeComponent();
            mDownloadInterface = downloadInterface;
        }

        /// <summary>
        /// Runs on the worker thread and returns a UErrno code. Command index 1 sends 0x7C with
        /// address 0x00. Any other command index sends Get Features with the address chosen in the
        /// address combo. If the selection is refused, nothing is sent to the device.
        /// </summary>
        private int UsbNandRxStatus()
        {
            byte cmd = FlashUtils.NAND_CMD_GET_FEATURES, addr = FlashUtils.NAND_REG_STATUS;
            int ret;
            UDeviceInfo devInfo = mDownloadInterface.Download_UsbGetDeviceInfo();

            ret = UErrno.OK;

            /* Specify flash command */
            if ((int)Invoke(new Func<int>(() => comboBox_NandRxStsRegCmd.SelectedIndex)) == 1) /* Read Internal ECC Status only for Macronix */
            {
                // The ECC status read is allowed only when the manufacturer ID equals the Macronix
                // constant.
                if (devInfo.FlashMID == FlashUtils.NAND_MFG_MACRONIX) /* Macronix devices */
                {
                    cmd = 0x7C;
                    addr = 0x00;
                }
                else
                {
                    ret = ERROR_UNSUPPORTED_REGISTER;
                }
            }
            else /* Read command */
            {
                cmd = FlashUtils.NAND_CMD_GET_FEATURES;
                // Control properties are read through Invoke because this code is not on the UI
                // thread. Indexes follow the address combo's item order: 0 protection, 1
                // configuration, 2 status, 3 for 0xD0, 4 for 0xF0.
                switch ((int)Invoke(new Func<int>(() => comboBox_NandRxStsRegAddr.SelectedIndex)))
                {
                    case 0: /* protection register */
                        addr = FlashUtils.NAND_REG_PROTECTION;
                        break;
                    case 1: /* configuration register */
                        addr = FlashUtils.NAND_REG_FEATURE;
                        break;
                    case 2: /* status register */
                        addr = FlashUtils.NAND_REG_STATUS;
                        break;
                    case 3: /* extra configuration register by Dosilicon/GigaDevice/Micron vendor */
                        // Address 0xD0 is accepted only for these three manufacturer IDs.
                        if (devInfo.FlashMID == FlashUtils.NAND_MFG_DOSILICON || devInfo.FlashMID == FlashUtils.NAND_MFG_GIGADEVICE || devInfo.FlashMID == FlashUtils.NAND_MFG_MICRON)
                        {
                            addr = 0xD0;
                        }
                        else
                        {
                            ret = ERROR_UNSUPPORTED_REGISTER;
                        }
                        break;
                    case 4: /* extra status register by GigaDevice vendor */
                        if (devInfo.FlashMID == FlashUtils.NAND_MFG_GIGADEVICE)
                        {
                            addr = 0xF0;
                        }
                        else
                        {
                            ret = ERROR_UNSUPPORTED_REGISTER;
                        }
                        break;
                    // Also catches -1, the index when no item is selected.
                    default:
                        ret = ERROR_UNSUPPORTED_REGISTER;
                        break;
                }
            }
            // A refused selection skips the device call and raises an Error-level alarm.
            if (ret == UErrno.OK)
            {
                byte status;

                ret = mDownloadInterface.Download_UsbReadNandStatusRegister(cmd, addr, out status);
                if (ret == UErrno.OK)
                {
                    // BeginInvoke posts the label update without waiting. X2 pads to two hex
                    // digits, so a status of 3 shows as "0x03".
                    BeginInvoke(new Action(() => label_NandRxStsRegVal.Text = string.Format("0x{0:X2}", status)));
                }
                else
                {
                    RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error,
                        "Fail to read NAND flash register: {0}!", UErrno.GetErrorText(ret));
                }
            }
            else
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error, "Operation NOT supported!");
            }

            return ret;
        }

        /// <summary>
        /// Always uses Set Features. The write address combo has no status register, so index 2
        /// here means 0xD0, not the status register as on the read side. The initial 0xFF is
        /// replaced on every path that reaches the device.
        /// </summary>
        private int UsbNandTxStatus()
        {
            byte cmd = FlashUtils.NAND_CMD_SET_FEATURES, addr = 0xFF;
            int ret;
            UDeviceInfo devInfo = mDownloadInterface.Download_UsbGetDeviceInfo();

            ret = UErrno.OK;

            /* Specify flash command */
            switch ((int)Invoke(new Func<int>(() => comboBox_NandTxStsRegAddr.SelectedIndex)))
            {
                case 0: /* protection register */
                    addr = FlashUtils.NAND_REG_PROTECTION;
                    break;
                case 1: /* configuration register */
                    addr = FlashUtils.NAND_REG_FEATURE;
                    break;
                case 2: /* extra configuration register by Dosilicon/GigaDevice/Micron vendor */
                    if (devInfo.FlashMID == FlashUtils.NAND_MFG_DOSILICON || devInfo.FlashMID == FlashUtils.NAND_MFG_GIGADEVICE || devInfo.FlashMID == FlashUtils.NAND_MFG_MICRON)
                    {
                        addr = 0xD0;
                    }
                    else
                    {
                        ret = ERROR_UNSUPPORTED_REGISTER;
                    }
                    break;
                default:
                    ret = ERROR_UNSUPPORTED_REGISTER;
                    break;
            }

            if (ret == UErrno.OK)
            {
                byte status = 0;
                // Convert.ToByte with base 16 accepts an optional 0x prefix, so "0xA5" gives 165.
                // Text such as "1FF" (511) overflows a byte and throws. Non-hex text also throws.
                // Both cases are reported as an invalid value, using the same error code as an
                // unsupported register.
                string value = (string)Invoke(new Func<string>(() => textBox_NandTxStsRegVal.Text));
                try
                {
                    status = Convert.ToByte(value, 16);
                }
                catch (Exception)
                {
                    ret = ERROR_UNSUPPORTED_REGISTER;
                }

                if (ret == UErrno.OK)
                {
                    ret = mDownloadInterface.Download_UsbWriteNandStatusRegister(cmd, addr, status);
                    if (ret == UErrno.OK)
                    {
                        RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Info, "Succeed to write flash register.");
                    }
                    else
                    {
                        RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error,
                            "Fail to write flash register: {0}!", UErrno.GetErrorText(ret));
                    }
                }
                else
                {
                    RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error,
                        "Invalid register value: {0}!", value);
                }
            }
            else
            {
                // On this write path an unsupported selection is raised at Warning level, where
                // the read path uses Error.
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Warning, "Operation NOT supported!");
            }

            return ret;
        }

        /// <summary>
        /// Both buttons are toggled together, so no second operation can start on the shared worker
        /// while it runs. This must be called on the UI thread.
        /// </summary>
        private void UpdateNandButtonStatus(Boolean status)
        {
            button_NandRxStatus.Enabled = status;
            button_NandTxStatus.Enabled = status;
        }

        /// <summary>
        /// Selecting the first item in each combo means SelectedIndex is not -1 the first time an
        /// operation runs.
        /// </summary>
        private void Form_NandFlashRegisterAccess_Load(object sender, EventArgs e)
        {
            comboBox_NandRxStsRegCmd.SelectedIndex = 0;
            comboBox_NandRxStsRegAddr.SelectedIndex = 0;

            comboBox_NandTxStsRegCmd.SelectedIndex = 0;
            comboBox_NandTxStsRegAddr.SelectedIndex = 0;
        }

        /// <summary>
        /// If the port opens but the link is not USB, the port is closed here, because
        /// RunWorkerCompleted will not run to close it.
        /// </summary>
        private void button_NandRxStatus_Click(object sender, EventArgs e)
        {
            if (!mDownloadInterface.Download_OpenSerialPort())
            {
                return;
            }

            if (!mDownloadInterface.Download_IsUsb())
            { /* Currently not support UART interface */
                mDownloadInterface.Download_CloseSerialPort();
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Warning,
                    "NAND operations via UART are not supported yet, please check the COM port and make sure the device profile matches the attached device!");
                return;
            }

            // Clears the previous value, so a failed read leaves the field blank instead of
            // showing stale data.
            label_NandRxStsRegVal.Text = "";

            // true tells DoWork to perform a read.
            backgroundWorker_NandOpStatusReg.RunWorkerAsync(true);
        }

        private void button_NandTxStatus_Click(object sender, EventArgs e)
        {
            if (!mDownloadInterface.Download_OpenSerialPort())
            {
                return;
            }

            if (!mDownloadInterface.Download_IsUsb())
            { /* Currently not support UART interface */
                mDownloadInterface.Download_CloseSerialPort();
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Warning,
                    "NAND operations via UART are not supported yet, please check the COM port and make sure the device profile matches the attached device!");
                return;
            }

            // false tells DoWork to perform a write.
            backgroundWorker_NandOpStatusReg.RunWorkerAsync(false);
        }

        /// <summary>
        /// Every path sets e.Result, including the catch, because RunWorkerCompleted casts it
        /// straight to int.
        /// </summary>
        private void backgroundWorker_NandOpStatusReg_DoWork(object sender, DoWorkEventArgs e)
        {
            int ret;
            Boolean readOp = (Boolean)e.Argument;

            // Invoke blocks until the buttons are disabled, before any device work starts.
            Invoke(new Action(() => UpdateNandButtonStatus(false)));

            try
            {
                /* Check the serial port is opened? */
                if (!mDownloadInterface.Download_IsSerialPortOpen())
                {
                    RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error, "Serial port unexpectedly closed!");
                    e.Result = UErrno.SYS_HW;
                    return;
                }

                /* Should abort THIS action */
                if (backgroundWorker_NandOpStatusReg.CancellationPending)
                {
                    e.Result = UErrno.SYS_CANCEL;
                    return;
                }

                // A non-OK code from the USB preparation step is passed through unchanged as the
                // result.
                ret = mDownloadInterface.Download_UsbPrepare(backgroundWorker_NandOpStatusReg);
                if (ret != UErrno.OK)
                {
                    e.Result = ret;
                    return;
                }

                /* Should abort THIS action */
                if (backgroundWorker_NandOpStatusReg.CancellationPending)
                {
                    e.Result = UErrno.SYS_CANCEL;
                    return;
                }

                /* Only operate Nand flash */
                if (mDownloadInterface.Download_UsbGetDeviceInfo().BootMediaType != RtkUtils.RtkFlashType.NandFlash)
                {
                    RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Warning, "Flash type not match, it is actually NOR flash on device!");
                    e.Result = ERROR_UNSUPPORTED_REGISTER;
                    return;
                }

                /* Should abort THIS action */
                if (backgroundWorker_NandOpStatusReg.CancellationPending)
                {
                    e.Result = UErrno.SYS_CANCEL;
                    return;
                }

                if (readOp)
                {
                    ret = UsbNandRxStatus();
                }
                else
                {
                    ret = UsbNandTxStatus();
                }
                // The register routines have already raised their own alarms, so only the code is
                // passed on.
                e.Result = ret;
            }
            catch (Exception ex)
            {
                // Exceptions are written to the console only, and the result becomes SYS_UNKNOWN.
                Console.WriteLine("{0} NAND flash register exception: {1}",
                    readOp ? "Read" : "Write", ex.Message);
                e.Result = UErrno.SYS_UNKNOWN;
            }
        }

        /// <summary>
        /// Runs on the UI thread after every DoWork outcome, including cancellation and early
        /// returns.
        /// </summary>
        private void backgroundWorker_NandOpStatusReg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string msg;
            int ret = (int)e.Result;

            /* Close serial port */
            mDownloadInterface.Download_CloseSerialPort();

            UpdateNandButtonStatus(true);

            if (ret == UErrno.OK)
            {
                msg = "NAND flash register access done\n";
            }
            else if (ret == UErrno.SYS_CANCEL)
            {
                msg = "NAND flash register access aborted\n";
            }
            else
            {
                // Other failures log the raw numeric code.
                msg = string.Format("NAND flash register access failed: {0}\n", ret);
            }
            mDownloadInterface.Download_UpdateLog(msg);
        }

        /// <summary>
        /// Changing the register clears the value, so the shown value cannot be mistaken for the
        /// newly selected register.
        /// </summary>
        private void comboBox_NandRxStsRegAddr_DropDownClosed(object sender, EventArgs e)
        { /* Clear the last flash read status */
            label_NandRxStsRegVal.Text = "";
        }

        private void comboBox_NandRxStsRegCmd_DropDownClosed(object sender, EventArgs e)
        { /* Clear the last flash read status */
            label_NandRxStsRegVal.Text = "";
        }

        /// <summary>
        /// Requests cancellation without waiting for the worker and without stopping the form from
        /// closing.
        /// </summary>
        private void NandFlashRegisterAccessForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker_NandOpStatusReg.IsBusy)
            {
                backgroundWorker_NandOpStatusReg.CancelAsync();
            }
        }
    }
}
