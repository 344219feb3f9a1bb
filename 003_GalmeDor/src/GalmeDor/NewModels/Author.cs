/*
 * Author of a reaction or like, filled from JSON. RecipeReactions matches IdentityId against
 * Settings.UserSub to find the user's own like.
 */
using GalmeDor.Contracts.NewModels;

namespace GalmeDor.NewModels
{
    public class Author : IAuthor
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Slug { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string IdentityId { get; set; }
    }
}
