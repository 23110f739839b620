/*
 * Tests the main form's simulation command and its print page by driving private handlers and
 * fields through the base class's reflection helpers. The simulation tests start the external
 * player the form keeps in its process field and wait for it to exit. They then read the report it
 * writes into the data folder, so each test clears that folder's output first. The print tests
 * draw the page handler's output onto a bitmap and check where dark pixels land.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TCClr.Data;
using TCClr.Manager;
using Xunit;

namespace TexTricot.Tests
{
    public class SimulationPrintTests : MainFormTest
    {
        /// <summary>
        /// Paths are built by string concatenation below, so the folder must keep its trailing
        /// slash.
        /// </summary>
        static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DR_Data/Resources/");

        public SimulationPrintTests()
        {
            // Stale output is removed first, so any report read later comes from a player this
            // test started; File.Delete does nothing when the file is absent.
            File.Delete(Folder + "report.txt");
            File.Delete(Folder + "1");
        }

        /// <summary>
        /// The field is read again on each access, so this turns null once the form's Exited
        /// handler has cleared it.
        /// </summary>
        Process Player { get { return Field<Process>(Main, "simulationProgram"); } }

        /// <summary>Waits for the player to end and for the Exited handler to clear the field.</summary>
        string WaitForReport(Process player)
        {
            // Allows up to 30 s for the player to exit, then up to 200 × 50 ms = 10 s for the
            // handler to clear the field.
            Assert.True(player.WaitForExit(30000));
            for (int i = 0; i < 200 && Player != null; i++)
                Thread.Sleep(50);
            Assert.Null(Player);
            return File.ReadAllText(Folder + "report.txt").Trim();
        }

        [Fact]
        public void SimulationStartsOnePlayerThatReportsTheProject()
        {
            NewProject(0, "24", "28", "18.5", "130");
            var button = Field<Button>(Main, "simulationButton");

            button.PerformClick();
            var player = Player;
            // A second click while the first player still runs must keep the same process rather
            // than start another.
            button.PerformClick();
            Assert.Same(player, Player);
            Assert.Equal("type Tricot, bars 2, courses 24", WaitForReport(player));

            // Once the first player has ended, the menu item must start a fresh process; the test
            // waits for it so it does not outlive the test.
            Call(Main, "simulationToolStripMenuItem_Click", Main, EventArgs.Empty);
            Assert.NotNull(Player);
            Assert.NotSame(player, Player);
            WaitForReport(Player);
        }

        [Fact]
        public void SimulationPassesTheJacquardWhenThereIsOne()
        {
            NewProject(2, "10", "28", "18.5", "130");
            // The jacquard windows are not part of this: the jacquard is set as they would set it.
            ProjectManager.Inst.Jacquard = new TCJacquard(8, 4);

            Field<Button>(Main, "simulationButton").PerformClick();

            Assert.Equal("type RaschelJacquard, bars 2, courses 10, jacquard 8 x 4", WaitForReport(Player));
        }

        [Fact]
        public void SimulationThatCannotStartSaysSoAndTriesAgainNextTime()
        {
            NewProject(0, "24", "28", "18.5", "130");
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DR.exe");
            string shown = null;
            // PerformClick blocks while the modal message box runs its own message loop; a Windows
            // Forms timer still ticks on that loop, so it can find the box, read its private text
            // and close it.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        shown = Field<string>(form, "msgbox_text");
                        timer.Stop();
                        form.Close();
                    }
            };
            // With the program file moved aside the start fails, which is the case under test.
            File.Move(program, program + ".away");
            try
            {
                timer.Start();
                Field<Button>(Main, "simulationButton").PerformClick();
                timer.Stop();
            }
            finally
            {
                // Restored in finally so later tests find the program even if the click throws.
                File.Move(program + ".away", program);
            }
            Assert.Equal("fail", shown);
            Assert.Null(Player);

            // The failed start must leave nothing behind, so the next click starts the player
            // normally.
            Field<Button>(Main, "simulationButton").PerformClick();
            Assert.StartsWith("type Tricot", WaitForReport(Player));
        }

        /// <summary>Draws the print page on a bitmap as the preview would, inside the margins.</summary>
        Bitmap PrintPage(Rectangle margins, out bool morePages)
        {
            // 850 × 1100 is a Letter page in the hundredths of an inch that print events use, at
            // one pixel per unit.
            var page = new Bitmap(850, 1100);
            using (var g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                var e = new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 850, 1100), new PageSettings());
                // The handler receives the form's own print document as sender, as it would when
                // printing.
                Call(Main, "printDocument1_PrintPage", Field<PrintDocument>(Main, "printDocument1"), e);
                morePages = e.HasMorePages;
            }
            return page;
        }

        static bool Inked(Bitmap page, int x, int y)
        {
            // The page is cleared to white, so any pixel darker than mid brightness counts as ink.
            return page.GetPixel(x, y).GetBrightness() < 0.5f;
        }

        [Fact]
        public void PrintPageShowsTheProjectAndEachBarsLapping()
        {
            NewProject(0, "12", "28", "18.5", "130");
            bool more;
            var page = PrintPage(new Rectangle(100, 100, 650, 900), out more);

            // Lines of text are bands of inked rows: name, environment, then label and lapping of
            // each of the two bars.
            int bands = 0;
            bool inBand = false;
            // A band is counted only where an inked row follows a blank one, so a line of text
            // several pixels high counts once.
            for (int y = 0; y < page.Height; y++)
            {
                bool row = Enumerable.Range(0, page.Width).Any(x => Inked(page, x, y));
                if (row && !inBand)
                    bands++;
                inBand = row;
            }
            // Two bars give 1 + 1 + 2 × 2 = 6 lines, and all fit on one page.
            Assert.Equal(6, bands);
            Assert.False(more);
        }

        [Fact]
        public void PrintPageCutsWhatDoesNotFitItsMargins()
        {
            // 400 courses make a lapping far taller than the 200-pixel margin box.
            NewProject(0, "400", "28", "18.5", "130");
            bool more;
            var margins = new Rectangle(100, 100, 300, 200);
            var page = PrintPage(margins, out more);

            // Every dark pixel on the whole page must lie inside the margin rectangle.
            for (int y = 0; y < page.Height; y++)
                for (int x = 0; x < page.Width; x++)
                    if (Inked(page, x, y))
                        Assert.True(margins.Contains(x, y), "ink at " + x + "," + y);
            // The page is full down to its bottom margin.
            Assert.Contains(Enumerable.Range(margins.Bottom - 20, 20), y => Enumerable.Range(margins.Left, margins.Width).Any(x => Inked(page, x, y)));
            // The overflow is cut off rather than carried to a second page.
            Assert.False(more);
        }
    }
}
