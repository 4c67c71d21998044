/*
 * Shows the logo centred on a white page without a navigation bar, then after the appearing
 * animation replaces the application's main page with MainPage.
 */
using Xamarin.Forms;

namespace TorleTec.ViewModels
{
    public class SplashPage : ContentPage
    {
        Image SplashImage;
        public SplashPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            AbsoluteLayout layout = new AbsoluteLayout();
            SplashImage = new Image {
                Source = "TorletecLogo.png"
            };
            // SET ALL THE PROPERTIES FOR IMAGE
            AbsoluteLayout.SetLayoutFlags(SplashImage, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(SplashImage, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // ADD IMAGE TO LAYOUT
            layout.Children.Add(SplashImage);
            this.Padding = 20;
            this.BackgroundColor = Color.FromHex("#ffffff");
            this.Content = layout;
           
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The image already has scale 1, so this await mainly holds the splash on screen for
            // 2000 ms before switching.
            await SplashImage.ScaleTo(1.0, 2000);
            // Setting MainPage instead of pushing a page leaves no way back to the splash.
            Application.Current.MainPage = new MainPage();
        }
    }
  
}
