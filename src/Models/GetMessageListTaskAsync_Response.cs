/*
 * Pairs partner holidays with an announcement list typed only as Object.
 */
using System;
using System.Collections.Generic;

namespace TorleTec.Models
{
    public class GetMessageListTaskAsync_Response
    {
        public List<PartnerHolidayList> PartnerHolidayList { get; set; }
        public List<Object> AnnouncementList { get; set; }
    }
}
