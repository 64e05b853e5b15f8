namespace ImageTool
{
    partial class CheckSupportedFlashSizeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckSupportedFlashSizeForm));
            this.radioButton_Le16MB = new System.Windows.Forms.RadioButton();
            this.radioButton_Gt16MB = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label93 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.button_Apply = new System.Windows.Forms.Button();
            this.backgroundWorker_SetSpicAddrMode = new System.ComponentModel.BackgroundWorker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton_Le16MB
            // 
            this.radioButton_Le16MB.AutoSize = true;
            this.radioButton_Le16MB.Checked = true;
            this.radioButton_Le16MB.Location = new System.Drawing.Point(108, 20);
            this.radioButton_Le16MB.Name = "radioButton_Le16MB";
            this.radioButton_Le16MB.Size = new System.Drawing.Size(125, 16);
            this.radioButton_Le16MB.TabIndex = 0;
            this.radioButton_Le16MB.TabStop = true;
            this.radioButton_Le16MB.Text = "<=16MB Flash only";
            this.radioButton_Le16MB.UseVisualStyleBackColor = true;
            // 
            // radioButton_Gt16MB
            // 
            this.radioButton_Gt16MB.AutoSize = true;
            this.radioButton_Gt16MB.Location = new System.Drawing.Point(280, 20);
            this.radioButton_Gt16MB.Name = "radioButton_Gt16MB";
            this.radioButton_Gt16MB.Size = new System.Drawing.Size(89, 16);
            this.radioButton_Gt16MB.TabIndex = 1;
            this.radioButton_Gt16MB.Text = ">16MB Flash";
            this.radioButton_Gt16MB.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton_Gt16MB);
            this.groupBox1.Controls.Add(this.radioButton_Le16MB);
            this.groupBox1.Location = new System.Drawing.Point(12, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(531, 49);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Supported Flash Size";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Font = new System.Drawing.Font("Verdana", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label93.ForeColor = System.Drawing.Color.Red;
            this.label93.Location = new System.Drawing.Point(9, 38);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(536, 51);
            this.label93.TabIndex = 75;
            this.label93.Text = resources.GetString("label93.Text");
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.Red;
            this.label39.Location = new System.Drawing.Point(8, 9);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(150, 22);
            this.label39.TabIndex = 74;
            this.label39.Text = "BE CAUTIOUS!!!";
            // 
            // button_Apply
            // 
            this.button_Apply.Location = new System.Drawing.Point(457, 159);
            this.button_Apply.Name = "button_Apply";
            this.button_Apply.Size = new System.Drawing.Size(86, 23);
            this.button_Apply.TabIndex = 2;
            this.button_Apply.Text = "Apply";
            this.button_Apply.UseVisualStyleBackColor = true;
            this.button_Apply.Click += new System.EventHandler(this.button_Apply_Click);
            // 
            // backgroundWorker_SetSpicAddrMode
            // 
            this.backgroundWorker_SetSpicAddrMode.WorkerSupportsCancellation = true;
            this.backgroundWorker_SetSpicAddrMode.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_SetSpicAddrMode_DoWork);
            this.backgroundWorker_SetSpicAddrMode.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_SetSpicAddrMode_RunWorkerCompleted);
            // 
            // CheckSupportedFlashSizeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 194);
            this.Controls.Add(this.button_Apply);
            this.Controls.Add(this.label93);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckSupportedFlashSizeForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check Supported Flash Size";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckSupportedFlashSizeForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButton_Le16MB;
        private System.Windows.Forms.RadioButton radioButton_Gt16MB;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Button button_Apply;
        private System.ComponentModel.BackgroundWorker backgroundWorker_SetSpicAddrMode;
    }
}
