using System;
using Xamarin.Forms;

namespace FenneMex.Utils
{
    /// <summary>
    /// Reports a tap on a cell's view, so a menu row reacts to the touch on its content.
    /// </summary>
    public class MicroSwipeOrTapListener
    {
        public event EventHandler MicroSwipeOrTapHasHappened;

        public MicroSwipeOrTapListener(View view)
        {
            view.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => MicroSwipeOrTapHasHappened?.Invoke(this, EventArgs.Empty))
            });
        }
    }
}
