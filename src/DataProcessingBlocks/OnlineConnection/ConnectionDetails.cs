/*
 * Two plain property bags carry a QuickBooks Online connection. ConnectionDetails holds the
 * tokens, realm id, company name, country and a date, and NewConnectionDetails holds only the
 * tokens and realm id.
 */
using System;

namespace DataProcessingBlocks.OnlineConnection
{
    public class ConnectionDetails
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string RealmID { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string CompanyName { get; set; }
        public string CountryVersion { get; set; }
    }

    public class NewConnectionDetails
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string RealmID { get; set; }
    }
}
