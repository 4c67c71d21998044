/*
 * Lists the partner holidays and the announcements stored under "alerts and news" at sign-in.
 */
using System.Linq;
using TorleTec.Models;
using Xamarin.Forms;

namespace TorleTec.View
{
    public class Alerts_and_News : ContentPage
    {
        public Alerts_and_News()
        {
            // The entry must have been stored under "alerts and news" before this page opens; a
            // missing key throws, and null lists in it make the Select calls below throw.
            var alertnews = (GetMessageListTaskAsync_Response)Application.Current.Properties["alerts and news"];
            Title = "Alerts and News";
            // Each holiday reads as name, description and end date, the date as short month,
            // two-digit day, comma and four-digit year; holidays come first, then announcements by
            // their ToString.
            var holidays = alertnews.PartnerHolidayList.Select(h => string.Format("{0}: {1} ({2:MMM dd,yyyy})", h.Name, h.HolidayDescription, h.EndDate));
            Content = new ListView
            {
                ItemsSource = holidays.Concat(alertnews.AnnouncementList.Select(a => a.ToString())).ToList()
            };
        }
    }
}
