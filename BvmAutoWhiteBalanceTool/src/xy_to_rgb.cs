/*
 * Converts chromaticity x, y and luminance Y into three linear channel values. calc_rbg_val first
 * turns xyY into XYZ with X = x/y*Y and Z = (1-x-y)/y*Y, then each calc_*_val applies one row of
 * the fixed 3x3 matrix field. The class holds no other state, so calls are independent of one
 * another.
 */
namespace BvmAutoWhiteBalanceTool
{
	public class xy_to_rgb
	{
		private const int LINE_X = 0;
		private const int LINE_Y = 1;
		private const int LINE_Z = 2;
		private const int HOEIZEN_R = 0;
		private const int HOEIZEN_G = 1;
		private const int HOEIZEN_B = 2;

		public void calc_rbg_val(double x , double y , double Y ,out double val_r, out double val_g, out double val_b)
		{

			double val_X, val_Y, val_Z;
			xyY_to_XYZ(x, y, Y, out val_X, out val_Y, out val_Z);
			// The r, g and b outputs come from matrix rows 0, 1 and 2 in turn.
			val_r = calc_r_val(val_X, val_Y, val_Z);
			val_g = calc_g_val(val_X, val_Y, val_Z);
			val_b = calc_b_val(val_X, val_Y, val_Z);
		}

		public double calc_r_val(double val_X,double val_Y,double val_Z)
		{
			double val_r;
			val_r = xyY_to_XYZ_Matrix[0, 0] * val_X + xyY_to_XYZ_Matrix[0, 1] * val_Y + xyY_to_XYZ_Matrix[0, 2] * val_Z;
			return val_r;
		}

		public double calc_g_val(double val_X, double val_Y, double val_Z)
		{
			double val_g;
			val_g = xyY_to_XYZ_Matrix[1, 0] * val_X + xyY_to_XYZ_Matrix[1, 1] * val_Y + xyY_to_XYZ_Matrix[1, 2] * val_Z;
			return val_g;
		}

		public double calc_b_val(double val_X, double val_Y, double val_Z)
		{
			double val_b;
			val_b = xyY_to_XYZ_Matrix[2, 0] * val_X + xyY_to_XYZ_Matrix[2, 1] * val_Y + xyY_to_XYZ_Matrix[2, 2] * val_Z;
			return val_b;
		}

		public double calc_X_from_xyY(double x, double y, double Y)
		{
			// A y of 0 makes the double division give infinity or NaN rather than throw, and that
			// value passes through to the channel outputs.
			double val_X = x / y * Y;
			return val_X;
		}

		public double calc_Z_from_xyY(double x, double y, double Y)
		{
			double val_Z = (1.0 - x - y) / y * Y;
			return val_Z;
		}

		private void xyY_to_XYZ(double x, double y, double Y, out double val_X, out double val_Y, out double val_Z)
		{
			val_X = calc_X_from_xyY(x, y, Y);
			val_Y = Y;
			val_Z = calc_Z_from_xyY(x, y, Y);
		}


		/// <summary>
		/// Columns multiply X, Y and Z in that order, and each row yields one channel.
		/// </summary>
		private double[,] xyY_to_XYZ_Matrix = new double[3, 3] { { 3.241, - 1.5374, -0.4986 } ,
                                                                                              { -0.9692, 1.876, 0.0416 },
                                                                                              {0.0556, -0.204, 1.057 }};
	}
}
