using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class YarnListForm
    {
        private void InitializeComponent()
        {
            this.yarnGridView = new System.Windows.Forms.DataGridView();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.makerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.thicknessColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.filamentsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contractionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reflectionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transparencyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.materialColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.typeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.costColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addButton = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.yarnGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // yarnGridView
            // 
            this.yarnGridView.AllowUserToAddRows = false;
            this.yarnGridView.AllowUserToDeleteRows = false;
            this.yarnGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.codeColumn,
            this.makerColumn,
            this.thicknessColumn,
            this.filamentsColumn,
            this.colorColumn,
            this.contractionColumn,
            this.reflectionColumn,
            this.transparencyColumn,
            this.materialColumn,
            this.typeColumn,
            this.costColumn,
            this.dateColumn});
            this.yarnGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.yarnGridView.Name = "yarnGridView";
            this.yarnGridView.RowHeadersWidth = 30;
            this.yarnGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.yarnGridView_CellClick);
            this.yarnGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.yarnGridView_CellValueChanged);
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = "Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.Width = 100;
            // 
            // codeColumn
            // 
            this.codeColumn.HeaderText = "Code";
            this.codeColumn.Name = "codeColumn";
            this.codeColumn.Width = 70;
            // 
            // makerColumn
            // 
            this.makerColumn.HeaderText = "Maker";
            this.makerColumn.Name = "makerColumn";
            this.makerColumn.Width = 80;
            // 
            // thicknessColumn
            // 
            this.thicknessColumn.HeaderText = "Thickness (denier)";
            this.thicknessColumn.Name = "thicknessColumn";
            this.thicknessColumn.Width = 70;
            // 
            // filamentsColumn
            // 
            this.filamentsColumn.HeaderText = "Filaments";
            this.filamentsColumn.Name = "filamentsColumn";
            this.filamentsColumn.Width = 65;
            // 
            // colorColumn
            // 
            this.colorColumn.HeaderText = "Color";
            this.colorColumn.Name = "colorColumn";
            this.colorColumn.ReadOnly = true;
            this.colorColumn.Width = 50;
            // 
            // contractionColumn
            // 
            this.contractionColumn.HeaderText = "Contraction";
            this.contractionColumn.Name = "contractionColumn";
            this.contractionColumn.Width = 70;
            // 
            // reflectionColumn
            // 
            this.reflectionColumn.HeaderText = "Reflection";
            this.reflectionColumn.Name = "reflectionColumn";
            this.reflectionColumn.Width = 70;
            // 
            // transparencyColumn
            // 
            this.transparencyColumn.HeaderText = "Transparency";
            this.transparencyColumn.Name = "transparencyColumn";
            this.transparencyColumn.Width = 80;
            // 
            // materialColumn
            // 
            this.materialColumn.HeaderText = "Material";
            this.materialColumn.Name = "materialColumn";
            this.materialColumn.Width = 100;
            // 
            // typeColumn
            // 
            this.typeColumn.HeaderText = "Type";
            this.typeColumn.Name = "typeColumn";
            this.typeColumn.Width = 110;
            // 
            // costColumn
            // 
            this.costColumn.HeaderText = "Cost";
            this.costColumn.Name = "costColumn";
            this.costColumn.Width = 60;
            // 
            // dateColumn
            // 
            this.dateColumn.HeaderText = "Commit Date";
            this.dateColumn.Name = "dateColumn";
            this.dateColumn.Width = 80;
            // 
            // addButton
            // 
            this.addButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(1044, 25);
            this.addButton.Text = "Add Yarn";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // YarnListForm
            // 
            this.ClientSize = new System.Drawing.Size(1044, 220);
            this.Controls.Add(this.yarnGridView);
            this.Controls.Add(this.addButton);
            this.Name = "YarnListForm";
            this.Text = "Yarn List";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.YarnListForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.yarnGridView)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView yarnGridView;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn codeColumn;
        private DataGridViewTextBoxColumn makerColumn;
        private DataGridViewTextBoxColumn thicknessColumn;
        private DataGridViewTextBoxColumn filamentsColumn;
        private DataGridViewTextBoxColumn colorColumn;
        private DataGridViewTextBoxColumn contractionColumn;
        private DataGridViewTextBoxColumn reflectionColumn;
        private DataGridViewTextBoxColumn transparencyColumn;
        private DataGridViewComboBoxColumn materialColumn;
        private DataGridViewComboBoxColumn typeColumn;
        private DataGridViewTextBoxColumn costColumn;
        private DataGridViewTextBoxColumn dateColumn;
        private Button addButton;
        private ColorDialog colorDialog;
    }
}
