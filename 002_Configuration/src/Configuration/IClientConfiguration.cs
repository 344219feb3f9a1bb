/*
 * Describes the settings of one client as read-only properties: endpoint URLs, transmission and
 * cache modes, cache limits, label order, usage-property updating and exception tracking.
 * Persistent labels are the only part this interface can change. They are changed one name at a
 * time through the set, get, remove and contains methods, or all at once by assigning the
 * PersistentLabels dictionary. Start labels can only be read or tested. ConfigurationChanged lets
 * listeners hear about changes.
 */
using System.Collections.Generic;

namespace jalvoLio
{
    public interface IClientConfiguration
    {
        bool KeepAliveMeasurement { get; }

        bool SecureTransmission { get; }

        bool HttpRedirectCaching { get; }

        string ApplicationName { get; }

        string ApplicationVersion { get; }

        string LiveEndpointUrl { get; }

        string OfflineFlushEndpointUrl { get; }

        LiveTransmissionMode LiveTransmissionMode { get; }

        OfflineCacheMode OfflineCacheMode { get; }

        string[] LabelOrder { get; }

        UsagePropertiesAutoUpdateMode UsagePropertiesAutoUpdateMode { get; }

        int UsagePropertiesAutoUpdateInterval { get; }

        int CacheMaxMeasurements { get; }

        int CacheMaxBatchFiles { get; }

        int CacheMaxFlushesInARow { get; }

        int CacheMinutesToRetry { get; }

        int CacheMeasurementExpiry { get; }

        int CacheFlushingInterval { get; }

        bool UncaughtExceptionTracking { get; }

        void SetPersistentLabel(string labelName, string labelValue);

        void RemovePersistentLabel(string labelName);

        void RemoveAllPersistentLabels();

        string GetPersistentLabel(string labelName);

        bool ContainsPersistentLabel(string labelName);

        bool ContainsStartLabel(string labelName);

        IReadOnlyDictionary<string, string> PersistentLabels { get; set; }

        IReadOnlyDictionary<string, string> StartLabels { get; }

        event System.EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;
    }
}
