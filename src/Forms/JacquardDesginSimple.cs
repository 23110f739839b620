namespace TexTricot.Forms
{
    public partial class JacquardDesginSimple : MainDockContent
    {
        public JacquardDesginSimple()
        {
        }
    }
}
