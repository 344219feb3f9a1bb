/*
 * Describes a combined configuration that gathers several client configurations. AddClient accepts
 * any IClientConfiguration, and partner and publisher entries are exposed as arrays or fetched one
 * at a time by id. Unlike IClientConfiguration, it lets callers set the live transmission mode,
 * offline cache mode, label order, application name, application version and keep-alive flag.
 * Start labels get the same full set of get, set, contains, remove and remove-all members as
 * persistent labels. Enabled reports the on/off state, and Disable is the only member here that
 * changes it.
 */
using System.Collections.Generic;

namespace jalvoLio
{
    public interface IConfiguration
    {
        #region Public properties

        LiveTransmissionMode LiveTransmissionMode { get; set; }

        OfflineCacheMode OfflineCacheMode { get; set; }

        int CacheMaxMeasurements { get; }

        int CacheMaxBatchFiles { get; }

        int CacheMaxFlushesInARow { get; }

        int CacheMinutesToRetry { get; }

        int CacheMeasurementExpiry { get; }

        int CacheFlushingInterval { get; }

        PartnerConfiguration[] PartnerConfigurations { get; }

        PublisherConfiguration[] PublisherConfigurations { get; }

        int UsagePropertiesAutoUpdateInterval { get; }

        string[] LabelOrder { get; set; }

        string LiveEndpointUrl { get; }

        string OfflineFlushEndpointUrl { get; }

        string ApplicationName { get; set; }

        string ApplicationVersion { get; set; }

        bool KeepAliveMeasurement { get; set; }

        bool SecureTransmission { get; }

        bool HttpRedirectCaching { get; }

        UsagePropertiesAutoUpdateMode UsagePropertiesAutoUpdateMode { get; }

        bool UncaughtExceptionTracking { get; }

        bool Enabled { get; }

        #endregion

        #region Public methods

        void Disable();

        string GetPersistentLabel(string labelName);

        void SetPersistentLabel(string labelName, string labelValue);

        bool ContainsPersistentLabel(string labelName);

        void RemovePersistentLabel(string labelName);

        void RemoveAllPersistentLabels();

        IReadOnlyDictionary<string, string> PersistentLabels { get; set; }

        string GetStartLabel(string labelName);

        void SetStartLabel(string labelName, string labelValue);

        bool ContainsStartLabel(string labelName);

        void RemoveStartLabel(string labelName);

        void RemoveAllStartLabels();

        IReadOnlyDictionary<string, string> StartLabels { get; set; }

        void AddClient(IClientConfiguration clientConfiguration);

        PartnerConfiguration GetPartnerConfiguration(string partnerId);

        PublisherConfiguration GetPublisherConfiguration(string publisherId);

        event System.EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        #endregion
    }
}
