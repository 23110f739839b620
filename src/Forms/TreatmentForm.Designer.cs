using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class TreatmentForm
    {
        private void InitializeComponent()
        {
            this.treatmentGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.treatmentGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // treatmentGridView
            // 
            this.treatmentGridView.AllowUserToAddRows = false;
            this.treatmentGridView.AllowUserToDeleteRows = false;
            this.treatmentGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treatmentGridView.Name = "treatmentGridView";
            this.treatmentGridView.RowHeadersWidth = 60;
            this.treatmentGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.treatmentGridView_CellClick);
            // 
            // TreatmentForm
            // 
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.treatmentGridView);
            this.Name = "TreatmentForm";
            this.Text = "Treatment";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TreatmentForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.treatmentGridView)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView treatmentGridView;
    }
}
