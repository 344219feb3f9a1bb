/*
 * Paging figures for a list response: page, size, page count and result count, plus targeting
 * values.
 */
namespace GalmeDor.Models.DTO
{
	public class ResponseMeta
	{
	    public int page { get; set; }
	    public int pageSize { get; set; }
	    public int pageCount { get; set; }
	    public int resultCount { get; set; }
	    public Targeting targeting { get; set; }
	}
}
