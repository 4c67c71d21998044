/*
 * Holds data for sales-order approval: Approval_info carries an order number, comment and status,
 * and RequestApproval_info pairs it with organization details.
 */
using System.Data;

namespace TorleTec.Models
{
    #region Approval Classes
    public class Approval_info
    {
        public string SalesOrderNo { get; set; }
        public string Comment { get; set; }
        public string Salesorders { get; set; }
        public string UpdateStatus { get; set; }
    }
    public class RequestApproval_info
    {
        public string UpdateStatus { get; set; }

        public organization_info OrgDetail { get; set; }
        public Approval_info ApproveOrdersListData { get; set; }
    }
    public class CommanList_info
    {

    }
    #endregion Approval Classes
}
