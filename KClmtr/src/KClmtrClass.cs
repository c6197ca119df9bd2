/*
 * Drives a colorimeter over a serial port, or a K10V object in virtual mode. It sends short text
 * commands and parses the fixed-layout binary replies into colour readings, flicker spectra,
 * black-level data and calibration-file data. Two transport paths share g_ReadString and the
 * g_errorcode bit mask. SendMessageToKColorimeter blocks while it polls for the reply and then
 * dispatches it through eDoAfterKMsgReceived. SendMessageToKColorimeter2 only sends and arms
 * Timer1; OnTimedEvent then collects the reply and keeps continuous N5 measuring and T2 flicker
 * streaming going. Every blocking call first cancels those timer-driven modes, and KHookUp must
 * succeed before Timer1 has a Tick handler at all.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
#pragma warning disable 0219 // Remove the warnings for not used variables.

namespace KClmtr
{
    /// <summary>
    /// All device state lives in instance fields shared by the blocking path and the Timer1
    /// handler. A Windows Forms timer raises Tick on the thread that pumps messages, so no tick is
    /// handled while a blocking call sleeps on that same thread.
    /// </summary>
    public class KClmtrClass : IKClmtr
    {
	

        /// <summary>
        /// The port is opened by KHookUp with the Windows-1252 encoding, which maps each character
        /// to exactly one byte. Because of that, string offsets in every parser below equal byte
        /// offsets in the reply.
        /// </summary>
        private SerialPort CommPort1 = new SerialPort();
        /// <summary>
        /// SendMessageToKColorimeter2 sets the interval to 50 ms, so a timeout of n seconds becomes
        /// 20*n ticks.
        /// </summary>
        private System.Windows.Forms.Timer Timer1 = new System.Windows.Forms.Timer();

        /// <summary>
        /// This object stands in for the port when g_VirtualMode is set. Commands are written to it
        /// with writeToK10 and replies are read with readFromK10.
        /// </summary>
        private K10V g_K10;

        /// <summary>
        /// Set by the virtualMode setter and cleared by the KPort setter. While it is true, no
        /// serial traffic is sent and the port does not need to be open.
        /// </summary>
        private bool g_VirtualMode;
        /// <summary>
        /// Marks the second connection attempt inside KHookUp. ClosePort clears it, so KHookUp sets
        /// it again after closing the port.
        /// </summary>
        private bool g_Retry;
        /// <summary>
        /// Bit mask of errors. Bits used here: 1 port not open, 2 timeout, 4 u'v' conversion, 8
        /// lost connection, 16 Kelvin, 32 to 8192 device status characters (see Errorcode), 16384
        /// FFT frame, 32768 range-cal length, 131072 range-cal values, 262144 black-level range,
        /// 2097152 ROM/RAM store, and 4194304 matrix store.
        /// </summary>
        private int g_errorcode;
        /// <summary>
        /// Holds remaining 50 ms ticks, not seconds. OnTimedEvent decrements it once per tick.
        /// </summary>
        private int g_TimeOut_Sec;
        /// <summary>
        /// Chooses which parser OnTimedEvent runs once g_expected characters have arrived.
        /// </summary>
        private eDoAfterKMsgReceived g_DoAfterKMsgReceived;
        /// <summary>
        /// Number of characters OnTimedEvent waits for before it parses g_ReadString.
        /// </summary>
        private int g_expected;
        /// <summary>
        /// How many more times OnTimedEvent may restart the wait after the tick count reaches zero.
        /// It is set to 3 only by SendMessageToKColorimeter2 with TimeOutCheck true.
        /// </summary>
        private int g_TimeOutCheck;
        private string g_SN = "";
        private string g_Model = "";
        private string g_errorstring = "";
        /// <summary>
        /// Holds the reply to the most recent command. Both transport paths build it up, and the
        /// parsers and callers read it afterwards.
        /// </summary>
        private string g_ReadString = "";

        private bool g_MeasuringN5;
        private bool g_MeasuringM6;
        /// <summary>
        /// Only slots 1 to 96 are read or written. Slot 1 is always the factory entry with id 0,
        /// and slots 2 to 96 come from the device list with ids 1 to 95.
        /// </summary>
        private CalFile[] g_CalFileList = new CalFile[98];
        private string g_CalFileName = "Factory Cal File";
        private int g_CalFileID;
        /// <summary>
        /// 3x3 matrix applied to raw X, Y, Z by ParseAndPrintXYZ when the active file id is not 0.
        /// The factory file sets it to the identity matrix.
        /// </summary>
        private double[,] g_CalMatrix = new double[3, 3];
        /// <summary>
        /// Each row of g_rawCalRGBMatrix divided by that row's dot product with the current white,
        /// times 100. Because of this, a reading equal to the white gives 100 in each of r, g and
        /// b.
        /// </summary>
        private double[,] g_CalRGBMatrix = new double[3, 3];
        /// <summary>
        /// Nine values in row-major order, kept so that a new white can renormalise g_CalRGBMatrix
        /// without reloading the file.
        /// </summary>
        private double[] g_rawCalRGBMatrix = new double[9];
        /// <summary>
        /// Latest measurement. ParseAndPrintXYZ, CalcXYZ and Convert_uvpTo_nm_duvp all fill parts
        /// of it.
        /// </summary>
        private Measurement g_xyl = new Measurement();
        private CountsReturn g_CountReturn;
        /// <summary>
        /// Index into g_CalFileList of the active file. It persists across calls and is only
        /// changed when a lookup finds a match.
        /// </summary>
        private int g_Calindex;
        /// <summary>
        /// The four strings produced by ParsingRange: red, green and blue range text, then the
        /// overall range number as text.
        /// </summary>
        private String[] g_range = new String[4];
        /// <summary>
        /// Rows 38 to 73 hold u', v' for 380 to 730 nm, with row = nm / 10. Lower rows stay zero.
        /// </summary>
        private double[,] g_uvp_array = new double[74, 2];
        /// <summary>
        /// Ring buffers of X, Y, Z rows used by BoxCar. Only the buffer for the current luminance
        /// band holds data; the other two are kept zeroed.
        /// </summary>
        private double[,] g_xyAvg2 = new double[2, 3];
        private double[,] g_xyAvg8 = new double[8, 3];
        private double[,] g_xyAvg32 = new double[32, 3];
        /// <summary>
        /// Next slot to write in each ring buffer. Until the buffer wraps, this also equals the
        /// number of filled rows.
        /// </summary>
        private int g_xyindex2;
        private int g_xyindex8;
        private int g_xyindex32;


        // WhiteSpect
        private whitespect g_WhiteSpect;
        /// <summary>
        /// White from the calibration file, or built-in values for the factory file. WhiteSpect
        /// falls back to it when it is given all zeros.
        /// </summary>
        private whitespect g_defultWhiteSpect;
        /// <summary>
        /// True when the caller has supplied a white through WhiteSpect. loadedCalFile then keeps
        /// that white instead of the file's.
        /// </summary>
        private bool g_UseCoustomWhiteSpect;

        /// <summary>
        /// Colour temperature and distance from the locus computed by CalcDegKelvin and copied into
        /// g_xyl.
        /// </summary>
        private double g_temp;
        private double g_duv;

        /// <summary>
        /// True while T2 frames stream in. OnTimedEvent and ParseAndPrintXYZ use it to keep flicker
        /// processing and averaging going.
        /// </summary>
        private bool g_Flickering;
        /// <summary>
        /// Spectrum result. ParseAndPrintFFT fills it and getFlicker hands it out.
        /// </summary>
        private Flicker g_Flicker;

        /// <summary>
        /// Samples per FFT. Only 256 is ever assigned, so the ratios 256/g_fft_speed used below all
        /// equal 1.
        /// </summary>
        private int g_fft_speed = 256;
        private bool g_fft_cosine = true;
        private bool g_fft_Rolloff = false;
        private bool g_fft_smooth = true;
        /// <summary>
        /// Largest sample in the most recent 32-sample frame, found in ParseSignal_from_FFT_str.
        /// </summary>
        private long g_MaxRippleCnt;
        /// <summary>
        /// Every complete flicker reply is appended here. StopFlicker empties it.
        /// </summary>
        private string g_fft_string = "";
        /// <summary>
        /// Element 0 holds the range of the previous flicker frame. The value 100 matches no real
        /// range and forces a reload of the cal row.
        /// </summary>
        private double[] g_PreviousRange = new double[257];
        /// <summary>
        /// Per-bin gain, indices 1 to 128, copied from the g_FFTCalRange row that matches the
        /// current range.
        /// </summary>
        private double[] g_CurrentFFTCalArray = new double[129];
        /// <summary>
        /// Sliding window of the last 256 samples at indices 1 to 256. Each frame shifts it left by
        /// 32.
        /// </summary>
        private double[] g_ParsedOutRippleArray = new double[513];
        /// <summary>
        /// Working array for the transform: 256 values at indices 1 to 256, stored as interleaved
        /// real and imaginary parts.
        /// </summary>
        private double[] g_FFTArray = new double[513];
        /// <summary>
        /// Three rows of 129 gains, one row per range group, loaded by LoadFFTRangeCal from the P4
        /// reply.
        /// </summary>
        private double[,] g_FFTCalRange = new double[3, 129];
        /// <summary>
        /// Element 0 counts down frames after a range change. It starts at g_fft_speed/32 = 8, the
        /// number of 32-sample frames it takes to refill the 256-sample window.
        /// </summary>
        private int[] g_RangeChange = new int[9];
        /// <summary>
        /// Magnitude per bin after the transform. Index 1 holds the DC term, and later steps
        /// replace the values with ratios to it.
        /// </summary>
        private double[] g_FreqData = new double[257];
        /// <summary>
        /// Per-bin multipliers used when roll-off is on. setupEIAJarray rebuilds the array.
        /// </summary>
        private double[] g_EIAJ_array = new double[129];


        public int KPort
        {
            // Drops the first three characters of PortName, so "COM7" gives 7. After
            // ClosePort(true) the name is "COM0", which reads back as 0.
            get { return Convert.ToInt16(CommPort1.PortName.Remove(0, 3)); }
            // Setting a port closes an open one first, and ClosePort(false) also wipes the file
            // list and the measurement state. It also leaves virtual mode, so the next KHookUp
            // talks to the real port.
            set { if (CommPort1.IsOpen) { ClosePort(false); } CommPort1.PortName = "COM" + value; g_VirtualMode = false; }
        }
        public bool isPortOpen
        {
            get { return CommPort1.IsOpen; }
        }
        public string SN
        {
            get { return g_SN; }
        }
        public string Model
        {
            get { return g_Model; }

        }
        /// <summary>
        /// Only acts when Model is exactly "K-10". It sends L1 or L0 as a blocking command, which,
        /// like any blocking command, also stops continuous measuring and flicker.
        /// </summary>
        public bool AimingLights
        {
            set
            {
                if (Model == "K-10")
                {
                    if (value)
                    {
                        SendMessageToKColorimeter("L1", 0, 0, eDoAfterKMsgReceived.eNothing);
                    }
                    else
                    {
                        SendMessageToKColorimeter("L0", 0, 0, eDoAfterKMsgReceived.eNothing);
                    }
                }
            }
        }
        public string CalFileName
        {
            get { return g_CalFileName; }
            // Passing -1 makes loadCalFile search by name. If no entry matches, the previously
            // selected index is reloaded, so the getter then reports that file's name.
            set { loadCalFile(-1, value); }
        }
        public int CalFileID
        {
            get { return g_CalFileID; }
            // Any id other than -1 is searched by id, so the "None" name is ignored. getKInfo
            // assigns this property to itself to reload the current file after a new list arrives.
            set { loadCalFile(value, "None"); }

        }
        public double[,] CalMatrix
        {
            get { return g_CalMatrix; }
        }
        public double[] CalMatrixVS6
        {
            // Flattens the matrix row by row, index = 3*r + c, so element [1,2] lands at 5.
            get {
                double[] tempCalMatrix = new double[9];
                int cntr = 0;
                for (int r = 0; r <= 2; r++)
                {
                    for (int c = 0; c <= 2; c++)
                    {
                        tempCalMatrix[cntr] = g_CalMatrix[r, c];
                        cntr++;
                    }
                }
                return tempCalMatrix;
            }
        }
        public double[,] CalRGBMatrix
        {
            get { return g_CalRGBMatrix; }
        }
        public double[] CalRGBMatrixVS6
        {
            get
            {
                // Same row-major flattening as CalMatrixVS6, applied to the white-normalised RGB
                // matrix.
                double[] tempCalMatrix = new double[9];
                int cntr = 0;
                for (int r = 0; r <= 2; r++)
                {
                    for (int c = 0; c <= 2; c++)
                    {
                        tempCalMatrix[cntr] = g_CalRGBMatrix[r, c];
                        cntr++;
                    }
                }
                return tempCalMatrix;
            }
        }
        public whitespect WhiteSpect
        {
            get { return g_WhiteSpect; }
            // A value with x, y and z all 0 turns the custom white off and restores the file's
            // white. Any other value becomes the custom white, which loadedCalFile keeps from then
            // on. ReLoadedRGB then renormalises the RGB matrix either way.
            set { g_WhiteSpect = value; if (g_WhiteSpect.x == 0 && g_WhiteSpect.y == 0 && g_WhiteSpect.z == 0) { g_WhiteSpect = g_defultWhiteSpect; g_UseCoustomWhiteSpect = false; } else { g_UseCoustomWhiteSpect = true; } ReLoadedRGB(); }
        }
        public string CalFileList
        {
            get
            {
                string str = "";
                // Lists slots 1 to 96 as "id : name" lines. After ClosePort every entry reads as
                // id 0 with an empty name until the device list is loaded again.
                for (int i = 1; i <= 96; i++)
                {
                    str = str + Convert.ToString(g_CalFileList[i].id) + " : " + g_CalFileList[i].name + Environment.NewLine;
                }
                return str;
            }
        }
        public bool FFT_UseCosine
        {
            get { return g_fft_cosine; }
            // Changing any FFT option clears the ready flag so that a spectrum computed with the
            // old settings is not reported as fresh. StopFlicker, and therefore StartFlicker,
            // resets cosine on, roll-off off and smoothing off, so set options after StartFlicker.
            set { g_fft_cosine = value; g_Flicker.readyflag = false; }
        }
        public bool FFT_UseSmoothing
        {
            get { return g_fft_smooth; }
            set { g_fft_smooth = value; g_Flicker.readyflag = false; }
        }
        public bool FFT_UseRollOff
        {
            get { return g_fft_Rolloff; }
            set { g_fft_Rolloff = value; g_Flicker.readyflag = false; }
        }
        public K10V virtualMode
        {
            get { return g_K10; }
            // Switches every later exchange to this object instead of the serial port. KPort is
            // what switches back.
            set { g_K10 = value; g_VirtualMode = true; }
        }
        public bool Measure
        {
            // Reports whether continuous N5 measuring is running, not whether a result is ready.
            get { return g_constantMeasuringN5; }
            set {
                if (value)
                {
                    // Sends the first N5 and arms Timer1. The timer's tick only runs once control
                    // is back in the message loop, so setting the flag on the next line still
                    // happens before the reply is parsed.
                    SendMessageToKColorimeter2("N5", 15, 1, eDoAfterKMsgReceived.eParseAndPrintXYZ, true);
                    g_constantMeasuringN5 = true;
                }
                else
                {
                    // Clearing the flag also clears g_xyl.readyflag. The timer is stopped and all
                    // three averaging buffers are emptied, so the next session starts averaging
                    // from zero.
                    g_constantMeasuringN5 = false;
                    Timer1.Enabled = false;
                    g_xyindex2 = 0;
                    g_xyindex8 = 0;
                    g_xyindex32 = 0;
                    for (int i = 0; i <= 1; i++)
                    {
                        g_xyAvg2[i, 0] = 0.0f;
                        g_xyAvg2[i, 1] = 0.0f;
                        g_xyAvg2[i, 2] = 0.0f;
                    }
                    for (int i = 0; i <= 7; i++)
                    {
                        g_xyAvg8[i, 0] = 0.0f;
                        g_xyAvg8[i, 1] = 0.0f;
                        g_xyAvg8[i, 2] = 0.0f;
                    }
                    for (int i = 0; i <= 31; i++)
                    {
                        g_xyAvg32[i, 0] = 0.0f;
                        g_xyAvg32[i, 1] = 0.0f;
                        g_xyAvg32[i, 2] = 0.0f;
                    }
                    
                    
                }
            }
        }
        private bool g_constantMeasuringN5
        {
            // Wraps g_MeasuringN5. Turning it off also clears g_xyl.readyflag so that a stale
            // continuous reading is not taken as new.
            get { return g_MeasuringN5; }
            set { 
                if (value) 
                { 
                    g_MeasuringN5 = true; 
                } 
                else 
                { 
                    g_MeasuringN5 = false; 
                    g_xyl.readyflag = false; 
                } }
        }
        public Measurement getMeasurement()
        {
            // Returns the stored measurement and then clears the stored ready flag, so a later
            // call can tell whether a newer reading has arrived.
            Measurement r = g_xyl;
            g_xyl.readyflag = false;
            return r;
        }

        public Measurement getNextMeasurement()
        {
            // The first N5 reply is read and discarded; only the second one is parsed. Being
            // blocking calls, both also end any continuous or flicker mode.
            SendMessageToKColorimeter("N5", 15, 1, eDoAfterKMsgReceived.eNothing);
            g_xyl.readyflag = false;
            SendMessageToKColorimeter("N5", 15, 1, eDoAfterKMsgReceived.eParseAndPrintXYZ);
            // ParseAndPrintXYZ copies and clears the error state itself, so anything still in
            // g_errorcode here was raised after parsing or instead of it. Examples are a timeout
            // (bit 2) or a closed port (bit 1); this line moves it into the result and clears it.
            if (g_errorcode != 0) { g_xyl.errorcode = g_errorcode; g_xyl.errorstring = g_errorstring; g_errorcode = 0; g_errorstring = ""; }
            return g_xyl;
        }


        private bool g_constantMeasuringM6
        {
            get { return g_MeasuringM6; }
            // Wraps g_MeasuringM6. Turning it off also clears g_CountReturn.readyflag.
            set { if (value) { g_MeasuringM6 = true; } else { g_MeasuringM6 = false; g_CountReturn.readyflag = false; } }
        }

        private void ParseAndPrintXYZ(string ReadString)
        {
            string s;
            double bigx, bigy, bigz;
            double[] tempArray;
            // Reply layout: characters 0 and 1 are skipped, X, Y and Z are 3-byte packed numbers
            // at offsets 2, 5 and 8, offset 11 is the range byte and offset 13 is a status
            // character. Offset 12 is not read.
            s = ReadString.Substring(2, 3);
            bigx = ParseK_float(s);
            s = ReadString.Substring(5, 3);
            bigy = ParseK_float(s);
            s = ReadString.Substring(8, 3);
            bigz = ParseK_float(s);
            s = ReadString.Substring(11, 1);
            // The range byte is split by ParsingRange into per-channel range text and an overall
            // range from 1 to 6.
            int srange = GetBytes(s)[0];
            g_range = ParsingRange(srange);
                        //************** Update the Gmeasurement*****************//
            g_xyl.redrange = g_range[0];
            g_xyl.greenrange = g_range[1];
            g_xyl.bluerange = g_range[2];
            g_xyl.range = Convert.ToInt32(g_range[3]);
            s = ReadString.Substring(13, 1);
            // Maps the status character to an error bit and message. Most characters set nothing.
            Errorcode(s);
            g_xyl.bigxraw = bigx;
            g_xyl.bigyraw = bigy;
            g_xyl.bigzraw = bigz;
            // The raw values are kept in bigxraw, bigyraw and bigzraw. The calibration matrix is
            // applied only when a non-factory file is loaded; for id 0 it is the identity matrix
            // anyway.
            if (g_CalFileID != 0)
            {

                // Corrected = g_CalMatrix times the raw column vector, computed one row at a time.
                // Row 0 gives X, row 1 gives Y and row 2 gives Z.
                bigx = (g_xyl.bigxraw * g_CalMatrix[0, 0]) + (g_xyl.bigyraw * g_CalMatrix[0, 1]) + (g_xyl.bigzraw * g_CalMatrix[0, 2]);
                bigy = (g_xyl.bigxraw * g_CalMatrix[1, 0]) + (g_xyl.bigyraw * g_CalMatrix[1, 1]) + (g_xyl.bigzraw * g_CalMatrix[1, 2]);
                bigz = (g_xyl.bigxraw * g_CalMatrix[2, 0]) + (g_xyl.bigyraw * g_CalMatrix[2, 1]) + (g_xyl.bigzraw * g_CalMatrix[2, 2]);
            }
            // BoxCar stores the reading in the buffer for its luminance band and reports whether
            // that buffer is full. The measuring flag is true only in continuous or flicker mode,
            // so one-shot readings never get averaged.
            bool readyFlag = BoxCar(bigx, bigy, bigz, g_MeasuringN5 || g_Flickering);
            
            // Bands: 4 < Y < 8 averages 2 readings, 2 < Y < 4 averages 8 and Y < 2 averages 32. Y
            // equal to 2, 4, or 8 and above falls to the single-reading branch. Example with Y
            // near 3: the third reading averages 3 rows with averagingby 3, and from the eighth
            // reading on all 8 rows are averaged.
            if (bigy < 8 && bigy > 4 && (g_MeasuringN5 || g_Flickering))
            {
                if (readyFlag)
                {
                    tempArray = FindAvg(1, g_xyAvg2);
                    g_xyl.averagingby = 2;
                }
                else
                {
                    // BoxCar increments the index after writing, so the index equals the number of
                    // filled rows. Subtracting 1 gives the last filled row, which is at least 0.
                    tempArray = FindAvg(g_xyindex2 - 1, g_xyAvg2);
                    g_xyl.averagingby = g_xyindex2;
                }
                CalcXYZ(tempArray[0], tempArray[1], tempArray[2]);
            }
            else if (bigy < 4 && bigy > 2 && (g_MeasuringN5 || g_Flickering))
            {
                if (readyFlag)
                {
                    tempArray = FindAvg(7, g_xyAvg8);
                    g_xyl.averagingby = 8;
                }
                else
                {
                    tempArray = FindAvg(g_xyindex8 - 1, g_xyAvg8);
                    g_xyl.averagingby = g_xyindex8;
                }
                CalcXYZ(tempArray[0], tempArray[1], tempArray[2]);
            }
            else if (bigy < 2 && (g_MeasuringN5 || g_Flickering))
            {
                if (readyFlag)
                {
                    tempArray = FindAvg(31, g_xyAvg32);
                    g_xyl.averagingby = 32;
                }
                else
                {
                    tempArray = FindAvg(g_xyindex32 - 1, g_xyAvg32);
                    g_xyl.averagingby = g_xyindex32;
                }
                CalcXYZ(tempArray[0], tempArray[1], tempArray[2]);

            }
            else
            {
                // Used outside the bands and for every one-shot reading: the single calibrated
                // reading is used without averaging.
                g_xyl.averagingby = 1;
                CalcXYZ(bigx, bigy, bigz);
            }
            g_xyl.temp = g_temp;
            g_xyl.duv = g_duv;
            // The accumulated errors move into the result and are cleared, so the next reading
            // starts with no error bits set.
            g_xyl.errorcode = g_errorcode;
            g_xyl.errorstring = g_errorstring;
            g_errorcode = 0;
            g_errorstring = "";
            // In continuous mode this is true only once the active buffer is full. For a one-shot
            // reading it is true unless Y is above 200000.
            g_xyl.readyflag = readyFlag;
            if (g_constantMeasuringN5)
            {
                // Arms the next N5 through the timer. Passing true restores the retry budget of 3
                // after every good reading.
                SendMessageToKColorimeter2("N5", 15, 1, eDoAfterKMsgReceived.eParseAndPrintXYZ,true);
            }
        }
        /// <summary>
        /// Keeps one ring buffer per luminance band. Entering a band zeroes the other two buffers
        /// and their indices, so a change of light level discards older readings. The buffer for
        /// the current band keeps its earlier rows.
        /// </summary>
        private bool BoxCar(double MyX, double MyY, double MyZ, bool Measuring)
        {
            bool readyFlag;
            if (MyY < 8 && MyY > 4 && Measuring == true)
            {
                g_xyindex8 = 0;
                g_xyindex32 = 0;
                for (int i = 0; i <= 7; i++)
                {
                    g_xyAvg8[i, 0] = 0;
                    g_xyAvg8[i, 1] = 0;
                    g_xyAvg8[i, 2] = 0;
                }
                for (int i = 0; i <= 31; i++)
                {
                    g_xyAvg32[i, 0] = 0;
                    g_xyAvg32[i, 1] = 0;
                    g_xyAvg32[i, 2] = 0;
                }
                // Wraps after the last slot, so the newest reading overwrites the oldest one.
                if (g_xyindex2 > 1) { g_xyindex2 = 0; }
                g_xyAvg2[g_xyindex2, 0] = MyX;
                g_xyAvg2[g_xyindex2, 1] = MyY;
                g_xyAvg2[g_xyindex2, 2] = MyZ;
                g_xyindex2++;
                readyFlag = true;
                // Buffers are zero-filled when cleared, so "no component is zero" serves as the
                // test for full. A reading that really has a zero component keeps the flag false.
                for (int i = 0; i <= 1; i++)
                {
                    for (int j = 0; j <= 2; j++)
                    {
                        if (g_xyAvg2[i, j] == 0)
                        {
                            readyFlag = false;
                        }
                    }
                }
            }
            else if (MyY < 4 && MyY > 2 && Measuring == true)
            {
                g_xyindex2 = 0;
                g_xyindex32 = 0;
                for (int i = 0; i <= 1; i++)
                {
                    g_xyAvg2[i, 0] = 0;
                    g_xyAvg2[i, 1] = 0;
                    g_xyAvg2[i, 2] = 0;
                }
                for (int i = 0; i <= 31; i++)
                {
                    g_xyAvg32[i, 0] = 0;
                    g_xyAvg32[i, 1] = 0;
                    g_xyAvg32[i, 2] = 0;
                }
                // Same ring logic with 8 slots. Index 8 wraps back to 0.
                if (g_xyindex8 > 7) { g_xyindex8 = 0; }
                g_xyAvg8[g_xyindex8, 0] = MyX;
                g_xyAvg8[g_xyindex8, 1] = MyY;
                g_xyAvg8[g_xyindex8, 2] = MyZ;
                g_xyindex8++;
                readyFlag = true;
                for (int i = 0; i <= 7; i++)
                {
                    for (int j = 0; j <= 2; j++)
                    {
                        if (g_xyAvg8[i, j] == 0)
                        {
                            readyFlag = false;
                        }
                    }
                }
            }
            else if (MyY < 2 && Measuring == true)
            {
                g_xyindex2 = 0;
                g_xyindex8 = 0;
                for (int i = 0; i <= 1; i++)
                {
                    g_xyAvg2[i, 0] = 0;
                    g_xyAvg2[i, 1] = 0;
                    g_xyAvg2[i, 2] = 0;
                }
                for (int i = 0; i <= 7; i++)
                {
                    g_xyAvg8[i, 0] = 0;
                    g_xyAvg8[i, 1] = 0;
                    g_xyAvg8[i, 2] = 0;
                }
                if (g_xyindex32 > 31) { g_xyindex32 = 0; }
                g_xyAvg32[g_xyindex32, 0] = MyX;
                g_xyAvg32[g_xyindex32, 1] = MyY;
                g_xyAvg32[g_xyindex32, 2] = MyZ;
                g_xyindex32++;
                readyFlag = true;
                for (int i = 0; i <= 31; i++)
                {
                    for (int j = 0; j <= 2; j++)
                    {
                        if (g_xyAvg32[i, j] == 0)
                        {
                            readyFlag = false;
                        }
                    }
                }
            }
            else
            {
                // Outside every band, or when not measuring, all buffers are cleared. The reading
                // counts as ready unless Y exceeds 200000.
                g_xyindex2 = 0;
                g_xyindex8 = 0;
                g_xyindex32 = 0;
                for (int i = 0; i <= 1; i++)
                {
                    g_xyAvg2[i, 0] = 0;
                    g_xyAvg2[i, 1] = 0;
                    g_xyAvg2[i, 2] = 0;
                }
                for (int i = 0; i <= 7; i++)
                {
                    g_xyAvg8[i, 0] = 0;
                    g_xyAvg8[i, 1] = 0;
                    g_xyAvg8[i, 2] = 0;
                }
                for (int i = 0; i <= 31; i++)
                {
                    g_xyAvg32[i, 0] = 0;
                    g_xyAvg32[i, 1] = 0;
                    g_xyAvg32[i, 2] = 0;
                }
                if (MyY > 200000)
                {
                    readyFlag = false;
                }
                else
                {
                    readyFlag = true;
                }
            }
            return readyFlag;
        }
        /// <summary>
        /// Mean of rows 0 to index of each column. For example, index 1 with Y values 5 and 7 gives
        /// 6.
        /// </summary>
        private double[] FindAvg(int index, double[,] array)
        {
            double[] returnArray = new double[3];
            double x = 0;
            double y = 0;
            double z = 0;
            for (int i = 0; i <= index; i++)
            {
                x = array[i, 0] + x;
                y = array[i, 1] + y;
                z = array[i, 2] + z;
            }
            returnArray[0] = x / (index + 1);
            returnArray[1] = y / (index + 1);
            returnArray[2] = z / (index + 1);
            return returnArray;
        }
        private void CalcXYZ(double MyX, double MyY, System.Double Myz)
        {
            double GrandSum;
            GrandSum = MyX + MyY + Myz;
            // A zero or negative sum is replaced by a tiny positive value so that the divisions
            // below stay finite.
            if (GrandSum <= 0) { GrandSum = 0.0000001d; }
            // Colour temperature is computed from chromaticity x = X/sum and y = Y/sum.
            CalcDegKelvin(MyX / GrandSum, MyY / GrandSum);
            g_xyl.l = MyY;
            g_xyl.x = MyX / GrandSum;
            g_xyl.y = MyY / GrandSum;
            g_xyl.bigx = MyX;
            g_xyl.bigy = MyY;
            g_xyl.bigz = Myz;
            // r, g, b = g_CalRGBMatrix times XYZ. Because the matrix is normalised, a reading
            // equal to the current white gives 100 in each channel.
            g_xyl.r = (MyX * g_CalRGBMatrix[0, 0]) + (MyY * g_CalRGBMatrix[0, 1]) + (Myz) * g_CalRGBMatrix[0, 2];
            g_xyl.g = (MyX * g_CalRGBMatrix[1, 0]) + (MyY * g_CalRGBMatrix[1, 1]) + (Myz) * g_CalRGBMatrix[1, 2];
            g_xyl.b = (MyX * g_CalRGBMatrix[2, 0]) + (MyY * g_CalRGBMatrix[2, 1]) + (Myz) * g_CalRGBMatrix[2, 2];
            double Var;
            // Shared denominator for CIE 1976 u' = 4x/Var and v' = 9y/Var. For x = y = 1/3: Var =
            // 6.333, u' = 0.2105 and v' = 0.4737.
            Var = -2.0d * MyX / GrandSum + 12.0d * MyY / GrandSum + 3.0d;
            g_xyl.l = MyY;
            // A denominator near zero would blow up u', v', so all derived values are zeroed and
            // the wavelength lookup is skipped.
            if (Var < 0.001)
            {
                g_xyl.u = 0; g_xyl.v = 0; g_xyl.nm = 0; g_xyl.du = 0;
            }
            else
            {
                g_xyl.u = 4.0 * MyX / GrandSum /Var;
                g_xyl.v = 9.0 * MyY / GrandSum / Var;
                // Fills g_xyl.nm and g_xyl.du from the u', v' just computed.
                Convert_uvpTo_nm_duvp(g_xyl.u, g_xyl.v);
            }
        }
        private string[] ParsingRange(int range)
        {
            // Reads the byte from the top down: bits 128, 64 and 32 are per-channel flags, and the
            // remainder is taken as three base-3 digits.
            int GAR, GB, GC, RA, RB, RC, BA, BB, BC;
            string redstr, greenstr, bluestr;
            String[] ReturnRangeString = new string[5];
            GAR = 0; GB = 0; GC = 0; RA = 0; RB = 0; RC = 0; BA = 0; BB = 0; BC = 0;
            if (range >= 128)
            {
                GAR = 1;
                range = range - 128;
            }
            if (range >= 64)
            {
                GB = 1;
                range = range - 64;
            }
            if (range >= 32)
            {
                GC = 1;
                range = range - 32;
            }

            // Each digit can be 0 to 2, so each place value is tested twice. Example: 78 gives GB
            // = 1, then 14 becomes RA 1, RB 1 and RC 2.
            if (range >= 9)
            {
                RA = 1;
                range = range - 9;
            }
            if (range >= 9)
            {
                RA = RA + 1;
                range = range - 9;
            }
            if (range >= 3)
            {
                RB = 1;
                range = range - 3;
            }
            if (range >= 3)
            {
                RB = RB + 1;
                range = range - 3;
            }
            if (range >= 1)
            {
                RC = 1;
                range = range - 1;
            }
            if (range >= 1)
            {
                RC = RC + 1;
                range = range - 1;
            }

            // A set flag gives "T", otherwise "B", after the digit. With 78 the strings are "1 B",
            // "1 T" and "2 B".
            if (GAR == 1) { redstr = "T"; } else { redstr = "B"; } redstr = Convert.ToString(RA) + " " + redstr;
            ReturnRangeString[0] = redstr;
            if (GB == 1) { greenstr = "T"; } else { greenstr = "B"; } greenstr = Convert.ToString(RB) + " " + greenstr;
            ReturnRangeString[1] = greenstr;
            if (GC == 1) { bluestr = "T"; } else { bluestr = "B"; } bluestr = Convert.ToString(RC) + " " + bluestr;
            ReturnRangeString[2] = bluestr;
            // The overall range uses only the green digit and green flag: 2*RB + GB + 1, which
            // lies between 1 and 6. For 78 this is 2 + 1 + 1 = 4.
            RB = (RB * 2) + GB + 1;
            ReturnRangeString[3] = Convert.ToString(RB);
            return ReturnRangeString;
        }
        /// <summary>
        /// Each known status character ORs one bit from 32 to 8192 into g_errorcode and appends a
        /// message preceded by two line breaks. Unknown characters change nothing.
        /// </summary>
        private void Errorcode(string MyError)
        {
            if (MyError == "L")
            {
                g_errorcode = 32 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: The Aiming lights are on";
            }
            if (MyError == "u")
            {
                g_errorcode = 64 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: Bottom UnderRange occurred when AutoRange on| off";
            }
            if (MyError == "v")
            {
                g_errorcode = 128 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: Top OverRange occurred when AutoRange off";
            }
            if (MyError == "w")
            {
                g_errorcode = 256 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: OverHighRange occurred";
            }
            if (MyError == "t")
            {
                g_errorcode = 512 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: Black Zero not black enough";
            }
            if (MyError == "s")
            {
                g_errorcode = 1024 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: Thermal correction overdrives black range";
            }
            if (MyError == "b")
            {
                g_errorcode = 2048 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: Black Thermal Correction Excessive so not applied";
            }
            if (MyError == "X")
            {
                g_errorcode = 4096 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: T_isr attempted re-entry";
            }
            if (MyError == "B")
            {
                g_errorcode = 8192 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: WaitCnt not zero when sending measurement";
            }
        }
        /// <summary>
        /// Three-byte format: the top bit of byte 0 is the sign, bytes 0 and 1 form a 15-bit
        /// mantissa over 32768, and byte 2 is a power-of-two exponent. Example: 64, 0, 1 gives
        /// 16384/32768 = 0.5, times 2 = 1.0, which matches what ConvertNumberToBinaryStr writes for
        /// 1.0.
        /// </summary>
        private double UnpackK_float(string PartString)
        {
            int b0, b1, b2;
            int b3;
            double r;
            byte[] bytearr = GetBytes(PartString);
            b0 = Convert.ToInt32(bytearr[0]);
            b1 = Convert.ToInt32(bytearr[1]);
            b2 = Convert.ToInt32(bytearr[2]);
            if (b0 >= 128)
            {
                b0 = b0 - 128;
                b3 = -1;
            }
            else { b3 = 1; }
            // Exponent bytes above 128 are negative: 255 becomes -1. The value 128 itself stays
            // +128.
            if (b2 > 128) { b2 = b2 - 256; }
            r = b0 * 256;
            r = r + b1;
            r = b3 * r;
            r = r / 32768.0;
            r = r * Math.Exp(b2 * Math.Log(2));
            return r;
        }
        /// <summary>
        /// Finds colour temperature by comparing the point with a table of 31 lines. Index k holds
        /// a reciprocal temperature KXT[k] (1000000 is divided by it below), a point (KYT[k],
        /// EXT[k]) and a slope DT[k].
        /// </summary>
        private void CalcDegKelvin(double X, double Y)
        {
            double XV, YV, w, D, DE, B1, B2, SlopeDiff, XI, YI, DistPoint, DistLine;
            double[] KXT = new double[32];
            double[] KYT = new double[32];
            double[] EXT = new double[32];
            double[] DT = new double[32];
            int K, Q;
            try
            {
                DE = 0;
                KXT[1] = 0;
                KXT[2] = 10;
                KXT[3] = 20;
                KXT[4] = 30;
                KXT[5] = 40;
                KXT[6] = 50;
                KXT[7] = 60;
                KXT[8] = 70;
                KXT[9] = 80;
                KXT[10] = 90;
                KXT[11] = 100;
                KXT[12] = 125;
                KXT[13] = 150;
                KXT[14] = 175;
                KXT[15] = 200;
                KXT[16] = 225;
                KXT[17] = 250;
                KXT[18] = 275;
                KXT[19] = 300;
                KXT[20] = 325;
                KXT[21] = 350;
                KXT[22] = 375;
                KXT[23] = 400;
                KXT[24] = 425;
                KXT[25] = 450;
                KXT[26] = 475;
                KXT[27] = 500;
                KXT[28] = 525;
                KXT[29] = 550;
                KXT[30] = 575;
                KXT[31] = 600;
                KYT[1] = 0.18006;
                KYT[2] = 0.18066;
                KYT[3] = 0.18133;
                KYT[4] = 0.18208;
                KYT[5] = 0.18293;
                KYT[6] = 0.18388;
                KYT[7] = 0.18494;
                KYT[8] = 0.18611;
                KYT[9] = 0.1874;
                KYT[10] = 0.1888;
                KYT[11] = 0.19032;
                KYT[12] = 0.19462;
                KYT[13] = 0.19962;
                KYT[14] = 0.20525;
                KYT[15] = 0.21142;
                KYT[16] = 0.21807;
                KYT[17] = 0.22511;
                KYT[18] = 0.23247;
                KYT[19] = 0.2401;
                KYT[20] = 0.24702;
                KYT[21] = 0.25591;
                KYT[22] = 0.264;
                KYT[23] = 0.27218;
                KYT[24] = 0.28039;
                KYT[25] = 0.28863;
                KYT[26] = 0.29685;
                KYT[27] = 0.30505;
                KYT[28] = 0.3132;
                KYT[29] = 0.32129;
                KYT[30] = 0.32931;
                KYT[31] = 0.33724;
                EXT[1] = 0.26352;
                EXT[2] = 0.26589;
                EXT[3] = 0.26846;
                EXT[4] = 0.27119;
                EXT[5] = 0.27407;
                EXT[6] = 0.27709;
                EXT[7] = 0.28021;
                EXT[8] = 0.28342;
                EXT[9] = 0.28668;
                EXT[10] = 0.28997;
                EXT[11] = 0.29326;
                EXT[12] = 0.30141;
                EXT[13] = 0.30921;
                EXT[14] = 0.31647;
                EXT[15] = 0.32312;
                EXT[16] = 0.32909;
                EXT[17] = 0.33439;
                EXT[18] = 0.33904;
                EXT[19] = 0.34308;
                EXT[20] = 0.34655;
                EXT[21] = 0.34951;
                EXT[22] = 0.352;
                EXT[23] = 0.35407;
                EXT[24] = 0.35577;
                EXT[25] = 0.35714;
                EXT[26] = 0.35823;
                EXT[27] = 0.35907;
                EXT[28] = 0.35968;
                EXT[29] = 0.36011;
                EXT[30] = 0.36038;
                EXT[31] = 0.36051;
                DT[1] = -0.24341;
                DT[2] = -0.25479;
                DT[3] = -0.26876;
                DT[4] = -0.28539;
                DT[5] = -0.3047;
                DT[6] = -0.32675;
                DT[7] = -0.35156;
                DT[8] = -0.37915;
                DT[9] = -0.40955;
                DT[10] = -0.44278;
                DT[11] = -0.47888;
                DT[12] = -0.58204;
                DT[13] = -0.70471;
                DT[14] = -0.84901;
                DT[15] = -1.0182;
                DT[16] = -1.2168;
                DT[17] = -1.4512;
                DT[18] = -1.7298;
                DT[19] = -2.0637;
                DT[20] = -2.4681;
                DT[21] = -2.9641;
                DT[22] = -3.5814;
                DT[23] = -4.3633;
                DT[24] = -5.3762;
                DT[25] = -6.7262;
                DT[26] = -8.5955;
                DT[27] = -11.324;
                DT[28] = -15.628;
                DT[29] = -23.325;
                DT[30] = -40.77;
                DT[31] = -116.45;
                // Converts x, y to u = 4x/w and v = 6y/w. This v is 2/3 of the v' used in CalcXYZ.
                w = -2 * X + 12 * Y + 3;
                if (w == 0) { XV = 0.0f; YV = 0.0f; }
                else { XV = 4 * X / w; YV = 6 * Y / w; }
                D = (YV - EXT[1] - DT[1] * (XV - KYT[1])) / Math.Sqrt(1 + (DT[1] * (DT[1])));
                K = 0;
                // Walks the lines until the signed distance changes sign, which means the point
                // lies between line Q-1 and line Q.
                for (Q = 2; Q <= 31; Q++)
                {
                    DE = (YV - EXT[Q] - DT[Q] * (XV - KYT[Q])) / Math.Sqrt(1 + Math.Pow(DT[Q], 2));
                    if (DE * D < 0.0f) { break; }
                    D = DE;
                }
                // With no sign change the loop ends with D equal to DE, and both results are
                // zeroed.
                if (D == DE)
                {
                    g_temp = 0; g_duv = 0;
                }
                else
                {
                    K = Q - 1;
                    // Linear interpolation in reciprocal temperature. Example: D = 0.002, DE =
                    // -0.001, KXT = 150 and 175 gives 150 + (2/3)*25 = 166.67, and 1000000/166.67
                    // = 6000.
                    g_temp = Convert.ToInt32(1000000 / (KXT[K] + D / (D - DE) * (KXT[Q] - KXT[K])));
                    // The two neighbouring lines intersect at (XI, YI). duv is the point's
                    // distance to that intersection minus the distance of line Q's table point to
                    // it, rounded to four decimals through *10000, integer and /10000.
                    B1 = EXT[K] - DT[K] * KYT[K];
                    B2 = EXT[Q] - DT[Q] * KYT[Q];
                    SlopeDiff = DT[Q] - DT[K];
                    if (SlopeDiff != 0)
                    {
                        XI = (B1 - B2) / SlopeDiff;
                        YI = (DT[Q] * B1 - DT[K] * B2) / SlopeDiff;
                        DistPoint = Math.Sqrt(Math.Pow(XV - XI, 2) + Math.Pow(YV - YI, 2));
                        DistLine = Math.Sqrt(Math.Pow(KYT[Q] - XI, 2) + Math.Pow(EXT[Q] - YI, 2));
                        g_duv = Convert.ToInt32((DistPoint - DistLine) * 10000);
                        g_duv = g_duv / 10000;
                    }
                    else
                    {
                        // Parallel neighbouring lines have no intersection; temperature 0 with duv
                        // 999 marks that case.
                        g_temp = 0; g_duv = 999;
                    }
                }


                // Caps the temperature at 99990.
                if (g_temp > 99990) { g_temp = 99990; }
            }
            catch
            {
                // Any exception sets bit 16 and zeroes both results instead of passing the
                // exception on.
                g_errorcode = 16 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: There was an error finding the Kelvins";
                g_temp = 0; g_duv = 0;
            }

        }
        /// <summary>
        /// Rebuilds the wavelength table on every call: 36 triples for 380 to 730 nm in steps of
        /// 10, each converted by LoadTo_uvp into rows 38 to 73.
        /// </summary>
        private void Load_uvp_edge_array()
        {
            LoadTo_uvp(380, 0.00136, 0.00003, 0.00645);
            LoadTo_uvp(390, 0.00423, 0.00012, 0.02005);
            LoadTo_uvp(400, 0.01431, 0.00039, 0.06785);
            LoadTo_uvp(410, 0.04351, 0.00121, 0.2074);
            LoadTo_uvp(420, 0.13438, 0.0040, 0.6456);
            LoadTo_uvp(430, 0.2839, 0.0116, 1.3856);
            LoadTo_uvp(440, 0.34828, 0.0230, 1.74706);
            LoadTo_uvp(450, 0.33620, 0.0380, 1.77211);
            LoadTo_uvp(460, 0.29080, 0.0600, 1.66920);
            LoadTo_uvp(470, 0.19536, 0.09098, 1.28764);
            LoadTo_uvp(480, 0.09564, 0.13902, 0.81295);
            LoadTo_uvp(490, 0.03201, 0.20802, 0.46518);
            LoadTo_uvp(500, 0.00490, 0.32300, 0.27200);
            LoadTo_uvp(510, 0.00930, 0.50300, 0.15820);
            LoadTo_uvp(520, 0.06327, 0.71000, 0.07825);
            LoadTo_uvp(530, 0.16550, 0.86200, 0.04216);
            LoadTo_uvp(540, 0.29040, 0.95400, 0.02030);
            LoadTo_uvp(550, 0.43345, 0.99495, 0.00875);
            LoadTo_uvp(560, 0.59450, 0.99500, 0.00390);
            LoadTo_uvp(570, 0.76210, 0.95200, 0.00210);
            LoadTo_uvp(580, 0.91630, 0.87000, 0.00165);
            LoadTo_uvp(590, 1.02630, 0.75700, 0.00110);
            LoadTo_uvp(600, 1.06220, 0.63100, 0.00080);
            LoadTo_uvp(610, 1.00260, 0.50300, 0.00034);
            LoadTo_uvp(620, 0.85445, 0.38100, 0.00019);
            LoadTo_uvp(630, 0.64240, 0.26500, 0.00005);
            LoadTo_uvp(640, 0.44790, 0.17500, 0.00002);
            LoadTo_uvp(650, 0.28350, 0.10700, 0.00000);
            LoadTo_uvp(660, 0.16490, 0.06100, 0.00000);
            LoadTo_uvp(670, 0.08740, 0.03200, 0.00000);
            LoadTo_uvp(680, 0.04677, 0.01700, 0.00000);
            LoadTo_uvp(690, 0.02270, 0.00821, 0.00000);
            LoadTo_uvp(700, 0.01135, 0.00410, 0.00000);
            LoadTo_uvp(710, 0.00579, 0.00209, 0.00000);
            LoadTo_uvp(720, 0.00289, 0.00104, 0.00000);
            LoadTo_uvp(730, 0.00144, 0.00052, 0.00000);
            return;

        }
        private void LoadTo_uvp(int nm, double bigX, double bigY, double bigZ)
        {
            double x, y;
            double up, vp;
            double GrandSum, Var;
            // Converts the triple to chromaticity and then to u', v' with the same formulas as
            // CalcXYZ. The row is nm/10, so 380 goes to row 38.
            x = bigX / (bigX + bigY + bigZ);
            y = bigY / (bigX + bigY + bigZ);
            GrandSum = -2 * x + 12 * y + 3;
            up = 4 * x / GrandSum;
            vp = 9 * y / GrandSum;
            nm = (nm / 10);
            g_uvp_array[nm, 0] = up;
            g_uvp_array[nm, 1] = vp;
        }
        private void Convert_uvpTo_nm_duvp(double My_up, double My_vp)
        {
            try
            {
                double up, vp;
                int nm, Q, LowBin, HighBin;
                int R = 0;
                double dist_edge, final_dist;
                Load_uvp_edge_array();
                // Starts with a huge distance so that the first table row always becomes the
                // nearest one.
                final_dist = 100000000;
                LowBin = 73;
                // Picks the table row nearest to (u', v') by Euclidean distance.
                for (Q = 38; Q <= 73; Q++)
                {
                    dist_edge = Math.Pow(Math.Pow((My_up - g_uvp_array[Q, 0]), 2) + Math.Pow((My_vp - g_uvp_array[Q, 1]), 2), 0.5);
                    if (dist_edge < final_dist)
                    {
                        final_dist = dist_edge;
                        LowBin = Q;
                    }
                }
                // Settles on two adjacent rows: at the ends of the table the only neighbour is
                // used; otherwise the nearer of the two neighbours is used.
                if (LowBin == 38) //Selected lowest nm - next up is the bin above
                { HighBin = LowBin + 1; }
                else
                {
                    if (LowBin == 73)//Selected highest nm - step the low bin down
                    {
                        HighBin = 73;
                        LowBin -= 1;
                    }
                    else
                    {
                        double lowLow_Dist, highHigh_Dist;
                        lowLow_Dist = Math.Pow((Math.Pow((My_up - g_uvp_array[LowBin - 1, 0]), 2) + Math.Pow((My_vp - g_uvp_array[LowBin - 1, 1]), 2)), 0.5);
                        highHigh_Dist = Math.Pow((Math.Pow((My_up - g_uvp_array[LowBin + 1, 0]), 2) + Math.Pow((My_vp - g_uvp_array[LowBin + 1, 1]), 2)), 0.5);
                        if (lowLow_Dist <= highHigh_Dist)
                        { LowBin--; }
                        HighBin = LowBin + 1;
                    }

                }
                //*************This looks up and down then sideways
                final_dist = 100;
                // Splits the segment between the two rows into 10 steps of 1 nm and finds the step
                // point nearest to (u', v').
                double X = (g_uvp_array[HighBin, 0] - g_uvp_array[LowBin, 0]) / 10;
                double Y = (g_uvp_array[HighBin, 1] - g_uvp_array[LowBin, 1]) / 10;
                for (Q = 0; Q <= 10; Q++)
                {
                    double x = g_uvp_array[LowBin, 0] + (X * Q);
                    double y = g_uvp_array[LowBin, 1] + (Y * Q);
                    double distp = Math.Pow((Math.Pow(My_up - x, 2) + Math.Pow(My_vp - y, 2)), 0.5);
                    if (distp < final_dist)
                    {
                        final_dist = distp;
                        R = Q;
                    }
                }
                // Example: LowBin 58 (580 nm) with best step R = 4 gives 584.
                nm = (LowBin * 10) + R;
                g_xyl.nm = nm;
                // du is the unsigned distance to that nearest step point.
                g_xyl.du = final_dist;
            }
            catch
            {
                g_xyl.nm = 0; g_xyl.du = 0;
                // Any exception sets bit 4 and zeroes nm and du.
                g_errorcode = 4 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: While Convert u'v' To nm du'v'";
            }

        }
        /// <summary>
        /// Same three-byte layout as UnpackK_float, but the mantissa is divided by 65536. Example:
        /// 64, 0, 2 gives 16384/65536 = 0.25, times 4 = 1.0.
        /// </summary>
        private double ParseK_float(string MyString)
        {
            int b0, b1, b2, Sig;
            double Sum, retVal;
            byte[] bytearr = GetBytes(MyString);
            b0 = Convert.ToInt32(bytearr[0]);
            b1 = Convert.ToInt32(bytearr[1]);
            b2 = Convert.ToInt32(bytearr[2]);
            if (b0 > 127)
            {
                b0 -= 128;
                Sig = -1;
            }
            else { Sig = 1; }
            Sum = (b0 * 256) + b1;
            Sum = ((short)(Sig * Sum)) / 256.0d; //Conversion from signed integer -32768 to + 32767
            Sum /= 256;
            // Exponent bytes above 128 become negative, as in UnpackK_float.
            if (b2 > 128) { b2 -= 256; }
            retVal = Sum * Math.Pow(2, b2);
            return retVal;

        }
        /// <summary>
        /// Recomputes g_CalRGBMatrix from the raw matrix and the current white. Each row is scaled
        /// so that its dot product with the white becomes 100; for example, a row summing to 50
        /// against the white is doubled.
        /// </summary>
        private void ReLoadedRGB()
        {
            double[] sumCalRgb = new double[3];
            sumCalRgb[0] = (g_rawCalRGBMatrix[0] * g_WhiteSpect.x) + (g_rawCalRGBMatrix[1] * g_WhiteSpect.y) + (g_rawCalRGBMatrix[2] * g_WhiteSpect.z);
            sumCalRgb[1] = (g_rawCalRGBMatrix[3] * g_WhiteSpect.x) + (g_rawCalRGBMatrix[4] * g_WhiteSpect.y) + (g_rawCalRGBMatrix[5] * g_WhiteSpect.z);
            sumCalRgb[2] = (g_rawCalRGBMatrix[6] * g_WhiteSpect.x) + (g_rawCalRGBMatrix[7] * g_WhiteSpect.y) + (g_rawCalRGBMatrix[8] * g_WhiteSpect.z);
            int it=0;
            for (int i = 0; i <= 2; i++)
            {
                for (int j = 0; j <= 2; j++)
                {
                    g_CalRGBMatrix[i,j]= g_rawCalRGBMatrix[it] * 100 / sumCalRgb[i];
                    it += 1;
                }
            }
        }
        private void loadCalFile(int ID, string Name)
        {
            int i;
            // An ID of -1 means search by name; any other ID is searched by id. The last matching
            // slot from 1 to 96 wins, and with no match g_Calindex keeps its old value.
            if (ID == -1)
            {
                i = 1;
                while (i <= 96)
                {
                    if (g_CalFileList[i].name == Name)
                        g_Calindex = i;
                    i++;
                }
            }
            else
            {
                i = 1;
                while (i <= 96)
                {
                    if (g_CalFileList[i].id == ID)
                        g_Calindex = i;
                    i++;
                }
            }
            // Factory, blank, or id-0 entries need no device data; loadedCalFile installs the
            // built-in values directly.
            if ((g_CalFileList[g_Calindex].name == "Blank") || (g_CalFileList[g_Calindex].id == 0) || (g_CalFileList[g_Calindex].name == "Factory Cal File"))
            {
                loadedCalFile();
            }
            else
            {
                // D1 expects a 2-character reply. Its dispatch then runs getCalFile, which
                // requests the file itself.
                SendMessageToKColorimeter("D1", 2, 2, eDoAfterKMsgReceived.eGetCalFile);
            }
        }
        private void setCalFileList()
        {
            String tempName;
            int start;
            int i = 1;
            start = 3;
            // Slot 1 is always the factory entry with id 0, whatever the device sends.
            g_CalFileList[i].id = 0;
            g_CalFileList[i].name = "Factory Cal File";
            i = i + 1;
            while (i <= 96)
            {
                // Record for slot k starts at offset 2 + 20*(k-2) and is 20 characters long: slot
                // 2 covers 2 to 21 and slot 96 covers 1882 to 1901.
                tempName = g_ReadString.Substring(start - 1, 20);
                // Character code 255 at position 10 of a record marks an empty slot, the same byte
                // deleteCalFile writes.
                if ((Convert.ToInt32(Convert.ToChar(tempName.Substring(10, 1))) == 255)) tempName = "Blank";
                g_CalFileList[i].id = i - 1;
                tempName = tempName.Trim();
                g_CalFileList[i].name = tempName;
                start = start + 20;
                i = i + 1;
            }
        }
        private void getCalFile()
        {
            // The file's id is sent as a single character. The reply of 131 characters is parsed
            // by loadedCalFile.
            string s = Convert.ToString(Convert.ToChar(g_CalFileList[g_Calindex].id));
            SendMessageToKColorimeter(s, 131, 2, eDoAfterKMsgReceived.eLoadCalFile);
        }
        private void loadedCalFile()
        {
            string tempbytestr;
            double[] tempCal = new double[9];
            double[] sumCalRgb = new double[3];
            bool myCalMan;
            // Built-in case: identity colour matrix, built-in raw RGB matrix and built-in white.
            // The id and name are reported as 0 and "Factory Cal File".
            if ((g_CalFileList[g_Calindex].name == "Blank") | (g_CalFileList[g_Calindex].id == 0) | (g_CalFileList[g_Calindex].name == "Factory Cal File"))
            {
                g_CalFileID = 0;
                g_CalFileName = "Factory Cal File";
                tempCal[0] = 1;
                tempCal[1] = 0;
                tempCal[2] = 0;
                tempCal[3] = 0;
                tempCal[4] = 1;
                tempCal[5] = 0;
                tempCal[6] = 0;
                tempCal[7] = 0;
                tempCal[8] = 1;
                g_rawCalRGBMatrix[0] = 3.85266;
                g_rawCalRGBMatrix[1] = -1.7702026;
                g_rawCalRGBMatrix[2] = -0.59213258;
                g_rawCalRGBMatrix[3] = -1.09594727;
                g_rawCalRGBMatrix[4] = 2.027709961;
                g_rawCalRGBMatrix[5] = 0.020358086;
                g_rawCalRGBMatrix[6] = 0.05136680603;
                g_rawCalRGBMatrix[7] = -0.190895080566;
                g_rawCalRGBMatrix[8] = 0.9453125;
                g_defultWhiteSpect.x = 76.01171875;
                g_defultWhiteSpect.y = 80;
                g_defultWhiteSpect.z = 87.07421875;
                g_defultWhiteSpect.xy = 0.00500011444091797;
                g_defultWhiteSpect.l = 5;
                if (g_UseCoustomWhiteSpect == false) { g_WhiteSpect = g_defultWhiteSpect; }
            }
            else
            {
                g_CalFileID = g_CalFileList[g_Calindex].id;
                g_CalFileName = g_CalFileList[g_Calindex].name;
                myCalMan = false;
                // A 'C' at offset 21 selects a different layout. Files written by PackUserMatrix
                // carry '/' there and so take the other path.
                if (g_ReadString.Substring(21, 1) == "C")
                    myCalMan = true;
                // The white is taken from the file only when no custom white is set and the file
                // uses the standard layout.
                if (!g_UseCoustomWhiteSpect & myCalMan == false)
                {
                    for (int i = 0; i <= 5; i++)
                    {
                        // White values start at offset 59, in 3-byte steps: x, y, z, xy, l. These
                        // are the offsets PackUserMatrix writes to.
                        tempbytestr = g_ReadString.Substring(60 + i * 3 - 1, 3);
                        if (i == 0)
                            g_defultWhiteSpect.x = UnpackK_float(tempbytestr);
                        else if (i == 1)
                            g_defultWhiteSpect.y = UnpackK_float(tempbytestr);
                        else if (i == 2)
                            g_defultWhiteSpect.z = UnpackK_float(tempbytestr);
                        else if (i == 3)
                            g_defultWhiteSpect.xy = UnpackK_float(tempbytestr);
                        else if (i == 4)
                            g_defultWhiteSpect.l = UnpackK_float(tempbytestr);
                    }
                }
                else if (!g_UseCoustomWhiteSpect)
                {
                    if (myCalMan == true)
                    {
                        g_defultWhiteSpect.x = 76.01171875;
                        g_defultWhiteSpect.y = 80;
                        g_defultWhiteSpect.z = 87.07421875;
                        g_defultWhiteSpect.xy = 0.00500011444091797;
                        g_defultWhiteSpect.l = 5;
                    }
                }
                if (myCalMan == false)
                {

                    for (int i = 0; i <= 8; i++)
                    {
                        // Raw RGB matrix values start at offset 74, nine 3-byte values in
                        // row-major order.
                        tempbytestr = g_ReadString.Substring(75 + i * 3 - 1, 3);
                        g_rawCalRGBMatrix[i] = UnpackK_float(tempbytestr);
                    }
                }
                else
                {
                    g_rawCalRGBMatrix[0] = 3.85266;
                    g_rawCalRGBMatrix[1] = -1.7702026;
                    g_rawCalRGBMatrix[2] = -0.59213258;
                    g_rawCalRGBMatrix[3] = -1.09594727;
                    g_rawCalRGBMatrix[4] = 2.027709961;
                    g_rawCalRGBMatrix[5] = 0.020358086;
                    g_rawCalRGBMatrix[6] = 0.05136680603;
                    g_rawCalRGBMatrix[7] = -0.190895080566;
                    g_rawCalRGBMatrix[8] = 0.9453125;
                }
                if (myCalMan == false)
                {
                    for (int i = 0; i <= 8; i++)
                    {
                        // Colour matrix values start at offset 101, nine 3-byte values.
                        tempbytestr = g_ReadString.Substring(102 + i * 3 - 1, 3);
                        tempCal[i] = UnpackK_float(tempbytestr);
                    }
                }
                else
                {
                    for (int i = 0; i <= 8; i++)
                    {
                        // In the 'C' layout the colour matrix is nine 8-byte values starting at
                        // offset 24. The RGB matrix and white fall back to the built-in values.
                        tempbytestr = g_ReadString.Substring(24 + i * 8, 8);
                        tempCal[i] = UnpackCalMan_float(tempbytestr);
                    }
                }
            }
            // From here on both cases normalise the RGB rows against the white now in force, as
            // ReLoadedRGB does.
            if (g_UseCoustomWhiteSpect == false) { g_WhiteSpect = g_defultWhiteSpect; }
            sumCalRgb[0] = (g_rawCalRGBMatrix[0] * g_WhiteSpect.x) + (g_rawCalRGBMatrix[1] * g_WhiteSpect.y) + (g_rawCalRGBMatrix[2] * g_WhiteSpect.z);
            sumCalRgb[1] = (g_rawCalRGBMatrix[3] * g_WhiteSpect.x) + (g_rawCalRGBMatrix[4] * g_WhiteSpect.y) + (g_rawCalRGBMatrix[5] * g_WhiteSpect.z);
            sumCalRgb[2] = (g_rawCalRGBMatrix[6] * g_WhiteSpect.x) + (g_rawCalRGBMatrix[7] * g_WhiteSpect.y) + (g_rawCalRGBMatrix[8] * g_WhiteSpect.z);
            for (int i = 0; i <= 2; i++)
            {
                // A zero row sum would divide by zero, so it is replaced by 0.0001.
                if (sumCalRgb[i] == 0)
                    sumCalRgb[i] = 0.0001;
            }
            int it = 0;
            for (int i = 0; i <= 2; i++)
            {
                for (int j = 0; j <= 2; j++)
                {
                    g_CalMatrix[i,j] = tempCal[it];
                    g_CalRGBMatrix[i,j] = g_rawCalRGBMatrix[it] * 100 / sumCalRgb[i];
                    it += 1;
                }
            }
        }
        /// <summary>
        /// Reads an 8-byte little-endian IEEE 754 double from its sign, 11-bit exponent and top
        /// mantissa bits; bytes 0 to 2 are ignored. Example: a 1.0 with b7 = 63 and b6 = 240 gives
        /// exponent 63*16 + 15 - 1022 = 1 and D = 0.5, and 2*0.5 = 1.
        /// </summary>
        private double UnpackCalMan_float(string PartString)
        {
            double[] b = new double[8];
            byte[] bytearr = GetBytes(PartString);
            int i;
            for (i = 0; i < 8; i++)
            {
                b[i] = bytearr[i];
            }
            int Sig;
            double n;
            if (b[7] >= 128)
            {
                Sig = -1;
                n = b[7] - 128;
            }
            else
            {
                Sig = 1;
                n = b[7];
            }
            n *= 16;
            n = n + (int)(b[6] / 16) - 1022;
            double D = (((b[6] / 16) - (int)(b[6] / 16)) * 16) + 16;
            D = D * 256 + b[5];
            D = D * 256 + b[4];
            D = D * 256 + b[3];
            D = D / 256 / 256 / 256 / 32;
            double tempFloat = Math.Exp(n * Math.Log(2)) * D; tempFloat *= Sig;
            return tempFloat;
        }
        public CorrectedCoefficient getCoefficientTestMatrix(wrgb Reference, wrgb Kclmtr)
        {
            CorrectedCoefficient Value;
            double[,] TargRGBwhite = new double[3, 3];
            double[,] KclmtrRGBwhite = new double[3, 3];
            double[,] RGBwhite = new double[3, 3];
            bool badFlag = true;
            // Each wrgb reading is turned into a 3x3 matrix whose rows hold red, green and blue X,
            // Y, Z, scaled so that the rows add up to the white.
            RGBwhite = DistruibuteWhiteToRGB(Reference);
		
		{
			// Any non-zero cell in either matrix clears badFlag, so the zeroing at the end happens
			// only when both readings give all-zero matrices.
			double[,] VBa = RGBwhite;
			int VBa1stub = VBa.GetUpperBound(0);
			int VBa2stub = VBa.GetUpperBound(1);
			int VBa1 = VBa.GetLowerBound(0);
            int VBa2;
            for (int VBa1low=VBa1;VBa1low<=VBa1stub;++VBa1low) 
			{
				VBa2 = VBa.GetLowerBound(1);
				for (int VBa2low=VBa2; VBa2low<=VBa2stub;++VBa2low) 
				{
					double cellValue;
					cellValue = VBa[VBa1low,VBa2low];
                    if (cellValue != 0) { badFlag = false; }
				}
			}
		}
          TargRGBwhite = RGBwhite;
            RGBwhite = DistruibuteWhiteToRGB(Kclmtr);
		
		{
			double[,] VBa = RGBwhite;
			int VBa1stub = VBa.GetUpperBound(0);
			int VBa2stub = VBa.GetUpperBound(1);
			int VBa1 = VBa.GetLowerBound(0);
            int VBa2;
            for (int VBa1low = VBa1; VBa1low <= VBa1stub; ++VBa1low)
			{
				VBa2 = VBa.GetLowerBound(1);
				for (int VBa2low = VBa2; VBa2low <= VBa2stub; ++VBa2low)
				{
					double cellValue1;
					cellValue1 = VBa[VBa1low,VBa2low];
                    if (cellValue1 != 0) { badFlag = false; }
				}
			}
		}
          KclmtrRGBwhite = RGBwhite;
            // The result maps meter values onto reference values: each row r solves Kclmtr·v =
            // column r of the target.
            Value.ColorMatrix = makeCorrectedXYZ(TargRGBwhite, KclmtrRGBwhite);
            for (int A = 0; A <= 2; A++)
            {
                for (int B = 0; B <= 2; B++)
                {
                    // A target of 100 times the identity matrix makes the RGB matrix send each
                    // meter primary to 100 in its own channel and 0 in the others.
                    if (B == A) { TargRGBwhite[A, B] = 100; } else { TargRGBwhite[A, B] = 0; }
                }
            }
            Value.RGBMatrix = makeCorrectedXYZ(TargRGBwhite, KclmtrRGBwhite);
            // Both matrices were all zero, which DistruibuteWhiteToRGB returns when the primaries
            // are degenerate, so both results are zeroed.
            if (badFlag == true)
            {
                for (int A = 0; A <= 2; A++)
                {
                    for (int B = 0; B <= 2; B++)
                    {
                        Value.ColorMatrix[A, B] = 0;
                        Value.RGBMatrix[A, B] = 0;
                    }
                }
            }

            return Value;

        }

        public CorrectedCoefficientVS6 getCoefficientTestMatrixVS6(wrgb Reference, wrgb Kclmtr)
        {
            CorrectedCoefficient CorrectedCoeff ;
            CorrectedCoefficientVS6 CorrectedCoeffVS6 ;
            CorrectedCoeff = getCoefficientTestMatrix(Reference, Kclmtr);
            int cntr = 0;
            // Flattens both matrices row by row to nine values, as CalMatrixVS6 does.
            CorrectedCoeffVS6.ColorMatrix=new double[9];
            CorrectedCoeffVS6.RGBMatrix = new double[9];
            for(int r=0; r<=2; r++)
            {
                for (int c = 0; c <= 2; c++)
                {
                    CorrectedCoeffVS6.ColorMatrix[cntr] = CorrectedCoeff.ColorMatrix[r,c];
                    CorrectedCoeffVS6.RGBMatrix[cntr] = CorrectedCoeff.RGBMatrix[r,c];
                    cntr += 1;
                }
            }
            return CorrectedCoeffVS6;
        }
        /// <summary>
        /// Cramer's rule: row r of the result is the solution v of Kclmtr·v = column r of Target.
        /// So Value·Kclmtrᵀ = Targetᵀ, and a singular Kclmtr is treated as having determinant
        /// 0.00001.
        /// </summary>
        private double[,] makeCorrectedXYZ(double[,] Target, double[,] Kclmtr)
        {
            double Det;
            double[,] Value = new double[3, 3];
            Det = Kclmtr[0, 0] * Kclmtr[1, 1] * Kclmtr[2, 2] + Kclmtr[1, 0] * Kclmtr[2, 1] * Kclmtr[0, 2] + Kclmtr[2, 0] * Kclmtr[0, 1] * Kclmtr[1, 2] - Kclmtr[0, 2] * Kclmtr[1, 1] * Kclmtr[2, 0] - Kclmtr[0, 1] * Kclmtr[1, 0] * Kclmtr[2, 2] - Kclmtr[0, 0] * Kclmtr[1, 2] * Kclmtr[2, 1];
            if (Det == 0) { Det = 0.00001; }
            Value[0, 0] = (Target[0, 0] * Kclmtr[1, 1] * Kclmtr[2, 2] + Target[1, 0] * Kclmtr[2, 1] * Kclmtr[0, 2] + Target[2, 0] * Kclmtr[0, 1] * Kclmtr[1, 2] - Kclmtr[0, 2] * Kclmtr[1, 1] * Target[2, 0] - Kclmtr[0, 1] * Target[1, 0] * Kclmtr[2, 2] - Target[0, 0] * Kclmtr[1, 2] * Kclmtr[2, 1]) / Det;
            Value[0, 1] = (Kclmtr[0, 0] * Target[1, 0] * Kclmtr[2, 2] + Kclmtr[1, 0] * Target[2, 0] * Kclmtr[0, 2] + Kclmtr[2, 0] * Target[0, 0] * Kclmtr[1, 2] - Kclmtr[0, 2] * Target[1, 0] * Kclmtr[2, 0] - Target[0, 0] * Kclmtr[1, 0] * Kclmtr[2, 2] - Kclmtr[0, 0] * Kclmtr[1, 2] * Target[2, 0]) / Det;
            Value[0, 2] = (Kclmtr[0, 0] * Kclmtr[1, 1] * Target[2, 0] + Kclmtr[1, 0] * Kclmtr[2, 1] * Target[0, 0] + Kclmtr[2, 0] * Kclmtr[0, 1] * Target[1, 0] - Target[0, 0] * Kclmtr[1, 1] * Kclmtr[2, 0] - Kclmtr[0, 1] * Kclmtr[1, 0] * Target[2, 0] - Kclmtr[0, 0] * Target[1, 0] * Kclmtr[2, 1]) / Det;
            Value[1, 0] = (Target[0, 1] * Kclmtr[1, 1] * Kclmtr[2, 2] + Target[1, 1] * Kclmtr[2, 1] * Kclmtr[0, 2] + Target[2, 1] * Kclmtr[0, 1] * Kclmtr[1, 2] - Kclmtr[0, 2] * Kclmtr[1, 1] * Target[2, 1] - Kclmtr[0, 1] * Target[1, 1] * Kclmtr[2, 2] - Target[0, 1] * Kclmtr[1, 2] * Kclmtr[2, 1]) / Det;
            Value[1, 1] = (Kclmtr[0, 0] * Target[1, 1] * Kclmtr[2, 2] + Kclmtr[1, 0] * Target[2, 1] * Kclmtr[0, 2] + Kclmtr[2, 0] * Target[0, 1] * Kclmtr[1, 2] - Kclmtr[0, 2] * Target[1, 1] * Kclmtr[2, 0] - Target[0, 1] * Kclmtr[1, 0] * Kclmtr[2, 2] - Kclmtr[0, 0] * Kclmtr[1, 2] * Target[2, 1]) / Det;
            Value[1, 2] = (Kclmtr[0, 0] * Kclmtr[1, 1] * Target[2, 1] + Kclmtr[1, 0] * Kclmtr[2, 1] * Target[0, 1] + Kclmtr[2, 0] * Kclmtr[0, 1] * Target[1, 1] - Target[0, 1] * Kclmtr[1, 1] * Kclmtr[2, 0] - Kclmtr[0, 1] * Kclmtr[1, 0] * Target[2, 1] - Kclmtr[0, 0] * Target[1, 1] * Kclmtr[2, 1]) / Det;
            Value[2, 0] = (Target[0, 2] * Kclmtr[1, 1] * Kclmtr[2, 2] + Target[1, 2] * Kclmtr[2, 1] * Kclmtr[0, 2] + Target[2, 2] * Kclmtr[0, 1] * Kclmtr[1, 2] - Kclmtr[0, 2] * Kclmtr[1, 1] * Target[2, 2] - Kclmtr[0, 1] * Target[1, 2] * Kclmtr[2, 2] - Target[0, 2] * Kclmtr[1, 2] * Kclmtr[2, 1]) / Det;
            Value[2, 1] = (Kclmtr[0, 0] * Target[1, 2] * Kclmtr[2, 2] + Kclmtr[1, 0] * Target[2, 2] * Kclmtr[0, 2] + Kclmtr[2, 0] * Target[0, 2] * Kclmtr[1, 2] - Kclmtr[0, 2] * Target[1, 2] * Kclmtr[2, 0] - Target[0, 2] * Kclmtr[1, 0] * Kclmtr[2, 2] - Kclmtr[0, 0] * Kclmtr[1, 2] * Target[2, 2]) / Det;
            Value[2, 2] = (Kclmtr[0, 0] * Kclmtr[1, 1] * Target[2, 2] + Kclmtr[1, 0] * Kclmtr[2, 1] * Target[0, 2] + Kclmtr[2, 0] * Kclmtr[0, 1] * Target[1, 2] - Target[0, 2] * Kclmtr[1, 1] * Kclmtr[2, 0] - Kclmtr[0, 1] * Kclmtr[1, 0] * Target[2, 2] - Kclmtr[0, 0] * Target[1, 2] * Kclmtr[2, 1]) / Det;
            return Value;
        }
        private double[,] DistruibuteWhiteToRGB(wrgb Ref)
        {
            double[,] Value = new double[3, 3];
            double[] m = new double[10];
            double a, b, c, d, e, f;
            // Each primary is scaled to sum to 1 before solving. SumR, SumB and SumW keep the
            // measured sums of red, green and blue.
            double SumR = Ref.Redx + Ref.Redy + Ref.Redz;
            m[1] = Ref.Redx / SumR;
            m[2] = Ref.Redy / SumR;
            m[3] = Ref.Redz / SumR;
            double SumB = Ref.Greenx + Ref.Greeny + Ref.Greenz;
            m[4] = Ref.Greenx / SumB;
            m[5] = Ref.Greeny / SumB;
            m[6] = Ref.Greenz / SumB;
            double SumW = Ref.bluex + Ref.bluey + Ref.bluez;
            m[7] = Ref.bluex / SumW;
            m[8] = Ref.bluey / SumW;
            m[9] = Ref.bluez / SumW;
            f = getDeterminant(m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9]);
            // Degenerate primaries leave the matrix all zero. Only a message is appended; no error
            // bit is set.
            if (f == 0)
            { g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: white adjust skipped.. becaues of a divide by zero"; }
            else
            {

                // Solves a*red + b*green + c*blue = white for the three weights by Cramer's rule,
                // one row at a time.
                a = getDeterminant(Ref.Whitex, Ref.Whitey, Ref.Whitez, m[4], m[5], m[6], m[7], m[8], m[9]) / f;
                b = getDeterminant(m[1], m[2], m[3], Ref.Whitex, Ref.Whitey, Ref.Whitez, m[7], m[8], m[9]) / f;
                c = getDeterminant(m[1], m[2], m[3], m[4], m[5], m[6], Ref.Whitex, Ref.Whitey, Ref.Whitez) / f;
                // Each weight is blended 2:1 with the measured sum. For example, a solved weight
                // of 30 with SumR 36 gives (60 + 36)/3 = 32.
                a = ((a * 2) + (1 * SumR)) / 3;
                b = ((b * 2) + (1 * SumB)) / 3;
                c = ((c * 2) + (1 * SumW)) / 3;

                //***********************************Luminunce are balanced 2:1
                Value[0, 0] = m[1] * a;
                Value[0, 1] = m[2] * a;
                Value[0, 2] = m[3] * a;
                Value[1, 0] = m[4] * b;
                Value[1, 1] = m[5] * b;
                Value[1, 2] = m[6] * b;
                Value[2, 0] = m[7] * c;
                Value[2, 1] = m[8] * c;
                Value[2, 2] = m[9] * c;
            }

            return Value;
        }

        private double getDeterminant(double v1, double v2, double v3, double v4, double v5, double v6, double v7, double v8, double v9)
        {
            // Returns the negative of the usual determinant of rows (v1 v2 v3), (v4 v5 v6), (v7 v8
            // v9). Every caller divides one such value by another, so the sign cancels.
            double Value = (v1 * v8 * v6) + (v4 * v2 * v9) + (v7 * v5 * v3) - (v3 * v4 * v8) - (v2 * v6 * v7) - (v1 * v5 * v9);
            return Value;
        }
        public int deleteCalFile(int CalFileID)
        {
            try
            {
                // Resetting here means the returned code describes this sequence only.
                g_errorcode = 0;
                string b = "";
                // D9 is sent first. The payload is only sent if that exchange left no error.
                SendMessageToKColorimeter("D9", 2, 2, eDoAfterKMsgReceived.eNothing);
                if (g_errorcode == 0)
                {
                    // 128 bytes of code 255, the same length as a PackUserMatrix payload.
                    // setCalFileList later shows a slot like this as "Blank".
                    for (int i = 0; i < 128; i++)
                    {
                        b = b + Convert.ToChar(255);
                    }
                    b = AppendMatrixPassword(CalFileID, b);
                    if (g_errorcode == 0)
                    {
                        SendMessageToKColorimeter(b, 3, 5, eDoAfterKMsgReceived.eNothing);
                        // A reply of "<e>" adds 4194304. Any other reply reloads the file list so
                        // the change shows in CalFileList.
                        if (g_ReadString == "<e>")
                        { g_errorcode = g_errorcode + 4194304; }
                        else
                        {
                            SendMessageToKColorimeter("D7", 20 * 96 + 5, 6, eDoAfterKMsgReceived.eSetCalFileList);
                        }
                    }
                }
                return g_errorcode;
            }
            catch
            {
                // An exception returns 4194304 plus whatever bits were already set.
                return 4194304 + g_errorcode;
            }

        }
        public int storeMatrices(int ID, string Name, wrgb Reference, wrgb Kclmtr, whitespect whitespect)
        {
            try
            {
                // The matrices are computed before any device traffic, so an exception here is
                // also reported as 4194304.
                CorrectedCoefficient returnMatrex = getCoefficientTestMatrix(Reference, Kclmtr);
                double[,] colorMatrix = returnMatrex.ColorMatrix;
                double[,] RGBMatrix = returnMatrex.RGBMatrix;
                g_errorcode = 0;
                SendMessageToKColorimeter("D9", 2, 2, eDoAfterKMsgReceived.eNothing);
                if (g_errorcode == 0)
                {
                    // A name with a character outside codes 1 to 127 makes PackUserMatrix
                    // increment g_errorcode and return "", so the check below skips the send.
                    string b = PackUserMatrix(Name, colorMatrix, RGBMatrix, whitespect);
                    b = AppendMatrixPassword(ID, b);
                    if (g_errorcode == 0)
                    {
                        SendMessageToKColorimeter(b, 3, 5, eDoAfterKMsgReceived.eNothing);
                        if (g_ReadString == "<e>")
                        { g_errorcode = g_errorcode + 4194304; }
                        else
                        {
                            SendMessageToKColorimeter("D7", 20 * 96 + 5, 6, eDoAfterKMsgReceived.eSetCalFileList);
                        }
                    }
                }
                return g_errorcode;
            }
            catch
            {
                return 4194304 + g_errorcode;
            }
        }
        private string AppendMatrixPassword(int ID, string str)
        {
            string a;
            // Frame = three fixed prefix characters, the ID as one character, '(' (code 40), the
            // payload and ')'.
            a = Convert.ToChar(77).ToString() + Convert.ToChar(65).ToString() + Convert.ToChar(84).ToString() + Convert.ToChar(ID) + Convert.ToChar(40);
            a = a + str + ')';
            return a;
        }
        private string PackUserMatrix(string Name, double[,] ColorMatrix, double[,] RGBMatrix, whitespect WhiteSpect)
        {

            int i, tempstring;
            string teststr;
            // The name field is 22 characters: the name padded or cut to 16, spaces up to 20, then
            // two '/'.
            teststr = Name + "                ";
            teststr = teststr.Substring(0, 16);
            teststr = teststr + "      ";
            teststr = teststr.Substring(0, 20);
            teststr = teststr + "/////////////////////////";
            teststr = teststr.Substring(0, 22);
            string str = "";
            string a;
            byte[] bytearr = GetBytes(teststr);
            //so we can determine if there is a bad char and abort
            for (i = 1; i <= 22; i++)
            {

                tempstring = Convert.ToInt32(bytearr[i - 1]);
                // Every name byte must lie in 1 to 127. Otherwise g_errorcode is incremented and
                // nothing is returned.
                if ((tempstring < 1) | (tempstring > 127))
                {
                    g_errorcode++;
                    a = "";
                    return a;
                }
                str = str + Convert.ToChar(teststr.Substring(i - 1, 1));
            }
            // A zero byte and twelve zero values (36 bytes) follow, so the white starts at offset
            // 59. The full payload is 22 + 1 + 36 + 15 + 27 + 27 = 128 bytes.
            str = str + Convert.ToChar(0);
            for (i = 1; i <= 12; i++)
            {
                str = str + ConvertNumberToBinaryStr(0);
            }

            // Order matters to loadedCalFile: white x, y, z, xy, l, then the RGB matrix, then the
            // colour matrix, each value 3 bytes.
            str = str + ConvertNumberToBinaryStr(WhiteSpect.x);
            str = str + ConvertNumberToBinaryStr(WhiteSpect.y);
            str = str + ConvertNumberToBinaryStr(WhiteSpect.z);
            str = str + ConvertNumberToBinaryStr(WhiteSpect.xy);
            str = str + ConvertNumberToBinaryStr(WhiteSpect.l);
            for (int R = 0; R <= 2; R++)
            {
                for (int C = 0; C <= 2; C++)
                {
                    str = str + (ConvertNumberToBinaryStr(RGBMatrix[R, C]));
                }
            }
            for (int R = 0; R <= 2; R++)
            {
                for (int C = 0; C <= 2; C++)
                {
                    str = str + (ConvertNumberToBinaryStr(ColorMatrix[R, C]));
                }
            }
            a = str;
            return a;

        }
        /// <summary>
        /// Inverse of UnpackK_float. Example 1.0: log2 = 0, exponent 1, 1/2 = 0.5, times 32768
        /// gives 16384, so the bytes are 64, 0, 1. For 3.0: log2 1.585 rounds to 2, exponent 3, 3/8
        /// times 32768 gives 12288.
        /// </summary>
        private string ConvertNumberToBinaryStr(double MyReal)
        {
            //'Converts the MyReal into 3 byte binary string

            double logval;
            int Sign, Exp_Type, x1;
            double x2;
            int x1High, x1Low;
            string str;
            // Zero is written as three zero bytes, because the logarithm of zero is undefined.
            if (MyReal == 0)
            {
                str = Convert.ToChar(0).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(0);
                return str;
            }

            if (MyReal < 0)
            {
                Sign = -1;
                MyReal = -MyReal;
            }
            else { Sign = 1; }
            logval = Math.Log(MyReal) / Math.Log(2);
            Exp_Type = Convert.ToInt32(logval) + 1;
            x2 = Math.Exp((Exp_Type) * Math.Log(2));
            x2 = MyReal / x2;
            x2 = (int)(x2 * 128 * 256 + 0.5);
            // If rounding pushes the mantissa to 32768, it is halved and the exponent raised so
            // the value fits in 15 bits.
            if (x2 >= 32768)
            {
                x2 = x2 / 2;
                Exp_Type = Exp_Type + 1;
            }
            x1High = (int)(x2 / 256); x1Low = Convert.ToInt32(x2 - 256 * x1High); x1 = Exp_Type;
            // The sign goes into the top bit of the first byte, and a negative exponent is stored
            // as 256 plus its value.
            if (Sign < 0) { x1High = x1High + 128; }
            if (x1 < 0) { x1 = x1 + 256; }
            // Components out of range only increment g_errorcode; the three characters are still
            // returned.
            if ((x1High > 256) | (x1High < 0) | (x1Low > 256) | (x1Low < 0) | (x1 > 256) | (x1 < 0))
            {
                g_errorcode = g_errorcode + 1;
            }
            str = (Convert.ToChar(x1High)).ToString() + (Convert.ToChar(x1Low)).ToString() + (Convert.ToChar(x1));
            return str;
        }
        private double[] parsingColdHot(string read)
        {
            double[] a = new double[19];
            String str;
            // Callers always pass g_ReadString, so reading bytes from it here matches the read
            // argument.
            byte[] bytearr = GetBytes(g_ReadString);
            for (int i = 0; i <= 18; i++)
            {
                // Nineteen big-endian 16-bit values at offsets 2 to 39. Each must lie between 500
                // and 2500; the first one outside that range sets bit 262144, zeroes the whole
                // array and ends the loop.
                a[i] = Convert.ToInt32(bytearr[(i + 1) * 2]);
                a[i] = a[i] * 256 + Convert.ToInt32(bytearr[(i + 1) * 2 + 1]);
                if ((a[i] < 500) | (a[i] > 2500))
                {
                    i = 19;
                    g_errorcode = g_errorcode | 262144;
                    g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: Parsing ROM/RAM, There was a range that was less than 500 or greater than 2500";

                    for (int j = 0; j <= 18; j++)
                    {
                        a[j] = 0;
                    }
                }
            }
            // Offset 41 carries the status character.
            str = read.Substring(41, 1);
            Errorcode(str);
            return a;
        }


        private bool CheckTH1andTH2(CountsReturn countreturn)
        {
            // Both th1 and th2 must lie between 50 and 200 inclusive; otherwise the result is
            // false.
            bool Value = true; ;
            if (countreturn.th1 < 50 | countreturn.th1 > 200)
            {
                Value = false;
            }
            if (countreturn.th2 < 50 | countreturn.th2 > 200)
            {
                Value = false;
            }
            return Value;
        }

        private BlackMatrix MatrixToBlackCal(double[] Matrix)
        {
            // Slot mapping: 0 to 2 go to range6, 3 to 5 to range5, down to 15 to 17 for range1,
            // and 18 is Therm. The current error state is copied into the result.
            BlackMatrix blackmatrix = new BlackMatrix();
            blackmatrix.range6 = new double[3];
            blackmatrix.range5 = new double[3];
            blackmatrix.range4 = new double[3];
            blackmatrix.range3 = new double[3];
            blackmatrix.range2 = new double[3];
            blackmatrix.range1 = new double[3];
            for (int i = 0; i <= 2; i++)
            {
                blackmatrix.range6[i] = Matrix[i];
            }
            for (int i = 0; i <= 2; i++)
            {
                blackmatrix.range5[i] = Matrix[i + 3];
            }
            for (int i = 0; i <= 2; i++)
            {
                blackmatrix.range4[i] = Matrix[i + 6];
            }
            for (int i = 0; i <= 2; i++)
            {
                blackmatrix.range3[i] = Matrix[i + 9];
            }
            for (int i = 0; i <= 2; i++)
            {
                blackmatrix.range2[i] = Matrix[i + 12];
            }
            for (int i = 0; i <= 2; i++)
            {
                blackmatrix.range1[i] = Matrix[i + 15];
            }
            blackmatrix.Therm = Matrix[18];

            blackmatrix.errorcode = g_errorcode;
            blackmatrix.errorstring = g_errorstring;

            return blackmatrix;
        }
        private double[] BlackCalToMatrix(BlackMatrix BlackCal)
        {
            // Inverse of MatrixToBlackCal: the same slot order, back into 19 values.
            double[] Value = new double[19];
            for (int i = 0; i <= 2; i++)
            {
                Value[i] = BlackCal.range6[i];
            }
            for (int i = 0; i <= 2; i++)
            {
                Value[i + 3] = BlackCal.range5[i];
            }
            for (int i = 0; i <= 2; i++)
            {
                Value[i + 6] = BlackCal.range4[i];
            }
            for (int i = 0; i <= 2; i++)
            {
                Value[i + 9] = BlackCal.range3[i];
            }
            for (int i = 0; i <= 2; i++)
            {
                Value[i + 12] = BlackCal.range2[i];
            }
            for (int i = 0; i <= 2; i++)
            {
                Value[i + 15] = BlackCal.range1[i];
            }
            Value[18] = BlackCal.Therm;
            return Value;
        }


        private CountsReturn getNextMeasureCount()
        {

            // The first M6 reply is discarded. Errors from it are cleared so that only the second
            // exchange counts.
            SendMessageToKColorimeter("M6", 20, 2, eDoAfterKMsgReceived.eNothing);
            g_errorcode = 0;
            g_errorstring = "";
            SendMessageToKColorimeter("M6", 20, 2, eDoAfterKMsgReceived.eParseAndPrintMeasureCount);
            return g_CountReturn;
        }
        private void ParseAndPrintMessureCount()
        {
            // The parsed counts replace g_CountReturn, and the ready flag then marks them as new.
            g_CountReturn = parseMeasCounts(g_ReadString);
            g_CountReturn.readyflag = true;
        }
        private CountsReturn parseMeasCounts(string read)
        {
            CountsReturn counts= new CountsReturn();
            counts.top=new int[3];
            counts.bottom = new int[3];
            String[] Ranging;
            byte[] bytearr = GetBytes(read);
            // Layout: three top counts (bytes 0 to 5) and three bottom counts (6 to 11) as
            // big-endian 16-bit values, therm at 12 and 13, th1 at 14, th2 at 15, range byte at 16
            // and status character at 18.
            counts.top[0] = Convert.ToInt32(bytearr[0]);
            counts.top[0] = (counts.top[0] * 256) + Convert.ToInt32(bytearr[1]);
            counts.top[1] = Convert.ToInt32(bytearr[2]);
            counts.top[1] = (counts.top[1] * 256) + Convert.ToInt32(bytearr[3]);
            counts.top[2] = Convert.ToInt32(bytearr[4]);
            counts.top[2] = (counts.top[2] * 256) + Convert.ToInt32(bytearr[5]);
            counts.bottom[0] = Convert.ToInt32(bytearr[6]);
            counts.bottom[0] = (counts.bottom[0] * 256) + Convert.ToInt32(bytearr[7]);
            counts.bottom[1] = Convert.ToInt32(bytearr[8]);
            counts.bottom[1] = (counts.bottom[1] * 256) + Convert.ToInt32(bytearr[9]);
            counts.bottom[2] = Convert.ToInt32(bytearr[10]);
            counts.bottom[2] = (counts.bottom[2] * 256) + Convert.ToInt32(bytearr[11]);
            counts.therm = Convert.ToInt32(bytearr[12]);
            counts.therm = (counts.therm * 256) + Convert.ToInt32(bytearr[13]);
            counts.th1 = Convert.ToInt32(bytearr[14]);
            counts.th2 = Convert.ToInt32(bytearr[15]);

            Errorcode(read.Substring(18, 1));
            // Errorcode starts each message with two line breaks; they are cut from the text.
            if (g_errorstring.Length > 2) { counts.errorstring = g_errorstring.Substring(2 * Environment.NewLine.Length); } else { counts.errorstring = g_errorstring; }
            counts.errorcode = g_errorcode;
            g_errorcode = 0; g_errorstring = "";
            // The raw range byte is replaced by the overall range from 1 to 6 once ParsingRange
            // has split it.
            counts.range = Convert.ToInt32(bytearr[16]);
            Ranging = ParsingRange(counts.range);
            counts.redrange = Ranging[0];
            counts.greenrange = Ranging[1];
            counts.bluerange = Ranging[2];
            counts.range = Convert.ToInt32(Ranging[3]);
            return counts;
        }
        public BlackMatrix captureBlackLevel()
        {
            double[] dblBlack = new double[19];
            g_errorcode = 0;
            g_errorstring = "";
            CountsReturn CntR = getNextMeasureCount();
            string Command;
            // Implausible th1 or th2 values give an all-zero result without any B commands being
            // sent.
            if (!CheckTH1andTH2(CntR))
            {
                for (int i = 0; i <= 18; i++)
                {
                    dblBlack[i] = 0;
                }
            }
            else
            {
                // B9 returns 19 values. They are only kept if every one is within 500 to 2500.
                SendMessageToKColorimeter("B9", 43, 4, eDoAfterKMsgReceived.eNothing);
                dblBlack = parsingColdHot(g_ReadString);
                if (g_errorcode == 0)
                {
                    // B7 followed by the fixed command string must be answered with "<0>".
                    // Otherwise bit 2097152 is set and the data is zeroed.
                    SendMessageToKColorimeter("B7", 2, 1, eDoAfterKMsgReceived.eNothing);
                    Command = Convert.ToChar(123) + "00000000" + Convert.ToChar(125) + "@%#" + Convert.ToChar(13);
                    SendMessageToKColorimeter(Command, 3, 1, eDoAfterKMsgReceived.eNothing);
                    if (g_ReadString.Substring(0, 3) != "<0>")
                    {
                        g_errorcode = g_errorcode | 2097152;
                        g_errorstring = g_errorstring + "Err: Storing ROM/RAM failed";
                        for (int i = 0; i <= 18; i++) { dblBlack[i] = 0; }
                    }
                }
            }




            BlackMatrix blackmatrix= new BlackMatrix();
            blackmatrix.errorcode = g_errorcode;
            blackmatrix.errorstring = g_errorstring;
            // MatrixToBlackCal copies the current g_errorcode and g_errorstring into the result,
            // so the returned matrix carries this sequence's errors.
            blackmatrix = MatrixToBlackCal(dblBlack);
            return blackmatrix;

        }
        public BlackMatrix recallFlashMatrix()
        {
            //'had some odd things with this command so here is some error checking

            g_errorcode = 0;
            g_errorstring = "";
            // If any value is out of range, the command is repeated once. The second result is
            // returned even if it also fails.
            SendMessageToKColorimeter("B8", 43, 2, eDoAfterKMsgReceived.eNothing);
            double[] dblBlack = parsingColdHot(g_ReadString);
            BlackMatrix blackmatrix = MatrixToBlackCal(dblBlack);            
            if (Convert.ToBoolean(blackmatrix.errorcode & 262144))
            {
                g_errorcode = 0;
                g_errorstring = "";
                SendMessageToKColorimeter("B8", 43, 2, eDoAfterKMsgReceived.eNothing);
                dblBlack = parsingColdHot(g_ReadString);
                blackmatrix= MatrixToBlackCal(dblBlack);
            }
            return blackmatrix;
        }
        public BlackMatrix recallRAMMatrix()
        {

            //'had some odd things with this command so here is some error checking

            g_errorcode = 0;
            g_errorstring = "";
            // Same single retry as recallFlashMatrix, using the B4 command.
            SendMessageToKColorimeter("B4", 43, 2, eDoAfterKMsgReceived.eNothing);
            double[] dblBlack = parsingColdHot(g_ReadString);
            BlackMatrix blackmatrix = MatrixToBlackCal(dblBlack);
            if (Convert.ToBoolean(blackmatrix.errorcode & 262144))
            {
                g_errorcode = 0;
                g_errorstring = "";
                SendMessageToKColorimeter("B4", 43, 2, eDoAfterKMsgReceived.eNothing);
                dblBlack = parsingColdHot(g_ReadString);
                blackmatrix = MatrixToBlackCal(dblBlack);
            }
            return blackmatrix;
        }
        public BlackMatrix recallCoefficientMatrix()
        {

            double[] dblBlack = new double[19];
            g_errorcode = 0;
            g_errorstring = "";
            SendMessageToKColorimeter("S0", 133, 2, eDoAfterKMsgReceived.eNothing);
            double tempFloat;
            byte[] bytearr = GetBytes(g_ReadString);
            for (int i = 0; i <= 17; i++)
            {
                // Eighteen 16-bit values at offsets 2 to 37. Values above 32768 become 32768 minus
                // the value, and all are divided by 4096: 8192 gives 2.0 and 40000 gives
                // -7232/4096.
                tempFloat = Convert.ToInt32(bytearr[(i + 1) * 2]);
                tempFloat = tempFloat * 256 + Convert.ToInt32(bytearr[(i + 1) * 2 + 1]);
                if (tempFloat > 32768) { tempFloat = 32768 - tempFloat; }
                tempFloat = tempFloat / 4096;
                dblBlack[i] = tempFloat;
            }
            BlackMatrix blackmatrix = MatrixToBlackCal(dblBlack);            
            blackmatrix.Therm = 0;
            return blackmatrix;
        }


        public string StartFlicker()
        {
            g_errorcode = 0;
            g_errorstring = "";
            g_Flicker.readyflag = false;
            // StopFlicker also sends a blocking N5, which clears every mode flag. That is why
            // g_Flickering is only set after the range calibration has been read.
            StopFlicker(); //make sure no stray flicker commands are left
            // P4 carries the three range-calibration tables. Any error here stops flicker from
            // starting, and the message is returned instead of "OK".
            SendMessageToKColorimeter("P4", 613, 5, eDoAfterKMsgReceived.ePrintStartupString);
            if (g_errorcode > 0)
            {
                return "There was an error getting the RangeCal: " + g_errorstring;                
            }
            else
            {//now tell the K10 to send back FFT Data
                if (g_fft_speed != 256) { g_fft_speed = 256; }
                g_Flickering = true;//this causes the T2 commands to repeat until timeout
                // T2 replies of 96 characters are then collected by OnTimedEvent and parsed by
                // ParseAndPrintFFT, with 3 timeouts of 2 s allowed.
                SendMessageToKColorimeter2("T2", 32 * 3, 2, eDoAfterKMsgReceived.eParseAndPrintFFT, true);
            }
            return "OK";
        }
        private void PrintStartupString()
        {
            // previously this was two commands, now one.  So return 
            // and parse the value from the larger string.
            g_ReadString = g_ReadString.Substring(26, 128 * 3);
            // The tables are the 384 characters starting at offset 26 of the P4 reply.
            LoadFFTRangeCal(g_ReadString);
            CheckThreeFFT_Validity();//makes sure RangeCal has expected values for the Range 1 range    
        }
        private void LoadFFTRangeCal(string ReadString)
        {

            //'this was broken into three commands, now one. We can return and pull values 
            //' off directly. 

            double[] tempArray = new double[4 * 128 + 1];
            // Any length other than 384 sets bit 32768 and leaves the tables as they were.
            if (ReadString.Length != 384)
            {
                g_errorcode = 32768 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: The Received bytes were not equal to 384";
            }
            else
            {
                int j;
                for (int i = 0; i <= 2; i++)//read bytes 1-128
                {
                    double tempFloat;
                    byte b1, b2;
                    byte[] bytearr;
                    string temp=ReadString.Substring(i * 128, 128);
                    bytearr = GetBytes(temp);
                    // Each 16-bit value v becomes 32768/v and is stored at odd indices 1 to 127.
                    // So 32768 gives 1.0 and 16384 gives 2.0, and a zero is replaced by a tiny
                    // value before inverting.
                    for (j = 0; j <= 126; j = j + 2)
                    {
                        b1 = bytearr[j];
                        b2 = bytearr[j + 1];
                        tempFloat = b1;
                        tempFloat = tempFloat * 256;
                        tempFloat = tempFloat + b2;
                        if (tempFloat == 0) { tempFloat = 0.0000001f; }
                        tempFloat = 1 / tempFloat;
                        tempArray[j + 1] = tempFloat * 256 * 128;
                    }
                    tempArray[0] = tempArray[1];
                    // Even indices 2 to 126 become the mean of their neighbours. Index 0 copies
                    // index 1.
                    for (j = 1; j <= 125; j = j + 2)
                    {
                        tempArray[j + 1] = (tempArray[j] + tempArray[j + 2]) / 2;
                    }
                    // Index 100 is checked against the straight-line extension of 98 and 99.
                    // Example: 40 and 42 predict 44, so a stored 50 (13.6% off) is replaced by 44
                    // and index 101 becomes 46.
                    tempFloat = (2 * tempArray[99] - tempArray[98]);
                    if (tempFloat != 0 && (System.Math.Abs((tempArray[100] - tempFloat) / tempFloat) > 0.02))
                    {
                        tempArray[100] = tempFloat;
                        tempArray[101] = 2 * tempFloat - tempArray[99];
                    }
                    // If index 102 is below 1, indices 102 to 128 are zeroed; index 128 then
                    // copies index 127.
                    if (tempArray[102] < 1)
                    {
                        for (j = 102; j <= 128; j++)
                        {
                            tempArray[j] = 0;
                        }
                    }
                    tempArray[128] = tempArray[127];
                    for (j = 0; j <= 128; j++)
                    {
                        g_FFTCalRange[i, j] = tempArray[j];
                    }
                }
            }
        }
        private void CheckThreeFFT_Validity()
        {
            //'make sure RangeCal has expected values for the 1T Range
            int i, j;
            double tempval;
            bool badFlag = false;
            for (i = 0; i <= 2; i++)
            {
                // For each range, index 1 must be exactly 1 (raw value 32768) and index 99 must
                // lie between 25 and 150.
                if (g_FFTCalRange[i, 1] != 1)
                {
                    badFlag = true;
                }
                if (g_FFTCalRange[i, 99] > 150 | g_FFTCalRange[i, 99] < 25)
                {
                    badFlag = true;
                }
                tempval = g_FFTCalRange[i, 1];
                // Indices 2 to 99 may fall by less than 1% each. Example: after 40, 39.7 passes
                // and 39.5 fails.
                for (j = 2; j <= 99; j++)
                {
                    if (g_FFTCalRange[i, j] <= (tempval * 0.99))
                    {
                        badFlag = true;
                    }
                    tempval = g_FFTCalRange[i, j];
                }
            }
            if (badFlag)
            {
                g_errorcode = 131072 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: The RangeCal did not match expected values";
            }
        }
        public Flicker getFlicker()
        {
            // Same pattern as getMeasurement: hands out the spectrum and clears the stored ready
            // flag.
            Flicker r = g_Flicker;
            g_Flicker.readyflag = false;
            return r;
        }

        public FlickerVS6 getFlickerVS6()
        {
            Flicker flicker;
            FlickerVS6 flickerVS6= new FlickerVS6();
            int cntr = 0;
            flicker=getFlicker();
            flickerVS6.errorcode=flicker.errorcode;
            flickerVS6.errorstring=flicker.errorstring;
            flickerVS6.readyflag=flicker.readyflag;
            flickerVS6.xyz=flicker.xyz;
            // The 3x2 peak tables are flattened row by row to 6 values: slot 0 frequency, slot 0
            // value, slot 1 frequency and so on.
            flickerVS6.FlickerDB=flicker.FlickerDB;
            flickerVS6.peakfrequencyPercent=flicker.FlickerPercent;
            flickerVS6.peakfrequencyDB = new double[6];
            flickerVS6.peakfrequencyPercent = new double[6];
            for (int R = 0; R <=2; R++)
            {
                for (int C = 0; C <=1; C++)
                {
                    flickerVS6.peakfrequencyDB[cntr] = flicker.peakfrequencyDB[R, C];
                    flickerVS6.peakfrequencyPercent[cntr] = flicker.peakfrequencyPercent[R, C];
                    cntr += 1;
                }
            }
            return flickerVS6;
        }
        public void StopFlicker()
        {
            //'start by making sure the C# program has stopped trying to 
            //'translate the data that might be coming in.
            System.Threading.Thread.Sleep(2*128);
            
            // The peak and spectrum arrays are reallocated and zeroed, and the range calibration
            // is cleared, so StartFlicker must reload it.
            g_Flicker.peakfrequencyDB=new double [3, 2];
            g_Flicker.peakfrequencyPercent = new double[3, 2];
            g_Flicker.FlickerDB = new double[129];
            g_Flicker.FlickerPercent = new double[129];
            g_Flickering = false;
            g_Flicker.readyflag = false;
            g_Flicker.errorcode = 0;
            for (int R = 0; R <= 2;R++)
            {
                for (int C =0; C <= 1; C++)
                {
                    g_Flicker.peakfrequencyDB[R, C] = 0;
                    g_Flicker.peakfrequencyPercent[R, C] = 0;
                }
                for (int C = 0; C <= 128; C++)
                {
                    g_FFTCalRange[R, C] = 0;
                }
            }
            for (int R = 0; R <= 512; R++)
            {
                if (R <= 128)
                {
                    g_Flicker.FlickerDB[R] = 0;
                    g_Flicker.FlickerPercent[R] = 0;
                }
                if (R <= 256)
                {
                    g_PreviousRange[R] = 0;
                    g_FreqData[R] = 0;
                }
                g_ParsedOutRippleArray[R] = 0;
                g_FFTArray[R] = 0;
            }
            for (int R = 0; R <= 8; R++)
            {
                g_RangeChange[R] = 0;
            }

            // FFT options go back to cosine on, roll-off off and smoothing off.
            g_fft_cosine = true;
            g_fft_Rolloff = false;
            g_fft_smooth = false;
            g_MaxRippleCnt = 0;
            g_fft_string = "";
            // The blocking N5 stops Timer1 and clears all mode flags. With the port closed it
            // records bit 1, which ClosePort clears afterwards.
            SendMessageToKColorimeter("N5", 15, 1, eDoAfterKMsgReceived.eNothing);
        }
        private void ParseAndPrintFFT()
        {
            // A frame needs 'T' at offset 0, '2' at offset 3 and '>' at offset 42. A bad frame
            // stops flicker entirely and sets bit 16384.
            if (Verify_FFTString(g_ReadString) == false)
            {
                StopFlicker();
                g_errorcode = 16384 | g_errorcode;
                g_errorstring = g_errorstring + "Err: Grabbing FFT, Please remeasure";                
                return;
            }
            // Rebuilds and parses the colour reading embedded in the frame, then stores it with
            // the spectrum.
            ParseN5Command(g_ReadString);
            g_Flicker.xyz = g_xyl;

            int i, j;
            // Offset 39 is the same character ParseAndPrintXYZ reads as status. Any value other
            // than '0' or 'L' sets the stored range to 100, which no real range equals, and that
            // forces the cal row to be reloaded.
            byte mms = System.Convert.ToByte(g_ReadString[39]);
            switch (mms)
            {
                case (byte)'0': break;//'0 and L are forced speed
                case (byte)'L': break;
                default: g_PreviousRange[0] = 100; break;//'reset the range state at start
            }
            ParseSignal_from_FFT_str(g_ReadString);
            // Ranges 1 and 2 use cal row 0, ranges 3 and 4 use row 1, and 5 and 6 use row 2.
            if (g_xyl.range != g_PreviousRange[0])
            {                
                g_PreviousRange[0] = g_xyl.range;
                if (g_xyl.range == 1 | g_xyl.range == 2)
                {
                    for (i = 1; i<= 128; i++)
                    {
                        g_CurrentFFTCalArray[i] = g_FFTCalRange[0, i];
                    }
                }
                else if (g_xyl.range == 3 | g_xyl.range == 4)
                {
                    for (i=1; i <= 128; i++)
                    {
                        g_CurrentFFTCalArray[i] = g_FFTCalRange[1,i];
                    }
                }
                else
                {
                    for (i=1; i <= 128; i++)
                    {
                        g_CurrentFFTCalArray[i] = g_FFTCalRange[2,i];
                    }
                }
                g_RangeChange[0] = g_fft_speed/32;
            }
            if (g_RangeChange[0] > 0)
            {
                g_RangeChange[0] = g_RangeChange[0] - 1;
            }
            CosineFilterAndFFT_Transform();
            // With g_fft_speed fixed at 256 the ratio is 1, so bin i uses cal gain i.
            float Ratio2 = 256/g_fft_speed;
            double p;
            for (i=1; i <= g_fft_speed/2; i++)
            {
                j = Convert.ToInt32(Ratio2 * (i - 1) + 1);
                p = g_CurrentFFTCalArray[j];
                g_FreqData[i] = g_FreqData[i] * p;
                if (g_fft_Rolloff == true)
                {
                    // Roll-off rebuilds the multiplier table for every bin and then scales the bin
                    // by it.
                    setupEIAJarray();
                    g_FreqData[i] = g_FreqData[i] * g_EIAJ_array[j];
                }
            }
            double tempfreqA, tempfreqB, tempfreqC;               
            double tempFreq;

            if (g_fft_smooth == true)
            {
                
                tempfreqA = 0;
                tempfreqB = 0;
                tempfreqC = 0;
                // Bins 3 to 126 are smoothed. At step i the square root of the sum of squares of
                // bins i-2, i-1 and i, read one step earlier before any overwrite, is written to
                // bin i-1. The cosine setting also scales the value and starts one bin later.
                for (i=3; i<= (g_fft_speed/2) -1; i++)//do not smooth the lowest and highest frequency
                {
                    //'use parabola smoothing to reduce the Asymmetry
                    tempFreq = Math.Sqrt(tempfreqA + tempfreqB + tempfreqC) ;
                    tempfreqA = System.Math.Pow(g_FreqData[i - 1],2);
                    tempfreqB = System.Math.Pow(g_FreqData[i],2);
                    tempfreqC = System.Math.Pow(g_FreqData[i + 1],2);
                    
                    if (g_fft_cosine == true)
                    {
                        if (i > 4)
                        {
                            g_FreqData[i - 1] = tempFreq * 0.81649413;
                        }
                    }
                    else if (i > 3)
                    {
                        g_FreqData[i - 1] = tempFreq;
                    }
                    
                }
            }
            // Bin 1 is the DC term; it must not be zero because the next loop divides by it.
            if (g_FreqData[1] == 0){
                g_FreqData[1] = 0.0001;
            }
            if (g_fft_cosine == true)
            {
                i = 3;
            }
            else
            {
                i = 2;
            }
            // Every bin from 3 (cosine) or 2 upwards becomes a ratio to the DC term, after being
            // capped at 1E+20.
            while (i <= (g_fft_speed/2))
            {
                if (g_FreqData[i] > 1E+20)
                {
                    g_FreqData[i] = 1E+20;
                }
                g_FreqData[i] = (g_FreqData[i] / g_FreqData[1]);
                i += 1;
            }
		
            // Bin 2 copies bin 3 and the DC ratio is set to 1.
            g_FreqData[2] = g_FreqData[3];
            g_FreqData[1] = 1;
            for (j = 0; j <= 128; j++)
            {
                g_Flicker.FlickerDB[j] = g_FreqData[j];
                g_Flicker.FlickerPercent[j] = g_FreqData[j];
            }
            // The dB array is shifted down one index while converting, so entry k holds bin k+1.
            // Entry 1 is then forced to 0.
            for (i = 2; i <= (g_fft_speed / 2); i++)
            {
                g_Flicker.FlickerDB[i - 1] = Convert_Amplitude_Flicker_To_dB_Value(g_Flicker.FlickerDB[i]);
            }
            g_Flicker.FlickerDB[1] = 0;
            // With speed 256, oh is 100. The percent array is shifted the same way for entries 1
            // to 100, multiplied by 400, and entry 1 is then set to 200.
            int oh = 100 * (g_fft_speed/256);
            for (i = 2; i <= oh + 1; i++)
            {
                g_Flicker.FlickerPercent[i - 1] = g_Flicker.FlickerPercent[i] * 400;
            }
            g_Flicker.FlickerPercent[1] = 200;


            //'these values have been put into the structure.  Let's find the peaks            
            g_Flicker.peakfrequencyPercent = new double[3, 2];
            g_Flicker.peakfrequencyDB = new double[3, 2];
            // Three peak slots per table, slot 2 the strongest. dB slots start at -100 and percent
            // slots at 0, with frequency 0.
            for (i = 0; i <= 2; i++)
            {
                g_Flicker.peakfrequencyDB[i, 0] = 0;
                g_Flicker.peakfrequencyDB[i, 1] = -100;
                g_Flicker.peakfrequencyPercent[i, 0] = 0;
                g_Flicker.peakfrequencyPercent[i, 1] = 0;
            }
            // A peak is an entry at least as large as the next one and larger than the previous
            // one, above -80 dB or above 0.4 percent. A new peak pushes weaker slots down, so the
            // top three stay in order.
            for (i=2; i <= oh; i++)            
            {
                if (g_Flicker.FlickerDB[i] >= g_Flicker.FlickerDB[i + 1] && g_Flicker.FlickerDB[i] > g_Flicker.FlickerDB[i - 1] && g_Flicker.FlickerDB[i] > -80)
                {
                    if (g_Flicker.FlickerDB[i] > g_Flicker.peakfrequencyDB[2, 1])
                    {
                        g_Flicker.peakfrequencyDB[0,0] = g_Flicker.peakfrequencyDB[1, 0];
                        g_Flicker.peakfrequencyDB[0,1] = g_Flicker.peakfrequencyDB[1,1];
                        g_Flicker.peakfrequencyDB[1,0] = g_Flicker.peakfrequencyDB[2,0];
                        g_Flicker.peakfrequencyDB[1,1] = g_Flicker.peakfrequencyDB[2,1];
                        // With speed 256, the stored frequency is just the index i.
                        g_Flicker.peakfrequencyDB[2,0] = (i * 256 / g_fft_speed);
                        g_Flicker.peakfrequencyDB[2,1] = g_Flicker.FlickerDB[i];
                    }
                    else if (g_Flicker.FlickerDB[i] > g_Flicker.peakfrequencyDB[1, 1])
                    {
                        g_Flicker.peakfrequencyDB[0,0] = g_Flicker.peakfrequencyDB[1,0];
                        g_Flicker.peakfrequencyDB[0, 1] = g_Flicker.peakfrequencyDB[1, 1];
                        g_Flicker.peakfrequencyDB[1, 0] = (i * 256 / g_fft_speed);
                        g_Flicker.peakfrequencyDB[1, 1] = g_Flicker.FlickerDB[i];
                    }
                    else if(g_Flicker.FlickerDB[i]>g_Flicker.peakfrequencyDB[0,1])
                    {
                            g_Flicker.peakfrequencyDB[0, 0] = i * 256/g_fft_speed;
                            g_Flicker.peakfrequencyDB[0, 1] = g_Flicker.FlickerDB[i];
                    }
                }
                //'check the flicker percents
                if (g_Flicker.FlickerPercent[i] >= g_Flicker.FlickerPercent[i + 1] && g_Flicker.FlickerPercent[i] > g_Flicker.FlickerPercent[i - 1] && g_Flicker.FlickerPercent[i] > 0.4)
                {
                    if (g_Flicker.FlickerPercent[i] > g_Flicker.peakfrequencyPercent[2, 1])
                    {
                            g_Flicker.peakfrequencyPercent[0,0] = g_Flicker.peakfrequencyPercent[1,0];
                            g_Flicker.peakfrequencyPercent[0,1] = g_Flicker.peakfrequencyPercent[1,1];
                            g_Flicker.peakfrequencyPercent[1,0] = g_Flicker.peakfrequencyPercent[2,0];
                            g_Flicker.peakfrequencyPercent[1,1] = g_Flicker.peakfrequencyPercent[2,1];
                            g_Flicker.peakfrequencyPercent[2,0] = (i * 256/g_fft_speed);
                            g_Flicker.peakfrequencyPercent[2,1] = g_Flicker.FlickerPercent[i];
                    }
                    else if (g_Flicker.FlickerPercent[i] > g_Flicker.peakfrequencyPercent[1,1])
                    {
                            g_Flicker.peakfrequencyPercent[0,0] = g_Flicker.peakfrequencyPercent[1,0];
                            g_Flicker.peakfrequencyPercent[0,1] = g_Flicker.peakfrequencyPercent[1,1];
                            g_Flicker.peakfrequencyPercent[1,0] = (i * 256/g_fft_speed);
                            g_Flicker.peakfrequencyPercent[1,1] = g_Flicker.FlickerPercent[i];
                    }
                    else if(g_Flicker.FlickerPercent[i]>g_Flicker.peakfrequencyPercent[0,1])
                    {
                            g_Flicker.peakfrequencyPercent[0,0] = (i * 256/g_fft_speed);
                            g_Flicker.peakfrequencyPercent[0,1] = g_Flicker.FlickerPercent[i];
                    }
                }
            }
            g_Flicker.errorcode = g_errorcode;
            g_Flicker.errorstring = g_errorstring;
            g_Flicker.readyflag = true;
            // The next frame gets 40 ticks, that is 2 s. The retry budget is not restored here, so
            // a whole flicker run tolerates three expiries in total.
            g_TimeOut_Sec = 40;
            // The first 96 characters are consumed. Anything beyond them stays as the start of the
            // next frame.
            g_ReadString = g_ReadString.Substring(96, g_ReadString.Length - 96);
            Timer1.Enabled =true;        
    }
        private bool Verify_FFTString(string FFTString)
        {

            bool Value;
            byte[] bytearr = GetBytes(FFTString);
            if (bytearr[0] != (byte)'T')
            {
                Value = false;
            }
            else if (bytearr[3] != (byte)'2')
            {
                Value = false;
            }
            else if (bytearr[42] != (byte)'>')
            {
                Value = false;
            }
            else
            {
                Value = true;
            }         
            return Value;
        }
        private void ParseSignal_from_FFT_str(string BstrFFTString)
        {
            // Group i occupies offsets 3i-2 to 3i. Its first two bytes form a big-endian sample,
            // so group 1 uses offsets 1 and 2 and group 32 uses 94 and 95.
            int i;
            long a;
            byte[] tempbyte = new byte[BstrFFTString.Length];
            tempbyte = GetBytes(BstrFFTString);
            // Shifts the 256-sample window left by 32 and appends the new 32 samples at 225 to
            // 256. A changed range needs 8 frames to refill the window.
            for (i = 1; i <= g_fft_speed - 32; i++)
            {
                g_ParsedOutRippleArray[i] = g_ParsedOutRippleArray[i + 32];
            }
            g_MaxRippleCnt = 0;
            for (i = 1; i <= 32; i++)
            {
                a = Convert.ToInt32(tempbyte[(i * 3) - 2] * 256) + Convert.ToInt32(tempbyte[(i * 3) - 1]);
                if (g_MaxRippleCnt < a)
                {
                    g_MaxRippleCnt = a;
                }
                g_ParsedOutRippleArray[i + g_fft_speed - 32] = a;
            }
        }
        private void ParseN5Command(string MyBstrFFTString)
        {
            string str;
            // Offsets 6, 9, ..., 39 are the third byte of groups 2 to 13, which the sample parser
            // skips. Together with offset 40 they give a 15-character N5-style reply with X at 2,
            // Y at 5, Z at 8, range at 11 and status at 13.
            str = "N";
            str = str + "5"; //'adjust the units
            str = str + MyBstrFFTString.Substring(6, 1);
            str = str + MyBstrFFTString.Substring(9, 1);
            str = str + MyBstrFFTString.Substring(12, 1);
            str = str + MyBstrFFTString.Substring(15, 1);
            str = str + MyBstrFFTString.Substring(18, 1);
            str = str + MyBstrFFTString.Substring(21, 1);
            str = str + MyBstrFFTString.Substring(24, 1);
            str = str + MyBstrFFTString.Substring(27, 1);
            str = str + MyBstrFFTString.Substring(30, 1);
            str = str + MyBstrFFTString.Substring(33, 1);
            str = str + MyBstrFFTString.Substring(36, 1);
            str = str + MyBstrFFTString.Substring(39, 1);
            str = str + MyBstrFFTString.Substring(40, 1);
            ParseAndPrintXYZ(str);
        }
        private double Convert_Amplitude_Flicker_To_dB_Value(double My_Amplitude)
        {
            double Value;
            try
            {                
                // Amplitude A becomes 20*log10(2A), floored at -100, and tiny amplitudes give -100
                // directly. Example: A = 0.05 gives -20 dB.
                if (My_Amplitude < 0.000001)
                {
                    Value = -100;
                }
                else
                {
                    Value = 20 * Math.Log((2 * My_Amplitude)) / Math.Log(10);
                    if (Value < -100)
                    {
                        Value = -100;
                    }
                }
                return Value;
            }
            catch
            {
                // Any exception gives -60.
                Value = -60;
                return Value;
            }            
        }
        private void CosineFilterAndFFT_Transform()
        {
            int i;
            int N;
            if (g_fft_cosine == true)
            {
                for (i = 1; i <= g_fft_speed; i++)
                {
                    // The window 1 + sin(2π((i-0.5)/N - 0.25)) equals 1 - cos(2π(i-0.5)/N). It is
                    // near 0 at both ends and near 2 in the middle.
                    g_FFTArray[i] = g_ParsedOutRippleArray[i] * (1 + Math.Sin((((i - 0.5) / g_fft_speed) - 0.25) * 6.28318));
                }
            }
            else
            {
                for (i = 1; i <= g_fft_speed; i++)
                {
                    g_FFTArray[i] = g_ParsedOutRippleArray[i];
                }
            }
            // Transforms the 256 real samples as 128 complex pairs; the loop below then splits
            // that result into the spectrum of the real sequence.
            Four1();
            N = g_fft_speed / 2;
            long j, k, Ii, Jj, Kk, Ll;
            double H1r, H1i, H2r, H2i;
            double wr, wi, wpr, wpi, wtemp, theta;
            // Twiddle angles advance by π/128 through the trigonometric recurrence below instead
            // of calling sin and cos for every bin.
            theta = 3.14159265358979 / N;
            wtemp = Math.Sin(0.5 * theta);
            wpr = -2 * wtemp * wtemp;
            wpi = Math.Sin(theta);
            wr = 1 + wpr;
            wi = wpi;
            Ll = 2 * N + 3;
            for (j = 2; j <= (N / 2); j++)
            {
                k = j + j - 1;
                Ii = 1 + k;
                Jj = Ll - Ii;
                Kk = 1 + Jj;
                H1r = 0.5 * (g_FFTArray[k] + g_FFTArray[Jj]);
                H1i = 0.5 * (g_FFTArray[Ii] - g_FFTArray[Kk]);
                H2r = 0.5 * (g_FFTArray[Ii] + g_FFTArray[Kk]);
                H2i = -0.5 * (g_FFTArray[k] - g_FFTArray[Jj]);
                g_FFTArray[k] = H1r + (wr * H2r) - (wi * H2i);
                g_FFTArray[Ii] = H1i + (wr * H2i) + (wi * H2r);
                g_FFTArray[Jj] = H1r - (wr * H2r) + (wi * H2i);
                g_FFTArray[Kk] = -H1i + (wr * H2i) + (wi * H2r);
                //Recurrence
                wtemp = wr;
                wr = (wr * wpr) - (wi * wpi) + wr;
                wi = (wi * wpr) + (wtemp * wpi) + wi;
            }
            // Index 1 ends up holding DC plus the packed middle term, and index 2 their
            // difference.
            H1r = g_FFTArray[1];
            g_FFTArray[1] = g_FFTArray[1] + g_FFTArray[2];
            g_FFTArray[2] = H1r - g_FFTArray[2];

            // Bin j is the magnitude of the pair at 2j-1 and 2j, for j = 1 to 128.
            for (j = 1; j <= N; j++)
            { g_FreqData[j] = System.Math.Sqrt((g_FFTArray[(j * 2) - 1] * g_FFTArray[(j * 2) - 1]) + (g_FFTArray[j * 2] * g_FFTArray[j * 2])); }

        }
        private void Four1()
        {
            //FFT formula
            int N = g_fft_speed;
            int n, mmax, m, j, istep;
            int i = 1;
            // Bit-reversal reordering: pairs whose indices are bit-reversed images of each other
            // are swapped once, when i > j.
            for (j = 1; j <= (N - 1); j = j + 2)
            {
                if (i > j)
                {
                    double temp = g_FFTArray[i];
                    g_FFTArray[i] = g_FFTArray[j];
                    g_FFTArray[j] = temp;
                    temp = g_FFTArray[i + 1];
                    g_FFTArray[i + 1] = g_FFTArray[j + 1];
                    g_FFTArray[j + 1] = temp;
                }
                m = N >> 1;
                while (m >= 2 && i > m)
                {
                    i = i - m;
                    m = m >> 1;
                }
                i = i + m;
            }
            // Butterfly passes with span mmax = 2, 4, ..., 128. Each pass combines pairs istep
            // apart, using twiddle factors advanced by recurrence.
            mmax = 2;
            while (N > mmax)
            {
                istep = mmax << 1;
                //Trig recurrences
                double wr, wi, wpr, wpi, wtemp, theta;
                double tempr, tempi;
                theta = 6.28318530717959 / mmax;
                wtemp = Math.Sin(0.5 * theta);
                wpr = -2 * wtemp * wtemp;
                wpi = Math.Sin(theta);
                wr = 1;
                wi = 0;
                for (m = 1; m <= (mmax - 1); m = m + 2)
                {
                    for (i = m; i <= N; i = i + istep)
                    {
                        j = i + mmax;
                        tempr = (wr * g_FFTArray[j]) - (wi * g_FFTArray[j + 1]);
                        tempi = (wr * g_FFTArray[j + 1]) + (wi * g_FFTArray[j]);
                        g_FFTArray[j] = g_FFTArray[i] - tempr;
                        g_FFTArray[j + 1] = g_FFTArray[i + 1] - tempi;
                        g_FFTArray[i] = g_FFTArray[i] + tempr;
                        g_FFTArray[i + 1] = g_FFTArray[i + 1] + tempi;
                    }
                    //trig recurrence
                    wtemp = wr;
                    wr = (wr * wpr) - (wi * wpi) + wr;
                    wi = (wi * wpr) + (wtemp * wpi) + wi;
                }
                mmax = istep;
            }
        }
        private void setupEIAJarray()
        {
            int i;
            // Multiplier is 1 for indices 1 to 20, falls in straight segments through 60, is 0
            // from 63 on, and is then shifted up one index so that index 1 and 2 both hold 1.
            for (i = 1; i <= 20; i++)
            {
                g_EIAJ_array[i] = 1;
            }
            g_EIAJ_array[21] = 0.970795;
            g_EIAJ_array[22] = 0.941589;
            g_EIAJ_array[23] = 0.912384;
            g_EIAJ_array[24] = 0.883178;
            g_EIAJ_array[25] = 0.853973;
            g_EIAJ_array[26] = 0.824768;
            g_EIAJ_array[27] = 0.795562;
            g_EIAJ_array[28] = 0.766357;
            g_EIAJ_array[29] = 0.737151;
            g_EIAJ_array[30] = 0.707946;
            g_EIAJ_array[31] = 0.68727;
            g_EIAJ_array[32] = 0.666594;
            g_EIAJ_array[33] = 0.645918;
            g_EIAJ_array[34] = 0.625242;
            g_EIAJ_array[35] = 0.604567;
            g_EIAJ_array[36] = 0.583891;
            g_EIAJ_array[37] = 0.563215;
            g_EIAJ_array[38] = 0.542539;
            g_EIAJ_array[39] = 0.521863;
            g_EIAJ_array[40] = 0.501187;
            g_EIAJ_array[41] = 0.476517;
            g_EIAJ_array[42] = 0.451847;
            g_EIAJ_array[43] = 0.427178;
            g_EIAJ_array[44] = 0.402508;
            g_EIAJ_array[45] = 0.377838;
            g_EIAJ_array[46] = 0.353168;
            g_EIAJ_array[47] = 0.328498;
            g_EIAJ_array[48] = 0.303829;
            g_EIAJ_array[49] = 0.279159;
            g_EIAJ_array[50] = 0.251189;
            g_EIAJ_array[51] = 0.22707;
            g_EIAJ_array[52] = 0.202951;
            g_EIAJ_array[53] = 0.178832;
            g_EIAJ_array[54] = 0.154713;
            g_EIAJ_array[55] = 0.130595;
            g_EIAJ_array[56] = 0.106476;
            g_EIAJ_array[57] = 0.082357;
            g_EIAJ_array[58] = 0.058238;
            g_EIAJ_array[59] = 0.034119;
            g_EIAJ_array[60] = 0.01;
            g_EIAJ_array[61] = 0.005158;
            g_EIAJ_array[62] = 0.000316;
            for (i = 63; i <= 128; i++)
            {
                g_EIAJ_array[i] = 0;
            }
            for (i = 127; i >= 1; i--)
            {
                g_EIAJ_array[i + 1] = g_EIAJ_array[i];
            }
        }

        private void SendMessageToKColorimeter(string strMsg, long Expected, long TimeOut_Sec, eDoAfterKMsgReceived eDoAfterKMsgReceived)
        {
            try
            {
                int x;
                bool TimedOut = false;
                // A blocking call ends continuous measuring, counting and flicker, stops Timer1
                // and clears the averaging buffers before sending anything.
                g_constantMeasuringN5 = false;
                g_MeasuringM6 = false;
                g_Flickering = false;
                Timer1.Enabled = false;
                g_xyindex2 = 0;
                g_xyindex8 = 0;
                g_xyindex32 = 0;
                int i;
                for (i = 0; i <= 1; i++)
                {
                    g_xyAvg2[i, 0] = 0;
                    g_xyAvg2[i, 1] = 0;
                    g_xyAvg2[i, 2] = 0;
                }
                for (i = 0; i <= 7; i++)
                {
                    g_xyAvg8[i, 0] = 0;
                    g_xyAvg8[i, 1] = 0;
                    g_xyAvg8[i, 2] = 0;
                }
                for (i = 0; i <= 31; i++)
                {
                    g_xyAvg32[i, 0] = 0;
                    g_xyAvg32[i, 1] = 0;
                    g_xyAvg32[i, 2] = 0;
                }
                if (CommPort1.IsOpen || g_VirtualMode)
                {
                    // In virtual mode only P0, D7 and N5 are passed to the K10V object. Other
                    // commands are not written, and the wait below runs on whatever readFromK10
                    // returns.
                    if (g_VirtualMode)
                    {
                        if (strMsg == "P0")
                        {
                            g_K10.writeToK10(K10V.Commands.P0, g_CalRGBMatrix);
                        }
                        if (strMsg == "D7")
                        {
                            g_K10.writeToK10(K10V.Commands.D7, g_CalRGBMatrix);
                        }
                        if (strMsg == "N5")
                        {
                            g_K10.writeToK10(K10V.Commands.N5, g_CalRGBMatrix);
                        }
                    }
                    else
                    {
                        // Characters left over from an earlier reply are read and dropped so that
                        // they don't prefix this one.
                        CommPort1.DiscardOutBuffer();
                        CommPort1.ReadExisting();
                        // A carriage return (13) ends every command. Since GetBytes gives one byte
                        // per character, strMsg.Length is the byte count.
                        strMsg += Convert.ToChar(13);
                        CommPort1.Write(GetBytes(strMsg), 0, strMsg.Length);
                    }
                    // The timeout becomes a number of 50 ms polls: 1 s gives 20.
                    TimeOut_Sec = TimeOut_Sec * 20;
                    TimedOut = true;
                    // Up to three passes are made without resending, and the reply keeps
                    // accumulating across them. So N5 with 1 s and 15 expected characters waits up
                    // to 3 s in total.
                    i = 3;
                    g_ReadString = "";
                    while (i > 0)
                    {
                        i--;
                        x = 0;
                        while (x < TimeOut_Sec)
                        {
                            Thread.Sleep(50);
                            if (g_VirtualMode)
                            { g_ReadString = g_ReadString + g_K10.readFromK10(); }
                            else { g_ReadString = g_ReadString + CommPort1.ReadExisting(); }
                            if (g_ReadString.Length < Expected)
                            {
                                x++;
                            }
                            else
                            {
                                // Once enough characters are in, the chosen parser runs.
                                // getCalFile itself sends a nested blocking command, which
                                // finishes before this loop exits.
                                eDoAfterKMsgReceived t;
                                t = eDoAfterKMsgReceived;
                                switch(t)
                                {
                                    case eDoAfterKMsgReceived.eParseAndPrintXYZ:
                                        ParseAndPrintXYZ(g_ReadString);
                                        break;
                                    case eDoAfterKMsgReceived.ePrintStartupString:
                                        PrintStartupString();
                                        break;
                                    case eDoAfterKMsgReceived.eParseAndPrintMeasureCount:
                                        ParseAndPrintMessureCount();
                                        break;
                                    case eDoAfterKMsgReceived.eSetSN:
                                        setSNValues();
                                        break;
                                    case eDoAfterKMsgReceived.eSetCalFileList:
                                        setCalFileList();
                                        break;
                                    case eDoAfterKMsgReceived.eGetCalFile:
                                        getCalFile();
                                        break;
                                    case eDoAfterKMsgReceived.eLoadCalFile:
                                        loadedCalFile();
                                        break;
                                    default:
                                        break;
                                }
                                // Forces both loops to end and records that a reply arrived.
                                x = Convert.ToInt16(TimeOut_Sec);
                                TimedOut = false;
                                i = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Neither an open port nor virtual mode: bit 1 is set, and because TimedOut
                    // stays false there is no timeout bit.
                    g_errorcode = 1 | g_errorcode;
                    g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: The Port must be open";
                }
                if (TimedOut == true)
                {
                    // Bit 2 is set only when all three passes ended short of the expected length.
                    g_errorcode = 2 | g_errorcode;
                    g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: While Receiving data, KClmtr timedout";
                }
            }
            catch
            {
                // An exception during the exchange sets bit 8 instead of propagating.
                g_errorcode = 8 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: While Receiving data, The KClmtr lost connection";
            }
        }

        private void SendMessageToKColorimeter2(string strMsg, long ReplyLenExpected, long TimeOut_Sec, eDoAfterKMsgReceived eDoAfterKMsgReceived, bool TimeOutCheck)
        {
            // Errors are cleared before each non-blocking send, so they only reflect this
            // exchange.
            g_errorcode = 0;
            g_errorstring = "";
            if (CommPort1.IsOpen || g_VirtualMode)
            {
                if (g_VirtualMode)
                {
                    // Virtual mode only passes N5 on. Flicker's T2 is never written to the K10V
                    // object.
                    if (strMsg == "N5")
                    {
                        g_K10.writeToK10(K10V.Commands.N5, g_CalRGBMatrix);
                    }
                }
                else
                {
                    CommPort1.DiscardOutBuffer();
                    CommPort1.ReadExisting();
                    strMsg += Convert.ToChar(13);
                    CommPort1.Write(GetBytes(strMsg), 0, strMsg.Length);
                }
                g_ReadString = "";
                // The reply length and tick count are stored for OnTimedEvent, which does the
                // actual waiting.
                g_expected =Convert.ToInt16 (ReplyLenExpected);
                g_TimeOut_Sec = 20 * Convert.ToInt16(TimeOut_Sec);
                g_DoAfterKMsgReceived = eDoAfterKMsgReceived;
                Timer1.Enabled = true;
                Timer1.Interval = 50;
                // With true the timer may restart the wait up to 3 times; with false the budget
                // left over is kept.
                if (TimeOutCheck) { g_TimeOutCheck = 3; }
            }
            else
            {
                g_errorcode = 1 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: The Port must be open";
            }
        }

        private void OnTimedEvent(object sender, EventArgs e)
        {
            try
            {
                // One call per 50 ms tick. The counter reaching zero means the current wait has
                // expired.
                g_TimeOut_Sec--;
                if (CommPort1.IsOpen || g_VirtualMode)
                {
                    if (g_TimeOut_Sec <= 0)
                    {
                        // While retries remain, N5 and M6 are sent again, this time without
                        // renewing the budget. Flicker sends nothing new; it only clears the input
                        // and waits another 40 ticks.
                        if (g_TimeOutCheck > 0)
                        {
                            g_TimeOutCheck = g_TimeOutCheck - 1;
                            if (g_constantMeasuringN5)
                            {
                                SendMessageToKColorimeter2("N5", 15, 1, eDoAfterKMsgReceived.eParseAndPrintXYZ, false);
                            }
                            else if (g_constantMeasuringM6)
                            {
                                SendMessageToKColorimeter2("M6", 20, 2, eDoAfterKMsgReceived.eParseAndPrintMeasureCount, false);
                            }
                            else if (g_Flickering)
                            {
                                CommPort1.DiscardOutBuffer();
                                g_ReadString = "";
                                CommPort1.ReadExisting();
                                g_TimeOut_Sec = 40; g_expected = (32 * 3);
                                g_DoAfterKMsgReceived = eDoAfterKMsgReceived.eParseAndPrintFFT;
                                Timer1.Enabled = true;
                            }
                        }
                        else
                        {
                            // With no retries left the timer stops, and the timeout goes into the
                            // measurement result rather than into g_errorcode.
                            Timer1.Enabled = false;
                            g_xyl.errorcode = 2 | g_errorcode;
                            g_xyl.errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: While Receiving data, KClmtr timedout";
                        }
                        return;
                    }
                    // A virtual device's reply replaces g_ReadString, while serial input is
                    // appended until the expected length is reached.
                    if (g_VirtualMode)
                    {
                        g_ReadString = g_K10.readFromK10();
                    }
                    else
                    {
                        g_ReadString = g_ReadString + CommPort1.ReadExisting();
                    }
                    if (g_ReadString.Length < g_expected)
                    {
                        return;
                    }
                    // Every complete flicker reply is also appended to g_fft_string.
                    if (g_Flickering)
                    {
                        g_fft_string = g_fft_string + g_ReadString;
                    }
              	    // The mode flag is checked again. A reply arriving after its mode was turned
              	    // off only clears the matching ready flag.
              	    switch (g_DoAfterKMsgReceived)
                    {
                      case eDoAfterKMsgReceived.eParseAndPrintXYZ:
             		    if (g_constantMeasuringN5)
                        {
                            ParseAndPrintXYZ(g_ReadString);
                        }
                        else
                        {
                            g_xyl.readyflag = false;
                        }
                      break;
                      case eDoAfterKMsgReceived.eParseAndPrintMeasureCount:
                        if (g_constantMeasuringM6)
                        {
                            ParseAndPrintMessureCount();
                        }
                        else
                        {
                            g_CountReturn.readyflag = false;
                        }
                        break;
                      case eDoAfterKMsgReceived.eParseAndPrintFFT:
                            if (g_Flickering)
                            {
                                ParseAndPrintFFT();
                            }
                            else
                            {
                                g_Flicker.readyflag = false;
                            }
                      break;
                      default:
                        break;
                      
                    }
                }
                else
                {
                    g_errorcode = 1 | g_errorcode;
                    g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: The Port must be open";
                }
            }
            catch 
            {
                // An exception stops the timer and sets bit 8.
                Timer1.Enabled = false;
                g_errorcode = 8 | g_errorcode;
                g_errorstring = g_errorstring + Environment.NewLine + Environment.NewLine + "Err: While Receiving data, The KClmtr lost connection";

            }
        }
        private byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[256];
            // Windows-1252 maps each character to one byte, matching the port encoding, so the
            // returned array has one entry per string character.
            bytes = System.Text.Encoding.GetEncoding("Windows-1252").GetBytes(str);
            return bytes;
        }
        private void setSNValues()
        {
            // Model is the 7 characters at offset 2, trimmed. The serial number is the 9
            // characters at offset 9 of the trimmed reply.
            g_Model = g_ReadString.Substring(2, 7).Trim();
            g_SN = g_ReadString.Trim().Substring(9, 9).Trim();
        }
        private void getKInfo()
        {
            // P0 expects 21 characters. Only a model starting with "K-" leads on to the file list.
            SendMessageToKColorimeter("P0", 21, 1, eDoAfterKMsgReceived.eSetSN);
            if (g_Model.Length > 2)
            {
                if (g_Model.Substring(0, 2) == "K-")
                {
                    // D7 expects 20*96 + 5 = 1925 characters within 6 s, and the reply fills
                    // g_CalFileList.
                    SendMessageToKColorimeter("D7", 20 * 96 + 5, 6, eDoAfterKMsgReceived.eSetCalFileList);
                    // Assigning the property to itself runs loadCalFile with the current id. After
                    // a ClosePort that id is 0, which loads the factory values.
                    CalFileID = CalFileID; 
                }
            }
        }
        public void KHookUp()
        {
            try
            {
                
                // Serial mode: the port is closed if open, then opened only if its name appears in
                // the system's port list.
                if (g_VirtualMode == false)
                {
                    string[] Ports;
                    Ports = SerialPort.GetPortNames();
                    if (CommPort1.IsOpen)
                    {
                        // ClosePort clears g_Retry, so it is set again to keep the second attempt
                        // marked.
                        if (g_Retry)
                        {
                            ClosePort(false);
                            g_Retry = true;
                        }
                        else
                        {
                            ClosePort(false);
                        }
                    }
                    foreach (string str in Ports)
                    {
                        if (str == CommPort1.PortName)
                        {
                            CommPort1.Encoding = System.Text.Encoding.GetEncoding("Windows-1252");
                            CommPort1.Open();
                        }
                    }
                }
                if (CommPort1.IsOpen || g_VirtualMode)
                {                    
                    getKInfo();
                    // First attempt: a model that is too short or doesn't start with "K-" triggers
                    // one more KHookUp, which closes and reopens the port.
                    if (g_Retry == false)
                    {
                        if (g_Model.Length > 2)
                        {
                            if (g_Model.Substring(0, 2) != "K-")
                            {
                                g_Retry = true;
                                KHookUp();
                                return;
                            }
                            else
                            {
                                // Removing the handler before adding it keeps a repeated KHookUp
                                // from attaching OnTimedEvent twice.
                                Timer1.Tick -= OnTimedEvent; Timer1.Tick += OnTimedEvent;
                            }
                        }
                        else
                        {
                            g_Retry = true;
                            KHookUp();
                            return;
                        }
                    }
                    else
                    {
                        if (g_Model.Length > 2)
                        {
                            // On the second attempt a wrong or missing model closes the port and
                            // resets its name to COM0, so no third attempt follows.
                            if (g_Model.Substring(0, 2) != "K-")
                            {
                                ClosePort(true);
                            }
                            else
                            {
                                Timer1.Tick -= OnTimedEvent; Timer1.Tick += OnTimedEvent;
                            }
                        }
                        else
                        {
                            ClosePort(true);
                        }
                    }
                    
                }
                else
                {
                    // The port could not be opened: the retry marker and FFT options are reset.
                    g_Retry = false;
                    FFT_UseCosine = true;
                    FFT_UseRollOff = false;
                    FFT_UseSmoothing = false;
                }
            }
            catch
            {
            }
        }

        public void ClosePort(bool ResetThePortName)
        {            
            if (CommPort1.IsOpen )
            {
                CommPort1.Close();
            }
            if (ResetThePortName == true)
            {
                CommPort1.PortName = "COM0";
            }
            // Clears every file-list slot from 1 to 96.
            for (int i = 1; i <= 96; i++)
            {
                g_CalFileList[i].id = 0;
                g_CalFileList[i].name = "";
            }
            g_Retry = false;
            // StopFlicker sends a blocking N5. With the port already closed that records bit 1,
            // which the reset further down clears.
            StopFlicker();
            g_MeasuringN5 = false;
            g_CalFileName = "";
            g_CalFileID = 0;
            g_SN = "";
            g_Model = "";
            g_Calindex = 0;
            g_errorstring = " ";
            g_errorcode = 0;
		
            g_xyl.x = 0;
            g_xyl.y = 0;
            g_xyl.l = 0;
            g_xyl.readyflag = false;
            g_xyl.bigx = 0;
            g_xyl.bigy = 0;
            g_xyl.bigz = 0;
            g_xyl.r = 0;
            g_xyl.g = 0;
            g_xyl.b = 0;
		
            g_xyl.u =0;
            g_xyl.v = 0;
            g_xyl.l = 0;
            g_xyl.l = 0;
            g_xyl.nm = 0;
            g_xyl.du = 0;
            g_xyl.x = 0;
            g_xyl.y = 0;
            // Custom and file whites are both zeroed. g_UseCoustomWhiteSpect is not touched here.
            g_WhiteSpect.x = 0;
            g_WhiteSpect.y = 0;
            g_WhiteSpect.l = 0;
            g_WhiteSpect.z = 0;
            g_WhiteSpect.xy = 0;
            g_defultWhiteSpect.x = 0;
            g_defultWhiteSpect.y = 0;
            g_defultWhiteSpect.l = 0;
            g_defultWhiteSpect.z = 0;
            g_defultWhiteSpect.xy = 0;
            // Both matrices are zeroed, so readings taken before a new file is loaded give zero r,
            // g and b.
            for (int i = 0; i <= 2; i++)
            {
                for (int j = 0; j <= 2; j++)
                    {
                        g_CalMatrix[i, j] = 0;                        
                        g_CalRGBMatrix[i, j] = 0;                        
                    }

            }
        }
        public string getAvailablePortsList()
        {
            String[] Ports;
            Ports = SerialPort.GetPortNames();
            string temp = "";
            // Each port name is prefixed with two spaces and added to one string.
            foreach (String str in Ports)
            {
                temp = temp + "  " + str;
            }
            return temp;
        }

        /// <summary>
        /// Selects the parser run once a reply is complete. eNothing leaves the reply in
        /// g_ReadString for the caller, and eParseAndPrintFFT is handled only by OnTimedEvent.
        /// </summary>
        private enum eDoAfterKMsgReceived
        {
            eNothing,
            eSetSN,
            eSetCalFileList,
            eGetCalFile,
            eLoadCalFile,
            ePrintStartupString,
            eParseAndPrintXYZ,
            eParseAndPrintMeasureCount,
            eParseAndPrintFFT
        }
    }
}
