// Stand-in for the TorleTec mobile web service: the HTTP endpoints the phone app calls, over State.
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TorleTec.Models;

namespace TorleTec.WebService
{
    public static class Server
    {
        const string Core = "webapi/api/core/MobileApp/";
        const int TokenSeconds = 86399;
        static readonly string[] SearchFields = { "OrderNumber", "SalesOrderNumber", "ShoppingCartId", "VendorRef" };
        static readonly Dictionary<string, string> Titles = new()
        {
            ["_sku"] = "SKU", ["_rn"] = "RN", ["_gtin"] = "GTIN", ["_item_desc"] = "Item Description", ["_colorname"] = "Color Name",
            ["_colorcode"] = "Color Code", ["_ctryorigin"] = "Country of Origin", ["_vendorstyle"] = "Vendor Style", ["_brandid"] = "Brand",
            ["_msize1"] = "Size (EU)", ["_cnsz1"] = "Size (CN)", ["_citemsku"] = "Item SKU",
        };

        /// <summary>Builds (does not start) a server on url, e.g. "http://127.0.0.1:5080/", with fresh state from seedFile.</summary>
        public static WebApplication Create(string url, string seedFile)
        {
            var st = State.Load(seedFile);
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(st);
            var app = builder.Build();
            Map(app, st);
            return app;
        }

        /// <summary>The state of a server made by Create: orders, inbox, and the recorded Mails, Emails and Feedback.</summary>
        public static State StateOf(WebApplication app) => app.Services.GetRequiredService<State>();

