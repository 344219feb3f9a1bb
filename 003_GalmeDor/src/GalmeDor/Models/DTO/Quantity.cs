namespace GalmeDor.Models.DTO
{
    public class Quantity
    {
        public int? value { get; set; }
    }
}
