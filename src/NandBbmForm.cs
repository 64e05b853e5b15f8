/*
 * Runs NAND bad-block scans, single-block status reads and bad or good marking on the attached
 * device over USB. Each button handler parses block numbers into fields on the UI thread and
 * confirms destructive marks. StartOperation then opens the port and starts one background worker
 * run, which prepares the device, confirms NAND flash and stores its results in fields.
 * RunWorkerCompleted closes the port, re-enables the buttons, shows the stored results and writes
 * one log line. The buttons stay disabled during a run, so only one operation uses the port and
 * the result fields at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
namespace ImageTool
{
    /// <summary>
    /// Checks, inspects and marks bad blocks of the NAND flash on the device, via USB only
    /// </summary>
    public partial class NandBbmForm : Form
    {
        /* Operations of backgroundWorker_NandBbm */
        private enum BbmOperation
        {
            CheckBadBlocks,
            BlockStatus,
            MarkBad,
            MarkGood
        }

        private DownloadInterface mDownloadInterface;
        /// <summary>
        /// Kept so the completion handler knows which results to show; the worker uses its own
        /// argument copy.
        /// </summary>
        private BbmOperation mOperation;
        private uint mStartBlock;
        private uint mBlockCount;
        private uint mBlock;
        /* Results of the last operation, written by the worker and shown on completion */
        private List<string> mResultRows = new List<string>();
        private uint mBadBlockCount;
        private string mResultText;

        /// <summary>
        /// Creates the form working through the given download interface
        /// </summary>
        public NandBbmForm(DownloadInterface downloadInterface)
        {
            InitializeComponent();
            mDownloadInterface = downloadInterface;
        }

        /// <summary>
        /// Accepts a 0x-prefixed hex number or a plain decimal one; NumberStyles.None rejects
        /// signs, spaces and separators. "0x40" and "64" both give 64, while "-1", "0x" alone or a
        /// value above uint.MaxValue fail.
        /// </summary>
        private static bool TryParseNumber(string text, out uint value)
        {
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return uint.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
            }
            return uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
        }

        private bool ParseBlock(TextBox textBox, string name, out uint value)
        {
            // On failure an error naming the field and its text is shown, and value is left 0.
            if (!TryParseNumber(textBox.Text, out value))
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error, "Invalid {0}: {1}!", name, textBox.Text);
                return false;
            }
            return true;
        }

        private void UpdateBbmButtonStatus(Boolean status)
        {
            button_CheckBadBlocks.Enabled = status;
            button_BlockStatus.Enabled = status;
            button_MarkBad.Enabled = status;
            button_MarkGood.Enabled = status;
        }

        private void StartOperation(BbmOperation op)
        {
            if (!mDownloadInterface.Download_OpenSerialPort())
            {
                return;
            }

            if (!mDownloadInterface.Download_IsUsb())
            { /* Currently not support UART interface */
                // The port was just opened, so it is closed before warning and no worker is
                // started.
                mDownloadInterface.Download_CloseSerialPort();
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Warning,
                    "NAND operations via UART are not supported yet, please check the COM port and make sure the device profile matches the attached device!");
                return;
            }

            // Results are reset before the worker starts so values from an earlier run never
            // appear for this one.
            mResultRows.Clear();
            mBadBlockCount = 0;
            mResultText = "";
            mOperation = op;
            // Disabled buttons also keep RunWorkerAsync from being called while the worker is
            // busy, which would throw.
            UpdateBbmButtonStatus(false);
            backgroundWorker_NandBbm.RunWorkerAsync(op);
        }

        private void button_CheckBadBlocks_Click(object sender, EventArgs e)
        {
            if (!ParseBlock(textBox_StartBlock, "start block", out mStartBlock)
                || !ParseBlock(textBox_BlockCount, "block count", out mBlockCount))
            {
                return;
            }
            // A zero count would check nothing, so it is refused.
            if (mBlockCount == 0)
            {
                RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Error, "Invalid block count: {0}!", textBox_BlockCount.Text);
                return;
            }

            listBox_BadBlocks.Items.Clear();
            StartOperation(BbmOperation.CheckBadBlocks);
        }

        private void button_BlockStatus_Click(object sender, EventArgs e)
        {
            if (!ParseBlock(textBox_Block, "block", out mBlock))
            {
                return;
            }

            label_BlockStatus.Text = "";
            StartOperation(BbmOperation.BlockStatus);
        }

        private void button_MarkBad_Click(object sender, EventArgs e)
        {
            if (!ParseBlock(textBox_Block, "block", out mBlock))
            {
                return;
            }

            // Anything but OK leaves the device untouched.
            if (RtkUtils.ConfirmDialog.Show(this, string.Format("Mark block {0} as BAD block?", mBlock), "WARNING") != DialogResult.OK)
            {
                return;
            }

            StartOperation(BbmOperation.MarkBad);
        }

        private void button_MarkGood_Click(object sender, EventArgs e)
        {
            if (!ParseBlock(textBox_Block, "block", out mBlock))
            {
                return;
            }

            if (RtkUtils.ConfirmDialog.Show(this, string.Format(
                "Mark block {0} as GOOD block?\nThe block will be erased by force and its bad block mark will be lost.", mBlock), "WARNING") != DialogResult.OK)
            {
                return;
            }

            StartOperation(BbmOperation.MarkGood);
        }

        private int CheckBadBlocks(uint pagesPerBlock)
        {
            int ret = UErrno.OK;
            byte status;

            for (uint block = mStartBlock; block < mStartBlock + mBlockCount; block++)
            {
                /* Should abort THIS action */
                if (backgroundWorker_NandBbm.CancellationPending)
                {
                    // Checked before every block, so a long scan stops between device calls once
                    // cancellation is requested.
                    return UErrno.SYS_CANCEL;
                }

                // The device is addressed by page, so the block's first page is used: with 64
                // pages per block, block 3 is page 192 (0x000000C0).
                uint page = block * pagesPerBlock;
                ret = mDownloadInterface.Download_UsbCheckNandBadBlock(page, out status);
                if (ret != UErrno.OK)
                {
                    // The loop stops and returns the error, but rows already added are still shown
                    // by the completion handler.
                    break;
                }

                // A nonzero status counts the block as bad.
                if (status != 0)
                {
                    mBadBlockCount++;
                }
                mResultRows.Add(string.Format("Block {0} (page 0x{1:X8}): {2}", block, page, status != 0 ? "Bad" : "Good"));
            }

            return ret;
        }

        private int CheckBlockStatus(uint pagesPerBlock)
        {
            byte blockStatus;
            // Two 64-bit page status words, printed high word (index 1) first so the text reads as
            // one 128-bit value.
            ulong[] pageStatus = new ulong[2];

            int ret = mDownloadInterface.Download_UsbCheckNandBlockStatus(mBlock * pagesPerBlock, out blockStatus, ref pageStatus);
            // On failure mResultText stays empty, which leaves the status label blank.
            if (ret == UErrno.OK)
            {
                mResultText = string.Format("Block status: 0x{0:X2}\nPage status: 0x{1:X16} 0x{2:X16}",
                    blockStatus, pageStatus[1], pageStatus[0]);
            }

            return ret;
        }

        /// <summary>
        /// Runs on the worker thread. Every early return sets e.Result to an error code, and the
        /// catch turns any exception into SYS_UNKNOWN, so e.Result always holds an int for the cast
        /// in the completion handler.
        /// </summary>
        private void backgroundWorker_NandBbm_DoWork(object sender, DoWorkEventArgs e)
        {
            int ret;
            BbmOperation op = (BbmOperation)e.Argument;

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
                if (backgroundWorker_NandBbm.CancellationPending)
                {
                    e.Result = UErrno.SYS_CANCEL;
                    return;
                }

                ret = mDownloadInterface.Download_UsbPrepare(backgroundWorker_NandBbm);
                if (ret != UErrno.OK)
                {
                    e.Result = ret;
                    return;
                }

                /* Should abort THIS action */
                if (backgroundWorker_NandBbm.CancellationPending)
                {
                    e.Result = UErrno.SYS_CANCEL;
                    return;
                }

                /* Only operate NAND flash */
                UDeviceInfo devInfo = mDownloadInterface.Download_UsbGetDeviceInfo();
                // A device with another boot medium is refused before any NAND call.
                if (devInfo.BootMediaType != RtkUtils.RtkFlashType.NandFlash)
                {
                    RtkUtils.AlarmUtils.HandleAlarm(this, RtkUtils.AlarmLevel.Warning, "Flash type not match, it is actually NOR flash on device!");
                    e.Result = UErrno.SYS_PARAM;
                    return;
                }

                /* UBurn addresses NAND by page */
                switch (op)
                {
                    case BbmOperation.CheckBadBlocks:
                        ret = CheckBadBlocks(devInfo.FlashPagesPerBlock);
                        break;
                    case BbmOperation.BlockStatus:
                        ret = CheckBlockStatus(devInfo.FlashPagesPerBlock);
                        break;
                    default:
                        // MarkBad and MarkGood share this call; the flag is true only for MarkBad.
                        ret = mDownloadInterface.Download_UsbMarkBadBlock(mBlock * devInfo.FlashPagesPerBlock, op == BbmOperation.MarkBad);
                        break;
                }
                e.Result = ret;
            }
            catch (Exception ex)
            {
                Console.WriteLine("NAND bad block management exception: {0}", ex.Message);
                e.Result = UErrno.SYS_UNKNOWN;
            }
        }

        private void backgroundWorker_NandBbm_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string msg;
            // Runs on the UI thread after every worker run, whether it succeeded, failed or was
            // cancelled.
            int ret = (int)e.Result;
            BbmOperation op = mOperation;

            /* Close serial port */
            mDownloadInterface.Download_CloseSerialPort();

            // Since the port is closed above on every outcome, each run that reaches the worker is
            // paired with one close.
            UpdateBbmButtonStatus(true);

            // Rows from a partial scan are listed even when the run failed, followed by a summary
            // row.
            if (op == BbmOperation.CheckBadBlocks && mResultRows.Count > 0)
            {
                listBox_BadBlocks.Items.AddRange(mResultRows.ToArray());
                listBox_BadBlocks.Items.Add(string.Format("{0} bad block(s) in {1} block(s) checked", mBadBlockCount, mResultRows.Count));
            }
            else if (op == BbmOperation.BlockStatus)
            {
                label_BlockStatus.Text = mResultText;
            }

            if (ret == UErrno.OK)
            {
                switch (op)
                {
                    case BbmOperation.CheckBadBlocks:
                        msg = string.Format("NAND bad block check done: {0} bad block(s) in {1} block(s)\n", mBadBlockCount, mResultRows.Count);
                        break;
                    case BbmOperation.BlockStatus:
                        // Newlines in the status text become commas so the log entry stays on one
                        // line.
                        msg = string.Format("NAND block {0}: {1}\n", mBlock, mResultText.Replace("\n", ", "));
                        break;
                    default:
                        msg = string.Format("NAND block {0} marked {1}\n", mBlock, op == BbmOperation.MarkBad ? "bad" : "good");
                        break;
                }
            }
            else if (ret == UErrno.SYS_CANCEL)
            {
                msg = "NAND bad block management aborted\n";
            }
            else
            {
                msg = string.Format("ERROR: NAND bad block management failed: {0}\n", UErrno.GetErrorText(ret));
            }
            mDownloadInterface.Download_UpdateLog(msg);
        }

        private void NandBbmForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker_NandBbm.IsBusy)
            {
                // CancelAsync only requests a stop; the worker notices it at its next check, and
                // the completion handler still closes the port.
                backgroundWorker_NandBbm.CancelAsync();
            }
        }
    }
}
