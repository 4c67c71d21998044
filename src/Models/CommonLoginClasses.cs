/*
 * Holds the login and token data. JsonProperty attributes map the token response keys onto
 * properties, and Rootobject wraps an array of these records. Setting error also sets status, so
 * the two always agree when error is assigned through its setter.
 */
using Newtonsoft.Json;
namespace TorleTec.Models
{
    internal class DynamicJsonConverter
    {
    }

    public class Rootobject
    {
        public Auth_Prop[] LoginDetails { get; set; }
    }


    public class Auth_Prop
    {
        public bool _loggedIn = false;
        private string _error = null;
        /// <summary>
        /// Keys such as "as:client_id" and ".issued" are not valid C# names, so the attributes bind
        /// them explicitly.
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
        [JsonProperty("expires_in")]
        public long ExpiresIn { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        [JsonProperty("as:client_id")]
        public string AsClientId { get; set; }
        [JsonProperty("userName")]
        public string UserName { get; set; }
        /// <summary>
        /// Issued and Expires stay raw strings and are not parsed into dates.
        /// </summary>
        [JsonProperty(".issued")]
        public string Issued { get; set; }
        [JsonProperty(".expires")]
        public string Expires { get; set; }

        public bool UseRefreshToken { get; set; }

        public bool isAuth { get; set; }
        public string password { get; set; }
        /// <summary>
        /// LoggedIn reads and writes the public field _loggedIn, so both views always hold the same
        /// value.
        /// </summary>
        public bool LoggedIn
        {
            get { return _loggedIn; }
            set { this._loggedIn = value; }
        }

        public bool status { get; set; }

        /// <summary>
        /// A null or empty error sets status to true, and any text such as "invalid" sets it to
        /// false.
        /// </summary>
        public string error
        {
            get { return _error; }
            set
            {
                _error = value;

                if (string.IsNullOrEmpty(value))
                {
                    status = true;
                }

                else
                {
                    status = false;
                }
            }
        }
        public string email { get; set; }
        public string error_description { get; set; }
        public bool hasForceRefresh { get; set; }
        public bool _status = true;
    }
}
