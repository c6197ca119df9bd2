namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// One colour in CIE XYZ. Y_data is the luminance in cd/m2, as measured by the probe.
    /// </summary>
    public struct XYZ_Value
    {
        public double X_data;
        public double Y_data;
        public double Z_data;
    }
}
