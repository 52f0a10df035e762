namespace UpdateManager.Services.Devices
{
    /// <summary>
    /// The outcome of a component update. The components name a successful update in several
    /// ways; all of them are the one value Success that the update flow checks.
    /// </summary>
    public enum UpdateResultStatus
    {
        NotStarted,
        Success,
        Succeed = Success,
        Successful = Success,
        Passed = Success,
        Ok = Success,
        Failed,
        OblatraFailure,
        TDeviceFailure,
        DriverMissing
    }
}
