/*
 * Adds weight and unit, both plain strings, to the partial Quantity type.
 */
namespace GalmeDor.Models.DTO
{
	public partial class Quantity
	{
		public string weight { get; set; }
		public string unit { get; set; }
	}
}
