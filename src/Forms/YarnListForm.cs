/*
 * Mirrors the project's yarns in a grid and turns each cell edit into one AYarnChange action. Text
 * and date columns send the raw text. Material and type send a parsed enum. The numeric columns
 * are parsed into the yarn's TCYarnInfo, which is then sent whole. The colour column is read-only
 * and opens a colour dialog on click. UpdateGrid raises mFilling while it writes cells, so
 * CellValueChanged ignores the grid's own writes; the listeners set up in the constructor call
 * UpdateGrid again after each yarn or environment action.
 */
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
    /// Window > Yarn List: one row per yarn of the project. Every edit goes through its
    /// AYarnChange action; the grid is filled again after each yarn action, its undo and a new or
    /// loaded project.
    /// </summary>
    public partial class YarnListForm : MainDockContent
    {
        /// <summary>
        /// Kept so YarnListForm_FormClosed can hand the same handles back to RemoveEventListener.
        /// </summary>
        ActionEvent<AYarnChange> mYarnListener;
        ActionEvent<AEnvChange> mEnvListener;
        /// <summary>True while the grid is filled from the project, so the filling is no edit.</summary>
        bool mFilling;

        public YarnListForm()
        {
            InitializeComponent();
            // Mono makes the binding context the first time a combo box cell asks for it, and
            // then moves the current cell away from the cell the user is editing.
            BindingContext = new BindingContext();
            // The combo items are the enum names, so the ToString values UpdateGrid writes match
            // an item, and Enum.Parse can read an edited value back.
            materialColumn.Items.AddRange(Enum.GetNames(typeof(TCYarnMaterial)));
            typeColumn.Items.AddRange(Enum.GetNames(typeof(TCYarnType)));
            mYarnListener = ActionManager.Inst.AddEventListener<AYarnChange>(action => UpdateGrid());
            mEnvListener = ActionManager.Inst.AddEventListener<AEnvChange>(action => UpdateGrid());
            UpdateGrid();
        }

        private void YarnListForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ActionManager.Inst.RemoveEventListener(mYarnListener);
            ActionManager.Inst.RemoveEventListener(mEnvListener);
        }

        private void UpdateGrid()
        {
            TCProject project = ProjectManager.Inst.Project;
            int count = project == null ? 0 : project.Yarns.YarnCount;
            // Adding a yarn needs a project to add it to.
            addButton.Enabled = project != null;
            // Set before any cell is written, because SetValues raises CellValueChanged for each
            // cell it writes.
            mFilling = true;
            while (yarnGridView.Rows.Count > count)
                yarnGridView.Rows.RemoveAt(yarnGridView.Rows.Count - 1);
            while (yarnGridView.Rows.Count < count)
                yarnGridView.Rows.Add();
            for (int i = 0; i < count; i++)
            {
                TCYarn yarn = project.Yarns.GetYarn(i);
                TCYarnInfo info = yarn.YarnInfo;
                DataGridViewRow row = yarnGridView.Rows[i];
                // Values follow the designer's column order; the colour cell gets empty text
                // because the yarn's colour is shown as the cell's background.
                row.SetValues(yarn.Name, yarn.Code, yarn.Maker, info.Thickness.ToString(), info.Filaments.ToString(), "",
                    info.Contraction.ToString(), info.Reflection.ToString(), info.Transparency.ToString(),
                    yarn.Material.ToString(), yarn.YarnType.ToString(), info.Cost.ToString(), yarn.CommitDate);
                row.Cells[colorColumn.Index].Style.BackColor = yarn.YarnColor.RGB;
                // The selection colour is set as well, so a selected colour cell still shows the
                // yarn's colour.
                row.Cells[colorColumn.Index].Style.SelectionBackColor = yarn.YarnColor.RGB;
            }
            mFilling = false;
        }

        private void yarnGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // This skips the grid's own writes during a fill and any event that does not belong to
            // a data row.
            if (mFilling || e.RowIndex < 0)
                return;

            int i = e.RowIndex;
            DataGridViewColumn column = yarnGridView.Columns[e.ColumnIndex];
            // Convert.ToString turns a null cell value into an empty string, so a cleared cell
            // sends empty text instead of failing here.
            string text = Convert.ToString(yarnGridView.Rows[i].Cells[e.ColumnIndex].Value);
            // Read before the branches, but only ParseInfo uses it.
            TCYarnInfo info = ProjectManager.Inst.Project.Yarns.GetYarn(i).YarnInfo;
            // Columns are matched by reference to the designer fields. Every branch sends exactly
            // one action, except when ParseInfo fails, which sends none.
            if (column == nameColumn)
                ActionManager.Inst.DoAction(AYarnChange.TCASetName(i, text));
            else if (column == codeColumn)
                ActionManager.Inst.DoAction(AYarnChange.TCASetCode(i, text));
            else if (column == makerColumn)
                ActionManager.Inst.DoAction(AYarnChange.TCASetMaker(i, text));
            else if (column == materialColumn)
                ActionManager.Inst.DoAction(AYarnChange.TCASetMaterial(i, (TCYarnMaterial)Enum.Parse(typeof(TCYarnMaterial), text)));
            else if (column == typeColumn)
                ActionManager.Inst.DoAction(AYarnChange.TCASetType(i, (TCYarnType)Enum.Parse(typeof(TCYarnType), text)));
            else if (column == dateColumn)
                ActionManager.Inst.DoAction(AYarnChange.TCASetDate(i, text));
            else if (ParseInfo(column, text, ref info))
                ActionManager.Inst.DoAction(AYarnChange.TCASetInfo(i, info));
            else
                // A number that does not parse is refused: the cell shows the old value again.
                UpdateGrid();
        }

        /// <summary>Puts the number typed in one of the info columns into info.</summary>
        private bool ParseInfo(DataGridViewColumn column, string text, ref TCYarnInfo info)
        {
            // Filaments is the only integer field; typing 12.5 fails int.TryParse, so the caller
            // refills the grid and the old count comes back.
            if (column == filamentsColumn)
            {
                int filaments;
                if (!int.TryParse(text, out filaments))
                    return false;
                info.Filaments = filaments;
                return true;
            }

            float value;
            // float.TryParse reads the text in the current culture's number format.
            if (!float.TryParse(text, out value))
                return false;
            // Cost is the fallback: any float column not named above lands in info.Cost.
            if (column == thicknessColumn)
                info.Thickness = value;
            else if (column == contractionColumn)
                info.Contraction = value;
            else if (column == reflectionColumn)
                info.Reflection = value;
            else if (column == transparencyColumn)
                info.Transparency = value;
            else
                info.Cost = value;
            return true;
        }

        private void yarnGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the colour column of a data row open the dialog.
            if (e.RowIndex < 0 || e.ColumnIndex != colorColumn.Index)
                return;

            // The dialog starts on the yarn's current colour.
            colorDialog.Color = ProjectManager.Inst.Project.Yarns.GetYarn(e.RowIndex).YarnColor.RGB;
            if (colorDialog.ShowDialog() == DialogResult.OK)
                SetColor(e.RowIndex, colorDialog.Color);
        }

        /// <summary>The colour chosen in the colour dialog for yarn i.</summary>
        private void SetColor(int i, Color color)
        {
            // The yarn's colour object is updated with the chosen colour and then passed to
            // TCASetColor.
            TCYarnColor yarnColor = ProjectManager.Inst.Project.Yarns.GetYarn(i).YarnColor;
            yarnColor.SetColorWithRGB(color);
            ActionManager.Inst.DoAction(AYarnChange.TCASetColor(i, yarnColor));
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // The new row appears when the yarn listener fills the grid again.
            ActionManager.Inst.DoAction(AYarnChange.TCAAddYarn());
        }
    }
}
