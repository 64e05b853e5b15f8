using System;
using System.Windows.Forms;
namespace ImageTool
{
    /// <summary>
    /// Modeless hex table that edits a byte buffer (the system data) in place
    /// </summary>
    public partial class SystemDataMapForm : Form
    {
        private const int BytesPerRow = 16;

        private byte[] mBuffer = new byte[0];
        private uint mBaseAddr;
        private bool mUpdating;

        /// <summary>
        /// Creates an empty table
        /// </summary>
        public SystemDataMapForm()
        {
            InitializeComponent();
            for (int i = 0; i < BytesPerRow; i++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = string.Format("{0:X}", i);
                column.HeaderText = column.Name;
                column.MaxInputLength = 2;
                column.Width = 30;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridView_Map.Columns.Add(column);
            }
        }

        /// <summary>
        /// Sets the buffer to show; edits are written into this same array
        /// </summary>
        public void SetMemoryBuffer(byte[] buf)
        {
            mBuffer = buf ?? new byte[0];
            FillTable();
        }

        /// <summary>
        /// Sets the address shown for the first byte of the buffer
        /// </summary>
        public void SetBaseAddr(uint addr)
        {
            mBaseAddr = addr;
            FillTable();
        }

        /// <summary>
        /// Sets the form that owns this table
        /// </summary>
        public void SetParentForm(Form parent)
        {
            Owner = parent;
        }

        private void FillTable()
        {
            mUpdating = true;
            dataGridView_Map.Rows.Clear();
            for (int offset = 0; offset < mBuffer.Length; offset += BytesPerRow)
            {
                DataGridViewRow row = dataGridView_Map.Rows[dataGridView_Map.Rows.Add()];
                row.Cells[0].Value = string.Format("0x{0:X8}", mBaseAddr + (uint)offset);
                for (int i = 0; i < BytesPerRow; i++)
                {
                    if (offset + i < mBuffer.Length)
                    {
                        row.Cells[i + 1].Value = mBuffer[offset + i].ToString("X2");
                    }
                    else
                    {
                        row.Cells[i + 1].ReadOnly = true;
                    }
                }
            }
            mUpdating = false;
        }

        /* Index into the buffer of a hex cell, or -1 */
        private int GetBufferIndex(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || columnIndex < 1)
            {
                return -1;
            }
            int index = rowIndex * BytesPerRow + columnIndex - 1;
            return index < mBuffer.Length ? index : -1;
        }

        private void ShowBufferValue(int rowIndex, int columnIndex)
        {
            int index = GetBufferIndex(rowIndex, columnIndex);
            if (index >= 0)
            {
                mUpdating = true;
                dataGridView_Map.Rows[rowIndex].Cells[columnIndex].Value = mBuffer[index].ToString("X2");
                mUpdating = false;
            }
        }

        private void dataGridView_Map_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int index = GetBufferIndex(e.RowIndex, e.ColumnIndex);
            if (mUpdating || index < 0)
            {
                return;
            }

            try
            {
                mBuffer[index] = Convert.ToByte(Convert.ToString(dataGridView_Map.Rows[e.RowIndex].Cells[e.ColumnIndex].Value).Trim(), 16);
            }
            catch (Exception)
            { /* Invalid value: put back the buffer's value, after the edit ends if editing */
                if (!dataGridView_Map.IsCurrentCellInEditMode)
                {
                    ShowBufferValue(e.RowIndex, e.ColumnIndex);
                }
            }
        }

        private void dataGridView_Map_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        { /* Show the value as stored, in two hex digits */
            ShowBufferValue(e.RowIndex, e.ColumnIndex);
        }
    }
}
