using System.Windows.Forms;

namespace TexTricot.Forms
{
    public partial class CompositionForm : Form
    {
        public CompositionForm()
        {
        }
    }
}
