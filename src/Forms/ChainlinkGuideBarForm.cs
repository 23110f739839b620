using System;
using System.Drawing;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Manager;
using ActionManager = TexTricot.Manager.ActionManager;

namespace TexTricot.Forms
{
    /// <summary>
    /// Window > Guide Bar: the start point, threading, calc settings and capacity of the bar
    /// selected in the tree, the complete needle count of its face and the auto-calculate flag of
    /// all bars. Every box applies on Enter; a box or cell that does not hold a valid value turns
    /// red and nothing is applied.
    /// </summary>
    public partial class ChainlinkGuideBarForm : Form
    {
        /// <summary>Set while the controls are filled, so their change events apply nothing.</summary>
        bool mUpdating;

        public ChainlinkGuideBarForm()
        {
            InitializeComponent();
            // The window follows every change: a new selection, a loaded file (it starts with
            // AEnvChange), and each undo.
            ActionManager.Inst.AddFormListener<AEnvChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AGuideChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AContextChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<ATricotChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AYarnChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AChainlinkChange>(this, UpdateComponent);
            UpdateComponent();
        }

        /// <summary>Null when there is no project or the selected bar does not exist.</summary>
        static TCTricotBar SelectedBar
        {
            get
            {
                TCProject project = ProjectManager.Inst.Project;
                return project == null ? null : ProjectManager.Inst.Context.GetSelectedBar(project);
            }
        }

        static TCBarEntry Entry { get { return ProjectManager.Inst.Context.SelectedEntry; } }

        private void UpdateComponent()
        {
            TCTricotBar bar = SelectedBar;
            foreach (Control control in Controls)
                control.Enabled = bar != null;
            if (bar == null)
            {
                barLabel.Text = "No bar selected";
                return;
            }

            TCGuideBars guides = ProjectManager.Inst.Project.GuideBars;
            // With auto-calculate on this recomputes every bar's capacity, so the figures follow
            // every change; with it off the entered figures stay.
            guides.SetEveryBarsCapacity();

            mUpdating = true;
            barLabel.Text = "Bar: " + Entry.Face + " " + (Entry.Index + 1);
            startTextBox.Text = bar.StartPoint.ToString();

            if (threadGridView.Rows.Count != bar.ThreadInfoCounts)
            {
                threadGridView.Rows.Clear();
                for (int j = 0; j < bar.ThreadInfoCounts; j++)
                    threadGridView.Rows.Add();
            }
            for (int j = 0; j < bar.ThreadInfoCounts; j++)
            {
                TCTricotThread thread = bar.GetThreadInfo(j);
                DataGridViewRow row = threadGridView.Rows[j];
                row.Cells[0].Value = thread.IsThreadIn;
                row.Cells[1].Value = thread.Count.ToString();
                row.Cells[2].Value = thread.YarnIndex.ToString();
                row.Cells[3].Value = thread.IsTransparent;
                row.Cells[1].Style.ForeColor = row.Cells[2].Style.ForeColor = Color.Black;
            }

            formulaTextBox.Text = bar.CalcInfo.formula.ToString();
            noTensionCheckBox.Checked = bar.CalcInfo.noTension;
            showRunInCheckBox.Checked = bar.CalcInfo.showRunin;

            int[] completeNeedle = { guides.CompleteNeedle_Front, guides.CompleteNeedle_Pile, guides.CompleteNeedle_Back };
            completeNeedleTextBox.Text = completeNeedle[(int)Entry.Face].ToString();
            defaultNeedleLabel.Text = "Default: " + guides.CalculateCompleteNeedle(Entry.Face);
            autoCalcCheckBox.Checked = guides.TricotAutoCalculate;

            TCCapacityInfo cap = bar.CapacityInfo;
            useTextBox.Text = cap.USE.ToString();
            beamTextBox.Text = cap.Beam.ToString();
            totalUseTextBox.Text = cap.TotalUSE.ToString();
            mmPerRackTextBox.Text = cap.MMPerRack.ToString();
            mpyTextBox.Text = cap.MPY.ToString("0.####");
            gpyTextBox.Text = cap.GPY.ToString("0.####");
            percentTextBox.Text = cap.Percent.ToString("0.####");
            // With auto-calculate on only the beam count is entered; the rest is computed.
            foreach (TextBox box in new[] { useTextBox, totalUseTextBox, mmPerRackTextBox, mpyTextBox, gpyTextBox, percentTextBox })
                box.ReadOnly = guides.TricotAutoCalculate;

            foreach (TextBox box in new[] { startTextBox, formulaTextBox, completeNeedleTextBox, useTextBox, beamTextBox,
                totalUseTextBox, mmPerRackTextBox, mpyTextBox, gpyTextBox, percentTextBox })
                box.ForeColor = Color.Black;
            mUpdating = false;
        }

        private static bool CheckCell(DataGridViewCell cell, bool valid)
        {
            cell.Style.ForeColor = valid ? Color.Black : Color.Red;
            return valid;
        }

