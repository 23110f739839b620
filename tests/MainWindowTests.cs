/*
 * Exercises the main window: the licence check, the empty start state, creating a project, the
 * environment and bar boxes of the right panel, the bar tree, Ctrl+Z undo and exit. Tests run the
 * window's private handlers by name through Call and read its controls through Field. They check
 * both the shown text and the project held by ProjectManager.Inst, reached through the Project
 * property. TreeLabels flattens the bar tree in drawing order, so whole trees compare as one
 * array.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Forms;
using TexTricot.Manager;
using Xunit;

namespace TexTricot.Tests
{
    public class MainWindowTests : MainFormTest
    {
        TCProject Project { get { return ProjectManager.Inst.Project; } }

        string[] TreeLabels()
        {
            var labels = new System.Collections.Generic.List<string>();
            Action<TreeNodeCollection> walk = null;
            // The lambda calls itself, so it is declared null first and assigned after. Each
            // node's text is added before its children's, giving a depth-first, top-to-bottom
            // list.
            walk = nodes => { foreach (TreeNode node in nodes) { labels.Add(node.Text); walk(node.Nodes); } };
            walk(Field<TreeView>(Main, "guidebarTreeView").Nodes);
            return labels.ToArray();
        }

        [Fact]
        public void LicenceCheckRefusesWithoutDongle()
        {
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, and the message box's modal loop keeps
            // it ticking while checkHasp waits on the box.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The form list is copied first because closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        // The control texts and caption are recorded only to prove a box was
                        // shown. Closing it lets checkHasp return.
                        shown = string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)) + form.Text;
                        timer.Stop();
                        form.Close();
                    }
            };
            timer.Start();
            Assert.False(new HASPManager().checkHasp());
            timer.Stop();
            // Refusal alone is not enough: a message must have been put in front of the user.
            Assert.NotNull(shown);
        }

        [Fact]
        public void StartsWithNoProjectAndItsButtonsOff()
        {
            // No project exists before File > New, so project-bound commands start disabled and
            // the capture item starts hidden.
            Assert.Null(Project);
            Assert.False(Field<Button>(Main, "chainlinkDesignButton").Enabled);
            Assert.False(Field<Button>(Main, "simulationButton").Enabled);
            Assert.False(Field<ToolStripMenuItem>(Main, "saveToolStripMenuItem").Enabled);
            Assert.False(Field<ToolStripMenuItem>(Main, "totalCostToolStripMenuItem").Enabled);
            Assert.False(Field<ToolStripMenuItem>(Main, "captureImageToolStripMenuItem").Available);
            Assert.Empty(Field<TreeView>(Main, "guidebarTreeView").Nodes);
        }

        [Fact]
        public void NewProjectFillsThePanelTreeAndButtons()
        {
            // The name File > Open leaves behind; a new project has no file.
            ProjectManager.Inst.Name = "mesh.trc";
            // Type 0 is tricot, with 24 courses, 28 WPI, 18.5 CPC and width 130.
            NewProject(0, "24", "28", "18.5", "130");

            // The old name is cleared both in the manager and in its box.
            Assert.Equal("", ProjectManager.Inst.Name);
            Assert.Equal("", Field<TextBox>(Main, "projectNameTextBox").Text);

            Assert.Equal(TCProjectType.TRICOT, Project.Environment.ProjectType);
            Assert.Equal(24, Project.Environment.Course);
            Assert.Equal(24, Project.Chainlinks.CourseCount);
            Assert.Equal("24", Field<TextBox>(Main, "courseTextBox").Text);
            Assert.Equal("28", Field<TextBox>(Main, "wpiTextBox").Text);
            Assert.Equal("18.5", Field<TextBox>(Main, "cpcTextBox").Text);
            Assert.Equal("130", Field<TextBox>(Main, "widthTextBox").Text);
            Assert.Equal(1, Project.Yarns.YarnCount);
            // A new tricot project has two front bars and one yarn. The tree lists the higher
            // layer number first.
            Assert.Equal(2, Project.GuideBars.FrontBarCount);
            Assert.Equal(new[] { "Front Bars", "Front : layer (2)", "Front : layer (1)" }, TreeLabels());
            Assert.True(Field<Button>(Main, "simulationButton").Enabled);
            Assert.True(Field<Button>(Main, "JacquardButton").Enabled);
            Assert.True(Field<ToolStripMenuItem>(Main, "saveToolStripMenuItem").Enabled);
            foreach (string item in new[] { "yarnMakerToolStripMenuItem1", "treatmentToolStripMenuItem", "captureImageToolStripMenuItem" })
                Assert.True(Field<ToolStripMenuItem>(Main, item).Available);
            // The new-project dialog closes once its values are accepted.
            Assert.Null(OpenForm<InitiativeForm>());
        }

        [Fact]
        public void NewProjectRefusesAnEmptyCourse()
        {
            // The empty course fails: no project is made, and the dialog stays open with its
            // course box red.
            NewProject(1, "", "28", "18.5", "130");

            Assert.Null(Project);
            var form = OpenForm<InitiativeForm>();
            Assert.NotNull(form);
            Assert.Equal(Color.Red, Field<TextBox>(form, "courseTextBox").ForeColor);
        }

        [Fact]
        public void EnvironmentBoxesFilterKeysAndApplyOnEnter()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var course = Field<TextBox>(Main, "courseTextBox");

            var letter = new KeyEventArgs(Keys.A);
            // A letter is swallowed through SuppressKeyPress. A digit passes and turns the text
            // red, marking an edit that is not yet applied.
            Call(Main, "courseTextBox_KeyDown", course, letter);
            Assert.True(letter.SuppressKeyPress);
            Call(Main, "courseTextBox_KeyDown", course, new KeyEventArgs(Keys.D5));
            Assert.Equal(Color.Red, course.ForeColor);

            // Enter applies the value and turns the box black again. 99999 is stored as 5000 in
            // both the environment and the chainlink course count.
            Enter("courseTextBox", "99999");
            Assert.Equal(Color.Black, course.ForeColor);
            Assert.Equal(5000, Project.Environment.Course);
            Assert.Equal(5000, Project.Chainlinks.CourseCount);

            // The period key is allowed for decimals, but a text with two periods is refused and
            // CPC stays 18.5.
            Call(Main, "cpcTextBox_KeyDown", Field<TextBox>(Main, "cpcTextBox"), new KeyEventArgs(Keys.OemPeriod));
            Enter("cpcTextBox", "1.2.3");
            Assert.Equal(Color.Red, Field<TextBox>(Main, "cpcTextBox").ForeColor);
            Assert.Equal(18.5f, Project.Environment.CPC);

            // WPI takes a whole number and width a decimal.
            Enter("wpiTextBox", "32");
            Enter("widthTextBox", "10.5");
            Assert.Equal(32, Project.Environment.WPI);
            Assert.Equal(10.5f, Project.Environment.Width);
        }

        [Fact]
        public void BarBoxesSetTheCountsAndTheTree()
        {
            NewProject(0, "24", "28", "18.5", "130");
            // One pile bar entered becomes two pile bars in the model, shown as one GB node with
            // Front and Back children. The total is 1 + 2 + 2 = 5, with one chainlink per bar.
            Enter("frontbarTextBox", "1");
            Enter("pilebarTextBox", "1");
            Enter("backbarTextBox", "2");

            Assert.Equal(1, Project.GuideBars.FrontBarCount);
            Assert.Equal(2, Project.GuideBars.PileBarCount);
            Assert.Equal(2, Project.GuideBars.BackBarCount);
            Assert.Equal("5", Field<TextBox>(Main, "totalbarTextBox").Text);
            Assert.Equal("1", Field<TextBox>(Main, "pilebarTextBox").Text);
            Assert.Equal(5, Project.Chainlinks.ChainlinkCount);
            // Bars are numbered across faces in order (front, pile, back), so the pile node is
            // GB(2) and the back bars GB(3) and GB(4).
            Assert.Equal(new[] { "Front Bars", "Front : layer (1)", "Pile Bars", "Pile : GB(2)", "Front", "Back",
                "Back Bars", "Back : GB(3)", "Back : GB(4)" }, TreeLabels());

            // The GB setting renames front bars from layer numbers to GB numbers. The new names
            // show after the next bar count is entered.
            Properties.Settings.Default.GB = true;
            Enter("frontbarTextBox", "2");
            Assert.Equal("Front : GB (1)", TreeLabels()[1]);
        }

        [Fact]
        public void ClickingABarSelectsIt()
        {
            // Type 1 is double raschel, here with one pile bar entered.
            NewProject(1, "24", "28", "18.5", "130");
            Enter("pilebarTextBox", "1");
            var tree = Field<TreeView>(Main, "guidebarTreeView");

            // The Back child of the pile bar: the selection becomes pile index 1, while the box
            // names the pile node.
            TreeNode back = tree.Nodes[1].Nodes[0].Nodes[1];
            tree.SelectedNode = back;
            // DoEvents lets the tree's selection event run before the asserts.
            Application.DoEvents();

            Assert.Equal(TCBarFace.PILE, ProjectManager.Inst.Context.SelectedEntry.Face);
            Assert.Equal(1, ProjectManager.Inst.Context.SelectedEntry.Index);
            Assert.Equal("Pile : GB(3)", Field<TextBox>(Main, "selectTextBox").Text);
        }

        [Fact]
        public void DoubleClickingTheBarTreeOpensTheSelectedBarsDesign()
        {
            var tree = Field<TreeView>(Main, "guidebarTreeView");
            var doubleClick = new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0);
            var secondBar = new FormManager.FormSelectionArgs { entry = new TCBarEntry(TCBarFace.FRONT, 1) };
            // With no project, a double click on the tree must do nothing and not throw.
            Call(tree, "OnMouseDoubleClick", doubleClick);

            NewProject(0, "24", "28", "18.5", "130");
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            Application.DoEvents();
            // A double click on the main window itself opens nothing. Only the tree's double click
            // opens the design window, for the selected FRONT index 1.
            Call(Main, "OnMouseDoubleClick", doubleClick);
            Assert.False(FormManager.Inst.IsFormOpen<ChainlinkDesignForm>(secondBar));

            Call(tree, "OnMouseDoubleClick", doubleClick);
            Assert.True(FormManager.Inst.IsFormOpen<ChainlinkDesignForm>(secondBar));
        }

        [Fact]
        public void CtrlZUndoesInTheMainAndAFloatingWindow()
        {
            NewProject(0, "24", "28", "18.5", "130");
            // NewProject's own steps are recorded: one undo removes the last added front bar.
            PressCtrlZ(Main);
            Assert.Equal(1, Project.GuideBars.FrontBarCount);
            Assert.Equal("1", Field<TextBox>(Main, "frontbarTextBox").Text);

            Enter("courseTextBox", "40");
            Enter("backbarTextBox", "3");
            // Undo takes back only the latest action, the back bars, and reports it in the status
            // bar.
            PressCtrlZ(Main);
            Assert.Equal(0, Project.GuideBars.BackBarCount);
            Assert.Equal("Undone", Field<ToolStripStatusLabel>(Main, "actionStatusStatusLabel").Text);

            FormManager.Inst.OpenForm<YarnListForm>();
            // The floating yarn list shares the action list, so Ctrl+Z there undoes the earlier
            // course change in the main window too.
            var floating = OpenForm<YarnListForm>().FloatPane.FindForm();
            PressCtrlZ(floating);
            Assert.Equal(24, Project.Environment.Course);
            Assert.Equal(24, Project.Chainlinks.CourseCount);
            Assert.Equal("24", Field<TextBox>(Main, "courseTextBox").Text);
        }

        [Fact]
        public void CtrlZWithNothingToUndoChangesNothing()
        {
            // With no project, Ctrl+Z changes nothing.
            PressCtrlZ(Main);
            Assert.Null(Project);

            NewProject(0, "24", "28", "18.5", "130");
            // More undos than the new project recorded: front bars go to 0, but the project and
            // its tricot type remain.
            for (int i = 0; i < 10; i++)
                PressCtrlZ(Main);
            Assert.Equal(0, Project.GuideBars.FrontBarCount);
            Assert.Equal(TCProjectType.TRICOT, Project.Environment.ProjectType);
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            // The exit handler hides the window once the queued events have run.
            Call(Main, "exitToolStripMenuItem_Click", Main, EventArgs.Empty);
            Application.DoEvents();
            Assert.False(Main.Visible);
        }
    }
}
