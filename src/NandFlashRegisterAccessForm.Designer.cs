namespace ImageTool
{
    partial class NandFlashRegisterAccessForm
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
            this.comboBox_NandRxStsRegAddr = new System.Windows.Forms.ComboBox();
            this.comboBox_NandRxStsRegCmd = new System.Windows.Forms.ComboBox();
            this.label96 = new System.Windows.Forms.Label();
            this.groupBox_NandRxStatus = new System.Windows.Forms.GroupBox();
            this.label_NandRxStsRegVal = new System.Windows.Forms.Label();
            this.label97 = new System.Windows.Forms.Label();
            this.button_NandRxStatus = new System.Windows.Forms.Button();
            this.label98 = new System.Windows.Forms.Label();
            this.groupBox_NandTxStatus = new System.Windows.Forms.GroupBox();
            this.comboBox_NandTxStsRegAddr = new System.Windows.Forms.ComboBox();
            this.textBox_NandTxStsRegVal = new System.Windows.Forms.TextBox();
            this.comboBox_NandTxStsRegCmd = new System.Windows.Forms.ComboBox();
            this.label99 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.button_NandTxStatus = new System.Windows.Forms.Button();
            this.label101 = new System.Windows.Forms.Label();
            this.backgroundWorker_NandOpStatusReg = new System.ComponentModel.BackgroundWorker();
            this.groupBox_NandRxStatus.SuspendLayout();
            this.groupBox_NandTxStatus.SuspendLayout();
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
            // comboBox_NandRxStsRegAddr
            // 
            this.comboBox_NandRxStsRegAddr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NandRxStsRegAddr.FormattingEnabled = true;
            this.comboBox_NandRxStsRegAddr.Items.AddRange(new object[] {
            "0xA0 (Protection Register)",
            "0xB0 (Configuration Register)",
            "0xC0 (Status Register)",
            "0xD0 (Extra Config Register for Dosilicon/GigaDevice/Micron)",
            "0xF0 (Extra Status Register for GigaDevice)"});
            this.comboBox_NandRxStsRegAddr.Location = new System.Drawing.Point(156, 58);
            this.comboBox_NandRxStsRegAddr.Name = "comboBox_NandRxStsRegAddr";
            this.comboBox_NandRxStsRegAddr.Size = new System.Drawing.Size(383, 20);
            this.comboBox_NandRxStsRegAddr.TabIndex = 60;
            this.comboBox_NandRxStsRegAddr.DropDownClosed += new System.EventHandler(this.comboBox_NandRxStsRegAddr_DropDownClosed);
            // 
            // comboBox_NandRxStsRegCmd
            // 
            this.comboBox_NandRxStsRegCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NandRxStsRegCmd.FormattingEnabled = true;
            this.comboBox_NandRxStsRegCmd.Items.AddRange(new object[] {
            "0x0F (Get Features)",
            "0x7C (Read Internal ECC Status, only for Macronix)"});
            this.comboBox_NandRxStsRegCmd.Location = new System.Drawing.Point(156, 26);
            this.comboBox_NandRxStsRegCmd.Name = "comboBox_NandRxStsRegCmd";
            this.comboBox_NandRxStsRegCmd.Size = new System.Drawing.Size(383, 20);
            this.comboBox_NandRxStsRegCmd.TabIndex = 59;
            this.comboBox_NandRxStsRegCmd.DropDownClosed += new System.EventHandler(this.comboBox_NandRxStsRegCmd_DropDownClosed);
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(55, 90);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(95, 12);
            this.label96.TabIndex = 57;
            this.label96.Text = "Register Value:";
            // 
            // groupBox_NandRxStatus
            // 
            this.groupBox_NandRxStatus.Controls.Add(this.label_NandRxStsRegVal);
            this.groupBox_NandRxStatus.Controls.Add(this.comboBox_NandRxStsRegAddr);
            this.groupBox_NandRxStatus.Controls.Add(this.comboBox_NandRxStsRegCmd);
            this.groupBox_NandRxStatus.Controls.Add(this.label96);
            this.groupBox_NandRxStatus.Controls.Add(this.label97);
            this.groupBox_NandRxStatus.Controls.Add(this.button_NandRxStatus);
            this.groupBox_NandRxStatus.Controls.Add(this.label98);
            this.groupBox_NandRxStatus.Location = new System.Drawing.Point(25, 91);
            this.groupBox_NandRxStatus.Name = "groupBox_NandRxStatus";
            this.groupBox_NandRxStatus.Size = new System.Drawing.Size(556, 130);
            this.groupBox_NandRxStatus.TabIndex = 73;
            this.groupBox_NandRxStatus.TabStop = false;
            this.groupBox_NandRxStatus.Text = "Read NAND Register";
            // 
            // label_NandRxStsRegVal
            // 
            this.label_NandRxStsRegVal.BackColor = System.Drawing.SystemColors.Window;
            this.label_NandRxStsRegVal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_NandRxStsRegVal.Location = new System.Drawing.Point(155, 87);
            this.label_NandRxStsRegVal.Name = "label_NandRxStsRegVal";
            this.label_NandRxStsRegVal.Size = new System.Drawing.Size(81, 21);
            this.label_NandRxStsRegVal.TabIndex = 61;
            this.label_NandRxStsRegVal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(43, 61);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(107, 12);
            this.label97.TabIndex = 55;
            this.label97.Text = "Register Address:";
            // 
            // button_NandRxStatus
            // 
            this.button_NandRxStatus.Location = new System.Drawing.Point(454, 90);
            this.button_NandRxStatus.Name = "button_NandRxStatus";
            this.button_NandRxStatus.Size = new System.Drawing.Size(85, 23);
            this.button_NandRxStatus.TabIndex = 53;
            this.button_NandRxStatus.Text = "Read";
            this.button_NandRxStatus.UseVisualStyleBackColor = true;
            this.button_NandRxStatus.Click += new System.EventHandler(this.button_NandRxStatus_Click);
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
            // groupBox_NandTxStatus
            // 
            this.groupBox_NandTxStatus.Controls.Add(this.comboBox_NandTxStsRegAddr);
            this.groupBox_NandTxStatus.Controls.Add(this.textBox_NandTxStsRegVal);
            this.groupBox_NandTxStatus.Controls.Add(this.comboBox_NandTxStsRegCmd);
            this.groupBox_NandTxStatus.Controls.Add(this.label99);
            this.groupBox_NandTxStatus.Controls.Add(this.label100);
            this.groupBox_NandTxStatus.Controls.Add(this.button_NandTxStatus);
            this.groupBox_NandTxStatus.Controls.Add(this.label101);
            this.groupBox_NandTxStatus.Location = new System.Drawing.Point(26, 227);
            this.groupBox_NandTxStatus.Name = "groupBox_NandTxStatus";
            this.groupBox_NandTxStatus.Size = new System.Drawing.Size(556, 121);
            this.groupBox_NandTxStatus.TabIndex = 74;
            this.groupBox_NandTxStatus.TabStop = false;
            this.groupBox_NandTxStatus.Text = "Write NAND Register";
            // 
            // comboBox_NandTxStsRegAddr
            // 
            this.comboBox_NandTxStsRegAddr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NandTxStsRegAddr.FormattingEnabled = true;
            this.comboBox_NandTxStsRegAddr.Items.AddRange(new object[] {
            "0xA0 (Protection Register)",
            "0xB0 (Configuration Register)",
            "0xD0 (Extra Config Register for Dosilicon/GigaDevice/Micron)"});
            this.comboBox_NandTxStsRegAddr.Location = new System.Drawing.Point(155, 57);
            this.comboBox_NandTxStsRegAddr.Name = "comboBox_NandTxStsRegAddr";
            this.comboBox_NandTxStsRegAddr.Size = new System.Drawing.Size(383, 20);
            this.comboBox_NandTxStsRegAddr.TabIndex = 60;
            // 
            // textBox_NandTxStsRegVal
            // 
            this.textBox_NandTxStsRegVal.Location = new System.Drawing.Point(156, 85);
            this.textBox_NandTxStsRegVal.MaxLength = 4;
            this.textBox_NandTxStsRegVal.Name = "textBox_NandTxStsRegVal";
            this.textBox_NandTxStsRegVal.Size = new System.Drawing.Size(80, 21);
            this.textBox_NandTxStsRegVal.TabIndex = 58;
            this.textBox_NandTxStsRegVal.Text = "0x00";
            // 
            // comboBox_NandTxStsRegCmd
            // 
            this.comboBox_NandTxStsRegCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NandTxStsRegCmd.FormattingEnabled = true;
            this.comboBox_NandTxStsRegCmd.Items.AddRange(new object[] {
            "0x1F (Set Features)"});
            this.comboBox_NandTxStsRegCmd.Location = new System.Drawing.Point(155, 26);
            this.comboBox_NandTxStsRegCmd.Name = "comboBox_NandTxStsRegCmd";
            this.comboBox_NandTxStsRegCmd.Size = new System.Drawing.Size(383, 20);
            this.comboBox_NandTxStsRegCmd.TabIndex = 59;
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(54, 88);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(95, 12);
            this.label99.TabIndex = 57;
            this.label99.Text = "Register Value:";
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(42, 60);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(107, 12);
            this.label100.TabIndex = 55;
            this.label100.Text = "Register Address:";
            // 
            // button_NandTxStatus
            // 
            this.button_NandTxStatus.Location = new System.Drawing.Point(453, 85);
            this.button_NandTxStatus.Name = "button_NandTxStatus";
            this.button_NandTxStatus.Size = new System.Drawing.Size(85, 23);
            this.button_NandTxStatus.TabIndex = 53;
            this.button_NandTxStatus.Text = "Write";
            this.button_NandTxStatus.UseVisualStyleBackColor = true;
            this.button_NandTxStatus.Click += new System.EventHandler(this.button_NandTxStatus_Click);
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
            // backgroundWorker_NandOpStatusReg
            // 
            this.backgroundWorker_NandOpStatusReg.WorkerSupportsCancellation = true;
            this.backgroundWorker_NandOpStatusReg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_NandOpStatusReg_DoWork);
            this.backgroundWorker_NandOpStatusReg.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_NandOpStatusReg_RunWorkerCompleted);
            // 
            // NandFlashRegisterAccessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 375);
            this.Controls.Add(this.groupBox_NandTxStatus);
            this.Controls.Add(this.groupBox_NandRxStatus);
            this.Controls.Add(this.label94);
            this.Controls.Add(this.label93);
            this.Controls.Add(this.label39);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NandFlashRegisterAccessForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NAND Flash Register Access";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NandFlashRegisterAccessForm_FormClosing);
            this.Load += new System.EventHandler(this.Form_NandFlashRegisterAccess_Load);
            this.groupBox_NandRxStatus.ResumeLayout(false);
            this.groupBox_NandRxStatus.PerformLayout();
            this.groupBox_NandTxStatus.ResumeLayout(false);
            this.groupBox_NandTxStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.ComboBox comboBox_NandRxStsRegAddr;
        private System.Windows.Forms.ComboBox comboBox_NandRxStsRegCmd;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.GroupBox groupBox_NandRxStatus;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.Button button_NandRxStatus;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.GroupBox groupBox_NandTxStatus;
        private System.Windows.Forms.ComboBox comboBox_NandTxStsRegAddr;
        private System.Windows.Forms.TextBox textBox_NandTxStsRegVal;
        private System.Windows.Forms.ComboBox comboBox_NandTxStsRegCmd;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.Button button_NandTxStatus;
        private System.Windows.Forms.Label label101;
        private System.ComponentModel.BackgroundWorker backgroundWorker_NandOpStatusReg;
        private System.Windows.Forms.Label label_NandRxStsRegVal;
    }
}
