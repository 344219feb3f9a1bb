/*
 * Adds a settable saved flag to ICompactListItem's members.
 */
namespace GalmeDor.Contracts.Models
{
    public interface ISavable : ICompactListItem
    {
        bool IsSaved { get; set; }
    }
}
