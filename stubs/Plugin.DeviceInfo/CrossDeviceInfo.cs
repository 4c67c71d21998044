/*
 * Stand-in for the Xam.Plugin.DeviceInfo package, which is not served here: a device that reports
 * this machine.
 */
using System;
using System.Reflection;

namespace Plugin.DeviceInfo
{
    public enum Platform
    {
        Unknown
    }

    public class DeviceInfoImplementation
    {
        public string DeviceName => Environment.MachineName;
        public string Id => Environment.MachineName + "-" + Environment.UserName;
        public string AppVersion => (Assembly.GetEntryAssembly() ?? typeof(DeviceInfoImplementation).Assembly).GetName().Version.ToString();
        public string Model => Environment.OSVersion.VersionString;
        public string Manufacturer => Environment.OSVersion.Platform.ToString();
        public Platform Platform => Platform.Unknown;
    }

    public static class CrossDeviceInfo
    {
        public static DeviceInfoImplementation Current { get; } = new DeviceInfoImplementation();
    }
}
