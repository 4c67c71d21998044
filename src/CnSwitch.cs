/*
 * Adds nothing to Switch and only gives the control its own type.
 */
using Xamarin.Forms;

namespace TorleTec
{
    public class CnSwitch : Switch
    {
    }
}
