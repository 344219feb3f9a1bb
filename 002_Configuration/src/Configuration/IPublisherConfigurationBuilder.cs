/*
 * Fluent builder for a publisher configuration with the same chained shape as the partner builder:
 * every setter returns IPublisherConfigurationBuilder and Build returns IPublisherConfiguration.
 * In place of the partner fields, it takes PublisherId and PublisherSecret. Labels are passed as
 * read-only dictionaries and the label order as a string array. Numeric limits are plain ints,
 * with units named only by the parameters (minutes, days, seconds), so the builder interface
 * itself states no range or default for them.
 */
using System.Collections.Generic;

namespace jalvoLio
{
    public interface IPublisherConfigurationBuilder
    {
        IPublisherConfigurationBuilder LiveEndpointUrl(string liveEndpointUrl);

        IPublisherConfigurationBuilder OfflineFlushEndpointUrl(string offlineFlushEndpointUrl);

        IPublisherConfigurationBuilder LiveTransmissionMode(LiveTransmissionMode mode);

        IPublisherConfigurationBuilder OfflineCacheMode(OfflineCacheMode mode);

        IPublisherConfigurationBuilder PersistentLabels(IReadOnlyDictionary<string, string> labels);

        IPublisherConfigurationBuilder StartLabels(IReadOnlyDictionary<string, string> labels);

        IPublisherConfigurationBuilder LabelOrder(string[] labelOrder);

        IPublisherConfigurationBuilder ApplicationName(string appName);

        IPublisherConfigurationBuilder ApplicationVersion(string appVersion);

        IPublisherConfigurationBuilder UsagePropertiesAutoUpdateMode(UsagePropertiesAutoUpdateMode usagePropertiesAutoUpdateMode);

        IPublisherConfigurationBuilder UsagePropertiesAutoUpdateInterval(int interval);

        IPublisherConfigurationBuilder CacheMaxMeasurements(int max);

        IPublisherConfigurationBuilder CacheMaxBatchFiles(int max);

        IPublisherConfigurationBuilder CacheMaxFlushesInARow(int max);

        IPublisherConfigurationBuilder CacheMinutesToRetry(int minutes);

        IPublisherConfigurationBuilder CacheMeasurementExpiry(int days);

        IPublisherConfigurationBuilder CacheFlushingInterval(int seconds);

        IPublisherConfigurationBuilder KeepAliveMeasurement(bool enabled);

        IPublisherConfigurationBuilder SecureTransmission(bool secureTransmission);

        IPublisherConfigurationBuilder HttpRedirectCachingEnabled(bool enable);

        IPublisherConfigurationBuilder UncaughtExceptionTracking(bool enabled);

        IPublisherConfigurationBuilder PublisherId(string publisherId);

        IPublisherConfigurationBuilder PublisherSecret(string publisherSecret);

        IPublisherConfiguration Build();
    }
}
