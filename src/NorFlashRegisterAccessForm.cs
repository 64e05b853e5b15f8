/*
 * Reads or writes one byte of a NOR flash status register on the device, over USB or the UART
 * path. A button handler picks the command byte from its combo box, stores it and any value to
 * write in fields, opens the port and starts the worker with true for a read or false for a write.
 * The worker prepares the device on the matching path and calls one of four helpers. The
 * completion handler closes the port, re-enables the buttons and logs the outcome, while read
 * values reach the label from the worker thread through ShowRxValue.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace ImageTool
{
    /// <summary>
    /// Reads and writes the status registers of the NOR flash on the device, via UART or USB
    /// </summary>
    public partial class NorFlashRegisterAccessForm : Form
    {
        /* Read commands of status register 1/2/3, in the order of comboBox_NorRxStsRegCmd */
        private static readonly byte[] NorReadCommands = { FlashUtils.NOR_CMD_READ_STATUS_REGISTER1, 0x35, 0x15 };
        /* Write commands of status register 1/2/3, in the order of comboBox_NorTxStsRegCmd */
        private static readonly byte[] NorWriteCommands = { FlashUtils.NOR_CMD_WRITE_STATUS_REGISTER1, 0x31, 0x11 };

        private DownloadInterface mDownloadInterface;
        /// <summary>
        /// Set on the UI thread before the worker starts and only read by it; shared by the read
        /// and write paths.
        /// </summary>
        private byte mCmd;
        private byte mTxValue;

        /// <summary>
        /// Creates the form working through the given download interface
        /// </summary>
        public NorFlashRegisterAccessForm(DownloadInterface downloadInterface)
        {
            InitializeComponent();
            mDownloadInterface = downloadInterface;
        }

        private void ShowRxValue(string text)
        {
            // The read helpers run on the worker thread, so the label update is posted to the UI
            // thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => label_NorRxStsRegVal.Text = text));
            }
            else
            {
                label_NorRxStsRegVal.Text = text;
            }
        }

        private int UsbNorRxStatus()
        {
            // Two bytes are passed, but only one is requested and only status[0] is shown.
            byte[] status = new byte[2];

            int ret = mDownloadInterface.Download_UsbReadNorStatusRegister(ref status, mCmd, 1);
            if (ret == UErrno.OK)
            {
                ShowRxValue(string.Format("0x{0:X2}", status[0]));
            }
            else
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error,
                    "Fail to read NOR flash register: {0}!", UErrno.GetErrorText(ret));
            }

            return ret;
        }

        private int UsbNorTxStatus()
        {
            int ret = mDownloadInterface.Download_UsbWriteNorStatusRegister(mCmd, 1, new byte[] { mTxValue });
            if (ret == UErrno.OK)
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Info, "Succeed to write flash register.");
            }
            else
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error,
                    "Fail to write flash register: {0}!", UErrno.GetErrorText(ret));
            }

            return ret;
        }

        private int XmNorRxStatus()
        {
            byte status = 0;

            // This path reports success as 1, so the result is mapped to UErrno.OK or SYS_UNKNOWN
            // here.
            if (mDownloadInterface.Download_XmReadNorStatusRegister(ref status, mCmd, 1) != 1)
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error, "Fail to read NOR flash register!");
                return UErrno.SYS_UNKNOWN;
            }

            ShowRxValue(string.Format("0x{0:X2}", status));
            return UErrno.OK;
        }

        private int XmNorTxStatus()
        {
            if (mDownloadInterface.Download_XmWriteNorStatusRegister(mCmd, 1, new byte[] { mTxValue }) != 1)
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error, "Fail to write flash register!");
                return UErrno.SYS_UNKNOWN;
            }

            RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Info, "Succeed to write flash register.");
            return UErrno.OK;
        }

        private void UpdateNorButtonStatus(Boolean status)
        {
            button_NorRxStatus.Enabled = status;
            button_NorTxStatus.Enabled = status;
        }

        private void Form_NorFlashRegisterAccess_Load(object sender, EventArgs e)
        {
            comboBox_NorRxStsRegCmd.SelectedIndex = 0;
            comboBox_NorTxStsRegCmd.SelectedIndex = 0;
        }

        private void button_NorRxStatus_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; Math.Max turns that into index 0, the
            // first command.
            mCmd = NorReadCommands[Math.Max(comboBox_NorRxStsRegCmd.SelectedIndex, 0)];

            if (!mDownloadInterface.Download_OpenSerialPort())
            {
                return;
            }

            label_NorRxStsRegVal.Text = "";
            // The buttons stay disabled until the completion handler runs, which keeps a second
            // RunWorkerAsync from starting while busy.
            UpdateNorButtonStatus(false);
            backgroundWorker_NorOpStatusReg.RunWorkerAsync(true);
        }

        private void button_NorTxStatus_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsed as hex before the port is opened, so a bad value never opens it. Non-hex
                // text throws FormatException and values above 0xFF throw OverflowException, both
                // caught; "A5" gives 0xA5.
                mTxValue = Convert.ToByte(textBox_NorTxStsRegVal.Text.Trim(), 16);
            }
            catch (Exception)
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error,
                    "Invalid register value: {0}!", textBox_NorTxStsRegVal.Text);
                return;
            }
            mCmd = NorWriteCommands[Math.Max(comboBox_NorTxStsRegCmd.SelectedIndex, 0)];

            if (!mDownloadInterface.Download_OpenSerialPort())
            {
                return;
            }

            UpdateNorButtonStatus(false);
            backgroundWorker_NorOpStatusReg.RunWorkerAsync(false);
        }

        private void backgroundWorker_NorOpStatusReg_DoWork(object sender, DoWorkEventArgs e)
        {
            int ret;
            // true selects a read and false a write, as passed by the button handlers.
            Boolean readOp = (Boolean)e.Argument;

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
                if (backgroundWorker_NorOpStatusReg.CancellationPending)
                {
                    e.Result = UErrno.SYS_CANCEL;
                    return;
                }

                // Only the USB path checks the boot medium; the UART path goes straight to its
                // helper after preparing.
                if (mDownloadInterface.Download_IsUsb())
                {
                    ret = mDownloadInterface.Download_UsbPrepare(backgroundWorker_NorOpStatusReg);
                    if (ret != UErrno.OK)
                    {
                        e.Result = ret;
                        return;
                    }

                    /* Should abort THIS action */
                    if (backgroundWorker_NorOpStatusReg.CancellationPending)
                    {
                        e.Result = UErrno.SYS_CANCEL;
                        return;
                    }

                    /* Only operate NOR flash */
                    if (mDownloadInterface.Download_UsbGetDeviceInfo().BootMediaType != RtkUtils.RtkFlashType.NorFlash)
                    {
                        RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Warning, "Flash type not match, it is actually NAND flash on device!");
                        e.Result = UErrno.SYS_PARAM;
                        return;
                    }

                    ret = readOp ? UsbNorRxStatus() : UsbNorTxStatus();
                }
                else
                {
                    ret = mDownloadInterface.Download_XmPrepare(backgroundWorker_NorOpStatusReg);
                    // On the UART path only a negative result counts as a preparation failure.
                    if (ret < 0)
                    {
                        e.Result = ret;
                        return;
                    }

                    /* Should abort THIS action */
                    if (backgroundWorker_NorOpStatusReg.CancellationPending)
                    {
                        e.Result = UErrno.SYS_CANCEL;
                        return;
                    }

                    ret = readOp ? XmNorRxStatus() : XmNorTxStatus();
                }
                e.Result = ret;
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0} NOR flash register exception: {1}",
                    readOp ? "Read" : "Write", ex.Message);
                // Any exception becomes SYS_UNKNOWN so the completion handler's int cast of
                // e.Result always succeeds.
                e.Result = UErrno.SYS_UNKNOWN;
            }
        }

        private void backgroundWorker_NorOpStatusReg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string msg;
            int ret = (int)e.Result;

            /* Close serial port */
            mDownloadInterface.Download_CloseSerialPort();

            // The port is closed above and the buttons re-enabled on every outcome, including
            // cancellation.
            UpdateNorButtonStatus(true);

            if (ret == UErrno.OK)
            {
                msg = "NOR flash register access done\n";
            }
            else if (ret == UErrno.SYS_CANCEL)
            {
                msg = "NOR flash register access aborted\n";
            }
            else
            {
                msg = string.Format("NOR flash register access failed: {0}\n", ret);
            }
            mDownloadInterface.Download_UpdateLog(msg);
        }

        private void comboBox_NorRxStsRegCmd_DropDownClosed(object sender, EventArgs e)
        { /* Clear the last flash read status */
            // The shown value belongs to the previously chosen register, so it is cleared once
            // another may have been picked.
            label_NorRxStsRegVal.Text = "";
        }

        private void NorFlashRegisterAccessForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker_NorOpStatusReg.IsBusy)
            {
                // CancelAsync only requests a stop; the worker checks it between steps, and the
                // completion handler still closes the port.
                backgroundWorker_NorOpStatusReg.CancelAsync();
            }
        }
    }
}
