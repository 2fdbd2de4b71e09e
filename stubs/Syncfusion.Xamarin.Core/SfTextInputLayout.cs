// Stands in for Syncfusion.XForms.TextInputLayout.SfTextInputLayout (Syncfusion.Xamarin.Core): a layout showing the
// hint, then LeadingView, InputView and TrailingView in a row, then the helper text, all as Forms children.
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    public class SfTextInputLayout : StackLayout
    {
        /// <summary>
        /// The hint here is a fixed label above the row. Syncfusion floats the hint inside the
        /// input's container and raises it when the input gets focus or text.
        /// </summary>
        readonly Label _hintLabel = new Label { IsVisible = false };
        readonly StackLayout _inputRow = new StackLayout { Orientation = StackOrientation.Horizontal };
        readonly Label _helperLabel = new Label { IsVisible = false };
        View _leadingView, _inputView, _trailingView;

        public SfTextInputLayout()
        {
            Children.Add(_hintLabel);
            Children.Add(_inputRow);
            Children.Add(_helperLabel);
        }

        public string Hint
        {
            get { return _hintLabel.Text; }
            set
            {
                _hintLabel.Text = value;
                _hintLabel.IsVisible = !string.IsNullOrEmpty(value);
            }
        }

        public string HelperText
        {
            get { return _helperLabel.Text; }
            set
            {
                _helperLabel.Text = value;
                _helperLabel.IsVisible = !string.IsNullOrEmpty(value);
            }
        }

        public View LeadingView
        {
            get { return _leadingView; }
            set { _leadingView = value; ArrangeRow(); }
        }

        public View InputView
        {
            get { return _inputView; }
            set { _inputView = value; ArrangeRow(); }
        }

        public View TrailingView
        {
            get { return _trailingView; }
            set { _trailingView = value; ArrangeRow(); }
        }

        void ArrangeRow()
        {
            _inputRow.Children.Clear();
            if (_leadingView != null)
            {
                _inputRow.Children.Add(_leadingView);
            }
            if (_inputView != null)
            {
                _inputRow.Children.Add(_inputView);
            }
            if (_trailingView != null)
            {
                _inputRow.Children.Add(_trailingView);
            }
        }
    }
}
