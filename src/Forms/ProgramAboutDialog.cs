using System;
using System.Reflection;
using System.Windows.Forms;

namespace TexTricot.Forms
{
    /// <summary>
    /// About: the program's name and version, read from its assembly.
    /// </summary>
    public partial class ProgramAboutDialog : Form
    {
        public ProgramAboutDialog()
        {
            InitializeComponent();
            AssemblyName name = typeof(ProgramAboutDialog).Assembly.GetName();
            nameLabel.Text = name.Name;
            versionLabel.Text = "Version " + name.Version;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
