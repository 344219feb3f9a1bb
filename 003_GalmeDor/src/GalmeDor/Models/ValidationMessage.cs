/*
 * Validation message tied to a field name.
 */
using GalmeDor.Contracts.Models;

namespace GalmeDor.Models
{
    public class ValidationMessage : IValidationMessage
    {
        public string Field { get; set; }
        public string Message { get; set; }
    }
}
