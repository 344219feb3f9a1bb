/*
 * Shows the shared loading dialog while a bound view model's IsBusy is true and hides it when
 * IsBusy turns false.
 */
using System.ComponentModel;
using Acr.UserDialogs;
using GalmeDor.ViewModels.Base;

namespace GalmeDor.Droid.Helpers
{
    // Shows the loading dialog while a bound view model is busy.
    public class UserDialogsHelper
    {
        private static UserDialogsHelper _instance;

        public static UserDialogsHelper Instance => _instance ??= new UserDialogsHelper();

        public void Bind(AppViewModelBase viewModel)
        {
            if (viewModel == null)
                return;

            // Removing the handler before adding it means binding the same view model twice still
            // leaves one subscription.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignores every other property change, and any sender that is not an AppViewModelBase.
            if (e.PropertyName != nameof(AppViewModelBase.IsBusy) || !(sender is AppViewModelBase viewModel))
                return;

            if (viewModel.IsBusy)
                UserDialogs.Instance.ShowLoading("Loading...");
            else
                UserDialogs.Instance.HideLoading();
        }
    }
}
