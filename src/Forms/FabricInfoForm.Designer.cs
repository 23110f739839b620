using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class FabricInfoForm
    {
        private void InitializeComponent()
        {
            this.fabricNameLabel = new System.Windows.Forms.Label();
            this.fabricNameTextBox = new System.Windows.Forms.TextBox();
            this.codeLabel = new System.Windows.Forms.Label();
            this.codeTextBox = new System.Windows.Forms.TextBox();
            this.departmentLabel = new System.Windows.Forms.Label();
            this.departmentTextBox = new System.Windows.Forms.TextBox();
            this.dateLabel = new System.Windows.Forms.Label();
            this.dateTextBox = new System.Windows.Forms.TextBox();
            this.testWeightLabel = new System.Windows.Forms.Label();
            this.testWeightTextBox = new System.Windows.Forms.TextBox();
            this.testWidthLabel = new System.Windows.Forms.Label();
            this.testWidthTextBox = new System.Windows.Forms.TextBox();
            this.testHeightLabel = new System.Windows.Forms.Label();
            this.testHeightTextBox = new System.Windows.Forms.TextBox();
            this.cutYardLabel = new System.Windows.Forms.Label();
            this.cutYardTextBox = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.machineNameLabel = new System.Windows.Forms.Label();
            this.machineNameTextBox = new System.Windows.Forms.TextBox();
            this.runtimeLabel = new System.Windows.Forms.Label();
            this.runtimeTextBox = new System.Windows.Forms.TextBox();
            this.efficiencyLabel = new System.Windows.Forms.Label();
            this.efficiencyTextBox = new System.Windows.Forms.TextBox();
            this.rpmLabel = new System.Windows.Forms.Label();
            this.rpmTextBox = new System.Windows.Forms.TextBox();
            this.quantityLabel = new System.Windows.Forms.Label();
            this.quantityTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fabricNameLabel
            // 
            this.fabricNameLabel.Location = new System.Drawing.Point(12, 15);
            this.fabricNameLabel.Size = new System.Drawing.Size(90, 20);
            this.fabricNameLabel.Text = "Name";
            // 
            // fabricNameTextBox
            // 
            this.fabricNameTextBox.Location = new System.Drawing.Point(105, 12);
            this.fabricNameTextBox.Name = "fabricNameTextBox";
            this.fabricNameTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // codeLabel
            // 
            this.codeLabel.Location = new System.Drawing.Point(12, 45);
            this.codeLabel.Size = new System.Drawing.Size(90, 20);
            this.codeLabel.Text = "Code";
            // 
            // codeTextBox
            // 
            this.codeTextBox.Location = new System.Drawing.Point(105, 42);
            this.codeTextBox.Name = "codeTextBox";
            this.codeTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // departmentLabel
            // 
            this.departmentLabel.Location = new System.Drawing.Point(12, 75);
            this.departmentLabel.Size = new System.Drawing.Size(90, 20);
            this.departmentLabel.Text = "Department";
            // 
            // departmentTextBox
            // 
            this.departmentTextBox.Location = new System.Drawing.Point(105, 72);
            this.departmentTextBox.Name = "departmentTextBox";
            this.departmentTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // dateLabel
            // 
            this.dateLabel.Location = new System.Drawing.Point(12, 105);
            this.dateLabel.Size = new System.Drawing.Size(90, 20);
            this.dateLabel.Text = "Date";
            // 
            // dateTextBox
            // 
            this.dateTextBox.Location = new System.Drawing.Point(105, 102);
            this.dateTextBox.Name = "dateTextBox";
            this.dateTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // testWeightLabel
            // 
            this.testWeightLabel.Location = new System.Drawing.Point(12, 135);
            this.testWeightLabel.Size = new System.Drawing.Size(90, 20);
            this.testWeightLabel.Text = "Test weight";
            // 
            // testWeightTextBox
            // 
            this.testWeightTextBox.Location = new System.Drawing.Point(105, 132);
            this.testWeightTextBox.Name = "testWeightTextBox";
            this.testWeightTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // testWidthLabel
            // 
            this.testWidthLabel.Location = new System.Drawing.Point(12, 165);
            this.testWidthLabel.Size = new System.Drawing.Size(90, 20);
            this.testWidthLabel.Text = "Test width";
            // 
            // testWidthTextBox
            // 
            this.testWidthTextBox.Location = new System.Drawing.Point(105, 162);
            this.testWidthTextBox.Name = "testWidthTextBox";
            this.testWidthTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // testHeightLabel
            // 
            this.testHeightLabel.Location = new System.Drawing.Point(12, 195);
            this.testHeightLabel.Size = new System.Drawing.Size(90, 20);
            this.testHeightLabel.Text = "Test height";
            // 
            // testHeightTextBox
            // 
            this.testHeightTextBox.Location = new System.Drawing.Point(105, 192);
            this.testHeightTextBox.Name = "testHeightTextBox";
            this.testHeightTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // cutYardLabel
            // 
            this.cutYardLabel.Location = new System.Drawing.Point(12, 225);
            this.cutYardLabel.Size = new System.Drawing.Size(90, 20);
            this.cutYardLabel.Text = "Cut yard";
            // 
            // cutYardTextBox
            // 
            this.cutYardTextBox.Location = new System.Drawing.Point(105, 222);
            this.cutYardTextBox.Name = "cutYardTextBox";
            this.cutYardTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 255);
            this.descriptionLabel.Size = new System.Drawing.Size(90, 20);
            this.descriptionLabel.Text = "Description";
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Location = new System.Drawing.Point(105, 252);
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // machineNameLabel
            // 
            this.machineNameLabel.Location = new System.Drawing.Point(250, 15);
            this.machineNameLabel.Size = new System.Drawing.Size(90, 20);
            this.machineNameLabel.Text = "Machine";
            // 
            // machineNameTextBox
            // 
            this.machineNameTextBox.Location = new System.Drawing.Point(343, 12);
            this.machineNameTextBox.Name = "machineNameTextBox";
            this.machineNameTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // runtimeLabel
            // 
            this.runtimeLabel.Location = new System.Drawing.Point(250, 45);
            this.runtimeLabel.Size = new System.Drawing.Size(90, 20);
            this.runtimeLabel.Text = "Runtime";
            // 
            // runtimeTextBox
            // 
            this.runtimeTextBox.Location = new System.Drawing.Point(343, 42);
            this.runtimeTextBox.Name = "runtimeTextBox";
            this.runtimeTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // efficiencyLabel
            // 
            this.efficiencyLabel.Location = new System.Drawing.Point(250, 75);
            this.efficiencyLabel.Size = new System.Drawing.Size(90, 20);
            this.efficiencyLabel.Text = "Efficiency";
            // 
            // efficiencyTextBox
            // 
            this.efficiencyTextBox.Location = new System.Drawing.Point(343, 72);
            this.efficiencyTextBox.Name = "efficiencyTextBox";
            this.efficiencyTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // rpmLabel
            // 
            this.rpmLabel.Location = new System.Drawing.Point(250, 105);
            this.rpmLabel.Size = new System.Drawing.Size(90, 20);
            this.rpmLabel.Text = "RPM";
            // 
            // rpmTextBox
            // 
            this.rpmTextBox.Location = new System.Drawing.Point(343, 102);
            this.rpmTextBox.Name = "rpmTextBox";
            this.rpmTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // quantityLabel
            // 
            this.quantityLabel.Location = new System.Drawing.Point(250, 135);
            this.quantityLabel.Size = new System.Drawing.Size(90, 20);
            this.quantityLabel.Text = "Quantity";
            // 
            // quantityTextBox
            // 
            this.quantityTextBox.Location = new System.Drawing.Point(343, 132);
            this.quantityTextBox.Name = "quantityTextBox";
            this.quantityTextBox.Size = new System.Drawing.Size(120, 21);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(307, 280);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(388, 280);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // FabricInfoForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(475, 315);
            this.Controls.Add(this.fabricNameLabel);
            this.Controls.Add(this.fabricNameTextBox);
            this.Controls.Add(this.codeLabel);
            this.Controls.Add(this.codeTextBox);
            this.Controls.Add(this.departmentLabel);
            this.Controls.Add(this.departmentTextBox);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.dateTextBox);
            this.Controls.Add(this.testWeightLabel);
            this.Controls.Add(this.testWeightTextBox);
            this.Controls.Add(this.testWidthLabel);
            this.Controls.Add(this.testWidthTextBox);
            this.Controls.Add(this.testHeightLabel);
            this.Controls.Add(this.testHeightTextBox);
            this.Controls.Add(this.cutYardLabel);
            this.Controls.Add(this.cutYardTextBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.machineNameLabel);
            this.Controls.Add(this.machineNameTextBox);
            this.Controls.Add(this.runtimeLabel);
            this.Controls.Add(this.runtimeTextBox);
            this.Controls.Add(this.efficiencyLabel);
            this.Controls.Add(this.efficiencyTextBox);
            this.Controls.Add(this.rpmLabel);
            this.Controls.Add(this.rpmTextBox);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FabricInfoForm";
            this.Text = "Property";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label fabricNameLabel;
        private TextBox fabricNameTextBox;
        private Label codeLabel;
        private TextBox codeTextBox;
        private Label departmentLabel;
        private TextBox departmentTextBox;
        private Label dateLabel;
        private TextBox dateTextBox;
        private Label testWeightLabel;
        private TextBox testWeightTextBox;
        private Label testWidthLabel;
        private TextBox testWidthTextBox;
        private Label testHeightLabel;
        private TextBox testHeightTextBox;
        private Label cutYardLabel;
        private TextBox cutYardTextBox;
        private Label descriptionLabel;
        private TextBox descriptionTextBox;
        private Label machineNameLabel;
        private TextBox machineNameTextBox;
        private Label runtimeLabel;
        private TextBox runtimeTextBox;
        private Label efficiencyLabel;
        private TextBox efficiencyTextBox;
        private Label rpmLabel;
        private TextBox rpmTextBox;
        private Label quantityLabel;
        private TextBox quantityTextBox;
        private Button okButton;
        private Button cancelButton;
    }
}
