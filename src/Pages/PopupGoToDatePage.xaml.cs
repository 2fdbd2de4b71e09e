/*
 * Generic popup that shows a supplied ContentView and exposes a Task<T> through a
 * TaskCompletionSource, so callers can await a result. Nothing in this class completes the task.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace FenneMex.Pages
{
	public class PopupGoToDatePage<T> : PopupPage
	{
		public TaskCompletionSource<T> PageClosedTaskCompletionSource { get; set; }
		/// <summary>
		/// Reads the current completion source each time, so assigning a new one yields a different
		/// task.
		/// </summary>
		public Task<T> PageClosedTask => PageClosedTaskCompletionSource.Task;

		public PopupGoToDatePage(ContentView contentView)
		{
			Content = contentView;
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

		protected override bool OnBackButtonPressed()
		{
			// Returning true consumes the hardware back button.
			return true;
		}

		protected override bool OnBackgroundClicked()
		{
			// Returning false keeps a tap outside the popup from closing it.
			return false;
		}
	}
}
