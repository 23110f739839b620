using System.Drawing.Printing;

namespace TexTricot.Manager
{
    /// <summary>
    /// Draws the project on printed pages.
    /// </summary>
    public class PrintManager
    {
        private static PrintManager sInstance = new PrintManager();
        public static PrintManager Inst { get { return sInstance; } }

        private PrintManager()
        {
        }

        public void SimplePrint(PrintPageEventArgs e)
        {
        }
    }
}
