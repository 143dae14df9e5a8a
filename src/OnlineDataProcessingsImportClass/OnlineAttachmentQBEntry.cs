/*
 * Uploads a local file to QuickBooks Online as an attachment and links it to an existing
 * transaction, item or customer. CreateQBOAttachment builds an Attachable from the entry's file
 * path, note and send flag, turns the entity type and DocNumber or FullName into an entity Id
 * through CommonUtilities lookups, then streams the file to DataService.Upload. Results are not
 * returned directly but written to the shared CommonUtilities instance as getError, TxnId and
 * SyncToken. The boolean result only reports whether getError is empty at the end. Callers
 * therefore need getError to be empty before the call, or the method returns false and leaves
 * TxnId untouched even when the upload succeeds.
 */
using System;
using Intuit.Ipp.Data;
using System.IO;
using Intuit.Ipp.DataService;
using DataProcessingBlocks;
using TransactionImporter;
using Intuit.Ipp.Core;
using Intuit.Ipp.Exception;
using System.Windows.Forms;
using System.Net;

namespace OnlineDataProcessingsImportClass
{
    public class OnlineAttachmentQBEntry
    {
        /// <summary>
        /// Path of the file to upload. FileName and ContentType are taken from it, and it is opened
        /// for reading, so it must name a readable file.
        /// </summary>
        private string m_FilePath;
        private string m_AttachmentNote;
        /// <summary>
        /// Entity kind. The switch compares it case-insensitively, but the failure messages compare
        /// it case-sensitively against "Item" and "Customer".
        /// </summary>
        private string m_EntityType;
        /// <summary>
        /// Document number used to look up invoices, estimates, bills and the other transaction
        /// kinds. It is not used for the item and customer cases.
        /// </summary>
        private string m_DocNumber;
        /// <summary>
        /// Name looked up for the item and customer cases in place of DocNumber.
        /// </summary>
        private string m_FullName;
        private bool m_isAppend;
        /// <summary>
        /// Copied into both IncludeOnSend and IncludeOnSendSpecified of the attachment reference.
        /// </summary>
        private bool m_IncludeOnSend;

        public OnlineAttachmentQBEntry()
        {

        }

        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
            set
            {
                m_FilePath = value;
            }
        }

        public string AttachmentNote
        {
            get
            {
                return m_AttachmentNote;
            }
            set
            {
                m_AttachmentNote = value;
            }
        }


        public string EntityType
        {
            get
            {
                return m_EntityType;
            }
            set
            {
                m_EntityType = value;
            }
        }

        public string DocNumber
        {
            get
            {
                return m_DocNumber;
            }
            set
            {
                m_DocNumber = value;
            }
        }

        public string FullName
        {
            get
            {
                return m_FullName;
            }
            set
            {
                m_FullName = value;
            }
        }

        public bool isAppend
        {
            get
            {
                return m_isAppend;
            }
            set
            {
                m_isAppend = value;
            }
        }

        public bool IncludeOnSend
        {
            get
            {
                return m_IncludeOnSend;
            }
            set
            {
                m_IncludeOnSend = value;
            }
        }



