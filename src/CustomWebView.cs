/*
 * A web view that shows a document shipped with the app, named by Uri (such as
 * "Help-Mobile-e-en.pdf"); the platform's renderer loads it from the app's documents.
 */
using Xamarin.Forms;

namespace TorleTec
{
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(nameof(Uri), typeof(string), typeof(CustomWebView), default(string));

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
