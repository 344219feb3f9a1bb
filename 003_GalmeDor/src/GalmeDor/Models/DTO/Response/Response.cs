/*
 * Declares an empty class with no members or behaviour.
 */
namespace GalmeDor.Models.DTO.Response
{
    public class Response
    {
    }
}
