/*
 * Drives the chainlink design windows the way a user would, through MainForm's private handlers. A
 * test builds a project with NewProject, opens a design window from the button, menu, tree
 * selection, double click or file open, and types lappings into its grid one cell at a time. It
 * then compares what the grid shows with what the project keeps, both written as "X1-X2/X1-X2".
 * Undo goes through Ctrl+Z in either the floating design window or the main form. One test counts
 * ActionManager's listeners to check that a closed window leaves none behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Forms;
using TexTricot.Manager;
using Xunit;

namespace TexTricot.Tests
{
    public class ChainlinkDesignTests : MainFormTest
    {
        TCProject Project { get { return ProjectManager.Inst.Project; } }

        /// <summary>
        /// Finds the open window whose title starts with the face. Gives null when none is open and
        /// throws when two are, so a call also checks that each face has at most one window.
        /// </summary>
        static ChainlinkDesignForm Design(string face = "Front")
        {
            return Application.OpenForms.OfType<ChainlinkDesignForm>().SingleOrDefault(f => f.Text.StartsWith(face));
        }

        static DataGridView Grid(ChainlinkDesignForm form)
        {
            return Field<DataGridView>(form, "lappingGridView");
        }

        void ClickDesign()
        {
            Call(Main, "chainlinkDesignButton_Click", Main, EventArgs.Empty);
        }

        void SelectBar(params int[] path)
        {
            // The path walks down from the tree's root nodes: (0, 1) is the second child of the
            // first root, and (1, 0, 1) is the second child of the first child of the second root.
            TreeNodeCollection nodes = Field<TreeView>(Main, "guidebarTreeView").Nodes;
            foreach (int i in path.Take(path.Length - 1))
                nodes = nodes[i].Nodes;
            Field<TreeView>(Main, "guidebarTreeView").SelectedNode = nodes[path.Last()];
            // Lets the selection's handlers run, so a design window already follows the new bar
            // when the test reads it.
            Application.DoEvents();
        }

        /// <summary>Types the text into a cell as a user does: starts editing, types, leaves.</summary>
        static void Type(ChainlinkDesignForm form, int course, int column, string text)
        {
            DataGridView grid = Grid(form);
            grid.CurrentCell = grid[column, course];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // Committing the edit runs the grid's own checks, which is how the refused "x" below
            // is tested.
            grid.EndEdit();
        }

        /// <summary>Types a lapping such as "1-0/1-2" into X1 and X2, one course after another.</summary>
        static void TypeLapping(ChainlinkDesignForm form, string lapping)
        {
            // "1-0/1-2" gives the courses "1-0" and "1-2": course 0 gets "1" in column 1 (X1) and
            // "0" in column 2 (X2). Courses not named in the text are left as they are.
            string[] courses = lapping.Split('/');
            for (int i = 0; i < courses.Length; i++)
            {
                Type(form, i, 1, courses[i].Split('-')[0]);
                Type(form, i, 2, courses[i].Split('-')[1]);
            }
        }

        /// <summary>X1-X2 of every row, as the window shows them.</summary>
        static string Shown(ChainlinkDesignForm form)
        {
            DataGridView grid = Grid(form);
            // Same format as TypeLapping and Kept, so the three strings compare directly.
            return string.Join("/", Enumerable.Range(0, grid.RowCount).Select(r => grid[1, r].Value + "-" + grid[2, r].Value));
        }

        string Kept(int chainlink)
        {
            TCChainlink lappings = Project.Chainlinks.GetChainlink(chainlink);
            // Reads the project itself rather than the grid, over the chainlinks' CourseCount
            // courses.
            return string.Join("/", Enumerable.Range(0, Project.Chainlinks.CourseCount).Select(c => lappings.GetLapping(c).X1 + "-" + lappings.GetLapping(c).X2));
        }

        [Fact]
        public void TypedLappingIsKeptAfterClosingAndReopening()
        {
            NewProject(0, "4", "28", "18.5", "130");
            ClickDesign();
            // The layer numbers count down over the front bars. With two front bars, as selecting
            // (0, 1) below shows, the first bar is layer (2).
            Assert.Equal("Front Design - Front : layer (2)", Design().Text);

            TypeLapping(Design(), "1-0/1-2/1-0/1-2");
            // A second click on the button closes the open window. The menu then reopens it, so
            // its grid must be reloaded from the project.
            ClickDesign();
            Assert.Null(Design());
            Field<ToolStripMenuItem>(Main, "designToolStripMenuItem").PerformClick();

            Assert.Equal("1-0/1-2/1-0/1-2", Shown(Design()));
            Assert.Equal("1-0/1-2/1-0/1-2", Kept(0));
        }

        [Fact]
        public void CtrlZInTheFloatingWindowUndoesOneLapping()
        {
            NewProject(0, "4", "28", "18.5", "130");
            ClickDesign();
            ChainlinkDesignForm form = Design();
            // The float window that holds the pane; PressCtrlZ calls its OnKeyDown.
            Form floating = form.FloatPane.FindForm();
            Assert.True(form.IsFloat && floating.Visible);
            Assert.NotEqual(FormBorderStyle.None, floating.FormBorderStyle);
            Assert.Equal(form.Text, floating.Text);

            TypeLapping(form, "1-0/1-2/1-0/1-2");
            PressCtrlZ(floating);
            // Each typed cell is one action, so the first undo only sets course 3's X2 back from 2
            // to 0.
            Assert.Equal("1-0/1-2/1-0/1-0", Shown(form));
            // The 0 typed over the 0 of course 3 made no undo step.
            PressCtrlZ(floating);
            // The second press reset course 3's X1. This third one finds course 2's X2 made no
            // step either and resets its X1, leaving two courses.
            PressCtrlZ(floating);
            Assert.Equal("1-0/1-2/0-0/0-0", Shown(form));
            Assert.Equal("1-0/1-2/0-0/0-0", Kept(0));
        }

        [Fact]
        public void SelectingTheOtherFrontBarShowsItsOwnLapping()
        {
            NewProject(0, "4", "28", "18.5", "130");
            ClickDesign();
            TypeLapping(Design(), "1-0/1-2/1-0/1-2");

            // Selecting the other front bar retitles and reloads the same window; no second window
            // opens.
            SelectBar(0, 1);
            Assert.Single(Application.OpenForms.OfType<ChainlinkDesignForm>());
            Assert.Equal("Front Design - Front : layer (1)", Design().Text);
            Assert.Equal("0-0/0-0/0-0/0-0", Shown(Design()));
            // A single course in the text types into course 0 only.
            TypeLapping(Design(), "2-3");
            Assert.Equal("2-3/0-0/0-0/0-0", Kept(1));

            SelectBar(0, 0);
            Assert.Equal("1-0/1-2/1-0/1-2", Shown(Design()));
        }

        [Fact]
        public void ANonNumberIsRefusedAndTheOldValueStays()
        {
            NewProject(0, "4", "28", "18.5", "130");
            ClickDesign();
            Type(Design(), 0, 1, "1");

            // The refused text ends editing and keeps the focus in the grid.
            Type(Design(), 0, 1, "x");
            Assert.False(Grid(Design()).IsCurrentCellInEditMode);
            Assert.True(Grid(Design()).Focused);
            // The empty text leaves the 1 in place too, as the last checks show.
            Type(Design(), 0, 1, "");
            Assert.Equal("1-0/0-0/0-0/0-0", Shown(Design()));
            Assert.Equal("1-0/0-0/0-0/0-0", Kept(0));
        }

        [Fact]
        public void FollowsCourseUndoAndBarCountAndLeavesOnClose()
        {
            // Counts every listener in ActionManager before the project exists, so that closing
            // the window can be checked to remove exactly the ones it added.
            var listeners = Field<Dictionary<Type, List<Delegate>>>(ActionManager.Inst, "mListeners");
            int before = listeners.Values.Sum(l => l.Count);
            NewProject(0, "4", "28", "18.5", "130");
            ClickDesign();

            Enter("courseTextBox", "6");
            Assert.Equal(6, Grid(Design()).RowCount);
            // Ctrl+Z in the main form undoes the course change, and the grid shrinks back with it.
            PressCtrlZ(Main);
            Assert.Equal(4, Grid(Design()).RowCount);
            Enter("frontbarTextBox", "0");
            Assert.Equal(0, Grid(Design()).RowCount);
            // With no front bar left, the title loses its bar name.
            Assert.Equal("Front Design", Design().Text);

            Design().Close();
            Assert.Equal(before, listeners.Values.Sum(l => l.Count));
        }

        [Fact]
        public void PileBarsLieOnTheFrontOrTheBackByTheirIndex()
        {
            NewProject(1, "4", "28", "18.5", "130");
            Enter("pilebarTextBox", "1");
            Enter("backbarTextBox", "1");

            SelectBar(1, 0, 1);
            // Guide numbers run on across faces: the two front bars take 1 and 2, the pile pair 3
            // and the back bar 4. The pile pair's second bar, index 1, lies on the back.
            Assert.Equal("Back Design - Pile : GB(3) Back", Design("Back").Text);
            SelectBar(2, 0);
            Assert.Equal("Back Design - Back : GB(4)", Design("Back").Text);
            SelectBar(1, 0, 0);
            Assert.Equal("Front Design - Pile : GB(3) Front", Design("Front").Text);
            // Opening the front pile bar leaves the back window on its own bar.
            Assert.Equal("Back Design - Back : GB(4)", Design("Back").Text);
        }

        [Fact]
        public void DoubleClickOpensTheSelectedBar()
        {
            var click = new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0);
            NewProject(0, "4", "28", "18.5", "130");
            // The test has not selected a bar, so the window opens on the first front bar, as in
            // the first test.
            Call(Main, "guidebarTreeView_MouseDoubleClick", Main, click);
            Assert.Equal("Front Design - Front : layer (2)", Design().Text);
        }

        [Fact]
        public void FileOpenShowsTheLoadedLapping()
        {
            // A new name for each run keeps parallel or earlier runs from sharing the file.
            string file = Path.Combine(Path.GetTempPath(), "design-" + Guid.NewGuid() + ".xml");
            NewProject(0, "4", "28", "18.5", "130");
            SelectBar(0, 1);
            TypeLapping(Design(), "1-0/1-2");
            FileManager.Inst.SaveXML(file);
            Enter("courseTextBox", "6");
            // After the save, the course count and the lapping are changed, so the expected result
            // can only come from the loaded file.
            TypeLapping(Design(), "5-5");

            // The open handler waits in a modal dialog. The timer ticks inside that dialog's
            // message loop: it types the path into the empty plain ComboBox, presses Open, and
            // answers No to any message box.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    var controls = new List<Control>();
                    // Declared null first so the lambda can call itself for nested controls.
                    Action<Control> walk = null;
                    walk = c => { foreach (Control child in c.Controls) { controls.Add(child); walk(child); } };
                    walk(form);
                    if (form.Text == "Select Open Files")
                    {
                        // Comparing the exact type skips controls derived from ComboBox.
                        controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
                        controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    }
                    else if (form.GetType().Name == "MessageBoxForm")
                        controls.OfType<Button>().First(b => b.Text == "No").PerformClick();
                }
            };
            timer.Start();
            Call(Main, "openToolStripMenuItem_Click_1", Main, EventArgs.Empty);
            timer.Stop();
            File.Delete(file);

            // The loaded file brings back 4 courses with course 0 and course 1 typed, and the 5-5
            // is gone.
            Assert.Equal("1-0/1-2/0-0/0-0", Shown(Design()));
        }
    }
}