        static void Map(WebApplication app, State st)
        {
            app.MapPost("webapi/token", async ctx =>
            {
                if (!ctx.Request.HasFormContentType) { await Write(ctx, Json(Err("invalid_request", "Send a form-urlencoded password grant."), 400)); return; }
                var f = await ctx.Request.ReadFormAsync();
                IResult r;
                lock (st)
                {
                    var u = st.UserByName(f["username"]);
                    var now = DateTime.UtcNow;
                    if (f["grant_type"] != "password") r = Json(Err("unsupported_grant_type", "The grant type must be password."), 400);
                    else if (u == null || u.Password != f["password"]) r = Json(Err("invalid_grant", "The user name or password is incorrect."), 400);
                    else
                    {
                        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
                        st.Tokens[token] = (u, now.AddSeconds(TokenSeconds));
                        r = Json(new Dictionary<string, object> { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = TokenSeconds,
                            ["userName"] = u.UserName, [".issued"] = now.ToString("R"), [".expires"] = now.AddSeconds(TokenSeconds).ToString("R") });
                    }
                }
                await Write(ctx, r);
            });

            // Account (TorleTecWebService): no token needed.
            Post<Auth_Prop>(app, st, "webapi/api/core/Account/PasswordHint", (b, _, _) =>
            {
                var u = st.UserByName(b.UserName);
                if (u == null) return Json(new Auth_Prop { UserName = b.UserName, error = "invalid_user", error_description = "There is no account with that user name." }, 400);
                st.Record(new Mail(u.Email, "Your TorleTec password hint", $"Hello {u.UserName}, your password hint is: {u.PasswordHint}"));
                return Json(new Auth_Prop { UserName = u.UserName, error = null });
            }, auth: false);
            Post<Auth_Prop>(app, st, "webapi/api/core/Account/ResetPassword", (b, _, _) =>
            {
                var u = st.UserByName(b.UserName);
                if (u == null || !string.Equals(u.Email, b.email?.Trim(), StringComparison.OrdinalIgnoreCase))
                    return Json(new Auth_Prop { UserName = b.UserName, error = "invalid_request", error_description = "The user name and e-mail address do not match an account." }, 400);
                var code = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
                st.Record(new Mail(u.Email, "Reset your TorleTec password", $"Hello {u.UserName}, choose a new password with reset code {code}."));
                return Json(new Auth_Prop { UserName = u.UserName, error = null });
            }, auth: false);
            Post<Write_Email>(app, st, Core + "WriteEmail", (b, _, _) =>
            {
                st.Emails.Add(b);
                Console.WriteLine($"MAIL to support@torletec.example: from {b.Name} <{b.WEmail}> ({b.Organization}), order {b.OrderNumber}: {b.Message}");
                return Json(true);
            }, auth: false);

            // Organisation and orders (OrganizationWebService).
            Post<OrganizationDetail_Info>(app, st, Core + "OrganizationDetail", (b, u, _) =>
            {
                st.Devices.RemoveAll(d => d.UserId == u.UserId && d.Info.DeviceUUId == b.DeviceUUId);
                st.Devices.Add(new Device(u.UserId, b));
                Console.WriteLine($"DEVICE {u.UserName}: {b.DeviceUUId} {b.DeviceModel} {b.DevicePlatform} {b.DeviceVersion}");
                var org = st.Org(u);
                var a = As<Address>(org.Address);
                (a.OrganizationId, a.Email) = (org.OrganizationId, u.Email);
                return Json(new organization_info { UserId = u.UserId, UserName = u.UserName, Address = a,
                    OrgContext = new OrgContext { OrganizationId = org.OrganizationId, OrganizationName = org.OrganizationName } });
            });
            Post<OrdersCountResponse>(app, st, Core + "GetOrderCounts", (b, u, _) =>
            {
                if (!Mine(b.OrganizationDetail?.UserId, u)) return Forbidden();
                var text = Field(b, b.SearchType);
                var mine = st.OrdersOf(u.UserId).Where(o => Matches(o, b.SearchType, text)).ToList();
                int Count(int retailer, int type) => mine.Count(o => o.RetailerId == retailer && o.OrderType == type);
                b.MobileOrderCountList = u.RetailerIds.Select(id => st.Retailers.First(r => r.RetailerId == id)).Select(r => new MobileOrderCountList
                {
                    RetailerId = r.RetailerId, RetailerName = r.RetailerName, HasApproval = r.HasApproval, HasStagedOrder = r.HasStagedOrder,
                    HasReleasedOrder = r.HasReleasedOrder, ApprovalCount = Count(r.RetailerId, 1), NewOrderCount = Count(r.RetailerId, 2), ReleasedOrderCount = Count(r.RetailerId, 3),
                }).ToList();
                return Json(b);
            });
            Post<OrderSummaryRequest>(app, st, Core + "GetOrderSummary", (b, u, _) =>
            {
                if (!Mine(b.UserId, u)) return Forbidden();
                var text = Field(b, b.SearchType);
                var rows = st.OrdersOf(u.UserId).Where(o => o.RetailerId == b.RetailerId && o.OrderType == b.OrderType && Matches(o, b.SearchType, text)).OrderBy(o => o.POCtrlNo);
                return Json(Page(rows, b.PageSize, b.PageNumber).Select(As<OrderSummaryResponse>).ToList());
            });
            Post<OrderListRequest>(app, st, Core + "GetOrderList", (b, u, _) =>
            {
                if (!Mine(b.UserId, u)) return Forbidden();
                var wanted = (b.SearchList ?? Array.Empty<string>()).Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => v.Trim()).ToHashSet(StringComparer.OrdinalIgnoreCase);
                var rows = st.OrdersOf(u.UserId).Where(o => (b.RetailerId == 0 || o.RetailerId == b.RetailerId)
                    && new[] { o.OrderNumber, o.SalesOrderNumber, o.ShoppingCartId == "0" ? null : o.ShoppingCartId, o.VendorRef }.Any(wanted.Contains));
                return Json(rows.OrderBy(o => o.POCtrlNo).Select(As<OrderListResponse>).ToList());
            });
            Post<OrdernumberPocRequest>(app, st, Core + "GetOrderDetailByPOCtrlNo", (b, u, _) =>
            {
                if (!Mine(b.OrganizationDetail?.UserId, u)) return Forbidden();
                var o = st.Orders.FirstOrDefault(x => x.POCtrlNo == b.ProductionOrderId && x.UserId == u.UserId);
                if (o == null) return Json(new { Message = $"No order with POCtrlNo {b.ProductionOrderId}." }, 404);
                var d = As<MobileOrderDetail>(o);
                d.OrderTrackingNumberList = o.TrackingNumbers.Count == 0 ? new() { new OrderTrackingNumber { ProductionOrderId = 0 } }
                    : o.TrackingNumbers.Select(t => new OrderTrackingNumber { ProductionOrderId = o.POCtrlNo, TrackingNumber = t }).ToList();
                return Json(new OrdernumberPocResponse
                {
                    MobileOrderDetail = d,
                    MobileOrderlineDetailList = o.Lines.Select(l => new MobileOrderlineDetail { OrderLineId = l.__orderlineid, ItemCode = l.__productarticlenumber,
                        ItemDescription = l.__productname, PrintshopName = l.PrintshopName, Quantity = l.__adjustedquantity }).ToList(),
                    HasNotifyMe = st.Subscriptions.Any(s => s.UserId == u.UserId && s.POCtrlNo == o.POCtrlNo.ToString() && s.IsEnabled),
                });
            });
            Post<OrderLineRequest>(app, st, Core + "GetOrderLine", (b, u, _) =>
            {
                if (!Mine(b.OrganizationDetail?.UserId, u)) return Forbidden();
                var line = st.Orders.Where(o => o.UserId == u.UserId).SelectMany(o => o.Lines).FirstOrDefault(l => l.__orderlineid == b.OrderLineId);
                if (line == null) return Json(new OrderLineResponse { OrderLine = new(), Columns = new(), ErrorMessage = $"No order line {b.OrderLineId}." }, 404);
                var plain = As<OrderLine>(line);
                var columns = typeof(OrderLine).GetProperties().Where(p => p.Name.StartsWith('_') && !p.Name.StartsWith("__"))
                    .Where(p => p.GetValue(plain) is { } v && !Equals(v, 0) && !Equals(v, ""))
                    .Select(p => new Column { Field = p.Name, Title = Titles.GetValueOrDefault(p.Name) ?? CultureInfo.InvariantCulture.TextInfo.ToTitleCase(p.Name.Trim('_').Replace('_', ' ')) });
                return Json(new OrderLineResponse { OrderLine = new() { plain }, Columns = columns.ToList() });
            });
            Post<OrderconfirmationRequest>(app, st, Core + "GetConfirmationHtml", (b, u, _) =>
            {
                Func<string, string> h = WebUtility.HtmlEncode;
                var orders = st.OrdersOf(u.UserId).Where(o => o.ShoppingCartId != "0" && o.ShoppingCartId == b.ShoppingCartId).OrderBy(o => o.POCtrlNo).ToList();
                if (orders.Count == 0) return Html($"<html><body><h3>Order confirmation</h3><p>Shopping cart {h(b.ShoppingCartId)} was not found.</p></body></html>", 404);
                var sb = new StringBuilder($"<html><head><meta charset=\"utf-8\"><title>Order confirmation {h(b.ShoppingCartId)}</title></head><body>"
                    + $"<h3>{h(st.Org(u).OrganizationName)}</h3><p>Order confirmation for shopping cart <b>{h(b.ShoppingCartId)}</b></p><table border=\"1\">"
                    + "<tr><th>Order</th><th>Sales order</th><th>Vendor ref</th><th>Item</th><th>Description</th><th>Quantity</th></tr>");
                foreach (var o in orders)
                    foreach (var l in o.Lines)
                        sb.Append($"<tr><td>{h(o.OrderNumber)}</td><td>{h(o.SalesOrderNumber)}</td><td>{h(o.VendorRef)}</td><td>{h(l.__productarticlenumber)}</td><td>{h(l.__productname)}</td><td>{l.__adjustedquantity}</td></tr>");
                sb.Append($"<tr><td colspan=\"5\">Total ({orders.Count} orders)</td><td>{orders.Sum(o => o.Lines.Sum(l => l.__adjustedquantity))}</td></tr></table></body></html>");
                return Html(sb.ToString());
            });
            Post<RequestApproval_info>(app, st, Core + "UpdateApproveOrderStatus", (b, u, _) =>
            {
                if (!Mine(b.OrgDetail?.UserId, u)) return Forbidden();
                if (!bool.TryParse(b.UpdateStatus, out var approve)) return Json(new { Message = "UpdateStatus must be \"true\" or \"false\"." }, 400);
                var key = b.ApproveOrdersListData?.SalesOrderNo;
                var pending = st.OrdersOf(u.UserId).Where(o => o.OrderType == 1).ToList();
                // The sales order number; an order number of a pending order stands for its sales order.
                var so = pending.FirstOrDefault(o => o.SalesOrderNumber == key || o.OrderNumber == key)?.SalesOrderNumber;
                var hit = pending.Where(o => so != null && o.SalesOrderNumber == so).ToList();
                if (hit.Count == 0) return Json(new List<RequestApproval_info>(), 404);
                var status = approve ? "Approved" : "Declined";
                foreach (var o in hit)
                    (o.Status, o.StatusDisplay, o.OrderType, o.ApprovalComment) = (approve ? State.ApprovedStatus : State.DeclinedStatus, status, approve ? 2 : 1, b.ApproveOrdersListData.Comment);
                var numbers = string.Join(",", hit.Select(o => o.OrderNumber));
                Console.WriteLine($"APPROVAL by {u.UserName}: {so} {status} ({numbers})");
                return Json(new[] { new RequestApproval_info { UpdateStatus = status, OrgDetail = b.OrgDetail, ApproveOrdersListData =
                    new Approval_info { SalesOrderNo = so, Comment = b.ApproveOrdersListData.Comment, Salesorders = numbers, UpdateStatus = status } } });
            });

