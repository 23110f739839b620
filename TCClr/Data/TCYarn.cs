/*
 * Describes a yarn and its physical and colour data. Text fields start empty and the struct fields
 * start at zero; setters are internal, so outside this assembly changes go through AYarnChange.
 * Thickness in TCYarnInfo feeds the capacity calculation in TCGuideBars.
 */
using System.Drawing;

namespace TCClr.Data
{
    public class TCYarn
    {
        public TCYarn()
        {
            Name = "";
            Code = "";
            Maker = "";
            CommitDate = "";
        }

        public string Name { get; internal set; }
        public string Code { get; internal set; }
        public string Maker { get; internal set; }
        public TCYarnInfo YarnInfo { get; internal set; }
        public TCYarnColor YarnColor { get; internal set; }
        public TCYarnMaterial Material { get; internal set; }
        public TCYarnType YarnType { get; internal set; }
        public string CommitDate { get; internal set; }
        public bool UseYarnMaker { get; internal set; }
    }

    public struct TCYarnInfo
    {
        /// <summary>In denier.</summary>
        public float Thickness { get; set; }
        public int Filaments { get; set; }
        public float Contraction { get; set; }
        public float Reflection { get; set; }
        public float Transparency { get; set; }
        public float Cost { get; set; }
    }

    public struct TCYarnColor
    {
        public TCYarnColorState State { get; private set; }
        public Color RGB { get; private set; }

        /// <summary>
        /// TCYarnColor is a struct, so this changes only the copy it is called on; a colour read
        /// from YarnColor must be passed back through AYarnChange.TCASetColor.
        /// </summary>
        public void SetColorWithRGB(Color color)
        {
            RGB = color;
            State = TCYarnColorState.RGB;
        }
    }
}
