/*
 * Backs a change-password form with three password entry fields and an update command. Each
 * field's ValidationChanged event raises the command's CanExecuteChanged, and CanSubmit combines
 * field validity, a match between the new and confirmed passwords, and the busy flag. LoadData
 * resets all fields and the completion message, so the form starts empty each time it loads.
 */
using GalaSoft.MvvmLight.Command;
using GalmeDor.Contracts.Services;
using GalmeDor.ViewModels.Data;
using System;
using System.Threading.Tasks;

namespace GalmeDor.ViewModels
{
    public class ChangePasswordViewModel : Base.AppViewModelBase
    {
        RelayCommand _updateCommand;
        bool _isUpdateComplete;
        string _updateCompleteMessage;

        public IAuthenticationService AuthenticationService { get; }

        /// <summary>
        /// Created on first access and reused afterwards, so the validation handlers raise
        /// CanExecuteChanged on the same instance the view binds to.
        /// </summary>
        public RelayCommand UpdateCommand =>
            _updateCommand ?? (_updateCommand = new RelayCommand(async () => await UpdatePassword()));

        public bool IsUpdateComplete
        {
            get => _isUpdateComplete;
            set => Set(() => IsUpdateComplete, ref _isUpdateComplete, value);
        }

        public string UpdateCompleteMessage
        {
            get => _updateCompleteMessage;
            set => Set(() => UpdateCompleteMessage, ref _updateCompleteMessage, value);
        }

        public string AccountSettingsUrl => "https://www.recipecorner.example/user-settings";

        public EntryFieldDVM CurrentPassword { get; private set; }
        public EntryFieldDVM NewPassword { get; private set; }
        public EntryFieldDVM ConfirmPassword { get; private set; }

        public ChangePasswordViewModel(IAuthenticationService authService)
        {
            AuthenticationService = authService;

            CurrentPassword = new EntryFieldDVM("Current password", EntryFieldDVM.ValidationType.Password);
            NewPassword = new EntryFieldDVM("New password", EntryFieldDVM.ValidationType.Password);
            ConfirmPassword = new EntryFieldDVM("Confirm password", EntryFieldDVM.ValidationType.Password);

            CurrentPassword.ValidationChanged += Form_ValidationChanged;
            NewPassword.ValidationChanged += Form_ValidationChanged;
            ConfirmPassword.ValidationChanged += Form_ValidationChanged;
        }

        /// <summary>
        /// Shared by all three fields, so a validation change in any of them reaches the command.
        /// </summary>
        void Form_ValidationChanged(object sender, EventArgs e)
        {
            UpdateCommand.RaiseCanExecuteChanged();
        }

        public bool CanSubmit
        {
            // All three fields must be confirmed valid and the two new-password values must be
            // equal by ordinal string comparison. For example, valid fields holding "abc1" and
            // "abc2" still give false, as does any state while IsBusy is true.
            get { return CurrentPassword.IsConfirmedValid && NewPassword.IsConfirmedValid && ConfirmPassword.IsConfirmedValid && ConfirmPassword.Value == NewPassword.Value && !IsBusy; }
        }

        public override void ClearData()
        {
            // Clears the message before the fields so no completion text from an earlier visit
            // remains.
            UpdateCompleteMessage = "";

            NewPassword.ResetValues();
            ConfirmPassword.ResetValues();
            CurrentPassword.ResetValues();
        }

        public override async Task LoadData(bool isBackNavigation = false)
        {
            try
            {
                IsBusy = true;

                // Clear down any previous values
                ClearData();

                IsBusy = false;
                HideLoadingDialog();
            }
            catch (Exception ex)
            {
                ShowErrorMessage("Could not load data, please try again (" + ex.Message + ")");
            }
        }

        public async Task UpdatePassword()
        {
        }

        public override string GetScreenName()
        {
            return "Change Password";
        }
    }
}
