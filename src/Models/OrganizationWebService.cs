/*
 * Wraps the mobile web service's order endpoints: each method serialises a request to JSON, posts
 * it with the stored access token as a Bearer header, and turns the reply into a model, or null on
 * any failure. All methods share state through Application.Current.Properties: they read the login
 * data under "authorizationdata", and GetOrganizationdata saves the organisation details under
 * "organizationdetails", which most other methods look up and GetOrderCounts sends back to the
 * server. GetOrganizationdata must therefore run first, since a missing key makes the later
 * lookups throw inside their try block and return null. The order list and order line replies are
 * also cached in that store.
 */
using TorleTec.View;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorleTec.Models
{
    /// <summary>
    /// Holds no state of its own; every call builds a fresh HttpClient and reads everything else
    /// from the application properties.
    /// </summary>
    public class OrganizationWebService
    {
        /// <summary>
        /// Registers the device with the server and fetches the organisation details for the
        /// logged-in user, then caches them for the other calls. Both "deviceinfo" and
        /// "authorizationdata" must already be stored; otherwise the lookup or cast throws and null
        /// is returned.
        /// </summary>
        public async Task<organization_info> GetOrganizationdata()
        {
            try
            {
                organization_info deserializedModel = null;
                DeviceInfo deviceinfo = (DeviceInfo)Application.Current.Properties["deviceinfo"];
                Auth_Prop authData = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                OrganizationDetail_Info modelobj = new OrganizationDetail_Info();
                modelobj.UserName = authData.UserName;
                modelobj.DeviceUUId = deviceinfo.DeviceId;
                modelobj.DeviceModel = deviceinfo.DeviceModel;
                modelobj.DevicePlatform = deviceinfo.DevicePlatform;
                // DeviceVersion is filled with the app version, not the operating system version.
                modelobj.DeviceVersion = deviceinfo.AppVersion;
                modelobj.IsActive = true;

                var json = JsonConvert.SerializeObject(modelobj);

                // The absolute URL passed to PostAsync below is the one used for the request;
                // BaseAddress holds the same string.
                using var httpClient = new HttpClient { BaseAddress = new Uri(Constants.RestUrl + "webapi/api/core/MobileApp/OrganizationDetail") };
                string URL = Constants.RestUrl + "webapi/api/core/MobileApp/OrganizationDetail";
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authData.AccessToken);
                StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");
                // The status code isn't checked: an error reply's body goes to the deserializer
                // like any other, and whatever it yields, or the exception it throws, decides the
                // result.
                using var response = await httpClient.PostAsync(URL, queryString);
                var result = response.Content.ReadAsStringAsync().Result;
                // A reply of JSON null gives a null model here, and that null is cached and
                // returned like a real one.
                deserializedModel = JsonConvert.DeserializeObject<organization_info>(result);

                // Overwritten on every call; GetOrderCounts embeds whatever is stored here in its
                // request.
                Application.Current.Properties["organizationdetails"] = deserializedModel;

                return deserializedModel;
            }
            catch (Exception ex)
            {
                // Any failure, from a missing property to a network or JSON error, ends here, so
                // callers see only null and can't tell the causes apart.
                return null;
            }
        }

        /// <summary>
        /// Posts the caller's filter unchanged and caches the returned list under "OrderList"
        /// before returning it. It also requires "organizationdetails" to be stored, because that
        /// lookup throws when the key is absent.
        /// </summary>
        public async Task<ObservableCollection<OrderListResponse>> GetOrderList(OrderListRequest orderlistrequest)
        {
            try
            {

                
                organization_info org_Defaults = (organization_info)Application.Current.Properties["organizationdetails"];
               
                Auth_Prop authData = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var json = JsonConvert.SerializeObject(orderlistrequest);

                using var httpClient = new HttpClient { BaseAddress = new Uri(Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderList") };
                string URL = Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderList";
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authData.AccessToken);
                StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(URL, queryString);
                var result = response.Content.ReadAsStringAsync().Result;
                var items = JsonConvert.DeserializeObject<ObservableCollection<OrderListResponse>>(result);

                // UpdateApproveOrderStatus writes a collection of a different element type under
                // this same key, so the entry holds whichever of the two replies came last.
                Application.Current.Properties["OrderList"] = items;

                return items;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches one order's detail by its control number; the result isn't cached. As with
        /// GetOrderList, both "organizationdetails" and "authorizationdata" must be stored or null
        /// comes back.
        /// </summary>
        public async Task<OrdernumberPocResponse> GetOrderDetailByPOCtrlNo(OrdernumberPocRequest request)
        {
            try
            {

               
                organization_info org_Defaults = (organization_info)Application.Current.Properties["organizationdetails"];
                
                Auth_Prop authData = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var json = JsonConvert.SerializeObject(request);

                using var httpClient = new HttpClient { BaseAddress = new Uri(Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderDetailByPOCtrlNo") };
                string URL = Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderDetailByPOCtrlNo";
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authData.AccessToken);
                StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(URL, queryString);
                var result = response.Content.ReadAsStringAsync().Result;
                var items = JsonConvert.DeserializeObject<OrdernumberPocResponse>(result);
               
                return items;

            }
            catch (Exception ex)
            {
                return null;
            }
        }        

        /// <summary>
        /// Needs only "authorizationdata", so unlike the other order calls it works before the
        /// organisation details are loaded; the summaries aren't cached.
        /// </summary>
        public async Task<ObservableCollection<OrderSummaryResponse>> GetOrderSummary(OrderSummaryRequest orderlist)
        {
            try
            {

                Auth_Prop authData = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var json = JsonConvert.SerializeObject(orderlist);

                using var httpClient = new HttpClient { BaseAddress = new Uri(Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderSummary") };
                string URL = Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderSummary";
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authData.AccessToken);
                StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(URL, queryString);
                var result = response.Content.ReadAsStringAsync().Result;
                var items = JsonConvert.DeserializeObject<ObservableCollection<OrderSummaryResponse>>(result);

                return items;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Needs "deviceinfo", "authorizationdata" and "organizationdetails" all present, and
        /// caches the reply under "OrderLine", replacing the lines of the previously viewed order.
        /// </summary>
        public async Task<OrderLineResponse> GetOrderLine(OrderLineRequest request)
        {
            try
            {

                DeviceInfo deviceinfo = (DeviceInfo)Application.Current.Properties["deviceinfo"];
                Auth_Prop authData = (Auth_Prop)Application.Current.Properties["authorizationdata"];
                organization_info org_Defaults = (organization_info)Application.Current.Properties["organizationdetails"];
                
                var json = JsonConvert.SerializeObject(request);

                using var httpClient = new HttpClient { BaseAddress = new Uri(Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderLine") };
                string URL = Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderLine";
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authData.AccessToken);
                StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(URL, queryString);
                var result = response.Content.ReadAsStringAsync().Result;
                var resdata = JsonConvert.DeserializeObject<OrderLineResponse>(result);

                Application.Current.Properties["OrderLine"] = resdata;
                return resdata;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the response body as raw text without deserialising it, so whatever the server
        /// sends, whatever the status, reaches the caller as the confirmation HTML; null means the
        /// request itself failed.
        /// </summary>
        public async Task<string> GetConfirmationHtml(OrderconfirmationRequest orderconfirmationrequest)
        {
            try
            {

                DeviceInfo deviceinfo = (DeviceInfo)Application.Current.Properties["deviceinfo"];
                Auth_Prop authData = (Auth_Prop)Application.Current.Properties["authorizationdata"];
                organization_info org_Defaults = (organization_info)Application.Current.Properties["organizationdetails"];

                var json = JsonConvert.SerializeObject(orderconfirmationrequest);

                using var httpClient = new HttpClient { BaseAddress = new Uri(Constants.RestUrl + "webapi/api/core/MobileApp/GetConfirmationHtml") };
                string URL = Constants.RestUrl + "webapi/api/core/MobileApp/GetConfirmationHtml";
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authData.AccessToken);
                StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(URL, queryString);
                var result = response.Content.ReadAsStringAsync().Result;              
                return result;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a fresh request from six fields of the caller's object and attaches the cached
        /// organisation details, so the caller doesn't have to supply them; any other fields set on
        /// obj are not sent. The reply is read back into the same type.
        /// </summary>
        public async Task<OrdersCountResponse> GetOrderCounts(OrdersCountResponse obj)
        {
            try
            {
                Auth_Prop authData = (Auth_Prop)Application.Current.Properties["authorizationdata"];
                organization_info org_Defaults = (organization_info)Application.Current.Properties["organizationdetails"];

                organization_info objorg = new organization_info();

                OrdersCountResponse countobj = new OrdersCountResponse();
                countobj.OrderNumber = obj.OrderNumber;
                countobj.ShoppingCartId = obj.ShoppingCartId;
                countobj.SalesOrderNumber = obj.SalesOrderNumber;
                countobj.VendorRef = obj.VendorRef;
                // This is the only call that sends the cached organisation details back; calling
                // it before GetOrganizationdata makes the lookup above throw and the method return
                // null.
                countobj.OrganizationDetail = org_Defaults;
                countobj.SearchType = obj.SearchType;


                var json = JsonConvert.SerializeObject(countobj);

                // Accept is set through a collection initializer here instead of Add, with the
                // same effect on the request.
                using var httpClient = new HttpClient { BaseAddress = new Uri(Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderCounts"), DefaultRequestHeaders = { Accept = { new MediaTypeWithQualityHeaderValue("application/json") } } };

                var URL = Constants.RestUrl + "webapi/api/core/MobileApp/GetOrderCounts";
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authData.AccessToken);
                StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(URL, queryString);
                var result = response.Content.ReadAsStringAsync().Result;
                var resultData = JsonConvert.DeserializeObject<OrdersCountResponse>(result);

                return resultData;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends one approval decision and expects a collection back, which replaces whatever is
        /// cached under "OrderList".
        /// </summary>
        public async Task<ObservableCollection<RequestApproval_info>> UpdateApproveOrderStatus(RequestApproval_info approval)
        {
            try
            {
               
                organization_info org_Defaults = (organization_info)Application.Current.Properties["organizationdetails"];
                
                Auth_Prop authData = (Auth_Prop)Application.Current.Properties["authorizationdata"];

                var json = JsonConvert.SerializeObject(approval);

                using var httpClient = new HttpClient { BaseAddress = new Uri(Constants.RestUrl + "webapi/api/core/MobileApp/UpdateApproveOrderStatus") };
                string URL = Constants.RestUrl + "webapi/api/core/MobileApp/UpdateApproveOrderStatus";
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authData.AccessToken);
                StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = await httpClient.PostAsync(URL, queryString);
                var result = response.Content.ReadAsStringAsync().Result;
                var items = JsonConvert.DeserializeObject<ObservableCollection<RequestApproval_info>>(result);

                Application.Current.Properties["OrderList"] = items;

                return items;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

    }
}
