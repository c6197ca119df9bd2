namespace KClmtr
{
    /// <summary>
    /// Raw counts of an M6 reply: top and bottom counts per channel, thermal values and range.
    /// </summary>
    public struct CountsReturn
    {
        public int[] top;
        public int[] bottom;
        public int therm, th1, th2;
        public int range;
        public int errorcode;
        public string redrange, greenrange, bluerange;
        public string errorstring;
        public bool readyflag;
    }
}
