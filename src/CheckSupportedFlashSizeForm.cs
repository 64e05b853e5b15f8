/*
 * A dialog that sets which flash address mode the device uses. The two radio buttons map to
 * SpicAddrMode values. Apply opens the serial port and hands the selected mode to a background
 * worker, which calls Download_SetSpicAddrMode and raises an alarm on a non-OK code or an
 * exception. When the worker completes, the port is closed and Apply is enabled again. Closing the
 * dialog while the worker runs needs confirmation, and the port is closed on close as well.
 */
using System;
using System.Windows.Forms;
using RtkUtils;

namespace ImageTool
{
    public partial class CheckSupportedFlashSizeForm : Form
    {
        private DownloadInterface mDownloadInterface = null;
        /// <summary>
        /// Only the "&gt;16MB" button means FourByteMode; any other state reads as ThreeByteMode,
        /// and any value other than FourByteMode selects "&lt;=16MB".
        /// </summary>
        public SpicAddrMode AddrMode
        {
            get 
            {
                SpicAddrMode mode = SpicAddrMode.ThreeByteMode;

                if (radioButton_Gt16MB.Checked)
                {
                    mode = SpicAddrMode.FourByteMode;
                }

                return mode;
            }
            set 
            { 
                if (value == SpicAddrMode.FourByteMode)
                {
                    radioButton_Gt16MB.Checked = true;
                    radioButton_Le16MB.Checked = false;
                }
                else
                {
                    radioButton_Gt16MB.Checked = false;
                    radioButton_Le16MB.Checked = true;
                }
            }
        }

        public CheckSupportedFlashSizeForm(DownloadInterface downloadInterface, SpicAddrMode mode)
        {
            InitializeComponent();

            mDownloadInterface = downloadInterface;
            // Must come after InitializeComponent, because the setter uses the radio buttons it
            // creates.
            AddrMode = mode;
        }

        private void button_Apply_Click(object sender, EventArgs e)
        {
            // If the port fails to open, the button stays enabled and no work starts.
            if (!mDownloadInterface.Download_OpenSerialPort())
            {
                return;
            }

            // Disabling the button stops a second RunWorkerAsync while the worker is busy, which
            // would throw.
            button_Apply.Enabled = false;
            // The mode is read here on the UI thread and passed as the argument, so DoWork never
            // reads the controls.
            backgroundWorker_SetSpicAddrMode.RunWorkerAsync(this.AddrMode);
        }

        private void backgroundWorker_SetSpicAddrMode_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SpicAddrMode mode = (SpicAddrMode)e.Argument;

            try
            {
                int errnoRom = mDownloadInterface.Download_SetSpicAddrMode(backgroundWorker_SetSpicAddrMode, mode);

                if (errnoRom != UErrno.OK)
                {
                    // The error code is passed as a format argument to the message.
                    AlarmUtils.HandleAlarm(this, AlarmLevel.Error, "Fail to change supported Flash size: {0}", errnoRom);
                }

                e.Result = errnoRom;
            }
            catch (Exception ex)
            {
                AlarmUtils.HandleAlarm(this, AlarmLevel.Error, "Fail to change supported Flash size: " + ex.Message);

                e.Result = -1;
            }
        }

        private void backgroundWorker_SetSpicAddrMode_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs after success, failure or cancellation alike, so the port opened in
            // button_Apply_Click is always released.
            mDownloadInterface.Download_CloseSerialPort();

            try
            {
                // Any exception from BeginInvoke is swallowed, such as when the form's handle no
                // longer exists.
                this.BeginInvoke(new Action(() =>
                {
                    button_Apply.Enabled = true;
                }));
            }
            catch { }
        }

        private void CheckSupportedFlashSizeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker_SetSpicAddrMode.IsBusy)
            {
                if (ConfirmDialog.Show(this, "Process not completed yet, confirm to abort!", "Warning") == DialogResult.OK)
                {
                    // CancelAsync only requests a stop; the form goes on closing and the port is
                    // closed below.
                    backgroundWorker_SetSpicAddrMode.CancelAsync();
                }
                else
                {
                    // Declining keeps the dialog open and the worker running.
                    e.Cancel = true;
                    return;
                }
            }

            mDownloadInterface.Download_CloseSerialPort();
        }
    }
}