            // Notifications (NotificationWebService).
            Post<organization_info>(app, st, Core + "GetUserNotificationSettings", (b, u, _) =>
                Mine(b.UserId, u) ? Json(u.Notifications) : Forbidden());
            Post<GetMessagesRequest>(app, st, Core + "GetMessagesForInboxByUserId", (b, u, _) =>
            {
                if (!Mine(b.UserId, u)) return Forbidden();
                var rows = st.Inbox.Where(m => m.UserId == u.UserId).OrderByDescending(m => m.CreatedDate).ThenByDescending(m => m.MessageId);
                return Json(Page(rows, b.PageSize, b.PageNumber).Select(As<GetMessagesResponse>).ToList());
            });
            app.MapGet("webapi/api/mobile/Notification/GetInboxUnReadMessageCount", (HttpContext ctx) =>
            {
                string id = ctx.Request.Query["userId"];
                lock (st) return Results.Text(st.Inbox.Count(m => m.UserId == id && !m.IsRead).ToString(), "text/plain");
            });
            Post<NotifyMeRequest>(app, st, Core + "UpdateNotification", (b, u, _) =>
            {
                if (!Mine(b.UserId, u)) return Forbidden();
                if (string.IsNullOrEmpty(b.POCtrlNo))
                {   // No order: switch the user's setting of that subscription type.
                    var setting = u.Notifications.FirstOrDefault(n => n.SubscriptionType == b.SubscriptionType);
                    if (setting == null) return Json(false, 404);
                    setting.IsEnabled = b.IsEnabled;
                    return Json(true);
                }
                if (!st.Orders.Any(o => o.UserId == u.UserId && o.POCtrlNo.ToString() == b.POCtrlNo)) return Json(false, 404);
                var sub = st.Subscriptions.FirstOrDefault(s => s.UserId == u.UserId && s.POCtrlNo == b.POCtrlNo && s.SubscriptionType == b.SubscriptionType);
                if (sub == null) st.Subscriptions.Add(sub = new NotifyMeRequest { UserId = u.UserId, POCtrlNo = b.POCtrlNo, SubscriptionType = b.SubscriptionType });
                (sub.IsEnabled, sub.OrderStatus) = (b.IsEnabled, b.OrderStatus);
                Console.WriteLine($"NOTIFY-ME {u.UserName}: order {b.POCtrlNo} type {b.SubscriptionType} {(b.IsEnabled ? "on" : "off")}");
                return Json(true);
            });
            Post<UpdateNotificationRequest>(app, st, Core + "UpdatePushNotificationMessageQueue", (b, u, _) =>
            {
                if (!Mine(b.UserId, u)) return Forbidden();
                foreach (var p in st.PushQueue.Where(p => p.UserId == u.UserId)) Console.WriteLine($"PUSH to {u.UserName}: {p.Message}");
                return Json(st.PushQueue.RemoveAll(p => p.UserId == u.UserId));
            });
            Post<NotificationsettingList>(app, st, "webapi/api/core/Notification/UpdateMessageStatusWithMarkAll", (b, u, _) =>
            {
                if (!Mine(b.UserId, u)) return Forbidden();
                var changed = st.Inbox.Where(m => m.UserId == u.UserId && m.IsRead != b.IsRead).ToList();
                changed.ForEach(m => m.IsRead = b.IsRead);
                return Json(changed.Count);
            });
            Post<organization_info>(app, st, Core + "GetMessageListTaskAsync", (b, u, _) =>
            {
                if (!Mine(b.UserId, u)) return Forbidden();
                return Json(new GetMessageListTaskAsync_Response
                {
                    PartnerHolidayList = st.Holidays.Where(x => x.RetailerId == 0 || u.RetailerIds.Contains(x.RetailerId)).OrderBy(x => x.EndDate).Select(As<PartnerHolidayList>).ToList(),
                    AnnouncementList = st.Announcements.Where(a => a.OrganizationId == 0 || a.OrganizationId == u.OrganizationId).Select(a => (object)a.Text).ToList(),
                });
            });

