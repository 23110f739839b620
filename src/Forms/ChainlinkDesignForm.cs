using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Manager;

namespace TexTricot.Forms
{
    /// <summary>
    /// The lapping of one bar, one row per course. The window belongs to a face (a pile bar with
    /// an even index lies on the front, an odd one on the back) and shows the bar of its entry,
    /// then each bar selected on that face.
    /// </summary>
    public partial class ChainlinkDesignForm : MainDockContent
    {
        static readonly string[] FaceNames = { "Front", "Pile", "Back" };

        readonly TCBarFace mFace;
        TCBarEntry mBar;

        ActionEvent<AEnvChange> mEnvListener;
        ActionEvent<AGuideChange> mGuideListener;
        ActionEvent<AContextChange> mContextListener;
        ActionEvent<AChainlinkChange> mChainlinkListener;

        public ChainlinkDesignForm(TCBarEntry entry)
        {
            InitializeComponent();
            mFace = FaceOf(entry);
            mBar = entry;

            mEnvListener = ActionManager.Inst.AddEventListener<AEnvChange>(a => UpdateComponent());
            mGuideListener = ActionManager.Inst.AddEventListener<AGuideChange>(a => UpdateComponent());
            mContextListener = ActionManager.Inst.AddEventListener<AContextChange>(OnContextChange);
            mChainlinkListener = ActionManager.Inst.AddEventListener<AChainlinkChange>(a => UpdateComponent());
            UpdateComponent();
        }

        static TCBarFace FaceOf(TCBarEntry entry)
        {
            if (entry.Face != TCBarFace.PILE)
                return entry.Face;
            return entry.Index % 2 == 0 ? TCBarFace.FRONT : TCBarFace.BACK;
        }

        private void OnContextChange(AContextChange action)
        {
            TCBarEntry selected = ProjectManager.Inst.Context.SelectedEntry;
            if (FaceOf(selected) == mFace)
                mBar = selected;
            UpdateComponent();
        }

        /// <summary>The bar shown, or null when its face has no such bar.</summary>
        private TCTricotBar GetBar(TCProject project)
        {
            if (project == null)
                return null;
            return ProjectManager.Inst.Context.GetBarAs<TCTricotBar>(project, mBar.Face, mBar.Index);
        }

        /// <summary>The bar's label in MainForm's guide bar tree, with the half of a pile pair.</summary>
        private string GetBarName(TCProject project)
        {
            TCGuideBars guides = project.GuideBars;
            if (mBar.Face == TCBarFace.FRONT && project.Environment.ProjectType == TCProjectType.TRICOT && !Properties.Settings.Default.GB)
                return "Front : layer (" + (guides.FrontBarCount - mBar.Index) + ")";
            // The tree numbers the bars on from front to pile pairs to back, from 1, and names a
            // pile pair by its own index.
            if (mBar.Face == TCBarFace.PILE)
                return TCHelper.GetNameOfBarWithType(project, TCBarFace.PILE, mBar.Index / 2, guides.FrontBarCount + mBar.Index / 2 + 1)
                    + (mBar.Index % 2 == 0 ? " Front" : " Back");
            int guideCount = mBar.Index + 1 + (mBar.Face == TCBarFace.BACK ? guides.FrontBarCount + guides.PileBarCount / 2 : 0);
            return TCHelper.GetNameOfBarWithType(project, mBar.Face, mBar.Index, guideCount);
        }

        private void UpdateComponent()
        {
            TCProject project = ProjectManager.Inst.Project;
            TCTricotBar bar = GetBar(project);
            Text = FaceNames[(int)mFace] + " Design" + (bar == null ? "" : " - " + GetBarName(project));
            // The rows are virtual: the grid asks CellValueNeeded for what it shows.
            lappingGridView.RowCount = bar == null ? 0 : project.Chainlinks.CourseCount;
            lappingGridView.Invalidate();
        }

        private void lappingGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            TCProject project = ProjectManager.Inst.Project;
            TCTricotBar bar = GetBar(project);
            // A file of an unknown kind ends the project without a change to tell this window.
            if (bar == null)
                return;
            TCCourseLapping lapping = project.Chainlinks.GetChainlink(bar.ChainlinkIndex).GetLapping(e.RowIndex);
            int[] values = { e.RowIndex + 1, lapping.X1, lapping.X2, lapping.Y };
            e.Value = values[e.ColumnIndex];
        }

        private void lappingGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            TCProject project = ProjectManager.Inst.Project;
            int chainlinkIndex = GetBar(project).ChainlinkIndex;
            TCCourseLapping old = project.Chainlinks.GetChainlink(chainlinkIndex).GetLapping(e.RowIndex);
            TCCourseLapping lapping = old;
            // An emptied cell keeps its old value; so does one left unchanged, which makes no undo
            // step.
            if (!(e.Value is int))
                return;
            int value = (int)e.Value;
            if (e.ColumnIndex == 1)
                lapping.X1 = value;
            else if (e.ColumnIndex == 2)
                lapping.X2 = value;
            else
                lapping.Y = value;
            if (!lapping.Equals(old))
                ActionManager.Inst.DoAction(AChainlinkChange.TCASetLapping(chainlinkIndex, lapping));
        }

        private void lappingGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Text that is not a number is refused: the cell goes back to its old value. The grid
            // takes back the focus its editing box had.
            lappingGridView.CancelEdit();
            lappingGridView.Focus();
        }

        private void ChainlinkDesignForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ActionManager.Inst.RemoveEventListener(mEnvListener);
            ActionManager.Inst.RemoveEventListener(mGuideListener);
            ActionManager.Inst.RemoveEventListener(mContextListener);
            ActionManager.Inst.RemoveEventListener(mChainlinkListener);
        }
    }
}
