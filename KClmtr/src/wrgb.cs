namespace KClmtr
{
    /// <summary>
    /// XYZ of the red, green, blue and white patches, as read by one instrument.
    /// </summary>
    public struct wrgb
    {
        public double Redx, Redy, Redz;
        public double Greenx, Greeny, Greenz;
        public double bluex, bluey, bluez;
        public double Whitex, Whitey, Whitez;
    }
}
