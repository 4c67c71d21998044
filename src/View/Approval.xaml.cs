/*
 * Shows one order's header, taken from an order list stored in App.Current.Properties, and sends
 * approval updates for it. For search type "0" the page also lists each order's OrderNumber and
 * POCtrlNo. Tapping a row fetches that order's detail, stores it under "OrderDetailByPOCtrlNo" and
 * opens OrderdetailPage. The confirmation button loads HTML for the first order's shopping cart
 * and opens OrderCnfrmPage. Each approval button sends its own ClassId as the status, together
 * with the sales order number given to the constructor.
 */
using TorleTec.Models;
using TorleTec.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Approval : ContentPage
    {
        OrganizationWebService org = new OrganizationWebService();
        List<OrderListResponse> mylist = new List<OrderListResponse>();
        string Currentsearchtype;
        /// <summary>
        /// Runs when the page is constructed, so "organizationdetails" must already be stored as an
        /// organization_info before any Approval is created.
        /// </summary>
        organization_info Org_Detail = (organization_info)App.Current.Properties["organizationdetails"];
        /// <summary>
        /// Every header branch and the confirmation handler read element 0, so this list must hold
        /// at least one order.
        /// </summary>
        ObservableCollection<OrderListResponse> orderlistresponse = (ObservableCollection<OrderListResponse>)App.Current.Properties["OrderList"];
        private MainPageViewModel MpV = new MainPageViewModel();
        int CurrentOrdertype;
        string SalesOrderNumber;
        public Approval()
        {
            InitializeComponent();
        }
        /// <summary>
        /// currentsearch picks the header layout, currentOrdertype is passed on to the detail page,
        /// and OrderNumber is the sales order number sent with each approval.
        /// </summary>
        public Approval(string currentsearch, int currentOrdertype, string OrderNumber)
        {
            InitializeComponent();

            CurrentOrdertype = currentOrdertype;
            SalesOrderNumber = OrderNumber;
            Currentsearchtype = currentsearch;
            orderlistResponses(currentsearch);
        }
        public void orderlistResponses(string currentsearch)
        {

            // These are separate string checks rather than an else chain. A value outside "0" to
            // "3" leaves every label as the XAML set it, and only "0" fills the list.
            if (currentsearch == "0")
            {
                SalesOrderNumbera.Text = "sales Order :" + orderlistresponse[0].SalesOrderNumber;
                OrganizationNamea.Text = orderlistresponse[0].OrganizationName;
                OrderedBya.Text = "Order By :" + orderlistresponse[0].OrderedBy;
                OrderDatea.Text = MpV.OrderList_Orderdate + orderlistresponse[0].OrderDate.ToString("MMM dd,yyyy");
                orderNamea.Text = orderlistresponse[0].Price;
                // Each row is a new object holding only OrderNumber and POCtrlNo, so the row items
                // carry no other order fields.
                for (int p = 0; p < orderlistresponse.Count; p++)
                {
                    OrderListResponse orderlistresponse1 = new OrderListResponse();
                    orderlistresponse1.OrderNumber = orderlistresponse[p].OrderNumber;
                    orderlistresponse1.POCtrlNo = orderlistresponse[p].POCtrlNo;
                    mylist.Add(orderlistresponse1);
                }
                list.ItemsSource = mylist;
            }
            if (currentsearch == "1")
            {
                SalesOrderNumbera.Text = "Sales Order :" + orderlistresponse[0].SalesOrderNumber;
                OrganizationNamea.Text = orderlistresponse[0].OrganizationName;
                OrderedBya.Text = "Order By :" + orderlistresponse[0].OrderedBy;
                OrderDatea.Text = "OrderDate :" + orderlistresponse[0].OrderDate.ToString();

            }
            if (currentsearch == "2")
            {
                SalesOrderNumbera.Text = "Shopping Cart :" + orderlistresponse[0].ShoppingCartId;
                OrganizationNamea.Text = orderlistresponse[0].OrganizationName;
                OrderedBya.Text = "Order By :" + orderlistresponse[0].OrderedBy;
                OrderDatea.Text = "OrderDate :" + orderlistresponse[0].OrderDate.ToString();

            }
            if (currentsearch == "3")
            {
                SalesOrderNumbera.Text = "VendorRef :" + orderlistresponse[0].VendorRef;
                OrganizationNamea.Text = orderlistresponse[0].OrganizationName;
                OrderedBya.Text = "Order By :" + orderlistresponse[0].OrderedBy;
                OrderDatea.Text = "OrderDate :" + orderlistresponse[0].OrderDate.ToString();

            }
        }
        private async void Order_Details(object sender, ItemTappedEventArgs e)
        {

            OrdernumberPocRequest objRequest = new OrdernumberPocRequest();

            // e.Item is one of the rows built for search type "0", so its POCtrlNo is used as the
            // production order id.
            objRequest.ProductionOrderId = (e.Item as OrderListResponse).POCtrlNo;
            objRequest.OrganizationDetail = Org_Detail;
            var orderDetail = await org.GetOrderDetailByPOCtrlNo(objRequest);
            // The detail is stored under a shared key before the next page is pushed.
            App.Current.Properties["OrderDetailByPOCtrlNo"] = orderDetail;
            await Navigation.PushAsync(new OrderdetailPage(Currentsearchtype, CurrentOrdertype));


        }
        async void orderconfirmation_Clicked(object sender, EventArgs e)
        {
            OrderconfirmationRequest Objrequest = new OrderconfirmationRequest();
            // The cart id is always taken from the first order in the shared list.
            Objrequest.ShoppingCartId = this.orderlistresponse[0].ShoppingCartId;
            Objrequest.OrgContext = Org_Detail.OrgContext;
            var html = await org.GetConfirmationHtml(Objrequest);
            await Navigation.PushAsync(new OrderCnfrmPage(html));

        }

        async void approved(object sender, EventArgs e)
        {
            // The clicked button's ClassId becomes the status string, so each approval button's
            // ClassId decides which status is sent.
            var value = (sender as Button).ClassId;
            orderApprovalByStatus(value);
        }
        public Approval_info orderApprovalByStatus(string status)
        {
            IsEnabled = true;
            var getsalesorder = getSalesOrder(orderlistresponse.ToString());
            // The request carries a single sales order entry, the one built from the constructor's
            // order number.
            var requestParameters = new RequestApproval_info()
            {
                UpdateStatus = status,
                OrgDetail = Org_Detail,
                ApproveOrdersListData = getsalesorder

            };
            org.UpdateApproveOrderStatus(requestParameters);
            return null;
        }
        public Approval_info getSalesOrder(string orderlistresponse)
        {
            // The entry is built from the SalesOrderNumber field and an empty comment.
            Approval_info salesOrder = new Approval_info();
            salesOrder.SalesOrderNo = SalesOrderNumber;
            salesOrder.Comment = "";
            return salesOrder;
        }
    }
}
