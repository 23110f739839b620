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
    /// The project's jacquard pattern (ProjectManager.Jacquard): needles across, courses down; a
    /// click sets or clears a cell. The needle count of the repeat is entered here, the course
    /// count is the project's.
    /// </summary>
    public partial class JacquardDesginSimple : MainDockContent
    {
        /// <summary>The needle count of the jacquard the window makes when there is none.</summary>
        const int DEFAULT_NEEDLES = 8;
        /// <summary>The width and height of a cell in pixels.</summary>
        const int CELL_SIZE = 12;

        ActionEvent<AEnvChange> mEnvListener;

        public JacquardDesginSimple()
        {
            InitializeComponent();
            mEnvListener = ActionManager.Inst.AddEventListener<AEnvChange>(action => UpdatePattern());
            UpdatePattern();
        }

        private void JacquardDesginSimple_FormClosed(object sender, FormClosedEventArgs e)
        {
            ActionManager.Inst.RemoveEventListener(mEnvListener);
        }

        /// <summary>
        /// The project's jacquard. The window makes one when there is none, and a new one when the
        /// project's course count is no longer the jacquard's.
        /// </summary>
        private TCJacquard GetJacquard()
        {
            TCJacquard jacquard = ProjectManager.Inst.Jacquard;
            int courses = ProjectManager.Inst.Project == null ? 0 : ProjectManager.Inst.Project.Environment.Course;
            if (jacquard == null)
                ResizeJacquard(DEFAULT_NEEDLES, courses);
            else if (jacquard.Courses != courses)
                ResizeJacquard(jacquard.Needles, courses);
            return ProjectManager.Inst.Jacquard;
        }

        /// <summary>A new jacquard of this size replaces the old one and keeps the cells both have.</summary>
        private void ResizeJacquard(int needles, int courses)
        {
            TCJacquard old = ProjectManager.Inst.Jacquard;
            var jacquard = new TCJacquard(needles, courses);
            if (old != null)
                for (int needle = 0; needle < Math.Min(needles, old.Needles); needle++)
                    for (int course = 0; course < Math.Min(courses, old.Courses); course++)
                        jacquard[needle, course] = old[needle, course];
            ProjectManager.Inst.Jacquard = jacquard;
        }

        private void UpdatePattern()
        {
            TCJacquard jacquard = GetJacquard();
            needleTextBox.Text = jacquard.Needles.ToString();
            needleTextBox.ForeColor = Color.Black;
            patternPanel.Size = new Size(jacquard.Needles * CELL_SIZE + 1, jacquard.Courses * CELL_SIZE + 1);
            patternPanel.Invalidate();
        }

        private void needleTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;

            // A count that is not a number, or not above 0, turns red and the pattern stays.
            int needles;
            if (!int.TryParse(needleTextBox.Text, out needles) || needles <= 0)
            {
                needleTextBox.ForeColor = Color.Red;
                return;
            }
            ResizeJacquard(needles, GetJacquard().Courses);
            UpdatePattern();
        }

        private void patternPanel_MouseClick(object sender, MouseEventArgs e)
        {
            TCJacquard jacquard = GetJacquard();
            int needle = e.X / CELL_SIZE;
            int course = e.Y / CELL_SIZE;
            if (needle >= jacquard.Needles || course >= jacquard.Courses)
                return;
            jacquard[needle, course] = !jacquard[needle, course];
            patternPanel.Invalidate();
        }

        private void patternPanel_Paint(object sender, PaintEventArgs e)
        {
            TCJacquard jacquard = GetJacquard();
            // Only the courses in the part to paint are drawn.
            int last = Math.Min(jacquard.Courses, e.ClipRectangle.Bottom / CELL_SIZE + 1);
            for (int course = e.ClipRectangle.Top / CELL_SIZE; course < last; course++)
                for (int needle = 0; needle < jacquard.Needles; needle++)
                {
                    var cell = new Rectangle(needle * CELL_SIZE, course * CELL_SIZE, CELL_SIZE, CELL_SIZE);
                    if (jacquard[needle, course])
                        e.Graphics.FillRectangle(Brushes.Black, cell);
                    e.Graphics.DrawRectangle(Pens.Gray, cell);
                }
        }
    }
}
