using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class EnvironmentForm
    {
        private void InitializeComponent()
        {
            this.gbCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // gbCheckBox
            // 
            this.gbCheckBox.Location = new System.Drawing.Point(12, 12);
            this.gbCheckBox.Name = "gbCheckBox";
            this.gbCheckBox.Size = new System.Drawing.Size(260, 40);
            this.gbCheckBox.Text = "Number the front bars of a tricot project as guide bars, not as layers";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(197, 60);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // EnvironmentForm
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(284, 95);
            this.Controls.Add(this.gbCheckBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnvironmentForm";
            this.Text = "Environment";
            this.ResumeLayout(false);
        }

        private CheckBox gbCheckBox;
        private Button okButton;
    }
}
