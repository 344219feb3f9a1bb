/*
 * Partial Quantity record holding a value that may be null.
 */
namespace GalmeDor.Models.DTO
{
    public partial class Quantity
    {
        public int? value { get; set; }
    }
}
