/*
 * The jobs a signed-out user does, which need no web service, through the real App and pages.
 */
using System.Linq;
using PhonePlatform;
using TorleTec.View;
using Xamarin.Forms;
using Xunit;
using static TorleTec.Tests.Session;

namespace TorleTec.Tests
{
    public class SignedOutTests
    {
        [Fact]
        public void StartShowsLoginAndTheSignedOutMenu()
        {
            using (new Session())
            {
                Assert.IsType<Login>(Current);
                Assert.NotNull(Button("Login"));
                Assert.NotNull(Entry("User name"));
                // The menu is compared as an ordered array, so adding, removing or reordering a
                // signed-out entry fails this assertion.
                Assert.Equal(new[] { "Login", "FAQ", "Policies", "Contact Us", "Help" }, MenuTexts);
            }
        }

        [Fact]
        public void ChangingTheLanguageChangesLoginsTexts()
        {
            using (new Session())
            {
                // Single() throws unless the Login page has exactly one toolbar item; tapping it
                // opens the language sheet checked on the next line.
                Phone.Tap(Current.ToolbarItems.Single());
                Assert.Equal(new[] { "English", "Español", "Cancel" }, Phone.SheetChoices);
                // Index 1 picks "Español" from that sheet; index 0 would be English and 2 Cancel.
                Phone.Choose(1);
                Assert.NotNull(Button("Iniciar sesión"));
                Assert.NotNull(Entry("Usuario"));
                Assert.Contains("Recordarme", Texts);
                // Index 3 is the fourth menu entry, the one shown as "Contact Us" in English by
                // the first test.
                Assert.Equal("Contacto", MenuTexts[3]);
            }
        }

        [Fact]
        public void AnFaqAnswerOpensAndCloses()
        {
            using (new Session())
            {
                Menu("FAQ");
                TapRow("How do I track an order?");
                Assert.Contains("Open the order detail and tap the tracking button to see its tracking numbers.", Texts);
                // Opening a second question must hide the first answer, so at most one answer
                // shows at a time.
                TapRow("How do I approve an order?");
                Assert.DoesNotContain("Open the order detail and tap the tracking button to see its tracking numbers.", Texts);
                // Tapping the open question again closes it, so its answer is no longer among
                // Texts.
                TapRow("How do I approve an order?");
                Assert.DoesNotContain("Open Approval Orders, tap the order and tap Approve or Decline.", Texts);
            }
        }

        [Fact]
        public void APolicyOpens()
        {
            using (new Session())
            {
                Menu("Policies");
                TapRow("Return Policy");
                Assert.Contains("Faulty goods can be returned within 30 days of delivery; contact customer service for a return number.", Texts);
            }
        }

        [Fact]
        public void ContactUsSwitchesRegionAndOpensARow()
        {
            using (new Session())
            {
                Menu("Contact Us");
                // The region shown first lists 3 rows, and Europe lists 4, so the row count shows
                // that the region switch took effect.
                Assert.Equal(3, Rows.Count);
                Phone.Tap(Button("Europe"));
                Assert.Equal(4, Rows.Count);
                TapRow("Accounts");
                Assert.Contains("Accounts: +44 555 0303, accounts-eu@example.com", Texts);
                Phone.Tap(Button("Australia"));
                TapRow("Customer Service");
                // With Customer Service opened under Australia, Rows holds a single string: the
                // row title and its detail joined by " | ".
                Assert.Equal(new[] { "Customer Service | Customer service: +61 555 0400, service-au@example.com" }, Rows);
            }
        }

        [Fact]
        public void HelpShowsTheDocumentOfTheCurrentLanguage()
        {
            using (new Session())
            {
                Phone.Tap(Current.ToolbarItems.Single());
                Phone.Choose(1);
                // The language is still Spanish here, so the Help entry is found by its Spanish
                // text.
                Menu("Ayuda");
                // The predicate accepts any CustomWebView; its Uri is the bare file name of the
                // help document.
                var document = Find<CustomWebView>(view => true).Uri;
                Assert.Equal("Help-Mobile-e-es.pdf", document);
                // Manifest resource names end with the file name after a dot, so this checks that
                // the chosen PDF is embedded in the App assembly.
                Assert.Contains(typeof(App).Assembly.GetManifestResourceNames(), name => name.EndsWith("." + document));
            }
        }

        [Fact]
        public void LoginWithoutAUserNameAlerts()
        {
            using (new Session())
            {
                // Only the password is filled, leaving the user name empty.
                Phone.Type(Entry("Password"), "secret");
                Phone.Tap(Button("Login"));
                Assert.Equal("Please enter your user name.", LastAlert.Message);
                // The failed check leaves the user on Login.
                Assert.IsType<Login>(Current);
            }
        }

        [Fact]
        public void WritingAnEmailSignedOutNeedsAName()
        {
            using (new Session())
            {
                Menu("Contact Us");
                Phone.Tap(Button("Write an e-mail"));
                Assert.IsType<Email>(Current);
                // A message is given but no name, so Send raises an alert and the page stays on
                // Email.
                Phone.Type(Entry("Message"), "Where is my order?");
                Phone.Tap(Button("Send"));
                Assert.Equal("Name Required", LastAlert.Message);
                Assert.IsType<Email>(Current);
            }
        }
    }
}
