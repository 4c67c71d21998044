/*
 * Wraps the notification and inbox endpoints of the web API. Each method reads what it needs from
 * Application.Current.Properties (the authorization data for the bearer token, the organization
 * details for the user id or request body), builds a new HttpClient, sends the request and returns
 * either the raw response body or its JSON deserialization. HTTP status codes are never checked.
 * Every exception, including a missing property key or a body that does not deserialize, is caught
 * and turned into null, so callers must treat null as failure. Only Notification_Setting writes
 * back to the shared properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using Newtonsoft.Json;
using TorleTec.Models;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorleTec.Service
{
    public class NotificationWebService
    {
        /// <summary>
        /// Posts the whole stored organization_info object as the body and expects a JSON array of
        /// settings back.
        /// </summary>
        public async Task<List<Notification_setting>> Notification_Setting()
        {
            try
            {


                DeviceInfo deviceInfo = (DeviceInfo)Application.Current.Properties["deviceinfo"];
                Auth_Prop authProperty = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var requestBody = JsonConvert.SerializeObject((organization_info)Application.Current.Properties["organizationdetails"]);

                // PostAsync is given an absolute URI, so this BaseAddress does not change where
                // the request goes; the same holds in the other methods.
                using HttpClient client = new HttpClient
                {
                    BaseAddress = new Uri(string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/GetUserNotificationSettings"))
                };
                var uri = string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/GetUserNotificationSettings");
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                // The token is read at call time, so a token stored after login is picked up
                // without recreating the service.
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authProperty.AccessToken);
                using var response = await client.PostAsync(uri, new StringContent(requestBody, System.Text.Encoding.UTF8, "application/json"));
                var result = response.Content.ReadAsStringAsync().Result;

                // A body of [] yields an empty list and a body of null yields null; an error body
                // that is not an array throws and ends in the catch.
                List<Notification_setting> Notification_Setting = JsonConvert.DeserializeObject<List<Notification_setting>>(result);

                // Cached for other code under the "Notification_Setting" key, overwritten on every
                // successful call and left untouched when the call fails.
                Application.Current.Properties["Notification_Setting"] = Notification_Setting;

                return Notification_Setting;
            }

            catch (Exception ex)
            {
                
            }

            // Returned on any failure; the cache entry is not updated in that case.
            return null;

        }
        /// <summary>
        /// Always asks for the first page of 20 inbox messages for the stored user, so message 21
        /// onwards is never fetched here.
        /// </summary>
        public async Task<List<GetMessagesResponse>> GetMessagesForInboxByUserId()
        {
            try
            {
                Auth_Prop authProperty = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var organization = (organization_info)Application.Current.Properties["organizationdetails"];


                var requestbody = new GetMessagesRequest();

                // UserId comes from the stored organization details, not from the authorization
                // data.
                requestbody.UserId = organization.UserId;
                requestbody.PageSize = 20;
                requestbody.PageNumber = 1;
                var json = JsonConvert.SerializeObject(requestbody);

                using HttpClient clienttoken = new HttpClient
                {
                    BaseAddress = new Uri(string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/GetMessagesForInboxByUserId"))
                };
                var uri = string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/GetMessagesForInboxByUserId");
                clienttoken.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                clienttoken.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authProperty.AccessToken);

                using var responsetoken = await clienttoken.PostAsync(uri, new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
                var resultstr = responsetoken.Content.ReadAsStringAsync().Result;

                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<GetMessagesResponse>>(resultstr);

            }
            catch (Exception e)
            {
                
            }

            // Also the result when the call succeeds and the body is null, so callers cannot tell
            // that case apart from a failure.
            return null;



        }
        /// <summary>
        /// Unlike the other methods, this is a GET without an Authorization header, and the body is
        /// returned as raw text.
        /// </summary>
        public async Task<string> GetInboxUnReadMessageCount()
        {
            try
            {
                var data = (organization_info)Application.Current.Properties["organizationdetails"];

                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));



                // With a user id of 42 the request goes to RestUrl followed by
                // webapi/api/mobile/Notification/GetInboxUnReadMessageCount?userId=42; the id is
                // not escaped, and the path uses mobile instead of core.
                var uri = string.Format("{0}{1}{2}", Constants.RestUrl, "webapi/api/mobile/Notification/GetInboxUnReadMessageCount?userId=", data.UserId);


                using var response = await client.GetAsync(uri);
                string message = response.Content.ReadAsStringAsync().Result;
                return message;
            }


            catch (Exception ex)
            {



            }
            // Reached only after an exception; a successful call always returns the body, even an
            // empty one.
            return null;
        }
        /// <summary>
        /// Sends the caller's NotifyMeRequest as serialized and returns the raw response body.
        /// </summary>
        public async Task<string> UpdateNotification(NotifyMeRequest data)
        {
            try
            {
                Auth_Prop authProperty = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var organization = (organization_info)Application.Current.Properties["organizationdetails"];
                // Serialized as given, so fields the caller leaves unset go out with their default
                // values.
                var json = JsonConvert.SerializeObject(data);

                using HttpClient client = new HttpClient
                {
                    BaseAddress = new Uri(string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/UpdateNotification"))
                };
                var uri = string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/UpdateNotification");
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authProperty.AccessToken);

                using var response = await client.PostAsync(uri, new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
                var resultstr = response.Content.ReadAsStringAsync().Result;
                return resultstr;

            }
            catch (Exception ex)
            {


            }
            return null;
        }

        /// <summary>
        /// Being async void, it cannot be awaited and callers cannot learn whether it succeeded; it
        /// sends the stored user id and drops the response.
        /// </summary>
        public async void UpdatePushNotificationMessageQueue()
        {
            try
            {
                Auth_Prop authProperty = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var organization = (organization_info)Application.Current.Properties["organizationdetails"];
                var updateNotificationrequest = new UpdateNotificationRequest();

                updateNotificationrequest.Status = "";
                updateNotificationrequest.UserId = organization.UserId;

                var json = JsonConvert.SerializeObject(updateNotificationrequest);

                using HttpClient client = new HttpClient
                {
                    BaseAddress = new Uri(string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/UpdatePushNotificationMessageQueue"))
                };
                var uri = string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/UpdatePushNotificationMessageQueue");
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authProperty.AccessToken);

                // The response is awaited so that any failure lands in the catch below; its body
                // is read and then discarded.
                using var response = await client.PostAsync(uri, new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
                var resultstr = response.Content.ReadAsStringAsync().Result;
                return;

            }
            catch (Exception ex)
            {


            }
            return;
        }
        /// <summary>
        /// Serializes the caller's NotificationsettingList as the body; this endpoint sits under
        /// core/Notification rather than core/MobileApp.
        /// </summary>
        public async Task<string> UpdateMessageStatusWithMarkAll(NotificationsettingList data)
        {
            try
            {
                Auth_Prop authProperty = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var organization = (organization_info)Application.Current.Properties["organizationdetails"];
                var json = JsonConvert.SerializeObject(data);

                using HttpClient client = new HttpClient
                {
                    BaseAddress = new Uri(string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/Notification/UpdateMessageStatusWithMarkAll"))
                };
                var uri = string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/Notification/UpdateMessageStatusWithMarkAll");
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authProperty.AccessToken);

                using var response = await client.PostAsync(uri, new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
                var resultstr = response.Content.ReadAsStringAsync().Result;
                return resultstr;

            }
            catch (Exception ex)
            {


            }
            return null;
        }
        /// <summary>
        /// Posts the stored organization details like Notification_Setting but expects a single
        /// JSON object rather than an array.
        /// </summary>
        public async Task<GetMessageListTaskAsync_Response> GetMessageListTaskAsync()
        {
            try
            {
                Auth_Prop authProperty = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var requestBody = JsonConvert.SerializeObject((organization_info)Application.Current.Properties["organizationdetails"]);

                using HttpClient client = new HttpClient
                {
                    BaseAddress = new Uri(string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/GetMessageListTaskAsync"))
                };
                var uri = string.Format("{0}{1}", Constants.RestUrl, "webapi/api/core/MobileApp/GetMessageListTaskAsync");
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authProperty.AccessToken);
                using var response = await client.PostAsync(uri, new StringContent(requestBody, System.Text.Encoding.UTF8, "application/json"));
                var result = response.Content.ReadAsStringAsync().Result;

                // A body of null gives a null result just as a failure does.
                GetMessageListTaskAsync_Response Messages = JsonConvert.DeserializeObject<GetMessageListTaskAsync_Response>(result);

                return Messages;
            }

            catch (Exception ex)
            {

            }

            // Also returned when the property lookup, the request or the deserialization fails.
            return null;

        }
    }
}
