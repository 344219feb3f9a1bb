/*
 * One method step: a step label and its description, both strings.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IMethod
    {
        string Description { get; set; }
        string Step { get; set; }
    }
}
