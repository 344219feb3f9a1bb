/*
 * Drives a forgot-password screen: one username-or-email field is validated, and Submit posts the
 * trimmed value to a password-reset endpoint through a nested repository. IsBusy blocks
 * overlapping submissions, IsInvalid and an error message report failures, and Success fires only
 * after the request completes without throwing.
 */
using GalaSoft.MvvmLight.Command;
using GalmeDor.Contracts.Services;
using GalmeDor.Models.DTO;
using GalmeDor.Repositories.Base;
using GalmeDor.ViewModels.Base;
using GalmeDor.ViewModels.Data;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace GalmeDor.ViewModels
{
	public class ForgotPasswordViewModel : AppViewModelBase
	{
		public EntryFieldDVM Username { get; set; }

		private RelayCommand _submitCommand;
		public RelayCommand SubmitCommand
		{
			get
			{
				// Created once on first access and then reused.
				return _submitCommand ?? (_submitCommand = new RelayCommand(async () =>
				{
					await Submit();
				}));
			}
		}

		public IAuthenticationService AuthenticationService { get; }

		public event EventHandler Success;

		private bool _isInvalid;
		public bool IsInvalid
		{
			get
			{
				return _isInvalid;
			}
			set
			{
				Set(() => IsInvalid, ref _isInvalid, value);
			}
		}

		public ForgotPasswordViewModel(IAuthenticationService authenticationService)
		{
			AuthenticationService = authenticationService;

			Username = new EntryFieldDVM("Username", EntryFieldDVM.ValidationType.Text);
			
			// Any change in the field's validity makes the view re-query whether the command can
			// run.
			Username.ValidationChanged += Form_ValidationChanged;
		}

		void Form_ValidationChanged(object sender, EventArgs e)
		{			
			SubmitCommand.RaiseCanExecuteChanged();
		}

		public bool CanSubmit
		{
			get { return Username.IsConfirmedValid  && !IsBusy; }
		}

		void RaiseSuccess()
		{
			Success?.Invoke(this, EventArgs.Empty);
		}

		// Asks the identity server to send a password reset email for a valid user name (or email).
		public async Task Submit()
		{
			// A second tap while a request is in flight, or invalid input, returns without sending
			// anything.
			if (IsBusy || !Username.Validate())
				return;

			try
			{
				IsBusy = true;
				// Clears the flag left by an earlier failed attempt before retrying.
				IsInvalid = false;
				await new IdentityRequests().ResetPassword(new ResetPassword { name = Username.Value.Trim() });
				IsBusy = false;
				RaiseSuccess();
			}
			catch (Exception ex)
			{
				IsBusy = false;
				IsInvalid = true;
				// A 404 means the account lookup failed; any other error shows the exception text.
				ShowErrorMessage(ex is HttpRequestException http && http.StatusCode == HttpStatusCode.NotFound
					? "We could not find an account with that user name or email"
					: "Could not reset your password, please try again (" + ex.Message + ")");
			}
		}

		private class IdentityRequests : ApiRepository
		{
			public IdentityRequests() : base("https://identity.foodhub.example")
			{
			}

			/// <summary>
			/// The response body is ignored; only success or an exception matters to Submit.
			/// </summary>
			public Task<object> ResetPassword(ResetPassword body) => PostAsync<object>("api/users/password-reset", body);
		}

		public override void ClearData()
		{
			Username.ResetValues();
		}

		public override string GetScreenName()
		{
			return "Forgot Password";
		}
	}
}
