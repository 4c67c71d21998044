/*
 * Stand-in for the phone's Xamarin.Forms platform: starts the app on a stand-in main thread, shows
 * its pages (platform-enabled, with Appearing and Disappearing), answers its alerts and action
 * sheets, and lets tests and the phone host use controls the way a finger would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
    public record Alert(string Title, string Message, string Accept, string Cancel);

    public static class Phone
    {
        static readonly object subscriber = new();
        static readonly PropertyInfo platformEnabled = typeof(VisualElement).GetProperty(nameof(VisualElement.IsPlatformEnabled));
        static MainLoop loop = new();
        static List<Page> shown = new();

        public static TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public static List<Alert> Alerts { get; } = new();
        public static ActionSheetArguments PendingSheet { get; private set; }

        // The pending action sheet's buttons in the order Choose counts them: buttons, destruction, cancel.
        public static IReadOnlyList<string> SheetChoices => PendingSheet == null ? new List<string>()
            : PendingSheet.Buttons.Append(PendingSheet.Destruction).Append(PendingSheet.Cancel).Where(b => b != null).ToList();

        // The page on screen: the main page's detail, navigation or tab page, followed down.
        public static Page CurrentPage => Shown().LastOrDefault();

        public static void Init(string propertiesFile)
        {
            loop = new MainLoop();
            shown = new List<Page>();
            Alerts.Clear();
            PendingSheet = null;
            Application.Current = null;
            Device.PlatformServices = new PhoneServices(loop);
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(loop.Ticker);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertyStore(propertiesFile));
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, alert) =>
            {
                Alerts.Add(new Alert(alert.Title, alert.Message, alert.Accept, alert.Cancel));
                alert.SetResult(true);
            });
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, sheet) => PendingSheet = sheet);
        }

        // Runs the action on the main thread, then the work it started until the app is idle.
        public static void Run(Action action) => loop.Run(action, Timeout);

        public static Application Start(Func<Application> create)
        {
            Application app = null;
            Run(() => (app = create()).SendStart());
            return app;
        }

        public static void Sleep() => Run(() => Application.Current?.SendSleep());

        public static void Choose(int index)
        {
            var (sheet, choice) = (PendingSheet, SheetChoices[index]);
            PendingSheet = null;
            Run(() => sheet.SetResult(choice));
        }

        // A button's click or the view's tap gestures.
        public static void Tap(View view) => Run(() =>
        {
            (view as Button)?.SendClicked();
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                tap.SendTapped(view);
        });

        // A toolbar item or another menu item.
        public static void Tap(MenuItem item) => Run(((IMenuItemController)item).Activate);

        public static void TapRow(ListView list, object item) => Run(() =>
        {
            int index = list.ItemsSource.Cast<object>().ToList().IndexOf(item);
            list.NotifyRowTapped(index, list.TemplatedItems[index]);
        });

        public static void Type(InputView input, string text) => Run(() => input.Text = text);
        public static void Search(SearchBar bar) => Run(bar.OnSearchButtonPressed);
        public static void Toggle(Switch toggle) => Run(() => toggle.IsToggled = !toggle.IsToggled);
        public static void Pick(Picker picker, int index) => Run(() => picker.SelectedIndex = index);

        // The phone's back button: closes the menu or pops the current navigation page. False if nothing did.
        public static bool Back()
        {
            bool handled = false;
            Run(() => handled = Application.Current?.MainPage?.SendBackButtonPressed() == true);
            return handled;
        }

        // The visible elements under element, in order: a page's toolbar items and content, layout
        // children, and a list view's header, rows (cells made from its template) and footer.
        public static IEnumerable<Element> Descendants(Element element)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in Children(element))
                foreach (var descendant in Descendants(child))
                    yield return descendant;
        }

        static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case Page page:
                    return page.ToolbarItems.Append<Element>((page as ContentPage)?.Content);
                case ListView list:
                    return new[] { list.Header as View }.Concat<Element>(list.TemplatedItems).Append(list.Footer as View);
                case ViewCell cell:
                    return new[] { cell.View };
                case Layout layout:
                    return layout.Children;
                default:
                    return new Element[0];
            }
        }

        static IEnumerable<Page> Shown()
        {
            for (var page = Application.Current?.MainPage; page != null;
                page = page is FlyoutPage flyout ? flyout.Detail : (page as IPageContainer<Page>)?.CurrentPage)
                yield return page;
        }

        // After each piece of main-thread work: enables new pages, so their alerts are sent rather than
        // held, and tells pages that came on or went off screen, as a phone's renderers do.
        internal static void Refresh()
        {
            for (bool changed = true; changed;)
            {
                if (Application.Current?.MainPage != null)
                    Enable(Application.Current.MainPage);
                var now = Shown().ToList();
                var gone = shown.Except(now).Reverse().ToList();
                var come = now.Except(shown).ToList();
                changed = !now.SequenceEqual(shown);
                shown = now;
                gone.ForEach(page => page.SendDisappearing());
                come.ForEach(page => page.SendAppearing());
            }
        }

        static void Enable(Page page)
        {
            if (!page.IsPlatformEnabled)
                platformEnabled.SetValue(page, true);
            foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>())
                Enable(child);
        }
    }
}
