/*
 * Collection write shape like UserCollection, but recipes are listed by id only and there is no
 * url or converter.
 */
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
	public class UserCollectionInput
	{
	    public int id { get; set; }
       	public string title { get; set; }
        public Meta meta { get; set; }
        public Image image { get; set; }
        public List<UserCollectionRecipeInput> recipes { get; set; }
	}
}