            // Feedback (Feedbackservices): details in the query, body a FeedbackRequest or a bare JSON string.
            Post<JToken>(app, st, Core + "SendFeedback", (b, u, ctx) =>
            {
                var req = b.Type == JTokenType.Object ? b.ToObject<FeedbackRequest>() : new FeedbackRequest { Message = b.Type == JTokenType.String ? (string)b : null };
                string Q(string name, string fallback) => string.IsNullOrEmpty(ctx.Request.Query[name]) ? fallback : ctx.Request.Query[name].ToString();
                var entry = new FeedbackEntry(Q("userId", req.UserId ?? u.UserId), Q("comment", req.Message), Q("webpage", req.webpage), Q("version", req.version));
                if (!Mine(entry.UserId, u)) return Forbidden();
                if (string.IsNullOrWhiteSpace(entry.Comment)) return Json(false, 400);
                st.Feedback.Add(entry);
                Console.WriteLine($"FEEDBACK from {entry.UserId} (page '{entry.Webpage}', version '{entry.Version}'): {entry.Comment}");
                return Json(true);
            });
        }

        /// <summary>Maps a JSON POST: checks the Bearer token (unless auth is false), reads the body with Newtonsoft and runs h under the state lock.</summary>
        static void Post<T>(WebApplication app, State st, string path, Func<T, SeedUser, HttpContext, IResult> h, bool auth = true) =>
            app.MapPost(path, async (HttpContext ctx) =>
            {
                var text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
                lock (st)
                {
                    var header = ctx.Request.Headers.Authorization.ToString();
                    var user = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && st.Tokens.TryGetValue(header[7..].Trim(), out var t)
                        && t.Expires > DateTime.UtcNow ? t.User : null;
                    if (auth && user == null) return Json(new { Message = "Authorization has been denied for this request." }, 401);
                    T body;
                    try { body = JsonConvert.DeserializeObject<T>(text); }
                    catch (JsonException e) { return Json(new { Message = "The request body is not valid JSON: " + e.Message }, 400); }
                    return body == null ? Json(new { Message = "A request body is required." }, 400) : h(body, user, ctx);
                }
            });

