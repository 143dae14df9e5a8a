// Replacement for the parts of the Intuit IPP .NET SDK that the program calls (the SDK is not
// served here). Written from the program's calls; QuickBooks Online itself is not reached.
namespace Intuit.Ipp.Core
{
    /// <summary>
    /// The services a context can be made for.
    /// </summary>
    public enum IntuitServicesType
    {
        QBO
    }

    /// <summary>
    /// The company (realm) and the sign-in that the data and query services work for.
    /// </summary>
    public class ServiceContext
    {
        public ServiceContext(string realmId, IntuitServicesType serviceType, Intuit.Ipp.Security.IRequestValidator requestValidator)
        {
            RealmId = realmId;
            ServiceType = serviceType;
            RequestValidator = requestValidator;
            IppConfiguration = new Intuit.Ipp.Core.Configuration.IppConfiguration();
        }

        public Intuit.Ipp.Core.Configuration.IppConfiguration IppConfiguration { get; private set; }

        public string RealmId { get; private set; }
        public IntuitServicesType ServiceType { get; private set; }
        public Intuit.Ipp.Security.IRequestValidator RequestValidator { get; private set; }
    }
}

namespace Intuit.Ipp.Security
{
    /// <summary>
    /// What signs the requests of a context.
    /// </summary>
    public interface IRequestValidator
    {
    }

    /// <summary>
    /// Signs requests with an OAuth 2 access token.
    /// </summary>
    public class OAuth2RequestValidator : IRequestValidator
    {
        public OAuth2RequestValidator(string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; private set; }
    }
}
