using System.Windows.Forms;

namespace TexTricot.Forms
{
    public partial class PaymentsForm : Form
    {
        public PaymentsForm()
        {
        }
    }
}
