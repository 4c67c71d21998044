/*
 * Plain request and response shapes for feedback, partner holidays, order notifications, paged
 * message retrieval and email contact. None of them has any logic.
 */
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
    public class PartnerHolidayList
    {
        public string HolidayDescription { get; set; }
        public string Name { get; set; }
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// Turns a subscription of the given SubscriptionType on or off for one PO control number and
    /// user.
    /// </summary>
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

    /// <summary>
    /// Has the same int SubscriptionType as NotifyMeRequest, together with a description and an
    /// enabled flag.
    /// </summary>
    public class Notification_setting
    {
        public int SubscriptionType { get; set; }
        public string Description { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class NotificationsettingList
    {
        public string UserId { get; set; }
        public bool IsRead { get; set; }
    }

    /// <summary>
    /// Messages are asked for one page at a time, with PageSize items on page PageNumber.
    /// </summary>
    public class GetMessagesRequest
    {
        public string UserId { get; set; }
        public int PageSize { get; set; }
        public int PageNumber { get; set; }
    }

    /// <summary>
    /// Each message carries its own IsRead flag and creation date.
    /// </summary>
    public class GetMessagesResponse
    {
        public int MessageId { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool IsRead { get; set; }
    }

    public class Write_Email
    {
        public string Name { get; set; }
        public string WEmail { get; set; }
        public string Organization { get; set; }
        public string OrderNumber { get; set; }
        public string Message { get; set; }
    }
}
