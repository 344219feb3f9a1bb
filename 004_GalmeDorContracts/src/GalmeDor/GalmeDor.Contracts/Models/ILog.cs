namespace GalmeDor.Contracts.Models
{
    public interface ILog
    {
        int LogId { get; set; }
    }
}
