/*
 * Appends a message to the log and reads back entries as ILog items.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;

namespace GalmeDor.Contracts.Repositories
{
    public interface ILogRepository
    {
        void Log(string message);
        IEnumerable<ILog> GetLog();
    }
}
