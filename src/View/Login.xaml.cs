/*
 * Code-behind for the login page. The constructor restores remembered credentials from
 * Application.Current.Properties under the keys "Is_Rem", "UserName" and "Password". The login
 * handler writes those keys back only after a successful sign-in. Sign-in validates the entries,
 * calls the login service, loads organization data, order counts and notifications, and then
 * replaces the app's MainPage. The other handlers request a password hint, open a forgot-password
 * page, and keep a "response" entry in step with the remember toggle while "authorizationdata"
 * reports a logged-in user.
 */
using System;
using System.Collections.Generic;
using TorleTec.ViewModels;
using TorleTec.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        Auth_Prop en;
        /// <summary>
        /// Supplies the alert titles, messages and button captions. It is a separate instance from
        /// the view model set as BindingContext.
        /// </summary>
        MainPageViewModel MpV;  

        public Login()
        {
            MpV = new MainPageViewModel();
            InitializeComponent();
            // On first run "Is_Rem" is absent, so the fields are cleared and the toggle is off.
            if (Application.Current.Properties.ContainsKey("Is_Rem"))
            {
                Toggle.IsToggled = Convert.ToBoolean(Application.Current.Properties["Is_Rem"]);
                if (Toggle.IsToggled)
                {
                    // Login sets "Is_Rem" to true only after storing "Password", so both keys are
                    // expected to exist whenever this branch runs.
                    Username.Text = Application.Current.Properties["UserName"].ToString();
                    Password.Text = Application.Current.Properties["Password"].ToString();
                }
                else {
                    Username.Text = "";
                    Password.Text = "";
                }
            }
            else {
                Username.Text = "";
                Password.Text = "";
                Toggle.IsToggled = false;
            }
            // The page binds to a new view model that holds a reference back to this page, not to
            // MpV.
            BindingContext = new MainPageViewModel
            {
                CurrentPage = this
            };
            Myindicator.IsRunning = false;
        }
        void ToolbarClicked(object sender, System.EventArgs e)
        {
           
            
        }

        async void LoginButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The indicator starts before validation. Early returns still pass through the
                // finally block, which stops it.
                Myindicator.IsRunning = true;

                // The constructor initializes the entries to "", so an untouched field is caught
                // here.
                if (Username.Text == string.Empty)
                {
                    await DisplayAlert(MpV.Validation_Alert, MpV.Validation_User, MpV.Validation_Ok, MpV.Validation_Cancel);
                    return;
                }
                if (Password.Text == string.Empty)
                {
                    await DisplayAlert(MpV.Validation_Alert, MpV.Validation_Pass, MpV.Validation_Ok, MpV.Validation_Cancel);
                    return;
                }
                TorleTecWebService webService = new TorleTecWebService();
                Auth_Prop auth_Prop = new Auth_Prop();
                auth_Prop.UserName = Username.Text;
                auth_Prop.password = Password.Text;
                auth_Prop.UseRefreshToken = false;

                Auth_Prop result = await webService.Loginme(auth_Prop);
                // An empty error means success. Otherwise the server's error_description is shown
                // and nothing is stored.
                if (string.IsNullOrEmpty(result.error))
                {
                    OrganizationWebService organizationWebService = new OrganizationWebService();
                    await organizationWebService.GetOrganizationdata();
                    OrdersCountResponse response = new OrdersCountResponse();
                    await organizationWebService.GetOrderCounts(response);
                    Service.NotificationWebService notificationService = new Service.NotificationWebService();
                    GetMessageListTaskAsync_Response notificationResponse = await notificationService.GetMessageListTaskAsync();
                    Application.Current.Properties["alerts and news"] = notificationResponse;
                    // The cast and the lookup of "organizationdetails" throw if the key is missing
                    // or holds another type. The catch below then shows the exception message.
                    organization_info organizationInfo = ((organization_info)Application.Current.Properties["organizationdetails"]);

                   // The main page is swapped before the credentials are persisted, and the rest
                   // of this handler still runs afterwards.
                   Application.Current.MainPage = new MainPage();
                    Application.Current.Properties["UserName"] = Username.Text;
                    // The password is kept only while remember is on. Removing it keeps a stale
                    // password from surviving a later login without remember.
                    if (Toggle.IsToggled)
                        Application.Current.Properties["Password"] = Password.Text;
                    else
                        Application.Current.Properties.Remove("Password");
                    Application.Current.Properties["Is_Rem"] = Toggle.IsToggled;
                }

                else
                {
                    await DisplayAlert("", result.error_description, MpV.Validation_Ok);
                    
                }
            }
            catch (Exception ex)
            {
                // Any failure from the services, casts or property access ends up here as a plain
                // message alert.
                await DisplayAlert("", ex.Message, MpV.Validation_Ok);
            }
            finally
            {
                Myindicator.IsRunning = false;
            }
        }

        /// <summary>
        /// Returns true only when "authorizationdata" exists and its LoggedIn flag is set. A wrong
        /// stored type throws inside the try and yields false.
        /// </summary>
        public bool IsCurrentlyLogin()
        {

            try
            {
                if (Application.Current.Properties.ContainsKey("authorizationdata"))
                {
                    if (((Auth_Prop)Application.Current.Properties["authorizationdata"]).LoggedIn)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;

            }
        }

        /// <summary>
        /// Does nothing unless a user is logged in. While logged in, the toggle adds or removes the
        /// "response" entry.
        /// </summary>
        async void ToggleClicked(object sender, ToggledEventArgs e)
        {
            if (IsCurrentlyLogin())
            {
                Auth_Prop auth_Prop = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                // Copies only the username, password and refresh token from the stored
                // authorization data.
                Auth_Prop responseObj = new Auth_Prop
                {

                    UserName = auth_Prop.UserName,
                    password = auth_Prop.password,
                    RefreshToken = auth_Prop.RefreshToken
                };
                if (e.Value)
                    Application.Current.Properties["response"] = responseObj;
                else
                {
                    Application.Current.Properties.Remove("response");
                    if (!IsCurrentlyLogin())
                    {
                        auth_Prop.UserName = "";
                        auth_Prop.password = "";

                    }

                }
            }
        }

        async void PasswordHint_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Uses the same indicator and finally pattern as login. Only the username is
                // validated, because the hint request needs nothing else.
                Myindicator.IsRunning = true;

                if (Username.Text == string.Empty)
                {
                    await DisplayAlert(MpV.Validation_Alert, MpV.Validation_User, MpV.Validation_Ok, MpV.Validation_Cancel);
                    return;
                }

                TorleTecWebService webService = new TorleTecWebService();
                Auth_Prop auth_Prop = new Auth_Prop();
                auth_Prop.UserName = Username.Text;

                // Exceptions from this call are swallowed by the empty catch, so a failure shows
                // no alert.
                Auth_Prop result = await webService.PasswordHint(auth_Prop);

                // On success a fixed hint message is shown. On failure the server's error code
                // becomes the alert title.
                if (string.IsNullOrEmpty(result.error))
                    await DisplayAlert(MpV.Validation_Alert, MpV.Validation_PasswordHint, MpV.Validation_Ok, MpV.Validation_Cancel);
                else
                    await DisplayAlert(result.error, result.error_description, MpV.Validation_Ok);
            }
            catch (Exception )
            {
            }
            finally
            {
                Myindicator.IsRunning = false;
            }

        }


        async void Resetpassword_Clicked(object sender, EventArgs e)
        {
            if (Username.Text == string.Empty)
            {
                await DisplayAlert(MpV.Validation_Alert, MpV.Validation_User, MpV.Validation_Ok, MpV.Validation_Cancel);
                return;
            }
            else
            {
                // Hands the username to ForgotPass under the lowercase key "username", which is
                // distinct from the "UserName" key used for remember-me.
                Application.Current.Properties["username"] = Username.Text;

                await Navigation.PushAsync(new ForgotPass());
                this.BackgroundColor = Color.White;

            }
        }


    }
}
