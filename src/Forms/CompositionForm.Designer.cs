using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class CompositionForm
    {
        private void InitializeComponent()
        {
            this.materialColumn = new System.Windows.Forms.ColumnHeader();
            this.percentColumn = new System.Windows.Forms.ColumnHeader();
            this.compositionListView = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // compositionListView
            // 
            this.compositionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.materialColumn,
            this.percentColumn});
            this.compositionListView.Name = "compositionListView";
            this.compositionListView.FullRowSelect = true;
            this.compositionListView.Location = new System.Drawing.Point(12, 12);
            this.compositionListView.Size = new System.Drawing.Size(260, 150);
            this.compositionListView.View = System.Windows.Forms.View.Details;
            // 
            // materialColumn
            // 
            this.materialColumn.Text = "Material";
            this.materialColumn.Width = 150;
            // 
            // percentColumn
            // 
            this.percentColumn.Text = "Percent";
            this.percentColumn.Width = 100;
            // 
            // CompositionForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 174);
            this.Controls.Add(this.compositionListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompositionForm";
            this.Text = "Composition";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ColumnHeader materialColumn;
        private ColumnHeader percentColumn;
        private ListView compositionListView;
    }
}
