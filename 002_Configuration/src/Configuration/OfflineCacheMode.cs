/*
 * Lists the offline cache modes as fixed codes 20101 to 20104.
 */
namespace jalvoLio
{
    public enum OfflineCacheMode
    {
        Enabled = 20101,
        ManualFlush = 20102,
        Lan = 20103,
        Disabled = 20104
    }
}