        /// <summary>
        /// Returns a new array of length linecount, with the existing elements copied in and line
        /// stored in the last slot. For example, a 2-element array with linecount 3 gives 3
        /// elements with line at index 2. linecount must be at least 1, and a value below the
        /// current length truncates the array.
        /// </summary>
        public static Line[] AddLine(Line[] lines, Line line, int linecount)
        {
            System.Array.Resize<Line>(ref lines, linecount);
            lines[linecount - 1] = line;
            return lines;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public async System.Threading.Tasks.Task<bool> CreateQBOAttachment(OnlineAttachmentQBEntry coll)
        {
            // A fresh service context and DataService are built on every call.
            ServiceContext ServiceContext = await CommonUtilities.GetQBOServiceContext();
            DataService service = new DataService(ServiceContext);
            Attachable AttachemntAdd = new Attachable();

            Attachable UploadAttachable = null;
            AttachableRef attachableEntry = new AttachableRef();

            OnlineAttachmentQBEntry attachment = new OnlineAttachmentQBEntry();
            attachment = coll;

            try
            {
                if (attachment.FilePath != null)
                {
                    AttachemntAdd.FileName = Path.GetFileName(attachment.FilePath);
                }

                AttachemntAdd.Note = attachment.AttachmentNote;

                // Without an entity type nothing is uploaded, and the finally block then reports
                // an invalid DocNumber or EntityType because UploadAttachable is still null.
                if (attachment.EntityType != null)
                {
                    // EntityRef starts with the raw entity type text in name, type and Value. A
                    // successful lookup below replaces name with the canonical type name and Value
                    // with the found Id, but type keeps the input text. For example, "sales
                    // receipt" with a match of Id 57 gives name "SalesReceipt", Value "57" and
                    // type "sales receipt".
                    attachableEntry.EntityRef = new ReferenceType();
                    attachableEntry.EntityRef.name = attachment.EntityType;
                    attachableEntry.EntityRef.type = attachment.EntityType;
                    attachableEntry.EntityRef.Value = attachment.EntityType;

                    // The extension includes the leading dot, such as ".pdf". A null path yields a
                    // null extension here, and the FileInfo constructor below then throws.
                    string fileExtension = Path.GetExtension(attachment.FilePath);

                    AttachemntAdd.ContentType = CommonUtilities.GetFileContenttype(fileExtension);

                    if (attachment.FilePath != null)
                    {
                        AttachemntAdd.FileName = Path.GetFileName(attachment.FilePath);
                    }

                    attachableEntry.IncludeOnSend = attachment.IncludeOnSend;
                    // The Specified flag mirrors the value, so it is set only when IncludeOnSend
                    // is true.
                    attachableEntry.IncludeOnSendSpecified = attachment.IncludeOnSend;

                    // Lower-casing makes the match case-insensitive, and most kinds accept
                    // spellings both with and without spaces. An entity type that matches no case
                    // leaves EntityRef holding the raw text, and the upload is still attempted.
                    switch (attachment.EntityType.ToLower())
                    {
                        case "invoice":
                            var Invoices = await CommonUtilities.GetInvoiceDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!Invoices.Count.Equals(0))
                            {
                                // If several documents share the DocNumber, the loop leaves the Id
                                // of the last one returned. If none match, Value keeps the entity
                                // type text.
                                foreach (Invoice InvoiceResult in Invoices)
                                {
                                    attachableEntry.EntityRef.Value = InvoiceResult.Id;
                                    attachableEntry.EntityRef.name = "Invoice";
                                }
                            }
                            break;
                        case "estimate":
                            var Estimates = await CommonUtilities.GetEstimateDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!Estimates.Count.Equals(0))
                            {
                                foreach (Estimate EstimateResult in Estimates)
                                {
                                    attachableEntry.EntityRef.name = "Estimate";
                                    attachableEntry.EntityRef.Value = EstimateResult.Id;
                                }
                            }
                            break;

                        case "salesreceipt":
                        case "sales receipt":
                            var SalesReceipts = await CommonUtilities.GetSalesReceiptDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!SalesReceipts.Count.Equals(0))
                            {
                                foreach (SalesReceipt SalesReceiptResult in SalesReceipts)
                                {
                                    attachableEntry.EntityRef.name = "SalesReceipt";
                                    attachableEntry.EntityRef.Value = SalesReceiptResult.Id;
                                }
                            }
                            break;

                        case "creditmemo":
                        case "credit memo":
                            var CreditMemos = await CommonUtilities.GetCreditMemoDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!CreditMemos.Count.Equals(0))
                            {
                                foreach (CreditMemo CreditMemoResult in CreditMemos)
                                {
                                    attachableEntry.EntityRef.name = "CreditMemo";
                                    attachableEntry.EntityRef.Value = CreditMemoResult.Id;
                                }
                            }
                            break;

                        case "bill":
                            var Bills = await CommonUtilities.GetBillDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!Bills.Count.Equals(0))
                            {
                                foreach (Bill BillResult in Bills)
                                {
                                    attachableEntry.EntityRef.name = "Bill";
                                    attachableEntry.EntityRef.Value = BillResult.Id;
                                }
                            }
                            break;

