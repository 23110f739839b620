using System.Windows.Forms;

namespace TexTricot.Forms
{
    public partial class ChainlinkGuideBarForm : Form
    {
        public ChainlinkGuideBarForm()
        {
        }
    }
}
