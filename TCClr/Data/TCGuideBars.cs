/*
 * Reads bar counts and complete needle counts from a project and computes yarn use per bar.
 * SetEveryBarsCapacity walks the bars of all three faces, builds each bar's TCCapacityInfo in
 * CalculateCapacity from its threading, the thickness of its yarns, its chainlink's mm/rack and
 * the project's cpc, and then gives each bar its share of the total grams per yard. It writes the
 * results straight into the bars, not through an undoable action.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TCClr.Data
{
    public class TCGuideBars
    {
        /// <summary>Courses in one rack.</summary>
        const double COURSES_PER_RACK = 480.0;
        /// <summary>
        /// Centimetres in one yard.
        /// </summary>
        const double CM_PER_YARD = 91.44;
        /// <summary>A denier is grams per 9000 m.</summary>
        const double METRES_PER_DENIER = 9000.0;

        readonly TCProject mProject;
        public TCGuideBars(TCProject project) { mProject = project; }

        public int FrontBarCount { get { return mProject.bars[(int)TCBarFace.FRONT].Count; } }
        /// <summary>Counts both halves of every pile pair.</summary>
        public int PileBarCount { get { return mProject.bars[(int)TCBarFace.PILE].Count; } }
        public int BackBarCount { get { return mProject.bars[(int)TCBarFace.BACK].Count; } }
        public int TotalBarCount { get { return FrontBarCount + PileBarCount + BackBarCount; } }

        public bool TricotAutoCalculate { get { return mProject.autoCalculate; } }

        public int CompleteNeedle_Front { get { return GetCompleteNeedle(TCBarFace.FRONT); } }
        public int CompleteNeedle_Pile { get { return GetCompleteNeedle(TCBarFace.PILE); } }
        public int CompleteNeedle_Back { get { return GetCompleteNeedle(TCBarFace.BACK); } }

        int GetCompleteNeedle(TCBarFace face)
        {
            int entered = mProject.completeNeedle[(int)face];
            // 0 or less means not entered, so the default applies.
            return entered > 0 ? entered : CalculateCompleteNeedle(face);
        }

        /// <summary>
        /// The default complete needle count: the width in inches times the needles per inch,
        /// rounded down. The width is taken as the decimal it was entered as, so 2.1 x 30 is 63.
        /// </summary>
        public int CalculateCompleteNeedle(TCBarFace face)
        {
            // The face argument is not used, so all three faces share one default.
            return (int)Math.Floor((decimal)mProject.width * mProject.wpi);
        }

        public T GetBarAs<T>(TCBarFace face, int index) where T : class
        {
            return mProject.bars[(int)face][index] as T;
        }

        /// <summary>
        /// With auto-calculate on, recomputes every bar's capacity from its lapping, threading and
        /// yarns; with it off, the entered figures stay.
        /// </summary>
        public void SetEveryBarsCapacity()
        {
            if (!mProject.autoCalculate)
                return;

            var computed = new List<KeyValuePair<TCTricotBar, TCCapacityInfo>>();
            // 0 to 2 follow the enum order FRONT, PILE, BACK.
            for (int face = 0; face < 3; face++)
                foreach (TCTricotBar bar in mProject.bars[face])
                    computed.Add(new KeyValuePair<TCTricotBar, TCCapacityInfo>(bar, CalculateCapacity(bar, GetCompleteNeedle((TCBarFace)face))));

            // Shares are taken over the bars of all faces together. Example: GPY 30 and 10 give 75
            // and 25 percent; if the total is 0, every Percent is 0.
            double totalGPY = computed.Sum(pair => pair.Value.GPY);
            foreach (var pair in computed)
            {
                TCCapacityInfo cap = pair.Value;
                cap.Percent = totalGPY > 0 ? cap.GPY / totalGPY * 100.0 : 0.0;
                // TCCapacityInfo is a struct, so the figures reach the bar only through this
                // assignment.
                pair.Key.CapacityInfo = cap;
            }
        }

        TCCapacityInfo CalculateCapacity(TCTricotBar bar, int completeNeedle)
        {
            // Starts from the bar's current figures so Beam, which is entered, carries over; the
            // other figures are overwritten.
            TCCapacityInfo cap = bar.CapacityInfo;
            int allCount = 0, inCount = 0;
            double denierSum = 0.0;
            foreach (TCTricotThread thread in bar.threads)
            {
                allCount += thread.Count;
                if (!thread.IsThreadIn)
                    continue;
                inCount += thread.Count;
                // A thread whose yarn index is out of range still counts as threaded in but adds
                // no thickness, which lowers the average denier.
                if (thread.YarnIndex >= 0 && thread.YarnIndex < mProject.yarns.Count)
                    denierSum += mProject.yarns[thread.YarnIndex].YarnInfo.Thickness * thread.Count;
            }
            // The denier is the average over threaded-in ends, weighted by each thread's count.
            double denier = inCount > 0 ? denierSum / inCount : 0.0;

            // Example: 63 needles, one thread in and one out, each count 1, gives floor(63 × 1 /
            // 2) = 31.
            cap.TotalUSE = allCount > 0 ? (int)Math.Floor((double)completeNeedle * inCount / allCount) : 0;
            // A Beam of 0 or less divides by 1.
            cap.USE = cap.TotalUSE / Math.Max(1, cap.Beam);

            List<TCCourseSetting> settings = bar.chainlink.settings;
            // Average mm/rack over the courses, summed as long and divided as integers. Every
            // course at the default 1700 gives 1700.
            cap.MMPerRack = settings.Count > 0 ? (int)(settings.Sum(s => (long)s.MMRack) / settings.Count) : 0;
            // Metres per rack times racks per yard. Example: 1700 mm and cpc 18 give 1.7 × (18 ×
            // 91.44 / 480) = 1.7 × 3.429 ≈ 5.83.
            cap.MPY = cap.MMPerRack / 1000.0 * (mProject.cpc * CM_PER_YARD / COURSES_PER_RACK);
            // Metres per yard of one end times the ends in use, times grams per metre (denier /
            // 9000), gives grams per yard.
            cap.GPY = cap.MPY * cap.TotalUSE * denier / METRES_PER_DENIER;
            return cap;
        }
    }
}
