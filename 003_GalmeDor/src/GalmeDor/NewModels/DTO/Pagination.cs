/*
 * Paging figures of an API list response: a total and the per-page limit.
 */
namespace GalmeDor.NewModels.DTO
{
    public class Pagination
    {
        public int Total { get; set; }
        public int Limit { get; set; }
    }
}
