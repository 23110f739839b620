using System;
using System.Windows.Forms;
using TexTricot.Forms;
using TexTricot.Manager;

namespace TexTricot
{
    static class Program
    {
        /// <summary>
        /// The licence check comes first: without a licence the program ends.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (!new HASPManager().checkHasp())
                return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
