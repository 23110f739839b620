/*
 * UI tests for the yarn list window, driven through the main form the way a user would drive it.
 * Each test starts a project, toggles the window through the menu click handler, and edits grid
 * cells through the grid's own editing control. It then checks both the shown cells and the
 * project's yarn data. Private fields and handlers are reached by their string names through Field
 * and Call. Application.DoEvents after each action lets queued UI work run before the asserts read
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Forms;
using TexTricot.Manager;
using Xunit;

namespace TexTricot.Tests
{
    public class YarnListTests : MainFormTest
    {
        /// <summary>
        /// Read again on each use, so after NewProject or OpenXML it gives the project that is
        /// current then, not the one the test started with.
        /// </summary>
        TCProject Project { get { return ProjectManager.Inst.Project; } }

        /// <summary>
        /// The menu handler toggles the window, so a first call opens it and a second closes it;
        /// the tests expect null here after a close.
        /// </summary>
        YarnListForm ToggleYarnList()
        {
            Call(Main, "yarnListToolStripMenuItem_Click", Main, EventArgs.Empty);
            Application.DoEvents();
            return OpenForm<YarnListForm>();
        }

        DataGridView Grid(YarnListForm form)
        {
            return Field<DataGridView>(form, "yarnGridView");
        }

        string Cell(YarnListForm form, int row, string column)
        {
            // The column is found from its private field and then its Index, so the lookup follows
            // the column wherever it sits; Convert.ToString turns a null Value into "", which the
            // blank-name check at the end of the load test relies on.
            return Convert.ToString(Grid(form).Rows[row].Cells[Field<DataGridViewColumn>(form, column).Index].Value);
        }

        /// <summary>Clicks into a cell, types or picks the value and leaves the cell.</summary>
        void Edit(YarnListForm form, int row, string column, string value)
        {
            var grid = Grid(form);
            // CurrentCell has to be set before BeginEdit so that the editing control belongs to
            // this cell; BeginEdit(true) selects the old text so the new value replaces it.
            grid.CurrentCell = grid.Rows[row].Cells[Field<DataGridViewColumn>(form, column).Index];
            grid.BeginEdit(true);
            // Combo box columns pick one of their listed items instead of taking free text, so the
            // value is selected rather than typed.
            var combo = grid.EditingControl as ComboBox;
            if (combo != null)
                combo.SelectedItem = value;
            else
                grid.EditingControl.Text = value;
            // EndEdit commits the value, which is what makes the form write it into the yarn.
            grid.EndEdit();
            Application.DoEvents();
        }

        [Fact]
        public void ASecondYarnKeepsItsValuesWhenTheWindowIsReopened()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var form = ToggleYarnList();
            // The new project starts with one yarn in row 0, so the added yarn is row 1.
            Field<Button>(form, "addButton").PerformClick();
            Edit(form, 1, "nameColumn", "Poly 75/36");
            Edit(form, 1, "thicknessColumn", "75");
            Edit(form, 1, "filamentsColumn", "36");
            // The colour goes through the form's private SetColor, so no colour dialog is opened.
            Call(form, "SetColor", 1, Color.Red);
            Edit(form, 1, "materialColumn", "POLYESTER");
            Edit(form, 1, "typeColumn", "SD");

            // The second toggle closes the window; the next toggle rebuilds it from the project.
            Assert.Null(ToggleYarnList());
            form = ToggleYarnList();

            Assert.Equal(2, Grid(form).Rows.Count);
            Assert.Equal("Poly 75/36", Cell(form, 1, "nameColumn"));
            Assert.Equal("75", Cell(form, 1, "thicknessColumn"));
            Assert.Equal("36", Cell(form, 1, "filamentsColumn"));
            Assert.Equal(Color.Red, Grid(form).Rows[1].Cells[Field<DataGridViewColumn>(form, "colorColumn").Index].Style.BackColor);
            Assert.Equal("POLYESTER", Cell(form, 1, "materialColumn"));
            Assert.Equal("SD", Cell(form, 1, "typeColumn"));
            // The model is checked as well as the grid, so a value shown but never stored would
            // fail.
            TCYarn yarn = Project.Yarns.GetYarn(1);
            Assert.Equal(75f, yarn.YarnInfo.Thickness);
            Assert.Equal(36, yarn.YarnInfo.Filaments);
            Assert.Equal(TCYarnMaterial.POLYESTER, yarn.Material);
            Assert.Equal(TCYarnType.SD, yarn.YarnType);
        }

        [Fact]
        public void CtrlZInTheWindowUndoesTheColour()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var form = ToggleYarnList();
            Color old = Project.Yarns.GetYarn(0).YarnColor.RGB;
            Call(form, "SetColor", 0, Color.Red);

            // Ctrl+Z goes to the form that hosts the floating pane, so undo must work while the
            // yarn window has focus.
            PressCtrlZ(form.FloatPane.FindForm());

            Assert.Equal(old, Project.Yarns.GetYarn(0).YarnColor.RGB);
            Assert.Equal(old, Grid(form).Rows[0].Cells[Field<DataGridViewColumn>(form, "colorColumn").Index].Style.BackColor);
        }

        [Fact]
        public void AThicknessTypedAsTextIsRefused()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var form = ToggleYarnList();
            Edit(form, 0, "thicknessColumn", "75");

            // The text is refused and the earlier 75 stays, both in the cell and in the yarn;
            // "3.5" is refused for filaments too, which stay at 0.
            Edit(form, 0, "thicknessColumn", "thick");
            Edit(form, 0, "filamentsColumn", "3.5");

            Assert.Equal("75", Cell(form, 0, "thicknessColumn"));
            Assert.Equal(75f, Project.Yarns.GetYarn(0).YarnInfo.Thickness);
            Assert.Equal("0", Cell(form, 0, "filamentsColumn"));
        }

        [Fact]
        public void EachInfoColumnSetsItsOwnValueAndKeepsTheOthers()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var form = ToggleYarnList();
            Edit(form, 0, "thicknessColumn", "75");
            Edit(form, 0, "contractionColumn", "1.5");
            Edit(form, 0, "reflectionColumn", "2.5");
            Edit(form, 0, "transparencyColumn", "3.5");
            Edit(form, 0, "costColumn", "4.5");
            Edit(form, 0, "codeColumn", "C1");
            Edit(form, 0, "makerColumn", "Hyosung");
            Edit(form, 0, "dateColumn", "2024-05-01");

            TCYarn yarn = Project.Yarns.GetYarn(0);
            // Setting the columns one after another and checking all values at the end catches any
            // column that writes over another.
            Assert.Equal(new[] { 75f, 1.5f, 2.5f, 3.5f, 4.5f }, new[] { yarn.YarnInfo.Thickness, yarn.YarnInfo.Contraction,
                yarn.YarnInfo.Reflection, yarn.YarnInfo.Transparency, yarn.YarnInfo.Cost });
            Assert.Equal(new[] { "C1", "Hyosung", "2024-05-01" }, new[] { yarn.Code, yarn.Maker, yarn.CommitDate });
        }

        [Fact]
        public void ANewProjectALoadedFileAndAnUndoShowAtOnce()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var form = ToggleYarnList();
            Field<Button>(form, "addButton").PerformClick();
            Assert.Equal(2, Grid(form).Rows.Count);
            // Undo is sent to the main form, and the window must drop the added row without being
            // reopened.
            PressCtrlZ(Main);
            Assert.Equal(1, Grid(form).Rows.Count);

            string path = Path.GetTempFileName();
            // A minimal file with two yarns; the temp file is deleted once OpenXML has read it.
            File.WriteAllText(path, "<root><project><environment><Project_type type=\"Tricot\"/><Course value=\"8\"/></environment><yarns>"
                + Yarn("A", 50) + Yarn("B", 150) + "</yarns></project></root>");
            FileManager.Inst.OpenXML(path);
            File.Delete(path);
            Assert.Equal(new[] { "A", "B" }, new[] { Cell(form, 0, "nameColumn"), Cell(form, 1, "nameColumn") });
            Assert.Equal("150", Cell(form, 1, "thicknessColumn"));

            // A fresh project must bring the grid back to one blank yarn.
            NewProject(0, "24", "28", "18.5", "130");
            Assert.Equal(1, Grid(form).Rows.Count);
            Assert.Equal("", Cell(form, 0, "nameColumn"));
        }

        /// <summary>
        /// Builds one yarn element in which only the name and thickness vary and every other value
        /// is fixed.
        /// </summary>
        static string Yarn(string name, int thickness)
        {
            return "<yarn><name>" + name + "</name><code/><maker/><thickness>" + thickness + "</thickness><filaments>1</filaments>"
                + "<yarncolor><RGB R=\"1\" G=\"2\" B=\"3\"/></yarncolor><contraction>0</contraction><reflection>0</reflection>"
                + "<transparency>0</transparency><material>P</material><type>SD</type><cost>0</cost><commitdate/></yarn>";
        }

        [Fact]
        public void ClosingTheWindowRemovesItsListeners()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var listeners = Field<Dictionary<Type, List<Delegate>>>(ActionManager.Inst, "mListeners");
            // The AEnvChange count is taken as a baseline before the window opens, so the check
            // only covers listeners the window adds.
            int env = listeners[typeof(AEnvChange)].Count;
            ToggleYarnList();
            ToggleYarnList();

            Assert.Empty(listeners[typeof(AYarnChange)]);
            Assert.Equal(env, listeners[typeof(AEnvChange)].Count);
        }
    }
}
