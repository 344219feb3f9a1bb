/*
 * Adds a publisher id, secret and unique device id to the client settings.
 */
namespace jalvoLio
{
    public interface IPublisherConfiguration : IClientConfiguration
    {
        string PublisherId { get; }

        string PublisherSecret { get; }

        string PublisherUniqueDeviceId { get; }
    }
}
