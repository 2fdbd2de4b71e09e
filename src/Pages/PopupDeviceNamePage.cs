/*
 * Wraps a given ContentView in a popup page that exposes a Task<T> for its result. Nothing here
 * completes that task; awaiters resume only when code holding PageClosedTaskCompletionSource sets
 * it.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace FenneMex.Pages
{
    public class PopupDeviceNamePage<T> : PopupPage
    {
        public Task<T> PageClosedTask { get { return PageClosedTaskCompletionSource.Task; } }

        public TaskCompletionSource<T> PageClosedTaskCompletionSource { get; set; }

        public PopupDeviceNamePage(ContentView contentBody)
        {
            Content = contentBody;
            PageClosedTaskCompletionSource = new TaskCompletionSource<T>();
        }

        protected override void OnAppearingAnimationEnd()
        {
            Content.FadeTo(1);
            base.OnAppearingAnimationEnd();
        }

        protected override void OnDisappearingAnimationBegin()
        {
            Content.FadeTo(1);
            base.OnDisappearingAnimationBegin();
        }

        /// <summary>
        /// Returning true here blocks closing by the back button, and returning false below blocks
        /// closing by a background tap.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        protected override bool OnBackgroundClicked()
        {
            return false;
        }
    }
}
