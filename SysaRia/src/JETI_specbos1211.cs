/*
 * Drives a spectroradiometer through JETI_DLLWrapper behind IProbe, keeping the device handle that
 * every wrapper call uses. isConnected must succeed first: it opens the connection, fills dwDevice
 * and reads the sync setting. read then optionally sets sync, takes average_number samples and
 * stores their mean in the caller's CIExyY.
 */
using System;
using SysaRia;

namespace SysaRia
{
    public class JETI_specbos1211 : IProbe
    {
        private const Int32 waitmsec = 0;

        private int offset_x3;
        private int offset_y3;
        private int offset_Y;
        /// <summary>
        /// Filled by probeConnection in isConnected; until then it stays 0 yet is still passed to
        /// wrapper calls.
        /// </summary>
        private UInt32 dwDevice;
        private JETI_DLLWrapper jeti_control;
        private bool need_calibration;
        private bool is_connect;
        /// <summary>
        /// True after construction and getProbeType, false after isButtonPushed; when true, read
        /// calls setSyncPerformMeasurment before sampling.
        /// </summary>
        private bool is_need_sync;
        /// <summary>
        /// Must be positive, since read divides by it and integer division by zero throws.
        /// </summary>
        private int average_number;

        public JETI_specbos1211(string port_num, int value)
        {
            jeti_control = new JETI_DLLWrapper();
            is_connect = false;
            is_need_sync = true;
            need_calibration = false;
            average_number = value;
        }

        public void setOffset(int ofsx3, int ofsy3, int ofsY)
        {
            offset_x3 = ofsx3;
            offset_y3 = ofsy3;
            offset_Y = ofsY;
        }

        public void Close()
        {
            jeti_control.probeDisconnect(ref dwDevice);
        }

        public bool init()
        {
            jeti_control.initJetiProbe(dwDevice);
            return true;
        }

        public int getWait()
        {
            return waitmsec;
        }

        public bool calibrate()
        {
            return true;
        }

        /// <summary>
        /// Returns 0 on success, 1 if setting sync fails, 2 if any sample fails; on failure xyY is
        /// left unchanged.
        /// </summary>
        public int read(ref CIExyY xyY)
        {
            bool ret;
            if (is_need_sync)
            {
                ret = jeti_control.setSyncPerformMeasurment(dwDevice);
                if (!ret)
                {
                    return 1;
                }
            }

            //重複測定
            CIExyY[] tmp_CIExyY = new CIExyY[average_number];
            int i;
            float x, y, z;

            for (i = 0; i < average_number; i++)
            {
                tmp_CIExyY[i] = new CIExyY();
                if (jeti_control.measuredDataxyY(ref dwDevice, out x, out y, out z))
                {
                    tmp_CIExyY[i].x = x;
                    tmp_CIExyY[i].y = y;
                    tmp_CIExyY[i].Y = z;
                }
                else
                {
                    return 2;
                }
            }

            // x4 and y4 are averaged in integer arithmetic, so the mean truncates: 3127 and 3128
            // give 6255 / 2 = 3127, while Y keeps its fraction.
            int xbuf = 0, ybuf = 0;
            float Ybuf = 0;
            for (int ii = 0; ii < average_number; ii++)
            {
                xbuf += tmp_CIExyY[ii].x4;
                ybuf += tmp_CIExyY[ii].y4;
                Ybuf += tmp_CIExyY[ii].Y;
            }
            xyY.x4 = xbuf / average_number;
            xyY.y4 = ybuf / average_number;
            xyY.Y = Ybuf / average_number;

            return 0;
        }

        public string getMessageString(string situation)
        {
            if (situation == SysaRia.Properties.Resources.GET_MESSAGE_CALIBRATE)
            {
                return "";
            }
            return "";
        }

        public bool isButtonPushed()
        {
            is_need_sync = false;
            return true;
        }
        public string getProbeType()
        {
            is_need_sync = true;
            return null;
        }
        public bool isConnected()
        {
            // Connects only on a change from disconnected to connected; a failed check clears the
            // flag so a later successful check reconnects.
            if (jeti_control.isConnect(is_connect, dwDevice))
            {
                if (!is_connect)
                {
                    is_connect = jeti_control.probeConnection(out dwDevice);
                    if (is_connect)
                    {
                        jeti_control.getSyncPerformMeasurment(dwDevice);
                    }
                }
            }
            else
            {
                is_connect = false;
            }
            return is_connect;
        }

        #region プロパティ
        public bool needCalinration
        {
            // Always false; the value stored by the setter is never read here.
            get { return false; }
            set { need_calibration = value; }
        }

        #endregion
    }
}
