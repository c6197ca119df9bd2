namespace KClmtr
{
    /// <summary>
    /// One reading. A struct, so getMeasurement can hand out a copy and then clear the ready flag
    /// of the copy it keeps.
    /// </summary>
    public struct Measurement
    {
        // Chromaticity and luminance, the XYZ used (after the colour matrix) and as read.
        public double x, y, l;
        public double bigx, bigy, bigz;
        public double bigxraw, bigyraw, bigzraw;
        // RGB through the RGB matrix, u'v', dominant wavelength distance, colour temperature.
        public double r, g, b;
        public double u, v, du;
        public double temp, duv;
        public int nm;
        public int range;
        public int averagingby;
        public int errorcode;
        public string redrange, greenrange, bluerange;
        public string errorstring;
        public bool readyflag;
    }
}
