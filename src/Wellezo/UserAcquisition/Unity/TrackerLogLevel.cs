/*
 * Tracker log severities, rising from Verbose at 1 to Assert at 6.
 */
namespace Wellezo.UserAcquisition.Unity
{
    /// <summary>
    /// Log levels.
    /// </summary>
    public enum TrackerLogLevel
    {
        Verbose = 1,
        Debug = 2,
        Info = 3,
        Warning = 4,
        Error = 5,
        Assert = 6
    }
}
