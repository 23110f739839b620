/*
 * Drives the chainlink guide bar window of a tricot project and checks the yarn-use figures it
 * derives: ends in use, metres and grams per yard, and each bar's share. Each test builds its
 * project with NewProject and the main window's menu handler, and keeps the opened window in
 * mForm. Bar, Grid and Shown look up the window's controls and the selected bar anew on every
 * read, so they always reflect the current state. Type and TypeCell imitate keyboard entry.
 * Setting a grid Value or a check box directly is also enough for the window to react, as the
 * asserts on Bar show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Forms;
using Xunit;
using ActionManager = TexTricot.Manager.ActionManager;

namespace TexTricot.Tests
{
    public class GuideBarWindowTests : MainFormTest
    {
        /// <summary>
        /// Set by ThreadOneInOneOut or by a test before any helper below reads the window's
        /// controls.
        /// </summary>
        ChainlinkGuideBarForm mForm;

        /// <summary>
        /// Read afresh each time, so after a tree selection or a new project it gives the bar now
        /// selected rather than the one the window first showed.
        /// </summary>
        TCTricotBar Bar { get { return ProjectManager.Inst.Context.GetSelectedBar(ProjectManager.Inst.Project); } }
        DataGridView Grid { get { return Field<DataGridView>(mForm, "threadGridView"); } }
        string Shown(string box) { return Field<TextBox>(mForm, box + "TextBox").Text; }

        /// <summary>Types the text into a box of the window and presses Enter.</summary>
        void Type(string box, string text, string handler = null)
        {
            var textBox = Field<TextBox>(mForm, box + "TextBox");
            textBox.Text = text;
            // The handler defaults to the box's own KeyDown handler. Boxes that share one pass it
            // in: Type("beam", "3", "capacityTextBox") calls capacityTextBox_KeyDown with
            // beamTextBox as sender.
            Call(mForm, (handler ?? box + "TextBox") + "_KeyDown", textBox, new KeyEventArgs(Keys.Enter));
        }

        /// <summary>Types the text into a cell of the threading grid and leaves it.</summary>
        void TypeCell(int row, int column, string text)
        {
            // Making the cell current before BeginEdit is what creates EditingControl. EndEdit
            // then commits the typed text through the grid's edit path, unlike setting Value.
            Grid.CurrentCell = Grid.Rows[row].Cells[column];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = text;
            Grid.EndEdit();
        }

        /// <summary>
        /// The issue's tricot project, yarn 0 of 40 denier, the window open on front bar 1, which
        /// gets a second thread, threaded out, and auto-calculate turned on.
        /// </summary>
        void ThreadOneInOneOut()
        {
            // Width 10 at 28 WPI gives 280 complete needles. The new project has two front bars
            // and one yarn.
            NewProject(0, "24", "28", "18.5", "10");
            ActionManager.Inst.DoAction(AYarnChange.TCASetInfo(0, new TCYarnInfo { Thickness = 40 }));
            Call(Main, "guideBarToolStripMenuItem_Click", Main, EventArgs.Empty);
            mForm = OpenForm<ChainlinkGuideBarForm>();
            Field<Button>(mForm, "addThreadButton").PerformClick();
            // Clearing the first cell of row 1 threads the second thread out, so the two-thread
            // pattern uses half of the 280 needles: 140 ends.
            Grid.Rows[1].Cells[0].Value = false;
            // Auto-calculate is switched on last, so the figures the tests assert are the computed
            // ones and the GPY box becomes read-only.
            Field<CheckBox>(mForm, "autoCalcCheckBox").Checked = true;
        }

        /// <summary>
        /// Expected grams per yard for a number of ends. Metres per yard is 1.7 m a rack times
        /// racks per yard: 18.5 courses a cm times 91.44 cm a yard over 480 courses a rack, about
        /// 5.9912 m. Denier is grams per 9000 m, so 140 ends of 40 denier give 5.9912 * 140 * 40 /
        /// 9000, shown as 3.7279.
        /// </summary>
        static string Gpy(int totalUse)
        {
            double mpy = 1700 / 1000.0 * (18.5 * 91.44 / 480);
            return (mpy * totalUse * 40 / 9000).ToString("0.####");
        }

        [Fact]
        public void OneInOneOutGivesTheFormulasFigures()
        {
            ThreadOneInOneOut();

            Assert.Equal(2, Grid.Rows.Count);
            Assert.Equal("140", Shown("totalUse"));
            Assert.Equal("140", Shown("use"));
            Assert.Equal("1700", Shown("mmPerRack"));
            // 1.7 is the 1700 mm per rack in metres, the same figure Gpy starts from.
            Assert.Equal((1.7 * 18.5 * 91.44 / 480).ToString("0.####"), Shown("mpy"));
            Assert.Equal(Gpy(140), Shown("gpy"));
            // The other front bar is all in: 280 ends, twice this bar's grams.
            Assert.Equal((100.0 / 3).ToString("0.####"), Shown("percent"));
            Assert.True(Field<TextBox>(mForm, "gpyTextBox").ReadOnly);
        }

        [Fact]
        public void ThreadingAllInChangesTheFigures()
        {
            ThreadOneInOneOut();
            // Threading row 1 in makes every needle carry yarn. The 280 ends now equal the other
            // front bar's, so the share drops to 50.
            Grid.Rows[1].Cells[0].Value = true;

            Assert.True(Bar.GetThreadInfo(1).IsThreadIn);
            Assert.Equal("280", Shown("totalUse"));
            Assert.Equal(Gpy(280), Shown("gpy"));
            Assert.Equal("50", Shown("percent"));
        }

        [Fact]
        public void CtrlZUndoesTheThreadingChange()
        {
            ThreadOneInOneOut();
            Grid.Rows[1].Cells[0].Value = true;
            // Undo must reach both the model and the grid cell, and the figures return to the
            // one-in-one-out values.
            PressCtrlZ(mForm);

            Assert.False(Bar.GetThreadInfo(1).IsThreadIn);
            Assert.Equal(false, Grid.Rows[1].Cells[0].Value);
            Assert.Equal("140", Shown("totalUse"));
            Assert.Equal(Gpy(140), Shown("gpy"));
        }

        [Fact]
        public void CountZeroAndYarnPastTheListAreRefused()
        {
            ThreadOneInOneOut();
            // Count 0 on row 0 is refused. So is yarn index 1 on row 1, because the project has
            // only yarn 0.
            TypeCell(0, 1, "0");
            TypeCell(1, 2, "1");

            Assert.Equal(Color.Red, Grid.Rows[0].Cells[1].Style.ForeColor);
            Assert.Equal(Color.Red, Grid.Rows[1].Cells[2].Style.ForeColor);
            Assert.Equal(1, Bar.GetThreadInfo(0).Count);
            Assert.Equal(0, Bar.GetThreadInfo(1).YarnIndex);
            // The last recorded action is still the auto-calculate change from ThreadOneInOneOut,
            // so neither refused entry reached the action list.
            Assert.Equal("Change Auto Calculate", Field<ToolStripStatusLabel>(Main, "actionNameStatusLabel").Text);

            // Three ends in and one out per four needles: 280 * 3 / 4 = 210.
            TypeCell(0, 1, "3");
            Assert.Equal(3, Bar.GetThreadInfo(0).Count);
            Assert.Equal("210", Shown("totalUse"));
        }

        [Fact]
        public void FollowsTheSelectionAndANewProject()
        {
            ThreadOneInOneOut();
            var tree = Field<TreeView>(Main, "guidebarTreeView");
            // Node 1 under Front Bars is the second front bar. It is threaded all in, giving one
            // grid row and 280 ends.
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            Application.DoEvents();

            Assert.Equal("Bar: FRONT 2", Field<Label>(mForm, "barLabel").Text);
            Assert.Equal(1, Grid.Rows.Count);
            Assert.Equal("280", Shown("totalUse"));

            // A loaded file, like File > New, makes a new project and runs its actions.
            NewProject(0, "24", "28", "18.5", "20");
            // Width 20 at 28 WPI gives 560 needles. The still-open window goes back to front bar
            // 1, with auto-calculate off again.
            Assert.Equal("Bar: FRONT 1", Field<Label>(mForm, "barLabel").Text);
            Assert.Equal("560", Shown("completeNeedle"));
            Assert.False(Field<CheckBox>(mForm, "autoCalcCheckBox").Checked);

            // With no front bars there is no bar to edit, so the start box is disabled.
            Enter("frontbarTextBox", "0");
            Assert.False(Field<TextBox>(mForm, "startTextBox").Enabled);
        }

        [Fact]
        public void FiguresFollowCoursesYarnsWidthAndEnteredNeedlesAndBeams()
        {
            ThreadOneInOneOut();
            TCCourseSetting setting = ProjectManager.Inst.Project.Chainlinks.GetChainlink(0).GetSetting(0);
            // Only course 0 of the 24 changes, so the shown figure is the average: (23 * 1700 +
            // 2180) / 24 = 1720.
            setting.MMRack = 2180;
            ActionManager.Inst.DoAction(AChainlinkChange.TCASetSetting(0, 0, setting));
            Assert.Equal("1720", Shown("mmPerRack"));

            // Width 20 doubles the needles to 560, and one in one out leaves 280 ends.
            Enter("widthTextBox", "20");
            Assert.Equal("280", Shown("totalUse"));
            Assert.Equal("Default: 560", Field<Label>(mForm, "defaultNeedleLabel").Text);

            // An entered complete needle count overrides the default: 100 needles, half threaded,
            // give 50. Entering 0 brings back the 560 default.
            Type("completeNeedle", "100");
            Assert.Equal("50", Shown("totalUse"));
            Type("completeNeedle", "0");
            Assert.Equal("560", Shown("completeNeedle"));

            // Spreading the 280 ends over 3 beams shows 93 a beam, the 93.33 cut to a whole
            // number.
            Type("beam", "3", "capacityTextBox");
            Assert.Equal("93", Shown("use"));

            // A yarn change reaches the window too. Here 1.72 is the 1720 mm per rack in metres.
            ActionManager.Inst.DoAction(AYarnChange.TCASetInfo(0, new TCYarnInfo { Thickness = 80 }));
            Assert.Equal((1.72 * 18.5 * 91.44 / 480 * 280 * 80 / 9000).ToString("0.####"), Shown("gpy"));
        }

        [Fact]
        public void DefaultCompleteNeedleIsTheEnteredWidthTimesWpiRoundedDown()
        {
            // Width 2.1 at 30 WPI: 2.1 * 30 gives 63 needles.
            NewProject(0, "24", "30", "18.5", "2.1");
            Call(Main, "guideBarToolStripMenuItem_Click", Main, EventArgs.Empty);
            mForm = OpenForm<ChainlinkGuideBarForm>();
            Assert.Equal("63", Shown("completeNeedle"));
        }

        [Fact]
        public void EnteredCapacityStaysWithAutoOffAndTextIsRefused()
        {
            ThreadOneInOneOut();
            // With auto-calculate off the capacity boxes become editable, and entered values are
            // not overwritten by later changes such as the width.
            Field<CheckBox>(mForm, "autoCalcCheckBox").Checked = false;
            Assert.False(Field<TextBox>(mForm, "gpyTextBox").ReadOnly);

            Type("totalUse", "500", "capacityTextBox");
            Enter("widthTextBox", "20");
            Assert.Equal(500, Bar.CapacityInfo.TotalUSE);
            Assert.Equal("500", Shown("totalUse"));

            // Set without Enter, the zero beam is only checked when Enter in the GPY box runs the
            // shared handler. That handler then marks both boxes red and keeps beam 1.
            Field<TextBox>(mForm, "beamTextBox").Text = "0";
            Type("gpy", "abc", "capacityTextBox");
            Assert.Equal(Color.Red, Field<TextBox>(mForm, "gpyTextBox").ForeColor);
            Assert.Equal(Color.Red, Field<TextBox>(mForm, "beamTextBox").ForeColor);
            Assert.Equal(1, Bar.CapacityInfo.Beam);
            // A non-number start is refused and the start point stays 0.
            Type("start", "x");
            Assert.Equal(0, Bar.StartPoint);

            // Start, formula and no-tension write straight to the bar while auto-calculate is off.
            Type("start", "4");
            Type("formula", "2");
            Field<CheckBox>(mForm, "noTensionCheckBox").Checked = true;
            Assert.Equal(4, Bar.StartPoint);
            Assert.Equal(2, Bar.CalcInfo.formula);
            Assert.True(Bar.CalcInfo.noTension);
        }
    }
}
