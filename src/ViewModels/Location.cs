/*
 * Declares the Location regions with fixed numbers 1 to 4.
 */
using TorleTec.Models;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TorleTec.ViewModels
{
    enum Location
    {
        USA = 1,
        ASIA = 2,
        AUSTRALIA = 3,
        EUROPE = 4
    }
}
