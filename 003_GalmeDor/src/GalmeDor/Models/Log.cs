/*
 * A SQLite log row keyed by an auto-incremented LogId, with a message and a timestamp string
 * formatted by the caller.
 */
using GalmeDor.Contracts.Models;
using SQLite;

namespace GalmeDor.Models
{
    public class Log : ILog
    {
        [PrimaryKey, AutoIncrement]
        public int LogId { get; set; }

        public string Message { get; set; }

        public string Timestamp { get; set; }
    }
}
