/*
 * Adds a partner id and an external client id to the client settings.
 */
namespace jalvoLio
{
    public interface IPartnerConfiguration : IClientConfiguration
    {
        string PartnerId { get; }

        string ExternalClientId { get; }
    }
}
