/*
 * Full user collection that extends the list item with a nullable client ID, its recipe summaries,
 * a server timestamp, upload and delete sync flags, a vanity reference and a creation time.
 */
using System;
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface IUserCollection : IUserCollectionListItem
    {
        int? ClientId { get; set; }

        List<IRecipeSummary> Recipes { get; set; }

        string ServerLastUpdatedTimestamp { get; set; }
        bool SyncClientPendingUpload { get; set; }
        bool SyncPendingServerDelete { get; set; }

        string VanityRef { get; set; }

        DateTime Created { get; set; }
    }
}
