/*
 * Backs the cancel-subscription screen by supplying its screen name. ClearData and LoadData have
 * empty bodies, and GalmeDorService resolves its instance from SimpleIoc.Default on every access.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Services;
using GalmeDor.ViewModels.Base;

namespace GalmeDor.ViewModels
{
    public class CancellationViewModel : AppViewModelBase
    {
        private IGalmeDorService GalmeDorService
        {
            get { return SimpleIoc.Default.GetInstance<IGalmeDorService>(); }
        }

        public override void ClearData()
        {
        }

        public override string GetScreenName()
        {
            return "Cancel subscription";
        }

        public override async Task LoadData(bool isBackNavigation = false)
        {
        }
    }
}
