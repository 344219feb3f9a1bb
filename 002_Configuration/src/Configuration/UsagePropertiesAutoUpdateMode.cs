/*
 * Lists when usage properties update automatically, as codes 20500 to 20502.
 */
namespace jalvoLio
{
    public enum UsagePropertiesAutoUpdateMode
    {
        ForegroundOnly = 20500,
        ForegroundAndBackground = 20501,
        Disabled = 20502
    }
}
