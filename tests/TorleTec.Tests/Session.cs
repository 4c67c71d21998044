/*
 * Test helpers: start the real App on the phone platform stand-in, with the web service stand-in
 * on a free 127.0.0.1 port when a test needs it, and find what the user sees on screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using PhonePlatform;
using TorleTec.WebService;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorleTec.Tests
{
    public sealed class Session : IDisposable
    {
        /// <summary>
        /// Null when the session runs without a service; Dispose copes with that through the
        /// null-conditional call.
        /// </summary>
        readonly WebApplication service;

        public Session(bool withService = false, string propertiesFile = null)
        {
            if (withService)
            {
                // Port 0 leaves the port choice to the system, so the real address is known only
                // after StartAsync.
                service = Server.Create("http://127.0.0.1:0/", Path.Combine(AppContext.BaseDirectory, "seed.json"));
                service.StartAsync().GetAwaiter().GetResult();
                // A "/" is added to the bound address, which is read only after start because only
                // then does it carry the chosen port.
                Constants.RestUrl = service.Urls.First() + "/";
            }
            else
            {
                // Nothing listens here: a job that needs the service would fail.
                Constants.RestUrl = "http://127.0.0.1:9/";
            }
            // The App starts only after RestUrl is set, so its first request already goes to this
            // session's address.
            Start(propertiesFile);
        }

        /// <summary>
        /// The live state of the running service, so tests can check recorded mails, feedback and
        /// devices, or change orders during a test.
        /// </summary>
        public State Service => Server.StateOf(service);

        /// <summary>
        /// Public so a test can start the App again on the same properties file and so simulate the
        /// next launch.
        /// </summary>
        public static void Start(string propertiesFile = null)
        {
            Phone.Init(propertiesFile);
            Phone.Start(() => new App());
        }

        public void Dispose() => service?.StopAsync().GetAwaiter().GetResult();

        public static Page Current => Phone.CurrentPage;
        public static IEnumerable<Element> Screen => Phone.Descendants(Current);
        /// <summary>
        /// Gives null when nothing matches, which lets tests assert that a control is absent.
        /// </summary>
        public static T Find<T>(Func<T, bool> match) => Screen.OfType<T>().FirstOrDefault(match);
        public static Label Label(string text) => Find<Label>(label => label.Text == text);
        public static Button Button(string text) => Find<Button>(button => button.Text == text);
        public static Entry Entry(string placeholder) => Find<Entry>(entry => entry.Placeholder == placeholder);
        public static ListView List => Find<ListView>(list => true);
        public static IList<string> Texts => Screen.OfType<Label>().Select(label => label.Text).ToList();
        public static Alert LastAlert => Phone.Alerts.LastOrDefault();

        // The texts of each row of the page's list, joined by " | ".
        public static List<string> Rows => List.TemplatedItems.Select(cell => cell is TextCell text ? text.Text : string.Join(" | ", Phone.Descendants(cell).OfType<Label>().Select(label => label.Text))).ToList();

        /// <summary>
        /// Taps the first row whose joined text contains the given text, using the item at the same
        /// index in ItemsSource. If no row matches, FindIndex gives -1 and ElementAt throws.
        /// </summary>
        public static void TapRow(string text) => Phone.TapRow(List, List.ItemsSource.Cast<object>().ElementAt(Rows.FindIndex(row => row.Contains(text))));

        /// <summary>
        /// These casts throw unless MainPage is a FlyoutPage whose flyout is a ContentPage holding
        /// a ListView.
        /// </summary>
        static ListView MenuList => (ListView)((ContentPage)((FlyoutPage)Application.Current.MainPage).Flyout).Content;
        static IEnumerable<Xamarin.Forms.MenuItem> MenuItems => MenuList.ItemsSource.Cast<Xamarin.Forms.MenuItem>();

        /// <summary>
        /// Single throws when no menu item, or more than one, carries the text.
        /// </summary>
        public static void Menu(string text) => Phone.TapRow(MenuList, MenuItems.Single(item => item.Text == text));

        public static IList<string> MenuTexts => MenuItems.Select(item => item.Text).ToList();

        /// <summary>
        /// The defaults must match a user in seed.json, and the entries are found by their
        /// placeholders.
        /// </summary>
        public static void SignIn(string user = "alice", string password = "alice123")
        {
            Phone.Type(Entry("User name"), user);
            Phone.Type(Entry("Password"), password);
            Phone.Tap(Button("Login"));
        }
    }
}
