/*
 * Builds the staged-order page, whose XAML shows only a centred label saying nothing was found.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StagedOrder : ContentPage
    {
        public StagedOrder()
        {
            InitializeComponent();
        }
    }
}
