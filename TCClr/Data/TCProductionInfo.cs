/*
 * Holds the plain production records of a project: fabric, machine and payment figures. Each has a
 * Copy, which AProductionChange uses when storing a record and TCProduction uses when handing out
 * payment figures, so callers and the project do not share one instance.
 */
namespace TCClr.Data
{
    public class TCFabric
    {
        public string Name { get; set; } = "";
        public string Code { get; set; } = "";
        public string Department { get; set; } = "";
        public string Date { get; set; } = "";
        public float TestWeight { get; set; }
        public float TestWidth { get; set; }
        public float TestHeight { get; set; }
        public int CutYard { get; set; }
        public string Description { get; set; } = "";

        /// <summary>
        /// MemberwiseClone is enough because every member here is a number or a string, and strings
        /// can't be changed in place.
        /// </summary>
        internal TCFabric Copy() { return (TCFabric)MemberwiseClone(); }
    }

    public class TCMachineInfo
    {
        public string Name { get; set; } = "";
        public float Runtime { get; set; }
        public int Efficiency { get; set; }
        public int RPM { get; set; }
        public int Quantity { get; set; }

        /// <summary>
        /// Copies every member, as with TCFabric.
        /// </summary>
        internal TCMachineInfo Copy() { return (TCMachineInfo)MemberwiseClone(); }
    }

    public class TCPaymentInfo
    {
        public double exchangerate;
        public double workday_per_month;
        public string item01 = "", item02 = "", item03 = "", item04 = "", item05 = "", item06 = "", item07 = "";
        public double value01, value02, value03, value04, value05, value06, value07;
        public double polyloss, spanloss, nylonloss;
        public double polytreatmentloss, spantreatmentloss, nylontreatmentloss;
        public double capa, machinecount, cmt_per_machine;
        public double rawloss, rawmargin;
        public double treatmentcost, treatmentloss, treatmentmargin;

        /// <summary>
        /// A shallow copy, as with TCFabric.
        /// </summary>
        internal TCPaymentInfo Copy() { return (TCPaymentInfo)MemberwiseClone(); }
    }
}
