namespace ImageTool
{
    partial class SystemDataMapForm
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
            this.dataGridView_Map = new System.Windows.Forms.DataGridView();
            this.Addr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Map)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView_Map
            // 
            this.dataGridView_Map.AllowUserToAddRows = false;
            this.dataGridView_Map.AllowUserToDeleteRows = false;
            this.dataGridView_Map.AllowUserToResizeRows = false;
            this.dataGridView_Map.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Map.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Addr});
            this.dataGridView_Map.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Map.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataGridView_Map.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Map.Name = "dataGridView_Map";
            this.dataGridView_Map.RowHeadersVisible = false;
            this.dataGridView_Map.RowTemplate.Height = 20;
            this.dataGridView_Map.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView_Map.Size = new System.Drawing.Size(596, 500);
            this.dataGridView_Map.TabIndex = 0;
            this.dataGridView_Map.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Map_CellEndEdit);
            this.dataGridView_Map.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Map_CellValueChanged);
            // 
            // Addr
            // 
            this.Addr.HeaderText = "Addr";
            this.Addr.Name = "Addr";
            this.Addr.ReadOnly = true;
            this.Addr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Addr.Width = 90;
            // 
            // SystemDataMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 500);
            this.Controls.Add(this.dataGridView_Map);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemDataMapForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "System Data";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Map)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView_Map;
        private System.Windows.Forms.DataGridViewTextBoxColumn Addr;
    }
}
