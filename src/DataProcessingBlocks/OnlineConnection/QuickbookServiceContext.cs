/*
 * Builds the QuickBooks Online ServiceContext used for API calls from the current connection
 * details. It prefers CommonUtilities' shared QBOConnectionDetails, which is set whenever
 * QBOConnection decrypts details. Otherwise it falls back to reading Ipp.xml, which sets that
 * shared value too. The access token feeds an OAuth2 validator and the realm id selects the
 * company.
 */
using Intuit.Ipp.Security;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Utility;

namespace DataProcessingBlocks.OnlineConnection
{
    class QuickbookServiceContext
    {
        public ServiceContext GetServiceContext()
        {
            QBOConnection qboConnectionInfo = new QBOConnection();

            ConnectionDetails connectionDetails = new ConnectionDetails();
            if (CommonUtilities.GetInstance().QBOConnectionDetails != null)
            {
                connectionDetails = CommonUtilities.GetInstance().QBOConnectionDetails;
            }
            else
            {
                // GetConnectionDetailsFromXml returns null when Ipp.xml is missing or unreadable,
                // and reading AccessToken below then throws NullReferenceException.
                connectionDetails = qboConnectionInfo.GetConnectionDetailsFromXml();
            }

            OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(connectionDetails.AccessToken);

            // Request and response logging is switched on for every call made through this
            // context.
            var context = new ServiceContext(connectionDetails.RealmID, IntuitServicesType.QBO, oauthValidator)
            {
                IppConfiguration =
                {
                    MinorVersion =
                    {
                        Qbo = "59"
                    },
                    BaseUrl =
                    {
                        Qbo = "https://quickbooks.api.intuit.com/",
                    },
                    Logger = // for logging
                    {
                        RequestLog =
                            {
                                EnableRequestResponseLogging = true,
                                ServiceRequestLoggingLocation = @"C:\ProgramData\Weltevia\Axis 16.0\LOG",
                            },
                    }

                }
            };
            return context;
        }
    }
}
