namespace MonitorNetwork
{
    /// <summary>
    /// Outcome of a command exchange as the adjustment code sees it: ACK is the same 32 that every
    /// exec* call returns on success (VmcCommand.NO_ERROR), NCK the 33 of a send failure.
    /// </summary>
    public class ResultParser
    {
        public const int ACK = 32;
        public const int NCK = 33;
    }
}
