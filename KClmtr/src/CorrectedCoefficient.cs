namespace KClmtr
{
    /// <summary>
    /// Colour and RGB matrices (3x3) computed by getCoefficientTestMatrix.
    /// </summary>
    public struct CorrectedCoefficient
    {
        public double[,] ColorMatrix;
        public double[,] RGBMatrix;
    }
}
