/*
 * Shows, for each yarn material, a percentage built from each guide bar's capacity percent split
 * across the yarns threaded in on that bar. The constructor subscribes UpdateComponent to five
 * kinds of project change action and runs it once, so the list is filled on opening and rebuilt
 * after each such change. UpdateComponent refreshes the bar capacities, then uses ForEachYarnIn to
 * walk the front, pile and back bars, summing bar percent times yarn weight per material.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using ActionManager = TexTricot.Manager.ActionManager;

namespace TexTricot.Forms
{
    /// <summary>
    /// Production > Composition: each yarn material's share of the fabric weight, in percent.
    /// </summary>
    public partial class CompositionForm : Form
    {
        public CompositionForm()
        {
            InitializeComponent();
            // Every listener calls the same full rebuild, so a change of any of these kinds
            // redraws the whole list rather than patching single rows.
            ActionManager.Inst.AddFormListener<AEnvChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AGuideChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<ATricotChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AYarnChange>(this, UpdateComponent);
            ActionManager.Inst.AddFormListener<AChainlinkChange>(this, UpdateComponent);
            // Fills the list at once instead of leaving it empty until the first change action
            // arrives.
            UpdateComponent();
        }

        private void UpdateComponent()
        {
            // Runs before the visit below, which reads each bar's CapacityInfo.Percent.
            ProjectManager.Inst.Project.GuideBars.SetEveryBarsCapacity();
            // Keyed and sorted by material, so each material gets one row however many bars or
            // yarns use it, and rows come out in the key's order.
            var shares = new SortedDictionary<TCYarnMaterial, double>();
            ForEachYarnIn(ProjectManager.Inst.Project, (bar, yarn, weight) =>
            {
                double share;
                // TryGetValue leaves share at 0 for a material not yet seen, so the first add
                // starts from zero. Example: a bar with Percent 60 and in-threads of Count 3
                // (material X) and 1 (material Y) adds 45 to X and 15 to Y.
                shares.TryGetValue(yarn.Material, out share);
                shares[yarn.Material] = share + bar.CapacityInfo.Percent * weight;
            });

            // Cleared before refilling so a rebuild replaces the rows instead of appending
            // duplicates.
            compositionListView.Items.Clear();
            // The "0.##" format prints up to two decimals and drops trailing zeros: 45 shows as
            // 45, 33.3333 as 33.33.
            foreach (var share in shares)
                compositionListView.Items.Add(new ListViewItem(new[] { share.Key.ToString(), share.Value.ToString("0.##") }));
        }

        /// <summary>
        /// Visits every bar with each yarn threaded in on it and that yarn's weight on the bar:
        /// its threads' Count over the Count of all threads in.
        /// </summary>
        internal static void ForEachYarnIn(TCProject project, Action<TCTricotBar, TCYarn, double> visit)
        {
            TCGuideBars guides = project.GuideBars;
            // Faces are walked as 0, 1 and 2 cast to TCBarFace, paired with the front, pile and
            // back counts in that order.
            int[] barCounts = { guides.FrontBarCount, guides.PileBarCount, guides.BackBarCount };
            for (int face = 0; face < 3; face++)
                for (int index = 0; index < barCounts[face]; index++)
                {
                    TCTricotBar bar = guides.GetBarAs<TCTricotBar>((TCBarFace)face, index);
                    // First pass: the total Count of the bar's in-threads, the denominator for
                    // every weight on this bar.
                    int inCount = 0;
                    for (int j = 0; j < bar.ThreadInfoCounts; j++)
                        if (bar.GetThreadInfo(j).IsThreadIn)
                            inCount += bar.GetThreadInfo(j).Count;
                    for (int j = 0; j < bar.ThreadInfoCounts; j++)
                    {
                        TCTricotThread thread = bar.GetThreadInfo(j);
                        // A thread whose YarnIndex falls outside the yarn list is skipped here but
                        // was still counted in inCount, so the weights of the visited yarns on
                        // that bar can sum to less than 1. The cast to double keeps the fraction:
                        // Count 3 of 4 gives 0.75, not 0.
                        if (thread.IsThreadIn && thread.YarnIndex >= 0 && thread.YarnIndex < project.Yarns.YarnCount)
                            visit(bar, project.Yarns.GetYarn(thread.YarnIndex), (double)thread.Count / inCount);
                    }
                }
        }
    }
}
