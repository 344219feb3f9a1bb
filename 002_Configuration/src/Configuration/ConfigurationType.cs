/*
 * Gives each kind of configuration change a fixed int code. The codes run consecutively from 20300
 * to 20307.
 */
namespace jalvoLio
{
    public enum ConfigurationType
    {
        PersistentLabels = 20300,
        Partner = 20301,
        Publisher = 20302,
        KeepAlive = 20303,
        LiveTransmissionMode = 20304,
        OfflineCacheMode = 20305,
        Disable = 20306,
        Start = 20307
    }
}
