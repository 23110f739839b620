using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class ChainlinkGuideBarForm
    {
        private void InitializeComponent()
        {
            this.barLabel = new System.Windows.Forms.Label();
            this.startLabel = new System.Windows.Forms.Label();
            this.startTextBox = new System.Windows.Forms.TextBox();
            this.threadingLabel = new System.Windows.Forms.Label();
            this.addThreadButton = new System.Windows.Forms.Button();
            this.formulaLabel = new System.Windows.Forms.Label();
            this.formulaTextBox = new System.Windows.Forms.TextBox();
            this.noTensionCheckBox = new System.Windows.Forms.CheckBox();
            this.showRunInCheckBox = new System.Windows.Forms.CheckBox();
            this.completeNeedleLabel = new System.Windows.Forms.Label();
            this.completeNeedleTextBox = new System.Windows.Forms.TextBox();
            this.defaultNeedleLabel = new System.Windows.Forms.Label();
            this.autoCalcCheckBox = new System.Windows.Forms.CheckBox();
            this.useLabel = new System.Windows.Forms.Label();
            this.useTextBox = new System.Windows.Forms.TextBox();
            this.beamLabel = new System.Windows.Forms.Label();
            this.beamTextBox = new System.Windows.Forms.TextBox();
            this.totalUseLabel = new System.Windows.Forms.Label();
            this.totalUseTextBox = new System.Windows.Forms.TextBox();
            this.mmPerRackLabel = new System.Windows.Forms.Label();
            this.mmPerRackTextBox = new System.Windows.Forms.TextBox();
            this.mpyLabel = new System.Windows.Forms.Label();
            this.mpyTextBox = new System.Windows.Forms.TextBox();
            this.gpyLabel = new System.Windows.Forms.Label();
            this.gpyTextBox = new System.Windows.Forms.TextBox();
            this.percentLabel = new System.Windows.Forms.Label();
            this.percentTextBox = new System.Windows.Forms.TextBox();
            this.threadGridView = new System.Windows.Forms.DataGridView();
            this.inColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.countColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yarnColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transparentColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.threadGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // barLabel
            // 
            this.barLabel.Location = new System.Drawing.Point(12, 12);
            this.barLabel.Size = new System.Drawing.Size(390, 20);
            this.barLabel.Text = "";
            // 
            // startLabel
            // 
            this.startLabel.Location = new System.Drawing.Point(12, 40);
            this.startLabel.Size = new System.Drawing.Size(95, 20);
            this.startLabel.Text = "Start point";
            // 
            // startTextBox
            // 
            this.startTextBox.Location = new System.Drawing.Point(110, 37);
            this.startTextBox.Name = "startTextBox";
            this.startTextBox.Size = new System.Drawing.Size(80, 21);
            this.startTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.startTextBox_KeyDown);
            // 
            // threadingLabel
            // 
            this.threadingLabel.Location = new System.Drawing.Point(12, 70);
            this.threadingLabel.Size = new System.Drawing.Size(95, 20);
            this.threadingLabel.Text = "Threading";
            // 
            // addThreadButton
            // 
            this.addThreadButton.Location = new System.Drawing.Point(312, 64);
            this.addThreadButton.Name = "addThreadButton";
            this.addThreadButton.Size = new System.Drawing.Size(90, 23);
            this.addThreadButton.Text = "Add Thread";
            this.addThreadButton.Click += new System.EventHandler(this.addThreadButton_Click);
            // 
            // threadGridView
            // 
            this.threadGridView.AllowUserToAddRows = false;
            this.threadGridView.AllowUserToDeleteRows = false;
            this.threadGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.inColumn,
            this.countColumn,
            this.yarnColumn,
            this.transparentColumn});
            this.threadGridView.Location = new System.Drawing.Point(12, 92);
            this.threadGridView.Name = "threadGridView";
            this.threadGridView.RowHeadersVisible = false;
            this.threadGridView.Size = new System.Drawing.Size(390, 138);
            this.threadGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.threadGridView_CellValueChanged);
            this.threadGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.threadGridView_CurrentCellDirtyStateChanged);
            // 
            // inColumn
            // 
            this.inColumn.HeaderText = "In";
            this.inColumn.Name = "inColumn";
            this.inColumn.Width = 90;
            // 
            // countColumn
            // 
            this.countColumn.HeaderText = "Count";
            this.countColumn.Name = "countColumn";
            this.countColumn.ValueType = typeof(string);
            this.countColumn.Width = 90;
            // 
            // yarnColumn
            // 
            this.yarnColumn.HeaderText = "Yarn";
            this.yarnColumn.Name = "yarnColumn";
            this.yarnColumn.ValueType = typeof(string);
            this.yarnColumn.Width = 90;
            // 
            // transparentColumn
            // 
            this.transparentColumn.HeaderText = "Transparent";
            this.transparentColumn.Name = "transparentColumn";
            this.transparentColumn.Width = 90;
            // 
            // formulaLabel
            // 
            this.formulaLabel.Location = new System.Drawing.Point(12, 243);
            this.formulaLabel.Size = new System.Drawing.Size(95, 20);
            this.formulaLabel.Text = "Formula";
            // 
            // formulaTextBox
            // 
            this.formulaTextBox.Location = new System.Drawing.Point(110, 240);
            this.formulaTextBox.Name = "formulaTextBox";
            this.formulaTextBox.Size = new System.Drawing.Size(80, 21);
            this.formulaTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formulaTextBox_KeyDown);
            // 
            // noTensionCheckBox
            // 
            this.noTensionCheckBox.Location = new System.Drawing.Point(200, 240);
            this.noTensionCheckBox.Name = "noTensionCheckBox";
            this.noTensionCheckBox.Size = new System.Drawing.Size(100, 21);
            this.noTensionCheckBox.Text = "No tension";
            this.noTensionCheckBox.CheckedChanged += new System.EventHandler(this.calcCheckBox_CheckedChanged);
            // 
            // showRunInCheckBox
            // 
            this.showRunInCheckBox.Location = new System.Drawing.Point(300, 240);
            this.showRunInCheckBox.Name = "showRunInCheckBox";
            this.showRunInCheckBox.Size = new System.Drawing.Size(100, 21);
            this.showRunInCheckBox.Text = "Show run-in";
            this.showRunInCheckBox.CheckedChanged += new System.EventHandler(this.calcCheckBox_CheckedChanged);
            // 
            // completeNeedleLabel
            // 
            this.completeNeedleLabel.Location = new System.Drawing.Point(12, 273);
            this.completeNeedleLabel.Size = new System.Drawing.Size(95, 20);
            this.completeNeedleLabel.Text = "Complete needle";
            // 
            // completeNeedleTextBox
            // 
            this.completeNeedleTextBox.Location = new System.Drawing.Point(110, 270);
            this.completeNeedleTextBox.Name = "completeNeedleTextBox";
            this.completeNeedleTextBox.Size = new System.Drawing.Size(80, 21);
            this.completeNeedleTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.completeNeedleTextBox_KeyDown);
            // 
            // defaultNeedleLabel
            // 
            this.defaultNeedleLabel.Location = new System.Drawing.Point(200, 273);
            this.defaultNeedleLabel.Size = new System.Drawing.Size(200, 20);
            this.defaultNeedleLabel.Text = "";
            // 
            // autoCalcCheckBox
            // 
            this.autoCalcCheckBox.Location = new System.Drawing.Point(12, 300);
            this.autoCalcCheckBox.Name = "autoCalcCheckBox";
            this.autoCalcCheckBox.Size = new System.Drawing.Size(250, 21);
            this.autoCalcCheckBox.Text = "Auto calculate (all bars)";
            this.autoCalcCheckBox.CheckedChanged += new System.EventHandler(this.autoCalcCheckBox_CheckedChanged);
            // 
            // useLabel
            // 
            this.useLabel.Location = new System.Drawing.Point(12, 333);
            this.useLabel.Size = new System.Drawing.Size(95, 20);
            this.useLabel.Text = "USE";
            // 
            // useTextBox
            // 
            this.useTextBox.Location = new System.Drawing.Point(110, 330);
            this.useTextBox.Name = "useTextBox";
            this.useTextBox.Size = new System.Drawing.Size(80, 21);
            this.useTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.capacityTextBox_KeyDown);
            // 
            // beamLabel
            // 
            this.beamLabel.Location = new System.Drawing.Point(210, 333);
            this.beamLabel.Size = new System.Drawing.Size(95, 20);
            this.beamLabel.Text = "Beam";
            // 
            // beamTextBox
            // 
            this.beamTextBox.Location = new System.Drawing.Point(308, 330);
            this.beamTextBox.Name = "beamTextBox";
            this.beamTextBox.Size = new System.Drawing.Size(80, 21);
            this.beamTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.capacityTextBox_KeyDown);
            // 
            // totalUseLabel
            // 
            this.totalUseLabel.Location = new System.Drawing.Point(12, 361);
            this.totalUseLabel.Size = new System.Drawing.Size(95, 20);
            this.totalUseLabel.Text = "TotalUSE";
            // 
            // totalUseTextBox
            // 
            this.totalUseTextBox.Location = new System.Drawing.Point(110, 358);
            this.totalUseTextBox.Name = "totalUseTextBox";
            this.totalUseTextBox.Size = new System.Drawing.Size(80, 21);
            this.totalUseTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.capacityTextBox_KeyDown);
            // 
            // mmPerRackLabel
            // 
            this.mmPerRackLabel.Location = new System.Drawing.Point(210, 361);
            this.mmPerRackLabel.Size = new System.Drawing.Size(95, 20);
            this.mmPerRackLabel.Text = "MMPerRack";
            // 
            // mmPerRackTextBox
            // 
            this.mmPerRackTextBox.Location = new System.Drawing.Point(308, 358);
            this.mmPerRackTextBox.Name = "mmPerRackTextBox";
            this.mmPerRackTextBox.Size = new System.Drawing.Size(80, 21);
            this.mmPerRackTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.capacityTextBox_KeyDown);
            // 
            // mpyLabel
            // 
            this.mpyLabel.Location = new System.Drawing.Point(12, 389);
            this.mpyLabel.Size = new System.Drawing.Size(95, 20);
            this.mpyLabel.Text = "MPY";
            // 
            // mpyTextBox
            // 
            this.mpyTextBox.Location = new System.Drawing.Point(110, 386);
            this.mpyTextBox.Name = "mpyTextBox";
            this.mpyTextBox.Size = new System.Drawing.Size(80, 21);
            this.mpyTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.capacityTextBox_KeyDown);
            // 
            // gpyLabel
            // 
            this.gpyLabel.Location = new System.Drawing.Point(210, 389);
            this.gpyLabel.Size = new System.Drawing.Size(95, 20);
            this.gpyLabel.Text = "GPY";
            // 
            // gpyTextBox
            // 
            this.gpyTextBox.Location = new System.Drawing.Point(308, 386);
            this.gpyTextBox.Name = "gpyTextBox";
            this.gpyTextBox.Size = new System.Drawing.Size(80, 21);
            this.gpyTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.capacityTextBox_KeyDown);
            // 
            // percentLabel
            // 
            this.percentLabel.Location = new System.Drawing.Point(12, 417);
            this.percentLabel.Size = new System.Drawing.Size(95, 20);
            this.percentLabel.Text = "Percent";
            // 
            // percentTextBox
            // 
            this.percentTextBox.Location = new System.Drawing.Point(110, 414);
            this.percentTextBox.Name = "percentTextBox";
            this.percentTextBox.Size = new System.Drawing.Size(80, 21);
            this.percentTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.capacityTextBox_KeyDown);
            // 
            // ChainlinkGuideBarForm
            // 
            this.ClientSize = new System.Drawing.Size(414, 445);
            this.Controls.Add(this.barLabel);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.startTextBox);
            this.Controls.Add(this.threadingLabel);
            this.Controls.Add(this.addThreadButton);
            this.Controls.Add(this.threadGridView);
            this.Controls.Add(this.formulaLabel);
            this.Controls.Add(this.formulaTextBox);
            this.Controls.Add(this.noTensionCheckBox);
            this.Controls.Add(this.showRunInCheckBox);
            this.Controls.Add(this.completeNeedleLabel);
            this.Controls.Add(this.completeNeedleTextBox);
            this.Controls.Add(this.defaultNeedleLabel);
            this.Controls.Add(this.autoCalcCheckBox);
            this.Controls.Add(this.useLabel);
            this.Controls.Add(this.useTextBox);
            this.Controls.Add(this.beamLabel);
            this.Controls.Add(this.beamTextBox);
            this.Controls.Add(this.totalUseLabel);
            this.Controls.Add(this.totalUseTextBox);
            this.Controls.Add(this.mmPerRackLabel);
            this.Controls.Add(this.mmPerRackTextBox);
            this.Controls.Add(this.mpyLabel);
            this.Controls.Add(this.mpyTextBox);
            this.Controls.Add(this.gpyLabel);
            this.Controls.Add(this.gpyTextBox);
            this.Controls.Add(this.percentLabel);
            this.Controls.Add(this.percentTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "ChainlinkGuideBarForm";
            this.Text = "Guide Bar";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChainlinkGuideBarForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.threadGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label barLabel;
        private Label startLabel;
        private TextBox startTextBox;
        private Label threadingLabel;
        private Button addThreadButton;
        private Label formulaLabel;
        private TextBox formulaTextBox;
        private CheckBox noTensionCheckBox;
        private CheckBox showRunInCheckBox;
        private Label completeNeedleLabel;
        private TextBox completeNeedleTextBox;
        private Label defaultNeedleLabel;
        private CheckBox autoCalcCheckBox;
        private Label useLabel;
        private TextBox useTextBox;
        private Label beamLabel;
        private TextBox beamTextBox;
        private Label totalUseLabel;
        private TextBox totalUseTextBox;
        private Label mmPerRackLabel;
        private TextBox mmPerRackTextBox;
        private Label mpyLabel;
        private TextBox mpyTextBox;
        private Label gpyLabel;
        private TextBox gpyTextBox;
        private Label percentLabel;
        private TextBox percentTextBox;
        private DataGridView threadGridView;
        private DataGridViewCheckBoxColumn inColumn;
        private DataGridViewTextBoxColumn countColumn;
        private DataGridViewTextBoxColumn yarnColumn;
        private DataGridViewCheckBoxColumn transparentColumn;
    }
}
