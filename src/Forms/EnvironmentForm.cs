using System;
using System.Windows.Forms;

namespace TexTricot.Forms
{
    /// <summary>
    /// Environment: the program's settings, kept to the next start.
    /// </summary>
    public partial class EnvironmentForm : Form
    {
        public EnvironmentForm()
        {
            InitializeComponent();
            gbCheckBox.Checked = Properties.Settings.Default.GB;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Saving raises SettingsSaving, on which MainForm relabels the guide bar tree.
            Properties.Settings.Default.GB = gbCheckBox.Checked;
            Properties.Settings.Default.Save();
            Close();
        }
    }
}
