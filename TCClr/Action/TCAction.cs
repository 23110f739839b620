/*
 * Holds the undoable action base and three families built on it: environment values, bar lists and
 * the selected bar. Each subclass passes a function that changes a project and context and returns
 * a closure reversing that change. Do runs the function and keeps the closure; Undo runs the kept
 * closure. Each Do replaces the kept closure, so Undo reverses only the latest Do.
 */
using System;
using TCClr.Data;

namespace TCClr.Action
{
    /// <summary>
    /// One change of a project. Do applies it and remembers what it replaced, so Undo can put
    /// that back.
    /// </summary>
    public abstract class TCAction
    {
        /// <summary>
        /// Left unchanged by Do, so the same change can be applied again.
        /// </summary>
        readonly Func<TCProject, TCContext, System.Action> mApply;
        /// <summary>
        /// Null until Do runs, so Undo must come after a Do.
        /// </summary>
        System.Action mRevert;

        protected TCAction(string name, Func<TCProject, TCContext, System.Action> apply)
        {
            Name = name;
            mApply = apply;
        }

        public string Name { get; private set; }

        public void Do(TCProject project, TCContext context)
        {
            mRevert = mApply(project, context);
        }

        public void Undo()
        {
            mRevert();
        }
    }

    public class AEnvChange : TCAction
    {
        AEnvChange(string name, Func<TCProject, TCContext, System.Action> apply) : base(name, apply) { }

        /// <summary>Every chainlink follows the new course count.</summary>
        public static AEnvChange TCAChangeCourse(int course)
        {
            return new AEnvChange("Change Course", (p, c) =>
            {
                int oldCourse = p.course;
                // One list built before the change; undo pairs bars[i] with oldChainlinks[i], so
                // both must keep this order.
                var bars = p.AllBars;
                // Copies are taken before resizing, because shrinking cuts courses off. Example:
                // 24 to 12 drops courses 12 to 23 from each bar; undo puts back copies that still
                // hold all 24.
                var oldChainlinks = bars.ConvertAll(bar => bar.chainlink.Copy());
                p.course = course;
                // Growing appends courses with the default mm/rack; shrinking drops the last ones.
                bars.ForEach(bar => bar.chainlink.Resize(course));
                return () =>
                {
                    p.course = oldCourse;
                    for (int i = 0; i < bars.Count; i++)
                        bars[i].chainlink = oldChainlinks[i];
                };
            });
        }

        public static AEnvChange TCAChangeWPI(int wpi)
        {
            return new AEnvChange("Change WPI", (p, c) => { int old = p.wpi; p.wpi = wpi; return () => p.wpi = old; });
        }

        public static AEnvChange TCAChangeCPC(float cpc)
        {
            return new AEnvChange("Change CPC", (p, c) => { float old = p.cpc; p.cpc = cpc; return () => p.cpc = old; });
        }

        public static AEnvChange TCAChangeWidth(float width)
        {
            return new AEnvChange("Change Width", (p, c) => { float old = p.width; p.width = width; return () => p.width = old; });
        }
    }

    public class AGuideChange : TCAction
    {
        AGuideChange(string name, Func<TCProject, TCContext, System.Action> apply) : base(name, apply) { }

        public static AGuideChange TCAAddBar(TCBarFace face, int index, TCBarType type)
        {
            return new AGuideChange("Add Bar", (p, c) =>
            {
                // The new bar's chainlink is sized to the current course count.
                var bar = new TCTricotBar(p, type);
                p.bars[(int)face].Insert(index, bar);
                // Removal is by reference, so undo works even if other bars were added before this
                // one.
                return () => p.bars[(int)face].Remove(bar);
            });
        }

        /// <summary>Adds bars at the end of the face or removes the last ones.</summary>
        public static AGuideChange TCASetBarCountTo(TCBarFace face, int count, TCBarType type)
        {
            return new AGuideChange("Set Bar Count", (p, c) =>
            {
                var list = p.bars[(int)face];
                // A snapshot of the bar objects, so undo brings back the removed bars themselves,
                // with their threads and chainlinks. Example: 3 bars set to 1 removes bars 1 and
                // 2; undo clears the list and adds all three back.
                var old = list.ToArray();
                if (list.Count > count)
                    list.RemoveRange(count, list.Count - count);
                // New bars are added only at the end, so existing indexes stay put.
                while (list.Count < count)
                    list.Add(new TCTricotBar(p, type));
                return () => { list.Clear(); list.AddRange(old); };
            });
        }
    }

    public class AContextChange : TCAction
    {
        AContextChange(string name, Func<TCProject, TCContext, System.Action> apply) : base(name, apply) { }

        public static AContextChange TCASelectBar(TCBarFace face, int index)
        {
            return new AContextChange("Select Bar", (p, c) =>
            {
                // TCBarEntry is a struct, so old is a copy. The new entry is not checked against
                // the bar lists; GetSelectedBar returns null for a bar that isn't there.
                var old = c.SelectedEntry;
                c.SelectedEntry = new TCBarEntry(face, index);
                return () => c.SelectedEntry = old;
            });
        }
    }
}
