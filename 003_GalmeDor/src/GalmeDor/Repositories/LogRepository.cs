/*
 * Writes log lines synchronously into the Log table through the database repository, and reads
 * every entry back. Each entry is stamped with the UTC time as round-trip "o" text, which sorts in
 * time order as plain strings.
 */
using System;
using System.Collections.Generic;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;

namespace GalmeDor.Repositories
{
    // The app's log, kept in the Log table of the local database.
    public class LogRepository : ILogRepository
    {
        private IGalmeDorDatabaseRepository Database { get; }

        public LogRepository(IGalmeDorDatabaseRepository database)
        {
            Database = database;
        }

        public void Log(string message)
        {
            Database.Insert(new Models.Log { Message = message, Timestamp = DateTime.UtcNow.ToString("o") });
        }

        public IEnumerable<ILog> GetLog()
        {
            return Database.GetTable<Models.Log>();
        }
    }
}
