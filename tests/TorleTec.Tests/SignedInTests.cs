/*
 * The sign-in jobs and the jobs of a signed-in user, through the real App and pages against the
 * web service stand-in.
 */
using System.IO;
using System.Linq;
using PhonePlatform;
using TorleTec.Models;
using TorleTec.Service;
using TorleTec.View;
using Xamarin.Forms;
using Xunit;
using static TorleTec.Tests.Session;

namespace TorleTec.Tests
{
    /// <summary>
    /// Every test opens its own Session with a service freshly loaded from seed.json. All counts,
    /// order numbers and addresses asserted below are values of that seed file.
    /// </summary>
    public class SignedInTests
    {
        static SearchBar SearchBar => Find<SearchBar>(bar => true);

        /// <summary>
        /// The text is typed and the picker field chosen before the search is sent. Index 1 and 3
        /// give the Sales Order and Vendor Ref first columns, as the column test shows.
        /// </summary>
        static void Search(int field, string text)
        {
            Phone.Type(SearchBar, text);
            Phone.Pick(Find<Picker>(picker => true), field);
            Phone.Search(SearchBar);
        }

        /// <summary>
        /// Keeps labels of a Grid whose parent is the ListView itself, that is the list header, and
        /// leaves out labels inside the row cells.
        /// </summary>
        static string[] Headers => Screen.OfType<Label>().Where(label => label.Parent is Grid && label.Parent.Parent is ListView).Select(label => label.Text).ToArray();

        /// <summary>
        /// Sign-in as alice should store her organisation details, register one device, show both
        /// retailer blocks with their counts and the menu, and keep no password.
        /// </summary>
        [Fact]
        public void SigningInLoadsTheOrganisationCountsAndNewsThenHome()
        {
            using (var session = new Session(withService: true))
            {
                SignIn();
                Assert.IsType<Home>(Current);
                Assert.Equal("101", ((organization_info)Application.Current.Properties["organizationdetails"]).UserId);
                Assert.Single(session.Service.Devices);
                Assert.Contains("Harbor Department Stores", Texts);
                // Button text must match exactly, spacing included: the approval and recent
                // buttons have " :" while the staged button has ":".
                Assert.NotNull(Button("Approval Orders :3"));
                Assert.NotNull(Button("Staged Orders:2"));
                Assert.NotNull(Button("Recent Orders :7"));
                Assert.Contains("Summit Outdoor", Texts);
                Assert.NotNull(Button("Staged Orders:1"));
                Assert.NotNull(Button("Recent Orders :2"));
                Assert.Equal(new[] { "Home", "FAQ", "Policies", "Contact Us", "Feedback", "Help" }, MenuTexts);
                // Remember me is off in this test, so the password must not be kept in Properties.
                Assert.False(Application.Current.Properties.ContainsKey("Password"));
            }
        }

        /// <summary>
        /// A refused sign-in shows the service's message, stays on Login and stores no
        /// authorizationdata.
        /// </summary>
        [Fact]
        public void AWrongPasswordAlertsTheServicesText()
        {
            using (new Session(withService: true))
            {
                SignIn("alice", "wrong");
                Assert.Equal("The user name or password is incorrect.", LastAlert.Message);
                Assert.IsType<Login>(Current);
                Assert.False(Application.Current.Properties.ContainsKey("authorizationdata"));
            }
        }

        [Fact]
        public void RememberMeFillsTheCredentialsAtTheNextStart()
        {
            // A random temporary properties file lets the remembered credentials outlive the first
            // App start.
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (new Session(withService: true, propertiesFile: file))
            {
                // The only Switch on the Login page is taken as the Remember me toggle.
                Phone.Toggle(Find<Switch>(toggle => true));
                SignIn();
                // Sleep comes before the restart, as when the user leaves the app. At that point
                // Xamarin.Forms saves Application.Properties, so the new start can read them from
                // the file.
                Phone.Sleep();
                // The App restarts while the session, and so its service and RestUrl, is still
                // alive.
                Start(file);
                Assert.IsType<Login>(Current);
                Assert.True(Find<Switch>(toggle => true).IsToggled);
                Assert.Equal("alice", Entry("User name").Text);
                Assert.Equal("alice123", Entry("Password").Text);
            }
            File.Delete(file);
        }

