/*
 * Supplies the yearly and monthly subscription header and context texts, with built-in defaults,
 * plus an IsOnBoarding flag.
 */
using GalmeDor.Contracts.Models;

namespace GalmeDor.Models
{
    /// <summary>
    /// With no access modifier, this class is internal to its assembly.
    /// </summary>
    class OnboardingContent : IOnboardingContent
    {
        public string YearlyHeader { get; set; } = "£24.99/year (save 54%)";
        public string YearlyContext { get; set; } = "First 3 months FREE";

        public string MonthlyHeader { get; set; } = "Monthly Subscription";
        public string MonthlyContext { get; set; } = "First 3 months FREE";

        private bool _isOnBoarding;
        public bool IsOnBoarding
        {
            get => _isOnBoarding;
            set => _isOnBoarding = value;
        }
    }
}
