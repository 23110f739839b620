/*
 * Covers the production windows on the main menu: fabric properties, yarn composition, and
 * payments with total cost. Menu runs a menu handler by name and returns the form it opened. Type
 * and Shown set and read a box without pressing Enter, so values only count once the window's OK,
 * Apply, Save or Open runs. File dialogs are modal, so AnswerFileDialog arms a timer before the
 * click that shows one, and the timer answers from inside the dialog's message loop.
 * PolyesterAndSpandexBars gives the two front bars different yarns through the actions and windows
 * a user would use.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Forms;
using Xunit;
using ActionManager = TexTricot.Manager.ActionManager;

namespace TexTricot.Tests
{
    public class ProductionWindowTests : MainFormTest
    {
        TCProduction Production { get { return ProjectManager.Inst.Project.Production; } }

        T Menu<T>(string item) where T : Form
        {
            // Handlers follow the pattern name + ToolStripMenuItem_Click; for example, totalCost
            // opens the PaymentsForm.
            Call(Main, item + "ToolStripMenuItem_Click", Main, EventArgs.Empty);
            return OpenForm<T>();
        }

        static void Type(Form form, string box, string text)
        {
            Field<TextBox>(form, box + "TextBox").Text = text;
        }

        static string Shown(Form form, string box)
        {
            return Field<TextBox>(form, box + "TextBox").Text;
        }

        /// <summary>Answers the next file dialog as a user does: types the path and presses Save or Open.</summary>
        static Timer AnswerFileDialog(string path)
        {
            // Polls every 200 ms on the UI thread. It stops on the first dialog it finds, so it
            // answers one dialog only.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.GetType().Name == "DialogForm")
                    {
                        timer.Stop();
                        // The editable drop-down of exact type ComboBox is the file name box. The
                        // type and style checks skip every other combo box.
                        form.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                        form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                    }
            };
            timer.Start();
            // Returned so a caller can dispose it when no dialog appears.
            return timer;
        }

        /// <summary>
        /// Yarn 0 polyester of 40 denier, yarn 1 spandex of 20 denier costing 10, front bar 2
        /// threaded with yarn 1 in the guide bar window and auto-calculate on.
        /// </summary>
        void PolyesterAndSpandexBars()
        {
            // A new project starts with one yarn; this adds yarn 1.
            ActionManager.Inst.DoAction(AYarnChange.TCAAddYarn());
            ActionManager.Inst.DoAction(AYarnChange.TCASetMaterial(0, TCYarnMaterial.POLYESTER));
            ActionManager.Inst.DoAction(AYarnChange.TCASetInfo(0, new TCYarnInfo { Thickness = 40 }));
            ActionManager.Inst.DoAction(AYarnChange.TCASetMaterial(1, TCYarnMaterial.SPANDEX));
            ActionManager.Inst.DoAction(AYarnChange.TCASetInfo(1, new TCYarnInfo { Thickness = 20, Cost = 10 }));
            var guideBar = Menu<ChainlinkGuideBarForm>("guideBar");
            var tree = Field<TreeView>(Main, "guidebarTreeView");
            // Node 1 under Front Bars is the second front bar, which the guide bar window then
            // shows. Its first thread gets yarn 1.
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            Field<DataGridView>(guideBar, "threadGridView").Rows[0].Cells[2].Value = "1";
            // Auto-calculate computes each bar's grams per yard, which composition and total cost
            // read.
            Field<CheckBox>(guideBar, "autoCalcCheckBox").Checked = true;
        }

        [Fact]
        public void PropertyKeepsTheFabricNameAndRpm()
        {
            NewProject(0, "24", "28", "18.5", "10");
            var form = Menu<FabricInfoForm>("property");
            Type(form, "fabricName", "Satin 7");
            Type(form, "rpm", "1200");
            // OK stores the values and closes the window. The reopened window must show what was
            // stored.
            Field<Button>(form, "okButton").PerformClick();
            Application.DoEvents();
            Assert.Null(OpenForm<FabricInfoForm>());

            form = Menu<FabricInfoForm>("property");
            Assert.Equal("Satin 7", Shown(form, "fabricName"));
            Assert.Equal("1200", Shown(form, "rpm"));
            Assert.Equal(1200, Production.MachineInfo.RPM);
        }

        [Fact]
        public void PropertyRefusesTextInANumberBox()
        {
            NewProject(0, "24", "28", "18.5", "10");
            var form = Menu<FabricInfoForm>("property");
            Type(form, "fabricName", "Satin 7");
            Type(form, "testWeight", "heavy");
            // A bad number keeps the window open, marks the box red and stores nothing, not even
            // the valid fabric name. The last action is still the Add Bar from NewProject.
            Field<Button>(form, "okButton").PerformClick();

            Assert.Same(form, OpenForm<FabricInfoForm>());
            Assert.Equal(Color.Red, Field<TextBox>(form, "testWeightTextBox").ForeColor);
            Assert.Equal("", Production.FabricInfo.Name);
            Assert.Equal("Add Bar", Field<ToolStripStatusLabel>(Main, "actionNameStatusLabel").Text);
        }

        [Fact]
        public void CompositionShowsPolyesterAndSpandexSharesAddingTo100()
        {
            NewProject(0, "24", "28", "18.5", "10");
            // The window is opened before the bars change, so it must update itself.
            var form = Menu<CompositionForm>("composition");
            PolyesterAndSpandexBars();

            // Both bars have 280 ends: 40 denier against 20 denier.
            var items = Field<ListView>(form, "compositionListView").Items.Cast<ListViewItem>().ToArray();
            Assert.Equal(new[] { "POLYESTER", "SPANDEX" }, items.Select(i => i.Text));
            // Shares by weight: 40 / (40 + 20) = 66.67 and 20 / 60 = 33.33. The sum is checked to
            // 2 decimals because the rounded texts are parsed back.
            Assert.Equal(new[] { "66.67", "33.33" }, items.Select(i => i.SubItems[1].Text));
            Assert.Equal(100, items.Sum(i => double.Parse(i.SubItems[1].Text)), 2);
        }

        [Fact]
        public void CostItemsSavedAsCstComeBackOnOpen()
        {
            NewProject(0, "24", "28", "18.5", "10");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cst");
            var form = Menu<PaymentsForm>("totalCost");
            Type(form, "item01", "Dyeing");
            Type(form, "value01", "1.5");
            Type(form, "item02", "Finishing");
            Type(form, "value02", "0.25");
            // Armed before the click, since the save dialog blocks until it is answered.
            AnswerFileDialog(path);
            Call(form, "saveButton_Click", form, EventArgs.Empty);

            Type(form, "item01", "Other");
            Type(form, "value01", "9");
            // Apply stores the changed items, so the open below has something to replace.
            Field<Button>(form, "applyButton").PerformClick();
            Assert.Equal("Other", Production.PaymentInfo.item01);

            AnswerFileDialog(path);
            // Open refills both the project's payment info and the boxes from the .cst file.
            Call(form, "openButton_Click", form, EventArgs.Empty);
            File.Delete(path);
            Assert.Equal("Dyeing", Production.PaymentInfo.item01);
            Assert.Equal("Dyeing", Shown(form, "item01"));
            Assert.Equal("1.5", Shown(form, "value01"));
            Assert.Equal("Finishing", Shown(form, "item02"));
            Assert.Equal("0.25", Shown(form, "value02"));
        }

        [Fact]
        public void PaymentsRefuseTextAndSaveNothing()
        {
            NewProject(0, "24", "28", "18.5", "10");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cst");
            var form = Menu<PaymentsForm>("totalCost");
            Type(form, "item01", "Dyeing");
            Type(form, "capa", "lots");
            // Apply with a bad number stores nothing, not even item01.
            Field<Button>(form, "applyButton").PerformClick();
            // Were a dialog shown, it would get the path.
            using (AnswerFileDialog(path))
                Call(form, "saveButton_Click", form, EventArgs.Empty);

            Assert.Equal(Color.Red, Field<TextBox>(form, "capaTextBox").ForeColor);
            Assert.Equal("", Production.PaymentInfo.item01);
            // Save is refused too, so no file is written.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void TotalCostIsTheBarsYarnCostPlusTheItems()
        {
            NewProject(0, "24", "28", "18.5", "10");
            var form = Menu<PaymentsForm>("totalCost");
            // Cost item 3 is applied before the bars exist; the total must still include it.
            Type(form, "value03", "2");
            Field<Button>(form, "applyButton").PerformClick();
            PolyesterAndSpandexBars();

            // Only spandex costs: 10 a kilogram of the spandex bar's grams per yard.
            double gpy = 1.7 * 18.5 * 91.44 / 480 * 280 * 20 / 9000;
            // Gpy comes to about 3.7279 g, and 3.7279 / 1000 * 10 + 2 shows as 2.0373.
            Assert.Equal("Total cost per yard: " + (gpy / 1000 * 10 + 2).ToString("0.####"), Field<Label>(form, "totalCostLabel").Text);
        }
    }
}
