/*
 * Holds the Register screen's state for binding: three validated entry fields, a newsletter opt-in
 * and a completion flag, with each flag change raised through Set. ClearData resets the fields in
 * place and both flags to false. Nothing here sends a request.
 */
using GalmeDor.ViewModels.Base;
using GalmeDor.ViewModels.Data;

namespace GalmeDor.ViewModels
{
    // The Register screen; the account itself is created in the browser.
    public class RegisterViewModel : AppViewModelBase
    {
        private bool _optInNewsletter;
        private bool _isRegistrationComplete;

        public RegisterViewModel()
        {
            Username = new EntryFieldDVM("Username", EntryFieldDVM.ValidationType.Text);
            // The email field gets the Email validation type. The fields are created once and then
            // reset, never replaced.
            Email = new EntryFieldDVM("Email", EntryFieldDVM.ValidationType.Email);
            Password = new EntryFieldDVM("Password", EntryFieldDVM.ValidationType.Password);
        }

        public EntryFieldDVM Username { get; }
        public EntryFieldDVM Email { get; }
        public EntryFieldDVM Password { get; }

        public bool OptInNewsletter
        {
            get => _optInNewsletter;
            set => Set(() => OptInNewsletter, ref _optInNewsletter, value);
        }

        public bool IsRegistrationComplete
        {
            get => _isRegistrationComplete;
            set => Set(() => IsRegistrationComplete, ref _isRegistrationComplete, value);
        }

        public override void ClearData()
        {
            Username.ResetValues();
            Email.ResetValues();
            Password.ResetValues();
            OptInNewsletter = false;
            IsRegistrationComplete = false;
        }

        public override string GetScreenName()
        {
            return "Register";
        }
    }
}
