/*
 * TCProject keeps the design in internal fields, and each public view class wraps one project and
 * reads from it. The views are made anew on each property access and hold only the project
 * reference, so they show current values. TCSimEnvironment and TCYarns.AddYarn write to the
 * project directly, outside the undoable actions. TCContext keeps a selected bar as face and index
 * and resolves it against a project when asked; TCHelper builds bar labels.
 */
using System.Collections.Generic;
using System.Linq;

namespace TCClr.Data
{
    /// <summary>
    /// Holds all data of one design. The views (TCEnvironment, TCGuideBars, ...) read it and the
    /// actions of TCClr.Action change it.
    /// </summary>
    public class TCProject
    {
        internal TCProjectType projectType;
        internal int course = 24;
        internal int wpi = 28;
        internal float cpc = 18f;
        /// <summary>
        /// In inches: with the default WPI the default complete needle count is 130 × 28 = 3640.
        /// </summary>
        internal float width = 130f;

        /// <summary>Bars of each face, indexed by TCBarFace.</summary>
        internal readonly List<TCTricotBar>[] bars = { new List<TCTricotBar>(), new List<TCTricotBar>(), new List<TCTricotBar>() };
        /// <summary>0 means not entered: the default of CalculateCompleteNeedle is used.</summary>
        internal readonly int[] completeNeedle = new int[3];
        /// <summary>
        /// Off by default, so SetEveryBarsCapacity does nothing until an action turns it on.
        /// </summary>
        internal bool autoCalculate;

        internal readonly List<TCYarn> yarns = new List<TCYarn>();

        internal TCFabric fabric = new TCFabric();
        internal TCMachineInfo machine = new TCMachineInfo();
        internal TCPaymentInfo payment = new TCPaymentInfo();

        /// <summary>
        /// The simulation settings are read and written only through TCSimEnvironment, with no
        /// undo.
        /// </summary>
        internal float simZoom = 1f;
        internal float simWidth;
        internal float simCpc;
        internal int simFuzz;

        public TCProject(TCProjectType type)
        {
            projectType = type;
            // Yarn 0 exists from the start, so the thread of a new bar points at a real yarn.
            yarns.Add(new TCYarn());
        }

        /// <summary>
        /// Each access gives a new view over this same project.
        /// </summary>
        public TCEnvironment Environment { get { return new TCEnvironment(this); } }
        public TCGuideBars GuideBars { get { return new TCGuideBars(this); } }
        public TCYarns Yarns { get { return new TCYarns(this); } }
        public TCChainlinks Chainlinks { get { return new TCChainlinks(this); } }
        public TCProduction Production { get { return new TCProduction(this); } }

        /// <summary>
        /// Every bar counted front, pile, back. Chainlink i belongs to the i-th bar of this order.
        /// </summary>
        internal List<TCTricotBar> AllBars
        {
            // A new list each call: bars added or removed later don't show in a list already
            // taken. Example: 2 front, 1 pile and 3 back bars make chainlink 3 the first back bar.
            get { return bars[0].Concat(bars[1]).Concat(bars[2]).ToList(); }
        }
    }

    public class TCEnvironment
    {
        readonly TCProject mProject;
        public TCEnvironment(TCProject project) { mProject = project; }

        public TCProjectType ProjectType { get { return mProject.projectType; } }
        public int Course { get { return mProject.course; } }
        public int WPI { get { return mProject.wpi; } }
        public float CPC { get { return mProject.cpc; } }
        public float Width { get { return mProject.width; } }
    }

    public class TCSimEnvironment
    {
        readonly TCProject mProject;
        public TCSimEnvironment(TCProject project) { mProject = project; }

        public float GetZoom() { return mProject.simZoom; }
        public void SetZoom(float zoom) { mProject.simZoom = zoom; }
        public float GetWidth() { return mProject.simWidth; }
        public void SetWidth(float width) { mProject.simWidth = width; }
        public float GetCPC() { return mProject.simCpc; }
        public void SetCPC(float cpc) { mProject.simCpc = cpc; }
        public int GetFuzz() { return mProject.simFuzz; }
        public void SetFuzz(int fuzz) { mProject.simFuzz = fuzz; }
    }

    public class TCYarns
    {
        readonly TCProject mProject;
        public TCYarns(TCProject project) { mProject = project; }

        public int YarnCount { get { return mProject.yarns.Count; } }
        public TCYarn GetYarn(int i) { return mProject.yarns[i]; }
        /// <summary>
        /// Adds directly, so there is nothing to undo, unlike AYarnChange.TCAAddYarn.
        /// </summary>
        public void AddYarn() { mProject.yarns.Add(new TCYarn()); }
    }

    public class TCChainlinks
    {
        readonly TCProject mProject;
        public TCChainlinks(TCProject project) { mProject = project; }

        /// <summary>
        /// Rebuilds AllBars on each call.
        /// </summary>
        public int ChainlinkCount { get { return mProject.AllBars.Count; } }
        /// <summary>Every chainlink has as many courses as the environment.</summary>
        public int CourseCount { get { return mProject.course; } }
        /// <summary>
        /// i follows the front, pile, back order of AllBars.
        /// </summary>
        public TCChainlink GetChainlink(int i) { return mProject.AllBars[i].chainlink; }
    }

    public class TCProduction
    {
        readonly TCProject mProject;
        public TCProduction(TCProject project) { mProject = project; }

        /// <summary>
        /// Unlike PaymentInfo, fabric and machine are handed out as the project's own objects, and
        /// their setters are public, so changes to them reach the project without an action.
        /// </summary>
        public TCFabric FabricInfo { get { return mProject.fabric; } }
        public TCMachineInfo MachineInfo { get { return mProject.machine; } }
        /// <summary>A copy: a change reaches the project through AProductionChange.TCASetPayment.</summary>
        public TCPaymentInfo PaymentInfo { get { return mProject.payment.Copy(); } }
    }

    /// <summary>
    /// Which bar the user has selected.
    /// </summary>
    public class TCContext
    {
        public TCBarEntry SelectedEntry { get; internal set; }

        public T GetBarAs<T>(TCProject project, TCBarFace face, int index) where T : class
        {
            List<TCTricotBar> list = project.bars[(int)face];
            // Null for an index out of range and also for a bar that is not a T.
            return index >= 0 && index < list.Count ? list[index] as T : null;
        }

        public TCTricotBar GetSelectedBar(TCProject project)
        {
            // Until a bar is selected, SelectedEntry is FRONT, 0, so this gives the first front
            // bar or null when there is none.
            return GetBarAs<TCTricotBar>(project, SelectedEntry.Face, SelectedEntry.Index);
        }
    }

    public static class TCHelper
    {
        /// <summary>
        /// The label of a bar in the guide bar tree: its face and its running guide bar number.
        /// </summary>
        public static string GetNameOfBarWithType(TCProject project, TCBarFace face, int index, int guideCount)
        {
            // Only face and guideCount shape the label; project and index are unused. Example:
            // PILE with guideCount 4 gives "Pile : GB(4)".
            if (face == TCBarFace.FRONT)
                return "Front : GB (" + guideCount + ")";
            if (face == TCBarFace.PILE)
                return "Pile : GB(" + guideCount + ")";
            return "Back : GB(" + guideCount + ")";
        }
    }
}
