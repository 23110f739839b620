using WeifenLuo.WinFormsUI.Docking;

namespace TexTricot.Forms
{
    /// <summary>
    /// A window of the main dock panel. FormManager shows it in DefaultMainDockState.
    /// </summary>
    public class MainDockContent : DockContent
    {
        public MainDockContent()
        {
            DefaultMainDockState = DockState.Float;
        }

        public DockState DefaultMainDockState { get; protected set; }
    }
}
