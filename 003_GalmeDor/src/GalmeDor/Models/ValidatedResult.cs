/*
 * Outcome of a validated operation: the value, a validity flag, per-field messages and one overall
 * message.
 */
using System.Collections.Generic;
using GalmeDor.Contracts.Models;

namespace GalmeDor.Models
{
    public class ValidatedResult<T> : IValidatedResult<T> 
    {
        public T Result { get; set; }

        public bool IsValid { get; set; }

        public List<IValidationMessage> FieldValidationMessages { get; set; }

        public string Message { get; set; }
    }
}
