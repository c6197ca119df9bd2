namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Builds the correction matrices of the white balance adjustment from a base measurement and
    /// one measurement per channel step. The sensitivity matrix holds, per column R, G, B, the
    /// change of XYZ per unit of setting; the correction matrix is its inverse, so applied to an
    /// XYZ vector it gives the R, G, B setting that produces it.
    /// </summary>
    public class MakeMatrix
    {
        public XYZ_Value conv_xyY_to_XYZ(SysaRia.CIExyY xyY)
        {
            return conv_xyY_to_XYZ(xyY.x, xyY.y, xyY.Y);
        }

        public XYZ_Value conv_xyY_to_XYZ(float x, float y, float Y)
        {
            // X = x/y*Y, Z = (1-x-y)/y*Y. A reading with y = 0 carries no colour and counts as black.
            XYZ_Value xyz;
            xyz.Y_data = Y;
            xyz.X_data = 0;
            xyz.Z_data = 0;
            if (y != 0)
            {
                xyz.X_data = (double)x / y * Y;
                xyz.Z_data = (1.0 - x - y) / y * Y;
            }
            return xyz;
        }

        /// <summary>
        /// Gain matrix. The base was measured with every channel at init_value and each step with
        /// one channel at calc_value (light-output factors: a ratio of the current gain, or the
        /// register ratio raised to the gamma). The result maps a target XYZ to the factor of each
        /// channel; matrix_data receives the sensitivity matrix.
        /// </summary>
        public void make_matrix_gain(float init_value, float calc_value,
                                     XYZ_Value base_xyz, XYZ_Value r_xyz, XYZ_Value g_xyz, XYZ_Value b_xyz,
                                     out float[,] matrix, out float[,] matrix_data)
        {
            double step = calc_value - init_value;
            double[][] d = { diff(r_xyz, base_xyz), diff(g_xyz, base_xyz), diff(b_xyz, base_xyz) };
            double[,] sens = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int c = 0; c < 3; c++)
                {
                    sens[i, c] = d[c][i] / step;
                }
            }
            invert(sens, out matrix, out matrix_data);
        }

        /// <summary>
        /// Bias matrix. Each channel's bias was moved by calc_value alone, then all three together.
        /// The result maps an XYZ difference (target - base) to the bias of each channel;
        /// matrix_data receives the sensitivity matrix.
        /// </summary>
        public void make_matrix_bias(int calc_value,
                                     XYZ_Value base_xyz, XYZ_Value r_xyz, XYZ_Value g_xyz, XYZ_Value b_xyz, XYZ_Value all_xyz,
                                     out float[,] matrix, out float[,] matrix_data)
        {
            double[][] d = { diff(r_xyz, base_xyz), diff(g_xyz, base_xyz), diff(b_xyz, base_xyz) };
            double[] d_all = diff(all_xyz, base_xyz);
            double[,] sens = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                // Least squares over the four steps: every column takes a quarter of the gap
                // between the all-channel step and the sum of the single steps (0 when additive).
                double share = (d_all[i] - d[0][i] - d[1][i] - d[2][i]) / 4.0;
                for (int c = 0; c < 3; c++)
                {
                    sens[i, c] = (d[c][i] + share) / calc_value;
                }
            }
            invert(sens, out matrix, out matrix_data);
        }

        // PVM-A, BVM-X and PVM-X measure their bias steps the same way, so the matrix is the same.
        public void make_matrix_bias_pvma(int calc_value,
                                          XYZ_Value base_xyz, XYZ_Value r_xyz, XYZ_Value g_xyz, XYZ_Value b_xyz, XYZ_Value all_xyz,
                                          out float[,] matrix, out float[,] matrix_data)
        {
            make_matrix_bias(calc_value, base_xyz, r_xyz, g_xyz, b_xyz, all_xyz, out matrix, out matrix_data);
        }

        public void make_matrix_bias_bvmx(int calc_value,
                                          XYZ_Value base_xyz, XYZ_Value r_xyz, XYZ_Value g_xyz, XYZ_Value b_xyz, XYZ_Value all_xyz,
                                          out float[,] matrix, out float[,] matrix_data)
        {
            make_matrix_bias(calc_value, base_xyz, r_xyz, g_xyz, b_xyz, all_xyz, out matrix, out matrix_data);
        }

        public void make_matrix_bias_pvmx(int calc_value,
                                          XYZ_Value base_xyz, XYZ_Value r_xyz, XYZ_Value g_xyz, XYZ_Value b_xyz, XYZ_Value all_xyz,
                                          out float[,] matrix, out float[,] matrix_data)
        {
            make_matrix_bias(calc_value, base_xyz, r_xyz, g_xyz, b_xyz, all_xyz, out matrix, out matrix_data);
        }

        private static double[] diff(XYZ_Value a, XYZ_Value b)
        {
            return new double[] { a.X_data - b.X_data, a.Y_data - b.Y_data, a.Z_data - b.Z_data };
        }

        // Inverse by cofactors. A singular matrix (a step that did not change the reading) gives
        // a zero matrix, so no correction is computed from it.
        private static void invert(double[,] s, out float[,] matrix, out float[,] matrix_data)
        {
            matrix = new float[3, 3];
            matrix_data = new float[3, 3];
            double det = s[0, 0] * (s[1, 1] * s[2, 2] - s[1, 2] * s[2, 1])
                       - s[0, 1] * (s[1, 0] * s[2, 2] - s[1, 2] * s[2, 0])
                       + s[0, 2] * (s[1, 0] * s[2, 1] - s[1, 1] * s[2, 0]);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    matrix_data[i, j] = (float)s[i, j];
                    if (det != 0)
                    {
                        matrix[i, j] = (float)((s[(j + 1) % 3, (i + 1) % 3] * s[(j + 2) % 3, (i + 2) % 3]
                                              - s[(j + 1) % 3, (i + 2) % 3] * s[(j + 2) % 3, (i + 1) % 3]) / det);
                    }
                }
            }
        }
    }
}
