using System.Windows.Forms;

namespace TexTricot.Forms
{
    public partial class ProgramAboutDialog : Form
    {
        public ProgramAboutDialog()
        {
        }
    }
}
