/*
 * A bar holds its threading, its chainlink and its capacity and calc figures in members that code
 * in this assembly changes, chiefly through the actions. Threads, capacity, calc, lapping and
 * setting are structs, so reading them gives a copy, and a change counts only once written back.
 * TCChainlink keeps one lapping and one setting per course in two lists of equal length.
 */
using System.Collections.Generic;

namespace TCClr.Data
{
    public class TCTricotBar
    {
        readonly TCProject mProject;
        internal TCChainlink chainlink;
        internal readonly List<TCTricotThread> threads = new List<TCTricotThread>();

        internal TCTricotBar(TCProject project, TCBarType type)
        {
            mProject = project;
            BType = type;
            Description = "";
            // Sized to the project's course count when the bar is made.
            chainlink = new TCChainlink(project.course);
            // A new bar has one thread, threaded in with the first yarn.
            threads.Add(new TCTricotThread { IsThreadIn = true, Count = 1, YarnIndex = 0 });
            // A Beam of 1 makes USE equal TotalUSE at first.
            CapacityInfo = new TCCapacityInfo { Beam = 1 };
        }

        public TCBarType BType { get; private set; }
        public int StartPoint { get; internal set; }
        public string Description { get; private set; }
        /// <summary>Its position counted front, pile, back.</summary>
        public int ChainlinkIndex { get { return mProject.AllBars.IndexOf(this); } }
        public int ThreadInfoCounts { get { return threads.Count; } }
        public TCTricotThread GetThreadInfo(int j) { return threads[j]; }
        public TCCapacityInfo CapacityInfo { get; internal set; }
        public TCCalcInfo CalcInfo { get; internal set; }
    }

    /// <summary>
    /// GetThreadInfo returns a copy; a change goes in through ATricotChange.TCAChangeThreadData.
    /// </summary>
    public struct TCTricotThread
    {
        public bool IsThreadIn { get; set; }
        public int Count { get; set; }
        public int YarnIndex { get; set; }
        public bool IsTransparent { get; set; }
    }

    public struct TCCapacityInfo
    {
        public int USE { get; set; }
        public int Beam { get; set; }
        public int TotalUSE { get; set; }
        public double GPY { get; set; }
        public double MPY { get; set; }
        public double Percent { get; set; }
        public int MMPerRack { get; set; }
    }

    public struct TCCalcInfo
    {
        public int formula;
        public bool noTension;
        public bool showRunin;
    }

    /// <summary>
    /// The lapping and setting of one bar, course by course.
    /// </summary>
    public class TCChainlink
    {
        /// <summary>The mm/rack of a new course.</summary>
        public const int DEFAULT_MMRACK = 1700;

        /// <summary>
        /// Position i holds course i in both lists; Resize trims and grows them together, so their
        /// lengths match.
        /// </summary>
        internal List<TCCourseLapping> lappings = new List<TCCourseLapping>();
        internal List<TCCourseSetting> settings = new List<TCCourseSetting>();

        internal TCChainlink(int courseCount)
        {
            Resize(courseCount);
        }

        public TCCourseLapping GetLapping(int course) { return lappings[course]; }
        public TCCourseSetting GetSetting(int course) { return settings[course]; }

        internal void Resize(int courseCount)
        {
            // Only the lappings count is checked, which relies on both lists being the same
            // length.
            if (lappings.Count > courseCount)
            {
                lappings.RemoveRange(courseCount, lappings.Count - courseCount);
                settings.RemoveRange(courseCount, settings.Count - courseCount);
            }
            while (lappings.Count < courseCount)
            {
                // Course matches the position, which TCASetLapping uses as its slot. Example:
                // growing 24 to 26 adds courses 24 and 25.
                lappings.Add(new TCCourseLapping { Course = lappings.Count });
                settings.Add(new TCCourseSetting { MMRack = DEFAULT_MMRACK });
            }
        }

        internal TCChainlink Copy()
        {
            // MemberwiseClone alone would share the lists, and a later Resize would then change
            // the copy too; new lists keep them apart, and the struct elements are copied by
            // value.
            var copy = (TCChainlink)MemberwiseClone();
            copy.lappings = new List<TCCourseLapping>(lappings);
            copy.settings = new List<TCCourseSetting>(settings);
            return copy;
        }
    }

    public struct TCCourseLapping
    {
        public int Course { get; internal set; }
        public int X1 { get; set; }
        public int X2 { get; set; }
        public int Y { get; set; }
    }

    public struct TCCourseSetting
    {
        public bool Looping { get; set; }
        public bool Sharding { get; set; }
        public bool Force { get; set; }
        public bool Raise { get; set; }
        public int RunIn { get; set; }
        public int MMRack { get; set; }
    }
}
