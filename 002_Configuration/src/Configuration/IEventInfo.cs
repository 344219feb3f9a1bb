/*
 * Describes the labels attached to one event at two levels: one shared set of name-value labels,
 * and a separate label set for each publisher id. Publishers can be added, removed or tested for
 * membership on their own. Each label set offers single-label get, set, contains and remove, a
 * remove-all, and reading or replacing the whole dictionary.
 */
using System.Collections.Generic;

namespace jalvoLio
{
    public interface IEventInfo
    {
        #region Labels

        bool ContainsPublisher(string publisherId);

        void SetPublisher(string publisherId);

        void RemovePublisher(string publisherId);

        string GetLabel(string labelName);

        bool ContainsLabel(string labelName);

        void SetLabel(string labelName, string labelValue);

        void RemoveLabel(string labelName);

        void RemoveAllLabels();

        IReadOnlyDictionary<string, string> GetLabels();

        void SetLabels(IReadOnlyDictionary<string, string> labels);

        #endregion

        #region Publisher labels

        string GetPublisherLabel(string publisherId, string labelName);

        bool ContainsPublisherLabel(string publisherId, string labelName);

        void SetPublisherLabel(string publisherId, string labelName, string labelValue);

        void RemovePublisherLabel(string publisherId, string labelName);

        void RemoveAllPublisherLabels(string publisherId);

        IReadOnlyDictionary<string, string> GetPublisherLabels(string publisherId);

        void SetPublisherLabels(string publisherId, IReadOnlyDictionary<string, string> labels);

        #endregion
    }
}
