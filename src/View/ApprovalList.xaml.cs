/*
 * Shows one page of a retailer's order summaries, with the headings chosen by search field and
 * order type, and opens the next page or a tapped order. The fields read what earlier screens left
 * in Application.Current.Properties: organisation details, order counts and the current "Order
 * Summary" page. The constructor fills the grid once through LoadListBasedOnCatg. Next_Clicked
 * fetches the next page of five, stores it back under "Order Summary" and pushes a new list page,
 * which reads that key in its own field initializers. OrderList_Details turns a tapped row into a
 * details or line-item request and opens the matching page.
 */
using TorleTec.Models;
using TorleTec.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using I18NPortable;

namespace TorleTec.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ApprovalList : ContentPage
	{
		/// <summary>
		/// Order type as passed to the constructor; the code tests for 1 (EDI), 2 and 3 (direct
		/// order).
		/// </summary>
		int currentOrdertype;
		/// <summary>
		/// Search field as the numeric text of an EnumFilter value, or "Approval", as compared in
		/// LoadListBasedOnCatg and OrderList_Details.
		/// </summary>
		string Currentsearch;
		long Retailerid;

		MainPageViewModel MpV = new MainPageViewModel();
		/// <summary>
		/// Field initializers run before any constructor body, so the "organizationdetails", "Order
		/// counts" and "Order Summary" keys must already be in Application.Current.Properties with
		/// these types, or the casts throw when the page is created.
		/// </summary>
		organization_info Org_Detail = ((organization_info)Xamarin.Forms.Application.Current.Properties["organizationdetails"]);
		OrdersCountResponse ordercounts = ((OrdersCountResponse)Xamarin.Forms.Application.Current.Properties["Order counts"]);
		List<OrderSummaryResponse> mylist = new List<OrderSummaryResponse>();
		OrganizationWebService org = new OrganizationWebService();
		/// <summary>
		/// The page of summaries to render. Next_Clicked replaces it with the next page and writes
		/// that page back under the same key.
		/// </summary>
		ObservableCollection<OrderSummaryResponse> response = (ObservableCollection<OrderSummaryResponse>)Xamarin.Forms.Application.Current.Properties["Order Summary"];
		OrganizationWebService api = new OrganizationWebService();
		/// <summary>
		/// A second reference to the same stored collection. The constructor uses it for the Next
		/// decision, and OrderList_Details reloads it from Properties on every tap.
		/// </summary>
		ObservableCollection<OrderSummaryResponse> getresponse = (ObservableCollection<OrderSummaryResponse>)Xamarin.Forms.Application.Current.Properties["Order Summary"];
		/// <summary>
		/// One-based page number. The constructor sets it from its caller, and Next_Clicked asks
		/// for the page after it.
		/// </summary>
		private int CurrentPage = 1;

		public ApprovalList()
		{
			InitializeComponent();
		}

		public ApprovalList(int OrderType, string SearchType, int pagenumber, long RetailerId)
		{
			// CurrentPage is set before InitializeComponent so that the page number is already in
			// place when the page is built.
			CurrentPage = pagenumber;
			Title = MpV.Ordersummary;
			InitializeComponent();

			currentOrdertype = OrderType;
			Currentsearch = SearchType;
			Retailerid = RetailerId;
			// The Next button is shown only when the stored page holds at least five items, the
			// page size Next_Clicked requests. A full page of 5 shows it; a page of 3 is taken as
			// the last and hides it.
			if(getresponse.Count>=5)
            {
				Next.IsVisible = true;
            }
            else
            {
				Next.IsVisible = false;
			}
			// The returned task is not awaited. Because the method contains no await, its whole
			// body still runs synchronously here, so headings and rows are set before the
			// constructor returns.
			LoadListBasedOnCatg(OrderType, SearchType);

		}

		/// <summary>
		/// Builds display rows from response into mylist and sets the header labels. SearchType
		/// picks which value appears first, and OrderType picks the other columns. Every branch
		/// formats the date the same way. A null OrderDate shows today's date, written as a
		/// three-letter month, a two-digit day, a comma and a four-digit year. Display4 carries the
		/// key a tap needs: POCtrlNo for types 2 and 3, SalesOrderNumber for type 1. If SearchType
		/// or OrderType matches no branch, nothing changes and the XAML default headings stay.
		/// </summary>
		private async Task<List<OrderSummaryResponse>> LoadListBasedOnCatg(int OrderType, string SearchType)
		{
			// SearchType arrives as text, so each enum member is cast to int and converted to a
			// string before comparing. An order-number search arrives as that member's number, for
			// example.
			if (SearchType == Convert.ToString((int)EnumFilter.OrderNumber))
			{
				if (OrderType == (int)EnumCustomerOrderType.OpenOrders)////DirectOrder
				{
					// On an empty page ItemsSource is never assigned. The header's three labels
					// and the checkbox are hidden, and Label4 ("Not Found") is shown instead.
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							// New OrderSummaryResponse objects are used only as row view models.
							// Only Display1–Display4 are filled, and the ItemTemplate binds to
							// those four.
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].OrderNumber,
								Display2 = Convert.ToString(response[i].StatusDisplay),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].POCtrlNo.ToString()

							});
						}
						// mylist is a plain List, so rows added after this assignment would not
						// appear. The constructor is the only caller in this class, which keeps
						// that from happening.
						list.ItemsSource = mylist;
						// CheckBox names the header checkbox. The row template's checkbox of the
						// same name lives inside the DataTemplate and cannot be reached from here.
						CheckBox.IsVisible = false;
						Label1.Text = MpV.OrderSummary_OrderNumber;
						Label2.Text = MpV.Ordersummary_Status;
						Label3.Text = MpV.OrderSummary_Update;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
				// Order type 2 shows the organisation name in the second column and labels the
				// date as the receive date.
				if (OrderType == (int)EnumCustomerOrderType.SalesOrders)
				{
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].OrderNumber,
								Display2 = response[i].OrganizationName.ToString(),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].POCtrlNo.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = false;
						Label1.Text = MpV.OrderSummary_OrderNumber;
						Label2.Text = MpV.OrderSummary_Organizaiton;
						Label3.Text = MpV.OrderSummary_ReceiveDate;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
				// EDI, order type 1: the only type that shows the header checkbox, and the only
				// one whose Display4 holds SalesOrderNumber rather than POCtrlNo.
				if (OrderType == (int)EnumCustomerOrderType.PendingApproval)//EDI
				{
					var currentretailerlist = ordercounts.MobileOrderCountList.Where(o => o.RetailerId.Equals(Retailerid));
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].OrderNumber,
								Display2 = response[i].SalesOrderNumber.ToString(),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].SalesOrderNumber.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = true;
						Label1.Text = MpV.OrderSummary_OrderNumber;
						Label2.Text = MpV.OrderSummary_SalesOrder;
						Label3.Text = MpV.OrderSummary_Orderdate;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
			}
			else if (SearchType == Convert.ToString((int)EnumFilter.ShoppingCartId))
			{
				// Shopping-cart search: for direct orders the cart id leads the row, while types 2
				// and 1 keep the same columns as the order-number search.
				if (OrderType == (int)EnumCustomerOrderType.OpenOrders)////DirectOrder
				{
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].ShoppingCartId,
								Display2 = response[i].OrderNumber,
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].POCtrlNo.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = false;
						Label1.Text = MpV.Ordersummary_ShoppingCart;
						Label2.Text = MpV.OrderSummary_OrderNumber;
						Label3.Text = MpV.OrderSummary_Update;
					}
					else
					{
						CheckBox.IsVisible = false;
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
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].OrderNumber,
								Display2 = response[i].OrganizationName.ToString(),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].POCtrlNo.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = false;
						Label1.Text = MpV.OrderSummary_OrderNumber;
						Label2.Text = MpV.OrderSummary_Organizaiton;
						Label3.Text = MpV.OrderSummary_ReceiveDate;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
				if (OrderType == (int)EnumCustomerOrderType.PendingApproval)//EDI
				{
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].OrderNumber,
								Display2 = response[i].SalesOrderNumber.ToString(),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].SalesOrderNumber.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = true;
						Label1.Text = MpV.OrderSummary_OrderNumber;
						Label2.Text = MpV.OrderSummary_SalesOrder;
						Label3.Text = MpV.OrderSummary_Orderdate;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
			}
			else if (SearchType == Convert.ToString((int)EnumFilter.SalesOrderNumber))
			{
				// Sales-order search: for direct orders the sales order number leads, followed by
				// the order number.
				if (OrderType == (int)EnumCustomerOrderType.OpenOrders)////DirectOrder
				{
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].SalesOrderNumber,
								Display2 = response[i].OrderNumber,
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].POCtrlNo.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = false;
						Label1.Text = MpV.OrderSummary_SalesOrder;
						Label2.Text = MpV.OrderSummary_OrderNumber;
						Label3.Text = MpV.OrderSummary_Update;
					}
					else
					{
						CheckBox.IsVisible = false;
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
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].SalesOrderNumber,
								Display2 = response[i].OrderNumber.ToString(),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].POCtrlNo.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = false;
						Label1.Text = MpV.OrderSummary_SalesOrder;
						Label2.Text = MpV.OrderSummary_OrderNumber;
						Label3.Text = MpV.OrderSummary_ReceiveDate;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
				if (OrderType == (int)EnumCustomerOrderType.PendingApproval)//EDI
				{
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].OrderNumber,
								Display2 = response[i].SalesOrderNumber.ToString(),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].SalesOrderNumber.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = true;
						Label1.Text = MpV.OrderSummary_OrderNumber;
						Label2.Text = MpV.OrderSummary_SalesOrder;
						Label3.Text = MpV.OrderSummary_Orderdate;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
			}
			else if (SearchType == Convert.ToString((int)EnumFilter.VendorRef))
			{
				// Vendor-reference search: for types 3 and 2 the vendor reference leads, followed
				// by the order number.
				if (OrderType == (int)EnumCustomerOrderType.OpenOrders)////DirectOrder
				{
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].VendorRef,
								Display2 = response[i].OrderNumber,
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].POCtrlNo.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = false;
						Label1.Text = MpV.OrderSummary_VendorRef;
						Label2.Text = MpV.OrderSummary_OrderNumber;
						Label3.Text = MpV.OrderSummary_Update;
					}
					else
					{
						CheckBox.IsVisible = false;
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
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].VendorRef,
								Display2 = response[i].OrderNumber.ToString(),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].POCtrlNo.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = false;
						Label1.Text = MpV.OrderSummary_VendorRef;
						Label2.Text = MpV.OrderSummary_OrderNumber;
						Label3.Text = MpV.OrderSummary_ReceiveDate;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
				if (OrderType == (int)EnumCustomerOrderType.PendingApproval)//EDI
				{
					if (response.Count != 0)
					{
						for (var i = 0; i < response.Count; i++)
						{
							DateTime? NewDate = response[i].OrderDate ?? DateTime.Now;
							mylist.Add(new OrderSummaryResponse
							{
								Display1 = response[i].OrderNumber,
								Display2 = response[i].SalesOrderNumber.ToString(),
								Display3 = Convert.ToDateTime(NewDate).ToString("MMM dd,yyyy"),
								Display4 = response[i].SalesOrderNumber.ToString()
							});
						}
						list.ItemsSource = mylist;
						CheckBox.IsVisible = true;
						Label1.Text = MpV.OrderSummary_OrderNumber;
						Label2.Text = MpV.OrderSummary_SalesOrder;
						Label3.Text = MpV.OrderSummary_Orderdate;
					}
					else
					{
						CheckBox.IsVisible = false;
						Label1.IsVisible = false;
						Label2.IsVisible = false;
						Label3.IsVisible = false;
						Label4.IsVisible = true;
					}
				}
			}

			// The page never reads the task's result; the rows and headings are the method's
			// effect.
			return null;
		}
        /// <summary>
        /// Asks the service for the next page of five and opens it as a new page. It does not
        /// change the rows on this page.
        /// </summary>
        private async void Next_Clicked(object sender, EventArgs e)
        {
			// CurrentPage stays the number of the page shown, so a page built with pagenumber 1
			// asks for page 2 however often Next is tapped.
			int NextPage = CurrentPage + 1;
            var orderlist = new OrderSummaryRequest();
			// ToString on an enum gives the member name, so SearchType is sent as the text
			// "OrderNumber" whatever Currentsearch holds.
			orderlist.PageSize = 5;
			orderlist.PageNumber = NextPage;
			// All four filter fields are blank and SearchList is empty, so the request is narrowed
			// only by user, retailer, order type and paging.
			orderlist.OrderNumber = "";
			orderlist.SalesOrderNumber = "";
			orderlist.ShoppingCartId = "";
			orderlist.VendorRef = "";
			orderlist.UserId = Org_Detail.UserId;
			orderlist.RetailerId = Retailerid;
			orderlist.OrderType = currentOrdertype;
			orderlist.SearchList = new string[] { };
			orderlist.SearchType = EnumFilter.OrderNumber.ToString();
			response = await org.GetOrderSummary(orderlist);
			// Stored before the next page is built, because that page's field initializers read
			// "Order Summary" to get its rows.
			Xamarin.Forms.Application.Current.Properties["Order Summary"] = response;
			// Only a non-empty page leads to navigation.
			if (response.Count != 0)
			{
				// The new page gets the original Currentsearch for its headings, together with the
				// page number just requested.
				await Navigation.PushAsync(new Listpage(orderlist.OrderType, Currentsearch, NextPage,Retailerid));
			}

		}
		/// <summary>
		/// Sends a tapped row to one of three pages, chosen in this order: search "0" with type 1
		/// goes to Approval; search "0" or type 1 or 2 goes to OrderdetailPage; searches "1", "2"
		/// and "3" go to OrderList; "Approval" goes to Approval. Because the second test catches
		/// every type 1 or 2 row, the later branches run only for other order types such as 3. For
		/// example, search "1" with type 2 takes the POCtrlNo details path.
		/// </summary>
		private async void OrderList_Details(object sender, ItemTappedEventArgs e)
		{
			// e.Item is the row object built in LoadListBasedOnCatg, so Display1 and Display4 hold
			// the values placed there rather than raw service fields.
			OrderSummaryResponse tappedItem = e.Item as OrderSummaryResponse;
			var POCID = tappedItem.Display4;
			var id = tappedItem.Display1;
			// Reread because Next_Clicked may have replaced the stored page since this page was
			// built.
			getresponse = ((ObservableCollection<OrderSummaryResponse>)Xamarin.Forms.Application.Current.Properties["Order Summary"]);
			var orderlist = new OrderListRequest();
			if (Currentsearch == "0" && currentOrdertype == (int)EnumCustomerOrderType.PendingApproval)
			{
				orderlist.RetailerId = Retailerid;
				// Currentsearch is "0" in this branch, so the ternary always falls to its else
				// value: OrderNumber carries the literal text "OrderNumber" and the other three
				// filters stay empty.
				orderlist.OrderNumber = Currentsearch == "OrderNumber" ? Currentsearch : "OrderNumber";
				orderlist.SalesOrderNumber = Currentsearch == "SalesOrderNumber" ? Currentsearch : "";
				orderlist.ShoppingCartId = Currentsearch == "ShoppingCartId" ? Currentsearch : "";
				orderlist.VendorRef = Currentsearch == "VendorRef" ? Currentsearch : "";
				orderlist.UserId = Org_Detail.UserId;
				String OrderNumber = POCID;
				// For EDI rows Display4 holds the sales order number, so that value is both the
				// search term and the number passed to Approval.
				orderlist.SearchList = new string[] { OrderNumber };
				await org.GetOrderList(orderlist);
				await Navigation.PushAsync(new Approval(Currentsearch, currentOrdertype, OrderNumber));
			}
			else if (Currentsearch == "0" || currentOrdertype == (int)EnumCustomerOrderType.PendingApproval || currentOrdertype == (int)EnumCustomerOrderType.SalesOrders)
			{
				var ordernumberpocrequest = new OrdernumberPocRequest();
				// Convert.ToInt64 needs the text to be numeric. For type 2 and direct-order rows
				// Display4 is POCtrlNo. For type 1 rows that reach here, it is the sales order
				// number.
				ordernumberpocrequest.ProductionOrderId = Convert.ToInt64(POCID);
				ordernumberpocrequest.OrganizationDetail = Org_Detail;
				var orderDetail = await org.GetOrderDetailByPOCtrlNo(ordernumberpocrequest);
				// OrderdetailPage receives only the search and order type, so the fetched details
				// are passed through this Properties key, which must be set before the push.
				Xamarin.Forms.Application.Current.Properties["OrderDetailByPOCtrlNo"] = orderDetail;
				await Navigation.PushAsync(new OrderdetailPage(Currentsearch, currentOrdertype));
			}
			else if (Currentsearch == "1")
			{
				orderlist.RetailerId = Retailerid;
				orderlist.OrderNumber = Currentsearch == "OrderNumber" ? Currentsearch : "";
				// Currentsearch is "1" here, so every ternary takes its else value: only
				// SalesOrderNumber is non-empty, holding the text "SalesOrderNumber".
				orderlist.SalesOrderNumber = Currentsearch == "SalesOrderNumber" ? Currentsearch : "SalesOrderNumber";
				orderlist.ShoppingCartId = Currentsearch == "ShoppingCartId" ? Currentsearch : "";
				orderlist.VendorRef = Currentsearch == "VendorRef" ? Currentsearch : "";
				orderlist.UserId = Org_Detail.UserId;
				String OrderNumber = id;
				// The search term is Display1, the row's leading column.
				orderlist.SearchList = new string[] { OrderNumber };
				await org.GetOrderList(orderlist);
				await Navigation.PushAsync(new OrderList(Currentsearch, currentOrdertype));
			}
			else if (Currentsearch == "2")
			{
				orderlist.RetailerId = Retailerid;
				orderlist.OrderNumber = Currentsearch == "OrderNumber" ? Currentsearch : "";
				orderlist.SalesOrderNumber = Currentsearch == "SalesOrderNumber" ? Currentsearch : "";
				// Same pattern with search "2": only ShoppingCartId is filled, with its own field
				// name as the text.
				orderlist.ShoppingCartId = Currentsearch == "ShoppingCartId" ? Currentsearch : "ShoppingCartId";
				orderlist.VendorRef = Currentsearch == "VendorRef" ? Currentsearch : "";
				orderlist.UserId = Org_Detail.UserId;
				orderlist.SearchList = new string[] { id };
				await org.GetOrderList(orderlist);
				await Navigation.PushAsync(new OrderList(Currentsearch, currentOrdertype));
			}
			else if (Currentsearch == "3")
			{
				orderlist.RetailerId = Retailerid;
				orderlist.OrderNumber = Currentsearch == "OrderNumber" ? Currentsearch : "";
				orderlist.SalesOrderNumber = Currentsearch == "SalesOrderNumber" ? Currentsearch : "";
				orderlist.ShoppingCartId = Currentsearch == "ShoppingCartId" ? Currentsearch : "";
				// Same pattern with search "3": only VendorRef is filled, with the text
				// "VendorRef".
				orderlist.VendorRef = Currentsearch == "VendorRef" ? Currentsearch : "VendorRef";
				orderlist.UserId = Org_Detail.UserId;
				orderlist.SearchList = new string[] { id };
				await org.GetOrderList(orderlist);
				await Navigation.PushAsync(new OrderList(Currentsearch, currentOrdertype));
			}
			else if (Currentsearch == "Approval")
			{
				orderlist.RetailerId = Retailerid;
				// No ternary matches "Approval", so all four filter fields are empty and the
				// request relies on SearchList alone.
				orderlist.OrderNumber = Currentsearch == "OrderNumber" ? Currentsearch : "";
				orderlist.SalesOrderNumber = Currentsearch == "SalesOrderNumber" ? Currentsearch : "";
				orderlist.ShoppingCartId = Currentsearch == "ShoppingCartId" ? Currentsearch : "";
				orderlist.VendorRef = Currentsearch == "VendorRef" ? Currentsearch : "";
				orderlist.UserId = Org_Detail.UserId;
				String ApprovalNumber = id;
				orderlist.SearchList = new string[] { ApprovalNumber };
				await org.GetOrderList(orderlist);
				// Display1 is passed both as the search term and as the number the Approval page
				// receives.
				await Navigation.PushAsync(new Approval(Currentsearch, currentOrdertype, ApprovalNumber));
			}

		}
	}
}
