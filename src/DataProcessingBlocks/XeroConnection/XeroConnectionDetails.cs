/*
 * Plain data holders for Xero connection state: tokens, tenant ID and expiry, with company and
 * country details on XeroConnectionDetails.
 */
using System;

namespace DataProcessingBlocks.XeroConnection
{
    /// <summary>
    /// XeroApiData reads only AccessToken and TenantID from this class when calling the Xero API.
    /// </summary>
    public class XeroConnectionDetails
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }
        public string TenantID { get; set; }

        public DateTime ExpiryDate { get; set; }
        public string CompanyName { get; set; }

        public string CountryVersion { get; set; }
        public string CountryCode { get; set; }
    }

    public class XeroAccessTokendata
    {
        public string authorizationUrl { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }

        public DateTime ExpiryTime { get; set; }

    }

    public class AxisDesktopXeroDetailsEntity
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string TenantId { get; set; }

    }
}
