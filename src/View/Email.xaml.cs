/*
 * Contact form page that shows or hides its entry fields based on whether stored authorization
 * data marks the user as logged in. It then sends the form through the web service and opens the
 * ContactUs page. Guests type name, email, organization, order number and message. Logged-in users
 * type only order number and message, and the rest is taken from stored organization details. The
 * constructor and the send handler each call the login check separately, so the state is read
 * again at send time.
 */
using TorleTec.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Email : ContentPage
	{
		public Email ()
		{
			InitializeComponent ();
            this.BeforeLogineMail.IsVisible = true;
            // Logged-in users do not see the identity fields, because the send handler fills those
            // values from stored organization details.
            if (IsCurrentlyLogin())
            {
                Name.IsVisible = false;
                email.IsVisible = false;
                Organization.IsVisible = false;
                OrderNumber.IsVisible = true;
                Message.IsVisible = true;
            }
            else
            {
                Name.IsVisible = true;
                email.IsVisible = true;
                Organization.IsVisible = true;
                OrderNumber.IsVisible = true;
                Message.IsVisible = true;
            }
           
        }
        public bool IsCurrentlyLogin()
        {
            try
            {
                // A missing key returns false, and any exception, such as a failed cast, is caught
                // and also returns false.
                if (Application.Current.Properties.ContainsKey("authorizationdata"))
                {
                    if (((Auth_Prop)Application.Current.Properties["authorizationdata"]).LoggedIn)
                    {
                        return true;
                    }
                    else
                    { return false; }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        async void SendButton_Clicked(object sender, EventArgs e)
        {
            if (!IsCurrentlyLogin())
            {
                // Fields are checked in order, and the first empty one raises an alert and nothing
                // is sent.
                if (this.Name.Text == string.Empty)
                {
                    await DisplayAlert("Alert", "Name Required", "Ok", "Cancel");
                }
                else if (this.email.Text == string.Empty)
                {
                    await DisplayAlert("Alert", "Email Required", "Ok", "Cancel");
                }
                else if (this.Organization.Text == string.Empty)
                {
                    await DisplayAlert("Alert", "Organization Required", "Ok", "Cancel");
                }
                else if (this.OrderNumber.Text == string.Empty)
                {
                    await DisplayAlert("Alert", "Order Number Required", "Ok", "Cancel");
                }
                else
                {
                    var webService = new TorleTecWebService();
                    var model = new Write_Email() { Name = this.Name.Text, WEmail = this.email.Text,Organization=this.Organization.Text,OrderNumber=this.OrderNumber.Text,Message=this.Message.Text };
                    // Awaiting the send means navigation happens only after WriteEmail completes.
                    await webService.WriteEmail(model);
                    await Navigation.PushAsync(new ContactUs());
                }

            }
            else
            {
                var webService = new TorleTecWebService();
                
                    organization_info organizationInfo = (organization_info)Application.Current.Properties["organizationdetails"];
                // The organization field is filled with the stored organization id as a string
                // rather than a typed name.
                Write_Email model = new Write_Email()
                {
                    Name = organizationInfo.UserName,
                    WEmail = organizationInfo.Address.Email,
                    Organization= organizationInfo.Address.OrganizationId.ToString(),
                    OrderNumber=this.OrderNumber.Text,
                    Message=this.Message.Text
                };
                await webService.WriteEmail(model);
                await Navigation.PushAsync(new ContactUs());
            }
            
        }
    }
}
