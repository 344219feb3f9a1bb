namespace GalmeDor.ViewModels.Data
{
    public enum TextFieldState
    {
        Default,
        Valid,
        Invalid
    }

    public enum TextFieldType
    {
        Username,
        Email,
        Password,
        NoIcon
    }
}
