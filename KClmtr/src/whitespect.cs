namespace KClmtr
{
    /// <summary>
    /// XYZ of the white that the RGB matrix scales to 100, plus the xy and l values stored with it.
    /// </summary>
    public struct whitespect
    {
        public double x, y, z, xy, l;
    }
}
