/*
 * Shows one order's details on a Xamarin.Forms page, using an order response and organization info
 * that were placed in Application.Current.Properties before the page was created. Both properties
 * are read by field initializers, so they must be set before either constructor runs. The
 * two-argument constructor fills the labels, shows or hides sections and builds the order line
 * list. The handlers send feedback, switch notifications, fetch an order line or confirmation HTML
 * through web services, and then push the next page.
 */
using System;
using System.Collections.Generic;
using TorleTec.Models;
using TorleTec.Service;
using TorleTec.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderdetailPage : ContentPage
    {
        #region OnLoads
        /// <summary>
        /// Calls neither InitializeComponent nor OrderdetailResponse; the field initializers still
        /// run and read Application.Current.Properties.
        /// </summary>
        public OrderdetailPage()
        {
		}
        /// <summary>
        /// Holds the constructor's search argument; "0" selects the receive-date caption, and any
        /// other value selects the order-date caption.
        /// </summary>
        string Currentsearchtype;
        int currentOrdertype;
        MainPageViewModel MpV = new MainPageViewModel();
        /// <summary>
        /// Cast from the shared property bag when the page is constructed; a missing key throws
        /// before any constructor body runs.
        /// </summary>
        organization_info Org_Detail = (organization_info)Application.Current.Properties["organizationdetails"];
        OrganizationWebService org = new OrganizationWebService();
        /// <summary>
        /// Read once at construction and used as the only data source for every label and handler
        /// on this page.
        /// </summary>
        OrdernumberPocResponse OrderDetailByPOCtrlNo = (OrdernumberPocResponse)Application.Current.Properties["OrderDetailByPOCtrlNo"];
        /// <summary>
        /// Filled by OrderdetailResponse and bound to the list view; its OrderLineId strings are
        /// parsed back in OrderLine_Clicked.
        /// </summary>
        List<Orderlinelist> mylist = new List<Orderlinelist>();
		public OrderdetailPage(string currentsearch, int OrderType)
        {
            InitializeComponent();
            // Reads element zero, so the tracking list needs at least one entry; a zero
            // ProductionOrderId removes the first toolbar item.
            if (OrderDetailByPOCtrlNo.MobileOrderDetail.OrderTrackingNumberList[0].ProductionOrderId == 0)
            {
                ToolbarItems.RemoveAt(0);
            }
            // Subscribed before OrderdetailResponse sets Toggle.IsToggled, so if that value
            // differs from the current switch state, the handler fires and sends a notification
            // update while the page is still being built.
            Toggle.Toggled += HandleSwitchToggledByUser;
            currentOrdertype = OrderType;
            Currentsearchtype = currentsearch;
            // Both branches format the date the same way, with a null OrderDate replaced by the
            // current time; only the caption differs.
            if (Currentsearchtype == "0")
            {
                Names.Text = MpV.OrderDetail_ReceiveDate;
                OrderDate.Text = Convert.ToDateTime(OrderDetailByPOCtrlNo.MobileOrderDetail.OrderDate == null ? DateTime.Now : OrderDetailByPOCtrlNo.MobileOrderDetail.OrderDate).ToString("MMM dd,yyyy");
            }
            else
            {
                Names.Text = MpV.OrderList_Orderdate;
                OrderDate.Text = Convert.ToDateTime(OrderDetailByPOCtrlNo.MobileOrderDetail.OrderDate == null ? DateTime.Now : OrderDetailByPOCtrlNo.MobileOrderDetail.OrderDate).ToString("MMM dd,yyyy");
            }
            // Compares the string with "0", so a null or empty cart id still shows the
            // confirmation controls.
            if (OrderDetailByPOCtrlNo.MobileOrderDetail.ShoppingCartId!="0")
            {
                orderconfirmation.IsVisible = true;
                orderName.IsVisible = true;
            }
            else
            {
                orderconfirmation.IsVisible = false;
                orderName.IsVisible = false;
            }
            OrderdetailResponse();
            // Only an exact empty string hides the footer; a null OrderedBy fails this test and
            // shows it.
            if (OrderDetailByPOCtrlNo.MobileOrderDetail.OrderedBy == "")
            {
                footerdata.IsVisible = false;
            }
            else
            {
                footerdata.IsVisible = true;
                release.Text = MpV.Orderdetail_released;
                email.Text= MpV.Orderdetail_Email;
                phone.Text= MpV.Orderdetail_Phone;
               
            }



        }

        public void OrderdetailResponse()
        {
            // A null date becomes DateTime.Now, so the label shows today's date rather than a
            // blank.
            DateTime estimatedshipdate = Convert.ToDateTime(OrderDetailByPOCtrlNo.MobileOrderDetail.EstimatedShipDate == null ? DateTime.Now : OrderDetailByPOCtrlNo.MobileOrderDetail.EstimatedShipDate);
            DateTime shipdatehours = Convert.ToDateTime(OrderDetailByPOCtrlNo.MobileOrderDetail.DueDate == null ? DateTime.Now : OrderDetailByPOCtrlNo.MobileOrderDetail.DueDate);
            Address.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.OrganizationName;
            // Joined with no separator, so the label reads as the caption followed directly by the
            // status text.
            statusdisplay.Text = "Order Status"+ OrderDetailByPOCtrlNo.MobileOrderDetail.StatusDisplay;
            ShoppingCartNo.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.ShoppingCartId;
            OrderNumber.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.OrderNumber;
            salesOrderNumber.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.SalesOrderNumber;
            vendorrefNumber.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.VendorRef;
            EstimatedShipDate.Text = estimatedshipdate.ToString("MMM dd,yyyy");
            shipdate.Text = shipdatehours.ToString("MMM dd,yyyy");
            Cutnumber.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.CutNumber;
            Name.Text= OrderDetailByPOCtrlNo.MobileOrderDetail.BillingAddress.Name;
            Contact.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.BillingAddress.Contact;
            Street1.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.BillingAddress.Street1;
            // City, state, zip and country code are joined with no spaces or commas; any null part
            // adds nothing.
            City.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.BillingAddress.City + OrderDetailByPOCtrlNo.MobileOrderDetail.BillingAddress.StateProv + OrderDetailByPOCtrlNo.MobileOrderDetail.BillingAddress.ZipCode + OrderDetailByPOCtrlNo.MobileOrderDetail.BillingAddress.Iso3166;
            Nameship.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.DeliveryAddress.Name;
            Contactship.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.DeliveryAddress.Contact;
            Street1ship.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.DeliveryAddress.Street1;
            Cityship.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.DeliveryAddress.City + OrderDetailByPOCtrlNo.MobileOrderDetail.DeliveryAddress.StateProv + OrderDetailByPOCtrlNo.MobileOrderDetail.DeliveryAddress.ZipCode + OrderDetailByPOCtrlNo.MobileOrderDetail.DeliveryAddress.Iso3166;
            Released.Text= OrderDetailByPOCtrlNo.MobileOrderDetail.OrderedBy;
            Email.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.EMailAddress;
            Phone.Text = OrderDetailByPOCtrlNo.MobileOrderDetail.PhoneNumber;
            // Setting this can raise Toggled, which sends a notification update; see the
            // subscription in the constructor.
            Toggle.IsToggled = OrderDetailByPOCtrlNo.HasNotifyMe;
            // Each detail line becomes one Orderlinelist row, and the quantity is read through
            // Quantity.Value, so a line without a quantity throws InvalidOperationException.
            for (int x = 0; x < OrderDetailByPOCtrlNo.MobileOrderlineDetailList.Count; x++)
            {
                mylist.Add(new Orderlinelist { ItemDescription = OrderDetailByPOCtrlNo.MobileOrderlineDetailList[x].ItemDescription, Value = OrderDetailByPOCtrlNo.MobileOrderlineDetailList[x].Quantity.Value.ToString(), ItemCode = OrderDetailByPOCtrlNo.MobileOrderlineDetailList[x].ItemCode, PrintshopName = OrderDetailByPOCtrlNo.MobileOrderlineDetailList[x].PrintshopName, OrderLineId=OrderDetailByPOCtrlNo.MobileOrderlineDetailList[x].OrderLineId.ToString() });

            }
            // Binds the list that was filled above; calling this method again would add duplicate
            // rows to mylist.
            list.ItemsSource = mylist;

        }

        #endregion
        private async void Track_Clicked(object sender, EventArgs e)
        {

             await Navigation.PushAsync(new TrackList());
        }

        private async void SendOrderDetail_Clicked(object sender, EventArgs e)
        {
            
            Feedbackservices api = new Feedbackservices();
            // Appends the order number, cart id and sales order number to the user's text, taking
            // them from the labels rather than from the response.
            string Description1 = Description.Text + "(*Order Information: Order Number :"+OrderNumber.Text+" , Shopping Cart Id : "+ShoppingCartNo.Text+ " , Sales Order No :"+ salesOrderNumber.Text+")";
            await api.SendFeedback(Description1);
        }
        private async void HandleSwitchToggledByUser(object sender, ToggledEventArgs e)
        {
            //toggle handler called for programmatic state change and user initiated toggles.
            NotificationWebService api = new NotificationWebService();
            // Awaited before the request is built, so IsEnabled takes the switch state as it is
            // after this call returns.
            await api.Notification_Setting();
            NotifyMeRequest NF = new NotifyMeRequest();
            NF.IsEnabled = Toggle.IsToggled;
            NF.UserId = Org_Detail.UserId;
            NF.POCtrlNo = OrderDetailByPOCtrlNo.MobileOrderDetail.POCtrlNo.ToString();
            NF.OrderStatus = OrderDetailByPOCtrlNo.MobileOrderDetail.Status.ToString();
            NF.SubscriptionType =108;
            await api.UpdateNotification(NF);
        }

        private async void OrderLine_Clicked(object sender, ItemTappedEventArgs e)
        {
            // The id was stored as a string; Convert.ToInt64 turns it back into a number, and a
            // null id becomes 0.
            string Orderlineid = ((Orderlinelist)e.Item).OrderLineId;
            
                OrderLineRequest OLR = new OrderLineRequest();
                OLR.OrderLineId = Convert.ToInt64(Orderlineid);
                OLR.OrganizationDetail = Org_Detail;
                // Awaited before the next page is pushed; its return value is not kept here.
                await org.GetOrderLine(OLR);
                await Navigation.PushAsync(new OrderLine());
        }

       

        private async void orderconfirmation_Clicked(object sender, EventArgs e)
        {
            OrderconfirmationRequest OC = new OrderconfirmationRequest();
            OC.ShoppingCartId = OrderDetailByPOCtrlNo.MobileOrderDetail.ShoppingCartId;
            OC.OrgContext = Org_Detail.OrgContext;
            // The returned HTML string is passed unchanged to the confirmation page.
            string Result = await org.GetConfirmationHtml(OC);
            await Navigation.PushAsync(new OrderCnfrmPage(Result));

        }
    }
}
