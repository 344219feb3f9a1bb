/*
 * Header and context texts for a yearly and a monthly option.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IOnboardingContent
    {
        string YearlyHeader { get; set; }
        string YearlyContext { get; set; }
        string MonthlyHeader { get; set; }
        string MonthlyContext { get; set; }
    }
}
