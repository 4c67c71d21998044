/*
 * An empty view model deriving from BaseViewModel, with no state or behaviour.
 */
using Xamarin.Forms;

namespace TorleTec.ViewModels
{
    public class Dclass : BaseViewModel
    {
        public Dclass()
        {
        }
    }
}
