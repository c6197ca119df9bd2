namespace KClmtr
{
    /// <summary>
    /// CorrectedCoefficient with each 3x3 matrix flattened row by row into 9 values.
    /// </summary>
    public struct CorrectedCoefficientVS6
    {
        public double[] ColorMatrix;
        public double[] RGBMatrix;
    }
}
