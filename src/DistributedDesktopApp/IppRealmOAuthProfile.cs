/*
 * Serializable holder for one realm's OAuth access token and secret, realm id, data source and
 * token expiry time.
 */
using System;

namespace DistributedDesktopApp
{
    [Serializable]
    public class IppRealmOAuthProfile
    {
        public string accessToken { get; set; }
        public string accessSecret { get; set; }
        public string realmId { get; set; }
        public string dataSource { get; set; }
        public DateTime expirationDateTime { get; set; }
    }
}
