/*
 * Posts user feedback to the SendFeedback endpoint with the bearer token from the stored
 * authorization data, and sends the details both as query parameters and as a JSON body. One
 * overload takes a full FeedbackRequest; the other takes only a comment and fills the user id from
 * the stored organization details. Both swallow any exception and return null; otherwise they
 * return the raw response body whatever its status.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

using Xamarin.Forms;
using TorleTec.Models;
using Plugin.DeviceInfo;

using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security;




namespace TorleTec.Service
{
    public class Feedbackservices
    {
        HttpClient client;
        /// <summary>
        /// Both objects are read from Application.Current.Properties when the service is created,
        /// so those keys must be set first; AccessToken is read from the captured object on each
        /// call.
        /// </summary>
        Auth_Prop authprop = (Auth_Prop)Application.Current.Properties["authorizationdata"];
        organization_info data = (organization_info)Application.Current.Properties["organizationdetails"];


        public Feedbackservices()
        {
            client = new HttpClient();
            // A response over 256000 bytes makes the call throw, and the catch turns that into a
            // null result.
            client.MaxResponseContentBufferSize = 256000;
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

        }
        public async Task<string> SendFeedback(FeedbackRequest data)
        {
            try
            {
                var json = JsonConvert.SerializeObject(data);

                // Webpage, version and message are escaped, so "a&b" becomes "a%26b"; the user id
                // is inserted as it is.
                var uri = string.Format("{0}webapi/api/core/MobileApp/SendFeedback?webpage={1}&version={2}&comment={3}&userId={4}", Constants.RestUrl, Uri.EscapeDataString(data.webpage ?? ""), Uri.EscapeDataString(data.version ?? ""), Uri.EscapeDataString(data.Message ?? ""), data.UserId);
                // Authorization is replaced on each call.
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authprop.AccessToken);

                using var response = await client.PostAsync(uri, new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
                var resultstr = response.Content.ReadAsStringAsync().Result;
                return resultstr;
            }
            catch (Exception ex)
            {

            }

            return null;

        }
        public async Task<string> SendFeedback(string Comment)
        {
            try
            {

                // Serializing a bare string gives a JSON string literal, so hi is sent as "hi"
                // with the quotes.
                var json = JsonConvert.SerializeObject(Comment);

                var uri = string.Format("{0}webapi/api/core/MobileApp/SendFeedback?webpage={1}&version={2}&comment={3}&userId={4}", Constants.RestUrl, "","", Uri.EscapeDataString(Comment ?? ""), data.UserId);
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authprop.AccessToken);

                using var response = await client.PostAsync(uri, new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
                var resultstr = response.Content.ReadAsStringAsync().Result;
                return resultstr;
            }
            catch (Exception ex)
            {

            }

            return null;

        }
    }
}
