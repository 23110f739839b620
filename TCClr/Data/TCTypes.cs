namespace TCClr.Data
{
    public enum TCProjectType { TRICOT, DOUBLE_RASCHEL, JACQUARD }

    public enum TCBarFace { FRONT, PILE, BACK }

    /// <summary>
    /// One bar kind under two names: MainForm adds CHAINLINK bars, the loaders TRICOT_BAR bars.
    /// </summary>
    public enum TCBarType { TRICOT_BAR, CHAINLINK = TRICOT_BAR }

    /// <summary>
    /// The numbering is the code a .trc file stores for the material and the type.
    /// </summary>
    public enum TCYarnMaterial { YARN_NONE, POLYESTER, SPANDEX, COTTON, DIRECT_INPUT, NYLON }

    public enum TCYarnType { YARNTYPE_None, SD, FD, CD, SP, BT, PD, SPNDXY, AMT, DIRECT_INPUT }

    public enum TCYarnColorState { NONE, RGB }

    /// <summary>
    /// A bar by its face and its index within that face.
    /// </summary>
    public struct TCBarEntry
    {
        public TCBarFace Face { get; set; }
        public int Index { get; set; }

        public TCBarEntry(TCBarFace face, int index) : this()
        {
            Face = face;
            Index = index;
        }
    }
}
