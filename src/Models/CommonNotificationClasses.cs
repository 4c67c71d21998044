using System;

namespace TorleTec.Models
{
    public class FeedbackRequest
    {
        public string Message { get; set; }
        public string UserId { get; set; } 
        public string version { get; set; } 
        public string webpage { get; set; }
    }
    public class Notification
    {
        public string HolidayDescription { get; set; }
        public string Name { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class NotifyMeRequest
    {
        public string POCtrlNo { get; set; }
        public int SubscriptionType { get; set; }
        public bool IsEnabled { get; set; }
        public string UserId { get; set; }
        public string OrderStatus { get; set; }
    }

    public class UpdateNotificationRequest
    {
        public string Status { get; set; }
        public string UserId { get; set; }
    }
}
