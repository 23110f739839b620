using System.Drawing;
using System.Drawing.Printing;
using TCClr.Data;
using TCClr.Manager;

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

        /// <summary>
        /// One page inside the margins: the project's name and environment, then each bar with the
        /// guide bar tree's label and its lapping, "X1-X2/" a course. What does not fit is cut.
        /// </summary>
        public void SimplePrint(PrintPageEventArgs e)
        {
            var project = ProjectManager.Inst.Project;
            var env = project.Environment;
            var guides = project.GuideBars;

            var text = new System.Text.StringBuilder();
            text.AppendLine("Name: " + ProjectManager.Inst.Name);
            text.AppendLine("Type: " + env.ProjectType + "  Course: " + env.Course + "  WPI: " + env.WPI + "  CPC: " + env.CPC + "  Width: " + env.Width);

            // Bars in the tree's order and with its labels (MainForm.UpdateComponentGuideBarTree):
            // the guide bar number runs on across faces and a pile pair shares one.
            int[] counts = { guides.FrontBarCount, guides.PileBarCount, guides.BackBarCount };
            int guideCount = 1;
            for (int f = 0; f < 3; f++)
            {
                for (int i = 0; i < counts[f]; i++)
                {
                    var face = (TCBarFace)f;
                    string label = TCHelper.GetNameOfBarWithType(project, face, face == TCBarFace.PILE ? i / 2 : i, guideCount);
                    if (face == TCBarFace.FRONT && env.ProjectType == TCProjectType.TRICOT && !Properties.Settings.Default.GB)
                        label = "Front : layer (" + (counts[0] - guideCount + 1) + ")";
                    if (face == TCBarFace.PILE)
                        label += i % 2 == 0 ? " Front" : " Back";
                    if (face != TCBarFace.PILE || i % 2 == 1)
                        guideCount++;

                    var chainlink = project.Chainlinks.GetChainlink(guides.GetBarAs<TCTricotBar>(face, i).ChainlinkIndex);
                    text.AppendLine();
                    text.AppendLine(label);
                    // The space lets a long lapping wrap (Mono's drawing does not break inside a word).
                    for (int course = 0; course < env.Course; course++)
                        text.Append(chainlink.GetLapping(course).X1 + "-" + chainlink.GetLapping(course).X2 + "/ ");
                    text.AppendLine();
                }
            }

            // The layout rectangle wraps long lines and cuts what does not fit.
            using (var font = new Font(FontFamily.GenericSansSerif, 10f))
                e.Graphics.DrawString(text.ToString(), font, Brushes.Black, e.MarginBounds);
            e.HasMorePages = false;
        }
    }
}
