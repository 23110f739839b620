using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Manager;
using ActionManager = TexTricot.Manager.ActionManager;

namespace TexTricot.Forms
{
    /// <summary>
    /// Production > Total Cost: every field of the project's PaymentInfo, each in the box named
    /// after it (exchangerateTextBox, item01TextBox, ...), and the total cost per yard.
    /// </summary>
    public partial class PaymentsForm : Form
    {
        public PaymentsForm()
        {
            InitializeComponent();
            ActionManager.Inst.AddFormListener<AEnvChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AGuideChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<ATricotChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AYarnChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AChainlinkChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AProductionChange>(this, UpdateComponent);
            UpdateComponent();
        }

        private void UpdateComponent()
        {
            TCProject project = ProjectManager.Inst.Project;
            TCPaymentInfo payment = project.Production.PaymentInfo;
            foreach (FieldInfo field in typeof(TCPaymentInfo).GetFields())
            {
                object value = field.GetValue(payment);
                Control box = Controls[field.Name + "TextBox"];
                box.Text = value.ToString();
                box.ForeColor = Color.Black;
            }

            // Each bar's grams per yard cost its yarns' cost per kilogram, plus the seven items.
            project.GuideBars.SetEveryBarsCapacity();
            double total = payment.value01 + payment.value02 + payment.value03 + payment.value04 + payment.value05 + payment.value06 + payment.value07;
            CompositionForm.ForEachYarnIn(project, (bar, yarn, weight) => total += bar.CapacityInfo.GPY / 1000 * yarn.YarnInfo.Cost * weight);
            totalCostLabel.Text = "Total cost per yard: " + total.ToString("0.####");
        }

        /// <summary>
        /// Sends the boxes through TCASetPayment. A number box whose text is not a number turns
        /// red and nothing is applied.
        /// </summary>
        private bool Apply()
        {
            var payment = new TCPaymentInfo();
            bool ok = true;
            foreach (FieldInfo field in typeof(TCPaymentInfo).GetFields())
            {
                TextBox box = (TextBox)Controls[field.Name + "TextBox"];
                double value = 0;
                bool isName = field.FieldType == typeof(string);
                bool valid = isName || double.TryParse(box.Text, out value);
                box.ForeColor = valid ? Color.Black : Color.Red;
                ok &= valid;
                if (valid)
                    field.SetValue(payment, isName ? (object)box.Text : value);
            }
            if (ok)
                ActionManager.Inst.DoAction(AProductionChange.TCASetPayment(payment));
            return ok;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            Apply();
        }

        /// <summary>The cost table written is the one shown, so the boxes are applied first.</summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "Cost(*.cst)|*.cst", DefaultExt = "cst" };
            if (Apply() && dialog.ShowDialog() == DialogResult.OK)
                FileManager.Inst.SaveCost(dialog.FileName);
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Cost(*.cst)|*.cst" };
            if (dialog.ShowDialog() == DialogResult.OK)
                FileManager.Inst.OpenCost(dialog.FileName);
        }
    }
}
