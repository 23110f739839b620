using System.Windows.Forms;

namespace TexTricot.Forms
{
    public partial class FabricInfoForm : Form
    {
        public FabricInfoForm()
        {
        }
    }
}
