using Syncfusion.XForms.TextInputLayout;

namespace FenneMex.Views
{
    /// <summary>
    /// Text input layout of the login form: the hint names the field, the helper text sits below it.
    /// </summary>
    public class STextInput : SfTextInputLayout
    {
        public STextInput(string hint, string helper)
        {
            Hint = hint;
            HelperText = helper;
        }
    }
}
