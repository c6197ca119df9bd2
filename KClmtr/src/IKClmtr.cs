/*
 * Declares the K colorimeter driver that callers code against: opening and closing the port,
 * choosing a calibration file, taking XYZ readings, building matrices from a reference and an
 * instrument wrgb pair, capturing and recalling black levels, and running flicker measurements
 * with FFT options.
 */
namespace KClmtr
{
    /// <summary>
    /// The public surface of the K colorimeter driver (KClmtrClass).
    /// </summary>
    public interface IKClmtr
    {
        int KPort { get; set; }
        bool isPortOpen { get; }
        string SN { get; }
        string Model { get; }
        bool AimingLights { set; }
        string CalFileName { get; set; }
        int CalFileID { get; set; }
        double[,] CalMatrix { get; }
        double[] CalMatrixVS6 { get; }
        double[,] CalRGBMatrix { get; }
        double[] CalRGBMatrixVS6 { get; }
        whitespect WhiteSpect { get; set; }
        string CalFileList { get; }
        /// <summary>
        /// The Flicker struct notes that these FFT setters clear its readyflag, even before any
        /// flicker was taken.
        /// </summary>
        bool FFT_UseCosine { get; set; }
        bool FFT_UseSmoothing { get; set; }
        bool FFT_UseRollOff { get; set; }
        K10V virtualMode { get; set; }
        bool Measure { get; set; }

        Measurement getMeasurement();
        Measurement getNextMeasurement();
        CorrectedCoefficient getCoefficientTestMatrix(wrgb Reference, wrgb Kclmtr);
        CorrectedCoefficientVS6 getCoefficientTestMatrixVS6(wrgb Reference, wrgb Kclmtr);
        int deleteCalFile(int CalFileID);
        int storeMatrices(int ID, string Name, wrgb Reference, wrgb Kclmtr, whitespect whitespect);
        BlackMatrix captureBlackLevel();
        BlackMatrix recallFlashMatrix();
        BlackMatrix recallRAMMatrix();
        BlackMatrix recallCoefficientMatrix();
        string StartFlicker();
        Flicker getFlicker();
        /// <summary>
        /// Returns the same data as getFlicker, with the 3x2 peak arrays flattened row by row into
        /// six values.
        /// </summary>
        FlickerVS6 getFlickerVS6();
        void StopFlicker();
        void KHookUp();
        void ClosePort(bool ResetThePortName);
        string getAvailablePortsList();
    }
}
