namespace TexTricot.Forms
{
    public partial class YarnListForm : MainDockContent
    {
        public YarnListForm()
        {
        }
    }
}
