/*
 * Defines three action families: yarn edits, per-course chainlink edits and replacement of
 * production records. Yarn edits share Set, which looks the yarn up when Do runs and reverts it
 * through the same setter delegate. Chainlink edits reach a bar's chainlink through AllBars, the
 * front, pile, back order, so a given index names a different bar once bars are added to an
 * earlier face. Production setters store a Copy of the argument, so the caller's object stays
 * apart from the project's, while undo puts back the project's previous instance.
 */
using System;
using TCClr.Data;

namespace TCClr.Action
{
    public class AYarnChange : TCAction
    {
        AYarnChange(string name, Func<TCProject, TCContext, System.Action> apply) : base(name, apply) { }

        /// <summary>Sets one property of yarn i and keeps the old value for undo.</summary>
        static AYarnChange Set<T>(string name, int i, Func<TCYarn, T> get, Action<TCYarn, T> set, T value)
        {
            // get and set are the accessor pair of one property. The undo closure holds the TCYarn
            // found at Do time rather than the index, so it reverts that yarn even if the list
            // shifted.
            return new AYarnChange(name, (p, c) =>
            {
                TCYarn yarn = p.yarns[i];
                T old = get(yarn);
                set(yarn, value);
                return () => set(yarn, old);
            });
        }

        public static AYarnChange TCAAddYarn()
        {
            return new AYarnChange("Add Yarn", (p, c) =>
            {
                var yarn = new TCYarn();
                p.yarns.Add(yarn);
                // Removal is by reference, so yarns added after this one keep their place and the
                // new yarn goes whatever its index.
                return () => p.yarns.Remove(yarn);
            });
        }

        public static AYarnChange TCASetName(int i, string name)
        {
            // Each setter below only names a property for Set; the value is stored as given, with
            // no check.
            return Set("Set Yarn Name", i, y => y.Name, (y, v) => y.Name = v, name);
        }

        public static AYarnChange TCASetCode(int i, string code)
        {
            return Set("Set Yarn Code", i, y => y.Code, (y, v) => y.Code = v, code);
        }

        public static AYarnChange TCASetMaker(int i, string maker)
        {
            return Set("Set Yarn Maker", i, y => y.Maker, (y, v) => y.Maker = v, maker);
        }

        public static AYarnChange TCASetInfo(int i, TCYarnInfo info)
        {
            return Set("Set Yarn Info", i, y => y.YarnInfo, (y, v) => y.YarnInfo = v, info);
        }

        public static AYarnChange TCASetColor(int i, TCYarnColor color)
        {
            return Set("Set Yarn Color", i, y => y.YarnColor, (y, v) => y.YarnColor = v, color);
        }

        public static AYarnChange TCASetMaterial(int i, TCYarnMaterial material)
        {
            return Set("Set Yarn Material", i, y => y.Material, (y, v) => y.Material = v, material);
        }

        public static AYarnChange TCASetType(int i, TCYarnType type)
        {
            return Set("Set Yarn Type", i, y => y.YarnType, (y, v) => y.YarnType = v, type);
        }

        public static AYarnChange TCASetDate(int i, string date)
        {
            return Set("Set Yarn Date", i, y => y.CommitDate, (y, v) => y.CommitDate = v, date);
        }
    }

    public class AChainlinkChange : TCAction
    {
        AChainlinkChange(string name, Func<TCProject, TCContext, System.Action> apply) : base(name, apply) { }

        /// <summary>The lapping goes to the course it names.</summary>
        public static AChainlinkChange TCASetLapping(int chainlink, TCCourseLapping lapping)
        {
            return new AChainlinkChange("Set Lapping", (p, c) =>
            {
                // AllBars is a fresh list, but the chainlink it reaches is the bar's own, so
                // lappings is the live list. Example: with 2 front bars, chainlink 2 is the first
                // pile bar.
                var lappings = p.AllBars[chainlink].chainlink.lappings;
                // The slot comes from the lapping itself. Course has an internal setter, so
                // outside this assembly a value taken from GetLapping keeps its course number,
                // while a newly created one targets course 0.
                var old = lappings[lapping.Course];
                lappings[lapping.Course] = lapping;
                return () => lappings[lapping.Course] = old;
            });
        }

        public static AChainlinkChange TCASetSetting(int chainlink, int course, TCCourseSetting setting)
        {
            return new AChainlinkChange("Set Course Setting", (p, c) =>
            {
                var settings = p.AllBars[chainlink].chainlink.settings;
                // course must be below the chainlink's course count; the list is never grown here.
                var old = settings[course];
                settings[course] = setting;
                return () => settings[course] = old;
            });
        }
    }

    /// <summary>
    /// The project keeps its own copy of the info it is given.
    /// </summary>
    public class AProductionChange : TCAction
    {
        AProductionChange(string name, Func<TCProject, TCContext, System.Action> apply) : base(name, apply) { }

        public static AProductionChange TCASetFabric(TCFabric fabric)
        {
            // old is the project's own instance, so undo restores that exact object.
            return new AProductionChange("Set Fabric", (p, c) => { var old = p.fabric; p.fabric = fabric.Copy(); return () => p.fabric = old; });
        }

        public static AProductionChange TCASetMachine(TCMachineInfo machine)
        {
            return new AProductionChange("Set Machine", (p, c) => { var old = p.machine; p.machine = machine.Copy(); return () => p.machine = old; });
        }

        public static AProductionChange TCASetPayment(TCPaymentInfo payment)
        {
            return new AProductionChange("Set Payment", (p, c) => { var old = p.payment; p.payment = payment.Copy(); return () => p.payment = old; });
        }
    }
}
