/*
 * An empty view model class with only a parameterless constructor.
 */
using Xamarin.Forms;
using TorleTec.Models;

namespace TorleTec.Service
{
    public class AlertsViewModel
    {
        public AlertsViewModel()
        {

        }
    }
}
