/*
 * Refers to one list entry only by its Source, Client, Entity and ClientId strings.
 */
namespace GalmeDor.NewModels.DTO
{
    public class ListItem
    {
        public string Source { get; set; }
        public string Client { get; set; }
        public string Entity { get; set; }
        public string ClientId { get; set; }
    }
}
