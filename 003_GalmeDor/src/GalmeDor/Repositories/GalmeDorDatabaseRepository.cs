/*
 * Opens a SQLite database file in the app data folder, creating it on first use. It exposes
 * generic inserts, updates, deletes and table reads in both synchronous and async forms, plus an
 * FTS4 index for searching saved recipes. The constructor creates the tables on a synchronous
 * connection and then opens a second, async connection to the same file. Both connections stay in
 * use, and the sync one also supplies the table mappings for the async deletes. Writes pick their
 * table from the object's runtime type via TableOf, while reads use the type argument. The search
 * index is separate from RecipeSummary, so entries are added and removed only through its own
 * methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Models;
using SQLite;

namespace GalmeDor.Repositories
{
    // The app's local SQLite database (galmedor.db3 in the app data folder): saved recipes, user collections and
    // their recipes, recent recipes, the log, and a full-text index over the saved recipes.
    public class GalmeDorDatabaseRepository : IGalmeDorDatabaseRepository
    {
        public const string DatabaseFileName = "galmedor.db3";

        /// <summary>
        /// The only types that get tables here, and the ones TableOf looks for. CreateTable runs
        /// for each at construction and leaves existing rows in place.
        /// </summary>
        private static readonly Type[] Tables = { typeof(RecipeSummary), typeof(UserCollection), typeof(UserCollectionRecipe), typeof(RecentRecipe), typeof(Log) };

        private SQLiteAsyncConnection _asyncConnection { get; }
        private SQLiteConnection _connection { get; }

        public GalmeDorDatabaseRepository()
        {
            var path = Path.Combine(FileRepository.AppDataFolder, DatabaseFileName);

            _connection = new SQLiteConnection(path);
            foreach (var table in Tables)
            {
                _connection.CreateTable(table);
            }
            // The FTS4 table has no mapped class, so it is only reached with raw SQL; its docid
            // holds the recipe Id.
            _connection.Execute("CREATE VIRTUAL TABLE IF NOT EXISTS RecipeSearchIndex USING fts4(Name, Description)");

            // Opened only after the synchronous connection has created every table.
            _asyncConnection = new SQLiteAsyncConnection(path);
        }

        // Callers pass interfaces (e.g. UpdateAsync<IRecipeSummary>), so rows go to the table of the object's runtime type,
        // or of the nearest base class that has one (a RecipeDetail is saved as its RecipeSummary).
        private static Type TableOf(object data)
        {
            var type = data.GetType();
            while (type.BaseType != null && !Tables.Contains(type))
            {
                type = type.BaseType;
            }
            // When neither the type nor any base class is listed, the runtime type is used as it
            // is.
            return Tables.Contains(type) ? type : data.GetType();
        }

        public async Task<T> InsertAsync<T>(T data)
        {
            // Passing the table type makes sqlite-net use that table's mapping rather than T's,
            // because T may be an interface.
            await _asyncConnection.InsertAsync(data, TableOf(data));
            return data;
        }

        public async Task<T> UpdateAsync<T>(T data)
        {
            await _asyncConnection.UpdateAsync(data, TableOf(data));
            return data;
        }

        public async Task<T> DeleteAsync<T>(T data)
        {
            // Deletes go by primary key only. The mapping comes from the sync connection and the
            // key value is read from the object, so its other fields play no part.
            var map = _connection.GetMapping(TableOf(data));
            await _asyncConnection.DeleteAsync(map.PK.GetValue(data), map);
            return data;
        }

        public async Task<List<T>> GetTableAsync<T>() where T : new()
        {
            // Reads take the table from T, so T must be a concrete mapped class with a
            // parameterless constructor, not an interface.
            return await _asyncConnection.Table<T>().ToListAsync();
        }

        public async Task<List<T>> GetTableAsync<T>(Expression<Func<T, bool>> whereClause) where T : new()
        {
            // sqlite-net translates the expression into a SQL WHERE clause.
            return await _asyncConnection.Table<T>().Where(whereClause).ToListAsync();
        }

        public T Insert<T>(T data)
        {
            _connection.Insert(data, TableOf(data));
            return data;
        }

        public T Update<T>(T data)
        {
            _connection.Update(data, TableOf(data));
            return data;
        }

        public T Delete<T>(T data)
        {
            var map = _connection.GetMapping(TableOf(data));
            // Same key-only delete as DeleteAsync, on the synchronous connection.
            _connection.Delete(map.PK.GetValue(data), map);
            return data;
        }

        public List<T> GetTable<T>() where T : new()
        {
            return _connection.Table<T>().ToList();
        }

        public List<T> GetTable<T>(Expression<Func<T, bool>> whereClause) where T : new()
        {
            return _connection.Table<T>().Where(whereClause).ToList();
        }

        // Empties the signed-in user's data (the log stays).
        public async Task Clear()
        {
            await _asyncConnection.DeleteAllAsync<RecipeSummary>();
            await _asyncConnection.DeleteAllAsync<UserCollection>();
            await _asyncConnection.DeleteAllAsync<UserCollectionRecipe>();
            await _asyncConnection.DeleteAllAsync<RecentRecipe>();
            // The index is emptied together with the recipes so that search returns no recipes
            // that are no longer stored.
            await _asyncConnection.ExecuteAsync("DELETE FROM RecipeSearchIndex");
        }

        public async Task AddRecipeToSearchIndex(IRecipeSummary recipe)
        {
            // Removing first means repeated calls for one recipe leave a single entry keyed by its
            // Id.
            await RemoveRecipeFromSearchIndex(recipe.Id);
            await _asyncConnection.ExecuteAsync("INSERT INTO RecipeSearchIndex (docid, Name, Description) VALUES (?, ?, ?)", recipe.Id, recipe.Name, recipe.Description);
        }

        public async Task RemoveRecipeFromSearchIndex(int recipeId)
        {
            await _asyncConnection.ExecuteAsync("DELETE FROM RecipeSearchIndex WHERE docid = ?", recipeId);
        }

        public async Task UpdateRecipeInSearchIndex(IRecipeSummary recipe)
        {
            // Adding already replaces any existing entry, so an update is the same operation.
            await AddRecipeToSearchIndex(recipe);
        }

        // Saved recipes whose name or description has words starting with every keyword.
        public async Task<List<IRecipeSearchResult>> RecipeSearch(string keywords)
        {
            // Splitting on non-word characters also keeps quotes and other MATCH syntax out of the
            // query. Each word gets a trailing "*" for prefix matching, and the space-joined terms
            // must all match: "chicken, pie!" becomes "chicken* pie*". Null, empty or
            // punctuation-only input returns an empty list without querying.
            var terms = Regex.Split(keywords ?? string.Empty, @"\W+").Where(t => t.Length > 0).Select(t => t + "*").ToList();
            if (terms.Count == 0)
            {
                return new List<IRecipeSearchResult>();
            }

            var results = await _asyncConnection.QueryAsync<RecipeSearchResult>(
                "SELECT docid AS Id, Name FROM RecipeSearchIndex WHERE RecipeSearchIndex MATCH ?", string.Join(" ", terms));
            return results.ToList<IRecipeSearchResult>();
        }

        public async Task<List<IRecipeSearchResult>> GetSavedRecipeIds()
        {
            // Rows flagged SyncPendingServerDelete are still stored but left out of the saved
            // list.
            var results = await _asyncConnection.QueryAsync<RecipeSearchResult>("SELECT Id, Name FROM RecipeSummary WHERE SyncPendingServerDelete = 0");
            return results.ToList<IRecipeSearchResult>();
        }

        public async Task PurgeOldRecentRecipes(int minRecentRecipeId)
        {
            // The bound is inclusive: every recent entry with an id up to and including
            // minRecentRecipeId is removed.
            await _asyncConnection.ExecuteAsync("DELETE FROM RecentRecipe WHERE RecentRecipeId <= ?", minRecentRecipeId);
        }
    }
}
