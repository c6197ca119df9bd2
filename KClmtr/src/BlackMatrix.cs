namespace KClmtr
{
    /// <summary>
    /// Black levels, three values per range, and the thermal value they were taken at.
    /// </summary>
    public struct BlackMatrix
    {
        public double[] range1, range2, range3, range4, range5, range6;
        public double Therm;
        public int errorcode;
        public string errorstring;
    }
}
