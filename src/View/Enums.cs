/*
 * Declares the enums for search filters, order types and regions; the order type and region values
 * are fixed numbers starting at 1.
 */
using TorleTec.Models;
using I18NPortable;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    enum EnumFilter
    {
        OrderNumber,
        SalesOrderNumber,
        ShoppingCartId,
        VendorRef
    }

    enum EnumOrderType
    {
        Approval = 1,
        StagedOrders = 2,
        RecentOrders = 3
    }

    enum EnumOrderTypes
    {
        Approval=1,
        StagedOrders=2,
        RecenetOrders=3
    }

    enum EnumCustomerOrderType
    {
        PendingApproval = 1,
        SalesOrders = 2,
        OpenOrders = 3
    }

    enum Location
    {
        USA = 1,
        ASIA = 2,
        AUSTRALIA = 3,
        EUROPE = 4
    }
}
