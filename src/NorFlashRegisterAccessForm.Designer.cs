namespace ImageTool
{
    partial class NorFlashRegisterAccessForm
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
            this.label94 = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.groupBox_NorRxStatus = new System.Windows.Forms.GroupBox();
            this.comboBox_NorRxStsRegCmd = new System.Windows.Forms.ComboBox();
            this.label_NorRxStsRegVal = new System.Windows.Forms.Label();
            this.label96 = new System.Windows.Forms.Label();
            this.button_NorRxStatus = new System.Windows.Forms.Button();
            this.label98 = new System.Windows.Forms.Label();
            this.groupBox_NorTxStatus = new System.Windows.Forms.GroupBox();
            this.comboBox_NorTxStsRegCmd = new System.Windows.Forms.ComboBox();
            this.textBox_NorTxStsRegVal = new System.Windows.Forms.TextBox();
            this.label99 = new System.Windows.Forms.Label();
            this.button_NorTxStatus = new System.Windows.Forms.Button();
            this.label101 = new System.Windows.Forms.Label();
            this.backgroundWorker_NorOpStatusReg = new System.ComponentModel.BackgroundWorker();
            this.groupBox_NorRxStatus.SuspendLayout();
            this.groupBox_NorTxStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Font = new System.Drawing.Font("Verdana", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label94.ForeColor = System.Drawing.Color.Red;
            this.label94.Location = new System.Drawing.Point(23, 58);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(465, 17);
            this.label94.TabIndex = 71;
            this.label94.Text = "Flash used! Otherwise it may cause irreversible damage to Flash!";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Font = new System.Drawing.Font("Verdana", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label93.ForeColor = System.Drawing.Color.Red;
            this.label93.Location = new System.Drawing.Point(23, 38);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(562, 17);
            this.label93.TabIndex = 70;
            this.label93.Text = "Any operations on this page should refer to DATASHEET corresponding to the";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.Red;
            this.label39.Location = new System.Drawing.Point(22, 9);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(150, 22);
            this.label39.TabIndex = 69;
            this.label39.Text = "BE CAUTIOUS!!!";
            // 
            // groupBox_NorRxStatus
            // 
            this.groupBox_NorRxStatus.Controls.Add(this.comboBox_NorRxStsRegCmd);
            this.groupBox_NorRxStatus.Controls.Add(this.label_NorRxStsRegVal);
            this.groupBox_NorRxStatus.Controls.Add(this.label96);
            this.groupBox_NorRxStatus.Controls.Add(this.button_NorRxStatus);
            this.groupBox_NorRxStatus.Controls.Add(this.label98);
            this.groupBox_NorRxStatus.Location = new System.Drawing.Point(25, 91);
            this.groupBox_NorRxStatus.Name = "groupBox_NorRxStatus";
            this.groupBox_NorRxStatus.Size = new System.Drawing.Size(556, 100);
            this.groupBox_NorRxStatus.TabIndex = 73;
            this.groupBox_NorRxStatus.TabStop = false;
            this.groupBox_NorRxStatus.Text = "Read NOR Status Register";
            // 
            // comboBox_NorRxStsRegCmd
            // 
            this.comboBox_NorRxStsRegCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NorRxStsRegCmd.FormattingEnabled = true;
            this.comboBox_NorRxStsRegCmd.Items.AddRange(new object[] {
            "0x05 (Status Register 1)",
            "0x35 (Status Register 2)",
            "0x15 (Status Register 3)"});
            this.comboBox_NorRxStsRegCmd.Location = new System.Drawing.Point(156, 26);
            this.comboBox_NorRxStsRegCmd.Name = "comboBox_NorRxStsRegCmd";
            this.comboBox_NorRxStsRegCmd.Size = new System.Drawing.Size(383, 20);
            this.comboBox_NorRxStsRegCmd.TabIndex = 59;
            this.comboBox_NorRxStsRegCmd.DropDownClosed += new System.EventHandler(this.comboBox_NorRxStsRegCmd_DropDownClosed);
            // 
            // label_NorRxStsRegVal
            // 
            this.label_NorRxStsRegVal.BackColor = System.Drawing.SystemColors.Window;
            this.label_NorRxStsRegVal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_NorRxStsRegVal.Location = new System.Drawing.Point(155, 57);
            this.label_NorRxStsRegVal.Name = "label_NorRxStsRegVal";
            this.label_NorRxStsRegVal.Size = new System.Drawing.Size(81, 21);
            this.label_NorRxStsRegVal.TabIndex = 61;
            this.label_NorRxStsRegVal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(55, 61);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(95, 12);
            this.label96.TabIndex = 57;
            this.label96.Text = "Register Value:";
            // 
            // button_NorRxStatus
            // 
            this.button_NorRxStatus.Location = new System.Drawing.Point(454, 57);
            this.button_NorRxStatus.Name = "button_NorRxStatus";
            this.button_NorRxStatus.Size = new System.Drawing.Size(85, 23);
            this.button_NorRxStatus.TabIndex = 62;
            this.button_NorRxStatus.Text = "Read";
            this.button_NorRxStatus.UseVisualStyleBackColor = true;
            this.button_NorRxStatus.Click += new System.EventHandler(this.button_NorRxStatus_Click);
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(67, 29);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(83, 12);
            this.label98.TabIndex = 53;
            this.label98.Text = "Read Command:";
            // 
            // groupBox_NorTxStatus
            // 
            this.groupBox_NorTxStatus.Controls.Add(this.comboBox_NorTxStsRegCmd);
            this.groupBox_NorTxStatus.Controls.Add(this.textBox_NorTxStsRegVal);
            this.groupBox_NorTxStatus.Controls.Add(this.label99);
            this.groupBox_NorTxStatus.Controls.Add(this.button_NorTxStatus);
            this.groupBox_NorTxStatus.Controls.Add(this.label101);
            this.groupBox_NorTxStatus.Location = new System.Drawing.Point(25, 197);
            this.groupBox_NorTxStatus.Name = "groupBox_NorTxStatus";
            this.groupBox_NorTxStatus.Size = new System.Drawing.Size(556, 100);
            this.groupBox_NorTxStatus.TabIndex = 74;
            this.groupBox_NorTxStatus.TabStop = false;
            this.groupBox_NorTxStatus.Text = "Write NOR Status Register";
            // 
            // comboBox_NorTxStsRegCmd
            // 
            this.comboBox_NorTxStsRegCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NorTxStsRegCmd.FormattingEnabled = true;
            this.comboBox_NorTxStsRegCmd.Items.AddRange(new object[] {
            "0x01 (Status Register 1)",
            "0x31 (Status Register 2)",
            "0x11 (Status Register 3)"});
            this.comboBox_NorTxStsRegCmd.Location = new System.Drawing.Point(155, 26);
            this.comboBox_NorTxStsRegCmd.Name = "comboBox_NorTxStsRegCmd";
            this.comboBox_NorTxStsRegCmd.Size = new System.Drawing.Size(383, 20);
            this.comboBox_NorTxStsRegCmd.TabIndex = 59;
            // 
            // textBox_NorTxStsRegVal
            // 
            this.textBox_NorTxStsRegVal.Location = new System.Drawing.Point(156, 57);
            this.textBox_NorTxStsRegVal.MaxLength = 4;
            this.textBox_NorTxStsRegVal.Name = "textBox_NorTxStsRegVal";
            this.textBox_NorTxStsRegVal.Size = new System.Drawing.Size(80, 21);
            this.textBox_NorTxStsRegVal.TabIndex = 60;
            this.textBox_NorTxStsRegVal.Text = "0x00";
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(54, 60);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(95, 12);
            this.label99.TabIndex = 57;
            this.label99.Text = "Register Value:";
            // 
            // button_NorTxStatus
            // 
            this.button_NorTxStatus.Location = new System.Drawing.Point(453, 57);
            this.button_NorTxStatus.Name = "button_NorTxStatus";
            this.button_NorTxStatus.Size = new System.Drawing.Size(85, 23);
            this.button_NorTxStatus.TabIndex = 61;
            this.button_NorTxStatus.Text = "Write";
            this.button_NorTxStatus.UseVisualStyleBackColor = true;
            this.button_NorTxStatus.Click += new System.EventHandler(this.button_NorTxStatus_Click);
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(60, 29);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(89, 12);
            this.label101.TabIndex = 53;
            this.label101.Text = "Write Command:";
            // 
            // backgroundWorker_NorOpStatusReg
            // 
            this.backgroundWorker_NorOpStatusReg.WorkerSupportsCancellation = true;
            this.backgroundWorker_NorOpStatusReg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_NorOpStatusReg_DoWork);
            this.backgroundWorker_NorOpStatusReg.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_NorOpStatusReg_RunWorkerCompleted);
            // 
            // NorFlashRegisterAccessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 320);
            this.Controls.Add(this.groupBox_NorTxStatus);
            this.Controls.Add(this.groupBox_NorRxStatus);
            this.Controls.Add(this.label94);
            this.Controls.Add(this.label93);
            this.Controls.Add(this.label39);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NorFlashRegisterAccessForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NOR Flash Register Access";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NorFlashRegisterAccessForm_FormClosing);
            this.Load += new System.EventHandler(this.Form_NorFlashRegisterAccess_Load);
            this.groupBox_NorRxStatus.ResumeLayout(false);
            this.groupBox_NorRxStatus.PerformLayout();
            this.groupBox_NorTxStatus.ResumeLayout(false);
            this.groupBox_NorTxStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.GroupBox groupBox_NorRxStatus;
        private System.Windows.Forms.ComboBox comboBox_NorRxStsRegCmd;
        private System.Windows.Forms.Label label_NorRxStsRegVal;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.Button button_NorRxStatus;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.GroupBox groupBox_NorTxStatus;
        private System.Windows.Forms.ComboBox comboBox_NorTxStsRegCmd;
        private System.Windows.Forms.TextBox textBox_NorTxStsRegVal;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.Button button_NorTxStatus;
        private System.Windows.Forms.Label label101;
        private System.ComponentModel.BackgroundWorker backgroundWorker_NorOpStatusReg;
    }
}
