/*
 * Generic local table store that offers async and synchronous forms of insert, update, delete and
 * full or filtered reads, plus an async clear.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface IDatabaseRepository
    {
        Task<T> InsertAsync<T>(T data);
        Task<T> UpdateAsync<T>(T data);
        Task<T> DeleteAsync<T>(T data);
        /// <summary>
        /// Reads constrain T to types with a public parameterless constructor. Writes have no such
        /// constraint.
        /// </summary>
        Task<List<T>> GetTableAsync<T>() where T : new();
        Task<List<T>> GetTableAsync<T>(Expression<System.Func<T, bool>> whereClause) where T : new();
        
        T Insert<T>(T data);
        T Update<T>(T data);
        T Delete<T>(T data);
        List<T> GetTable<T>() where T : new();
        List<T> GetTable<T>(Expression<System.Func<T, bool>> whereClause) where T : new();

        Task Clear();
    }
}
