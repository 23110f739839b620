using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class PaymentsForm
    {
        private void InitializeComponent()
        {
            this.exchangerateLabel = new System.Windows.Forms.Label();
            this.exchangerateTextBox = new System.Windows.Forms.TextBox();
            this.workday_per_monthLabel = new System.Windows.Forms.Label();
            this.workday_per_monthTextBox = new System.Windows.Forms.TextBox();
            this.itemLabel = new System.Windows.Forms.Label();
            this.item01TextBox = new System.Windows.Forms.TextBox();
            this.value01TextBox = new System.Windows.Forms.TextBox();
            this.item02TextBox = new System.Windows.Forms.TextBox();
            this.value02TextBox = new System.Windows.Forms.TextBox();
            this.item03TextBox = new System.Windows.Forms.TextBox();
            this.value03TextBox = new System.Windows.Forms.TextBox();
            this.item04TextBox = new System.Windows.Forms.TextBox();
            this.value04TextBox = new System.Windows.Forms.TextBox();
            this.item05TextBox = new System.Windows.Forms.TextBox();
            this.value05TextBox = new System.Windows.Forms.TextBox();
            this.item06TextBox = new System.Windows.Forms.TextBox();
            this.value06TextBox = new System.Windows.Forms.TextBox();
            this.item07TextBox = new System.Windows.Forms.TextBox();
            this.value07TextBox = new System.Windows.Forms.TextBox();
            this.polylossLabel = new System.Windows.Forms.Label();
            this.polylossTextBox = new System.Windows.Forms.TextBox();
            this.spanlossLabel = new System.Windows.Forms.Label();
            this.spanlossTextBox = new System.Windows.Forms.TextBox();
            this.nylonlossLabel = new System.Windows.Forms.Label();
            this.nylonlossTextBox = new System.Windows.Forms.TextBox();
            this.polytreatmentlossLabel = new System.Windows.Forms.Label();
            this.polytreatmentlossTextBox = new System.Windows.Forms.TextBox();
            this.spantreatmentlossLabel = new System.Windows.Forms.Label();
            this.spantreatmentlossTextBox = new System.Windows.Forms.TextBox();
            this.nylontreatmentlossLabel = new System.Windows.Forms.Label();
            this.nylontreatmentlossTextBox = new System.Windows.Forms.TextBox();
            this.capaLabel = new System.Windows.Forms.Label();
            this.capaTextBox = new System.Windows.Forms.TextBox();
            this.machinecountLabel = new System.Windows.Forms.Label();
            this.machinecountTextBox = new System.Windows.Forms.TextBox();
            this.cmt_per_machineLabel = new System.Windows.Forms.Label();
            this.cmt_per_machineTextBox = new System.Windows.Forms.TextBox();
            this.rawlossLabel = new System.Windows.Forms.Label();
            this.rawlossTextBox = new System.Windows.Forms.TextBox();
            this.rawmarginLabel = new System.Windows.Forms.Label();
            this.rawmarginTextBox = new System.Windows.Forms.TextBox();
            this.treatmentcostLabel = new System.Windows.Forms.Label();
            this.treatmentcostTextBox = new System.Windows.Forms.TextBox();
            this.treatmentlossLabel = new System.Windows.Forms.Label();
            this.treatmentlossTextBox = new System.Windows.Forms.TextBox();
            this.treatmentmarginLabel = new System.Windows.Forms.Label();
            this.treatmentmarginTextBox = new System.Windows.Forms.TextBox();
            this.totalCostLabel = new System.Windows.Forms.Label();
            this.applyButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.openButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // exchangerateLabel
            // 
            this.exchangerateLabel.Location = new System.Drawing.Point(12, 15);
            this.exchangerateLabel.Size = new System.Drawing.Size(100, 20);
            this.exchangerateLabel.Text = "Exchange rate";
            // 
            // exchangerateTextBox
            // 
            this.exchangerateTextBox.Location = new System.Drawing.Point(115, 12);
            this.exchangerateTextBox.Name = "exchangerateTextBox";
            this.exchangerateTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // workday_per_monthLabel
            // 
            this.workday_per_monthLabel.Location = new System.Drawing.Point(12, 45);
            this.workday_per_monthLabel.Size = new System.Drawing.Size(100, 20);
            this.workday_per_monthLabel.Text = "Workdays/month";
            // 
            // workday_per_monthTextBox
            // 
            this.workday_per_monthTextBox.Location = new System.Drawing.Point(115, 42);
            this.workday_per_monthTextBox.Name = "workday_per_monthTextBox";
            this.workday_per_monthTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // itemLabel
            // 
            this.itemLabel.Location = new System.Drawing.Point(12, 75);
            this.itemLabel.Size = new System.Drawing.Size(100, 20);
            this.itemLabel.Text = "Items";
            // 
            // item01TextBox
            // 
            this.item01TextBox.Location = new System.Drawing.Point(12, 98);
            this.item01TextBox.Name = "item01TextBox";
            this.item01TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // value01TextBox
            // 
            this.value01TextBox.Location = new System.Drawing.Point(197, 98);
            this.value01TextBox.Name = "value01TextBox";
            this.value01TextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // item02TextBox
            // 
            this.item02TextBox.Location = new System.Drawing.Point(12, 128);
            this.item02TextBox.Name = "item02TextBox";
            this.item02TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // value02TextBox
            // 
            this.value02TextBox.Location = new System.Drawing.Point(197, 128);
            this.value02TextBox.Name = "value02TextBox";
            this.value02TextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // item03TextBox
            // 
            this.item03TextBox.Location = new System.Drawing.Point(12, 158);
            this.item03TextBox.Name = "item03TextBox";
            this.item03TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // value03TextBox
            // 
            this.value03TextBox.Location = new System.Drawing.Point(197, 158);
            this.value03TextBox.Name = "value03TextBox";
            this.value03TextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // item04TextBox
            // 
            this.item04TextBox.Location = new System.Drawing.Point(12, 188);
            this.item04TextBox.Name = "item04TextBox";
            this.item04TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // value04TextBox
            // 
            this.value04TextBox.Location = new System.Drawing.Point(197, 188);
            this.value04TextBox.Name = "value04TextBox";
            this.value04TextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // item05TextBox
            // 
            this.item05TextBox.Location = new System.Drawing.Point(12, 218);
            this.item05TextBox.Name = "item05TextBox";
            this.item05TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // value05TextBox
            // 
            this.value05TextBox.Location = new System.Drawing.Point(197, 218);
            this.value05TextBox.Name = "value05TextBox";
            this.value05TextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // item06TextBox
            // 
            this.item06TextBox.Location = new System.Drawing.Point(12, 248);
            this.item06TextBox.Name = "item06TextBox";
            this.item06TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // value06TextBox
            // 
            this.value06TextBox.Location = new System.Drawing.Point(197, 248);
            this.value06TextBox.Name = "value06TextBox";
            this.value06TextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // item07TextBox
            // 
            this.item07TextBox.Location = new System.Drawing.Point(12, 278);
            this.item07TextBox.Name = "item07TextBox";
            this.item07TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // value07TextBox
            // 
            this.value07TextBox.Location = new System.Drawing.Point(197, 278);
            this.value07TextBox.Name = "value07TextBox";
            this.value07TextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // polylossLabel
            // 
            this.polylossLabel.Location = new System.Drawing.Point(300, 15);
            this.polylossLabel.Size = new System.Drawing.Size(110, 20);
            this.polylossLabel.Text = "Poly loss";
            // 
            // polylossTextBox
            // 
            this.polylossTextBox.Location = new System.Drawing.Point(413, 12);
            this.polylossTextBox.Name = "polylossTextBox";
            this.polylossTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // spanlossLabel
            // 
            this.spanlossLabel.Location = new System.Drawing.Point(300, 45);
            this.spanlossLabel.Size = new System.Drawing.Size(110, 20);
            this.spanlossLabel.Text = "Span loss";
            // 
            // spanlossTextBox
            // 
            this.spanlossTextBox.Location = new System.Drawing.Point(413, 42);
            this.spanlossTextBox.Name = "spanlossTextBox";
            this.spanlossTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // nylonlossLabel
            // 
            this.nylonlossLabel.Location = new System.Drawing.Point(300, 75);
            this.nylonlossLabel.Size = new System.Drawing.Size(110, 20);
            this.nylonlossLabel.Text = "Nylon loss";
            // 
            // nylonlossTextBox
            // 
            this.nylonlossTextBox.Location = new System.Drawing.Point(413, 72);
            this.nylonlossTextBox.Name = "nylonlossTextBox";
            this.nylonlossTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // polytreatmentlossLabel
            // 
            this.polytreatmentlossLabel.Location = new System.Drawing.Point(300, 105);
            this.polytreatmentlossLabel.Size = new System.Drawing.Size(110, 20);
            this.polytreatmentlossLabel.Text = "Poly treat. loss";
            // 
            // polytreatmentlossTextBox
            // 
            this.polytreatmentlossTextBox.Location = new System.Drawing.Point(413, 102);
            this.polytreatmentlossTextBox.Name = "polytreatmentlossTextBox";
            this.polytreatmentlossTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // spantreatmentlossLabel
            // 
            this.spantreatmentlossLabel.Location = new System.Drawing.Point(300, 135);
            this.spantreatmentlossLabel.Size = new System.Drawing.Size(110, 20);
            this.spantreatmentlossLabel.Text = "Span treat. loss";
            // 
            // spantreatmentlossTextBox
            // 
            this.spantreatmentlossTextBox.Location = new System.Drawing.Point(413, 132);
            this.spantreatmentlossTextBox.Name = "spantreatmentlossTextBox";
            this.spantreatmentlossTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // nylontreatmentlossLabel
            // 
            this.nylontreatmentlossLabel.Location = new System.Drawing.Point(300, 165);
            this.nylontreatmentlossLabel.Size = new System.Drawing.Size(110, 20);
            this.nylontreatmentlossLabel.Text = "Nylon treat. loss";
            // 
            // nylontreatmentlossTextBox
            // 
            this.nylontreatmentlossTextBox.Location = new System.Drawing.Point(413, 162);
            this.nylontreatmentlossTextBox.Name = "nylontreatmentlossTextBox";
            this.nylontreatmentlossTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // capaLabel
            // 
            this.capaLabel.Location = new System.Drawing.Point(300, 195);
            this.capaLabel.Size = new System.Drawing.Size(110, 20);
            this.capaLabel.Text = "Capacity";
            // 
            // capaTextBox
            // 
            this.capaTextBox.Location = new System.Drawing.Point(413, 192);
            this.capaTextBox.Name = "capaTextBox";
            this.capaTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // machinecountLabel
            // 
            this.machinecountLabel.Location = new System.Drawing.Point(300, 225);
            this.machinecountLabel.Size = new System.Drawing.Size(110, 20);
            this.machinecountLabel.Text = "Machine count";
            // 
            // machinecountTextBox
            // 
            this.machinecountTextBox.Location = new System.Drawing.Point(413, 222);
            this.machinecountTextBox.Name = "machinecountTextBox";
            this.machinecountTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // cmt_per_machineLabel
            // 
            this.cmt_per_machineLabel.Location = new System.Drawing.Point(300, 255);
            this.cmt_per_machineLabel.Size = new System.Drawing.Size(110, 20);
            this.cmt_per_machineLabel.Text = "CMT per machine";
            // 
            // cmt_per_machineTextBox
            // 
            this.cmt_per_machineTextBox.Location = new System.Drawing.Point(413, 252);
            this.cmt_per_machineTextBox.Name = "cmt_per_machineTextBox";
            this.cmt_per_machineTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // rawlossLabel
            // 
            this.rawlossLabel.Location = new System.Drawing.Point(300, 285);
            this.rawlossLabel.Size = new System.Drawing.Size(110, 20);
            this.rawlossLabel.Text = "Raw loss";
            // 
            // rawlossTextBox
            // 
            this.rawlossTextBox.Location = new System.Drawing.Point(413, 282);
            this.rawlossTextBox.Name = "rawlossTextBox";
            this.rawlossTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // rawmarginLabel
            // 
            this.rawmarginLabel.Location = new System.Drawing.Point(300, 315);
            this.rawmarginLabel.Size = new System.Drawing.Size(110, 20);
            this.rawmarginLabel.Text = "Raw margin";
            // 
            // rawmarginTextBox
            // 
            this.rawmarginTextBox.Location = new System.Drawing.Point(413, 312);
            this.rawmarginTextBox.Name = "rawmarginTextBox";
            this.rawmarginTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // treatmentcostLabel
            // 
            this.treatmentcostLabel.Location = new System.Drawing.Point(300, 345);
            this.treatmentcostLabel.Size = new System.Drawing.Size(110, 20);
            this.treatmentcostLabel.Text = "Treatment cost";
            // 
            // treatmentcostTextBox
            // 
            this.treatmentcostTextBox.Location = new System.Drawing.Point(413, 342);
            this.treatmentcostTextBox.Name = "treatmentcostTextBox";
            this.treatmentcostTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // treatmentlossLabel
            // 
            this.treatmentlossLabel.Location = new System.Drawing.Point(300, 375);
            this.treatmentlossLabel.Size = new System.Drawing.Size(110, 20);
            this.treatmentlossLabel.Text = "Treatment loss";
            // 
            // treatmentlossTextBox
            // 
            this.treatmentlossTextBox.Location = new System.Drawing.Point(413, 372);
            this.treatmentlossTextBox.Name = "treatmentlossTextBox";
            this.treatmentlossTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // treatmentmarginLabel
            // 
            this.treatmentmarginLabel.Location = new System.Drawing.Point(300, 405);
            this.treatmentmarginLabel.Size = new System.Drawing.Size(110, 20);
            this.treatmentmarginLabel.Text = "Treatment margin";
            // 
            // treatmentmarginTextBox
            // 
            this.treatmentmarginTextBox.Location = new System.Drawing.Point(413, 402);
            this.treatmentmarginTextBox.Name = "treatmentmarginTextBox";
            this.treatmentmarginTextBox.Size = new System.Drawing.Size(80, 21);
            // 
            // totalCostLabel
            // 
            this.totalCostLabel.Location = new System.Drawing.Point(12, 332);
            this.totalCostLabel.Size = new System.Drawing.Size(280, 20);
            this.totalCostLabel.Text = "";
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(12, 380);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(93, 380);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // openButton
            // 
            this.openButton.Location = new System.Drawing.Point(174, 380);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(75, 23);
            this.openButton.Text = "Open";
            this.openButton.Click += new System.EventHandler(this.openButton_Click);
            // 
            // PaymentsForm
            // 
            this.ClientSize = new System.Drawing.Size(505, 435);
            this.Controls.Add(this.exchangerateLabel);
            this.Controls.Add(this.exchangerateTextBox);
            this.Controls.Add(this.workday_per_monthLabel);
            this.Controls.Add(this.workday_per_monthTextBox);
            this.Controls.Add(this.itemLabel);
            this.Controls.Add(this.item01TextBox);
            this.Controls.Add(this.value01TextBox);
            this.Controls.Add(this.item02TextBox);
            this.Controls.Add(this.value02TextBox);
            this.Controls.Add(this.item03TextBox);
            this.Controls.Add(this.value03TextBox);
            this.Controls.Add(this.item04TextBox);
            this.Controls.Add(this.value04TextBox);
            this.Controls.Add(this.item05TextBox);
            this.Controls.Add(this.value05TextBox);
            this.Controls.Add(this.item06TextBox);
            this.Controls.Add(this.value06TextBox);
            this.Controls.Add(this.item07TextBox);
            this.Controls.Add(this.value07TextBox);
            this.Controls.Add(this.polylossLabel);
            this.Controls.Add(this.polylossTextBox);
            this.Controls.Add(this.spanlossLabel);
            this.Controls.Add(this.spanlossTextBox);
            this.Controls.Add(this.nylonlossLabel);
            this.Controls.Add(this.nylonlossTextBox);
            this.Controls.Add(this.polytreatmentlossLabel);
            this.Controls.Add(this.polytreatmentlossTextBox);
            this.Controls.Add(this.spantreatmentlossLabel);
            this.Controls.Add(this.spantreatmentlossTextBox);
            this.Controls.Add(this.nylontreatmentlossLabel);
            this.Controls.Add(this.nylontreatmentlossTextBox);
            this.Controls.Add(this.capaLabel);
            this.Controls.Add(this.capaTextBox);
            this.Controls.Add(this.machinecountLabel);
            this.Controls.Add(this.machinecountTextBox);
            this.Controls.Add(this.cmt_per_machineLabel);
            this.Controls.Add(this.cmt_per_machineTextBox);
            this.Controls.Add(this.rawlossLabel);
            this.Controls.Add(this.rawlossTextBox);
            this.Controls.Add(this.rawmarginLabel);
            this.Controls.Add(this.rawmarginTextBox);
            this.Controls.Add(this.treatmentcostLabel);
            this.Controls.Add(this.treatmentcostTextBox);
            this.Controls.Add(this.treatmentlossLabel);
            this.Controls.Add(this.treatmentlossTextBox);
            this.Controls.Add(this.treatmentmarginLabel);
            this.Controls.Add(this.treatmentmarginTextBox);
            this.Controls.Add(this.totalCostLabel);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.openButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaymentsForm";
            this.Text = "Total Cost";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label exchangerateLabel;
        private TextBox exchangerateTextBox;
        private Label workday_per_monthLabel;
        private TextBox workday_per_monthTextBox;
        private Label itemLabel;
        private TextBox item01TextBox;
        private TextBox value01TextBox;
        private TextBox item02TextBox;
        private TextBox value02TextBox;
        private TextBox item03TextBox;
        private TextBox value03TextBox;
        private TextBox item04TextBox;
        private TextBox value04TextBox;
        private TextBox item05TextBox;
        private TextBox value05TextBox;
        private TextBox item06TextBox;
        private TextBox value06TextBox;
        private TextBox item07TextBox;
        private TextBox value07TextBox;
        private Label polylossLabel;
        private TextBox polylossTextBox;
        private Label spanlossLabel;
        private TextBox spanlossTextBox;
        private Label nylonlossLabel;
        private TextBox nylonlossTextBox;
        private Label polytreatmentlossLabel;
        private TextBox polytreatmentlossTextBox;
        private Label spantreatmentlossLabel;
        private TextBox spantreatmentlossTextBox;
        private Label nylontreatmentlossLabel;
        private TextBox nylontreatmentlossTextBox;
        private Label capaLabel;
        private TextBox capaTextBox;
        private Label machinecountLabel;
        private TextBox machinecountTextBox;
        private Label cmt_per_machineLabel;
        private TextBox cmt_per_machineTextBox;
        private Label rawlossLabel;
        private TextBox rawlossTextBox;
        private Label rawmarginLabel;
        private TextBox rawmarginTextBox;
        private Label treatmentcostLabel;
        private TextBox treatmentcostTextBox;
        private Label treatmentlossLabel;
        private TextBox treatmentlossTextBox;
        private Label treatmentmarginLabel;
        private TextBox treatmentmarginTextBox;
        private Label totalCostLabel;
        private Button applyButton;
        private Button saveButton;
        private Button openButton;
    }
}
