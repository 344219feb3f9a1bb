/*
 * Lists the live transmission modes as fixed codes 20001 to 20003.
 */
namespace jalvoLio
{
    public enum LiveTransmissionMode
    {
        Standard = 20001,
        Lan = 20002,
        Cache = 20003
    }
}
