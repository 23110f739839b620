/*
 * Tests the smaller windows the main form opens: environment, about, treatment and jacquard. Each
 * test builds a project, calls the form's private handlers through the base class's reflection
 * helpers, and checks the open window, the shared project in ProjectManager.Inst and what gets
 * saved. Treatment and jacquard edits go into that shared project, so undo, course changes and a
 * loaded file show up in an already open window. The last test reads the action manager's private
 * listener table to check that opened windows leave no listeners behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Forms;
using TexTricot.Manager;
using Xunit;

namespace TexTricot.Tests
{
    /// <summary>Environment, About, Treatment and Jacquard windows.</summary>
    public class SmallWindowTests : MainFormTest
    {
        /// <summary>
        /// The project is fetched anew on each access, so it follows a project replaced by loading
        /// a file.
        /// </summary>
        TCProject Project { get { return ProjectManager.Inst.Project; } }

        string[] TreeLabels()
        {
            // Returns the labels under the tree's first root node, one per bar.
            return Field<TreeView>(Main, "guidebarTreeView").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void GBRelabelsTheFrontBarsAndIsKeptToTheNextStart()
        {
            NewProject(0, "24", "28", "18.5", "130");
            try
            {
                Call(Main, "environmentToolStripMenuItem_Click", Main, EventArgs.Empty);
                var form = OpenForm<EnvironmentForm>();
                // A fresh project starts with the setting off; the finally block below restores
                // this for other tests.
                Assert.False(Field<CheckBox>(form, "gbCheckBox").Checked);
                Field<CheckBox>(form, "gbCheckBox").Checked = true;
                Field<Button>(form, "okButton").PerformClick();
                // Lets the form's close be processed before the test checks that no environment
                // window remains.
                Application.DoEvents();

                Assert.Null(OpenForm<EnvironmentForm>());
                Assert.Equal(new[] { "Front : GB (1)", "Front : GB (2)" }, TreeLabels());

                // A new start: the setting is read again from what Save wrote.
                Properties.Settings.Default.GB = false;
                // Reload discards the in-memory false and rereads the stored value, so true here
                // proves the OK button saved it.
                Properties.Settings.Default.Reload();
                Assert.True(Properties.Settings.Default.GB);
                Call(Main, "environmentToolStripMenuItem_Click", Main, EventArgs.Empty);
                Assert.True(Field<CheckBox>(OpenForm<EnvironmentForm>(), "gbCheckBox").Checked);
            }
            finally
            {
                // Resets and saves the setting so other tests and later runs start with it off.
                Properties.Settings.Default.GB = false;
                Properties.Settings.Default.Save();
            }
        }

        [Fact]
        public void AboutShowsTheNameAndVersionAndCloses()
        {
            Call(Main, "aboutToolStripMenuItem_Click", Main, EventArgs.Empty);
            var form = OpenForm<ProgramAboutDialog>();

            Assert.Equal("TexTricot", Field<Label>(form, "nameLabel").Text);
            // The label must carry the assembly's own version, so the expected text is built from
            // it rather than written out.
            Assert.Equal("Version " + typeof(MainForm).Assembly.GetName().Version, Field<Label>(form, "versionLabel").Text);
            Field<Button>(form, "okButton").PerformClick();
            Application.DoEvents();
            Assert.Null(OpenForm<ProgramAboutDialog>());
        }

        TreatmentForm OpenTreatment()
        {
            Call(Main, "treatmentButton_Click", Main, EventArgs.Empty);
            return OpenForm<TreatmentForm>();
        }

        void ClickTreatment(TreatmentForm form, int column, int row)
        {
            // Calls the grid's click handler directly with a column and row, as a click on that
            // cell would.
            Call(form, "treatmentGridView_CellClick", form, new DataGridViewCellEventArgs(column, row));
        }

        bool TreatmentCell(TreatmentForm form, int column, int row)
        {
            // Cells hold booleans, so the cast fails if the grid stores anything else.
            return (bool)Field<DataGridView>(form, "treatmentGridView").Rows[row].Cells[column].Value;
        }

        [Fact]
        public void ShardingOnCourses1And3OfFrontBar1WithOneUndone()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var form = OpenTreatment();
            Assert.Equal("Front 1 Sharding", Field<DataGridView>(form, "treatmentGridView").Columns[0].HeaderText);

            // Rows are courses: rows 0 and 2 are courses 1 and 3 of the first front bar.
            ClickTreatment(form, 0, 0);
            ClickTreatment(form, 0, 2);
            // Undo reverts only the latest click, so course 3 is cleared in both the project and
            // the open grid while course 1 stays set.
            PressCtrlZ(Main);

            var chainlink = Project.Chainlinks.GetChainlink(0);
            Assert.True(chainlink.GetSetting(0).Sharding);
            Assert.False(chainlink.GetSetting(2).Sharding);
            Assert.True(TreatmentCell(form, 0, 0));
            Assert.False(TreatmentCell(form, 0, 2));
            // The click must change only sharding, leaving looping and the rack value at their
            // defaults.
            Assert.False(chainlink.GetSetting(0).Looping);
            Assert.Equal(TCChainlink.DEFAULT_MMRACK, chainlink.GetSetting(0).MMRack);
        }

        [Fact]
        public void TreatmentFollowsTheCourseCountTheBarsAndALoadedFile()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var form = OpenTreatment();
            var grid = Field<DataGridView>(form, "treatmentGridView");
            // As the header asserts show, columns come in pairs per bar, sharding then looping:
            // column 3 is the second bar's looping, and column 5 the third bar's, the back bar
            // added below.
            ClickTreatment(form, 3, 1);
            Assert.True(Project.Chainlinks.GetChainlink(1).GetSetting(1).Looping);

            Enter("courseTextBox", "30");
            Enter("backbarTextBox", "1");
            // The open grid follows the course count and bar count entered in the main form
            // without being reopened.
            Assert.Equal(30, grid.Rows.Count);
            Assert.Equal("Back 1 Looping", grid.Columns[5].HeaderText);

            string path = Path.GetTempFileName();
            // The file holds one front bar and two courses, only the second of them looping.
            File.WriteAllText(path, "<root><project><environment><Project_type type=\"Tricot\"/><Course value=\"2\"/></environment>"
                + "<guidebar><bar_info total=\"1\"><frontbar value=\"1\" complete=\"0\"/><pilebar value=\"0\" complete=\"0\"/>"
                + "<backbar value=\"0\" complete=\"0\"/></bar_info><bars><bar face=\"front\" index=\"0\"><threading xstart=\"0\"/></bar></bars></guidebar>"
                + "<chainlinks><chainlink><courses>" + Course(false) + Course(true) + "</courses></chainlink></chainlinks></project></root>");
            FileManager.Inst.OpenXML(path);
            File.Delete(path);

            // One bar gives one sharding and one looping column.
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(2, grid.Columns.Count);
            Assert.False(TreatmentCell(form, 1, 0));
            Assert.True(TreatmentCell(form, 1, 1));
        }

        static string Course(bool loop)
        {
            // bool.ToString gives "True" or "False", so it is lowered to match the lowercase
            // values the file format uses.
            return "<course x1=\"0\" x2=\"1\" y=\"0\" mmrack=\"1700\" runin=\"0\" raise=\"false\" force=\"false\" sharding=\"false\" loop=\"" + loop.ToString().ToLower() + "\"/>";
        }

        JacquardDesginSimple OpenJacquard()
        {
            Call(Main, "Button_Jacquard_Click", Main, EventArgs.Empty);
            return OpenForm<JacquardDesginSimple>();
        }

        void EnterNeedles(JacquardDesginSimple form, string text)
        {
            var box = Field<TextBox>(form, "needleTextBox");
            box.Text = text;
            // The count is applied only on Enter, so the key handler is called with that key after
            // the text is set.
            Call(form, "needleTextBox_KeyDown", box, new KeyEventArgs(Keys.Enter));
        }

        /// <summary>A click in the middle of the cell of a needle and a course.</summary>
        void ClickCell(JacquardDesginSimple form, int needle, int course)
        {
            var panel = Field<Panel>(form, "patternPanel");
            // Cells are square and their side is derived from the panel height. For example, a
            // 49-pixel panel with 4 courses gives (49 − 1) / 4 = 12, so needle 1, course 1 is
            // clicked at (18, 18).
            int cell = (panel.Height - 1) / ProjectManager.Inst.Jacquard.Courses;
            Call(form, "patternPanel_MouseClick", panel, new MouseEventArgs(MouseButtons.Left, 1, needle * cell + cell / 2, course * cell + cell / 2, 0));
        }

        [Fact]
        public void ADiagonalInAnEightNeedleRepeatIsWrittenBySave()
        {
            NewProject(2, "8", "28", "18.5", "130");
            var form = OpenJacquard();
            EnterNeedles(form, "8");
            // Clicking needle i on course i for all eight gives a diagonal.
            for (int i = 0; i < 8; i++)
                ClickCell(form, i, i);

            // The Simulation button writes the jacquard, then starts the player: the test waits
            // for it to end.
            Call(Main, "simulationToolStripMenuItem_Click", Main, EventArgs.Empty);
            // Polls up to 10 s for the player to end; the result is not asserted, since only the
            // written file is checked.
            for (int i = 0; i < 200 && Field<System.Diagnostics.Process>(Main, "simulationProgram") != null; i++)
                System.Threading.Thread.Sleep(50);

            // Line i has a single 1 at position i, for example "00100000" for i = 2.
            Assert.Equal(Enumerable.Range(0, 8).Select(i => new string('0', i) + "1" + new string('0', 7 - i)),
                File.ReadAllLines(FileManager.SIM_JACQUARD_PATH));
        }

        [Fact]
        public void ANeedleCountAsTextOrZeroIsRefused()
        {
            NewProject(2, "8", "28", "18.5", "130");
            var form = OpenJacquard();
            EnterNeedles(form, "12");
            TCJacquard jacquard = ProjectManager.Inst.Jacquard;

            // Text and zero are both refused and shown in red.
            EnterNeedles(form, "twelve");
            Assert.Equal(System.Drawing.Color.Red, Field<TextBox>(form, "needleTextBox").ForeColor);
            EnterNeedles(form, "0");
            Assert.Equal(System.Drawing.Color.Red, Field<TextBox>(form, "needleTextBox").ForeColor);

            // The refused entries must keep the same jacquard object with its earlier valid needle
            // count.
            Assert.Same(jacquard, ProjectManager.Inst.Jacquard);
            Assert.Equal(12, jacquard.Needles);
        }

        [Fact]
        public void TheJacquardFollowsTheCourseCountAndKeepsTheCellsItStillHas()
        {
            NewProject(2, "8", "28", "18.5", "130");
            var form = OpenJacquard();
            Assert.NotNull(ProjectManager.Inst.Jacquard);
            ClickCell(form, 1, 1);
            ClickCell(form, 2, 7);
            ClickCell(form, 0, 0);
            // Clicking the same cell twice toggles it back off.
            ClickCell(form, 0, 0);

            // Cutting to 4 courses drops the cell on course 7. Cutting to 3 needles keeps the cell
            // at needle 1, course 1.
            Enter("courseTextBox", "4");
            EnterNeedles(form, "3");

            TCJacquard jacquard = ProjectManager.Inst.Jacquard;
            Assert.Equal(4, jacquard.Courses);
            Assert.Equal(3, jacquard.Needles);
            Assert.True(jacquard[1, 1]);
            Assert.False(jacquard[0, 0]);
            // Four 12-pixel courses plus one pixel, the height the cell formula in ClickCell
            // divides back.
            Assert.Equal(4 * 12 + 1, Field<Panel>(form, "patternPanel").Height);
        }

        [Fact]
        public void ClosingTreatmentAndJacquardRemovesTheirListeners()
        {
            NewProject(2, "8", "28", "18.5", "130");
            // The listener table is keyed by action type; counts are taken before any window
            // opens.
            var listeners = Field<Dictionary<Type, List<Delegate>>>(ActionManager.Inst, "mListeners");
            int env = listeners[typeof(AEnvChange)].Count;
            int guide = listeners[typeof(AGuideChange)].Count;
            OpenTreatment();
            OpenJacquard();
            OpenTreatment();
            OpenJacquard();

            Assert.Equal(env, listeners[typeof(AEnvChange)].Count);
            Assert.Equal(guide, listeners[typeof(AGuideChange)].Count);
            // The indexer needs a chainlink-change entry to exist, and after the windows are
            // opened twice it must be empty.
            Assert.Empty(listeners[typeof(AChainlinkChange)]);
        }
    }
}