        private void startTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            int start;
            if (e.KeyCode == Keys.Enter && InputManager.CheckInput(startTextBox, int.TryParse(startTextBox.Text, out start)))
                ActionManager.Inst.DoAction(ATricotChange.TCAChangeStart(Entry.Face, Entry.Index, start));
        }

        private void threadGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box applies when it is clicked, not only when the cell is left.
            if (threadGridView.CurrentCell is DataGridViewCheckBoxCell)
                threadGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void threadGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (mUpdating || e.RowIndex < 0)
                return;

            // The count is at least 1 and the yarn index lies inside the yarn list.
            DataGridViewRow row = threadGridView.Rows[e.RowIndex];
            int count, yarn;
            bool ok = CheckCell(row.Cells[1], int.TryParse(Convert.ToString(row.Cells[1].Value), out count) && count >= 1);
            ok &= CheckCell(row.Cells[2], int.TryParse(Convert.ToString(row.Cells[2].Value), out yarn)
                && yarn >= 0 && yarn < ProjectManager.Inst.Project.Yarns.YarnCount);
            if (!ok)
                return;

            var thread = new TCTricotThread
            {
                IsThreadIn = Convert.ToBoolean(row.Cells[0].Value),
                Count = count,
                YarnIndex = yarn,
                IsTransparent = Convert.ToBoolean(row.Cells[3].Value)
            };
            ActionManager.Inst.DoAction(ATricotChange.TCAChangeThreadData(Entry.Face, Entry.Index, e.RowIndex, thread));
        }

        private void addThreadButton_Click(object sender, EventArgs e)
        {
            // A new thread goes after the last one, threaded in with the first yarn, as a new
            // bar's thread.
            var thread = new TCTricotThread { IsThreadIn = true, Count = 1, YarnIndex = 0 };
            ActionManager.Inst.DoAction(ATricotChange.TCAAddThread(Entry.Face, Entry.Index, SelectedBar.ThreadInfoCounts, thread));
        }

        private void formulaTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                ApplyCalc();
        }

        private void calcCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!mUpdating)
                ApplyCalc();
        }

        private void ApplyCalc()
        {
            int formula;
            if (!InputManager.CheckInput(formulaTextBox, int.TryParse(formulaTextBox.Text, out formula)))
                return;

            var calc = new TCCalcInfo { formula = formula, noTension = noTensionCheckBox.Checked, showRunin = showRunInCheckBox.Checked };
            ActionManager.Inst.DoAction(ATricotChange.TCAChangeCalc(Entry.Face, Entry.Index, calc));
        }

        private void completeNeedleTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // 0 means not entered: the face takes the default count again.
            int completeNeedle;
            if (e.KeyCode == Keys.Enter
                && InputManager.CheckInput(completeNeedleTextBox, int.TryParse(completeNeedleTextBox.Text, out completeNeedle) && completeNeedle >= 0))
                ActionManager.Inst.DoAction(ATricotChange.TCAChangeCompNeedle(Entry.Face, completeNeedle));
        }

        private void autoCalcCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!mUpdating)
                ActionManager.Inst.DoAction(ATricotChange.TCAChangeAutoCalc(autoCalcCheckBox.Checked));
        }

        private void capacityTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;

            int use, beam, totalUse, mmPerRack;
            double mpy, gpy, percent;
            bool ok = InputManager.CheckInput(useTextBox, int.TryParse(useTextBox.Text, out use));
            ok &= InputManager.CheckInput(beamTextBox, int.TryParse(beamTextBox.Text, out beam) && beam >= 1);
            ok &= InputManager.CheckInput(totalUseTextBox, int.TryParse(totalUseTextBox.Text, out totalUse));
            ok &= InputManager.CheckInput(mmPerRackTextBox, int.TryParse(mmPerRackTextBox.Text, out mmPerRack));
            ok &= InputManager.CheckInput(mpyTextBox, double.TryParse(mpyTextBox.Text, out mpy));
            ok &= InputManager.CheckInput(gpyTextBox, double.TryParse(gpyTextBox.Text, out gpy));
            ok &= InputManager.CheckInput(percentTextBox, double.TryParse(percentTextBox.Text, out percent));
            if (!ok)
                return;

            var cap = new TCCapacityInfo { USE = use, Beam = beam, TotalUSE = totalUse, MMPerRack = mmPerRack, MPY = mpy, GPY = gpy, Percent = percent };
            ActionManager.Inst.DoAction(ATricotChange.TCAChangeCapacity(Entry.Face, Entry.Index, cap));
        }

        private void ChainlinkGuideBarForm_KeyDown(object sender, KeyEventArgs e)
        {
            // As in the main window: Ctrl+Z undoes the last change of the project.
            if (e.KeyCode == Keys.Z && e.Modifiers == Keys.Control)
                ActionManager.Inst.UnDoAction();
        }
    }
}
