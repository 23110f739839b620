using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class InitiativeForm
    {
        private void InitializeComponent()
        {
            this.typeLabel = new System.Windows.Forms.Label();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.courseLabel = new System.Windows.Forms.Label();
            this.courseTextBox = new System.Windows.Forms.TextBox();
            this.wpiLabel = new System.Windows.Forms.Label();
            this.wpiTextBox = new System.Windows.Forms.TextBox();
            this.cpcLabel = new System.Windows.Forms.Label();
            this.cpcTextBox = new System.Windows.Forms.TextBox();
            this.widthLabel = new System.Windows.Forms.Label();
            this.widthTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // typeLabel
            // 
            this.typeLabel.Location = new System.Drawing.Point(12, 15);
            this.typeLabel.Size = new System.Drawing.Size(80, 20);
            this.typeLabel.Text = "Type";
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.Items.AddRange(new object[] { "Tricot", "Double Raschel", "Raschel Jacquard" });
            this.typeComboBox.Location = new System.Drawing.Point(100, 12);
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.Size = new System.Drawing.Size(150, 20);
            // 
            // courseLabel
            // 
            this.courseLabel.Location = new System.Drawing.Point(12, 45);
            this.courseLabel.Size = new System.Drawing.Size(80, 20);
            this.courseLabel.Text = "Course";
            // 
            // courseTextBox
            // 
            this.courseTextBox.Location = new System.Drawing.Point(100, 42);
            this.courseTextBox.MaxLength = 5;
            this.courseTextBox.Name = "courseTextBox";
            this.courseTextBox.Size = new System.Drawing.Size(150, 21);
            // 
            // wpiLabel
            // 
            this.wpiLabel.Location = new System.Drawing.Point(12, 75);
            this.wpiLabel.Size = new System.Drawing.Size(80, 20);
            this.wpiLabel.Text = "WPI";
            // 
            // wpiTextBox
            // 
            this.wpiTextBox.Location = new System.Drawing.Point(100, 72);
            this.wpiTextBox.Name = "wpiTextBox";
            this.wpiTextBox.Size = new System.Drawing.Size(150, 21);
            // 
            // cpcLabel
            // 
            this.cpcLabel.Location = new System.Drawing.Point(12, 105);
            this.cpcLabel.Size = new System.Drawing.Size(80, 20);
            this.cpcLabel.Text = "CPC";
            // 
            // cpcTextBox
            // 
            this.cpcTextBox.Location = new System.Drawing.Point(100, 102);
            this.cpcTextBox.Name = "cpcTextBox";
            this.cpcTextBox.Size = new System.Drawing.Size(150, 21);
            // 
            // widthLabel
            // 
            this.widthLabel.Location = new System.Drawing.Point(12, 135);
            this.widthLabel.Size = new System.Drawing.Size(80, 20);
            this.widthLabel.Text = "Width";
            // 
            // widthTextBox
            // 
            this.widthTextBox.Location = new System.Drawing.Point(100, 132);
            this.widthTextBox.Name = "widthTextBox";
            this.widthTextBox.Size = new System.Drawing.Size(150, 21);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(94, 170);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(175, 170);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // InitiativeForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(264, 205);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.typeComboBox);
            this.Controls.Add(this.courseLabel);
            this.Controls.Add(this.courseTextBox);
            this.Controls.Add(this.wpiLabel);
            this.Controls.Add(this.wpiTextBox);
            this.Controls.Add(this.cpcLabel);
            this.Controls.Add(this.cpcTextBox);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.widthTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InitiativeForm";
            this.Text = "New Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label typeLabel;
        private ComboBox typeComboBox;
        private Label courseLabel;
        private TextBox courseTextBox;
        private Label wpiLabel;
        private TextBox wpiTextBox;
        private Label cpcLabel;
        private TextBox cpcTextBox;
        private Label widthLabel;
        private TextBox widthTextBox;
        private Button okButton;
        private Button cancelButton;
    }
}
