using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class ChainlinkDesignForm
    {
        private void InitializeComponent()
        {
            this.lappingGridView = new System.Windows.Forms.DataGridView();
            this.courseColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.x1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.x2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.lappingGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // lappingGridView
            // 
            this.lappingGridView.AllowUserToAddRows = false;
            this.lappingGridView.AllowUserToDeleteRows = false;
            this.lappingGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.courseColumn,
            this.x1Column,
            this.x2Column,
            this.yColumn});
            this.lappingGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lappingGridView.Name = "lappingGridView";
            this.lappingGridView.RowHeadersVisible = false;
            this.lappingGridView.VirtualMode = true;
            this.lappingGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.lappingGridView_CellValueNeeded);
            this.lappingGridView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.lappingGridView_CellValuePushed);
            this.lappingGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.lappingGridView_DataError);
            // 
            // courseColumn
            // 
            this.courseColumn.HeaderText = "Course";
            this.courseColumn.Name = "courseColumn";
            this.courseColumn.ReadOnly = true;
            this.courseColumn.Width = 60;
            // 
            // x1Column
            // 
            this.x1Column.HeaderText = "X1";
            this.x1Column.Name = "x1Column";
            this.x1Column.ValueType = typeof(int);
            this.x1Column.Width = 60;
            // 
            // x2Column
            // 
            this.x2Column.HeaderText = "X2";
            this.x2Column.Name = "x2Column";
            this.x2Column.ValueType = typeof(int);
            this.x2Column.Width = 60;
            // 
            // yColumn
            // 
            this.yColumn.HeaderText = "Y";
            this.yColumn.Name = "yColumn";
            this.yColumn.ValueType = typeof(int);
            this.yColumn.Width = 60;
            // 
            // ChainlinkDesignForm
            // 
            this.ClientSize = new System.Drawing.Size(260, 400);
            this.Controls.Add(this.lappingGridView);
            this.Name = "ChainlinkDesignForm";
            this.Text = "Design";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChainlinkDesignForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.lappingGridView)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView lappingGridView;
        private DataGridViewTextBoxColumn courseColumn;
        private DataGridViewTextBoxColumn x1Column;
        private DataGridViewTextBoxColumn x2Column;
        private DataGridViewTextBoxColumn yColumn;
    }
}
