using System;
using System.Drawing;
using System.Windows.Forms;
namespace ImageTool
{
    /// <summary>
    /// Asks the user how to go on when flash block protection is detected
    /// </summary>
    public partial class FlashProtectionProcessConfirmForm : Form
    {
        private IWin32Window mOwner;
        private int mFollowUpAction = RtSettings.FlashProtectionProcessAbort;
        private bool mRememberFollowUpAction = false;

        /// <summary>
        /// The chosen action: RtSettings.FlashProtectionProcessTry/Unlock/Abort, Abort if the dialog was closed without OK
        /// </summary>
        public int FollowUpAction
        {
            get { return mFollowUpAction; }
        }

        /// <summary>
        /// Whether the chosen action should be remembered, only when OK was clicked
        /// </summary>
        public bool RememberFollowUpAction
        {
            get { return mRememberFollowUpAction; }
        }

        /// <summary>
        /// Creates the dialog for the detected protection bits, centered on the owner
        /// </summary>
        public FlashProtectionProcessConfirmForm(IWin32Window owner, byte protection, bool isRemembered)
        {
            InitializeComponent();
            mOwner = owner;
            label_Protection.Text = string.Format("Flash block protection detected: 0x{0:X2}", protection);
            checkBox_Remember.Checked = isRemembered;
        }

        private void FlashProtectionProcessConfirmForm_Load(object sender, EventArgs e)
        { /* Shown by ShowDialog() without owner: center on the owner given */
            Form owner = mOwner as Form;
            if (Owner == null && owner != null && owner.WindowState != FormWindowState.Minimized)
            {
                Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            if (radioButton_Try.Checked)
            {
                mFollowUpAction = RtSettings.FlashProtectionProcessTry;
            }
            else if (radioButton_Unlock.Checked)
            {
                mFollowUpAction = RtSettings.FlashProtectionProcessUnlock;
            }
            else
            {
                mFollowUpAction = RtSettings.FlashProtectionProcessAbort;
            }
            mRememberFollowUpAction = checkBox_Remember.Checked;
        }
    }
}
