using GalmeDor.ViewModels.Base;

namespace GalmeDor.ViewModels
{
    // The paygate screen does its own work with the billing helpers; it needs only its analytics name.
    public class PaygateViewModel : AppViewModelBase
    {
        /// <summary>
        /// Overrides the base screen's name with this screen's analytics name.
        /// </summary>
        public override string GetScreenName()
        {
            return "Paygate";
        }
    }
}
