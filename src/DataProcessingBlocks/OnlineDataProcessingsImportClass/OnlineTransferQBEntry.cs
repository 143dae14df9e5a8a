using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using DataProcessingBlocks.OnlineEntities;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;

namespace DataProcessingBlocks.OnlineDataProcessingsImportClass
{
    /// <summary>
    /// A transfer between two accounts to import, as the transfer import reads it from a row.
    /// </summary>
    public class OnlineTransferQBEntry
    {
        #region Private members
        private string m_Id;
        private string m_TxnDate;
        private string m_PrivateNote;
        private string m_TransactionLocationType;
        private string m_Amount;
        private string m_Name;
        private Collection<FromAccountRef> m_FromAccountRef = new Collection<FromAccountRef>();
        private Collection<ToAccountRef> m_ToAccountRef = new Collection<ToAccountRef>();
        #endregion

        #region Properties
        /// <summary>
        /// The Id of the transfer in QuickBooks Online, when the row names one.
        /// </summary>
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string PrivateNote
        {
            get { return m_PrivateNote; }
            set { m_PrivateNote = value; }
        }

        public string TransactionLocationType
        {
            get { return m_TransactionLocationType; }
            set { m_TransactionLocationType = value; }
        }

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        /// <summary>
        /// An account name on its way into FromAccountRef or ToAccountRef.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public Collection<FromAccountRef> FromAccountRef
        {
            get { return m_FromAccountRef; }
            set { m_FromAccountRef = value; }
        }

        public Collection<ToAccountRef> ToAccountRef
        {
            get { return m_ToAccountRef; }
            set { m_ToAccountRef = value; }
        }
        #endregion

        #region Sending
        /// <summary>
        /// The transfer as QuickBooks Online takes it: the accounts are looked up by name (the last
        /// reference of each side counts), the amount and date read from their text.
        /// </summary>
        private async Task<Intuit.Ipp.Data.Transfer> ToTransfer()
        {
            Intuit.Ipp.Data.Transfer transfer = new Intuit.Ipp.Data.Transfer();
            if (TxnDate != null)
            {
                transfer.TxnDate = Convert.ToDateTime(TxnDate, CultureInfo.InvariantCulture);
                transfer.TxnDateSpecified = true;
            }
            transfer.PrivateNote = PrivateNote;
            if (TransactionLocationType != null)
            {
                string location = CommonUtilities.GetTransactionLocationValueForQBO(TransactionLocationType);
                transfer.TransactionLocationType = location != string.Empty ? location : TransactionLocationType;
            }
            if (Amount != null)
            {
                transfer.Amount = Convert.ToDecimal(Amount, CultureInfo.InvariantCulture);
                transfer.AmountSpecified = true;
            }
            foreach (FromAccountRef from in FromAccountRef)
            {
                if (!string.IsNullOrEmpty(from.Name))
                {
                    transfer.FromAccountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(from.Name.Trim());
                }
            }
            foreach (ToAccountRef to in ToAccountRef)
            {
                if (!string.IsNullOrEmpty(to.Name))
                {
                    transfer.ToAccountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(to.Name.Trim());
                }
            }
            return transfer;
        }

        /// <summary>
        /// Sends the transfer as a new one. The result comes from the shared getError, so a
        /// caller clears it first; the new Id and SyncToken go to TxnId and SyncToken.
        /// </summary>
        public async Task<bool> CreateQBOTransfer(OnlineTransferQBEntry coll)
        {
            return await Send(coll, null, null);
        }

        /// <summary>
        /// Sends the transfer over the one with the given Id and SyncToken.
        /// </summary>
        public async Task<bool> UpdateQBOTransfer(OnlineTransferQBEntry coll, string transferId, string syncToken)
        {
            return await Send(coll, transferId, syncToken);
        }

        private static async Task<bool> Send(OnlineTransferQBEntry coll, string transferId, string syncToken)
        {
            DataService dataService = new DataService(await CommonUtilities.GetQBOServiceContext());
            Intuit.Ipp.Data.Transfer transferAdded = null;
            try
            {
                Intuit.Ipp.Data.Transfer transfer = await coll.ToTransfer();
                if (transferId == null)
                {
                    transferAdded = dataService.Add(transfer);
                }
                else
                {
                    transfer.Id = transferId;
                    transfer.SyncToken = syncToken;
                    transferAdded = dataService.Update(transfer);
                }
            }
            catch (IdsException ex)
            {
                if (ex.Message == "Unauthorized-401") { TransactionImporter.TransactionImporter.isOnlineConnected = false; }
                CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? ex.InnerException.InnerExceptions[0].Detail : ex.Message;
            }
            catch (FormatException ex)
            {
                CommonUtilities.GetInstance().getError = ex.Message;
            }
            catch (System.Net.WebException)
            {
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            if (CommonUtilities.GetInstance().getError == string.Empty && transferAdded != null)
            {
                CommonUtilities.GetInstance().TxnId = transferAdded.Id;
                CommonUtilities.GetInstance().SyncToken = transferAdded.SyncToken;
                return true;
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// The transfers read from a file, in file order.
    /// </summary>
    public class OnlineTransferQBEntryCollection : Collection<OnlineTransferQBEntry>
    {
        /// <summary>
        /// The first transfer with the given date text, or null.
        /// </summary>
        public OnlineTransferQBEntry FindTransferEntry(string txnDate)
        {
            foreach (OnlineTransferQBEntry entry in this)
            {
                if (entry.TxnDate == txnDate)
                {
                    return entry;
                }
            }
            return null;
        }
    }
}
