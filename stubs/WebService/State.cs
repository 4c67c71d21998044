// Stand-in for the TorleTec mobile web service: seed data types and the mutable in-memory state of one server.
using Newtonsoft.Json;
using TorleTec.Models;

namespace TorleTec.WebService
{
    public class SeedUser
    {
        public string UserId, UserName, Password, Email, PasswordHint;
        public long OrganizationId;
        public List<int> RetailerIds = new();
        public List<Notification_setting> Notifications = new();
    }

    public class SeedOrg : OrgContext { public Address Address { get; set; } }

    /// <summary>An order line as the app's OrderLine plus the print shop the detail list shows.</summary>
    public class SeedLine : OrderLine { public string PrintshopName { get; set; } }

    public class SeedOrder : MobileOrderDetail
    {
        public string UserId { get; set; }
        public int RetailerId { get; set; }
        /// <summary>1 = pending approval, 2 = sales/staged orders, 3 = open/recent orders.</summary>
        public int OrderType { get; set; }
        public string Price { get; set; }
        public string BillTo { get; set; }
        public string ShipTo { get; set; }
        public string ApprovalComment { get; set; }
        public List<string> TrackingNumbers { get; set; } = new();
        public List<SeedLine> Lines { get; set; } = new();
        public bool Declined => Status == State.DeclinedStatus;
    }

    public class SeedHoliday : PartnerHolidayList { public int RetailerId { get; set; } }
    public class Announcement { public long OrganizationId; public string Text; }
    public class InboxMessage : GetMessagesResponse { public string UserId { get; set; } }
    public class PushEntry { public string UserId, Message; }
    public record Mail(string To, string Subject, string Body);
    public record FeedbackEntry(string UserId, string Comment, string Webpage, string Version);
    public record Device(string UserId, OrganizationDetail_Info Info);

    /// <summary>Everything one server instance knows; seeded from seed.json and changed by the endpoints.</summary>
    public class State
    {
        public const int ApprovedStatus = 20, DeclinedStatus = 90;
        public List<SeedOrg> Organizations = new();
        public List<SeedUser> Users = new();
        public List<MobileOrderCountList> Retailers = new();
        public Dictionary<string, Address> Addresses = new();
        public List<SeedOrder> Orders = new();
        public List<SeedHoliday> Holidays = new();
        public List<Announcement> Announcements = new();
        public List<InboxMessage> Inbox = new();
        public List<PushEntry> PushQueue = new();
        public List<NotifyMeRequest> Subscriptions = new();

        // Recorded side effects, for tests.
        public readonly List<Mail> Mails = new();
        public readonly List<Write_Email> Emails = new();
        public readonly List<FeedbackEntry> Feedback = new();
        public readonly List<Device> Devices = new();
        public readonly Dictionary<string, (SeedUser User, DateTime Expires)> Tokens = new();

        public static State Load(string seedFile)
        {
            var s = JsonConvert.DeserializeObject<State>(File.ReadAllText(seedFile));
            foreach (var o in s.Orders)
            {
                var user = s.User(o.UserId) ?? throw new InvalidDataException($"order {o.POCtrlNo}: unknown user {o.UserId}");
                o.OrganizationName = s.Org(user).OrganizationName;
                o.BillingAddress = s.Addresses[o.BillTo];
                o.DeliveryAddress = s.Addresses[o.ShipTo];
                foreach (var l in o.Lines) l.__productionorderid = (int)o.POCtrlNo;
            }
            return s;
        }

        public SeedUser User(string id) => Users.FirstOrDefault(u => u.UserId == id);
        public SeedUser UserByName(string name) => Users.FirstOrDefault(u => string.Equals(u.UserName, name?.Trim(), StringComparison.OrdinalIgnoreCase));
        public SeedOrg Org(SeedUser u) => Organizations.First(o => o.OrganizationId == u.OrganizationId);
        /// <summary>The user's orders that still count: declined ones are gone from every list.</summary>
        public IEnumerable<SeedOrder> OrdersOf(string userId) => Orders.Where(o => o.UserId == userId && !o.Declined);

        public void Record(Mail m) { Mails.Add(m); Console.WriteLine($"MAIL to {m.To}: {m.Subject} | {m.Body}"); }
    }
}
