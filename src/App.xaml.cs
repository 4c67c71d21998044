/*
 * Sets up translations with an English fallback, captures the device's identity once at start-up,
 * and opens a splash page inside a navigation stack. The captured DeviceInfo lives only in the
 * application's Properties dictionary under the key "deviceinfo".
 */
using I18NPortable;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TorleTec.ViewModels;

using TorleTec.Models;
using Plugin.DeviceInfo;

namespace TorleTec
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            var assembly = GetType().GetTypeInfo().Assembly;

            // The logger discards every message, and a missing translation key shows ⛔ rather than
            // failing. Init loads the locales in this assembly, and the result of GetDefaultLocale
            // is not kept.
            I18N.Current.SetLogger(text => 
            {
                // Do nothing
            })
            .SetNotFoundSymbol("⛔")
            .SetFallbackLocale("en")
            .Init(assembly)
            .GetDefaultLocale();

            DeviceInfo deviceinfo = new DeviceInfo();
            deviceinfo.DeviceName = CrossDeviceInfo.Current.DeviceName;
            deviceinfo.DeviceId = CrossDeviceInfo.Current.Id;
            deviceinfo.AppVersion = CrossDeviceInfo.Current.AppVersion;
            deviceinfo.DeviceModel = CrossDeviceInfo.Current.Model;
            deviceinfo.Active = true;
            deviceinfo.DeviceManufacturer = CrossDeviceInfo.Current.Manufacturer;
            // Platform is an enum, so its name is stored as text.
            deviceinfo.DevicePlatform = CrossDeviceInfo.Current.Platform.ToString();

            Current.Properties["deviceinfo"] = deviceinfo;
            // Wrapping the splash page in a NavigationPage gives it a stack that later pages can
            // be pushed onto.
            MainPage = new NavigationPage(new SplashPage());
        }

        protected override void OnStart()
        {
            new MainPage();
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
