namespace ImageTool
{
    partial class NandBbmForm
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
            this.label39 = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.groupBox_CheckBadBlocks = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_StartBlock = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_BlockCount = new System.Windows.Forms.TextBox();
            this.button_CheckBadBlocks = new System.Windows.Forms.Button();
            this.listBox_BadBlocks = new System.Windows.Forms.ListBox();
            this.groupBox_Block = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_Block = new System.Windows.Forms.TextBox();
            this.button_BlockStatus = new System.Windows.Forms.Button();
            this.button_MarkBad = new System.Windows.Forms.Button();
            this.button_MarkGood = new System.Windows.Forms.Button();
            this.label_BlockStatus = new System.Windows.Forms.Label();
            this.backgroundWorker_NandBbm = new System.ComponentModel.BackgroundWorker();
            this.groupBox_CheckBadBlocks.SuspendLayout();
            this.groupBox_Block.SuspendLayout();
            this.SuspendLayout();
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.Red;
            this.label39.Location = new System.Drawing.Point(22, 9);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(150, 22);
            this.label39.TabIndex = 0;
            this.label39.Text = "BE CAUTIOUS!!!";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Font = new System.Drawing.Font("Verdana", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label93.ForeColor = System.Drawing.Color.Red;
            this.label93.Location = new System.Drawing.Point(23, 38);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(520, 17);
            this.label93.TabIndex = 1;
            this.label93.Text = "Marking a block bad or good may cause irreversible loss of data!";
            // 
            // groupBox_CheckBadBlocks
            // 
            this.groupBox_CheckBadBlocks.Controls.Add(this.label1);
            this.groupBox_CheckBadBlocks.Controls.Add(this.textBox_StartBlock);
            this.groupBox_CheckBadBlocks.Controls.Add(this.label2);
            this.groupBox_CheckBadBlocks.Controls.Add(this.textBox_BlockCount);
            this.groupBox_CheckBadBlocks.Controls.Add(this.button_CheckBadBlocks);
            this.groupBox_CheckBadBlocks.Controls.Add(this.listBox_BadBlocks);
            this.groupBox_CheckBadBlocks.Location = new System.Drawing.Point(25, 66);
            this.groupBox_CheckBadBlocks.Name = "groupBox_CheckBadBlocks";
            this.groupBox_CheckBadBlocks.Size = new System.Drawing.Size(556, 230);
            this.groupBox_CheckBadBlocks.TabIndex = 2;
            this.groupBox_CheckBadBlocks.TabStop = false;
            this.groupBox_CheckBadBlocks.Text = "Check Bad Blocks";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start Block:";
            // 
            // textBox_StartBlock
            // 
            this.textBox_StartBlock.Location = new System.Drawing.Point(99, 26);
            this.textBox_StartBlock.Name = "textBox_StartBlock";
            this.textBox_StartBlock.Size = new System.Drawing.Size(80, 21);
            this.textBox_StartBlock.TabIndex = 1;
            this.textBox_StartBlock.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(200, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Block Count:";
            // 
            // textBox_BlockCount
            // 
            this.textBox_BlockCount.Location = new System.Drawing.Point(283, 26);
            this.textBox_BlockCount.Name = "textBox_BlockCount";
            this.textBox_BlockCount.Size = new System.Drawing.Size(80, 21);
            this.textBox_BlockCount.TabIndex = 3;
            this.textBox_BlockCount.Text = "16";
            // 
            // button_CheckBadBlocks
            // 
            this.button_CheckBadBlocks.Location = new System.Drawing.Point(453, 24);
            this.button_CheckBadBlocks.Name = "button_CheckBadBlocks";
            this.button_CheckBadBlocks.Size = new System.Drawing.Size(85, 23);
            this.button_CheckBadBlocks.TabIndex = 4;
            this.button_CheckBadBlocks.Text = "Check";
            this.button_CheckBadBlocks.UseVisualStyleBackColor = true;
            this.button_CheckBadBlocks.Click += new System.EventHandler(this.button_CheckBadBlocks_Click);
            // 
            // listBox_BadBlocks
            // 
            this.listBox_BadBlocks.FormattingEnabled = true;
            this.listBox_BadBlocks.HorizontalScrollbar = true;
            this.listBox_BadBlocks.ItemHeight = 12;
            this.listBox_BadBlocks.Location = new System.Drawing.Point(18, 58);
            this.listBox_BadBlocks.Name = "listBox_BadBlocks";
            this.listBox_BadBlocks.Size = new System.Drawing.Size(520, 160);
            this.listBox_BadBlocks.TabIndex = 5;
            // 
            // groupBox_Block
            // 
            this.groupBox_Block.Controls.Add(this.label3);
            this.groupBox_Block.Controls.Add(this.textBox_Block);
            this.groupBox_Block.Controls.Add(this.button_BlockStatus);
            this.groupBox_Block.Controls.Add(this.button_MarkBad);
            this.groupBox_Block.Controls.Add(this.button_MarkGood);
            this.groupBox_Block.Controls.Add(this.label_BlockStatus);
            this.groupBox_Block.Location = new System.Drawing.Point(25, 302);
            this.groupBox_Block.Name = "groupBox_Block";
            this.groupBox_Block.Size = new System.Drawing.Size(556, 110);
            this.groupBox_Block.TabIndex = 3;
            this.groupBox_Block.TabStop = false;
            this.groupBox_Block.Text = "Block Operations";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(52, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "Block:";
            // 
            // textBox_Block
            // 
            this.textBox_Block.Location = new System.Drawing.Point(99, 26);
            this.textBox_Block.Name = "textBox_Block";
            this.textBox_Block.Size = new System.Drawing.Size(80, 21);
            this.textBox_Block.TabIndex = 1;
            this.textBox_Block.Text = "0";
            // 
            // button_BlockStatus
            // 
            this.button_BlockStatus.Location = new System.Drawing.Point(271, 24);
            this.button_BlockStatus.Name = "button_BlockStatus";
            this.button_BlockStatus.Size = new System.Drawing.Size(85, 23);
            this.button_BlockStatus.TabIndex = 2;
            this.button_BlockStatus.Text = "Status";
            this.button_BlockStatus.UseVisualStyleBackColor = true;
            this.button_BlockStatus.Click += new System.EventHandler(this.button_BlockStatus_Click);
            // 
            // button_MarkBad
            // 
            this.button_MarkBad.Location = new System.Drawing.Point(362, 24);
            this.button_MarkBad.Name = "button_MarkBad";
            this.button_MarkBad.Size = new System.Drawing.Size(85, 23);
            this.button_MarkBad.TabIndex = 3;
            this.button_MarkBad.Text = "Mark Bad";
            this.button_MarkBad.UseVisualStyleBackColor = true;
            this.button_MarkBad.Click += new System.EventHandler(this.button_MarkBad_Click);
            // 
            // button_MarkGood
            // 
            this.button_MarkGood.Location = new System.Drawing.Point(453, 24);
            this.button_MarkGood.Name = "button_MarkGood";
            this.button_MarkGood.Size = new System.Drawing.Size(85, 23);
            this.button_MarkGood.TabIndex = 4;
            this.button_MarkGood.Text = "Mark Good";
            this.button_MarkGood.UseVisualStyleBackColor = true;
            this.button_MarkGood.Click += new System.EventHandler(this.button_MarkGood_Click);
            // 
            // label_BlockStatus
            // 
            this.label_BlockStatus.BackColor = System.Drawing.SystemColors.Window;
            this.label_BlockStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_BlockStatus.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_BlockStatus.Location = new System.Drawing.Point(18, 58);
            this.label_BlockStatus.Name = "label_BlockStatus";
            this.label_BlockStatus.Size = new System.Drawing.Size(520, 38);
            this.label_BlockStatus.TabIndex = 5;
            // 
            // backgroundWorker_NandBbm
            // 
            this.backgroundWorker_NandBbm.WorkerSupportsCancellation = true;
            this.backgroundWorker_NandBbm.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_NandBbm_DoWork);
            this.backgroundWorker_NandBbm.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_NandBbm_RunWorkerCompleted);
            // 
            // NandBbmForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 430);
            this.Controls.Add(this.groupBox_Block);
            this.Controls.Add(this.groupBox_CheckBadBlocks);
            this.Controls.Add(this.label93);
            this.Controls.Add(this.label39);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NandBbmForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NAND Flash Bad Block Management";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NandBbmForm_FormClosing);
            this.groupBox_CheckBadBlocks.ResumeLayout(false);
            this.groupBox_CheckBadBlocks.PerformLayout();
            this.groupBox_Block.ResumeLayout(false);
            this.groupBox_Block.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.GroupBox groupBox_CheckBadBlocks;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_StartBlock;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_BlockCount;
        private System.Windows.Forms.Button button_CheckBadBlocks;
        private System.Windows.Forms.ListBox listBox_BadBlocks;
        private System.Windows.Forms.GroupBox groupBox_Block;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_Block;
        private System.Windows.Forms.Button button_BlockStatus;
        private System.Windows.Forms.Button button_MarkBad;
        private System.Windows.Forms.Button button_MarkGood;
        private System.Windows.Forms.Label label_BlockStatus;
        private System.ComponentModel.BackgroundWorker backgroundWorker_NandBbm;
    }
}
