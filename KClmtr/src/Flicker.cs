namespace KClmtr
{
    /// <summary>
    /// Flicker result: the reading, 129 FFT bins in dB and percent, and the three peaks
    /// (frequency and level). A struct, because the FFT setters clear readyflag before any
    /// flicker was taken.
    /// </summary>
    public struct Flicker
    {
        public Measurement xyz;
        public double[] FlickerDB;
        public double[] FlickerPercent;
        public double[,] peakfrequencyDB;
        public double[,] peakfrequencyPercent;
        public int errorcode;
        public string errorstring;
        public bool readyflag;
    }
}
