/*
 * Lets a user request a password reset: the click handler pairs the username saved in application
 * properties with the typed email, sends both through TorleTecWebService.ResetPassword, then opens
 * Login on success or shows the returned error.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using Plugin.DeviceInfo;
using TorleTec.ViewModels;
using Newtonsoft.Json;
using I18NPortable;
using TorleTec.Models;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPass : ContentPage
    {
        public ForgotPass()
        {
            InitializeComponent();
            BindingContext = new MainPageViewModel { CurrentPage = this };           
        }
        private async void ResetPassword_Clicked(object sender, EventArgs e)
        {
            // If no username was saved in application properties, the click does nothing at all,
            // with no alert and no request.
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("username"))
            {
                string username = Xamarin.Forms.Application.Current.Properties["username"].ToString();
                if (Email.Text == string.Empty)
                {
                    await DisplayAlert("Alert", "Email is Required", "Ok", "Cancel");
                }
                else
                {
                    var service = new TorleTecWebService();
                    var account = new Auth_Prop();
                    account.UserName = username;
                    account.email = Email.Text;
                    account = await service.ResetPassword(account);
                    // A null or empty error marks success; otherwise the error and its description
                    // become the alert title and message.
                    if (string.IsNullOrEmpty(account.error))
                    {
                        await Navigation.PushAsync(new Login());
                    }
                    else
                    {
                        await DisplayAlert(account.error, account.error_description, "OK");
                    }
                }
                
            }
        }
    }
}
