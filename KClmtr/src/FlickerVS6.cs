namespace KClmtr
{
    /// <summary>
    /// Flicker with the 3x2 peak arrays flattened row by row into 6 values.
    /// </summary>
    public struct FlickerVS6
    {
        public Measurement xyz;
        public double[] FlickerDB;
        public double[] FlickerPercent;
        public double[] peakfrequencyDB;
        public double[] peakfrequencyPercent;
        public int errorcode;
        public string errorstring;
        public bool readyflag;
    }
}
