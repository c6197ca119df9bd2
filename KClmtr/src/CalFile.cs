namespace KClmtr
{
    /// <summary>
    /// One calibration file slot of the instrument.
    /// </summary>
    public struct CalFile
    {
        public int id;
        public string name;
    }
}
