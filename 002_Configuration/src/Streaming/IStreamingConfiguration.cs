/*
 * A fluent builder, whose setters return the builder for chaining, produces a configuration
 * through Build; the built interface exposes only the clock-jump flag.
 */
namespace jalvoLio.Streaming
{
    public interface IStreamingConfiguration
    {
        bool SystemClockJumpDetection { get; }
    }

    public interface IStreamingConfigurationBuilder
    {        
        IStreamingConfigurationBuilder RestrictedPublishersList(string[] value);

        IStreamingConfigurationBuilder SystemClockJumpDetection(bool value);

        IStreamingConfiguration Build();
    }
}
