/*
 * Fluent builder for a partner configuration: each setter returns the builder, so calls can be
 * chained, and Build produces the IPartnerConfiguration. The setters cover every property of
 * IClientConfiguration plus PartnerId and ExternalClientId. They also accept start labels, which
 * the built configuration exposes only for reading. The cache parameters are named for their
 * units: minutes for the retry delay, days for measurement expiry and seconds for the flushing
 * interval. HttpRedirectCachingEnabled is the one setter whose name differs from its property,
 * HttpRedirectCaching.
 */
using System.Collections.Generic;

namespace jalvoLio
{
    public interface IPartnerConfigurationBuilder
    {
        IPartnerConfigurationBuilder LiveEndpointUrl(string liveEndpointUrl);

        IPartnerConfigurationBuilder OfflineFlushEndpointUrl(string offlineFlushEndpointUrl);

        IPartnerConfigurationBuilder LiveTransmissionMode(LiveTransmissionMode mode);

        IPartnerConfigurationBuilder OfflineCacheMode(OfflineCacheMode mode);

        IPartnerConfigurationBuilder PersistentLabels(IReadOnlyDictionary<string, string> labels);

        IPartnerConfigurationBuilder StartLabels(IReadOnlyDictionary<string, string> labels);

        IPartnerConfigurationBuilder LabelOrder(string[] labelOrder);

        IPartnerConfigurationBuilder ApplicationName(string appName);

        IPartnerConfigurationBuilder ApplicationVersion(string appVersion);

        IPartnerConfigurationBuilder UsagePropertiesAutoUpdateMode(UsagePropertiesAutoUpdateMode usagePropertiesAutoUpdateMode);

        IPartnerConfigurationBuilder UsagePropertiesAutoUpdateInterval(int interval);

        IPartnerConfigurationBuilder CacheMaxMeasurements(int max);

        IPartnerConfigurationBuilder CacheMaxBatchFiles(int max);

        IPartnerConfigurationBuilder CacheMaxFlushesInARow(int max);

        IPartnerConfigurationBuilder CacheMinutesToRetry(int minutes);

        IPartnerConfigurationBuilder CacheMeasurementExpiry(int days);

        IPartnerConfigurationBuilder CacheFlushingInterval(int seconds);

        IPartnerConfigurationBuilder KeepAliveMeasurement(bool enabled);

        IPartnerConfigurationBuilder SecureTransmission(bool secureTransmission);

        IPartnerConfigurationBuilder HttpRedirectCachingEnabled(bool enable);

        IPartnerConfigurationBuilder UncaughtExceptionTracking(bool enabled);

        IPartnerConfigurationBuilder PartnerId(string partnerId);

        IPartnerConfigurationBuilder ExternalClientId(string externalClientId);

        IPartnerConfiguration Build();
    }
}
