namespace GalmeDor.Models.DTO
{
	public class Quantity
	{
		public string weight { get; set; }
		public string unit { get; set; }
	}
}
