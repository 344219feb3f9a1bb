/*
 * Lists the display states and input kinds of a text field. The values carry no behaviour of their
 * own here.
 */
namespace GalmeDor.ViewModels.Data
{
    public enum TextFieldState
    {
        Default,
        Valid,
        Invalid,
        Clear,
        Error
    }

    public enum TextFieldType
    {
        Username,
        Email,
        Password,
        NoIcon,
        Standard,
        Name,
        Code
    }
}
