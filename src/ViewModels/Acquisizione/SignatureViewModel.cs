namespace FenneMex.ViewModels.Acquisizione
{
    /// <summary>
    /// Binding context of the signature pad; the strokes stay in the view.
    /// </summary>
    public class SignatureViewModel : BaseViewModel
    {
    }
}
