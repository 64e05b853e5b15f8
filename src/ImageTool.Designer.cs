namespace ImageTool
{
    partial class ImageTool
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
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.norFlashStatusRegisterAccessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nandFlashStatusRegisterAccessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nandFlashBadBlockManagementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkSupportedFlashSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ResetAfterDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.rememberFlashProtectionProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_Download = new System.Windows.Forms.TabPage();
            this.tabPage_Efuse = new System.Windows.Forms.TabPage();
            this.tabPage_Encrypt = new System.Windows.Forms.TabPage();
            this.tabPage_Generate = new System.Windows.Forms.TabPage();
            this.tabPage_Security = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_COM = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_Baudrate = new System.Windows.Forms.ComboBox();
            this.button_Download = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnEnable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnImage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnImageFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ColumnStartAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEndAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFullErase = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label42 = new System.Windows.Forms.Label();
            this.groupBox_Flash = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_FlashStartAddr = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_FlashEndAddr = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_FlashSizeInKB = new System.Windows.Forms.TextBox();
            this.button_Erase = new System.Windows.Forms.Button();
            this.button_Read = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.radioButton_EfuseSelectLogicalMap = new System.Windows.Forms.RadioButton();
            this.radioButton_EfuseSelectPhysicalMap = new System.Windows.Forms.RadioButton();
            this.dataGridView_LogicalEfuseTable = new System.Windows.Forms.DataGridView();
            this.LogicalColumnAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumnA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumnB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumnC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumnD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumnE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogicalColumnF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView_PhysicalEfuseTable = new System.Windows.Forms.DataGridView();
            this.PhysicalColumnAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumnA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumnB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumnC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumnD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumnE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhysicalColumnF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button_EfuseRead = new System.Windows.Forms.Button();
            this.button_EfuseProgram = new System.Windows.Forms.Button();
            this.groupBox_EfuseMapFile = new System.Windows.Forms.GroupBox();
            this.textBox_EfuseMapFile = new System.Windows.Forms.TextBox();
            this.button_EfuseBrowseMapFile = new System.Windows.Forms.Button();
            this.button_EfuseLoad = new System.Windows.Forms.Button();
            this.button_EfuseSave = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBox_EncMode = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_Key = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_IV = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBox2_Image1 = new System.Windows.Forms.CheckBox();
            this.textBox2_Image1 = new System.Windows.Forms.TextBox();
            this.textBox2_Addr1 = new System.Windows.Forms.TextBox();
            this.button2_Browse1 = new System.Windows.Forms.Button();
            this.checkBox2_Image2 = new System.Windows.Forms.CheckBox();
            this.textBox2_Image2 = new System.Windows.Forms.TextBox();
            this.textBox2_Addr2 = new System.Windows.Forms.TextBox();
            this.button2_Browse2 = new System.Windows.Forms.Button();
            this.checkBox2_Image3 = new System.Windows.Forms.CheckBox();
            this.textBox2_Image3 = new System.Windows.Forms.TextBox();
            this.textBox2_Addr3 = new System.Windows.Forms.TextBox();
            this.button2_Browse3 = new System.Windows.Forms.Button();
            this.checkBox2_Image4 = new System.Windows.Forms.CheckBox();
            this.textBox2_Image4 = new System.Windows.Forms.TextBox();
            this.textBox2_Addr4 = new System.Windows.Forms.TextBox();
            this.button2_Browse4 = new System.Windows.Forms.Button();
            this.checkBox2_Image5 = new System.Windows.Forms.CheckBox();
            this.textBox2_Image5 = new System.Windows.Forms.TextBox();
            this.textBox2_Addr5 = new System.Windows.Forms.TextBox();
            this.button2_Browse5 = new System.Windows.Forms.Button();
            this.button_Encrypt = new System.Windows.Forms.Button();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox_GenerateType = new System.Windows.Forms.ComboBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.checkBox3_Image1 = new System.Windows.Forms.CheckBox();
            this.label90 = new System.Windows.Forms.Label();
            this.textBox3_Image1 = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.textBox3_Addr1 = new System.Windows.Forms.TextBox();
            this.button3_Browse1 = new System.Windows.Forms.Button();
            this.checkBox3_Image2 = new System.Windows.Forms.CheckBox();
            this.label91 = new System.Windows.Forms.Label();
            this.textBox3_Image2 = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.textBox3_Addr2 = new System.Windows.Forms.TextBox();
            this.button3_Browse2 = new System.Windows.Forms.Button();
            this.checkBox3_Image3 = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.textBox3_Image3 = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.textBox3_Addr3 = new System.Windows.Forms.TextBox();
            this.button3_Browse3 = new System.Windows.Forms.Button();
            this.checkBox3_Image4 = new System.Windows.Forms.CheckBox();
            this.label36 = new System.Windows.Forms.Label();
            this.textBox3_Image4 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.textBox3_Addr4 = new System.Windows.Forms.TextBox();
            this.button3_Browse4 = new System.Windows.Forms.Button();
            this.checkBox3_Image5 = new System.Windows.Forms.CheckBox();
            this.label35 = new System.Windows.Forms.Label();
            this.textBox3_Image5 = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.textBox3_Addr5 = new System.Windows.Forms.TextBox();
            this.button3_Browse5 = new System.Windows.Forms.Button();
            this.checkBox3_Image6 = new System.Windows.Forms.CheckBox();
            this.label30 = new System.Windows.Forms.Label();
            this.textBox3_Image6 = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.textBox3_Addr6 = new System.Windows.Forms.TextBox();
            this.button3_Browse6 = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBox_FlashSize = new System.Windows.Forms.ComboBox();
            this.button3_Generate = new System.Windows.Forms.Button();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage_All = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.tabPage_OTA = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.textBox_version = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.textBox3_SystemPath = new System.Windows.Forms.TextBox();
            this.button3_LoadSystemData = new System.Windows.Forms.Button();
            this.button3_EditSystemData = new System.Windows.Forms.Button();
            this.button3_SaveSystemData = new System.Windows.Forms.Button();
            this.button3_SaveCalibData = new System.Windows.Forms.Button();
            this.groupBox_AdvSysDataGen = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textBox3_OTA2Addr = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.comboBox_BootOption = new System.Windows.Forms.ComboBox();
            this.checkBox3_ForceOption = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.comboBox_TriggerPin = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.comboBox_TriggerPort = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.comboBox_TriggerLevel = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.textBox3_RDPAddr = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBox3_RDPLen = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.comboBox_FlashRxMode = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.comboBox_FlashSpeed = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.comboBox_FlashSize2 = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.textBox3_FlashID = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.textBox3_FlashStatus = new System.Windows.Forms.TextBox();
            this.checkBox3_OTFMask1 = new System.Windows.Forms.CheckBox();
            this.label40 = new System.Windows.Forms.Label();
            this.textBox3_OTFMask1_Addr = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.textBox3_OTFMask1_Size = new System.Windows.Forms.TextBox();
            this.checkBox3_OTFMask2 = new System.Windows.Forms.CheckBox();
            this.label43 = new System.Windows.Forms.Label();
            this.textBox3_OTFMask2_Addr = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.textBox3_OTFMask2_Size = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.richTextBox4_Seed = new System.Windows.Forms.RichTextBox();
            this.button4_GenKeypair = new System.Windows.Forms.Button();
            this.label46 = new System.Windows.Forms.Label();
            this.richTextBox4_PublicKey = new System.Windows.Forms.RichTextBox();
            this.button4_SaveKeypair = new System.Windows.Forms.Button();
            this.button4_LoadKeypair = new System.Windows.Forms.Button();
            this.label47 = new System.Windows.Forms.Label();
            this.richTextBox4_PrivateKey = new System.Windows.Forms.RichTextBox();
            this.button4_CalMD5 = new System.Windows.Forms.Button();
            this.label48 = new System.Windows.Forms.Label();
            this.richTextBox4_MD5 = new System.Windows.Forms.RichTextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.textBox4_image = new System.Windows.Forms.TextBox();
            this.button4_Browse = new System.Windows.Forms.Button();
            this.label50 = new System.Windows.Forms.Label();
            this.textBox_SecurityImageAddr = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.textBox4_offset = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.textBox4_len = new System.Windows.Forms.TextBox();
            this.button4_GenSig = new System.Windows.Forms.Button();
            this.label53 = new System.Windows.Forms.Label();
            this.richTextBox4_Sig = new System.Windows.Forms.RichTextBox();
            this.button4_SaveImage = new System.Windows.Forms.Button();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.timer_UpdateTime = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker_Erase_Read = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_Efuse = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage_Download.SuspendLayout();
            this.tabPage_Efuse.SuspendLayout();
            this.tabPage_Encrypt.SuspendLayout();
            this.tabPage_Generate.SuspendLayout();
            this.tabPage_Security.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox_Flash.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_LogicalEfuseTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_PhysicalEfuseTable)).BeginInit();
            this.groupBox_EfuseMapFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage_All.SuspendLayout();
            this.tabPage_OTA.SuspendLayout();
            this.groupBox_AdvSysDataGen.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.optionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(820, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem_Open
            // 
            this.toolStripMenuItem_Open.Name = "toolStripMenuItem_Open";
            this.toolStripMenuItem_Open.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_Open.Text = "Open...";
            this.toolStripMenuItem_Open.Click += new System.EventHandler(this.toolStripMenuItem_Open_Click);
            // 
            // toolStripMenuItem_Save
            // 
            this.toolStripMenuItem_Save.Name = "toolStripMenuItem_Save";
            this.toolStripMenuItem_Save.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_Save.Text = "Save";
            this.toolStripMenuItem_Save.Click += new System.EventHandler(this.toolStripMenuItem_Save_Click);
            // 
            // toolStripMenuItem_SaveAs
            // 
            this.toolStripMenuItem_SaveAs.Name = "toolStripMenuItem_SaveAs";
            this.toolStripMenuItem_SaveAs.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_SaveAs.Text = "Save As...";
            this.toolStripMenuItem_SaveAs.Click += new System.EventHandler(this.toolStripMenuItem_SaveAs_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Open,
            this.toolStripMenuItem_Save,
            this.toolStripMenuItem_SaveAs});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 22);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // norFlashStatusRegisterAccessToolStripMenuItem
            // 
            this.norFlashStatusRegisterAccessToolStripMenuItem.Name = "norFlashStatusRegisterAccessToolStripMenuItem";
            this.norFlashStatusRegisterAccessToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.norFlashStatusRegisterAccessToolStripMenuItem.Text = "NOR Flash Status Register Access...";
            this.norFlashStatusRegisterAccessToolStripMenuItem.Click += new System.EventHandler(this.norFlashStatusRegisterAccessToolStripMenuItem_Click);
            // 
            // nandFlashStatusRegisterAccessToolStripMenuItem
            // 
            this.nandFlashStatusRegisterAccessToolStripMenuItem.Enabled = false;
            this.nandFlashStatusRegisterAccessToolStripMenuItem.Name = "nandFlashStatusRegisterAccessToolStripMenuItem";
            this.nandFlashStatusRegisterAccessToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.nandFlashStatusRegisterAccessToolStripMenuItem.Text = "NAND Flash Register Access...";
            this.nandFlashStatusRegisterAccessToolStripMenuItem.Click += new System.EventHandler(this.nandFlashStatusRegisterAccessToolStripMenuItem_Click);
            // 
            // nandFlashBadBlockManagementToolStripMenuItem
            // 
            this.nandFlashBadBlockManagementToolStripMenuItem.Enabled = false;
            this.nandFlashBadBlockManagementToolStripMenuItem.Name = "nandFlashBadBlockManagementToolStripMenuItem";
            this.nandFlashBadBlockManagementToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.nandFlashBadBlockManagementToolStripMenuItem.Text = "NAND Flash Bad Block Management...";
            this.nandFlashBadBlockManagementToolStripMenuItem.Click += new System.EventHandler(this.nandFlashBadBlockManagementToolStripMenuItem_Click);
            // 
            // checkSupportedFlashSizeToolStripMenuItem
            // 
            this.checkSupportedFlashSizeToolStripMenuItem.Name = "checkSupportedFlashSizeToolStripMenuItem";
            this.checkSupportedFlashSizeToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.checkSupportedFlashSizeToolStripMenuItem.Text = "Check Supported Flash Size...";
            this.checkSupportedFlashSizeToolStripMenuItem.Click += new System.EventHandler(this.checkSupportedFlashSizeToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.norFlashStatusRegisterAccessToolStripMenuItem,
            this.nandFlashStatusRegisterAccessToolStripMenuItem,
            this.nandFlashBadBlockManagementToolStripMenuItem,
            this.checkSupportedFlashSizeToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 22);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // toolStripMenuItem_ResetAfterDownload
            // 
            this.toolStripMenuItem_ResetAfterDownload.CheckOnClick = true;
            this.toolStripMenuItem_ResetAfterDownload.Name = "toolStripMenuItem_ResetAfterDownload";
            this.toolStripMenuItem_ResetAfterDownload.Size = new System.Drawing.Size(260, 22);
            this.toolStripMenuItem_ResetAfterDownload.Text = "Reset After Download";
            // 
            // rememberFlashProtectionProcessToolStripMenuItem
            // 
            this.rememberFlashProtectionProcessToolStripMenuItem.Name = "rememberFlashProtectionProcessToolStripMenuItem";
            this.rememberFlashProtectionProcessToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.rememberFlashProtectionProcessToolStripMenuItem.Text = "Remember Flash Protection Process";
            this.rememberFlashProtectionProcessToolStripMenuItem.Click += new System.EventHandler(this.rememberFlashProtectionProcessToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_ResetAfterDownload,
            this.rememberFlashProtectionProcessToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_Download);
            this.tabControl1.Controls.Add(this.tabPage_Efuse);
            this.tabControl1.Controls.Add(this.tabPage_Encrypt);
            this.tabControl1.Controls.Add(this.tabPage_Generate);
            this.tabControl1.Controls.Add(this.tabPage_Security);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(820, 616);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage_Download
            // 
            this.tabPage_Download.Controls.Add(this.label1);
            this.tabPage_Download.Controls.Add(this.comboBox_COM);
            this.tabPage_Download.Controls.Add(this.label2);
            this.tabPage_Download.Controls.Add(this.comboBox_Baudrate);
            this.tabPage_Download.Controls.Add(this.button_Download);
            this.tabPage_Download.Controls.Add(this.dataGridView1);
            this.tabPage_Download.Controls.Add(this.label4);
            this.tabPage_Download.Controls.Add(this.progressBar1);
            this.tabPage_Download.Controls.Add(this.label42);
            this.tabPage_Download.Controls.Add(this.groupBox_Flash);
            this.tabPage_Download.Controls.Add(this.richTextBox1);
            this.tabPage_Download.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Download.Name = "tabPage_Download";
            this.tabPage_Download.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Download.Size = new System.Drawing.Size(812, 590);
            this.tabPage_Download.TabIndex = 0;
            this.tabPage_Download.Text = "Download";
            this.tabPage_Download.UseVisualStyleBackColor = true;
            // 
            // tabPage_Efuse
            // 
            this.tabPage_Efuse.Controls.Add(this.radioButton_EfuseSelectLogicalMap);
            this.tabPage_Efuse.Controls.Add(this.radioButton_EfuseSelectPhysicalMap);
            this.tabPage_Efuse.Controls.Add(this.dataGridView_LogicalEfuseTable);
            this.tabPage_Efuse.Controls.Add(this.dataGridView_PhysicalEfuseTable);
            this.tabPage_Efuse.Controls.Add(this.button_EfuseRead);
            this.tabPage_Efuse.Controls.Add(this.button_EfuseProgram);
            this.tabPage_Efuse.Controls.Add(this.groupBox_EfuseMapFile);
            this.tabPage_Efuse.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Efuse.Name = "tabPage_Efuse";
            this.tabPage_Efuse.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Efuse.Size = new System.Drawing.Size(812, 590);
            this.tabPage_Efuse.TabIndex = 1;
            this.tabPage_Efuse.Text = "eFuse";
            this.tabPage_Efuse.UseVisualStyleBackColor = true;
            // 
            // tabPage_Encrypt
            // 
            this.tabPage_Encrypt.Controls.Add(this.label7);
            this.tabPage_Encrypt.Controls.Add(this.comboBox_EncMode);
            this.tabPage_Encrypt.Controls.Add(this.label8);
            this.tabPage_Encrypt.Controls.Add(this.textBox_Key);
            this.tabPage_Encrypt.Controls.Add(this.label9);
            this.tabPage_Encrypt.Controls.Add(this.textBox_IV);
            this.tabPage_Encrypt.Controls.Add(this.label10);
            this.tabPage_Encrypt.Controls.Add(this.label11);
            this.tabPage_Encrypt.Controls.Add(this.checkBox2_Image1);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Image1);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Addr1);
            this.tabPage_Encrypt.Controls.Add(this.button2_Browse1);
            this.tabPage_Encrypt.Controls.Add(this.checkBox2_Image2);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Image2);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Addr2);
            this.tabPage_Encrypt.Controls.Add(this.button2_Browse2);
            this.tabPage_Encrypt.Controls.Add(this.checkBox2_Image3);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Image3);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Addr3);
            this.tabPage_Encrypt.Controls.Add(this.button2_Browse3);
            this.tabPage_Encrypt.Controls.Add(this.checkBox2_Image4);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Image4);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Addr4);
            this.tabPage_Encrypt.Controls.Add(this.button2_Browse4);
            this.tabPage_Encrypt.Controls.Add(this.checkBox2_Image5);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Image5);
            this.tabPage_Encrypt.Controls.Add(this.textBox2_Addr5);
            this.tabPage_Encrypt.Controls.Add(this.button2_Browse5);
            this.tabPage_Encrypt.Controls.Add(this.button_Encrypt);
            this.tabPage_Encrypt.Controls.Add(this.richTextBox2);
            this.tabPage_Encrypt.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Encrypt.Name = "tabPage_Encrypt";
            this.tabPage_Encrypt.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Encrypt.Size = new System.Drawing.Size(812, 590);
            this.tabPage_Encrypt.TabIndex = 2;
            this.tabPage_Encrypt.Text = "Encrypt";
            this.tabPage_Encrypt.UseVisualStyleBackColor = true;
            // 
            // tabPage_Generate
            // 
            this.tabPage_Generate.Controls.Add(this.label12);
            this.tabPage_Generate.Controls.Add(this.comboBox_GenerateType);
            this.tabPage_Generate.Controls.Add(this.pictureBox3);
            this.tabPage_Generate.Controls.Add(this.checkBox3_Image1);
            this.tabPage_Generate.Controls.Add(this.label90);
            this.tabPage_Generate.Controls.Add(this.textBox3_Image1);
            this.tabPage_Generate.Controls.Add(this.label28);
            this.tabPage_Generate.Controls.Add(this.textBox3_Addr1);
            this.tabPage_Generate.Controls.Add(this.button3_Browse1);
            this.tabPage_Generate.Controls.Add(this.checkBox3_Image2);
            this.tabPage_Generate.Controls.Add(this.label91);
            this.tabPage_Generate.Controls.Add(this.textBox3_Image2);
            this.tabPage_Generate.Controls.Add(this.label29);
            this.tabPage_Generate.Controls.Add(this.textBox3_Addr2);
            this.tabPage_Generate.Controls.Add(this.button3_Browse2);
            this.tabPage_Generate.Controls.Add(this.checkBox3_Image3);
            this.tabPage_Generate.Controls.Add(this.label33);
            this.tabPage_Generate.Controls.Add(this.textBox3_Image3);
            this.tabPage_Generate.Controls.Add(this.label34);
            this.tabPage_Generate.Controls.Add(this.textBox3_Addr3);
            this.tabPage_Generate.Controls.Add(this.button3_Browse3);
            this.tabPage_Generate.Controls.Add(this.checkBox3_Image4);
            this.tabPage_Generate.Controls.Add(this.label36);
            this.tabPage_Generate.Controls.Add(this.textBox3_Image4);
            this.tabPage_Generate.Controls.Add(this.label37);
            this.tabPage_Generate.Controls.Add(this.textBox3_Addr4);
            this.tabPage_Generate.Controls.Add(this.button3_Browse4);
            this.tabPage_Generate.Controls.Add(this.checkBox3_Image5);
            this.tabPage_Generate.Controls.Add(this.label35);
            this.tabPage_Generate.Controls.Add(this.textBox3_Image5);
            this.tabPage_Generate.Controls.Add(this.label32);
            this.tabPage_Generate.Controls.Add(this.textBox3_Addr5);
            this.tabPage_Generate.Controls.Add(this.button3_Browse5);
            this.tabPage_Generate.Controls.Add(this.checkBox3_Image6);
            this.tabPage_Generate.Controls.Add(this.label30);
            this.tabPage_Generate.Controls.Add(this.textBox3_Image6);
            this.tabPage_Generate.Controls.Add(this.label31);
            this.tabPage_Generate.Controls.Add(this.textBox3_Addr6);
            this.tabPage_Generate.Controls.Add(this.button3_Browse6);
            this.tabPage_Generate.Controls.Add(this.label13);
            this.tabPage_Generate.Controls.Add(this.pictureBox1);
            this.tabPage_Generate.Controls.Add(this.label14);
            this.tabPage_Generate.Controls.Add(this.comboBox_FlashSize);
            this.tabPage_Generate.Controls.Add(this.button3_Generate);
            this.tabPage_Generate.Controls.Add(this.tabControl2);
            this.tabPage_Generate.Controls.Add(this.label17);
            this.tabPage_Generate.Controls.Add(this.textBox3_SystemPath);
            this.tabPage_Generate.Controls.Add(this.button3_LoadSystemData);
            this.tabPage_Generate.Controls.Add(this.button3_EditSystemData);
            this.tabPage_Generate.Controls.Add(this.button3_SaveSystemData);
            this.tabPage_Generate.Controls.Add(this.button3_SaveCalibData);
            this.tabPage_Generate.Controls.Add(this.groupBox_AdvSysDataGen);
            this.tabPage_Generate.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Generate.Name = "tabPage_Generate";
            this.tabPage_Generate.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Generate.Size = new System.Drawing.Size(812, 590);
            this.tabPage_Generate.TabIndex = 3;
            this.tabPage_Generate.Text = "Generate";
            this.tabPage_Generate.UseVisualStyleBackColor = true;
            // 
            // tabPage_Security
            // 
            this.tabPage_Security.Controls.Add(this.label45);
            this.tabPage_Security.Controls.Add(this.richTextBox4_Seed);
            this.tabPage_Security.Controls.Add(this.button4_GenKeypair);
            this.tabPage_Security.Controls.Add(this.label46);
            this.tabPage_Security.Controls.Add(this.richTextBox4_PublicKey);
            this.tabPage_Security.Controls.Add(this.button4_SaveKeypair);
            this.tabPage_Security.Controls.Add(this.button4_LoadKeypair);
            this.tabPage_Security.Controls.Add(this.label47);
            this.tabPage_Security.Controls.Add(this.richTextBox4_PrivateKey);
            this.tabPage_Security.Controls.Add(this.button4_CalMD5);
            this.tabPage_Security.Controls.Add(this.label48);
            this.tabPage_Security.Controls.Add(this.richTextBox4_MD5);
            this.tabPage_Security.Controls.Add(this.label49);
            this.tabPage_Security.Controls.Add(this.textBox4_image);
            this.tabPage_Security.Controls.Add(this.button4_Browse);
            this.tabPage_Security.Controls.Add(this.label50);
            this.tabPage_Security.Controls.Add(this.textBox_SecurityImageAddr);
            this.tabPage_Security.Controls.Add(this.label51);
            this.tabPage_Security.Controls.Add(this.textBox4_offset);
            this.tabPage_Security.Controls.Add(this.label52);
            this.tabPage_Security.Controls.Add(this.textBox4_len);
            this.tabPage_Security.Controls.Add(this.button4_GenSig);
            this.tabPage_Security.Controls.Add(this.label53);
            this.tabPage_Security.Controls.Add(this.richTextBox4_Sig);
            this.tabPage_Security.Controls.Add(this.button4_SaveImage);
            this.tabPage_Security.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Security.Name = "tabPage_Security";
            this.tabPage_Security.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Security.Size = new System.Drawing.Size(812, 590);
            this.tabPage_Security.TabIndex = 4;
            this.tabPage_Security.Text = "Security";
            this.tabPage_Security.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "COM Port:";
            // 
            // comboBox_COM
            // 
            this.comboBox_COM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_COM.FormattingEnabled = true;
            this.comboBox_COM.Location = new System.Drawing.Point(75, 10);
            this.comboBox_COM.Name = "comboBox_COM";
            this.comboBox_COM.Size = new System.Drawing.Size(110, 21);
            this.comboBox_COM.TabIndex = 1;
            this.comboBox_COM.DropDown += new System.EventHandler(this.comboBox_COM_DropDown);
            this.comboBox_COM.DropDownClosed += new System.EventHandler(this.comboBox_COM_DropDownClosed);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(205, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Baudrate:";
            // 
            // comboBox_Baudrate
            // 
            this.comboBox_Baudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Baudrate.FormattingEnabled = true;
            this.comboBox_Baudrate.Location = new System.Drawing.Point(270, 10);
            this.comboBox_Baudrate.Name = "comboBox_Baudrate";
            this.comboBox_Baudrate.Size = new System.Drawing.Size(100, 21);
            this.comboBox_Baudrate.TabIndex = 3;
            // 
            // button_Download
            // 
            this.button_Download.Location = new System.Drawing.Point(710, 8);
            this.button_Download.Name = "button_Download";
            this.button_Download.Size = new System.Drawing.Size(90, 25);
            this.button_Download.TabIndex = 4;
            this.button_Download.Text = "Download";
            this.button_Download.UseVisualStyleBackColor = true;
            this.button_Download.Click += new System.EventHandler(this.button_Start_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnable,
            this.ColumnImage,
            this.ColumnImageFile,
            this.ColumnBrowse,
            this.ColumnStartAddr,
            this.ColumnEndAddr,
            this.ColumnFullErase});
            this.dataGridView1.Location = new System.Drawing.Point(10, 40);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(790, 210);
            this.dataGridView1.TabIndex = 5;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            // 
            // ColumnEnable
            // 
            this.ColumnEnable.HeaderText = "Enable";
            this.ColumnEnable.Name = "ColumnEnable";
            this.ColumnEnable.Width = 50;
            // 
            // ColumnImage
            // 
            this.ColumnImage.HeaderText = "Image";
            this.ColumnImage.Name = "ColumnImage";
            this.ColumnImage.ReadOnly = true;
            this.ColumnImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnImage.Width = 100;
            // 
            // ColumnImageFile
            // 
            this.ColumnImageFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnImageFile.HeaderText = "Image File";
            this.ColumnImageFile.Name = "ColumnImageFile";
            this.ColumnImageFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnImageFile.Width = 335;
            // 
            // ColumnBrowse
            // 
            this.ColumnBrowse.HeaderText = "Browse";
            this.ColumnBrowse.Name = "ColumnBrowse";
            this.ColumnBrowse.Text = "...";
            this.ColumnBrowse.UseColumnTextForButtonValue = true;
            this.ColumnBrowse.Width = 45;
            // 
            // ColumnStartAddr
            // 
            this.ColumnStartAddr.HeaderText = "Start Addr";
            this.ColumnStartAddr.Name = "ColumnStartAddr";
            this.ColumnStartAddr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnStartAddr.Width = 90;
            // 
            // ColumnEndAddr
            // 
            this.ColumnEndAddr.HeaderText = "End Addr";
            this.ColumnEndAddr.Name = "ColumnEndAddr";
            this.ColumnEndAddr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnEndAddr.Width = 90;
            // 
            // ColumnFullErase
            // 
            this.ColumnFullErase.HeaderText = "Full Erase";
            this.ColumnFullErase.Name = "ColumnFullErase";
            this.ColumnFullErase.Width = 60;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 262);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Progress:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(110, 258);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(590, 20);
            this.progressBar1.TabIndex = 7;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(715, 262);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(56, 13);
            this.label42.TabIndex = 8;
            this.label42.Text = "00:00.000";
            // 
            // groupBox_Flash
            // 
            this.groupBox_Flash.Controls.Add(this.label3);
            this.groupBox_Flash.Controls.Add(this.textBox_FlashStartAddr);
            this.groupBox_Flash.Controls.Add(this.label5);
            this.groupBox_Flash.Controls.Add(this.textBox_FlashEndAddr);
            this.groupBox_Flash.Controls.Add(this.label6);
            this.groupBox_Flash.Controls.Add(this.textBox_FlashSizeInKB);
            this.groupBox_Flash.Controls.Add(this.button_Erase);
            this.groupBox_Flash.Controls.Add(this.button_Read);
            this.groupBox_Flash.Location = new System.Drawing.Point(10, 286);
            this.groupBox_Flash.Name = "groupBox_Flash";
            this.groupBox_Flash.Size = new System.Drawing.Size(790, 52);
            this.groupBox_Flash.TabIndex = 9;
            this.groupBox_Flash.TabStop = false;
            this.groupBox_Flash.Text = "Flash";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Start Addr:";
            // 
            // textBox_FlashStartAddr
            // 
            this.textBox_FlashStartAddr.Location = new System.Drawing.Point(80, 20);
            this.textBox_FlashStartAddr.Name = "textBox_FlashStartAddr";
            this.textBox_FlashStartAddr.Size = new System.Drawing.Size(80, 20);
            this.textBox_FlashStartAddr.TabIndex = 1;
            this.textBox_FlashStartAddr.Text = "0x08000000";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(180, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "End Addr:";
            // 
            // textBox_FlashEndAddr
            // 
            this.textBox_FlashEndAddr.Location = new System.Drawing.Point(245, 20);
            this.textBox_FlashEndAddr.Name = "textBox_FlashEndAddr";
            this.textBox_FlashEndAddr.Size = new System.Drawing.Size(80, 20);
            this.textBox_FlashEndAddr.TabIndex = 3;
            this.textBox_FlashEndAddr.Text = "0x08200000";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(345, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Size (KB):";
            // 
            // textBox_FlashSizeInKB
            // 
            this.textBox_FlashSizeInKB.Location = new System.Drawing.Point(410, 20);
            this.textBox_FlashSizeInKB.Name = "textBox_FlashSizeInKB";
            this.textBox_FlashSizeInKB.Size = new System.Drawing.Size(60, 20);
            this.textBox_FlashSizeInKB.TabIndex = 5;
            this.textBox_FlashSizeInKB.Text = "4";
            // 
            // button_Erase
            // 
            this.button_Erase.Location = new System.Drawing.Point(615, 18);
            this.button_Erase.Name = "button_Erase";
            this.button_Erase.Size = new System.Drawing.Size(75, 23);
            this.button_Erase.TabIndex = 6;
            this.button_Erase.Text = "Erase";
            this.button_Erase.UseVisualStyleBackColor = true;
            this.button_Erase.Click += new System.EventHandler(this.button_Erase_Click);
            // 
            // button_Read
            // 
            this.button_Read.Location = new System.Drawing.Point(700, 18);
            this.button_Read.Name = "button_Read";
            this.button_Read.Size = new System.Drawing.Size(75, 23);
            this.button_Read.TabIndex = 7;
            this.button_Read.Text = "Read";
            this.button_Read.UseVisualStyleBackColor = true;
            this.button_Read.Click += new System.EventHandler(this.button_Read_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.Location = new System.Drawing.Point(10, 346);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(790, 234);
            this.richTextBox1.TabIndex = 10;
            this.richTextBox1.Text = "";
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // radioButton_EfuseSelectLogicalMap
            // 
            this.radioButton_EfuseSelectLogicalMap.AutoSize = true;
            this.radioButton_EfuseSelectLogicalMap.Checked = true;
            this.radioButton_EfuseSelectLogicalMap.Location = new System.Drawing.Point(10, 10);
            this.radioButton_EfuseSelectLogicalMap.Name = "radioButton_EfuseSelectLogicalMap";
            this.radioButton_EfuseSelectLogicalMap.Size = new System.Drawing.Size(86, 17);
            this.radioButton_EfuseSelectLogicalMap.TabIndex = 0;
            this.radioButton_EfuseSelectLogicalMap.TabStop = true;
            this.radioButton_EfuseSelectLogicalMap.Text = "Logical Map";
            this.radioButton_EfuseSelectLogicalMap.UseVisualStyleBackColor = true;
            this.radioButton_EfuseSelectLogicalMap.CheckedChanged += new System.EventHandler(this.radioButton_EfuseSelectMap_CheckedChanged);
            // 
            // radioButton_EfuseSelectPhysicalMap
            // 
            this.radioButton_EfuseSelectPhysicalMap.AutoSize = true;
            this.radioButton_EfuseSelectPhysicalMap.Location = new System.Drawing.Point(120, 10);
            this.radioButton_EfuseSelectPhysicalMap.Name = "radioButton_EfuseSelectPhysicalMap";
            this.radioButton_EfuseSelectPhysicalMap.Size = new System.Drawing.Size(92, 17);
            this.radioButton_EfuseSelectPhysicalMap.TabIndex = 1;
            this.radioButton_EfuseSelectPhysicalMap.Text = "Physical Map";
            this.radioButton_EfuseSelectPhysicalMap.UseVisualStyleBackColor = true;
            this.radioButton_EfuseSelectPhysicalMap.CheckedChanged += new System.EventHandler(this.radioButton_EfuseSelectMap_CheckedChanged);
            // 
            // dataGridView_LogicalEfuseTable
            // 
            this.dataGridView_LogicalEfuseTable.AllowUserToAddRows = false;
            this.dataGridView_LogicalEfuseTable.AllowUserToDeleteRows = false;
            this.dataGridView_LogicalEfuseTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_LogicalEfuseTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LogicalColumnAddr,
            this.LogicalColumn0,
            this.LogicalColumn1,
            this.LogicalColumn2,
            this.LogicalColumn3,
            this.LogicalColumn4,
            this.LogicalColumn5,
            this.LogicalColumn6,
            this.LogicalColumn7,
            this.LogicalColumn8,
            this.LogicalColumn9,
            this.LogicalColumnA,
            this.LogicalColumnB,
            this.LogicalColumnC,
            this.LogicalColumnD,
            this.LogicalColumnE,
            this.LogicalColumnF});
            this.dataGridView_LogicalEfuseTable.Location = new System.Drawing.Point(10, 36);
            this.dataGridView_LogicalEfuseTable.Name = "dataGridView_LogicalEfuseTable";
            this.dataGridView_LogicalEfuseTable.RowHeadersVisible = false;
            this.dataGridView_LogicalEfuseTable.Size = new System.Drawing.Size(520, 470);
            this.dataGridView_LogicalEfuseTable.TabIndex = 2;
            this.dataGridView_LogicalEfuseTable.Tag = 0;
            // 
            // LogicalColumnAddr
            // 
            this.LogicalColumnAddr.HeaderText = "Addr";
            this.LogicalColumnAddr.Name = "LogicalColumnAddr";
            this.LogicalColumnAddr.ReadOnly = true;
            this.LogicalColumnAddr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumnAddr.Width = 50;
            // 
            // LogicalColumn0
            // 
            this.LogicalColumn0.HeaderText = "0";
            this.LogicalColumn0.Name = "LogicalColumn0";
            this.LogicalColumn0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn0.Width = 28;
            // 
            // LogicalColumn1
            // 
            this.LogicalColumn1.HeaderText = "1";
            this.LogicalColumn1.Name = "LogicalColumn1";
            this.LogicalColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn1.Width = 28;
            // 
            // LogicalColumn2
            // 
            this.LogicalColumn2.HeaderText = "2";
            this.LogicalColumn2.Name = "LogicalColumn2";
            this.LogicalColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn2.Width = 28;
            // 
            // LogicalColumn3
            // 
            this.LogicalColumn3.HeaderText = "3";
            this.LogicalColumn3.Name = "LogicalColumn3";
            this.LogicalColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn3.Width = 28;
            // 
            // LogicalColumn4
            // 
            this.LogicalColumn4.HeaderText = "4";
            this.LogicalColumn4.Name = "LogicalColumn4";
            this.LogicalColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn4.Width = 28;
            // 
            // LogicalColumn5
            // 
            this.LogicalColumn5.HeaderText = "5";
            this.LogicalColumn5.Name = "LogicalColumn5";
            this.LogicalColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn5.Width = 28;
            // 
            // LogicalColumn6
            // 
            this.LogicalColumn6.HeaderText = "6";
            this.LogicalColumn6.Name = "LogicalColumn6";
            this.LogicalColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn6.Width = 28;
            // 
            // LogicalColumn7
            // 
            this.LogicalColumn7.HeaderText = "7";
            this.LogicalColumn7.Name = "LogicalColumn7";
            this.LogicalColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn7.Width = 28;
            // 
            // LogicalColumn8
            // 
            this.LogicalColumn8.HeaderText = "8";
            this.LogicalColumn8.Name = "LogicalColumn8";
            this.LogicalColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn8.Width = 28;
            // 
            // LogicalColumn9
            // 
            this.LogicalColumn9.HeaderText = "9";
            this.LogicalColumn9.Name = "LogicalColumn9";
            this.LogicalColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumn9.Width = 28;
            // 
            // LogicalColumnA
            // 
            this.LogicalColumnA.HeaderText = "A";
            this.LogicalColumnA.Name = "LogicalColumnA";
            this.LogicalColumnA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumnA.Width = 28;
            // 
            // LogicalColumnB
            // 
            this.LogicalColumnB.HeaderText = "B";
            this.LogicalColumnB.Name = "LogicalColumnB";
            this.LogicalColumnB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumnB.Width = 28;
            // 
            // LogicalColumnC
            // 
            this.LogicalColumnC.HeaderText = "C";
            this.LogicalColumnC.Name = "LogicalColumnC";
            this.LogicalColumnC.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumnC.Width = 28;
            // 
            // LogicalColumnD
            // 
            this.LogicalColumnD.HeaderText = "D";
            this.LogicalColumnD.Name = "LogicalColumnD";
            this.LogicalColumnD.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumnD.Width = 28;
            // 
            // LogicalColumnE
            // 
            this.LogicalColumnE.HeaderText = "E";
            this.LogicalColumnE.Name = "LogicalColumnE";
            this.LogicalColumnE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumnE.Width = 28;
            // 
            // LogicalColumnF
            // 
            this.LogicalColumnF.HeaderText = "F";
            this.LogicalColumnF.Name = "LogicalColumnF";
            this.LogicalColumnF.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LogicalColumnF.Width = 28;
            // 
            // dataGridView_PhysicalEfuseTable
            // 
            this.dataGridView_PhysicalEfuseTable.AllowUserToAddRows = false;
            this.dataGridView_PhysicalEfuseTable.AllowUserToDeleteRows = false;
            this.dataGridView_PhysicalEfuseTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_PhysicalEfuseTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PhysicalColumnAddr,
            this.PhysicalColumn0,
            this.PhysicalColumn1,
            this.PhysicalColumn2,
            this.PhysicalColumn3,
            this.PhysicalColumn4,
            this.PhysicalColumn5,
            this.PhysicalColumn6,
            this.PhysicalColumn7,
            this.PhysicalColumn8,
            this.PhysicalColumn9,
            this.PhysicalColumnA,
            this.PhysicalColumnB,
            this.PhysicalColumnC,
            this.PhysicalColumnD,
            this.PhysicalColumnE,
            this.PhysicalColumnF});
            this.dataGridView_PhysicalEfuseTable.Location = new System.Drawing.Point(10, 36);
            this.dataGridView_PhysicalEfuseTable.Name = "dataGridView_PhysicalEfuseTable";
            this.dataGridView_PhysicalEfuseTable.RowHeadersVisible = false;
            this.dataGridView_PhysicalEfuseTable.Size = new System.Drawing.Size(520, 470);
            this.dataGridView_PhysicalEfuseTable.TabIndex = 3;
            this.dataGridView_PhysicalEfuseTable.Tag = 1;
            this.dataGridView_PhysicalEfuseTable.Visible = false;
            // 
            // PhysicalColumnAddr
            // 
            this.PhysicalColumnAddr.HeaderText = "Addr";
            this.PhysicalColumnAddr.Name = "PhysicalColumnAddr";
            this.PhysicalColumnAddr.ReadOnly = true;
            this.PhysicalColumnAddr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumnAddr.Width = 50;
            // 
            // PhysicalColumn0
            // 
            this.PhysicalColumn0.HeaderText = "0";
            this.PhysicalColumn0.Name = "PhysicalColumn0";
            this.PhysicalColumn0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn0.Width = 28;
            // 
            // PhysicalColumn1
            // 
            this.PhysicalColumn1.HeaderText = "1";
            this.PhysicalColumn1.Name = "PhysicalColumn1";
            this.PhysicalColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn1.Width = 28;
            // 
            // PhysicalColumn2
            // 
            this.PhysicalColumn2.HeaderText = "2";
            this.PhysicalColumn2.Name = "PhysicalColumn2";
            this.PhysicalColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn2.Width = 28;
            // 
            // PhysicalColumn3
            // 
            this.PhysicalColumn3.HeaderText = "3";
            this.PhysicalColumn3.Name = "PhysicalColumn3";
            this.PhysicalColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn3.Width = 28;
            // 
            // PhysicalColumn4
            // 
            this.PhysicalColumn4.HeaderText = "4";
            this.PhysicalColumn4.Name = "PhysicalColumn4";
            this.PhysicalColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn4.Width = 28;
            // 
            // PhysicalColumn5
            // 
            this.PhysicalColumn5.HeaderText = "5";
            this.PhysicalColumn5.Name = "PhysicalColumn5";
            this.PhysicalColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn5.Width = 28;
            // 
            // PhysicalColumn6
            // 
            this.PhysicalColumn6.HeaderText = "6";
            this.PhysicalColumn6.Name = "PhysicalColumn6";
            this.PhysicalColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn6.Width = 28;
            // 
            // PhysicalColumn7
            // 
            this.PhysicalColumn7.HeaderText = "7";
            this.PhysicalColumn7.Name = "PhysicalColumn7";
            this.PhysicalColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn7.Width = 28;
            // 
            // PhysicalColumn8
            // 
            this.PhysicalColumn8.HeaderText = "8";
            this.PhysicalColumn8.Name = "PhysicalColumn8";
            this.PhysicalColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn8.Width = 28;
            // 
            // PhysicalColumn9
            // 
            this.PhysicalColumn9.HeaderText = "9";
            this.PhysicalColumn9.Name = "PhysicalColumn9";
            this.PhysicalColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumn9.Width = 28;
            // 
            // PhysicalColumnA
            // 
            this.PhysicalColumnA.HeaderText = "A";
            this.PhysicalColumnA.Name = "PhysicalColumnA";
            this.PhysicalColumnA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumnA.Width = 28;
            // 
            // PhysicalColumnB
            // 
            this.PhysicalColumnB.HeaderText = "B";
            this.PhysicalColumnB.Name = "PhysicalColumnB";
            this.PhysicalColumnB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumnB.Width = 28;
            // 
            // PhysicalColumnC
            // 
            this.PhysicalColumnC.HeaderText = "C";
            this.PhysicalColumnC.Name = "PhysicalColumnC";
            this.PhysicalColumnC.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumnC.Width = 28;
            // 
            // PhysicalColumnD
            // 
            this.PhysicalColumnD.HeaderText = "D";
            this.PhysicalColumnD.Name = "PhysicalColumnD";
            this.PhysicalColumnD.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumnD.Width = 28;
            // 
            // PhysicalColumnE
            // 
            this.PhysicalColumnE.HeaderText = "E";
            this.PhysicalColumnE.Name = "PhysicalColumnE";
            this.PhysicalColumnE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumnE.Width = 28;
            // 
            // PhysicalColumnF
            // 
            this.PhysicalColumnF.HeaderText = "F";
            this.PhysicalColumnF.Name = "PhysicalColumnF";
            this.PhysicalColumnF.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PhysicalColumnF.Width = 28;
            // 
            // button_EfuseRead
            // 
            this.button_EfuseRead.Location = new System.Drawing.Point(545, 36);
            this.button_EfuseRead.Name = "button_EfuseRead";
            this.button_EfuseRead.Size = new System.Drawing.Size(90, 25);
            this.button_EfuseRead.TabIndex = 4;
            this.button_EfuseRead.Text = "Read";
            this.button_EfuseRead.UseVisualStyleBackColor = true;
            this.button_EfuseRead.Click += new System.EventHandler(this.button_EfuseRead_Click);
            // 
            // button_EfuseProgram
            // 
            this.button_EfuseProgram.Location = new System.Drawing.Point(545, 68);
            this.button_EfuseProgram.Name = "button_EfuseProgram";
            this.button_EfuseProgram.Size = new System.Drawing.Size(90, 25);
            this.button_EfuseProgram.TabIndex = 5;
            this.button_EfuseProgram.Text = "Program";
            this.button_EfuseProgram.UseVisualStyleBackColor = true;
            this.button_EfuseProgram.Click += new System.EventHandler(this.button_EfuseProgram_Click);
            // 
            // groupBox_EfuseMapFile
            // 
            this.groupBox_EfuseMapFile.Controls.Add(this.textBox_EfuseMapFile);
            this.groupBox_EfuseMapFile.Controls.Add(this.button_EfuseBrowseMapFile);
            this.groupBox_EfuseMapFile.Controls.Add(this.button_EfuseLoad);
            this.groupBox_EfuseMapFile.Controls.Add(this.button_EfuseSave);
            this.groupBox_EfuseMapFile.Location = new System.Drawing.Point(10, 514);
            this.groupBox_EfuseMapFile.Name = "groupBox_EfuseMapFile";
            this.groupBox_EfuseMapFile.Size = new System.Drawing.Size(790, 55);
            this.groupBox_EfuseMapFile.TabIndex = 6;
            this.groupBox_EfuseMapFile.TabStop = false;
            this.groupBox_EfuseMapFile.Text = "Map File";
            // 
            // textBox_EfuseMapFile
            // 
            this.textBox_EfuseMapFile.Location = new System.Drawing.Point(10, 22);
            this.textBox_EfuseMapFile.Name = "textBox_EfuseMapFile";
            this.textBox_EfuseMapFile.Size = new System.Drawing.Size(500, 20);
            this.textBox_EfuseMapFile.TabIndex = 0;
            // 
            // button_EfuseBrowseMapFile
            // 
            this.button_EfuseBrowseMapFile.Location = new System.Drawing.Point(530, 20);
            this.button_EfuseBrowseMapFile.Name = "button_EfuseBrowseMapFile";
            this.button_EfuseBrowseMapFile.Size = new System.Drawing.Size(75, 23);
            this.button_EfuseBrowseMapFile.TabIndex = 1;
            this.button_EfuseBrowseMapFile.Text = "Browse";
            this.button_EfuseBrowseMapFile.UseVisualStyleBackColor = true;
            this.button_EfuseBrowseMapFile.Click += new System.EventHandler(this.button_EfuseBrowseMapFile_Click);
            // 
            // button_EfuseLoad
            // 
            this.button_EfuseLoad.Location = new System.Drawing.Point(615, 20);
            this.button_EfuseLoad.Name = "button_EfuseLoad";
            this.button_EfuseLoad.Size = new System.Drawing.Size(75, 23);
            this.button_EfuseLoad.TabIndex = 2;
            this.button_EfuseLoad.Text = "Load";
            this.button_EfuseLoad.UseVisualStyleBackColor = true;
            this.button_EfuseLoad.Click += new System.EventHandler(this.button_EfuseLoad_Click);
            // 
            // button_EfuseSave
            // 
            this.button_EfuseSave.Location = new System.Drawing.Point(700, 20);
            this.button_EfuseSave.Name = "button_EfuseSave";
            this.button_EfuseSave.Size = new System.Drawing.Size(75, 23);
            this.button_EfuseSave.TabIndex = 3;
            this.button_EfuseSave.Text = "Save";
            this.button_EfuseSave.UseVisualStyleBackColor = true;
            this.button_EfuseSave.Click += new System.EventHandler(this.button_EfuseSave_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 14);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Mode:";
            // 
            // comboBox_EncMode
            // 
            this.comboBox_EncMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_EncMode.FormattingEnabled = true;
            this.comboBox_EncMode.Items.AddRange(new object[] {
            "ECB",
            "CTR"});
            this.comboBox_EncMode.Location = new System.Drawing.Point(50, 10);
            this.comboBox_EncMode.Name = "comboBox_EncMode";
            this.comboBox_EncMode.Size = new System.Drawing.Size(70, 21);
            this.comboBox_EncMode.TabIndex = 1;
            this.comboBox_EncMode.SelectedIndexChanged += new System.EventHandler(this.comboBox_EncMode_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(140, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(26, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Key:";
            // 
            // textBox_Key
            // 
            this.textBox_Key.Location = new System.Drawing.Point(172, 10);
            this.textBox_Key.Name = "textBox_Key";
            this.textBox_Key.Size = new System.Drawing.Size(240, 20);
            this.textBox_Key.TabIndex = 3;
            this.textBox_Key.GotFocus += new System.EventHandler(this.textBox_Key_GotFocus);
            this.textBox_Key.LostFocus += new System.EventHandler(this.textBox_Key_LostFocus);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(430, 14);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(20, 13);
            this.label9.TabIndex = 4;
            this.label9.Text = "IV:";
            // 
            // textBox_IV
            // 
            this.textBox_IV.Location = new System.Drawing.Point(455, 10);
            this.textBox_IV.Name = "textBox_IV";
            this.textBox_IV.Size = new System.Drawing.Size(180, 20);
            this.textBox_IV.TabIndex = 5;
            this.textBox_IV.Text = "000000000000000000000000";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(90, 42);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(62, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "Image File";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(580, 42);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(44, 13);
            this.label11.TabIndex = 7;
            this.label11.Text = "Address";
            // 
            // checkBox2_Image1
            // 
            this.checkBox2_Image1.AutoSize = true;
            this.checkBox2_Image1.Location = new System.Drawing.Point(10, 62);
            this.checkBox2_Image1.Name = "checkBox2_Image1";
            this.checkBox2_Image1.Size = new System.Drawing.Size(56, 17);
            this.checkBox2_Image1.TabIndex = 8;
            this.checkBox2_Image1.Text = "Image1";
            this.checkBox2_Image1.UseVisualStyleBackColor = true;
            this.checkBox2_Image1.CheckedChanged += new System.EventHandler(this.checkBox2_Image1_CheckedChanged);
            // 
            // textBox2_Image1
            // 
            this.textBox2_Image1.Location = new System.Drawing.Point(90, 60);
            this.textBox2_Image1.Name = "textBox2_Image1";
            this.textBox2_Image1.Size = new System.Drawing.Size(480, 20);
            this.textBox2_Image1.TabIndex = 9;
            // 
            // textBox2_Addr1
            // 
            this.textBox2_Addr1.Location = new System.Drawing.Point(580, 60);
            this.textBox2_Addr1.Name = "textBox2_Addr1";
            this.textBox2_Addr1.Size = new System.Drawing.Size(100, 20);
            this.textBox2_Addr1.TabIndex = 10;
            this.textBox2_Addr1.Text = "0x08000000";
            this.textBox2_Addr1.LostFocus += new System.EventHandler(this.textBox2_Addr1_LostFocus);
            // 
            // button2_Browse1
            // 
            this.button2_Browse1.Location = new System.Drawing.Point(690, 59);
            this.button2_Browse1.Name = "button2_Browse1";
            this.button2_Browse1.Size = new System.Drawing.Size(75, 23);
            this.button2_Browse1.TabIndex = 11;
            this.button2_Browse1.Text = "Browse";
            this.button2_Browse1.UseVisualStyleBackColor = true;
            this.button2_Browse1.Click += new System.EventHandler(this.button2_Browse1_Click);
            // 
            // checkBox2_Image2
            // 
            this.checkBox2_Image2.AutoSize = true;
            this.checkBox2_Image2.Location = new System.Drawing.Point(10, 92);
            this.checkBox2_Image2.Name = "checkBox2_Image2";
            this.checkBox2_Image2.Size = new System.Drawing.Size(56, 17);
            this.checkBox2_Image2.TabIndex = 12;
            this.checkBox2_Image2.Text = "Image2";
            this.checkBox2_Image2.UseVisualStyleBackColor = true;
            this.checkBox2_Image2.CheckedChanged += new System.EventHandler(this.checkBox2_Image2_CheckedChanged);
            // 
            // textBox2_Image2
            // 
            this.textBox2_Image2.Location = new System.Drawing.Point(90, 90);
            this.textBox2_Image2.Name = "textBox2_Image2";
            this.textBox2_Image2.Size = new System.Drawing.Size(480, 20);
            this.textBox2_Image2.TabIndex = 13;
            // 
            // textBox2_Addr2
            // 
            this.textBox2_Addr2.Location = new System.Drawing.Point(580, 90);
            this.textBox2_Addr2.Name = "textBox2_Addr2";
            this.textBox2_Addr2.Size = new System.Drawing.Size(100, 20);
            this.textBox2_Addr2.TabIndex = 14;
            this.textBox2_Addr2.Text = "0x0800B000";
            this.textBox2_Addr2.LostFocus += new System.EventHandler(this.textBox2_Addr2_LostFocus);
            // 
            // button2_Browse2
            // 
            this.button2_Browse2.Location = new System.Drawing.Point(690, 89);
            this.button2_Browse2.Name = "button2_Browse2";
            this.button2_Browse2.Size = new System.Drawing.Size(75, 23);
            this.button2_Browse2.TabIndex = 15;
            this.button2_Browse2.Text = "Browse";
            this.button2_Browse2.UseVisualStyleBackColor = true;
            this.button2_Browse2.Click += new System.EventHandler(this.button2_Browse2_Click);
            // 
            // checkBox2_Image3
            // 
            this.checkBox2_Image3.AutoSize = true;
            this.checkBox2_Image3.Location = new System.Drawing.Point(10, 122);
            this.checkBox2_Image3.Name = "checkBox2_Image3";
            this.checkBox2_Image3.Size = new System.Drawing.Size(56, 17);
            this.checkBox2_Image3.TabIndex = 16;
            this.checkBox2_Image3.Text = "Image3";
            this.checkBox2_Image3.UseVisualStyleBackColor = true;
            this.checkBox2_Image3.CheckedChanged += new System.EventHandler(this.checkBox2_Image3_CheckedChanged);
            // 
            // textBox2_Image3
            // 
            this.textBox2_Image3.Location = new System.Drawing.Point(90, 120);
            this.textBox2_Image3.Name = "textBox2_Image3";
            this.textBox2_Image3.Size = new System.Drawing.Size(480, 20);
            this.textBox2_Image3.TabIndex = 17;
            // 
            // textBox2_Addr3
            // 
            this.textBox2_Addr3.Location = new System.Drawing.Point(580, 120);
            this.textBox2_Addr3.Name = "textBox2_Addr3";
            this.textBox2_Addr3.Size = new System.Drawing.Size(100, 20);
            this.textBox2_Addr3.TabIndex = 18;
            this.textBox2_Addr3.Text = "";
            // 
            // button2_Browse3
            // 
            this.button2_Browse3.Location = new System.Drawing.Point(690, 119);
            this.button2_Browse3.Name = "button2_Browse3";
            this.button2_Browse3.Size = new System.Drawing.Size(75, 23);
            this.button2_Browse3.TabIndex = 19;
            this.button2_Browse3.Text = "Browse";
            this.button2_Browse3.UseVisualStyleBackColor = true;
            this.button2_Browse3.Click += new System.EventHandler(this.button2_Browse3_Click);
            // 
            // checkBox2_Image4
            // 
            this.checkBox2_Image4.AutoSize = true;
            this.checkBox2_Image4.Location = new System.Drawing.Point(10, 152);
            this.checkBox2_Image4.Name = "checkBox2_Image4";
            this.checkBox2_Image4.Size = new System.Drawing.Size(56, 17);
            this.checkBox2_Image4.TabIndex = 20;
            this.checkBox2_Image4.Text = "Image4";
            this.checkBox2_Image4.UseVisualStyleBackColor = true;
            this.checkBox2_Image4.CheckedChanged += new System.EventHandler(this.checkBox2_Image4_CheckedChanged);
            // 
            // textBox2_Image4
            // 
            this.textBox2_Image4.Location = new System.Drawing.Point(90, 150);
            this.textBox2_Image4.Name = "textBox2_Image4";
            this.textBox2_Image4.Size = new System.Drawing.Size(480, 20);
            this.textBox2_Image4.TabIndex = 21;
            // 
            // textBox2_Addr4
            // 
            this.textBox2_Addr4.Location = new System.Drawing.Point(580, 150);
            this.textBox2_Addr4.Name = "textBox2_Addr4";
            this.textBox2_Addr4.Size = new System.Drawing.Size(100, 20);
            this.textBox2_Addr4.TabIndex = 22;
            this.textBox2_Addr4.Text = "";
            // 
            // button2_Browse4
            // 
            this.button2_Browse4.Location = new System.Drawing.Point(690, 149);
            this.button2_Browse4.Name = "button2_Browse4";
            this.button2_Browse4.Size = new System.Drawing.Size(75, 23);
            this.button2_Browse4.TabIndex = 23;
            this.button2_Browse4.Text = "Browse";
            this.button2_Browse4.UseVisualStyleBackColor = true;
            this.button2_Browse4.Click += new System.EventHandler(this.button2_Browse4_Click);
            // 
            // checkBox2_Image5
            // 
            this.checkBox2_Image5.AutoSize = true;
            this.checkBox2_Image5.Location = new System.Drawing.Point(10, 182);
            this.checkBox2_Image5.Name = "checkBox2_Image5";
            this.checkBox2_Image5.Size = new System.Drawing.Size(56, 17);
            this.checkBox2_Image5.TabIndex = 24;
            this.checkBox2_Image5.Text = "Image5";
            this.checkBox2_Image5.UseVisualStyleBackColor = true;
            this.checkBox2_Image5.CheckedChanged += new System.EventHandler(this.checkBox2_Image5_CheckedChanged);
            // 
            // textBox2_Image5
            // 
            this.textBox2_Image5.Location = new System.Drawing.Point(90, 180);
            this.textBox2_Image5.Name = "textBox2_Image5";
            this.textBox2_Image5.Size = new System.Drawing.Size(480, 20);
            this.textBox2_Image5.TabIndex = 25;
            // 
            // textBox2_Addr5
            // 
            this.textBox2_Addr5.Location = new System.Drawing.Point(580, 180);
            this.textBox2_Addr5.Name = "textBox2_Addr5";
            this.textBox2_Addr5.Size = new System.Drawing.Size(100, 20);
            this.textBox2_Addr5.TabIndex = 26;
            this.textBox2_Addr5.Text = "";
            // 
            // button2_Browse5
            // 
            this.button2_Browse5.Location = new System.Drawing.Point(690, 179);
            this.button2_Browse5.Name = "button2_Browse5";
            this.button2_Browse5.Size = new System.Drawing.Size(75, 23);
            this.button2_Browse5.TabIndex = 27;
            this.button2_Browse5.Text = "Browse";
            this.button2_Browse5.UseVisualStyleBackColor = true;
            this.button2_Browse5.Click += new System.EventHandler(this.button2_Browse5_Click);
            // 
            // button_Encrypt
            // 
            this.button_Encrypt.Location = new System.Drawing.Point(690, 215);
            this.button_Encrypt.Name = "button_Encrypt";
            this.button_Encrypt.Size = new System.Drawing.Size(75, 23);
            this.button_Encrypt.TabIndex = 28;
            this.button_Encrypt.Text = "Encrypt";
            this.button_Encrypt.UseVisualStyleBackColor = true;
            this.button_Encrypt.Click += new System.EventHandler(this.button_Encrypt_Click);
            // 
            // richTextBox2
            // 
            this.richTextBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox2.Location = new System.Drawing.Point(10, 248);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            this.richTextBox2.Size = new System.Drawing.Size(790, 332);
            this.richTextBox2.TabIndex = 29;
            this.richTextBox2.Text = "";
            this.richTextBox2.TextChanged += new System.EventHandler(this.richTextBox2_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 14);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(32, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Type:";
            // 
            // comboBox_GenerateType
            // 
            this.comboBox_GenerateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_GenerateType.FormattingEnabled = true;
            this.comboBox_GenerateType.Items.AddRange(new object[] {
            "All Images",
            "OTA Image"});
            this.comboBox_GenerateType.Location = new System.Drawing.Point(50, 10);
            this.comboBox_GenerateType.Name = "comboBox_GenerateType";
            this.comboBox_GenerateType.Size = new System.Drawing.Size(110, 21);
            this.comboBox_GenerateType.TabIndex = 1;
            this.comboBox_GenerateType.SelectedIndexChanged += new System.EventHandler(this.comboBox_GenerateType_SelectedIndexChanged);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(10, 43);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(30, 186);
            this.pictureBox3.TabIndex = 2;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox3_Paint);
            // 
            // checkBox3_Image1
            // 
            this.checkBox3_Image1.AutoSize = true;
            this.checkBox3_Image1.Location = new System.Drawing.Point(48, 48);
            this.checkBox3_Image1.Name = "checkBox3_Image1";
            this.checkBox3_Image1.Size = new System.Drawing.Size(15, 14);
            this.checkBox3_Image1.TabIndex = 3;
            this.checkBox3_Image1.UseVisualStyleBackColor = true;
            this.checkBox3_Image1.CheckedChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(68, 48);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(38, 13);
            this.label90.TabIndex = 4;
            this.label90.Text = "Image1";
            // 
            // textBox3_Image1
            // 
            this.textBox3_Image1.Location = new System.Drawing.Point(125, 45);
            this.textBox3_Image1.Name = "textBox3_Image1";
            this.textBox3_Image1.Size = new System.Drawing.Size(410, 20);
            this.textBox3_Image1.TabIndex = 5;
            this.textBox3_Image1.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(545, 48);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(50, 13);
            this.label28.TabIndex = 6;
            this.label28.Text = "Offset1:";
            // 
            // textBox3_Addr1
            // 
            this.textBox3_Addr1.Location = new System.Drawing.Point(600, 45);
            this.textBox3_Addr1.Name = "textBox3_Addr1";
            this.textBox3_Addr1.Size = new System.Drawing.Size(95, 20);
            this.textBox3_Addr1.TabIndex = 7;
            this.textBox3_Addr1.Text = "0x00000000";
            this.textBox3_Addr1.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // button3_Browse1
            // 
            this.button3_Browse1.Location = new System.Drawing.Point(705, 44);
            this.button3_Browse1.Name = "button3_Browse1";
            this.button3_Browse1.Size = new System.Drawing.Size(75, 23);
            this.button3_Browse1.TabIndex = 8;
            this.button3_Browse1.Text = "Browse";
            this.button3_Browse1.UseVisualStyleBackColor = true;
            this.button3_Browse1.Click += new System.EventHandler(this.button3_Browse_Click);
            // 
            // checkBox3_Image2
            // 
            this.checkBox3_Image2.AutoSize = true;
            this.checkBox3_Image2.Location = new System.Drawing.Point(48, 79);
            this.checkBox3_Image2.Name = "checkBox3_Image2";
            this.checkBox3_Image2.Size = new System.Drawing.Size(15, 14);
            this.checkBox3_Image2.TabIndex = 9;
            this.checkBox3_Image2.UseVisualStyleBackColor = true;
            this.checkBox3_Image2.CheckedChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(68, 79);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(38, 13);
            this.label91.TabIndex = 10;
            this.label91.Text = "Image2";
            // 
            // textBox3_Image2
            // 
            this.textBox3_Image2.Location = new System.Drawing.Point(125, 76);
            this.textBox3_Image2.Name = "textBox3_Image2";
            this.textBox3_Image2.Size = new System.Drawing.Size(410, 20);
            this.textBox3_Image2.TabIndex = 11;
            this.textBox3_Image2.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(545, 79);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(50, 13);
            this.label29.TabIndex = 12;
            this.label29.Text = "Offset2:";
            // 
            // textBox3_Addr2
            // 
            this.textBox3_Addr2.Location = new System.Drawing.Point(600, 76);
            this.textBox3_Addr2.Name = "textBox3_Addr2";
            this.textBox3_Addr2.Size = new System.Drawing.Size(95, 20);
            this.textBox3_Addr2.TabIndex = 13;
            this.textBox3_Addr2.Text = "0x00004000";
            this.textBox3_Addr2.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // button3_Browse2
            // 
            this.button3_Browse2.Location = new System.Drawing.Point(705, 75);
            this.button3_Browse2.Name = "button3_Browse2";
            this.button3_Browse2.Size = new System.Drawing.Size(75, 23);
            this.button3_Browse2.TabIndex = 14;
            this.button3_Browse2.Text = "Browse";
            this.button3_Browse2.UseVisualStyleBackColor = true;
            this.button3_Browse2.Click += new System.EventHandler(this.button3_Browse_Click);
            // 
            // checkBox3_Image3
            // 
            this.checkBox3_Image3.AutoSize = true;
            this.checkBox3_Image3.Location = new System.Drawing.Point(48, 110);
            this.checkBox3_Image3.Name = "checkBox3_Image3";
            this.checkBox3_Image3.Size = new System.Drawing.Size(15, 14);
            this.checkBox3_Image3.TabIndex = 15;
            this.checkBox3_Image3.UseVisualStyleBackColor = true;
            this.checkBox3_Image3.CheckedChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(68, 110);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(38, 13);
            this.label33.TabIndex = 16;
            this.label33.Text = "Image3";
            // 
            // textBox3_Image3
            // 
            this.textBox3_Image3.Location = new System.Drawing.Point(125, 107);
            this.textBox3_Image3.Name = "textBox3_Image3";
            this.textBox3_Image3.Size = new System.Drawing.Size(410, 20);
            this.textBox3_Image3.TabIndex = 17;
            this.textBox3_Image3.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(545, 110);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(50, 13);
            this.label34.TabIndex = 18;
            this.label34.Text = "Offset3:";
            // 
            // textBox3_Addr3
            // 
            this.textBox3_Addr3.Location = new System.Drawing.Point(600, 107);
            this.textBox3_Addr3.Name = "textBox3_Addr3";
            this.textBox3_Addr3.Size = new System.Drawing.Size(95, 20);
            this.textBox3_Addr3.TabIndex = 19;
            this.textBox3_Addr3.Text = "0x0000B000";
            this.textBox3_Addr3.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // button3_Browse3
            // 
            this.button3_Browse3.Location = new System.Drawing.Point(705, 106);
            this.button3_Browse3.Name = "button3_Browse3";
            this.button3_Browse3.Size = new System.Drawing.Size(75, 23);
            this.button3_Browse3.TabIndex = 20;
            this.button3_Browse3.Text = "Browse";
            this.button3_Browse3.UseVisualStyleBackColor = true;
            this.button3_Browse3.Click += new System.EventHandler(this.button3_Browse_Click);
            // 
            // checkBox3_Image4
            // 
            this.checkBox3_Image4.AutoSize = true;
            this.checkBox3_Image4.Location = new System.Drawing.Point(48, 141);
            this.checkBox3_Image4.Name = "checkBox3_Image4";
            this.checkBox3_Image4.Size = new System.Drawing.Size(15, 14);
            this.checkBox3_Image4.TabIndex = 21;
            this.checkBox3_Image4.UseVisualStyleBackColor = true;
            this.checkBox3_Image4.CheckedChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(68, 141);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(38, 13);
            this.label36.TabIndex = 22;
            this.label36.Text = "Image4";
            // 
            // textBox3_Image4
            // 
            this.textBox3_Image4.Location = new System.Drawing.Point(125, 138);
            this.textBox3_Image4.Name = "textBox3_Image4";
            this.textBox3_Image4.Size = new System.Drawing.Size(410, 20);
            this.textBox3_Image4.TabIndex = 23;
            this.textBox3_Image4.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(545, 141);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(50, 13);
            this.label37.TabIndex = 24;
            this.label37.Text = "Offset4:";
            // 
            // textBox3_Addr4
            // 
            this.textBox3_Addr4.Location = new System.Drawing.Point(600, 138);
            this.textBox3_Addr4.Name = "textBox3_Addr4";
            this.textBox3_Addr4.Size = new System.Drawing.Size(95, 20);
            this.textBox3_Addr4.TabIndex = 25;
            this.textBox3_Addr4.Text = "0x00080000";
            this.textBox3_Addr4.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // button3_Browse4
            // 
            this.button3_Browse4.Location = new System.Drawing.Point(705, 137);
            this.button3_Browse4.Name = "button3_Browse4";
            this.button3_Browse4.Size = new System.Drawing.Size(75, 23);
            this.button3_Browse4.TabIndex = 26;
            this.button3_Browse4.Text = "Browse";
            this.button3_Browse4.UseVisualStyleBackColor = true;
            this.button3_Browse4.Click += new System.EventHandler(this.button3_Browse_Click);
            // 
            // checkBox3_Image5
            // 
            this.checkBox3_Image5.AutoSize = true;
            this.checkBox3_Image5.Location = new System.Drawing.Point(48, 172);
            this.checkBox3_Image5.Name = "checkBox3_Image5";
            this.checkBox3_Image5.Size = new System.Drawing.Size(15, 14);
            this.checkBox3_Image5.TabIndex = 27;
            this.checkBox3_Image5.UseVisualStyleBackColor = true;
            this.checkBox3_Image5.CheckedChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(68, 172);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(38, 13);
            this.label35.TabIndex = 28;
            this.label35.Text = "Image5";
            // 
            // textBox3_Image5
            // 
            this.textBox3_Image5.Location = new System.Drawing.Point(125, 169);
            this.textBox3_Image5.Name = "textBox3_Image5";
            this.textBox3_Image5.Size = new System.Drawing.Size(410, 20);
            this.textBox3_Image5.TabIndex = 29;
            this.textBox3_Image5.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(545, 172);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(50, 13);
            this.label32.TabIndex = 30;
            this.label32.Text = "Offset5:";
            // 
            // textBox3_Addr5
            // 
            this.textBox3_Addr5.Location = new System.Drawing.Point(600, 169);
            this.textBox3_Addr5.Name = "textBox3_Addr5";
            this.textBox3_Addr5.Size = new System.Drawing.Size(95, 20);
            this.textBox3_Addr5.TabIndex = 31;
            this.textBox3_Addr5.Text = "0x000F0000";
            this.textBox3_Addr5.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // button3_Browse5
            // 
            this.button3_Browse5.Location = new System.Drawing.Point(705, 168);
            this.button3_Browse5.Name = "button3_Browse5";
            this.button3_Browse5.Size = new System.Drawing.Size(75, 23);
            this.button3_Browse5.TabIndex = 32;
            this.button3_Browse5.Text = "Browse";
            this.button3_Browse5.UseVisualStyleBackColor = true;
            this.button3_Browse5.Click += new System.EventHandler(this.button3_Browse_Click);
            // 
            // checkBox3_Image6
            // 
            this.checkBox3_Image6.AutoSize = true;
            this.checkBox3_Image6.Location = new System.Drawing.Point(48, 203);
            this.checkBox3_Image6.Name = "checkBox3_Image6";
            this.checkBox3_Image6.Size = new System.Drawing.Size(15, 14);
            this.checkBox3_Image6.TabIndex = 33;
            this.checkBox3_Image6.UseVisualStyleBackColor = true;
            this.checkBox3_Image6.CheckedChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(68, 203);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(38, 13);
            this.label30.TabIndex = 34;
            this.label30.Text = "Image6";
            // 
            // textBox3_Image6
            // 
            this.textBox3_Image6.Location = new System.Drawing.Point(125, 200);
            this.textBox3_Image6.Name = "textBox3_Image6";
            this.textBox3_Image6.Size = new System.Drawing.Size(410, 20);
            this.textBox3_Image6.TabIndex = 35;
            this.textBox3_Image6.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(545, 203);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(50, 13);
            this.label31.TabIndex = 36;
            this.label31.Text = "Offset6:";
            // 
            // textBox3_Addr6
            // 
            this.textBox3_Addr6.Location = new System.Drawing.Point(600, 200);
            this.textBox3_Addr6.Name = "textBox3_Addr6";
            this.textBox3_Addr6.Size = new System.Drawing.Size(95, 20);
            this.textBox3_Addr6.TabIndex = 37;
            this.textBox3_Addr6.Text = "0x000FF000";
            this.textBox3_Addr6.TextChanged += new System.EventHandler(this.generate_Layout_Changed);
            // 
            // button3_Browse6
            // 
            this.button3_Browse6.Location = new System.Drawing.Point(705, 199);
            this.button3_Browse6.Name = "button3_Browse6";
            this.button3_Browse6.Size = new System.Drawing.Size(75, 23);
            this.button3_Browse6.TabIndex = 38;
            this.button3_Browse6.Text = "Browse";
            this.button3_Browse6.UseVisualStyleBackColor = true;
            this.button3_Browse6.Click += new System.EventHandler(this.button3_Browse_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 240);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(80, 13);
            this.label13.TabIndex = 39;
            this.label13.Text = "Flash Layout:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Location = new System.Drawing.Point(115, 237);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(502, 19);
            this.pictureBox1.TabIndex = 40;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(10, 271);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(98, 13);
            this.label14.TabIndex = 41;
            this.label14.Text = "Flash Size (MB):";
            // 
            // comboBox_FlashSize
            // 
            this.comboBox_FlashSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FlashSize.FormattingEnabled = true;
            this.comboBox_FlashSize.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "16",
            "32"});
            this.comboBox_FlashSize.Location = new System.Drawing.Point(115, 267);
            this.comboBox_FlashSize.Name = "comboBox_FlashSize";
            this.comboBox_FlashSize.Size = new System.Drawing.Size(60, 21);
            this.comboBox_FlashSize.TabIndex = 42;
            this.comboBox_FlashSize.SelectedIndexChanged += new System.EventHandler(this.comboBox_FlashSize_SelectedIndexChanged);
            // 
            // button3_Generate
            // 
            this.button3_Generate.Location = new System.Drawing.Point(705, 265);
            this.button3_Generate.Name = "button3_Generate";
            this.button3_Generate.Size = new System.Drawing.Size(75, 23);
            this.button3_Generate.TabIndex = 43;
            this.button3_Generate.Text = "Generate";
            this.button3_Generate.UseVisualStyleBackColor = true;
            this.button3_Generate.Click += new System.EventHandler(this.button3_Generate_Click);
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage_All);
            this.tabControl2.Location = new System.Drawing.Point(10, 300);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(260, 120);
            this.tabControl2.TabIndex = 44;
            // 
            // tabPage_All
            // 
            this.tabPage_All.Controls.Add(this.label15);
            this.tabPage_All.Location = new System.Drawing.Point(4, 22);
            this.tabPage_All.Name = "tabPage_All";
            this.tabPage_All.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_All.Size = new System.Drawing.Size(252, 94);
            this.tabPage_All.TabIndex = 0;
            this.tabPage_All.Text = "All Images";
            this.tabPage_All.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = false;
            this.label15.Location = new System.Drawing.Point(6, 8);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(238, 60);
            this.label15.TabIndex = 0;
            this.label15.Text = "Combine the checked images at their offsets into one image, gaps filled with 0xFF.";
            // 
            // tabPage_OTA
            // 
            this.tabPage_OTA.Controls.Add(this.label16);
            this.tabPage_OTA.Controls.Add(this.textBox_version);
            this.tabPage_OTA.Location = new System.Drawing.Point(4, 22);
            this.tabPage_OTA.Name = "tabPage_OTA";
            this.tabPage_OTA.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_OTA.Size = new System.Drawing.Size(252, 94);
            this.tabPage_OTA.TabIndex = 1;
            this.tabPage_OTA.Text = "OTA";
            this.tabPage_OTA.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 12);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(92, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Header version:";
            // 
            // textBox_version
            // 
            this.textBox_version.Location = new System.Drawing.Point(105, 9);
            this.textBox_version.Name = "textBox_version";
            this.textBox_version.Size = new System.Drawing.Size(100, 20);
            this.textBox_version.TabIndex = 1;
            this.textBox_version.Text = "0xFFFFFFFF";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(10, 432);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(104, 13);
            this.label17.TabIndex = 45;
            this.label17.Text = "System Data File:";
            // 
            // textBox3_SystemPath
            // 
            this.textBox3_SystemPath.Location = new System.Drawing.Point(10, 450);
            this.textBox3_SystemPath.Name = "textBox3_SystemPath";
            this.textBox3_SystemPath.ReadOnly = true;
            this.textBox3_SystemPath.Size = new System.Drawing.Size(260, 20);
            this.textBox3_SystemPath.TabIndex = 46;
            // 
            // button3_LoadSystemData
            // 
            this.button3_LoadSystemData.Location = new System.Drawing.Point(10, 478);
            this.button3_LoadSystemData.Name = "button3_LoadSystemData";
            this.button3_LoadSystemData.Size = new System.Drawing.Size(75, 23);
            this.button3_LoadSystemData.TabIndex = 47;
            this.button3_LoadSystemData.Text = "Load";
            this.button3_LoadSystemData.UseVisualStyleBackColor = true;
            this.button3_LoadSystemData.Click += new System.EventHandler(this.button3_LoadSystemData_Click);
            // 
            // button3_EditSystemData
            // 
            this.button3_EditSystemData.Location = new System.Drawing.Point(92, 478);
            this.button3_EditSystemData.Name = "button3_EditSystemData";
            this.button3_EditSystemData.Size = new System.Drawing.Size(75, 23);
            this.button3_EditSystemData.TabIndex = 48;
            this.button3_EditSystemData.Text = "Edit";
            this.button3_EditSystemData.UseVisualStyleBackColor = true;
            this.button3_EditSystemData.Click += new System.EventHandler(this.button3_EditSystemData_Click);
            // 
            // button3_SaveSystemData
            // 
            this.button3_SaveSystemData.Location = new System.Drawing.Point(174, 478);
            this.button3_SaveSystemData.Name = "button3_SaveSystemData";
            this.button3_SaveSystemData.Size = new System.Drawing.Size(75, 23);
            this.button3_SaveSystemData.TabIndex = 49;
            this.button3_SaveSystemData.Text = "Save";
            this.button3_SaveSystemData.UseVisualStyleBackColor = true;
            this.button3_SaveSystemData.Click += new System.EventHandler(this.button3_SaveSystemData_Click);
            // 
            // button3_SaveCalibData
            // 
            this.button3_SaveCalibData.Location = new System.Drawing.Point(10, 508);
            this.button3_SaveCalibData.Name = "button3_SaveCalibData";
            this.button3_SaveCalibData.Size = new System.Drawing.Size(160, 23);
            this.button3_SaveCalibData.TabIndex = 50;
            this.button3_SaveCalibData.Text = "Save Calibration Data";
            this.button3_SaveCalibData.UseVisualStyleBackColor = true;
            this.button3_SaveCalibData.Click += new System.EventHandler(this.button3_SaveCalibData_Click);
            // 
            // groupBox_AdvSysDataGen
            // 
            this.groupBox_AdvSysDataGen.Controls.Add(this.label18);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_OTA2Addr);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label19);
            this.groupBox_AdvSysDataGen.Controls.Add(this.comboBox_BootOption);
            this.groupBox_AdvSysDataGen.Controls.Add(this.checkBox3_ForceOption);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label20);
            this.groupBox_AdvSysDataGen.Controls.Add(this.comboBox_TriggerPin);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label21);
            this.groupBox_AdvSysDataGen.Controls.Add(this.comboBox_TriggerPort);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label22);
            this.groupBox_AdvSysDataGen.Controls.Add(this.comboBox_TriggerLevel);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label23);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_RDPAddr);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label24);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_RDPLen);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label25);
            this.groupBox_AdvSysDataGen.Controls.Add(this.comboBox_FlashRxMode);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label26);
            this.groupBox_AdvSysDataGen.Controls.Add(this.comboBox_FlashSpeed);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label27);
            this.groupBox_AdvSysDataGen.Controls.Add(this.comboBox_FlashSize2);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label38);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_FlashID);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label39);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_FlashStatus);
            this.groupBox_AdvSysDataGen.Controls.Add(this.checkBox3_OTFMask1);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label40);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_OTFMask1_Addr);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label41);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_OTFMask1_Size);
            this.groupBox_AdvSysDataGen.Controls.Add(this.checkBox3_OTFMask2);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label43);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_OTFMask2_Addr);
            this.groupBox_AdvSysDataGen.Controls.Add(this.label44);
            this.groupBox_AdvSysDataGen.Controls.Add(this.textBox3_OTFMask2_Size);
            this.groupBox_AdvSysDataGen.Location = new System.Drawing.Point(285, 300);
            this.groupBox_AdvSysDataGen.Name = "groupBox_AdvSysDataGen";
            this.groupBox_AdvSysDataGen.Size = new System.Drawing.Size(515, 245);
            this.groupBox_AdvSysDataGen.TabIndex = 51;
            this.groupBox_AdvSysDataGen.TabStop = false;
            this.groupBox_AdvSysDataGen.Text = "System Data";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(10, 23);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(80, 13);
            this.label18.TabIndex = 0;
            this.label18.Text = "OTA2 Address:";
            // 
            // textBox3_OTA2Addr
            // 
            this.textBox3_OTA2Addr.Location = new System.Drawing.Point(110, 20);
            this.textBox3_OTA2Addr.Name = "textBox3_OTA2Addr";
            this.textBox3_OTA2Addr.Size = new System.Drawing.Size(120, 20);
            this.textBox3_OTA2Addr.TabIndex = 1;
            this.textBox3_OTA2Addr.Text = "0x08080000";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(250, 23);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(110, 13);
            this.label19.TabIndex = 2;
            this.label19.Text = "Boot Option Index:";
            // 
            // comboBox_BootOption
            // 
            this.comboBox_BootOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_BootOption.FormattingEnabled = true;
            this.comboBox_BootOption.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.comboBox_BootOption.Location = new System.Drawing.Point(375, 20);
            this.comboBox_BootOption.Name = "comboBox_BootOption";
            this.comboBox_BootOption.Size = new System.Drawing.Size(115, 21);
            this.comboBox_BootOption.TabIndex = 3;
            // 
            // checkBox3_ForceOption
            // 
            this.checkBox3_ForceOption.AutoSize = true;
            this.checkBox3_ForceOption.Location = new System.Drawing.Point(10, 49);
            this.checkBox3_ForceOption.Name = "checkBox3_ForceOption";
            this.checkBox3_ForceOption.Size = new System.Drawing.Size(122, 17);
            this.checkBox3_ForceOption.TabIndex = 4;
            this.checkBox3_ForceOption.Text = "Force Boot Option";
            this.checkBox3_ForceOption.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(150, 50);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(26, 13);
            this.label20.TabIndex = 5;
            this.label20.Text = "Pin:";
            // 
            // comboBox_TriggerPin
            // 
            this.comboBox_TriggerPin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_TriggerPin.FormattingEnabled = true;
            this.comboBox_TriggerPin.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
            this.comboBox_TriggerPin.Location = new System.Drawing.Point(180, 47);
            this.comboBox_TriggerPin.Name = "comboBox_TriggerPin";
            this.comboBox_TriggerPin.Size = new System.Drawing.Size(50, 21);
            this.comboBox_TriggerPin.TabIndex = 6;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(245, 50);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(32, 13);
            this.label21.TabIndex = 7;
            this.label21.Text = "Port:";
            // 
            // comboBox_TriggerPort
            // 
            this.comboBox_TriggerPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_TriggerPort.FormattingEnabled = true;
            this.comboBox_TriggerPort.Items.AddRange(new object[] {
            "PA",
            "PB",
            "PC",
            "PD"});
            this.comboBox_TriggerPort.Location = new System.Drawing.Point(280, 47);
            this.comboBox_TriggerPort.Name = "comboBox_TriggerPort";
            this.comboBox_TriggerPort.Size = new System.Drawing.Size(50, 21);
            this.comboBox_TriggerPort.TabIndex = 8;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(345, 50);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(38, 13);
            this.label22.TabIndex = 9;
            this.label22.Text = "Level:";
            // 
            // comboBox_TriggerLevel
            // 
            this.comboBox_TriggerLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_TriggerLevel.FormattingEnabled = true;
            this.comboBox_TriggerLevel.Items.AddRange(new object[] {
            "Low",
            "High"});
            this.comboBox_TriggerLevel.Location = new System.Drawing.Point(385, 47);
            this.comboBox_TriggerLevel.Name = "comboBox_TriggerLevel";
            this.comboBox_TriggerLevel.Size = new System.Drawing.Size(60, 21);
            this.comboBox_TriggerLevel.TabIndex = 10;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(10, 77);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(74, 13);
            this.label23.TabIndex = 11;
            this.label23.Text = "RDP Address:";
            // 
            // textBox3_RDPAddr
            // 
            this.textBox3_RDPAddr.Location = new System.Drawing.Point(110, 74);
            this.textBox3_RDPAddr.Name = "textBox3_RDPAddr";
            this.textBox3_RDPAddr.Size = new System.Drawing.Size(120, 20);
            this.textBox3_RDPAddr.TabIndex = 12;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(250, 77);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(68, 13);
            this.label24.TabIndex = 13;
            this.label24.Text = "RDP Length:";
            // 
            // textBox3_RDPLen
            // 
            this.textBox3_RDPLen.Location = new System.Drawing.Point(375, 74);
            this.textBox3_RDPLen.Name = "textBox3_RDPLen";
            this.textBox3_RDPLen.Size = new System.Drawing.Size(115, 20);
            this.textBox3_RDPLen.TabIndex = 14;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(10, 104);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(56, 13);
            this.label25.TabIndex = 15;
            this.label25.Text = "SPI Mode:";
            // 
            // comboBox_FlashRxMode
            // 
            this.comboBox_FlashRxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FlashRxMode.FormattingEnabled = true;
            this.comboBox_FlashRxMode.Items.AddRange(new object[] {
            "Quad IO",
            "Quad Output",
            "Dual IO",
            "Dual Output",
            "One IO"});
            this.comboBox_FlashRxMode.Location = new System.Drawing.Point(110, 101);
            this.comboBox_FlashRxMode.Name = "comboBox_FlashRxMode";
            this.comboBox_FlashRxMode.Size = new System.Drawing.Size(120, 21);
            this.comboBox_FlashRxMode.TabIndex = 16;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(250, 104);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(62, 13);
            this.label26.TabIndex = 17;
            this.label26.Text = "SPI Speed:";
            // 
            // comboBox_FlashSpeed
            // 
            this.comboBox_FlashSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FlashSpeed.FormattingEnabled = true;
            this.comboBox_FlashSpeed.Items.AddRange(new object[] {
            "100MHz",
            "83MHz",
            "71MHz",
            "62MHz",
            "55MHz",
            "50MHz",
            "45MHz"});
            this.comboBox_FlashSpeed.Location = new System.Drawing.Point(375, 101);
            this.comboBox_FlashSpeed.Name = "comboBox_FlashSpeed";
            this.comboBox_FlashSpeed.Size = new System.Drawing.Size(115, 21);
            this.comboBox_FlashSpeed.TabIndex = 18;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(10, 131);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(68, 13);
            this.label27.TabIndex = 19;
            this.label27.Text = "Flash Size:";
            // 
            // comboBox_FlashSize2
            // 
            this.comboBox_FlashSize2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FlashSize2.FormattingEnabled = true;
            this.comboBox_FlashSize2.Items.AddRange(new object[] {
            "1MB",
            "2MB",
            "4MB",
            "8MB",
            "16MB",
            "32MB"});
            this.comboBox_FlashSize2.Location = new System.Drawing.Point(110, 128);
            this.comboBox_FlashSize2.Name = "comboBox_FlashSize2";
            this.comboBox_FlashSize2.Size = new System.Drawing.Size(120, 21);
            this.comboBox_FlashSize2.TabIndex = 20;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(250, 131);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(56, 13);
            this.label38.TabIndex = 21;
            this.label38.Text = "Flash ID:";
            // 
            // textBox3_FlashID
            // 
            this.textBox3_FlashID.Location = new System.Drawing.Point(375, 128);
            this.textBox3_FlashID.Name = "textBox3_FlashID";
            this.textBox3_FlashID.Size = new System.Drawing.Size(115, 20);
            this.textBox3_FlashID.TabIndex = 22;
            this.textBox3_FlashID.Text = "0xFFFF";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(10, 158);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(80, 13);
            this.label39.TabIndex = 23;
            this.label39.Text = "Flash Status:";
            // 
            // textBox3_FlashStatus
            // 
            this.textBox3_FlashStatus.Location = new System.Drawing.Point(110, 155);
            this.textBox3_FlashStatus.Name = "textBox3_FlashStatus";
            this.textBox3_FlashStatus.Size = new System.Drawing.Size(120, 20);
            this.textBox3_FlashStatus.TabIndex = 24;
            this.textBox3_FlashStatus.Text = "0x0000";
            // 
            // checkBox3_OTFMask1
            // 
            this.checkBox3_OTFMask1.AutoSize = true;
            this.checkBox3_OTFMask1.Location = new System.Drawing.Point(10, 184);
            this.checkBox3_OTFMask1.Name = "checkBox3_OTFMask1";
            this.checkBox3_OTFMask1.Size = new System.Drawing.Size(74, 17);
            this.checkBox3_OTFMask1.TabIndex = 25;
            this.checkBox3_OTFMask1.Text = "OTF Mask1";
            this.checkBox3_OTFMask1.UseVisualStyleBackColor = true;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(100, 185);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(32, 13);
            this.label40.TabIndex = 26;
            this.label40.Text = "Addr:";
            // 
            // textBox3_OTFMask1_Addr
            // 
            this.textBox3_OTFMask1_Addr.Location = new System.Drawing.Point(140, 182);
            this.textBox3_OTFMask1_Addr.Name = "textBox3_OTFMask1_Addr";
            this.textBox3_OTFMask1_Addr.Size = new System.Drawing.Size(90, 20);
            this.textBox3_OTFMask1_Addr.TabIndex = 27;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(250, 185);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(80, 13);
            this.label41.TabIndex = 28;
            this.label41.Text = "Size (bytes):";
            // 
            // textBox3_OTFMask1_Size
            // 
            this.textBox3_OTFMask1_Size.Location = new System.Drawing.Point(375, 182);
            this.textBox3_OTFMask1_Size.Name = "textBox3_OTFMask1_Size";
            this.textBox3_OTFMask1_Size.Size = new System.Drawing.Size(115, 20);
            this.textBox3_OTFMask1_Size.TabIndex = 29;
            // 
            // checkBox3_OTFMask2
            // 
            this.checkBox3_OTFMask2.AutoSize = true;
            this.checkBox3_OTFMask2.Location = new System.Drawing.Point(10, 211);
            this.checkBox3_OTFMask2.Name = "checkBox3_OTFMask2";
            this.checkBox3_OTFMask2.Size = new System.Drawing.Size(74, 17);
            this.checkBox3_OTFMask2.TabIndex = 30;
            this.checkBox3_OTFMask2.Text = "OTF Mask2";
            this.checkBox3_OTFMask2.UseVisualStyleBackColor = true;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(100, 212);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(32, 13);
            this.label43.TabIndex = 31;
            this.label43.Text = "Addr:";
            // 
            // textBox3_OTFMask2_Addr
            // 
            this.textBox3_OTFMask2_Addr.Location = new System.Drawing.Point(140, 209);
            this.textBox3_OTFMask2_Addr.Name = "textBox3_OTFMask2_Addr";
            this.textBox3_OTFMask2_Addr.Size = new System.Drawing.Size(90, 20);
            this.textBox3_OTFMask2_Addr.TabIndex = 32;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(250, 212);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(80, 13);
            this.label44.TabIndex = 33;
            this.label44.Text = "Size (bytes):";
            // 
            // textBox3_OTFMask2_Size
            // 
            this.textBox3_OTFMask2_Size.Location = new System.Drawing.Point(375, 209);
            this.textBox3_OTFMask2_Size.Name = "textBox3_OTFMask2_Size";
            this.textBox3_OTFMask2_Size.Size = new System.Drawing.Size(115, 20);
            this.textBox3_OTFMask2_Size.TabIndex = 34;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(10, 10);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(128, 13);
            this.label45.TabIndex = 0;
            this.label45.Text = "Seed (32 bytes, hex):";
            // 
            // richTextBox4_Seed
            // 
            this.richTextBox4_Seed.Location = new System.Drawing.Point(10, 28);
            this.richTextBox4_Seed.Name = "richTextBox4_Seed";
            this.richTextBox4_Seed.Size = new System.Drawing.Size(570, 40);
            this.richTextBox4_Seed.TabIndex = 1;
            this.richTextBox4_Seed.Text = "";
            // 
            // button4_GenKeypair
            // 
            this.button4_GenKeypair.Location = new System.Drawing.Point(600, 28);
            this.button4_GenKeypair.Name = "button4_GenKeypair";
            this.button4_GenKeypair.Size = new System.Drawing.Size(140, 23);
            this.button4_GenKeypair.TabIndex = 2;
            this.button4_GenKeypair.Text = "Generate Keypair";
            this.button4_GenKeypair.UseVisualStyleBackColor = true;
            this.button4_GenKeypair.Click += new System.EventHandler(this.button4_GenKeypair_Click);
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(10, 76);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(68, 13);
            this.label46.TabIndex = 3;
            this.label46.Text = "Public Key:";
            // 
            // richTextBox4_PublicKey
            // 
            this.richTextBox4_PublicKey.Location = new System.Drawing.Point(10, 94);
            this.richTextBox4_PublicKey.Name = "richTextBox4_PublicKey";
            this.richTextBox4_PublicKey.Size = new System.Drawing.Size(570, 40);
            this.richTextBox4_PublicKey.TabIndex = 4;
            this.richTextBox4_PublicKey.Text = "";
            // 
            // button4_SaveKeypair
            // 
            this.button4_SaveKeypair.Location = new System.Drawing.Point(600, 94);
            this.button4_SaveKeypair.Name = "button4_SaveKeypair";
            this.button4_SaveKeypair.Size = new System.Drawing.Size(140, 23);
            this.button4_SaveKeypair.TabIndex = 5;
            this.button4_SaveKeypair.Text = "Save Keypair";
            this.button4_SaveKeypair.UseVisualStyleBackColor = true;
            this.button4_SaveKeypair.Click += new System.EventHandler(this.button4_SaveKeypair_Click);
            // 
            // button4_LoadKeypair
            // 
            this.button4_LoadKeypair.Location = new System.Drawing.Point(600, 123);
            this.button4_LoadKeypair.Name = "button4_LoadKeypair";
            this.button4_LoadKeypair.Size = new System.Drawing.Size(140, 23);
            this.button4_LoadKeypair.TabIndex = 6;
            this.button4_LoadKeypair.Text = "Load Keypair";
            this.button4_LoadKeypair.UseVisualStyleBackColor = true;
            this.button4_LoadKeypair.Click += new System.EventHandler(this.button4_LoadKeypair_Click);
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(10, 142);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(74, 13);
            this.label47.TabIndex = 7;
            this.label47.Text = "Private Key:";
            // 
            // richTextBox4_PrivateKey
            // 
            this.richTextBox4_PrivateKey.Location = new System.Drawing.Point(10, 160);
            this.richTextBox4_PrivateKey.Name = "richTextBox4_PrivateKey";
            this.richTextBox4_PrivateKey.Size = new System.Drawing.Size(570, 55);
            this.richTextBox4_PrivateKey.TabIndex = 8;
            this.richTextBox4_PrivateKey.Text = "";
            // 
            // button4_CalMD5
            // 
            this.button4_CalMD5.Location = new System.Drawing.Point(600, 223);
            this.button4_CalMD5.Name = "button4_CalMD5";
            this.button4_CalMD5.Size = new System.Drawing.Size(140, 23);
            this.button4_CalMD5.TabIndex = 9;
            this.button4_CalMD5.Text = "Public Key MD5";
            this.button4_CalMD5.UseVisualStyleBackColor = true;
            this.button4_CalMD5.Click += new System.EventHandler(this.button4_CalMD5_Click);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(10, 223);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(26, 13);
            this.label48.TabIndex = 10;
            this.label48.Text = "MD5:";
            // 
            // richTextBox4_MD5
            // 
            this.richTextBox4_MD5.Location = new System.Drawing.Point(10, 241);
            this.richTextBox4_MD5.Name = "richTextBox4_MD5";
            this.richTextBox4_MD5.Size = new System.Drawing.Size(570, 25);
            this.richTextBox4_MD5.TabIndex = 11;
            this.richTextBox4_MD5.Text = "";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(10, 276);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(38, 13);
            this.label49.TabIndex = 12;
            this.label49.Text = "Image:";
            // 
            // textBox4_image
            // 
            this.textBox4_image.Location = new System.Drawing.Point(10, 294);
            this.textBox4_image.Name = "textBox4_image";
            this.textBox4_image.Size = new System.Drawing.Size(570, 20);
            this.textBox4_image.TabIndex = 13;
            // 
            // button4_Browse
            // 
            this.button4_Browse.Location = new System.Drawing.Point(600, 292);
            this.button4_Browse.Name = "button4_Browse";
            this.button4_Browse.Size = new System.Drawing.Size(140, 23);
            this.button4_Browse.TabIndex = 14;
            this.button4_Browse.Text = "Browse";
            this.button4_Browse.UseVisualStyleBackColor = true;
            this.button4_Browse.Click += new System.EventHandler(this.button4_Browse_Click);
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(10, 329);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(86, 13);
            this.label50.TabIndex = 15;
            this.label50.Text = "Image Address:";
            // 
            // textBox_SecurityImageAddr
            // 
            this.textBox_SecurityImageAddr.Location = new System.Drawing.Point(100, 326);
            this.textBox_SecurityImageAddr.Name = "textBox_SecurityImageAddr";
            this.textBox_SecurityImageAddr.Size = new System.Drawing.Size(85, 20);
            this.textBox_SecurityImageAddr.TabIndex = 16;
            this.textBox_SecurityImageAddr.Text = "0x08000000";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(205, 329);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(80, 13);
            this.label51.TabIndex = 17;
            this.label51.Text = "Offset (hex):";
            // 
            // textBox4_offset
            // 
            this.textBox4_offset.Location = new System.Drawing.Point(285, 326);
            this.textBox4_offset.Name = "textBox4_offset";
            this.textBox4_offset.Size = new System.Drawing.Size(85, 20);
            this.textBox4_offset.TabIndex = 18;
            this.textBox4_offset.Text = "20";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(390, 329);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(80, 13);
            this.label52.TabIndex = 19;
            this.label52.Text = "Length (hex):";
            // 
            // textBox4_len
            // 
            this.textBox4_len.Location = new System.Drawing.Point(475, 326);
            this.textBox4_len.Name = "textBox4_len";
            this.textBox4_len.Size = new System.Drawing.Size(105, 20);
            this.textBox4_len.TabIndex = 20;
            // 
            // button4_GenSig
            // 
            this.button4_GenSig.Location = new System.Drawing.Point(600, 324);
            this.button4_GenSig.Name = "button4_GenSig";
            this.button4_GenSig.Size = new System.Drawing.Size(140, 23);
            this.button4_GenSig.TabIndex = 21;
            this.button4_GenSig.Text = "Generate Signature";
            this.button4_GenSig.UseVisualStyleBackColor = true;
            this.button4_GenSig.Click += new System.EventHandler(this.button4_GenSig_Click);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(10, 358);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(62, 13);
            this.label53.TabIndex = 22;
            this.label53.Text = "Signature:";
            // 
            // richTextBox4_Sig
            // 
            this.richTextBox4_Sig.Location = new System.Drawing.Point(10, 376);
            this.richTextBox4_Sig.Name = "richTextBox4_Sig";
            this.richTextBox4_Sig.Size = new System.Drawing.Size(570, 55);
            this.richTextBox4_Sig.TabIndex = 23;
            this.richTextBox4_Sig.Text = "";
            // 
            // button4_SaveImage
            // 
            this.button4_SaveImage.Location = new System.Drawing.Point(600, 376);
            this.button4_SaveImage.Name = "button4_SaveImage";
            this.button4_SaveImage.Size = new System.Drawing.Size(140, 23);
            this.button4_SaveImage.TabIndex = 24;
            this.button4_SaveImage.Text = "Save Signed Image";
            this.button4_SaveImage.UseVisualStyleBackColor = true;
            this.button4_SaveImage.Click += new System.EventHandler(this.button4_SaveImage_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";
            // 
            // timer_UpdateTime
            // 
            this.timer_UpdateTime.Interval = 100;
            this.timer_UpdateTime.Tick += new System.EventHandler(this.timer_UpdateTime_Tick);
            // 
            // backgroundWorker_Erase_Read
            // 
            this.backgroundWorker_Erase_Read.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Erase_Read_DoWork);
            this.backgroundWorker_Erase_Read.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Erase_Read_RunWorkerCompleted);
            // 
            // backgroundWorker_Efuse
            // 
            this.backgroundWorker_Efuse.WorkerSupportsCancellation = true;
            this.backgroundWorker_Efuse.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Efuse_DoWork);
            this.backgroundWorker_Efuse.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Efuse_RunWorkerCompleted);
            // 
            // ImageTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(820, 640);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ImageTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ameba ImageTool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImageTool_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage_Download.ResumeLayout(false);
            this.tabPage_Download.PerformLayout();
            this.tabPage_Efuse.ResumeLayout(false);
            this.tabPage_Efuse.PerformLayout();
            this.tabPage_Encrypt.ResumeLayout(false);
            this.tabPage_Encrypt.PerformLayout();
            this.tabPage_Generate.ResumeLayout(false);
            this.tabPage_Generate.PerformLayout();
            this.tabPage_Security.ResumeLayout(false);
            this.tabPage_Security.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox_Flash.ResumeLayout(false);
            this.groupBox_Flash.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_LogicalEfuseTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_PhysicalEfuseTable)).EndInit();
            this.groupBox_EfuseMapFile.ResumeLayout(false);
            this.groupBox_EfuseMapFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage_All.ResumeLayout(false);
            this.tabPage_All.PerformLayout();
            this.tabPage_OTA.ResumeLayout(false);
            this.tabPage_OTA.PerformLayout();
            this.groupBox_AdvSysDataGen.ResumeLayout(false);
            this.groupBox_AdvSysDataGen.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Open;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Save;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SaveAs;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem norFlashStatusRegisterAccessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nandFlashStatusRegisterAccessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nandFlashBadBlockManagementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkSupportedFlashSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ResetAfterDownload;
        private System.Windows.Forms.ToolStripMenuItem rememberFlashProtectionProcessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_Download;
        private System.Windows.Forms.TabPage tabPage_Efuse;
        private System.Windows.Forms.TabPage tabPage_Encrypt;
        private System.Windows.Forms.TabPage tabPage_Generate;
        private System.Windows.Forms.TabPage tabPage_Security;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_COM;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_Baudrate;
        private System.Windows.Forms.Button button_Download;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnEnable;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnImageFile;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnBrowse;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStartAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEndAddr;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnFullErase;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.GroupBox groupBox_Flash;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_FlashStartAddr;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_FlashEndAddr;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_FlashSizeInKB;
        private System.Windows.Forms.Button button_Erase;
        private System.Windows.Forms.Button button_Read;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.RadioButton radioButton_EfuseSelectLogicalMap;
        private System.Windows.Forms.RadioButton radioButton_EfuseSelectPhysicalMap;
        private System.Windows.Forms.DataGridView dataGridView_LogicalEfuseTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumnAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn0;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumn9;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumnA;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumnB;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumnC;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumnD;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumnE;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogicalColumnF;
        private System.Windows.Forms.DataGridView dataGridView_PhysicalEfuseTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumnAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn0;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumn9;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumnA;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumnB;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumnC;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumnD;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumnE;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhysicalColumnF;
        private System.Windows.Forms.Button button_EfuseRead;
        private System.Windows.Forms.Button button_EfuseProgram;
        private System.Windows.Forms.GroupBox groupBox_EfuseMapFile;
        private System.Windows.Forms.TextBox textBox_EfuseMapFile;
        private System.Windows.Forms.Button button_EfuseBrowseMapFile;
        private System.Windows.Forms.Button button_EfuseLoad;
        private System.Windows.Forms.Button button_EfuseSave;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox_EncMode;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox_Key;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox_IV;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox checkBox2_Image1;
        private System.Windows.Forms.TextBox textBox2_Image1;
        private System.Windows.Forms.TextBox textBox2_Addr1;
        private System.Windows.Forms.Button button2_Browse1;
        private System.Windows.Forms.CheckBox checkBox2_Image2;
        private System.Windows.Forms.TextBox textBox2_Image2;
        private System.Windows.Forms.TextBox textBox2_Addr2;
        private System.Windows.Forms.Button button2_Browse2;
        private System.Windows.Forms.CheckBox checkBox2_Image3;
        private System.Windows.Forms.TextBox textBox2_Image3;
        private System.Windows.Forms.TextBox textBox2_Addr3;
        private System.Windows.Forms.Button button2_Browse3;
        private System.Windows.Forms.CheckBox checkBox2_Image4;
        private System.Windows.Forms.TextBox textBox2_Image4;
        private System.Windows.Forms.TextBox textBox2_Addr4;
        private System.Windows.Forms.Button button2_Browse4;
        private System.Windows.Forms.CheckBox checkBox2_Image5;
        private System.Windows.Forms.TextBox textBox2_Image5;
        private System.Windows.Forms.TextBox textBox2_Addr5;
        private System.Windows.Forms.Button button2_Browse5;
        private System.Windows.Forms.Button button_Encrypt;
        private System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox_GenerateType;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.CheckBox checkBox3_Image1;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.TextBox textBox3_Image1;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox textBox3_Addr1;
        private System.Windows.Forms.Button button3_Browse1;
        private System.Windows.Forms.CheckBox checkBox3_Image2;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.TextBox textBox3_Image2;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox textBox3_Addr2;
        private System.Windows.Forms.Button button3_Browse2;
        private System.Windows.Forms.CheckBox checkBox3_Image3;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox textBox3_Image3;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox textBox3_Addr3;
        private System.Windows.Forms.Button button3_Browse3;
        private System.Windows.Forms.CheckBox checkBox3_Image4;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox textBox3_Image4;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox textBox3_Addr4;
        private System.Windows.Forms.Button button3_Browse4;
        private System.Windows.Forms.CheckBox checkBox3_Image5;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox textBox3_Image5;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox textBox3_Addr5;
        private System.Windows.Forms.Button button3_Browse5;
        private System.Windows.Forms.CheckBox checkBox3_Image6;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox textBox3_Image6;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox textBox3_Addr6;
        private System.Windows.Forms.Button button3_Browse6;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox comboBox_FlashSize;
        private System.Windows.Forms.Button button3_Generate;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage_All;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TabPage tabPage_OTA;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox_version;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBox3_SystemPath;
        private System.Windows.Forms.Button button3_LoadSystemData;
        private System.Windows.Forms.Button button3_EditSystemData;
        private System.Windows.Forms.Button button3_SaveSystemData;
        private System.Windows.Forms.Button button3_SaveCalibData;
        private System.Windows.Forms.GroupBox groupBox_AdvSysDataGen;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBox3_OTA2Addr;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox comboBox_BootOption;
        private System.Windows.Forms.CheckBox checkBox3_ForceOption;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox comboBox_TriggerPin;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox comboBox_TriggerPort;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox comboBox_TriggerLevel;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBox3_RDPAddr;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox textBox3_RDPLen;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox comboBox_FlashRxMode;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox comboBox_FlashSpeed;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox comboBox_FlashSize2;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox textBox3_FlashID;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox textBox3_FlashStatus;
        private System.Windows.Forms.CheckBox checkBox3_OTFMask1;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox textBox3_OTFMask1_Addr;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox textBox3_OTFMask1_Size;
        private System.Windows.Forms.CheckBox checkBox3_OTFMask2;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox textBox3_OTFMask2_Addr;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox textBox3_OTFMask2_Size;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.RichTextBox richTextBox4_Seed;
        private System.Windows.Forms.Button button4_GenKeypair;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.RichTextBox richTextBox4_PublicKey;
        private System.Windows.Forms.Button button4_SaveKeypair;
        private System.Windows.Forms.Button button4_LoadKeypair;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.RichTextBox richTextBox4_PrivateKey;
        private System.Windows.Forms.Button button4_CalMD5;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.RichTextBox richTextBox4_MD5;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox textBox4_image;
        private System.Windows.Forms.Button button4_Browse;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox textBox_SecurityImageAddr;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox textBox4_offset;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox textBox4_len;
        private System.Windows.Forms.Button button4_GenSig;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.RichTextBox richTextBox4_Sig;
        private System.Windows.Forms.Button button4_SaveImage;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Timer timer_UpdateTime;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Erase_Read;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Efuse;
    }
}
