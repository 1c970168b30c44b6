/// <summary>
/// Struct to check the version of the client during start
/// </summary>
public struct VersionInfo
{
    /// <summary>
    /// A plain float, so versions compare numerically rather than as dotted strings.
    /// </summary>
    public float version;
    public bool forceUpdate;
    public string whatsNew;
}
