/*
 * Stand-in for the XLabs.Forms package's CheckBox control, which is not served here. On a phone the
 * platform's renderer draws it; here it is a plain view that holds its checked state.
 */
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
    public class CheckBox : View
    {
        public static readonly BindableProperty CheckedProperty =
            BindableProperty.Create(nameof(Checked), typeof(bool), typeof(CheckBox), false);

        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set { SetValue(CheckedProperty, value); }
        }
    }
}
