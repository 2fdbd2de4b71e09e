/*
 * Declares showing a titled progress message, hiding it asynchronously, and a settable busy flag.
 */
using System.Threading.Tasks;

namespace FenneMex.Interfaces
{
    public interface IProgressDialog
    {
        void Show(string title, string message);
        Task<bool> Hide();
        bool IsBusy { get; set; }
    }
}
