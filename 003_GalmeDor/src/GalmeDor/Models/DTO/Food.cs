/*
 * FoodType record with an identifier, a name and its plural form.
 */
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;

namespace GalmeDor.Models.DTO
{
    public class FoodType
    {
        public string id { get; set; }
        public string name { get; set; }
        public string plural { get; set; }
    }
}
