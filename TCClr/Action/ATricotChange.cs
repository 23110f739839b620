/*
 * Builds undoable edits of tricot bars, threads and per-face complete needle counts. Each factory
 * returns an ATricotChange whose function runs on Do: it looks up the target at that moment, keeps
 * the value it replaces, writes the new one and returns a closure that writes the old value back.
 * The closures hold the bar or thread list found at Do time, not the face and index, so undo
 * reaches the same object even if bars were inserted before it later.
 */
using System;
using System.Collections.Generic;
using TCClr.Data;

namespace TCClr.Action
{
    public class ATricotChange : TCAction
    {
        ATricotChange(string name, Func<TCProject, TCContext, System.Action> apply) : base(name, apply) { }

        /// <summary>
        /// The enum's numeric value picks the list, so FRONT, PILE and BACK map to 0, 1 and 2. A
        /// bad index throws when Do runs, not when the action is built.
        /// </summary>
        static TCTricotBar Bar(TCProject p, TCBarFace face, int index)
        {
            return p.bars[(int)face][index];
        }

        public static ATricotChange TCAChangeCompNeedle(TCBarFace face, int completeNeedle)
        {
            return new ATricotChange("Change Complete Needle", (p, c) =>
            {
                int old = p.completeNeedle[(int)face];
                // A value of 0 or less counts as not entered, so TCGuideBars falls back to the
                // width times WPI default.
                p.completeNeedle[(int)face] = completeNeedle;
                return () => p.completeNeedle[(int)face] = old;
            });
        }

        public static ATricotChange TCAChangeAutoCalc(bool auto)
        {
            return new ATricotChange("Change Auto Calculate", (p, c) =>
            {
                bool old = p.autoCalculate;
                p.autoCalculate = auto;
                return () => p.autoCalculate = old;
            });
        }

        public static ATricotChange TCAChangeStart(TCBarFace face, int index, int start)
        {
            return new ATricotChange("Change Start", (p, c) =>
            {
                var bar = Bar(p, face, index);
                int old = bar.StartPoint;
                bar.StartPoint = start;
                return () => bar.StartPoint = old;
            });
        }

        public static ATricotChange TCAChangeThreadData(TCBarFace face, int index, int slot, TCTricotThread thread)
        {
            return new ATricotChange("Change Thread", (p, c) =>
            {
                List<TCTricotThread> threads = Bar(p, face, index).threads;
                // The thread is replaced in place, so slot must already exist; the list never
                // grows here.
                var old = threads[slot];
                threads[slot] = thread;
                return () => threads[slot] = old;
            });
        }

        public static ATricotChange TCAAddThread(TCBarFace face, int index, int slot, TCTricotThread thread)
        {
            return new ATricotChange("Add Thread", (p, c) =>
            {
                List<TCTricotThread> threads = Bar(p, face, index).threads;
                // Insert accepts slot equal to the thread count, which appends.
                threads.Insert(slot, thread);
                // Undo removes by position, so it relies on later changes to this list being
                // undone first, which leaves the inserted thread at slot.
                return () => threads.RemoveAt(slot);
            });
        }

        public static ATricotChange TCAChangeCapacity(TCBarFace face, int index, TCCapacityInfo capacity)
        {
            return new ATricotChange("Change Capacity", (p, c) =>
            {
                var bar = Bar(p, face, index);
                // TCCapacityInfo is a struct, so old holds its own copy of every capacity figure.
                var old = bar.CapacityInfo;
                bar.CapacityInfo = capacity;
                return () => bar.CapacityInfo = old;
            });
        }

        public static ATricotChange TCAChangeCalc(TCBarFace face, int index, TCCalcInfo calc)
        {
            return new ATricotChange("Change Calc", (p, c) =>
            {
                var bar = Bar(p, face, index);
                var old = bar.CalcInfo;
                bar.CalcInfo = calc;
                return () => bar.CalcInfo = old;
            });
        }
    }
}
