namespace MonitorNetwork
{
    /// <summary>
    /// Results of the VMC wrappers (ControlVmcCommand). NOERR is 32, the same success value as
    /// VmcCommand.NO_ERROR, because callers test getModelName against 32.
    /// </summary>
    public enum err_code
    {
        NOERR = 32,
        PARAM_OUTRANGE,     // argument rejected before anything is sent
        ERR_OTHER,          // no reply, or a reply without a value
    }
}
