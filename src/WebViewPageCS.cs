/*
 * Builds a page in code that holds a single CustomWebView below a 20-unit top inset.
 */
using Xamarin.Forms;

namespace TorleTec
{
    public class WebViewPageCS : ContentPage
    {
        public WebViewPageCS()
        {
            Padding = new Thickness(0, 20, 0, 0);

            var content = new StackLayout();
            // FillAndExpand on both axes lets the web view take all of the stack's space.
            content.Children.Add(new CustomWebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            });
            Content = content;
        }
    }
}
