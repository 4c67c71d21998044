/*
 * Contact page with one item list per region. Each region button resets all four buttons to white
 * with red text, inverts its own colours, and replaces the BindingContext with a new
 * ContactUs1ViewModel for that Location. Tapping a list item looks up its region and Id, copies
 * the matching answer text from a shared MainPageViewModel into the item, sets the item's icon to
 * "minus.png", and passes the item to the current view model's ShoworHiddenProducts.
 */
using System;
using TorleTec.ViewModels;
using Plugin.DeviceInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TorleTec.MenuItem;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using I18NPortable;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUs : ContentPage
    {
        /// <summary>
        /// Created once per page and read by every tap; supplies the title and answer strings
        /// copied into tapped items.
        /// </summary>
        MainPageViewModel MpV = new MainPageViewModel();
        public ContactUs()
        {
            InitializeComponent();
            // The page opens on the USA list, the same view model that IndiaClicked builds.
            BindingContext = new ContactUs1ViewModel((int)Location.USA);
        }

        async void Email_clicked(object sender, EventArgs e)
        {
            // The background is set only after the pushed Email page's navigation task completes.
            await Navigation.PushAsync(new Email());
            this.BackgroundColor = Color.White;
        }
        void ContactUs1_Tapped(System.Object sender, ItemTappedEventArgs e)
        {
            Products item = e.Item as Products;
            // USA items with Id "0" are left untouched, and only this branch sets Contactus_Title.
            // Any Id other than "1" or "2" falls through to the third answer, so Id "5" would show
            // Contactus_Usa_Ansthree.
            if (item.USA == "usa" && item.Id != "0")
            {
                item.Contactus_Title = MpV.Contactus_Title;
                if (item.Id == "1")
                {
                    item.ContactUs1_Content = MpV.Contactus_Usa_Answone;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "2")
                {
                    item.ContactUs1_Content = MpV.Contactus_Usa_Anstwo;
                    item.Icon = "minus.png";
                }
                else
                {
                    item.ContactUs1_Content = MpV.Contactus_Usa_Ansthree;
                    item.Icon = "minus.png";
                }
                (BindingContext as ContactUs1ViewModel)?.ShoworHiddenProducts(item);
            }
            // The region checks are separate ifs, not else-ifs. An item whose region fields match
            // several of them is filled and toggled once per match. For Asia, an Id other than "1"
            // or "2" keeps its current content and icon but is still toggled.
            if (item.Asia == "Asia")
            {
                if (item.Id == "1")
                {
                    item.ContactUs1_Content = MpV.Contactus_Asia_Answone;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "2")
                {
                    item.ContactUs1_Content = MpV.Contactus_Asia_Answtwo;
                    item.Icon = "minus.png";
                }
                (BindingContext as ContactUs1ViewModel)?.ShoworHiddenProducts(item);
            }
            // Europe maps Ids "1" to "4" to four answers. Any other Id is toggled without new
            // content.
            if (item.Europe == "Europe")
            {
                if (item.Id == "1")
                {
                    item.ContactUs1_Content = MpV.Contactus_Europe_Anstone;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "2")
                {
                    item.ContactUs1_Content = MpV.Contactus_Europe_Answtwo;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "3")
                {
                    item.ContactUs1_Content = MpV.Contactus_Europe_Answthree;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "4")
                {
                    item.ContactUs1_Content = MpV.Contactus_Europe_Answfour;
                    item.Icon = "minus.png";
                }
                (BindingContext as ContactUs1ViewModel)?.ShoworHiddenProducts(item);
            }
            // The region text compared here is "Australia", read from the Austraila property. Only
            // Id "1" receives content.
            if (item.Austraila == "Australia")
            {
                if (item.Id == "1")
                {
                    item.ContactUs1_Content = MpV.Contactus_Austraila_Answone;
                    item.Icon = "minus.png";
                }
                (BindingContext as ContactUs1ViewModel)?.ShoworHiddenProducts(item);
            }
        }
        /// <summary>
        /// Puts all four buttons back to white with red text. Each region handler calls this first
        /// and then inverts its own button, so only the chosen button looks selected.
        /// </summary>
        public void ResetBtnColor()
        {
            btn_India.BackgroundColor = Color.FromHex("#ffffff");
            btn_Europe.BackgroundColor = Color.FromHex("#ffffff");
            btn_Asia.BackgroundColor = Color.FromHex("#ffffff");
            btn_Australia.BackgroundColor = Color.FromHex("#ffffff");
            btn_India.TextColor = Color.FromHex("#d52b1e");
            btn_Europe.TextColor = Color.FromHex("#d52b1e");
            btn_Asia.TextColor = Color.FromHex("#d52b1e");
            btn_Australia.TextColor = Color.FromHex("#d52b1e");
        }
        void IndiaClicked(System.Object sender, EventArgs e)
        {
            ResetBtnColor();
            btn_India.BackgroundColor = Color.FromHex("#d52b1e");
            btn_India.TextColor = Color.FromHex("#ffffff");
            // The India button loads the USA list. Each click builds a fresh view model instead of
            // reusing the current one.
            BindingContext = new ContactUs1ViewModel((int)Location.USA);
        }
        void EuropeClicked(System.Object sender, EventArgs e)
        {
            ResetBtnColor();
            btn_Europe.BackgroundColor = Color.FromHex("#d52b1e");
            btn_Europe.TextColor = Color.FromHex("#ffffff");
            // Later taps reach ShoworHiddenProducts on this new view model, because the tap
            // handler reads BindingContext each time.
            BindingContext = new ContactUs1ViewModel((int)Location.EUROPE);
        }
        void AsiaClicked(System.Object sender, EventArgs e)
        {
            ResetBtnColor();
            btn_Asia.BackgroundColor = Color.FromHex("#d52b1e");
            btn_Asia.TextColor = Color.FromHex("#ffffff");
            BindingContext = new ContactUs1ViewModel((int)Location.ASIA);
        }
        void AustraliaClicked(System.Object sender, EventArgs e)
        {
            ResetBtnColor();
            btn_Australia.BackgroundColor = Color.FromHex("#d52b1e");
            btn_Australia.TextColor = Color.FromHex("#ffffff");
            // Same pattern for Australia: reset all buttons, highlight this one, then load the
            // Australia list.
            BindingContext = new ContactUs1ViewModel((int)Location.AUSTRALIA);
        }
    }
}
