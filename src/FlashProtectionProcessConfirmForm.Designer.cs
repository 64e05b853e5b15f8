namespace ImageTool
{
    partial class FlashProtectionProcessConfirmForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_Protection = new System.Windows.Forms.Label();
            this.radioButton_Try = new System.Windows.Forms.RadioButton();
            this.radioButton_Unlock = new System.Windows.Forms.RadioButton();
            this.radioButton_Abort = new System.Windows.Forms.RadioButton();
            this.checkBox_Remember = new System.Windows.Forms.CheckBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Protection
            // 
            this.label_Protection.AutoSize = true;
            this.label_Protection.ForeColor = System.Drawing.Color.Red;
            this.label_Protection.Location = new System.Drawing.Point(20, 15);
            this.label_Protection.Name = "label_Protection";
            this.label_Protection.Size = new System.Drawing.Size(233, 12);
            this.label_Protection.TabIndex = 0;
            this.label_Protection.Text = "Flash block protection detected: 0x00";
            // 
            // radioButton_Try
            // 
            this.radioButton_Try.AutoSize = true;
            this.radioButton_Try.Location = new System.Drawing.Point(30, 42);
            this.radioButton_Try.Name = "radioButton_Try";
            this.radioButton_Try.Size = new System.Drawing.Size(245, 16);
            this.radioButton_Try.TabIndex = 1;
            this.radioButton_Try.Text = "Try to operate with the block protection";
            this.radioButton_Try.UseVisualStyleBackColor = true;
            // 
            // radioButton_Unlock
            // 
            this.radioButton_Unlock.AutoSize = true;
            this.radioButton_Unlock.Checked = true;
            this.radioButton_Unlock.Location = new System.Drawing.Point(30, 66);
            this.radioButton_Unlock.Name = "radioButton_Unlock";
            this.radioButton_Unlock.Size = new System.Drawing.Size(395, 16);
            this.radioButton_Unlock.TabIndex = 2;
            this.radioButton_Unlock.TabStop = true;
            this.radioButton_Unlock.Text = "Remove the block protection, and restore it after the operation";
            this.radioButton_Unlock.UseVisualStyleBackColor = true;
            // 
            // radioButton_Abort
            // 
            this.radioButton_Abort.AutoSize = true;
            this.radioButton_Abort.Location = new System.Drawing.Point(30, 90);
            this.radioButton_Abort.Name = "radioButton_Abort";
            this.radioButton_Abort.Size = new System.Drawing.Size(125, 16);
            this.radioButton_Abort.TabIndex = 3;
            this.radioButton_Abort.Text = "Abort the operation";
            this.radioButton_Abort.UseVisualStyleBackColor = true;
            // 
            // checkBox_Remember
            // 
            this.checkBox_Remember.AutoSize = true;
            this.checkBox_Remember.Location = new System.Drawing.Point(22, 126);
            this.checkBox_Remember.Name = "checkBox_Remember";
            this.checkBox_Remember.Size = new System.Drawing.Size(126, 16);
            this.checkBox_Remember.TabIndex = 4;
            this.checkBox_Remember.Text = "Remember my choice";
            this.checkBox_Remember.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(350, 122);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(85, 23);
            this.button_OK.TabIndex = 5;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // FlashProtectionProcessConfirmForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 160);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.checkBox_Remember);
            this.Controls.Add(this.radioButton_Abort);
            this.Controls.Add(this.radioButton_Unlock);
            this.Controls.Add(this.radioButton_Try);
            this.Controls.Add(this.label_Protection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlashProtectionProcessConfirmForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flash Block Protection";
            this.Load += new System.EventHandler(this.FlashProtectionProcessConfirmForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_Protection;
        private System.Windows.Forms.RadioButton radioButton_Try;
        private System.Windows.Forms.RadioButton radioButton_Unlock;
        private System.Windows.Forms.RadioButton radioButton_Abort;
        private System.Windows.Forms.CheckBox checkBox_Remember;
        private System.Windows.Forms.Button button_OK;
    }
}
