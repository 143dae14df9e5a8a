using System;
using System.Threading.Tasks;
using DataProcessingBlocks.XeroConnection;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Config;
using Xero.NetStandard.OAuth2.Token;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The members of CommonUtilities that the Xero imports call: the results of the last
    /// request and the token refresh of a Xero connection.
    /// </summary>
    public partial class CommonUtilities
    {
        #region Xero state
        private Guid m_existTxnId;
        private string m_Type;
        private string m_xeroMessage;
        private string m_xeroTxnId;
        private string m_xeroBankAccountTxnId;
        private DateTime? m_StartDate;
        private DateTime? m_EndDate;

        /// <summary>
        /// The id of the existing Xero record the last lookup found (Guid.Empty when none).
        /// </summary>
        public Guid existTxnId
        {
            get { return m_existTxnId; }
            set { m_existTxnId = value; }
        }

        /// <summary>
        /// The Xero record type the last export sent ("Item", "Bank", ...).
        /// </summary>
        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// The status message of the last Xero export.
        /// </summary>
        public string xeroMessage
        {
            get { return m_xeroMessage; }
            set { m_xeroMessage = value; }
        }

        /// <summary>
        /// The id of the record the last Xero export added or changed.
        /// </summary>
        public string xeroTxnId
        {
            get { return m_xeroTxnId; }
            set { m_xeroTxnId = value; }
        }

        /// <summary>
        /// The AccountID of the bank account of the bank transaction the last Xero export sent.
        /// </summary>
        public string xeroBankAccountTxnId
        {
            get { return m_xeroBankAccountTxnId; }
            set { m_xeroBankAccountTxnId = value; }
        }

        /// <summary>
        /// The first day of the pay period the last timesheet lookup found.
        /// </summary>
        public DateTime? StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        /// <summary>
        /// The last day of the pay period the last timesheet lookup found.
        /// </summary>
        public DateTime? EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }
        #endregion

        #region Xero connection
        /// <summary>
        /// Swaps the connection's tokens for new ones at the identity server that the settings
        /// XeroClientId and XeroIdentityUri name.
        /// </summary>
        public static async Task<XeroConnectionDetails> refreshXeroAccessToken(XeroConnectionDetails connectionDetails)
        {
            XeroClient client = new XeroClient(new XeroConfiguration
            {
                ClientId = global::TransactionImporter.TransactionImporter.GetConnectionValueFromReg("XeroClientId"),
                XeroIdentityBaseUri = global::TransactionImporter.TransactionImporter.GetConnectionValueFromReg("XeroIdentityUri")
            });
            XeroToken token = await client.RefreshAccessTokenAsync(new XeroToken { AccessToken = connectionDetails.AccessToken, RefreshToken = connectionDetails.RefreshToken });
            connectionDetails.AccessToken = token.AccessToken;
            connectionDetails.RefreshToken = token.RefreshToken;
            return connectionDetails;
        }
        #endregion
    }
}
