/*
 * Wires the menus and the image table of the download tab. The register-access and bad-block tools
 * open as modal windows only after a device profile is loaded. Edits to the checkbox column are
 * committed at once, so each row's colour follows whether it is enabled. Save and Save As first
 * rebuild the profile and the settings from the grid through RebuildDeviceProfileAndRtSettings,
 * then write files. The COM list refreshes once the port is free, and a menu item controls whether
 * a chosen flash-protection action is kept.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace ImageTool
{
    public partial class ImageTool : Form, DownloadInterface, RtkUtils.AlarmInterface
    {
        
        private void norFlashStatusRegisterAccessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckDeviceProfile())
                return;

            using (var f = new NorFlashRegisterAccessForm(this))
            {
                f.ShowDialog(this);
            }
        }

        private void nandFlashStatusRegisterAccessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckDeviceProfile())
                return;

            using (var f = new NandFlashRegisterAccessForm(this))
            {
                f.ShowDialog(this);
            }
        }

        private void nandFlashBadBlockManagementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckDeviceProfile())
                return;

            using (var f = new NandBbmForm(this))
            {
                f.ShowDialog(this);
            }
        }
    
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox cell stays dirty until it loses focus. Committing here recolours the row
            // as soon as it is clicked.
            if (dataGridView1.IsCurrentCellDirty)
            {
                // This fires the cell value changed handler below
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // my checkbox column is index 0
            if (e.ColumnIndex == 0)
            {
                // Column 0 is the enable flag that RebuildDeviceProfileAndRtSettings saves. The
                // colours match those LoadDeviceProfile sets.
                if ((bool)((DataGridViewCheckBoxCell)(this.dataGridView1.Rows[e.RowIndex].Cells[0])).FormattedValue) 
                {
                    dataGridView1.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.FromName("WindowText");
                }
                else
                {
                    dataGridView1.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.DarkGray;
                }
            }
        }


        private void toolStripMenuItem_Open_Click(object sender, EventArgs e)
        {
            HandleOpenDeviceProfile();
        }

        private void toolStripMenuItem_Save_Click(object sender, EventArgs e)
        {
            bool bProfileUpdated, bRtSettingsUpdated;
            bool bRes;
            string msg = string.Format(
                "You are going to overwrite the device profile {0}, "
                + "please confirm to continue, otherwise please use File->Save As to save a copy.",
                mRtSettings.Profile);

            // Nothing is rebuilt or saved unless the user confirms overwriting the current profile
            // file.
            if (RtkUtils.ConfirmDialog.Show(this, msg, "WARNING") != DialogResult.OK)
                return;


            // A false result means an image row has an invalid hex address. In that case neither
            // the profile nor the settings are written.
            bRes = RebuildDeviceProfileAndRtSettings(out bProfileUpdated, out bRtSettingsUpdated);
            if (bRes)
            {
                // The profile file is written only when its serialized XML differs from the state
                // before the rebuild.
                if (bProfileUpdated)
                {
                    bRes = SaveDeviceProfile(mRtSettings.Profile);
                    if (bRes)
                    {
                        Download_UpdateLog(string.Format("Device profile {0} saved.\n",
                            mRtSettings.Profile));
                    }
                }
                else
                {
                    HandleAlarm(RtkUtils.AlarmLevel.Notice, "No changes to device profile.");
                }


                // Settings are saved only after a successful profile save, or when the profile had
                // no changes, and only if the settings themselves changed.
                if (bRes && bRtSettingsUpdated)
                {
                    SaveRtSettings();
                }
            }
        }

        private void toolStripMenuItem_SaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Device profile (*.rdev)|*.rdev";
            bool bProfileUpdated, bRtSettingsUpdated;
            bool bRes;
            if (File.Exists(mRtSettings.Profile))
            {
                dlg.FileName = Path.GetFileName(mRtSettings.Profile);
            }

            // The rebuild runs before the dialog, so an invalid address stops the save before the
            // user is asked for a file name.
            bRes = RebuildDeviceProfileAndRtSettings(out bProfileUpdated, out bRtSettingsUpdated);
            if (bRes)
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    bRes = SaveDeviceProfile(dlg.FileName);
                    if (bRes)
                    {
                        // The new path is set after bRtSettingsUpdated was computed. It is
                        // therefore stored now only if other settings also changed; otherwise it
                        // is stored by the save in ImageTool_FormClosing.
                        mRtSettings.Profile = dlg.FileName;
                        Download_UpdateLog(string.Format("Device profile {0} saved.\n",
                            mRtSettings.Profile));
                    }
                }

                if (bRes && bRtSettingsUpdated)
                {
                    SaveRtSettings();
                }
            }
            dlg.Dispose();
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 3 is the browse button. The chosen path goes into column 2, which
            // RebuildDeviceProfileAndRtSettings reads as the image path.
            if (e.ColumnIndex == 3)
            {
                //open file
                openFileDialog1.FileName = "";
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        var cell = (DataGridViewTextBoxCell)dataGridView1[2, e.RowIndex];
                        cell.Value = openFileDialog1.FileName;
                        cell.ToolTipText = openFileDialog1.FileName;

                        openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
                    }
                    catch (Exception ex)
                    {
                        HandleAlarm(RtkUtils.AlarmLevel.Error,
                                                 "Fail to read file from disk: {0}", ex.Message);
                    }
                }
            }
        }

        private void comboBox_COM_DropDownClosed(object sender, EventArgs e)
        {
            // HandleUpdateSerialPortComboBox sets updateComListLater instead of refreshing while
            // the port is open. This retries the refresh once the list closes.
            if (updateComListLater)
            {
                HandleUpdateSerialPortComboBox();
            }
        }

        private void rememberFlashProtectionProcessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rememberFlashProtectionProcessToolStripMenuItem.Checked = !rememberFlashProtectionProcessToolStripMenuItem.Checked;
            // Unchecking resets the action to Prompt, so XModem_CheckAndProcessFlashLock asks the
            // user again. Checking leaves the stored value unchanged.
            if (!rememberFlashProtectionProcessToolStripMenuItem.Checked)
                mRtSettings.FlashProtectionProcess = RtSettings.FlashProtectionProcessPrompt;
        }
    }
}
