/*
 * Shows the order confirmation HTML that the service built for a shopping cart.
 */
using Xamarin.Forms;

namespace TorleTec.View
{
    public class OrderCnfrmPage : ContentPage
    {
        public OrderCnfrmPage(string html)
        {
            this.SetBinding(TitleProperty, "OrderList_Orderconfirmation");
            Content = new WebView
            {
                Source = new HtmlWebViewSource { Html = html },
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }
    }
}
