/*
 * Stand-in for the services a phone's Xamarin.Forms platform gives the app: the main-thread
 * dispatcher and timers, a phone-sized screen, the system styles and the store that keeps
 * Application.Properties between runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
    /// <summary>
    /// PhoneServices hands dispatching, timers and the ticker to the MainLoop it is given, so the
    /// app's main-thread work runs only while that loop is pumped. Most other services here answer
    /// with fixed values.
    /// </summary>
    sealed class PhoneServices : IPlatformServices
    {
        readonly MainLoop loop;

        public PhoneServices(MainLoop loop)
        {
            this.loop = loop;
        }

        public bool IsInvokeRequired => Environment.CurrentManagedThreadId != loop.ThreadId;
        /// <summary>
        /// Always reports Android, so the app's Device.RuntimePlatform checks take their Android
        /// branch.
        /// </summary>
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => loop.StartTimer(interval, callback);
        public Ticker CreateTicker() => loop.Ticker;
        // Xamarin.Forms.Xaml is named even before it is loaded: its resource loader (for style sheets) is
        // found through DependencyService, which looks only once.
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies()
            .Union(new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly }).ToArray();
        public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        public string GetMD5Hash(string input) => GetHash(input);
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        /// <summary>
        /// Throws, where a phone gives the app its isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) { }
        public void QuitApplication() { }
        /// <summary>
        /// Every view measures 100 by 40 whatever its content or constraints, unlike a phone, which
        /// measures the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small or NamedSize.Caption => 12,
            NamedSize.Medium or NamedSize.Body => 16,
            NamedSize.Subtitle => 18,
            NamedSize.Large or NamedSize.Header => 20,
            NamedSize.Title => 24,
            _ => 14,
        };
    }

    sealed class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                resources[key] = new Style(typeof(Label));
            return resources;
        }
    }

    // Keeps Application.Properties in memory, or in a JSON file when one is named. Like a phone's
    // store it holds only strings, numbers and booleans; other values are not saved.
    sealed class PropertyStore : IDeserializer
    {
        readonly string file;
        Dictionary<string, object> saved = new Dictionary<string, object>();

        public PropertyStore(string file)
        {
            this.file = file;
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            var properties = new Dictionary<string, object>(saved);
            if (file != null && File.Exists(file))
                foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                    properties[pair.Key] = Read(pair.Value);
            return Task.FromResult<IDictionary<string, object>>(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            saved = properties.Where(pair => pair.Value is string || pair.Value is bool || IsNumber(pair.Value))
                .ToDictionary(pair => pair.Key, pair => pair.Value);
            if (file != null)
                File.WriteAllText(file, JsonSerializer.Serialize(saved, new JsonSerializerOptions { WriteIndented = true }));
            return Task.CompletedTask;
        }

        static bool IsNumber(object value) => value is byte or sbyte or short or ushort or int or uint or long or ulong
            or float or double or decimal;

        static object Read(JsonElement value) => value.ValueKind switch
        {
            JsonValueKind.String => value.GetString(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => value.TryGetInt32(out var i) ? i : value.TryGetInt64(out var l) ? (object)l : value.GetDouble(),
        };
    }
}
