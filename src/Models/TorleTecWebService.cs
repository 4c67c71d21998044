/*
 * Wraps the mobile web service's account endpoints: the password-grant sign-in, the password hint,
 * the password reset and the e-mail written from Contact Us. Like OrganizationWebService, each
 * method builds a fresh HttpClient, posts to Constants.RestUrl and turns the reply into a model.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorleTec.Models
{
    public class TorleTecWebService
    {
        /// <summary>
        /// Posts the password grant; on success the reply is stored under "authorizationdata"
        /// with LoggedIn set. A refusal comes back with error and error_description set, and a
        /// failed request as an Auth_Prop whose error tells why.
        /// </summary>
        public async Task<Auth_Prop> Loginme(Auth_Prop auth_Prop)
        {
            try
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", Constants.grant_type },
                    { "client_id", Constants.client_id },
                    { "applicationName", Constants.applicationName },
                    { "username", auth_Prop.UserName },
                    { "password", auth_Prop.password }
                });
                using var httpClient = new HttpClient();
                using var response = await httpClient.PostAsync(Constants.RestUrl + "webapi/token", form);
                var result = await response.Content.ReadAsStringAsync();
                var authData = JsonConvert.DeserializeObject<Auth_Prop>(result);
                if (string.IsNullOrEmpty(authData.error))
                {
                    authData.password = auth_Prop.password;
                    authData.UseRefreshToken = auth_Prop.UseRefreshToken;
                    authData.LoggedIn = true;
                    Application.Current.Properties["authorizationdata"] = authData;
                }
                return authData;
            }
            catch (Exception ex)
            {
                return new Auth_Prop { error = "error", error_description = ex.Message };
            }
        }

        public Task<Auth_Prop> PasswordHint(Auth_Prop auth_Prop)
        {
            return PostAccount("webapi/api/core/Account/PasswordHint", auth_Prop);
        }

        public Task<Auth_Prop> ResetPassword(Auth_Prop auth_Prop)
        {
            return PostAccount("webapi/api/core/Account/ResetPassword", auth_Prop);
        }

        /// <summary>
        /// Sends the e-mail and returns the raw reply, or null when the request failed. The token
        /// goes with it when the user is signed in.
        /// </summary>
        public async Task<string> WriteEmail(Write_Email email)
        {
            try
            {
                using var httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                if (Application.Current.Properties.ContainsKey("authorizationdata"))
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ((Auth_Prop)Application.Current.Properties["authorizationdata"]).AccessToken);
                StringContent queryString = new StringContent(JsonConvert.SerializeObject(email), Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(Constants.RestUrl + "webapi/api/core/MobileApp/WriteEmail", queryString);
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        async Task<Auth_Prop> PostAccount(string path, Auth_Prop auth_Prop)
        {
            try
            {
                using var httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                StringContent queryString = new StringContent(JsonConvert.SerializeObject(auth_Prop), Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(Constants.RestUrl + path, queryString);
                var result = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<Auth_Prop>(result);
            }
            catch (Exception ex)
            {
                return new Auth_Prop { error = "error", error_description = ex.Message };
            }
        }
    }
}
