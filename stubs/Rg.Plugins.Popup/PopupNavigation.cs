// Stands in for Rg.Plugins.Popup's navigation (Contracts.IPopupNavigation, Services.PopupNavigation, Popup): a real
// stack of popups over the app's pages; pushing shows the popup (appearing, then its appearing animation), popping
// runs its disappearing animation and hides it, as the plugin's Android platform does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        static readonly IPopupNavigation _instance = new PopupNavigationImpl();

        public static IPopupNavigation Instance => _instance;
    }

    internal class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => _popupStack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (_popupStack.Contains(page))
            {
                throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
            }
            _popupStack.Add(page);
            page.Parent = Application.Current;
            page.IsClosing = false;
            page.SendAppearing();
            if (animate)
            {
                page.RunAppearingAnimation();
            }
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (_popupStack.Count == 0)
            {
                throw new IndexOutOfRangeException("No Page in PopupStack");
            }
            Remove(_popupStack.Last(), animate);
            return Task.CompletedTask;
        }

        internal void Remove(PopupPage page, bool animate)
        {
            if (animate)
            {
                page.RunDisappearingAnimation();
            }
            page.SendDisappearing();
            _popupStack.Remove(page);
            page.Parent = null;
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>host side: the hardware back button. With a popup shown, it goes to the top popup (closed unless
        /// its OnBackButtonPressed returns true) and true is returned; otherwise backPressedHandler runs and false is
        /// returned.</summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            IReadOnlyList<PopupPage> stack = PopupNavigation.Instance.PopupStack;
            if (stack.Count > 0)
            {
                PopupPage lastPage = stack[stack.Count - 1];
                if (!lastPage.IsClosing && !lastPage.SendBackButtonPressed())
                {
                    PopupNavigation.Instance.PopAsync();
                }
                return true;
            }
            backPressedHandler?.Invoke();
            return false;
        }
    }
}
