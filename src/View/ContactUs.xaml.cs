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
        MainPageViewModel MpV = new MainPageViewModel();
        public ContactUs()
        {
            InitializeComponent();
            var Resource = new ContactUs1ViewModel(1);
            BindingContext = Resource;
        }

        async void Email_clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Email());
            this.BackgroundColor = Color.White;
        }
        void ContactUs1_Tabbed(System.Object sender, ItemTappedEventArgs e)
        {
            Products item = e.Item as Products;
            if (item.USA == "usa" && item.Id != "0")
            {
                item.Contactus_Title = MpV.Contactus_Title;
                string Contactus_Usa_Answone = MpV.Contactus_Usa_Answone;
                if (item.Id == "1")
                {
                    item.ContactUs1_Content = Contactus_Usa_Answone;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "2")
                {
                    string Contactus_Usa_Answtwo = MpV.Contactus_Usa_Anstwo;
                    item.ContactUs1_Content = Contactus_Usa_Answtwo;
                    item.Icon = "minus.png";
                }
                else
                {
                    string Contactus_Usa_Answthree = MpV.Contactus_Usa_Ansthree;
                    item.ContactUs1_Content = Contactus_Usa_Answthree;
                    item.Icon = "minus.png";
                }
                (BindingContext as ContactUs1ViewModel)?.ShoworHiddenProducts(item);
            }
            if (item.Asia == "Asia")
            {
                string Contactus_Asia_Answone = MpV.Contactus_Asia_Answone;
                string Contactus_Asia_Answtwo = MpV.Contactus_Asia_Answtwo;
                if (item.Id == "1")
                {
                    item.ContactUs1_Content = Contactus_Asia_Answone;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "2")
                {
                    item.ContactUs1_Content = Contactus_Asia_Answtwo;
                    item.Icon = "minus.png";
                }
                (BindingContext as ContactUs1ViewModel)?.ShoworHiddenProducts(item);
            }
            if (item.Europe == "Europe")
            {
                string Contactus_Europe_Answone = MpV.Contactus_Europe_Anstone;
                string Contactus_Europe_Answtwo = MpV.Contactus_Europe_Answtwo;
                string Contactus_Europe_Answthree = MpV.Contactus_Europe_Answthree;
                string Contactus_Europe_Answfour = MpV.Contactus_Europe_Answfour;
                if (item.Id == "1")
                {
                    item.ContactUs1_Content = Contactus_Europe_Answone;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "2")
                {
                    item.ContactUs1_Content = Contactus_Europe_Answtwo;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "3")
                {
                    item.ContactUs1_Content = Contactus_Europe_Answthree;
                    item.Icon = "minus.png";
                }
                else if (item.Id == "4")
                {
                    item.ContactUs1_Content = Contactus_Europe_Answfour;
                    item.Icon = "minus.png";
                }
                (BindingContext as ContactUs1ViewModel)?.ShoworHiddenProducts(item);
            }
            if (item.Austraila == "Australia")
            {
                string Contactus_Austraila_Answone = MpV.Contactus_Austraila_Answone;
                if (item.Id == "1")
                {
                    item.ContactUs1_Content = Contactus_Austraila_Answone;
                    item.Icon = "minus.png";
                }
                (BindingContext as ContactUs1ViewModel)?.ShoworHiddenProducts(item);
            }
        }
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
            var Resource = new ContactUs1ViewModel(1);
            BindingContext = Resource;
        }
        void EuropeClicked(System.Object sender, EventArgs e)
        {
            ResetBtnColor();
            btn_Europe.BackgroundColor = Color.FromHex("#d52b1e");
            btn_Europe.TextColor = Color.FromHex("#ffffff");
            var Resource = new ContactUs1ViewModel(4);
            BindingContext = Resource;
        }
        void AsiaClicked(System.Object sender, EventArgs e)
        {
            ResetBtnColor();
            btn_Asia.BackgroundColor = Color.FromHex("#d52b1e");
            btn_Asia.TextColor = Color.FromHex("#ffffff");
            var Resource = new ContactUs1ViewModel(2);
            BindingContext = Resource;
        }
        void AustraliaClicked(System.Object sender, EventArgs e)
        {
            ResetBtnColor();
            btn_Australia.BackgroundColor = Color.FromHex("#d52b1e");
            btn_Australia.TextColor = Color.FromHex("#ffffff");
            var Resource = new ContactUs1ViewModel(3);
            BindingContext = Resource;
        }
    }
}
