using System.Windows.Forms;

namespace TexTricot.Forms
{
    public partial class TreatmentForm : Form
    {
        public TreatmentForm()
        {
        }
    }
}
