namespace TexTricot.Forms
{
    public partial class ChainlinkDesignForm : MainDockContent
    {
        public ChainlinkDesignForm(TCClr.Data.TCBarEntry entry)
        {
        }
    }
}
