// Stands in for Syncfusion.XForms.Buttons.SfRadioGroup and CheckedChangedEventArgs (Syncfusion.Xamarin.Buttons):
// a StackLayout whose SfRadioButton children are exclusive; checking one unchecks the others and raises CheckedChanged.
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(SfRadioButton currentItem)
        {
            CurrentItem = currentItem;
        }

        public SfRadioButton CurrentItem { get; }
    }

    public class SfRadioGroup : StackLayout
    {
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        public SfRadioButton CheckedItem { get; private set; }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is SfRadioButton radioButton)
            {
                radioButton.PropertyChanged += RadioButton_PropertyChanged;
                if (radioButton.IsChecked == true)
                {
                    Check(radioButton, false);
                }
            }
        }

        protected override void OnChildRemoved(Element child, int oldLogicalIndex)
        {
            base.OnChildRemoved(child, oldLogicalIndex);
            if (child is SfRadioButton radioButton)
            {
                radioButton.PropertyChanged -= RadioButton_PropertyChanged;
                if (CheckedItem == radioButton)
                {
                    CheckedItem = null;
                }
            }
        }

        void RadioButton_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != SfCheckBox.IsCheckedProperty.PropertyName)
            {
                return;
            }
            var radioButton = (SfRadioButton)sender;
            if (radioButton.IsChecked == true)
            {
                if (CheckedItem != radioButton)
                {
                    Check(radioButton, true);
                }
            }
            else if (CheckedItem == radioButton)
            {
                CheckedItem = null;
            }
        }

        void Check(SfRadioButton radioButton, bool raise)
        {
            CheckedItem = radioButton;
            foreach (View child in Children)
            {
                if (child is SfRadioButton other && other != radioButton && other.IsChecked == true)
                {
                    other.IsChecked = false;
                }
            }
            if (raise)
            {
                CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(radioButton));
            }
        }
    }
}
