/*
 * Stand-in for the phone itself: starts TorleTec.App on the stand-in platform, shows each screen
 * as text with the controls that can be used numbered [N], and takes typed commands, one a line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using PhonePlatform;
using Xamarin.Forms;

namespace PhoneHost
{
    /// <summary>
    /// Main takes the service address and the properties file from a command-line option, else an
    /// environment variable, else a default, starts the app through Do, reads commands until input
    /// ends or a quit line comes, and then sends the app to sleep. Each line is split into at most
    /// three words, so the text after "type N" may hold spaces. Command turns a line into a Phone
    /// call on a control numbered by Show. Show clears the controls list and refills it through Use
    /// as it prints, so numbers refer only to the screen last printed. Do prints the alerts a
    /// command raised, even when it throws, and then the screen. Any exception ends the run with
    /// code 1.
    /// </summary>
    static class Program
    {
        const string Usage = "Commands: tap N, type N text, toggle N, pick N I, search N, back, choose I, quit";
        static readonly List<Element> controls = new();

        static int Main(string[] args)
        {
            TorleTec.Constants.RestUrl = Setting(args, "--url", "TORLETEC_URL", "http://127.0.0.1:5080/");
            Phone.Init(Path.GetFullPath(Setting(args, "--properties", "TORLETEC_PROPERTIES", "torletec-properties.json")));
            try
            {
                Do(() => Phone.Start(() => new TorleTec.App()));
                string line;
                while ((line = Console.ReadLine()?.Trim()) != null)
                {
                    if (Console.IsInputRedirected)
                        Console.WriteLine("> " + line);
                    if (line == "quit")
                        break;
                    var words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                    var command = words.Length > 0 ? Command(words) : null;
                    if (command != null)
                        Do(command);
                    else if (words.Length > 0)
                        Console.WriteLine($"Cannot do \"{line}\". {Usage}");
                }
                Phone.Sleep();
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error: {e.GetType().Name}: {e.Message}");
                Console.Error.WriteLine(e);
                return 1;
            }
        }

        static string Setting(string[] args, string option, string variable, string fallback)
        {
            int at = Array.IndexOf(args, option);
            var value = at >= 0 && at + 1 < args.Length ? args[at + 1] : Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        // Runs a command, then prints the alerts it raised (each answered with accept) and the screen.
        static void Do(Action command)
        {
            int alerts = Phone.Alerts.Count;
            try
            {
                command();
            }
            finally
            {
                foreach (var alert in Phone.Alerts.Skip(alerts))
                    Console.WriteLine($"Alert: {alert.Title} / {alert.Message} [{alert.Accept ?? alert.Cancel}]");
            }
            Show();
        }

        // What a command does to the control numbered on the last screen, or null if it cannot.
        static Action Command(string[] words)
        {
            int.TryParse(words.ElementAtOrDefault(1), out int n);
            int.TryParse(words.ElementAtOrDefault(2), out int index);
            var target = n >= 1 && n <= controls.Count ? controls[n - 1] : null;
            return (words[0], target) switch
            {
                ("tap", MenuItem item) => () => Phone.Tap(item),
                ("tap", Cell cell) => () => Phone.TapRow((ListView)cell.Parent, cell.BindingContext),
                ("tap", View view) when Tappable(view) => () => Phone.Tap(view),
                ("type", InputView input) => () => Phone.Type(input, words.ElementAtOrDefault(2) ?? ""),
                ("toggle", Switch toggle) => () => Phone.Toggle(toggle),
                ("pick", Picker picker) when index >= 1 && index <= picker.Items.Count => () => Phone.Pick(picker, index - 1),
                ("search", SearchBar bar) => () => Phone.Search(bar),
                ("choose", _) when n >= 1 && n <= Phone.SheetChoices.Count => () => Phone.Choose(n - 1),
                ("back", _) when words.Length == 1 => () =>
                {
                    if (!Phone.Back())
                        Console.WriteLine("Nothing to go back to.");
                },
                _ => null,
            };
        }

        static bool Tappable(View view) => view is Button || view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        static void Show()
        {
            controls.Clear();
            var page = Phone.CurrentPage;
            Console.WriteLine();
            Console.WriteLine($"== {(string.IsNullOrEmpty(page?.Title) ? page?.GetType().Name : page.Title)} ==");
            Print(Phone.Descendants(page));
            if (Application.Current?.MainPage is FlyoutPage main)
            {
                Console.WriteLine("Menu:");
                Print(Phone.Descendants(main.Flyout));
            }
            if (Phone.PendingSheet != null)
                Console.WriteLine($"Action sheet: {Phone.PendingSheet.Title}"
                    + string.Concat(Phone.SheetChoices.Select((choice, i) => $"\n  ({i + 1}) {choice}")));
        }

        static void Print(IEnumerable<Element> elements)
        {
            foreach (var line in elements.Select(Line).Where(line => !string.IsNullOrEmpty(line)))
                Console.WriteLine(line);
        }

        static string Line(Element element)
        {
            for (var parent = element.Parent; parent != null; parent = parent.Parent)
                if (parent is Cell)
                    return null; // shown on its row's line
            bool password = (element as Entry)?.IsPassword == true;
            return element switch
            {
                TextCell cell => Use(cell, "Row: " + string.Join(" | ", new[] { cell.Text, cell.Detail }.Where(text => !string.IsNullOrEmpty(text)))),
                ViewCell cell => Use(cell, "Row: " + string.Join(" | ", Phone.Descendants(cell.View).OfType<Label>().Select(Text).Where(text => text != ""))),
                ToolbarItem item => Use(item, "Toolbar: " + item.Text),
                Button button => Use(button, "Button: " + button.Text),
                Switch toggle => Use(toggle, "Switch: " + (toggle.IsToggled ? "on" : "off")),
                Picker picker => Use(picker, $"Picker {picker.Title}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "-")}"
                    + $" ({string.Join(", ", picker.Items.Select((option, i) => $"{i + 1} {option}"))})"),
                SearchBar bar => Use(bar, $"Search [{bar.Placeholder}]: {bar.Text}"),
                InputView input => Use(input, $"Entry [{input.Placeholder}]: {(password ? new string('*', input.Text?.Length ?? 0) : input.Text)}"),
                Label label when Tappable(label) => Use(label, $"Label: {Text(label)} (tap)"),
                Label label => Text(label),
                Image image when Tappable(image) => Use(image, $"Image: {(image.Source as FileImageSource)?.File ?? (image.Source as UriImageSource)?.Uri?.ToString()} (tap)"),
                WebView web => "Web: " + WebText(web),
                _ => null,
            };
        }

        static string Use(Element element, string text)
        {
            controls.Add(element);
            return $"[{controls.Count}] {text}";
        }

        static string Text(Label label) => Regex.Replace(label.Text ?? label.FormattedText?.ToString() ?? "", @"\s*\n\s*", " ");

        // What a web view shows: a document shipped with the app (a CustomWebView's Uri), HTML as text, or an address.
        static string WebText(WebView web)
        {
            if (web is TorleTec.CustomWebView document && document.Uri != null)
            {
                bool found = typeof(TorleTec.App).Assembly.GetManifestResourceNames().Any(resource => resource.EndsWith(document.Uri));
                return $"{document.Uri} ({(found ? "found" : "missing")})";
            }
            if (web.Source is HtmlWebViewSource html)
                return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html.Html ?? "", "<[^>]*>", " ")), @"\s+", " ").Trim();
            return (web.Source as UrlWebViewSource)?.Url ?? "";
        }
    }
}
