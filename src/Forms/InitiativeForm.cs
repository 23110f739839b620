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
    /// File > New > New Project: the type and the environment of the new project.
    /// </summary>
    public partial class InitiativeForm : Form
    {
        public InitiativeForm()
        {
            InitializeComponent();
            typeComboBox.SelectedIndex = 0;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            int course, wpi;
            float cpc, width;
            // A box whose text is not a number, an empty one included, turns red and the form
            // stays open.
            bool ok = InputManager.CheckInput(courseTextBox, int.TryParse(courseTextBox.Text, out course) && course >= 0);
            ok &= InputManager.CheckInput(wpiTextBox, int.TryParse(wpiTextBox.Text, out wpi) && wpi >= 0);
            ok &= InputManager.CheckInput(cpcTextBox, float.TryParse(cpcTextBox.Text, out cpc) && cpc >= 0.0f);
            ok &= InputManager.CheckInput(widthTextBox, float.TryParse(widthTextBox.Text, out width) && width >= 0.0f);
            if (!ok)
                return;

            // The items of typeComboBox are in the order of TCProjectType.
            ProjectManager.Inst.Name = "";
            ProjectManager.Inst.CreateNewProject((TCProjectType)typeComboBox.SelectedIndex);
            ActionManager.Inst.DoAction(AEnvChange.TCAChangeCourse(course));
            ActionManager.Inst.DoAction(AEnvChange.TCAChangeWPI(wpi));
            ActionManager.Inst.DoAction(AEnvChange.TCAChangeCPC(cpc));
            ActionManager.Inst.DoAction(AEnvChange.TCAChangeWidth(width));
            // The two front bars that MainForm.InitializeData gives a project.
            ActionManager.Inst.DoAction(AGuideChange.TCAAddBar(TCBarFace.FRONT, 0, TCBarType.CHAINLINK));
            ActionManager.Inst.DoAction(AGuideChange.TCAAddBar(TCBarFace.FRONT, 1, TCBarType.CHAINLINK));
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
