using System.Windows.Forms;

namespace TexTricot.Forms
{
    public partial class EnvironmentForm : Form
    {
        public EnvironmentForm()
        {
        }
    }
}
