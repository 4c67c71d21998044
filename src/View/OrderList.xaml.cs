using TorleTec.Models;
using TorleTec.ViewModels;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderList : ContentPage
    {
        /// <summary>
        /// Supplies the prefix texts that the header labels below put before the sales order
        /// number, shopping cart id, vendor reference and order date.
        /// </summary>
        MainPageViewModel MpV = new MainPageViewModel();
        organization_info Org_Detail = (organization_info)App.Current.Properties["organizationdetails"];
        OrganizationWebService org = new OrganizationWebService();

        #region
        /// <summary>
        /// Rows bound to the list view; each holds only an order number and a PO control number
        /// copied from the shared order list.
        /// </summary>
        List<OrderListResponse> mylist = new List<OrderListResponse>();
        #endregion

        /// <summary>
        /// Stored by the search constructor and passed on unchanged to the detail page when a row
        /// is tapped.
        /// </summary>
        String Currentsearchtype;
        int CurrentOrdertype;
        public OrderList()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Like the other field initializers, this runs before either constructor body, so the
        /// shared order list is read when the page is created, even through the parameterless
        /// constructor.
        /// </summary>
        ObservableCollection<OrderListResponse> orderlistresponse = (ObservableCollection<OrderListResponse>)App.Current.Properties["OrderList"];
        public OrderList(string currentsearch, int currentOrdertype)
        {

            InitializeComponent();
            CurrentOrdertype = currentOrdertype;
            Currentsearchtype = currentsearch;
            // Fills the header from element 0, so an empty order list throws an
            // ArgumentOutOfRangeException here, before the visibility check below.
            orderlistResponse(currentsearch);
            // Only the exact string "0" hides the confirmation button and order name. Any other
            // cart id, including null, shows them.
            if (orderlistresponse[0].ShoppingCartId != "0")
            {
                orderconfirmation.IsVisible = true;
                orderName.IsVisible = true;
            }
            else
            {
                orderconfirmation.IsVisible = false;
                orderName.IsVisible = false;
            }
        }

        /// <summary>
        /// The search type picks which identifier heads the page. "1" shows the sales order number,
        /// "2" the shopping cart id and "3" the vendor reference. Any other value leaves the labels
        /// unset and binds the list without adding rows.
        /// </summary>
        public void orderlistResponse(string currentsearch)        
        {
            if (currentsearch == "1")
            {
                // Every header field is taken from the first entry, which assumes all entries
                // belong to one order.
                SalesOrderNumber.Text = MpV.OrderList_SalesOrder + orderlistresponse[0].SalesOrderNumber;
                OrganizationName.Text = orderlistresponse[0].OrganizationName;
                OrderedBy.Text = "Order By :" + orderlistresponse[0].OrderedBy;
                OrderDate.Text = MpV.OrderList_Orderdate + orderlistresponse[0].OrderDate.ToString("MMM dd,yyyy");
                // Copies only the two fields the rows need. Each call appends to the same field
                // list, so a second call would duplicate the rows.
                for (int i = 0; i < orderlistresponse.Count; i++)
                {
                    OrderListResponse myOBJ = new OrderListResponse()
                    {
                        OrderNumber = orderlistresponse[i].OrderNumber,
                        POCtrlNo = orderlistresponse[i].POCtrlNo
                    };

                    mylist.Add(myOBJ);
                }
            }
            else if (currentsearch == "2")
            {
                SalesOrderNumber.Text = MpV.OrderList_Shoppingcart + orderlistresponse[0].ShoppingCartId;
                OrganizationName.Text = orderlistresponse[0].OrganizationName;
                OrderedBy.Text = "Order By :" + orderlistresponse[0].OrderedBy;
                OrderDate.Text = MpV.OrderList_Orderdate + orderlistresponse[0].OrderDate.ToString("MMM dd,yyyy");
                for (int i = 0; i < orderlistresponse.Count; i++)
                {
                    OrderListResponse myOBJ = new OrderListResponse()
                    {
                        OrderNumber = orderlistresponse[i].OrderNumber,
                        POCtrlNo = orderlistresponse[i].POCtrlNo
                    };

                    mylist.Add(myOBJ);
                }
            }
            else if (currentsearch == "3")
            {
                SalesOrderNumber.Text = MpV.OrderList_VendorRef + orderlistresponse[0].VendorRef;
                OrganizationName.Text = orderlistresponse[0].OrganizationName;
                OrderedBy.Text = "Order By :" + orderlistresponse[0].OrderedBy;
                OrderDate.Text = MpV.OrderList_Orderdate + orderlistresponse[0].OrderDate.ToString("MMM dd,yyyy");
                for (int i = 0; i < orderlistresponse.Count; i++)
                {
                    OrderListResponse myOBJ = new OrderListResponse()
                    {
                        OrderNumber = orderlistresponse[i].OrderNumber,
                        POCtrlNo = orderlistresponse[i].POCtrlNo
                    };

                    mylist.Add(myOBJ);
                }
            }

            list.ItemsSource = mylist;
        }
        private async void Order_Details(object sender, ItemTappedEventArgs e)
        {
            OrdernumberPocRequest ONPRequest = new OrdernumberPocRequest();
            // The tapped row's PO control number is sent as the production order id. The cast
            // yields null for an item that is not an OrderListResponse.
            ONPRequest.ProductionOrderId = (e.Item as OrderListResponse).POCtrlNo;
            ONPRequest.OrganizationDetail = Org_Detail;
             OrdernumberPocResponse ONPResponse = await org.GetOrderDetailByPOCtrlNo(ONPRequest);
            // Stores the detail response in the shared properties under its own key before the
            // detail page is pushed.
            App.Current.Properties["OrderDetailByPOCtrlNo"] = ONPResponse;
            await Navigation.PushAsync(new OrderdetailPage(Currentsearchtype, CurrentOrdertype));
                }
        async void orderconfirmation_Clicked(Object sender, EventArgs e)
        {
           OrderconfirmationRequest cfm = new OrderconfirmationRequest();
            // The confirmation request uses the shopping cart id of the first entry only, together
            // with the organization context from the stored organization details.
            cfm.ShoppingCartId = orderlistresponse[0].ShoppingCartId;
            cfm.OrgContext = Org_Detail.OrgContext;
            String html = await org.GetConfirmationHtml(cfm);
            // The page receives the returned HTML string as it is.
            await Navigation.PushAsync(new OrderCnfrmPage(html));
         }
    }
}
