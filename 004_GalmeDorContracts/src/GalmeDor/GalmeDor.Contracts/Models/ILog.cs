/*
 * A log entry: an int id, a message, and a timestamp held as a string.
 */
namespace GalmeDor.Contracts.Models
{
    public interface ILog
    {
        int LogId { get; set; }
        string Message { get; set; }
        string Timestamp { get; set; }
    }
}
