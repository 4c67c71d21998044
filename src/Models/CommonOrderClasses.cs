/*
 * Plain property classes for the order screens: the per-retailer order counts, the paged order
 * summary and the order list with their requests, the detail of one order with its lines and
 * tracking numbers, and rows shaped for display. None has behavior or implements
 * INotifyPropertyChanged, so a bound view sees a changed value only when the object itself is
 * replaced. The organization_info, Address and order search fields (OrderNumber, SalesOrderNumber,
 * ShoppingCartId, VendorRef) recur across requests and responses.
 */
using System;
using System.Collections.Generic;

namespace TorleTec.Models
{
    #region Order counts
    /// <summary>
    /// Carries back the search values beside one MobileOrderCountList entry per retailer;
    /// OrganizationDetail names the user and organization the counts belong to.
    /// </summary>
    public class OrdersCountResponse
    {
        public string OrderNumber { get; set; }
        public string ShoppingCartId { get; set; }
        public string SalesOrderNumber { get; set; }
        public string VendorRef { get; set; }
        public string SearchType { get; set; }
        public organization_info OrganizationDetail { get; set; }
        public List<MobileOrderCountList> MobileOrderCountList { get; set; }
    }

    /// <summary>
    /// One retailer's counts; the Has flags and the counts are separate fields, and nothing here
    /// keeps a flag in step with its count.
    /// </summary>
    public class MobileOrderCountList
    {
        public int RetailerId { get; set; }
        public string RetailerName { get; set; }
        public bool HasApproval { get; set; }
        public bool HasStagedOrder { get; set; }
        public bool HasReleasedOrder { get; set; }
        public int ApprovalCount { get; set; }
        public int NewOrderCount { get; set; }
        public int ReleasedOrderCount { get; set; }
    }
    #endregion Order counts

    #region Order summary and order list
    /// <summary>
    /// PageSize and PageNumber choose one page of results; the search is given both as the four
    /// single fields and as SearchList with SearchType, and OrderType is a bare int.
    /// </summary>
    public class OrderSummaryRequest
    {
        public int PageSize { get; set; }
        public int PageNumber { get; set; }
        public string OrderNumber { get; set; }
        public string SalesOrderNumber { get; set; }
        public string ShoppingCartId { get; set; }
        public string VendorRef { get; set; }
        public string UserId { get; set; }
        public long RetailerId { get; set; }
        public int OrderType { get; set; }
        public string[] SearchList { get; set; }
        public string SearchType { get; set; }
    }

    /// <summary>
    /// OrderDate is nullable here, so a summary row may have no date; Display1 to Display4 are free
    /// display strings with no fixed meaning in this type.
    /// </summary>
    public class OrderSummaryResponse
    {
        public long POCtrlNo { get; set; }
        public string OrderNumber { get; set; }
        public string SalesOrderNumber { get; set; }
        public string ShoppingCartId { get; set; }
        public string VendorRef { get; set; }
        public string OrganizationName { get; set; }
        public string StatusDisplay { get; set; }
        public DateTime? OrderDate { get; set; }
        public string Display1 { get; set; }
        public string Display2 { get; set; }
        public string Display3 { get; set; }
        public string Display4 { get; set; }
    }

    public class OrderListRequest
    {
        public long RetailerId { get; set; }
        public string OrderNumber { get; set; }
        public string SalesOrderNumber { get; set; }
        public string ShoppingCartId { get; set; }
        public string VendorRef { get; set; }
        public string UserId { get; set; }
        public string[] SearchList { get; set; }
    }

    /// <summary>
    /// Unlike OrderSummaryResponse, OrderDate is a plain DateTime, so a row with no date holds
    /// default(DateTime) rather than null, and Price is text rather than a number.
    /// </summary>
    public class OrderListResponse
    {
        public long POCtrlNo { get; set; }
        public string OrderNumber { get; set; }
        public string SalesOrderNumber { get; set; }
        public string ShoppingCartId { get; set; }
        public string VendorRef { get; set; }
        public string OrganizationName { get; set; }
        public string OrderedBy { get; set; }
        public DateTime OrderDate { get; set; }
        public string Price { get; set; }
    }
    #endregion Order summary and order list

    #region Order detail
    /// <summary>
    /// Names one order by ProductionOrderId (a long) together with the asking user's organization.
    /// </summary>
    public class OrdernumberPocRequest
    {
        public long ProductionOrderId { get; set; }
        public organization_info OrganizationDetail { get; set; }
    }

    /// <summary>
    /// TrackList reads this type back from Application.Current.Properties["OrderDetailByPOCtrlNo"]
    /// and lists MobileOrderDetail.OrderTrackingNumberList, so both must be non-null when that page
    /// opens.
    /// </summary>
    public class OrdernumberPocResponse
    {
        public MobileOrderDetail MobileOrderDetail { get; set; }
        public List<MobileOrderlineDetail> MobileOrderlineDetailList { get; set; }
        public bool HasNotifyMe { get; set; }
    }

    /// <summary>
    /// The three dates are nullable, so any of order, estimated ship and due date may be absent;
    /// billing and delivery use the shared Address type.
    /// </summary>
    public class MobileOrderDetail
    {
        public long POCtrlNo { get; set; }
        public int Status { get; set; }
        public string StatusDisplay { get; set; }
        public string OrderNumber { get; set; }
        public string SalesOrderNumber { get; set; }
        public string ShoppingCartId { get; set; }
        public string VendorRef { get; set; }
        public string CutNumber { get; set; }
        public string OrganizationName { get; set; }
        public string OrderedBy { get; set; }
        public string EMailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime? OrderDate { get; set; }
        public DateTime? EstimatedShipDate { get; set; }
        public DateTime? DueDate { get; set; }
        public Address BillingAddress { get; set; }
        public Address DeliveryAddress { get; set; }
        public List<OrderTrackingNumber> OrderTrackingNumberList { get; set; }
    }

    public class MobileOrderlineDetail
    {
        public int OrderLineId { get; set; }
        public string ItemCode { get; set; }
        public string ItemDescription { get; set; }
        public string PrintshopName { get; set; }
        /// <summary>
        /// Quantity is nullable, so a line can come without a count.
        /// </summary>
        public int? Quantity { get; set; }
    }

    /// <summary>
    /// Links a tracking number to the production order it ships, the same long id used by
    /// OrdernumberPocRequest.
    /// </summary>
    public class OrderTrackingNumber
    {
        public long ProductionOrderId { get; set; }
        public string TrackingNumber { get; set; }
    }
    #endregion Order detail

    #region Display rows
    /// <summary>
    /// A display copy of an order line in which every field is a string, so OrderLineId and the
    /// quantity in Value must be turned into text from MobileOrderlineDetail's int and int?.
    /// </summary>
    public class Orderlinelist
    {
        public string OrderLineId { get; set; }
        public string ItemCode { get; set; }
        public string ItemDescription { get; set; }
        public string PrintshopName { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Id, Title, Icon and Isvisible form a collapsible row like the Contact Us rows, where Icon
    /// swaps between add.png and minus.png as Isvisible toggles.
    /// </summary>
    public class OrderDetaildata
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public bool Isvisible { get; set; }
    }

    /// <summary>
    /// A different type from Orderlinelist although the names differ only in letter case; Position
    /// and Quantity are both strings.
    /// </summary>
    public class OrderLineList
    {
        public string Id { get; set; }
        public string Position { get; set; }
        public string Quantity { get; set; }
        public string Icon { get; set; }
        public bool Isvisible { get; set; }
    }
    #endregion Display rows
}
