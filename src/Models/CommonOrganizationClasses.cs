/*
 * Plain property classes for the signed-in user's organization, a postal address and two
 * descriptions of the user's device.
 */
namespace TorleTec.Models
{
    #region Organization Classes
    /// <summary>
    /// Travels inside order requests and responses (OrdersCountResponse, OrdernumberPocRequest) to
    /// tell the service which user and organization ask.
    /// </summary>
    public class organization_info
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
        public OrgContext OrgContext { get; set; }
        public Address Address { get; set; }
    }

    public class OrgContext
    {
        public long OrganizationId { get; set; }
        public string OrganizationName { get; set; }
    }

    /// <summary>
    /// Used for both billing and delivery in MobileOrderDetail; Iso3166 holds the country as an ISO
    /// 3166 code string.
    /// </summary>
    public class Address
    {
        public long OrganizationId { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Contact { get; set; }
        public string Street1 { get; set; }
        public string City { get; set; }
        public string StateProv { get; set; }
        public string ZipCode { get; set; }
        public string Iso3166 { get; set; }
    }

    /// <summary>
    /// Describes a device under a user name with IsActive, while DeviceInfo below keeps similar
    /// fields under other names and Active, so the two are not interchangeable.
    /// </summary>
    public class OrganizationDetail_Info
    {
        public string UserName { get; set; }
        public string DeviceUUId { get; set; }
        public string DeviceModel { get; set; }
        public string DevicePlatform { get; set; }
        public string DeviceVersion { get; set; }
        public bool IsActive { get; set; }
    }

    public class DeviceInfo
    {
        public string DeviceName { get; set; }
        public string DeviceId { get; set; }
        public string AppVersion { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DevicePlatform { get; set; }
        public bool Active { get; set; }
    }
    #endregion Organization Classes
}
