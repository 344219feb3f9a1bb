/*
 * A SQLite row under an auto-incremented key that links a recipe id to a user collection's client
 * id, with flags marking a pending add or server delete.
 */
using SQLite;
using Newtonsoft.Json;

namespace GalmeDor.Models
{
    public class UserCollectionRecipe
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int UniqueId { get; set; }
        public int UserCollectionClientId { get; set; }
        public int RecipeId { get; set; }

        public bool SyncClientPendingAdd { get; set; }

        public bool SyncPendingServerDelete { get; set; }
    }
}