        /// <summary>
        /// Only the user name is needed for a hint. Exactly one mail must go to bob's address, and
        /// its body must contain his hint.
        /// </summary>
        [Fact]
        public void APasswordHintIsMailed()
        {
            using (var session = new Session(withService: true))
            {
                Phone.Type(Entry("User name"), "bob");
                Phone.Tap(Label("Password hint"));
                Assert.Equal("Your password hint has been sent to your e-mail address.", LastAlert.Message);
                var mail = session.Service.Mails.Single();
                Assert.Equal("bob@northwind.example", mail.To);
                Assert.Contains("Favourite band and 456", mail.Body);
            }
        }

        /// <summary>
        /// Three steps: with no e-mail the App alerts itself and sends no request. Another user's
        /// address (alice's for carol) makes the service answer invalid_request with no mail.
        /// Carol's own address returns to Login with one mail to her.
        /// </summary>
        [Fact]
        public void ResettingThePasswordNeedsTheUsersEmail()
        {
            using (var session = new Session(withService: true))
            {
                Phone.Type(Entry("User name"), "carol");
                Phone.Tap(Label("Reset password"));
                Assert.IsType<ForgotPass>(Current);
                Phone.Tap(Button("Reset Password"));
                Assert.Equal("Email is Required", LastAlert.Message);
                Phone.Type(Entry("E-mail"), "alice@northwind.example");
                Phone.Tap(Button("Reset Password"));
                Assert.Equal("invalid_request", LastAlert.Title);
                Assert.Empty(session.Service.Mails);
                Phone.Type(Entry("E-mail"), "carol@bluebird.example");
                Phone.Tap(Button("Reset Password"));
                Assert.IsType<Login>(Current);
                Assert.Equal("carol@bluebird.example", session.Service.Mails.Single().To);
            }
        }

        /// <summary>
        /// Each search counts only matching orders, and a kind with no match still shows its button
        /// with 0. For example, VR-8812 leaves two approval orders and no recent ones.
        /// </summary>
        [Fact]
        public void HomeCountsOrdersBySearchInEachPickerField()
        {
            using (new Session(withService: true))
            {
                SignIn();
                Search(0, "HD-1004");
                Assert.NotNull(Button("Staged Orders:1"));
                Search(1, "SO-5001");
                Assert.NotNull(Button("Approval Orders :2"));
                Search(2, "SC-3002");
                Assert.NotNull(Button("Recent Orders :3"));
                Search(3, "VR-8812");
                Assert.NotNull(Button("Approval Orders :2"));
                Assert.NotNull(Button("Recent Orders :0"));
            }
        }

        /// <summary>
        /// Seven recent orders split into a page of 5 and a page of 2. Next appears on the full
        /// first page and is gone on the second, which is shorter than a page.
        /// </summary>
        [Fact]
        public void OrderSummariesPageWithNextOnlyOnAFullPage()
        {
            using (new Session(withService: true))
            {
                SignIn();
                Phone.Tap(Button("Recent Orders :7"));
                Assert.IsType<Listpage>(Current);
                Assert.Equal(5, Rows.Count);
                Assert.StartsWith("HD-1006 | Shipped | Apr 10,2024", Rows[0]);
                Phone.Tap(Button("Next"));
                Assert.Equal(new[] { "HD-1011 | Shipped | Apr 25,2024", "HD-1012 | In Production | Apr 26,2024" }, Rows);
                Assert.Null(Button("Next"));
            }
        }

        /// <summary>
        /// A button with count 0 can still be tapped. Its list has only a "Not Found" header and no
        /// rows.
        /// </summary>
        [Fact]
        public void AnOrderTypeWithNoMatchingOrdersShowsNotFound()
        {
            using (new Session(withService: true))
            {
                SignIn();
                Search(0, "no such order");
                Phone.Tap(Button("Staged Orders:0"));
                Assert.Equal(new[] { "Not Found" }, Headers);
                Assert.Empty(Rows);
            }
        }

