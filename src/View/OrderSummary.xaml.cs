/*
 * Shows one page of order summaries taken from the app-wide Properties dictionary under "Order
 * Summary", turning each row into four display columns whose header texts depend on the order type
 * and search key passed in. The constructor reads the shared state through field initializers,
 * builds the XAML, decides whether the Next button shows, then fills the list. Next_Clicked
 * fetches the following page of five rows, overwrites the shared collection and pushes a new
 * Listpage that reads it again. Tapping a row calls the order web service with the row's hidden
 * fourth column or its first column and opens an approval, detail or order-list page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TorleTec.Models;
using TorleTec.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Listpage : ContentPage
    {
        /// <summary>
        /// Source of the localized title and header strings assigned to Label1 to Label3.
        /// </summary>
        MainPageViewModel MpV = new MainPageViewModel();
        /// <summary>
        /// These Properties lookups run as field initializers, before any constructor body, so the
        /// "organizationdetails", "Order counts" and "Order Summary" entries must already be stored
        /// when a Listpage is created; each explicit cast throws InvalidCastException if the stored
        /// value has another type.
        /// </summary>
        organization_info Org_Detail = (organization_info)Application.Current.Properties["organizationdetails"];
        /// <summary>
        /// Display rows built by LoadListBasedOnCatg; rows are only ever appended, and the list is
        /// handed to the ListView once filled.
        /// </summary>
        List<OrderSummaryResponse> mylist = new List<OrderSummaryResponse>();
        /// <summary>
        /// Web service client used for both the paging request and the row-tap requests.
        /// </summary>
        OrganizationWebService org = new OrganizationWebService();
        OrdersCountResponse ordercounts = (OrdersCountResponse)Application.Current.Properties["Order counts"];
        /// <summary>
        /// Rows for this page; LoadListBasedOnCatg reads it, and Next_Clicked replaces it with the
        /// next page's result.
        /// </summary>
        ObservableCollection<OrderSummaryResponse> response = (ObservableCollection<OrderSummaryResponse>)Application.Current.Properties["Order Summary"];
        OrganizationWebService api = new OrganizationWebService();
        /// <summary>
        /// Read here only for the Next button check in the constructor, and read again from
        /// Properties when a row is tapped.
        /// </summary>
        ObservableCollection<OrderSummaryResponse> getresponse = (ObservableCollection<OrderSummaryResponse>)Application.Current.Properties["Order Summary"];
        /// <summary>
        /// Order type and search key kept from the constructor so the paging and tap handlers can
        /// reuse them.
        /// </summary>
        int currentOrdertype;
        string Currentsearch;
        long Retailerid;
        /// <summary>
        /// Page number of the rows shown; starts at 1 and is overwritten by the four-argument
        /// constructor.
        /// </summary>
        int CurrentPage = 1;
        /// <summary>
        /// Loads only the XAML; order type stays 0, search key null and the list gets no items, so
        /// the header keeps its XAML defaults.
        /// </summary>
        public Listpage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Builds a page for one order type, search key, page number and retailer from the rows
        /// already stored under "Order Summary".
        /// </summary>
        public Listpage( int OrderType, string SearchType, int pagenumber, long RetailerId)
        {
            // Stored so that Next_Clicked asks for pagenumber + 1.
            CurrentPage = pagenumber;
            Title = MpV.Ordersummary;
            // Must run before anything touches Next, list or the header labels, because those
            // named fields are assigned here; the field initializers have already run by this
            // point.
            InitializeComponent();
            currentOrdertype = OrderType;
            Currentsearch = SearchType;
            this.Retailerid = RetailerId;
            // Shows Next only when this page holds at least five rows, matching the page size of 5
            // sent by Next_Clicked: a page with 5 rows shows the button, a page with 3 rows hides
            // it because no further page is expected.
            if(getresponse.Count >= 5)
            {
                Next.IsVisible = true;
            }
            else
            {
                Next.IsVisible = false;
            }
            // The method contains no await, so it runs to completion synchronously and the list
            // and labels are set before the constructor returns; the returned task is discarded.
            LoadListBasedOnCatg(OrderType, SearchType);
        }
        /// <summary>
        /// SearchType is compared with the enum's numeric value written as a string, and OrderType
        /// with the enum converted to int; the blocks are separate ifs, but each value can equal
        /// only one case, so at most one mapping runs. If no pair matches, the list stays empty and
        /// the header keeps its XAML texts. Display1 to Display3 fill the visible columns; Display4
        /// is bound to a hidden label and is read back when a row is tapped.
        /// </summary>
        private async Task<List<OrderSummaryResponse>> LoadListBasedOnCatg(int OrderType,string SearchType)
        {
            // Order-number search: every order type leads with the order number.
            if (SearchType == Convert.ToString((int)EnumFilter.OrderNumber))
            {
                if (OrderType == (int)EnumCustomerOrderType.OpenOrders)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            // A missing order date falls back to DateTime.Now, so such a row shows
                            // the current day; the format gives a month abbreviation, a two-digit
                            // day, a comma with no space and a four-digit year.
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            // Display4 carries POCtrlNo, which the tap handler converts to a
                            // production order id for the detail request.
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].OrderNumber,
                                Display2 = Convert.ToString(response[i].StatusDisplay),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].POCtrlNo.ToString(),
                            });
                        }
                        // Assigned once after the loop; a plain List raises no change
                        // notifications, so rows added after this assignment would not appear.
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_OrderNumber;
                        Label2.Text = MpV.Ordersummary_Status;
                        Label3.Text = MpV.OrderSummary_Update;
                    }
                    else
                    {
                        // No rows: the three column headers are hidden and the "Not Found" label
                        // is shown instead; it has no Grid.Column, so it sits in column 0.
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
                // Sales orders show the organization name in place of status, under the
                // organization and receive-date headers.
                if (OrderType == (int)EnumCustomerOrderType.SalesOrders)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].OrderNumber,
                                Display2 = response[i].OrganizationName.ToString(),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].POCtrlNo.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_OrderNumber;
                        Label2.Text = MpV.OrderSummary_Organizaiton;
                        Label3.Text = MpV.OrderSummary_ReceiveDate;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
                // Pending approval uses the order number, sales order number and order date
                // headers.
                if (OrderType == (int)EnumCustomerOrderType.PendingApproval)
                {
                    var Orderdetails = ordercounts.MobileOrderCountList.Where(o => o.RetailerId.Equals(Retailerid));
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            // For pending approval Display2 and Display4 both hold the sales order
                            // number, so a tap on such a row passes the sales order number where
                            // other order types pass POCtrlNo.
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].OrderNumber,
                                Display2 = response[i].SalesOrderNumber.ToString(),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].SalesOrderNumber.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_OrderNumber;
                        Label2.Text = MpV.OrderSummary_SalesOrder;
                        Label3.Text = MpV.OrderSummary_Orderdate;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
            }
            // Shopping-cart search: open orders lead with the cart id, and the other order types
            // build the same rows as the order-number search.
            if (SearchType == Convert.ToString((int)EnumFilter.ShoppingCartId))
            {
                if (OrderType == (int)EnumCustomerOrderType.OpenOrders)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            // Cart id first and order number second, matching the headers set
                            // after the loop.
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].ShoppingCartId,
                                Display2 = response[i].OrderNumber,
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].POCtrlNo.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.Ordersummary_ShoppingCart;
                        Label2.Text = MpV.OrderSummary_OrderNumber;
                        Label3.Text = MpV.OrderSummary_Update;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
                if (OrderType == (int)EnumCustomerOrderType.SalesOrders)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].OrderNumber,
                                Display2 = response[i].OrganizationName.ToString(),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].POCtrlNo.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_OrderNumber;
                        Label2.Text = MpV.OrderSummary_Organizaiton;
                        Label3.Text = MpV.OrderSummary_ReceiveDate;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
                if (OrderType == (int)EnumCustomerOrderType.PendingApproval)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].OrderNumber,
                                Display2 = response[i].SalesOrderNumber.ToString(),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].SalesOrderNumber.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_OrderNumber;
                        Label2.Text = MpV.OrderSummary_SalesOrder;
                        Label3.Text = MpV.OrderSummary_Orderdate;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
            }
            // Sales-order-number search: open orders lead with the sales order number, and pending
            // approval keeps its usual layout.
            if (SearchType == Convert.ToString((int)EnumFilter.SalesOrderNumber))
            {
                if (OrderType == (int)EnumCustomerOrderType.OpenOrders)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].SalesOrderNumber,
                                Display2 = response[i].OrderNumber,
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].POCtrlNo.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_SalesOrder;
                        Label2.Text = MpV.OrderSummary_OrderNumber;
                        Label3.Text = MpV.OrderSummary_Update;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
                if (OrderType == (int)EnumCustomerOrderType.SalesOrders)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].SalesOrderNumber,
                                Display2 = response[i].OrderNumber.ToString(),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].POCtrlNo.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_SalesOrder;
                        Label2.Text = MpV.OrderSummary_OrderNumber;
                        Label3.Text = MpV.OrderSummary_ReceiveDate;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
                if (OrderType == (int)EnumCustomerOrderType.PendingApproval)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].OrderNumber,
                                Display2 = response[i].SalesOrderNumber.ToString(),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].SalesOrderNumber.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_OrderNumber;
                        Label2.Text = MpV.OrderSummary_SalesOrder;
                        Label3.Text = MpV.OrderSummary_Orderdate;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
            }
            // Vendor-reference search: open and sales orders lead with the vendor reference,
            // followed by the order number.
            if (SearchType == Convert.ToString((int)EnumFilter.VendorRef))
            {
               
                if (OrderType == (int)EnumCustomerOrderType.OpenOrders)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].VendorRef,
                                Display2 = response[i].OrderNumber,
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].POCtrlNo.ToString(),

                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_VendorRef;
                        Label2.Text = MpV.OrderSummary_OrderNumber;
                        Label3.Text = MpV.OrderSummary_Update;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
                if (OrderType == (int)EnumCustomerOrderType.SalesOrders)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].VendorRef,
                                Display2 = response[i].OrderNumber.ToString(),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].POCtrlNo.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_VendorRef;
                        Label2.Text = MpV.OrderSummary_OrderNumber;
                        Label3.Text = MpV.OrderSummary_ReceiveDate;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }
                // Pending approval has the same columns here as under every other search key.
                if (OrderType == (int)EnumCustomerOrderType.PendingApproval)
                {
                    if (response.Count != 0)
                    {
                        for (int i = 0; i < response.Count; i++)
                        {
                            var datevalue = response[i].OrderDate == null ? DateTime.Now : response[i].OrderDate;
                            mylist.Add(new OrderSummaryResponse
                            {
                                Display1 = response[i].OrderNumber,
                                Display2 = response[i].SalesOrderNumber.ToString(),
                                Display3 = Convert.ToDateTime(datevalue).ToString("MMM dd,yyyy"),
                                Display4 = response[i].SalesOrderNumber.ToString(),
                            });
                        }
                        list.ItemsSource = mylist;
                        Label1.Text = MpV.OrderSummary_OrderNumber;
                        Label2.Text = MpV.OrderSummary_SalesOrder;
                        Label3.Text = MpV.OrderSummary_Orderdate;
                    }
                    else
                    {
                        Label1.IsVisible = false;
                        Label2.IsVisible = false;
                        Label3.IsVisible = false;
                        Label4.IsVisible = true;
                    }
                }

            }
            // The caller discards the result, so this only completes the task; the useful output
            // is the list and labels set above.
            return null;
        }
        /// <summary>
        /// Requests the next page of five rows and, if it has any, pushes a new Listpage that
        /// rebuilds itself from the stored result.
        /// </summary>
        private async void Next_Clicked(object sender, EventArgs e)
        {
            // CurrentPage stays the number of the page shown, so from page 1 the request asks for
            // page 2 however often Next is tapped.
            int NextPage = CurrentPage + 1;
            var orderlist = new OrderSummaryRequest();
            // Enum ToString gives the member name, so the request's SearchType is the text
            // "OrderNumber".
           
            // Five rows per page, the same threshold the constructor uses to show Next.
            orderlist.PageSize = 5;
            orderlist.PageNumber = NextPage;
            // Blank filter values and an empty search list mean no search terms are sent; the
            // paging request always names the OrderNumber filter, while the pushed page keeps
            // Currentsearch for its layout.
            orderlist.OrderNumber = "";
            orderlist.SalesOrderNumber = "";
            orderlist.ShoppingCartId = "";
            orderlist.VendorRef = "";
            orderlist.UserId = Org_Detail.UserId;
            orderlist.RetailerId = Retailerid;
            orderlist.OrderType = currentOrdertype;
            orderlist.SearchList = new string[0];
            orderlist.SearchType = EnumFilter.OrderNumber.ToString();
            // Both this field and the shared "Order Summary" entry are replaced; the new page
            // reads the shared entry in its field initializers, so it must be stored before the
            // push.
            response = await org.GetOrderSummary(orderlist);
            Application.Current.Properties["Order Summary"] = response;
            // With zero rows no page is pushed, but the shared entry already holds the empty
            // result from the line above.
            if (response.Count != 0)
            { 
               
                // Each page of results is a new page on the navigation stack; going back returns
                // to this instance, which still shows its own page.
                await Navigation.PushAsync(new Listpage(orderlist.OrderType, Currentsearch, NextPage, Retailerid));
            }
        }
        /// <summary>
        /// Routes a tapped row by Currentsearch and currentOrdertype; the branches are checked in
        /// order, so the first match wins.
        /// </summary>
        private async void OrderList_Details(object sender, ItemTappedEventArgs e)
        {
            // Display4 holds POCtrlNo, or the sales order number for pending-approval rows;
            // Display1 holds the value in the first column.
            var item = e.Item as OrderSummaryResponse;
            var POCID = item.Display4;
            var id = item.Display1;
            // Re-reads the shared collection, which Next_Clicked on this or a later page may have
            // replaced.
            getresponse = (ObservableCollection<OrderSummaryResponse>)Application.Current.Properties["Order Summary"];
            var orderlist = new OrderListRequest();
            // Search key "0" with order type 1 goes to the approval screen with the Display4
            // value.
            if (Currentsearch == "0" && currentOrdertype == (int)EnumCustomerOrderType.PendingApproval)
            {
                orderlist.RetailerId = Retailerid;
                // Currentsearch is "0" here, which is not an enum member name, so OrderNumber
                // becomes "OrderNumber" and the other three filters become empty strings.
                orderlist.OrderNumber = Currentsearch == EnumFilter.OrderNumber.ToString() ? Currentsearch : EnumFilter.OrderNumber.ToString();
                orderlist.SalesOrderNumber = Currentsearch == EnumFilter.SalesOrderNumber.ToString() ? Currentsearch : "";
                orderlist.ShoppingCartId = Currentsearch == EnumFilter.ShoppingCartId.ToString() ? Currentsearch : "";
                orderlist.VendorRef = Currentsearch == EnumFilter.VendorRef.ToString() ? Currentsearch : "";
                orderlist.UserId = Org_Detail.UserId;
                // A one-element search list holding the tapped row's Display4 value.
                orderlist.SearchList = new string[] { POCID };
                // Awaited, so the request finishes before the approval page is pushed.
                await org.GetOrderList(orderlist);
                
                await Navigation.PushAsync(new Approval(Currentsearch,currentOrdertype, POCID));
            }
           
            else if (Currentsearch == "0" || currentOrdertype == (int)EnumCustomerOrderType.PendingApproval || currentOrdertype == (int)EnumCustomerOrderType.SalesOrders)
            {
                // Reached by every remaining "0" search and by any search with order type 1 or 2;
                // for example search "1" with order type 2 lands here, so the "1", "2", "3" and
                // "Approval" branches below run only for other order types.
                var order = new OrdernumberPocRequest();
                // Convert.ToInt64 throws FormatException when Display4 is not a whole number and
                // gives 0 for a null string.
                order.ProductionOrderId = Convert.ToInt64(POCID);
                order.OrganizationDetail = Org_Detail;
                var orderDetail = await org.GetOrderDetailByPOCtrlNo(order);
                    // Stored under a shared key before the push, so the result is already in
                    // Properties when the detail page is created.
                    Application.Current.Properties["OrderDetailByPOCtrlNo"] = orderDetail;
                await Navigation.PushAsync(new OrderdetailPage(Currentsearch,currentOrdertype));
            }
            else if (Currentsearch == "1")
            {
                // Search "1": no comparison with a member name matches, so SalesOrderNumber is set
                // to "SalesOrderNumber", the other three filters are empty strings, and the search
                // list holds the row's Display1.
                orderlist.RetailerId = Retailerid;
                orderlist.OrderNumber = Currentsearch == EnumFilter.OrderNumber.ToString() ? Currentsearch : "";
                orderlist.SalesOrderNumber = Currentsearch == EnumFilter.SalesOrderNumber.ToString() ? Currentsearch : EnumFilter.SalesOrderNumber.ToString();
                orderlist.ShoppingCartId = Currentsearch == EnumFilter.ShoppingCartId.ToString() ? Currentsearch : "";
                orderlist.VendorRef = Currentsearch == EnumFilter.VendorRef.ToString() ? Currentsearch : "";
                orderlist.UserId = Org_Detail.UserId;
                orderlist.SearchList = new string[] { id };
                await org.GetOrderList(orderlist);
                await Navigation.PushAsync(new OrderList(Currentsearch,currentOrdertype));
            }
            else if (Currentsearch == "2")
            {
                // Search "2": the same pattern, with ShoppingCartId set to "ShoppingCartId" and
                // the other three filters empty.
                orderlist.RetailerId = Retailerid;
                orderlist.OrderNumber = Currentsearch == EnumFilter.OrderNumber.ToString() ? Currentsearch : "";
                orderlist.SalesOrderNumber = Currentsearch == EnumFilter.SalesOrderNumber.ToString() ? Currentsearch : "";
                orderlist.ShoppingCartId = Currentsearch == EnumFilter.ShoppingCartId.ToString() ? Currentsearch : EnumFilter.ShoppingCartId.ToString();
                orderlist.VendorRef = Currentsearch == EnumFilter.VendorRef.ToString() ? Currentsearch : "";
                orderlist.UserId = Org_Detail.UserId;
                orderlist.SearchList = new string[] { id };
                await org.GetOrderList(orderlist);
                await Navigation.PushAsync(new OrderList(Currentsearch,currentOrdertype));
            }
            else if (Currentsearch == "3")
            {
                // Search "3": the same pattern, with VendorRef set to "VendorRef" and the other
                // three filters empty.
                orderlist.RetailerId = Retailerid;
                orderlist.OrderNumber = Currentsearch == EnumFilter.OrderNumber.ToString() ? Currentsearch : "";
                orderlist.SalesOrderNumber = Currentsearch == EnumFilter.SalesOrderNumber.ToString() ? Currentsearch : "";
                orderlist.ShoppingCartId = Currentsearch == EnumFilter.ShoppingCartId.ToString() ? Currentsearch : "";
                orderlist.VendorRef = Currentsearch == EnumFilter.VendorRef.ToString() ? Currentsearch :EnumFilter.VendorRef.ToString() ;
                orderlist.UserId = Org_Detail.UserId;
                orderlist.SearchList = new string[] { id };
                await org.GetOrderList(orderlist);
                await Navigation.PushAsync(new OrderList(Currentsearch,currentOrdertype));
            }
            else if (Currentsearch == "Approval")
            {
                // "Approval" matches no member name, so all four filters are empty strings and
                // only the search list carries the row's Display1.
                orderlist.RetailerId = Retailerid;
                orderlist.OrderNumber = Currentsearch == EnumFilter.OrderNumber.ToString() ? Currentsearch : "";
                orderlist.SalesOrderNumber = Currentsearch == EnumFilter.SalesOrderNumber.ToString() ? Currentsearch : "";
                orderlist.ShoppingCartId = Currentsearch == EnumFilter.ShoppingCartId.ToString() ? Currentsearch : "";
                orderlist.VendorRef = Currentsearch == EnumFilter.VendorRef.ToString() ? Currentsearch : "";
                orderlist.UserId = Org_Detail.UserId;
                orderlist.SearchList = new string[] { id };
                await org.GetOrderList(orderlist);
                // The same Display1 value sent in the search list is passed to the approval page.
                await Navigation.PushAsync(new Approval(Currentsearch, currentOrdertype,id));
            }
        }
    }
}
