/*
 * Edits the project's fabric and machine details in one dialog. The constructor copies the current
 * values from the project's production data into text boxes, with numbers as ToString text. OK
 * parses the eight number boxes, and only if all of them parse does it send one set-fabric and one
 * set-machine action through ActionManager and close the form. Cancel closes the form without
 * sending anything.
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
    /// Production > Property: the fabric and the machine of the project.
    /// </summary>
    public partial class FabricInfoForm : Form
    {
        public FabricInfoForm()
        {
            InitializeComponent();
            // Values are read once, when the form is built; this form registers no change
            // listener, so later project changes don't refresh the boxes.
            TCFabric fabric = ProjectManager.Inst.Project.Production.FabricInfo;
            fabricNameTextBox.Text = fabric.Name;
            codeTextBox.Text = fabric.Code;
            departmentTextBox.Text = fabric.Department;
            dateTextBox.Text = fabric.Date;
            // Numbers are shown with ToString in the current culture, the same culture TryParse
            // uses on OK, so an unchanged value parses back.
            testWeightTextBox.Text = fabric.TestWeight.ToString();
            testWidthTextBox.Text = fabric.TestWidth.ToString();
            testHeightTextBox.Text = fabric.TestHeight.ToString();
            cutYardTextBox.Text = fabric.CutYard.ToString();
            descriptionTextBox.Text = fabric.Description;

            TCMachineInfo machine = ProjectManager.Inst.Project.Production.MachineInfo;
            machineNameTextBox.Text = machine.Name;
            runtimeTextBox.Text = machine.Runtime.ToString();
            efficiencyTextBox.Text = machine.Efficiency.ToString();
            rpmTextBox.Text = machine.RPM.ToString();
            quantityTextBox.Text = machine.Quantity.ToString();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            float testWeight, testWidth, testHeight, runtime;
            // Cut yard, efficiency, RPM and quantity parse as whole numbers, so "12.5" turns those
            // boxes red while the float boxes accept it.
            int cutYard, efficiency, rpm, quantity;
            // A number box whose text is not a number turns red, nothing is applied and the form
            // stays open.
            bool ok = InputManager.CheckInput(testWeightTextBox, float.TryParse(testWeightTextBox.Text, out testWeight));
            // Using &= rather than && evaluates every remaining check even after a failure, so all
            // bad boxes are marked in a single click.
            ok &= InputManager.CheckInput(testWidthTextBox, float.TryParse(testWidthTextBox.Text, out testWidth));
            ok &= InputManager.CheckInput(testHeightTextBox, float.TryParse(testHeightTextBox.Text, out testHeight));
            ok &= InputManager.CheckInput(cutYardTextBox, int.TryParse(cutYardTextBox.Text, out cutYard));
            ok &= InputManager.CheckInput(runtimeTextBox, float.TryParse(runtimeTextBox.Text, out runtime));
            ok &= InputManager.CheckInput(efficiencyTextBox, int.TryParse(efficiencyTextBox.Text, out efficiency));
            ok &= InputManager.CheckInput(rpmTextBox, int.TryParse(rpmTextBox.Text, out rpm));
            ok &= InputManager.CheckInput(quantityTextBox, int.TryParse(quantityTextBox.Text, out quantity));
            // Returning here sends no action at all, so the fabric and the machine are either both
            // applied or neither is.
            if (!ok)
                return;

            // Name, Code, Department, Date and Description are taken as typed; only the number
            // boxes are checked. The new TCFabric is built from every box, not just the edited
            // ones.
            ActionManager.Inst.DoAction(AProductionChange.TCASetFabric(new TCFabric
            {
                Name = fabricNameTextBox.Text,
                Code = codeTextBox.Text,
                Department = departmentTextBox.Text,
                Date = dateTextBox.Text,
                TestWeight = testWeight,
                TestWidth = testWidth,
                TestHeight = testHeight,
                CutYard = cutYard,
                Description = descriptionTextBox.Text
            }));
            // Machine values go as a second, separate action after the fabric one.
            ActionManager.Inst.DoAction(AProductionChange.TCASetMachine(new TCMachineInfo
            {
                Name = machineNameTextBox.Text,
                Runtime = runtime,
                Efficiency = efficiency,
                RPM = rpm,
                Quantity = quantity
            }));
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closes without sending any action; the designer makes this the form's CancelButton,
            // so Esc does the same.
            Close();
        }
    }
}