        /// <summary>A user id in a request must be the token's user (or left out).</summary>
        static bool Mine(string userId, SeedUser u) => string.IsNullOrEmpty(userId) || userId == u.UserId;
        static IResult Forbidden() => Json(new { Message = "That user id does not belong to this token." }, 403);
        /// <summary>The value of the request's search field named by searchType, or null when that is not one of the four.</summary>
        static string Field(object o, string searchType) => SearchFields.Contains(searchType) ? o.GetType().GetProperty(searchType).GetValue(o) as string : null;
        static bool Matches(SeedOrder o, string searchType, string text) =>
            string.IsNullOrEmpty(text) || (Field(o, searchType) ?? "").Contains(text.Trim(), StringComparison.OrdinalIgnoreCase);
        /// <summary>Page number (from 1) of the rows, size rows a page; all rows when size is not positive.</summary>
        static IEnumerable<T> Page<T>(IEnumerable<T> rows, int size, int number) =>
            size <= 0 ? rows : rows.Skip((Math.Max(number, 1) - 1) * size).Take(size);
        /// <summary>Copies the properties two types share (through JSON), e.g. an order into a reply row.</summary>
        static T As<T>(object o) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(o));
        static Dictionary<string, string> Err(string error, string description) => new() { ["error"] = error, ["error_description"] = description };
        static IResult Json(object o, int status = 200) => Results.Content(JsonConvert.SerializeObject(o), "application/json", Encoding.UTF8, status);
        static IResult Html(string html, int status = 200) => Results.Content(html, "text/html", Encoding.UTF8, status);
        static Task Write(HttpContext ctx, IResult r) => r.ExecuteAsync(ctx);
    }
}