                        case "purchaseorder":
                        case "purchase order":
                            var PurchaseOrders = await CommonUtilities.GetPurchaseOrderDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!PurchaseOrders.Count.Equals(0))
                            {
                                foreach (PurchaseOrder PurchaseOrderResult in PurchaseOrders)
                                {
                                    attachableEntry.EntityRef.name = "PurchaseOrder";
                                    attachableEntry.EntityRef.Value = PurchaseOrderResult.Id;
                                }
                            }
                            break;

                        case "purchase":
                        case "checkpurchase":
                        case "check purchase":
                        case "cashpurchase":
                        case "cash purchase":                        
                        case "creditcardpurchase":
                        case "credit card purchase":
                            var Purchases = await CommonUtilities.GetPurchaseDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!Purchases.Count.Equals(0))
                            {
                                foreach (Purchase PurchaseResult in Purchases)
                                {
                                    attachableEntry.EntityRef.name = "Purchase";
                                    attachableEntry.EntityRef.Value = PurchaseResult.Id;
                                }
                            }
                            break;

                        case "vendorcredit":
                        case "vendor credit":
                            var VendorCredits = await CommonUtilities.GetVendorCreditDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!VendorCredits.Count.Equals(0))
                            {
                                foreach (VendorCredit VendorCreditResult in VendorCredits)
                                {
                                    attachableEntry.EntityRef.name = "VendorCredit";
                                    attachableEntry.EntityRef.Value = VendorCreditResult.Id;
                                }
                            }
                            break;

                        case "timetracking":
                        case "time tracking":
                        case "timeactivity":
                        case "time activity":
                            var TimeActivitys = await CommonUtilities.GetTimeActivityDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!TimeActivitys.Count.Equals(0))
                            {
                                foreach (TimeActivity TimeTrackingResult in TimeActivitys)
                                {
                                    attachableEntry.EntityRef.name = "TimeActivity";
                                    attachableEntry.EntityRef.Value = TimeTrackingResult.Id;
                                }
                            }
                            break;

                        case "journal":
                        case "journalentry":
                        case "journal entry":
                            var JournalEntrys = await CommonUtilities.GetJournalDetailsExistsInOnlineQBO(attachment.DocNumber);

                            if (!JournalEntrys.Count.Equals(0))
                            {
                                foreach (JournalEntry JournalResult in JournalEntrys)
                                {
                                    attachableEntry.EntityRef.name = "JournalEntry";
                                    attachableEntry.EntityRef.Value = JournalResult.Id;
                                }
                            }
                            break;

                        case "item":
                            // Items and customers are found by FullName, not by DocNumber.
                            var Items = await CommonUtilities.GetItemExistsInOnlineQBO(attachment.FullName);

                            if (!Items.Count.Equals(0))
                            {
                                foreach (Item ItemResult in Items)
                                {
                                    attachableEntry.EntityRef.name = "Item";
                                    attachableEntry.EntityRef.Value = ItemResult.Id;
                                }
                            }
                            break;

                        case "customer":
                            var Customers = await CommonUtilities.GetCustomerExistsInOnlineQBO(attachment.FullName);

                            if (!Customers.Count.Equals(0))
                            {
                                foreach (Customer CustomerResult in Customers)
                                {
                                    attachableEntry.EntityRef.name = "Customer";
                                    attachableEntry.EntityRef.Value = CustomerResult.Id;
                                }
                            }
                            break;
                    }

                    // The attachment always carries exactly one reference.
                    AttachemntAdd.AttachableRef = new AttachableRef[1];
                    AttachemntAdd.AttachableRef[0] = attachableEntry;

                    // A null or invalid path throws here or when the file is opened. The general
                    // catch below records that message as the error.
                    FileInfo fileInfo = new FileInfo(attachment.FilePath); // filepath = path of attachment file

                    using (FileStream filestream = fileInfo.OpenRead())
                    {
                        UploadAttachable = new Attachable();
                        // The returned Attachable marks success in the finally block. The using
                        // block closes the stream whether Upload returns or throws.
                        UploadAttachable = service.Upload(AttachemntAdd, filestream);
                    }
                }
            }
            catch (IdsException error)
            {
                // Only an exact "Unauthorized-401" message marks the connection as offline. Other
                // IdsExceptions record their message as the error.
                if (error.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                else
                {
                    CommonUtilities.GetInstance().getError = error.Message;
                }
            }
            catch (WebException WebExceptionResult)
            {
                // Network failures record a fixed message instead of the exception text.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            catch (System.Exception exceptionobj)
            {
                // Any other failure, such as a missing file, records its own message.
                CommonUtilities.GetInstance().getError = exceptionobj.Message;
            }
            finally
            {
                // Outcomes are decided here only if no catch block recorded an error. A null
                // UploadAttachable then means no upload took place, for example when EntityType
                // was null.
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (UploadAttachable == null)
                    {
                        // This comparison is case-sensitive. An input of "item" with a missing
                        // item therefore falls through to the DocNumber/EntityType message.
                        if (attachment.EntityType == "Item")
                        {
                            CommonUtilities.GetInstance().getError = "Invalid Item Name";
                        }
                        else if (attachment.EntityType == "Customer")
                        {
                            CommonUtilities.GetInstance().getError = "Invalid Customer Name";
                        }
                        else
                        {
                            CommonUtilities.GetInstance().getError = "Invalid DocNumber or EntityType";
                        }
                    }
                    else
                    {
                        // TxnId and SyncToken are stored only when the returned attachable reports
                        // the "QBO" domain.
                        if (UploadAttachable.domain == "QBO")
                        {
                            CommonUtilities.GetInstance().TxnId = UploadAttachable.Id;
                            CommonUtilities.GetInstance().SyncToken = UploadAttachable.SyncToken;
                        }
                    }
                }
            }
            // The result reflects only the shared error text, including any text set before this
            // call.
            if (CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            return true;
        }

        public async System.Threading.Tasks.Task<bool> UpdateQBOAttachment(OnlineAttachmentQBEntry coll, string Id, string syncToken, Attachable PreviousData = null)
        {
            Vendor VendorAdded = null;

            ServiceContext ServiceContext = await CommonUtilities.GetQBOServiceContext();
            DataService service = new DataService(ServiceContext);
            Attachable AttachemntAdd = new Attachable();

            OnlineAttachmentQBEntry attachment = new OnlineAttachmentQBEntry();
            try
            {

            }
            finally
            {
                // TxnId and SyncToken are copied only when VendorAdded is non-null with the "QBO"
                // domain and no error is recorded.
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (VendorAdded != null && VendorAdded.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().TxnId = VendorAdded.Id;
                        CommonUtilities.GetInstance().SyncToken = VendorAdded.SyncToken;
                    }
                }
            }
            // As in CreateQBOAttachment, the result depends only on whether the shared getError
            // text is empty.
            if (CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            return true;
        }
    }
}
