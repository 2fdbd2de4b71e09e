// Stands in for Rg.Plugins.Popup.Pages.PopupPage (Rg.Plugins.Popup): a ContentPage shown over the app's pages by
// PopupNavigation, with the plugin's animation and background-click virtuals.
using System.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        /// <summary>True from the start of the closing animation until the popup is shown again; input is ignored
        /// meanwhile, as the plugin does while a popup is being removed.</summary>
        internal bool IsClosing { get; set; }

        protected virtual void OnAppearingAnimationEnd()
        {
            IsClosing = false;
        }

        protected virtual void OnDisappearingAnimationBegin()
        {
            IsClosing = true;
        }

        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }

        internal void RunAppearingAnimation()
        {
            OnAppearingAnimationEnd();
        }

        internal void RunDisappearingAnimation()
        {
            OnDisappearingAnimationBegin();
        }

        /// <summary>host side: the user taps outside the popup's content.</summary>
        public void SendBackgroundClick()
        {
            if (IsClosing)
            {
                return;
            }
            if (OnBackgroundClicked() && PopupNavigation.Instance.PopupStack.Contains(this))
            {
                ((PopupNavigationImpl)PopupNavigation.Instance).Remove(this, true);
            }
        }
    }
}
