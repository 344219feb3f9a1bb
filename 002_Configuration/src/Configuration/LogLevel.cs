/*
 * Lists log levels from None to Verbose, ascending, as codes 30000 to 30004.
 */
namespace jalvoLio
{
    public enum LogLevel
    {
        None = 30000,
        Error = 30001,
        Warning = 30002,
        Debug = 30003,
        Verbose = 30004
    }
}
