/*
 * Request body for UpdateUserCollection: the client, title, description, and the user's id and
 * vanity ref.
 */
namespace GalmeDor.NewModels.DTO
{
    public class UserCollectionUpdateDto
    {
        public string client { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string userId { get; set; }
        public string userVanityRef { get; set; }
    }
}
