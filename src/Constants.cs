/*
 * Holds shared, mutable static settings for the service's base address and its password-grant
 * sign-in.
 */
namespace TorleTec
{
    public static class Constants
    {
        public static string RestUrl = "https://service.example/";
        public static string client_id = "YOUR_CLIENT_ID";
        public static string grant_type = "password";
        public static string applicationName = "applicationName";
    }
}
