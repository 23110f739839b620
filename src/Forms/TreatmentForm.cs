/*
 * Keeps a check box grid in step with the project's chainlinks. The constructor registers three
 * listeners that each call UpdateGrid, and the close handler removes them again. UpdateGrid sizes
 * the grid to two columns per chainlink and one row per course, then copies each TCCourseSetting
 * into its two cells. The cells are read-only, so the click handler never writes a cell itself; it
 * sends an action, and the new flag shows once a listener fills the grid again.
 */
using System;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Manager;
using ActionManager = TexTricot.Manager.ActionManager;

namespace TexTricot.Forms
{
    /// <summary>
    /// Treatment: one row per course and, for each bar's chainlink, a Sharding and a Looping
    /// column. A click on a cell turns its flag over through AChainlinkChange.TCASetSetting; the
    /// grid is filled again after every chainlink, environment and guide bar action and their undo.
    /// </summary>
    public partial class TreatmentForm : Form
    {
        /// <summary>
        /// The handles are kept so that TreatmentForm_FormClosed can pass the same objects back to
        /// RemoveEventListener.
        /// </summary>
        ActionEvent<AChainlinkChange> mChainlinkListener;
        ActionEvent<AEnvChange> mEnvListener;
        ActionEvent<AGuideChange> mGuideListener;

        public TreatmentForm()
        {
            InitializeComponent();
            mChainlinkListener = ActionManager.Inst.AddEventListener<AChainlinkChange>(action => UpdateGrid());
            mEnvListener = ActionManager.Inst.AddEventListener<AEnvChange>(action => UpdateGrid());
            mGuideListener = ActionManager.Inst.AddEventListener<AGuideChange>(action => UpdateGrid());
            UpdateGrid();
        }

        private void TreatmentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ActionManager.Inst.RemoveEventListener(mChainlinkListener);
            ActionManager.Inst.RemoveEventListener(mEnvListener);
            ActionManager.Inst.RemoveEventListener(mGuideListener);
        }

        private void UpdateGrid()
        {
            TCProject project = ProjectManager.Inst.Project;
            // With no project there are no bars and no courses, so the code below never reads
            // project and the grid is emptied.
            int bars = project == null ? 0 : project.Chainlinks.ChainlinkCount;
            // A grid without columns takes no rows.
            int courses = bars == 0 ? 0 : project.Chainlinks.CourseCount;
            // Only the difference is removed from or added to the end; going from 3 chainlinks to
            // 2 cuts 6 columns down to 4.
            while (treatmentGridView.Columns.Count > bars * 2)
                treatmentGridView.Columns.RemoveAt(treatmentGridView.Columns.Count - 1);
            while (treatmentGridView.Columns.Count < bars * 2)
                treatmentGridView.Columns.Add(new DataGridViewCheckBoxColumn { ReadOnly = true, Width = 110 });
            while (treatmentGridView.Rows.Count > courses)
                treatmentGridView.Rows.RemoveAt(treatmentGridView.Rows.Count - 1);
            // One call adds every missing row; 5 rows with 12 courses adds 7.
            if (treatmentGridView.Rows.Count < courses)
                treatmentGridView.Rows.Add(courses - treatmentGridView.Rows.Count);

            // Headers are written on every fill because BarName depends on the front and pile
            // counts, which a guide bar action can change.
            for (int i = 0; i < bars; i++)
            {
                string bar = BarName(project.GuideBars, i);
                treatmentGridView.Columns[i * 2].HeaderText = bar + " Sharding";
                treatmentGridView.Columns[i * 2 + 1].HeaderText = bar + " Looping";
            }
            for (int course = 0; course < courses; course++)
            {
                DataGridViewRow row = treatmentGridView.Rows[course];
                row.HeaderCell.Value = (course + 1).ToString();
                for (int i = 0; i < bars; i++)
                {
                    // Chainlink i owns columns 2i (sharding) and 2i+1 (looping).
                    TCCourseSetting setting = project.Chainlinks.GetChainlink(i).GetSetting(course);
                    row.Cells[i * 2].Value = setting.Sharding;
                    row.Cells[i * 2 + 1].Value = setting.Looping;
                }
            }
        }

        /// <summary>Bar i counted front, pile, back, named by its face and its number there.</summary>
        private static string BarName(TCGuideBars guides, int i)
        {
            // With 2 front bars and 1 pile bar, index 2 becomes Pile 1 and index 3 becomes Back 1
            // (3-2=1, which is not below 1, so 1-1+1).
            if (i < guides.FrontBarCount)
                return "Front " + (i + 1);
            i -= guides.FrontBarCount;
            if (i < guides.PileBarCount)
                return "Pile " + (i + 1);
            return "Back " + (i - guides.PileBarCount + 1);
        }

        private void treatmentGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on row or column headers arrive with index -1.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            // Column 5 maps to chainlink 2, and because 5 is odd it toggles Looping.
            int chainlink = e.ColumnIndex / 2;
            TCCourseSetting setting = ProjectManager.Inst.Project.Chainlinks.GetChainlink(chainlink).GetSetting(e.RowIndex);
            if (e.ColumnIndex % 2 == 0)
                setting.Sharding = !setting.Sharding;
            else
                setting.Looping = !setting.Looping;
            ActionManager.Inst.DoAction(AChainlinkChange.TCASetSetting(chainlink, e.RowIndex, setting));
        }
    }
}
