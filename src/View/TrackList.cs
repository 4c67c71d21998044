/*
 * Lists the tracking numbers of the order stored under "OrderDetailByPOCtrlNo".
 */
using System.Linq;
using TorleTec.Models;
using Xamarin.Forms;

namespace TorleTec.View
{
    public class TrackList : ContentPage
    {
        public TrackList()
        {
            // Throws when nothing is stored under "OrderDetailByPOCtrlNo", so the order detail
            // must be loaded first.
            var order = (OrdernumberPocResponse)Application.Current.Properties["OrderDetailByPOCtrlNo"];
            Title = "Tracking Numbers";
            // One text row per tracking number, in the order the service sent them.
            Content = new ListView
            {
                ItemsSource = order.MobileOrderDetail.OrderTrackingNumberList.Select(t => t.TrackingNumber).ToList()
            };
        }
    }
}
