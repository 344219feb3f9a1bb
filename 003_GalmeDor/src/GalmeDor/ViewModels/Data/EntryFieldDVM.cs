/*
 * Holds one form input and its validation state for binding. Setting Value runs Validate, which
 * sets ErrorMessage, HasError and HasValidationRun, and only then raises ValidationChanged, so a
 * form that listens can re-check all its fields. ResetValues puts the field back to its untouched
 * state without validating it.
 */
using System;
using System.Text.RegularExpressions;
using GalaSoft.MvvmLight;

namespace GalmeDor.ViewModels.Data
{
    // One entry field of a form: its value and whether that value is valid. Every change of the value
    // validates it and raises ValidationChanged.
    public class EntryFieldDVM : ViewModelBase
    {
        public enum ValidationType
        {
            Text,
            Password,
            Email
        }

        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private readonly string _label;
        private readonly ValidationType _type;
        private string _value = string.Empty;
        private string _errorMessage = string.Empty;
        private bool _hasError;
        private bool _hasValidationRun;

        public EntryFieldDVM(string label, ValidationType type)
        {
            _label = label;
            _type = type;
        }

        public event EventHandler ValidationChanged;

        public string Value
        {
            get => _value;
            set
            {
                // A null value is stored as empty. Set returns false when the value has not
                // changed, so assigning the same text again neither revalidates nor raises
                // ValidationChanged.
                if (Set(() => Value, ref _value, value ?? string.Empty))
                    Validate();
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            private set => Set(() => ErrorMessage, ref _errorMessage, value);
        }

        public bool HasError
        {
            get => _hasError;
            private set => Set(() => HasError, ref _hasError, value);
        }

        public bool HasValidationRun
        {
            get => _hasValidationRun;
            private set => Set(() => HasValidationRun, ref _hasValidationRun, value);
        }

        // Valid, and the value has been checked at least once.
        public bool IsConfirmedValid => HasValidationRun && !HasError;

        // Every field is required; an email field also needs the form of an address.
        public bool Validate()
        {
            var error = string.Empty;
            if (string.IsNullOrWhiteSpace(_value))
                error = $"{_label} is required";
            else if (_type == ValidationType.Email && !EmailPattern.IsMatch(_value.Trim()))
                error = "Please enter a valid email address";

            ErrorMessage = error;
            HasError = error.Length > 0;
            HasValidationRun = true;
            // Raised after all three properties are set, so handlers see the finished result.
            ValidationChanged?.Invoke(this, EventArgs.Empty);
            return IsConfirmedValid;
        }

        public void ResetValues()
        {
            // Writes the backing field through Set, not through the Value setter, so no validation
            // runs and the emptied field does not show the required error.
            Set(() => Value, ref _value, string.Empty);
            ErrorMessage = string.Empty;
            HasError = false;
            HasValidationRun = false;
            ValidationChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