        /// <summary>
        /// Each column layout depends on the order type, and the first column follows the picked
        /// search field. Empty search text changes the field but keeps the full counts, so the
        /// staged and recent buttons still read 2 and 7.
        /// </summary>
        [Fact]
        public void SummaryColumnsFollowTheOrderTypeAndTheSearchField()
        {
            using (new Session(withService: true))
            {
                SignIn();
                Phone.Tap(Button("Staged Orders:2"));
                Assert.Equal(new[] { "Order Number", "Organization", "Receive Date" }, Headers);
                Assert.StartsWith("HD-1004 | Northwind Apparel | May 08,2024", Rows[0]);
                Phone.Back();
                Phone.Tap(Button("Approval Orders :3"));
                Assert.IsType<ApprovalList>(Current);
                Assert.Equal(new[] { "Order Number", "Sales Order", "Order Date" }, Headers);
                Assert.StartsWith("HD-1001 | SO-5001 | May 02,2024", Rows[0]);
                Phone.Back();
                Search(1, "");
                Phone.Tap(Button("Staged Orders:2"));
                Assert.Equal(new[] { "Sales Order", "Order Number", "Receive Date" }, Headers);
                Assert.StartsWith("SO-5003 | HD-1004 | May 08,2024", Rows[0]);
                Phone.Back();
                Search(3, "");
                Phone.Tap(Button("Recent Orders :7"));
                Assert.Equal(new[] { "Vendor Ref", "Order Number", "Update On" }, Headers);
                Assert.StartsWith("VR-87001 | HD-1006 | Apr 10,2024", Rows[0]);
            }
        }

        /// <summary>
        /// Bob's block shows approval orders beside one other kind, and its approval button must
        /// still lead to ApprovalList.
        /// </summary>
        [Fact]
        public void AnApprovalButtonBesideOneOtherKindOpensTheApprovalList()
        {
            using (new Session(withService: true))
            {
                SignIn("bob", "bob456");
                Phone.Tap(Button("Approval Orders :2"));
                Assert.IsType<ApprovalList>(Current);
                Assert.StartsWith("MK-3001 | SO-7001 | May 10,2024", Rows[0]);
            }
        }

        /// <summary>
        /// With the Sales Order field picked, recent rows start with sales orders. Tapping SO-5004
        /// lists its three orders, and the tappable image opens a web view holding the cart
        /// SC-3002.
        /// </summary>
        [Fact]
        public void AnOrderListShowsTheOrdersOfTheTappedSalesOrder()
        {
            using (new Session(withService: true))
            {
                SignIn();
                Search(1, "");
                Phone.Tap(Button("Recent Orders :7"));
                TapRow("SO-5004");
                Assert.IsType<OrderList>(Current);
                Assert.Contains("Sales Order :SO-5004", Texts);
                Assert.Equal(new[] { "HD-1006", "HD-1007", "HD-1008" }, Rows);
                Phone.Tap(Find<Image>(image => image.GestureRecognizers.Any()));
                Assert.Contains("SC-3002", ((HtmlWebViewSource)Find<WebView>(view => true).Source).Html);
            }
        }

        /// <summary>
        /// Alice's approval list has three orders. Approving sales order SO-5001 (HD-1001 and
        /// HD-1002) and declining HD-1003 should move two orders to staged and leave the third
        /// declined.
        /// </summary>
        [Fact]
        public void ApprovingAndDecliningChangeTheSalesOrdersAndTheCounts()
        {
            using (var session = new Session(withService: true))
            {
                SignIn();
                Phone.Tap(Button("Approval Orders :3"));
                TapRow("HD-1001");
                Assert.IsType<Approval>(Current);
                Assert.Contains("sales Order :SO-5001", Texts);
                Assert.Equal(new[] { "HD-1001", "HD-1002" }, Rows);
                // Approve acts on the whole sales order shown, both HD-1001 and HD-1002, not only
                // the tapped row.
                Phone.Tap(Button("Approve"));
                Phone.Back();
                TapRow("HD-1003");
                Phone.Tap(Button("Decline"));
                // Approved orders map to 2 through OrderType, and others to their Status. The
                // expected { 2, 2, 90 } needs the two SO-5001 orders staged and HD-1003 at
                // DeclinedStatus, in the order of the seed list.
                Assert.Equal(new[] { 2, 2, 90 }, session.Service.Orders.Where(order => order.SalesOrderNumber == "SO-5001" || order.SalesOrderNumber == "SO-5002").Select(order => order.OrderType == 2 ? 2 : order.Status).ToArray());
                Phone.Back();
                Phone.Back();
                // The empty search on Home brings fresh counts. Approval goes from 3 to 0 and
                // staged from 2 to 2 + 2 = 4, because declined orders drop out of every count.
                Search(0, "");
                Assert.NotNull(Button("Approval Orders :0"));
                Assert.NotNull(Button("Staged Orders:4"));
            }
        }

