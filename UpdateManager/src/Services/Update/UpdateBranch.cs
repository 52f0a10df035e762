namespace UpdateManager.Services.Update
{
    /// <summary>
    /// The branch of program and firmware releases the update service is asked for.
    /// </summary>
    public enum UpdateBranch
    {
        Release,
        Beta
    }
}
