using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TexTricot.Manager
{
    /// <summary>
    /// Makes the float windows of the main dock panel. A key pressed in one of them goes to
    /// OnKeyDown, so Ctrl+Z reaches undo from a floating window too.
    /// </summary>
    public class MainWindowFactory : DockPanelExtender.IFloatWindowFactory
    {
        public event KeyEventHandler OnKeyDown;

        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane)
        {
            return new MainFloatWindow(this, dockPanel, pane);
        }

        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds)
        {
            return new MainFloatWindow(this, dockPanel, pane, bounds);
        }

        private class MainFloatWindow : FloatWindow
        {
            private readonly MainWindowFactory mFactory;

            public MainFloatWindow(MainWindowFactory factory, DockPanel dockPanel, DockPane pane)
                : base(dockPanel, pane)
            {
                mFactory = factory;
                KeyPreview = true;
            }

            public MainFloatWindow(MainWindowFactory factory, DockPanel dockPanel, DockPane pane, Rectangle bounds)
                : base(dockPanel, pane, bounds)
            {
                mFactory = factory;
                KeyPreview = true;
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                if (mFactory.OnKeyDown != null)
                    mFactory.OnKeyDown(this, e);
            }
        }
    }
}