        /// <summary>
        /// Signs in as alice and opens an order from the first page of recent orders. TapRow sees
        /// only rows on the current page.
        /// </summary>
        static void OpenOrderDetail(string orderNumber)
        {
            SignIn();
            Phone.Tap(Button("Recent Orders :7"));
            TapRow(orderNumber);
            Assert.IsType<OrderdetailPage>(Current);
        }

        /// <summary>
        /// The detail page shows cart, sales order and print shop. Toggling Notify me stores a
        /// subscription for user 101 with POCtrlNo "700007". The switch is on again after
        /// reopening, so its state comes from the service.
        /// </summary>
        [Fact]
        public void OrderDetailShowsTheOrderAndNotifyMeSubscribes()
        {
            using (var session = new Session(withService: true))
            {
                OpenOrderDetail("HD-1007");
                Assert.Contains("SC-3002", Texts);
                Assert.Contains("SO-5004", Texts);
                Assert.Contains("Northwind Factory Dhaka", Texts);
                var notifyMe = Find<Switch>(toggle => true);
                Assert.False(notifyMe.IsToggled);
                Phone.Toggle(notifyMe);
                // POCtrlNo is compared as a string here, although the seed order holds it as a
                // number.
                Assert.Contains(session.Service.Subscriptions, s => s.UserId == "101" && s.POCtrlNo == "700007" && s.IsEnabled);
                Phone.Back();
                TapRow("HD-1007");
                Assert.True(Find<Switch>(toggle => true).IsToggled);
            }
        }

        /// <summary>
        /// An inquiry is recorded as feedback of user 101, with the order's number and cart
        /// appended to the typed text.
        /// </summary>
        [Fact]
        public void AnOrderInquiryIsSentWithTheOrdersNumbers()
        {
            using (var session = new Session(withService: true))
            {
                OpenOrderDetail("HD-1006");
                Phone.Type(Entry("Order Inquiry"), "Please ship faster");
                Phone.Tap(Button("Send"));
                var inquiry = session.Service.Feedback.Single();
                Assert.Equal("101", inquiry.UserId);
                Assert.Contains("Please ship faster(*Order Information: Order Number :HD-1006 , Shopping Cart Id : SC-3002", inquiry.Comment);
            }
        }

        /// <summary>
        /// The single toolbar item opens TrackList, whose rows must equal the order's tracking
        /// numbers in the same order. For HD-1009 the detail page has no toolbar item at all.
        /// </summary>
        [Fact]
        public void TrackingListsTheOrdersTrackingNumbersAndIsHiddenWithoutThem()
        {
            using (var session = new Session(withService: true))
            {
                OpenOrderDetail("HD-1006");
                Phone.Tap(Current.ToolbarItems.Single());
                Assert.IsType<TrackList>(Current);
                Assert.Equal(session.Service.Orders.Single(order => order.OrderNumber == "HD-1006").TrackingNumbers, Rows);
                Phone.Back();
                // Two steps back leave TrackList and the detail page, returning to the recent
                // orders list.
                Phone.Back();
                TapRow("HD-1009");
                Assert.Empty(Current.ToolbarItems);
            }
        }

        /// <summary>
        /// The line page shows the product, its quantity and label rows such as "Color | Grey".
        /// Clearing the order's lines in the live state proves the page fetches lines anew each
        /// time it opens.
        /// </summary>
        [Fact]
        public void AnOrderLineShowsItsLabelColumns()
        {
            using (var session = new Session(withService: true))
            {
                OpenOrderDetail("HD-1006");
                TapRow("Price ticket 1.5x2");
                Assert.IsType<View.OrderLine>(Current);
                Assert.Contains("Price ticket 1.5x2", Texts);
                Assert.Contains("2550", Texts);
                Assert.Contains("Position: 1 | Quantity: 2550", Rows);
                Assert.Contains("Color | Grey", Rows);
                Phone.Back();
                session.Service.Orders.Single(order => order.OrderNumber == "HD-1006").Lines.Clear();
                TapRow("Price ticket 1.5x2");
                Assert.IsType<View.OrderLine>(Current);
                Assert.Empty(Rows);
            }
        }

