/*
 * Wraps a result of type T with a validity flag, an overall message and per-field messages, each
 * of which pairs a field name with its text.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface IValidatedResult<T>
    {
        List<IValidationMessage> FieldValidationMessages { get; set; }
        bool IsValid { get; set; }
        T Result { get; set; }
        string Message { get; set; }
    }

    public interface IValidationMessage
    {
        string Field { get; set; }
        string Message { get; set; }
    }
}
