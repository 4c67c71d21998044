/*
 * Adds nothing to Entry and only gives the text field its own type.
 */
using Xamarin.Forms;

namespace TorleTec
{
    public class MyEntry : Entry 
    {
    }
}