        /// <summary>
        /// The confirmation web page for HD-1007 lists its cart SC-3002 and another order of that
        /// cart, HD-1008.
        /// </summary>
        [Fact]
        public void TheOrderConfirmationShowsTheCartsOrders()
        {
            using (new Session(withService: true))
            {
                OpenOrderDetail("HD-1007");
                Phone.Tap(Find<Image>(image => image.GestureRecognizers.Any()));
                Assert.IsType<OrderCnfrmPage>(Current);
                var html = ((HtmlWebViewSource)Find<WebView>(view => true).Source).Html;
                Assert.Contains("SC-3002", html);
                Assert.Contains("HD-1008", html);
            }
        }

        /// <summary>
        /// The single toolbar item on Home opens Alerts and News. A holiday row has the form
        /// "retailer: text (date)", an announcement row is its plain text, and no row may start
        /// with Maple Kids.
        /// </summary>
        [Fact]
        public void AlertsAndNewsListHolidaysAndAnnouncements()
        {
            using (new Session(withService: true))
            {
                SignIn();
                Phone.Tap(Current.ToolbarItems.Single());
                Assert.IsType<Alerts_and_News>(Current);
                Assert.Contains("Harbor Department Stores: Approvals paused for Memorial Day (May 28,2024)", Rows);
                Assert.Contains("Northwind: please confirm your Q3 label forecast by June 15.", Rows);
                Assert.DoesNotContain(Rows, row => row.StartsWith("Maple Kids"));
            }
        }

        /// <summary>
        /// Sending empty feedback shows this exact alert text and records nothing. The second send
        /// records user 101 with the text unchanged, ampersand included.
        /// </summary>
        [Fact]
        public void FeedbackNeedsAMessageAndIsSent()
        {
            using (var session = new Session(withService: true))
            {
                SignIn();
                Menu("Feedback");
                Phone.Tap(Button("Send Feedback"));
                Assert.Equal("Please enter your user name.", LastAlert.Message);
                Assert.Empty(session.Service.Feedback);
                Phone.Type(Entry("Your feedback"), "Great app & fast");
                Phone.Tap(Button("Send Feedback"));
                Assert.Equal(("101", "Great app & fast"), (session.Service.Feedback.Single().UserId, session.Service.Feedback.Single().Comment));
            }
        }

        /// <summary>
        /// Signed in, the e-mail form has no Name entry. Name, address and organisation 501 come
        /// from alice's account, and the page stays on ContactUs after sending.
        /// </summary>
        [Fact]
        public void AnEmailSignedInIsFromTheOrganisation()
        {
            using (var session = new Session(withService: true))
            {
                SignIn();
                Menu("Contact Us");
                Phone.Tap(Button("Write an e-mail"));
                Assert.Null(Entry("Name"));
                Phone.Type(Entry("Order number"), "HD-1006");
                Phone.Type(Entry("Message"), "Missing labels");
                Phone.Tap(Button("Send"));
                var email = session.Service.Emails.Single();
                Assert.Equal(("alice", "alice@northwind.example", "501", "HD-1006", "Missing labels"), (email.Name, email.WEmail, email.Organization, email.OrderNumber, email.Message));
                Assert.IsType<ContactUs>(Current);
            }
        }

        /// <summary>
        /// Runs the NotificationWebService calls directly on the Phone platform, after sign-in. Of
        /// 3 inbox messages 2 are unread, and marking all read leaves 0. The push queue check runs
        /// after Run returns.
        /// </summary>
        [Fact]
        public void TheInboxAndPushCallsWorkForTheSignedInUser()
        {
            using (var session = new Session(withService: true))
            {
                SignIn();
                var service = new NotificationWebService();
                Phone.Run(async () =>
                {
                    Assert.Equal(3, (await service.GetMessagesForInboxByUserId()).Count);
                    Assert.Equal("2", await service.GetInboxUnReadMessageCount());
                    await service.UpdateMessageStatusWithMarkAll(new NotificationsettingList { UserId = "101", IsRead = true });
                    Assert.Equal("0", await service.GetInboxUnReadMessageCount());
                    Assert.Equal(4, (await service.Notification_Setting()).Count);
                    service.UpdatePushNotificationMessageQueue();
                });
                Assert.DoesNotContain(session.Service.PushQueue, entry => entry.UserId == "101");
            }
        }
    }
}
