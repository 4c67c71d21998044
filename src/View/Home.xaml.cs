/*
 * Shows a home page that asks a web service for per-retailer order counts and draws them as a
 * scrolling grid of buttons, then opens an order list for the button tapped. A picker chooses
 * which order field the search bar text filters on; each picker label maps through OrderFilters to
 * a number 0–3 that both LoadOrderCounts and the click handlers read. LoadOrderCounts rebuilds the
 * whole page content after each search or picker change, reusing the same picker, arrow image and
 * search bar. Each button carries its retailer id in ClassId and its order kind in its label text,
 * which Orders_Clicked and Approval_Clicked parse back out. Results are handed to other pages
 * through Application.Current.Properties.
 */
using TorleTec.Models;
using TorleTec.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

	
		public partial class Home : ContentPage
		{
			organization_info Org_Detail;
			public ObservableCollection<OrderListResponse> orderlist { get; set; }
			private MainPageViewModel MpV = new MainPageViewModel();
			/// <summary>
			/// Read from the application property bag as the page is created, so that entry must
			/// already hold this response type before Home is built.
			/// </summary>
			GetMessageListTaskAsync_Response alertnews = (GetMessageListTaskAsync_Response)Application.Current.Properties["alerts and news"];
			OrganizationWebService api = new OrganizationWebService();
			Picker picker;
			Image image;
			int Retailerid;
			/// <summary>
			/// Sent as the page number of every summary request; nothing in this class changes it
			/// from 1.
			/// </summary>
			int CurrentPage =1;
			string OrderType = "";
			SearchBar Searchcntrl;
			OrdersCountResponse orderCounts;
			/// <summary>
			/// Maps each picker label to a filter number 0–3; filled by LoadPicker, which also adds
			/// the keys as picker entries.
			/// </summary>
			Dictionary<string, int> OrderFilters;
			int value;
			int OrderCnt = 0;
			public Home()
			{
			InitializeComponent();
			Org_Detail = (organization_info)Application.Current.Properties["organizationdetails"];
			picker = LoadPicker(0);
			// The initial selection is set inside LoadPicker before this handler is attached, so
			// it does not trigger a second load.
			picker.SelectedIndexChanged += myPickerSelectedIndexChanged;
			Title = MpV.Home;
			Searchcntrl = LoadSearchBar();
			Searchcntrl.SearchButtonPressed += SearchButtonClicked;
			var count = alertnews.PartnerHolidayList.Count;
			// First load uses filter 0 with no search text, so no search field is filled.
			LoadOrderCounts(0, "");
			}
			public SearchBar LoadSearchBar()
			{
			Searchcntrl = new Xamarin.Forms.SearchBar { Placeholder = MpV.Search, FontSize = 20 };
			Searchcntrl.Text = "";					
			return Searchcntrl;
			}

			private void SearchButtonClicked(object sender, EventArgs e)
			{
			// Turns the selected label back into its filter number, then reloads counts with the
			// current search text.
			string name = picker.Items[picker.SelectedIndex];
			var value = OrderFilters[name];
			string substring = Searchcntrl.Text;
			LoadOrderCounts(value, substring);
			}

			/// <summary>
			/// Besides returning the picker, stores the new picker, arrow image and filter map in
			/// fields that LoadOrderCounts places into its grid.
			/// </summary>
			public Picker LoadPicker(int selectedvalue)
			{
			OrderFilters = new Dictionary<string, int>
			{
			{ MpV.Pickerone,0 },
			{ MpV.Pickertwo,1 },
			{ MpV.Pickerthree,2 },
			{ MpV.PickerFour,3 },
			};

			picker = new Picker { VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.White }; ;
			image = new Image { Source = "arrow10.png", MinimumHeightRequest = 5, MinimumWidthRequest = 5, WidthRequest = 10, HeightRequest = 10, Aspect = Aspect.Fill, HorizontalOptions = LayoutOptions.EndAndExpand };

			foreach (string name in OrderFilters.Keys)
			{
			picker.Items.Add(name);
			}
			picker.SelectedIndex = selectedvalue;
			return picker;
			}


			public async void LoadOrderCounts(int EnumFilterValue, string SearchValue)
			{
			// Every search field starts empty and at most one is filled, chosen by the filter
			// number; e.g. filter 2 with text "X" sets only ShoppingCartId. Empty search text
			// leaves all four empty whatever the filter.
			OrdersCountResponse oc = new OrdersCountResponse() { OrderNumber = "", ShoppingCartId = "", SalesOrderNumber = "", VendorRef = "", OrganizationDetail = new organization_info() };
			if (SearchValue != "")
			{
			if (EnumFilterValue == 0) { oc.OrderNumber = SearchValue; }
			else if (EnumFilterValue == 1) { oc.SalesOrderNumber = SearchValue; }
			else if (EnumFilterValue == 2) { oc.ShoppingCartId = SearchValue; }
			else if (EnumFilterValue == 3) { oc.VendorRef = SearchValue; }
			}

			oc.OrganizationDetail.UserId = Org_Detail.UserId;
			// The filter number is cast to EnumFilter and sent by its name.
			oc.SearchType = ((EnumFilter)EnumFilterValue).ToString();
			orderCounts = await api.GetOrderCounts(oc);
			// Counts are also kept in the application property bag under "Order counts" for other
			// pages.
			Application.Current.Properties["Order counts"] = orderCounts;
			oc.MobileOrderCountList = orderCounts.MobileOrderCountList;
			// Replaces the title taken from MpV.Home in the constructor.
			Title = "Home";
			BackgroundColor = Color.FromHex("#fff");
			var style = new Style(typeof(Button))
			{
			Setters =
				{
					new Setter { Property = BackgroundColorProperty, Value = Color.FromHex("#b0b0b0")},
					new Setter { Property = Button.TextColorProperty, Value = Color.Black},
					new Setter { Property = Button.BorderRadiusProperty, Value = 0},
					new Setter { Property = Button.FontSizeProperty, Value = 10},
					new Setter { Property = Button.BorderColorProperty, Value = Color.White}
				}
			};
			var labelstyle = new Style(typeof(Label))
			{
				Setters =
				{
					new Setter { Property = BackgroundColorProperty, Value = Color.FromHex("#5e6a71")},
					new Setter { Property = Label.TextColorProperty, Value = Color.White },
					new Setter { Property = Label.FontSizeProperty, Value = 10}
				}
			};

			// Six equal columns: the header row gives the picker three and the search bar three,
			// and retailer buttons split all six by how many order kinds are present.
			var grid = new Grid { RowSpacing = 1, ColumnSpacing = 1 };
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			grid.Children.Add(picker, 0, 0);
			Grid.SetColumnSpan(picker, 3);

			grid.Children.Add(image, 3, 0);
			// Added at column 3 but then moved to column 2, so the arrow sits inside the picker's
			// span.
			Grid.SetColumn(image, 2);

			grid.Children.Add(Searchcntrl, 3, 0);
			Grid.SetColumnSpan(Searchcntrl, 3);

			// Each retailer takes two rows, name then buttons, below row 0 which holds the search
			// controls: the first retailer uses rows 1 and 2, the next 3 and 4.
			int Newrow = 1;
			int row = 2;

			for (int a = 0; a <= oc.MobileOrderCountList.Count - 1; a++)
			{
			// Counts how many of the three order flags are true, 0 to 3; with 0 only the name
			// label is drawn and the button row stays empty.
			var TypeCnt = Convert.ToInt32(oc.MobileOrderCountList[a].HasApproval) + Convert.ToInt32(oc.MobileOrderCountList[a].HasStagedOrder) + Convert.ToInt32(oc.MobileOrderCountList[a].HasReleasedOrder);

			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
			Retailerid = oc.MobileOrderCountList[a].RetailerId;
			Label retailerName = new Label
			{
				Text = oc.MobileOrderCountList[a].RetailerName,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = Color.White,
				Style = labelstyle,
				FontSize = 20
			};

			grid.Children.Add(retailerName, 0, Newrow);
			Grid.SetColumnSpan(retailerName, 6);

			if (TypeCnt == 1)
			{
				// GetorderType_Count writes into the OrderType and OrderCnt fields; the label is
				// the kind text followed by the count, e.g. "Approval Orders :" and 4 give
				// "Approval Orders :4".
				GetorderType_Count(out OrderType, out OrderCnt, TypeCnt, oc.MobileOrderCountList[a], 1);
				// ClassId carries the retailer id that the click handlers convert back with
				// Convert.ToInt64.
				Button button = new Button
				{
					Text = OrderType + OrderCnt,
					Style = style,
					ClassId = Retailerid.ToString()
				};
				grid.Children.Add(button, 0, row);
				Grid.SetColumnSpan(button, 6);

				// A lone button opens ApprovalList through Approval_Clicked when it is for
				// approvals and Listpage otherwise.
				button.Clicked += oc.MobileOrderCountList[a].HasApproval ? (EventHandler)Approval_Clicked : Orders_Clicked;
			}
			else if (TypeCnt == 2)
			{
				GetorderType_Count(out OrderType, out OrderCnt, TypeCnt, oc.MobileOrderCountList[a], 1);
				Button button = new Button
				{
					Text = OrderType + OrderCnt,
					Style = style,
					ClassId = Retailerid.ToString()
				};
				grid.Children.Add(button, 0, row);
				Grid.SetColumnSpan(button, 3);
				// Only the first of two buttons can be the approval one, since GetorderType_Count
				// puts approval first; the second always goes to Listpage.
				button.Clicked += oc.MobileOrderCountList[a].HasApproval ? (EventHandler)Approval_Clicked : Orders_Clicked;

				GetorderType_Count(out OrderType, out OrderCnt, TypeCnt, oc.MobileOrderCountList[a], 2);
				Button button2 = new Button
				{
					Text = OrderType + OrderCnt,
					Style = style,
					ClassId = Retailerid.ToString()
				};
				grid.Children.Add(button2, 3, row);
				Grid.SetColumnSpan(button2, 3);
				button2.Clicked += Orders_Clicked;
			}
			else if (TypeCnt == 3)
			{
				GetorderType_Count(out OrderType, out OrderCnt, TypeCnt, oc.MobileOrderCountList[a], 1);
				Button button = new Button
				{
					Text = OrderType + OrderCnt,
					Style = style,
					ClassId = Retailerid.ToString()
				};
				grid.Children.Add(button, 0, row);
				Grid.SetColumnSpan(button, 2);
				// With all three flags set the order is fixed: approval, staged, recent, each
				// taking two of the six columns.
				button.Clicked += Approval_Clicked;

				GetorderType_Count(out OrderType, out OrderCnt, TypeCnt, oc.MobileOrderCountList[a], 2);
				Button button2 = new Button
				{
					Text = OrderType + OrderCnt,
					Style = style,
					ClassId = Retailerid.ToString()
				};
				grid.Children.Add(button2, 2, row);
				Grid.SetColumnSpan(button2, 2);
				button2.Clicked += Orders_Clicked;

				GetorderType_Count(out OrderType, out OrderCnt, TypeCnt, oc.MobileOrderCountList[a], 3);
				Button button3 = new Button
				{
					Text = OrderType + OrderCnt,
					Style = style,
					ClassId = Retailerid.ToString()
				};
				grid.Children.Add(button3, 4, row);
				button3.Clicked += Orders_Clicked;
				Grid.SetColumnSpan(button3, 2);
			}
			// Moves on by two rows: after rows 1 and 2, Newrow becomes 3 and row becomes 4.
			Newrow = row + 1;
			row = row + 2;
			}

			// A final star row takes the leftover height below the last retailer.
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			// Replaces the whole page content on each call, so the previous grid and its buttons
			// are dropped.
			Content = new ScrollView { Content = grid };
			}


			/// <summary>
			/// Chooses the label and count for button number ocnt out of cnt buttons, defaulting to
			/// an empty label and 0 when no branch applies. Labels differ in spacing before the
			/// colon, but the click handlers split on ':' and trim, so both spellings match.
			/// </summary>
			void GetorderType_Count(out string OrderType, out int OrderCnt, int cnt, MobileOrderCountList mc, int ocnt)
			{
			OrderType = "";
			OrderCnt = 0;
			switch (cnt)
			{
			case 1:
			if (mc.HasApproval)
			{
			OrderType = "Approval Orders :";
			OrderCnt = mc.ApprovalCount;
			}
			else if (mc.HasStagedOrder)
			{
			OrderType = "Staged Orders:";
			OrderCnt = mc.NewOrderCount;
			}
			else if (mc.HasReleasedOrder)
			{
			OrderType = "Recent Orders:";
			OrderCnt = mc.ReleasedOrderCount;
			}
			break;

			case 2:
			// With two flags, the first button prefers approval over staged and the second prefers
			// recent over staged; e.g. approval plus recent gives Approval then Recent, and staged
			// plus recent gives Staged then Recent.
			if (ocnt == 1)
			{
			if (mc.HasApproval)
			{
			OrderType = "Approval Orders :";
			OrderCnt = mc.ApprovalCount;
			}
			else if (mc.HasStagedOrder)
			{
			OrderType = "Staged Orders:";
			OrderCnt = mc.NewOrderCount;
			}
			}
			if (ocnt == 2)
			{
			if (mc.HasReleasedOrder)
			{
			OrderType = "Recent Orders :";
			OrderCnt = mc.ReleasedOrderCount;
			}
			else if (mc.HasStagedOrder)
			{
			OrderType = "Staged Orders :";
			OrderCnt = mc.NewOrderCount;
			}
			}
			else if (ocnt == 3)
			{
			OrderType = "Recent Orders :";
			OrderCnt = mc.ReleasedOrderCount;
			}
			break;

			case 3:
			// With all flags set each position maps straight to one kind.
			if (ocnt == 1)
			{
			if (mc.HasApproval)
			{
				OrderType = "Approval Orders :";
				OrderCnt = mc.ApprovalCount;
			}
			}
			if (ocnt == 2)
			{
			if (mc.HasStagedOrder)
			{
				OrderType = "Staged Orders:";
				OrderCnt = mc.NewOrderCount;
			}
			}
			if (ocnt == 3)
			{
			if (mc.HasReleasedOrder)
			{
				OrderType = "Recent Orders :";
				OrderCnt = mc.ReleasedOrderCount;
			}
			}
			break;
			}
			}

			/// <summary>
			/// Same reload as SearchButtonClicked, run whenever the filter choice changes, keeping
			/// the current search text.
			/// </summary>
			public void myPickerSelectedIndexChanged(object sender, EventArgs e)
			{
			string name = picker.Items[picker.SelectedIndex];
			var value = OrderFilters[name];
			string substring = Searchcntrl.Text;
			LoadOrderCounts(value, substring);
			}


			async void Notification_Clicked(Object sender, EventArgs e)
			{
			await Navigation.PushAsync(new Alerts_and_News());
			}

			public async void Orders_Clicked(object sender, EventArgs e)
			{
			// The indicator stays visible while the summary loads and is hidden only after the
			// push to the next page completes.
			Myindicator.IsVisible = true;
			int OrderType = 0;
			Button b = sender as Button;
			string Clsid = b.ClassId;
			// The order kind is taken from the label text before the colon; an unrecognised label
			// leaves it 0.
			string[] dtls = b.Text.Split(':');
			if (dtls[0].Trim() == "Approval Orders")
			{
			OrderType = (int)EnumOrderType.Approval;
			}
			if (dtls[0].Trim() == "Staged Orders")
			{
			OrderType = (int)EnumOrderType.StagedOrders;
			}
			if (dtls[0].Trim() == "Recent Orders")
			{
			OrderType = (int)EnumOrderType.RecentOrders;
			}

			OrganizationWebService api = new OrganizationWebService();
			OrderSummaryRequest orderlist = new OrderSummaryRequest();
			string filter = "";
			// The filter name comes from the selected index while the number below comes from the
			// selected label, both from the same picker selection.
			if (picker.SelectedIndex == 0) { filter = "OrderNumber"; }
			else if (picker.SelectedIndex == 1) { filter = "SalesOrderNumber"; }
			else if (picker.SelectedIndex == 2) { filter = "ShoppingCartId"; }
			else if (picker.SelectedIndex == 3) { filter = "VendorRef"; }
			string EnumType = picker.Items[picker.SelectedIndex];
			value = OrderFilters[EnumType];
			string stringValue = value.ToString();

			orderlist.PageSize = 5;
			orderlist.PageNumber = CurrentPage;
			// Search text goes into a field only when the selected picker label equals that
			// field's name; otherwise all four stay empty.
			orderlist.OrderNumber = EnumType == "OrderNumber" ? Searchcntrl.Text : "";
			orderlist.SalesOrderNumber = EnumType == "SalesOrderNumber" ? Searchcntrl.Text : "";
			orderlist.ShoppingCartId = EnumType == "ShoppingCartId" ? Searchcntrl.Text : "";
			orderlist.VendorRef = EnumType == "VendorRef" ? Searchcntrl.Text : "";
			orderlist.UserId = Org_Detail.UserId;
			orderlist.RetailerId = Convert.ToInt64(Clsid);
			orderlist.OrderType = OrderType;
			orderlist.SearchList = new string[] { };
			orderlist.SearchType = filter;
			ObservableCollection<OrderSummaryResponse> orderSummary = await api.GetOrderSummary(orderlist);
			// The summary reaches the next page through the property bag under "Order Summary", so
			// it is stored before the push.
			Application.Current.Properties["Order Summary"] = orderSummary;
			// Listpage receives the order kind, the filter number as text, 1, and the retailer id.
			await Navigation.PushAsync(new Listpage(orderlist.OrderType, stringValue, 1, orderlist.RetailerId));
			Myindicator.IsVisible = false;
			}


			/// <summary>
			/// Builds the same request as Orders_Clicked; only the page opened differs.
			/// </summary>
			public async void Approval_Clicked(object sender, EventArgs e)
			{
			Myindicator.IsVisible = true;
			int OrderType = 0;
			Button b = sender as Button;
			string Clsid = b.ClassId;
			string[] dtls = b.Text.Split(':');
			if (dtls[0].Trim() == "Approval Orders")
			{
			OrderType = (int)EnumOrderType.Approval;
			}
			if (dtls[0].Trim() == "Staged Orders")
			{
			OrderType = (int)EnumOrderType.StagedOrders;
			}
			if (dtls[0].Trim() == "Recent Orders")
			{
			OrderType = (int)EnumOrderType.RecentOrders;
			}

			OrganizationWebService api = new OrganizationWebService();
			OrderSummaryRequest orderlist = new OrderSummaryRequest();
			string filter = "";
			if (picker.SelectedIndex == 0) { filter = "OrderNumber"; }
			else if (picker.SelectedIndex == 1) { filter = "SalesOrderNumber"; }
			else if (picker.SelectedIndex == 2) { filter = "ShoppingCartId"; }
			else if (picker.SelectedIndex == 3) { filter = "VendorRef"; }
			string EnumType = picker.Items[picker.SelectedIndex];
			value = OrderFilters[EnumType];
			string stringValue = value.ToString();

			orderlist.PageSize = 5;
			orderlist.PageNumber = CurrentPage;
			orderlist.OrderNumber = EnumType == "OrderNumber" ? Searchcntrl.Text : "";
			orderlist.SalesOrderNumber = EnumType == "SalesOrderNumber" ? Searchcntrl.Text : "";
			orderlist.ShoppingCartId = EnumType == "ShoppingCartId" ? Searchcntrl.Text : "";
			orderlist.VendorRef = EnumType == "VendorRef" ? Searchcntrl.Text : "";
			orderlist.UserId = Org_Detail.UserId;
			orderlist.RetailerId = Convert.ToInt64(Clsid);
			orderlist.OrderType = OrderType;
			orderlist.SearchList = new string[] { };
			orderlist.SearchType = filter;

			ObservableCollection<OrderSummaryResponse> orderSummary = await api.GetOrderSummary(orderlist);
			Application.Current.Properties["Order Summary"] = orderSummary;
			// ApprovalList gets the same four arguments that Listpage gets.
			await Navigation.PushAsync(new ApprovalList(orderlist.OrderType, stringValue, 1, orderlist.RetailerId));
			Myindicator.IsVisible = false;
			}
		}

}
