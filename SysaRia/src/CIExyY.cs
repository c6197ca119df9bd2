using System;

namespace SysaRia
{
    /// <summary>
    /// One reading: chromaticity x, y and luminance Y. x3/y3 (x1000) and x4/y4 (x10000) are views
    /// of the same stored x and y. Setting any value makes the reading valid again.
    /// </summary>
    public class CIExyY
    {
        private float cie_x;
        private float cie_y;
        private float cie_Y;
        private bool is_valid;

        public CIExyY() : this(true)
        {
        }

        public CIExyY(bool valid)
        {
            is_valid = valid;
        }

        public bool IsValid()
        {
            return is_valid;
        }

        #region プロパティ
        public float x
        {
            get { return cie_x; }
            set { cie_x = value; is_valid = true; }
        }

        public float y
        {
            get { return cie_y; }
            set { cie_y = value; is_valid = true; }
        }

        public float Y
        {
            get { return cie_Y; }
            set { cie_Y = value; is_valid = true; }
        }

        public int x3
        {
            get { return (int)Math.Round(cie_x * 1000.0); }
            set { x = value / 1000.0F; }
        }

        public int y3
        {
            get { return (int)Math.Round(cie_y * 1000.0); }
            set { y = value / 1000.0F; }
        }

        public int x4
        {
            get { return (int)Math.Round(cie_x * 10000.0); }
            set { x = value / 10000.0F; }
        }

        public int y4
        {
            get { return (int)Math.Round(cie_y * 10000.0); }
            set { y = value / 10000.0F; }
        }

        // Luminance as shown on screen.
        public float writeY
        {
            get { return cie_Y; }
        }
        #endregion
    }
}
