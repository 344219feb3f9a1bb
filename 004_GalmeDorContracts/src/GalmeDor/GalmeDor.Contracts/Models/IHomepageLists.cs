/*
 * Declares no members, so it only marks the types that implement it.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IHomepageLists
    {
    }
}
