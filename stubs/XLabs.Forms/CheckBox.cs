/*
 * Stand-in for the XLabs.Forms package's CheckBox control, which is not served here. On a phone the
 * platform's renderer draws it; here it is a plain view.
 */
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
    public class CheckBox : View
    {
    }
}
