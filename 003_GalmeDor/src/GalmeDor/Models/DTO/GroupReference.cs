/*
 * Small reference record holding an id, a name and a url.
 */
using Newtonsoft.Json;

namespace GalmeDor.Models.DTO
{
    public class GroupReference
    {
        public int id { get; set; }
        public string name { get; set; }
        public string url { get; set; }
    }

}
