using GalaSoft.MvvmLight.Command;
using GalmeDor.Contracts.Services;
using GalmeDor.ViewModels.Base;
using GalmeDor.ViewModels.Data;
using System;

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
				return _submitCommand ?? (_submitCommand = new RelayCommand(() =>
				{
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
