/*
 * Shows help from a file whose name depends on the current I18N locale, passed as the Uri of
 * CustomCntrl.
 */
using TorleTec.ViewModels;
using I18NPortable;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Help : ContentPage
    {
        public Help()
        {
            BindingContext = new MainPageViewModel { CurrentPage = this };
            InitializeComponent();
            string langCode = I18N.Current.Locale;
            // For locale "en" this gives "Help-Mobile-e-en.pdf".
            string name = string.Format("Help-Mobile-e-{0}.pdf", langCode);
            this.CustomCntrl.Uri = name;
        }
    }
}
