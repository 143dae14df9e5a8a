using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
using System.Collections.ObjectModel;
// Xml
using System.Xml;
using System.Data.OleDb;
using System.Data.Odbc;
using DataProcessingBlocks;
using EDI.Constant;
using System.ComponentModel;
using System.Linq;

using System.Management;
using System.Web;
using System.Net.Mail;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Data;
using Streams;
using System.Globalization;

namespace Streams
{
    /// <summary>
    /// //Collection of Bank Transfer List
    /// </summary>
    public class QBBankTransferCollection : Collection<BankTransferList>
    {
        /// <summary>
        /// Get list Of all the Transfer in the Account file with Txn id
        /// </summary>
        /// <param name="QBFileName">Saved Quickbooks File Name</param>
        /// <returns>Transfer TxnID list</returns>
        public List<string> GetAllTransferList(String QBFileName)
        {
            // The same three steps run in every method below: fetch the raw response, parse it,
            // then walk the return elements while watching for cancellation.
            string resultStr = String.Empty;
            //Get List from Quickbooks for Transfer List
            resultStr = QBCommonUtilities.GetListFromQuickBook("TransferQueryRq", QBFileName);
            //List For Storing  all the Transfer txn id.
            List<string> transferList = new List<string>();
            XmlDocument outputXMLDocOfTransfer = new XmlDocument();
            // An empty or null response returns an empty list before LoadXml runs, because LoadXml
            // throws on empty input.
            if (resultStr == String.Empty || resultStr == null)
                return transferList;
            // A malformed response throws XmlException out of this method; nothing here catches
            // it.
            outputXMLDocOfTransfer.LoadXml(resultStr);
            //Set Returned Xml to XmlFileData, for logging
            XmlFileData = resultStr;
            //Xml BlackgroundWorker to break the when cancel Button Clicks
            BackgroundWorker BGWOrderLoader = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerQBItemLoader;

            #region Code to Retrieve Transfer data from QuickBooks and save it in List

            //Code to Retrieve Transfer data from QuickBooks and save it in List
            XmlNodeList transferNodeList = outputXMLDocOfTransfer.GetElementsByTagName(QBXmlBankTransfers.TransferRet.ToString());
            // After a cancel the loop still visits the remaining nodes but reads none of them. The
            // IDs gathered so far are returned as a partial list, not null.
            foreach (XmlNode transferNode in transferNodeList)
            {//If Process is not Cancelled
                if (!BGWOrderLoader.CancellationPending)
                {
                    // Only TxnID children are read here. All other fields of the transfer are
                    // ignored by this method.
                    foreach (XmlNode transferChildNode in transferNode.ChildNodes)
                    {
                        if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnID.ToString()))
                        {
                            // Duplicate IDs are dropped, so each transfer appears once. Contains
                            // is a linear scan, so large files cost quadratic time.
                            if (!transferList.Contains(transferChildNode.InnerText))
                                transferList.Add(transferChildNode.InnerText);
                        }
                    }
                }
            }
            #endregion
            // The list keeps the order in which transfers appear in the response.
            return transferList;
        }

        ////<summary>
        //// Populate Bank Transfer From and To AccountRef Details 
        ////</summary>
        ////<param name="QBFileName">Saved Quickbooks File Name</param>
        ////<param name="fromDate">Starting date for the Search</param>
        ////<param name="toDate">Ending Date for the Search</param>
        ////<returns>Returns Collection of Bank Transfer</returns>
        
        public Collection<BankTransferList> populateTransferEntryList(string QBFileName, DateTime fromDate, string toDate)
        {

            // Overload that takes the end date as a string. It filters by transaction date through
            // GetListFromQuickBookByDate.
            string resultStr = String.Empty;
            //Calling Method Get List From Quickbook By Date by passing DateItem,QBFileName,fromDate and totDate as Argument
            resultStr = QBCommonUtilities.GetListFromQuickBookByDate("TransferQueryRq", QBFileName, fromDate, toDate);

            // One BankTransferList is created for each TransferRet element and filled from that
            // element's direct children only.
            BankTransferList banktransferList;
            //Creating a New XML document
            XmlDocument outputXMLDocOfTransfer = new XmlDocument();
            // The response is parsed here and parsed again inside the check below. The result is
            // the same document.
            if (resultStr != string.Empty)
                outputXMLDocOfTransfer.LoadXml(resultStr);
            //Set Returned Xml to XmlFileData, for logging
            XmlFileData = resultStr;
            // Creting counter for details
            int AmountCount = 0;
            // Neither counter is ever incremented, so every array field below is written at slot 0
            // only.
            int FullNameCount = 0;
            //Xml BlackgroundWorker to break the when cancel Button Clicks
            BackgroundWorker BGWOrderLoader = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerQBItemLoader;
            // With an empty response nothing is added and the collection is returned as it stands.
            if (resultStr != string.Empty)
            {
                outputXMLDocOfTransfer.LoadXml(resultStr);

                //Set Returned Xml to XmlFileData, for logging
                XmlFileData = resultStr;
                // This table is created but never read in this method.
                Hashtable customerFromFileHashTable = new Hashtable();
                // Xml Nodelist to get Node details
                XmlNodeList transferNodeList = outputXMLDocOfTransfer.GetElementsByTagName(QBXmlBankTransfers.TransferRet.ToString());
                // Entries are added to this collection itself. Entries from earlier calls on the
                // same instance remain.
                foreach (XmlNode transferNode in transferNodeList)
                {//If Process is not Cancelled
                    // Once the loader reports a pending cancel, the method returns null at the
                    // next transfer. Entries added before the cancel stay in the collection.
                    if (!BGWOrderLoader.CancellationPending)
                    {
                        //Creating instance for the object to hold the data
                        banktransferList = new BankTransferList();
                        // Each child is tested against every field name in turn, so a name that
                        // matches more than one test fills every matching field.
                        foreach (XmlNode transferChildNode in transferNode.ChildNodes)
                        {
                            //Splitting the deatils by using TxnID method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnID.ToString()))
                            {
                                // Plain text fields are stored exactly as returned, with no
                                // trimming or conversion.
                                banktransferList.TxnID = transferChildNode.InnerText;
                            }
                            //Spliting the details by using TimeCreated method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TimeCreated.ToString()))
                            {
                                // TimeCreated and TimeModified keep the response's own timestamp
                                // text and are not reformatted like TxnDate.
                                banktransferList.TimeCreated = transferChildNode.InnerText;
                            }
                            //Spliting the details by using TimeModified method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TimeModified.ToString()))
                            {
                                banktransferList.TimeModified = transferChildNode.InnerText;
                            }
                            //Spliting the details by using EditSequence method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.EditSequence.ToString()))
                            {
                                // EditSequence is stored as text alongside TxnID for each record.
                                banktransferList.EditSequence = transferChildNode.InnerText;
                            }
                            //Spliting the details by using Txnnumber method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnNumber.ToString()))
                            {
                                // TxnNumber stays a string even though the response gives it as
                                // digits.
                                banktransferList.TxnNumber = transferChildNode.InnerText;
                            }

                            //Spliting the details by using TxnDate method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnDate.ToString()))
                            {
                                //Aplying try catch method slpit the details based on the format 
                                try
                                {
                                    //Slecing TxnDate for Proppertime formate Convert the Timeformate
                                    DateTime dttxndate= Convert.ToDateTime(transferChildNode.InnerText);
                                    //Set the formate in mm/dd/yyyy method
                                    banktransferList.TxnDate = dttxndate.ToString("MM/dd/yyyy");
                                }
                                catch
                                {
                                    //If Condition Fails Asseng all the childnodes text in the TxnDate in to banktransferd Txnds
                                    banktransferList.TxnDate = transferChildNode.InnerText;
                                }
                            }
                            // Slecing the details by using TransferFromAccountRef method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TransferFromAccountRef.ToString()))
                            {
                                // Only the FullName child of the reference is kept. The ListID
                                // child, if present, is skipped.
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    //if customfield Nodename is equal to  FullName
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Names longer than 159 characters are cut to 159 and then
                                        // trimmed. For example, a 200-character name loses its
                                        // last 41 characters, and any trailing space at the cut
                                        // shortens it further. Shorter names are kept untrimmed.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.TransferFromAccountRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.TransferFromAccountRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }

                                }

                            }

                            //if tag name is equal to  FromAccountBalance
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.FromAccountBalance.ToString()))
                            {
                                // aplying try catch to convert the details 
                                try
                                {
                                    // Amount text that fails to convert leaves this slot unchanged
                                    // and raises no error. Convert.ToDecimal uses the invariant
                                    // culture's number format.
                                    banktransferList.FromAccountBalance[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }

                            }
                            // if Nodename is equal to  TransferToAccountRef
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TransferToAccountRef.ToString()))
                            {
                                // Same FullName extraction and 159-character limit as the From
                                // reference.
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    //if Nodename is equal to  FullName
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Same 159-character cut as above; a name of exactly 159
                                        // characters is kept whole.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.TransferToAccountRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.TransferToAccountRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }
                                }
                            }
                            // if tag name is equal to ToAccountBalance
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.ToAccountBalance.ToString()))
                            {
                                //aplying try catch to convert the details
                                try
                                {
                                    banktransferList.ToAccountBalance[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }
                            }
                            // if tag name  is qual to ClassRef
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.ClassRef.ToString()))
                            {
                                // The class reference keeps only FullName, with the same
                                // 159-character limit.
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    //if tag name is equal to FullName
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Same 159-character cut and trim as the account
                                        // references.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.ClassRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.ClassRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }
                                }
                            }
                            // if Tag name is equl to Amount
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.Amount.ToString()))
                            {
                                // aplying try catch to convert the chiledNodes details
                                try
                                {
                                    // A conversion failure here is swallowed, leaving the slot at
                                    // whatever the object started with.
                                    banktransferList.Amount[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }
                            }
                            // if tag name is equal to memo 
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.Memo.ToString()))
                            {
                                //Passing the details to memo variable
                                banktransferList.Memo = transferChildNode.InnerText;
                            }




                        }
                        //Adding the banktransferlist details to banktransferList Loop for every banktransferList and will retrun the details in Col
                        Add(banktransferList);
                    }
                    else
                    {
                        // Null signals a cancel to the caller, as distinct from an empty
                        // collection.
                        return null;
                    }

                }
                //Removal of All ChildNodes
                outputXMLDocOfTransfer.RemoveAll();
            }
            // Returns the collection itself, so the caller and this instance share the same
            // entries.
            return this;

        }
        ////<summary>
        //// Populate Bank Transfer From and To AccountRef Details 
        ////</summary>
        ////<param name="QBFileName">Saved Quickbooks File Name</param>
        ////<returns>Returns Collection of Bank Transfer</returns>
        public Collection<BankTransferList> populateTransferEntryList(string QBFileName)
        {

            // Overload with no date filter; it fetches every transfer in the file.
            string resultStr = String.Empty;
            // Unlike the date overloads, this one checks for empty or null text before parsing.
            resultStr = QBCommonUtilities.GetListFromQuickBook("TransferQueryRq", QBFileName);

            // The variable is reassigned for each TransferRet element, so each record starts from
            // a new object.
            BankTransferList banktransferList;
            XmlDocument outputXMLDocOfTransfer = new XmlDocument();

            // Returns the collection unchanged, not null, when the response is empty.
            if (resultStr == String.Empty || resultStr == null)
                return this;
            // The guard above means LoadXml sees non-empty text here, though malformed XML still
            // throws.
            outputXMLDocOfTransfer.LoadXml(resultStr);
            //Set Returned Xml to XmlFileData, for logging
            XmlFileData = resultStr;
            //Int Variable
            int AmountCount = 0;
            // Both counters stay 0 for the life of the call, so every array field gets slot 0.
            int FullNameCount = 0;
            //Xml BlackgroundWorker to break the when cancel Button Clicks
            BackgroundWorker BGWOrderLoader = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerQBItemLoader;
            // Already true after the guard above, so this block always runs.
            if (resultStr != string.Empty)
            {
                // Parses the same text a second time; the resulting document is identical.
                outputXMLDocOfTransfer.LoadXml(resultStr);

                //Set Returned Xml to XmlFileData, for logging
                XmlFileData = resultStr;
                //hashtable for the customer file
                Hashtable customerFromFileHashTable = new Hashtable();
                // Xml NodeList is only to get the details  from the xml nodes
                XmlNodeList transferNodeList = outputXMLDocOfTransfer.GetElementsByTagName(QBXmlBankTransfers.TransferRet.ToString());
                // Walks each TransferRet in response order; entries are appended to this instance.
                foreach (XmlNode transferNode in transferNodeList)
                {//If Process is not Cancelled
                    // A pending cancel makes the method return null at the next transfer.
                    if (!BGWOrderLoader.CancellationPending)
                    {
                        //Create a new instace for the Bank transfer class
                        banktransferList = new BankTransferList();
                        // Only direct children of TransferRet are examined; deeper nodes are
                        // reached only through the reference blocks.
                        foreach (XmlNode transferChildNode in transferNode.ChildNodes)
                        {
                            
                            // if childnodename  is equal to Txn
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnID.ToString()))
                            {
                                // TxnID is copied as raw text with no check for presence, so a
                                // missing TxnID leaves the field at its default.
                                banktransferList.TxnID = transferChildNode.InnerText;
                            }
                            //if inner chiled nodename is euqal to TimeCreated 
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TimeCreated.ToString()))
                            {
                                // The timestamp text is kept exactly as returned.
                                banktransferList.TimeCreated = transferChildNode.InnerText;
                            }
                            //if inner chiled nodename is equal to TimeModifieda
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TimeModified.ToString()))
                            {
                                // Kept as raw text, the same as TimeCreated.
                                banktransferList.TimeModified = transferChildNode.InnerText;
                            }
                            //if child node name is euqal to EditSequence
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.EditSequence.ToString()))
                            {
                                // Stored as returned, with no parsing.
                                banktransferList.EditSequence = transferChildNode.InnerText;
                            }
                            //if inner chiled node name is equal to TxnNumber
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnNumber.ToString()))
                            {
                                // TxnNumber is kept as text.
                                banktransferList.TxnNumber = transferChildNode.InnerText;
                            }
                            //if inner chiled node name is equal to TxnDate
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnDate.ToString()))
                            {
                                //ceratdd a try catch to converte childnode where datatime converte into toshortdate formate
                                try
                                {
                                    // Convert.ToDateTime parses with the current culture, so the
                                    // same text can parse differently on machines with different
                                    // regional settings.
                                    DateTime dttxndate = Convert.ToDateTime(transferChildNode.InnerText);
                                    //Stored in TxtnDate Yyyy/MM/dd formate
                                    banktransferList.TxnDate = dttxndate.ToString("yyyy/MM/dd");
                                }
                                //If Catch Fails Storeed in Txndate formate
                                catch
                                {
                                    // Text that cannot be parsed as a date is kept as it stands.
                                    banktransferList.TxnDate = transferChildNode.InnerText;
                                }
                            }
                            // if child node  name  is equal to TransferFromAccountRef
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TransferFromAccountRef.ToString()))
                            {
                                // Only FullName under TransferFromAccountRef is kept.
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    //if inner chiled node name is equal FullName
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Names over 159 characters are cut to 159 and trimmed;
                                        // shorter ones are stored as is.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.TransferFromAccountRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.TransferFromAccountRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }
                                }
                            }
                            // if inner chiled node nameis equal to FromAccountBalance
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.FromAccountBalance.ToString()))
                            {
                                // Creatd try catch to covert the childnodes
                                try
                                {
                                    // Here the balance comes from its own FromAccountBalance
                                    // element. A conversion failure is swallowed.
                                    banktransferList.FromAccountBalance[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }

                            }
                            //if inner ChildNode name is equal to TransferToAccountRef
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TransferToAccountRef.ToString()))
                            {
                                // FullName under TransferToAccountRef, with the same 159-character
                                // limit.
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    //if inner childnode node is equal to FullName
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Same cut-and-trim rule as the From account.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.TransferToAccountRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.TransferToAccountRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }
                                }
                            }
                            //If Tag name is equal to ToAccountBalance
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.ToAccountBalance.ToString()))
                            {
                                // A failed conversion leaves ToAccountBalance slot 0 untouched.
                                try
                                {
                                    // Reads the ToAccountBalance element, not Amount.
                                    banktransferList.ToAccountBalance[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }
                            }
                            // if tag name is equal to ClassRef
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.ClassRef.ToString()))
                            {
                                // Class reference FullName, with the same 159-character limit.
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    //if tag name is Equal to FullName
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Same 159-character cut and trim as the account
                                        // references.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.ClassRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.ClassRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }
                                }
                            }
                            //If tagname is   equal to Amount
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.Amount.ToString()))
                            {
                                // An Amount that fails to convert is skipped without error.
                                try
                                {
                                    // Writes Amount into slot 0 of the array.
                                    banktransferList.Amount[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }
                            }
                            //if tag name is equal to Memo
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.Memo.ToString()))
                            {
                                // Memo is copied as raw text.
                                banktransferList.Memo = transferChildNode.InnerText;
                            }
                        }
                        //passing the banktransferList details in to Add and will return Col
                        Add(banktransferList);
                    }
                    else
                    {
                        // Null tells the caller the load was cancelled.
                        return null;
                    }

                }
                //Removal of All ChildNodes
                outputXMLDocOfTransfer.RemoveAll();
            }
            // Returns this instance; it is also returned empty when the response has no
            // TransferRet elements.
            return this;
        }

        ////<summary>
        //// Populate Bank Transfer From and To AccountRef Details 
        ////</summary>
        ////<param name="QBFileName">Saved Quickbooks File Name</param>
        ////<param name="fromDate">Starting date for the Search</param>
        ////<param name="toDate">Ending Date for the Search</param>
        ////<returns>Returns Collection of Bank Transfer</returns>
        public Collection<BankTransferList> populateTransferEntryList(string QBFileName, DateTime fromDate, DateTime toDate)
        {

            // Overload that takes both dates as DateTime values.
            string resultStr = String.Empty;
            // Filters by transaction date between fromDate and toDate.
            resultStr = QBCommonUtilities.GetListFromQuickBookByDate("TransferQueryRq", QBFileName, fromDate, toDate);

            BankTransferList banktransferList;
            // The document is reused for both parses below.
            XmlDocument outputXMLDocOfTransfer = new XmlDocument();
            // Parsing happens before the main check and is skipped when the response is empty.
            if (resultStr != string.Empty)
                outputXMLDocOfTransfer.LoadXml(resultStr);
            //Set Returned Xml to XmlFileData, for logging
            XmlFileData = resultStr;

            // Never incremented, so all Amount writes go to slot 0.
            int AmountCount = 0;
            // Never incremented, so all FullName writes go to slot 0.
            int FullNameCount = 0;
            //Xml BlackgroundWorker to break the when cancel Button Clicks
            BackgroundWorker BGWOrderLoader = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerQBItemLoader;
            // Skips parsing and adding when the response is empty.
            if (resultStr != string.Empty)
            {
                // Parses the same text a second time.
                outputXMLDocOfTransfer.LoadXml(resultStr);
                //Set Returned Xml to XmlFileData, for logging
                XmlFileData = resultStr;
                // This table is not read in this method.
                Hashtable customerFromFileHashTable = new Hashtable();

                // Each TransferRet element produces one entry.
                XmlNodeList transferNodeList = outputXMLDocOfTransfer.GetElementsByTagName(QBXmlBankTransfers.TransferRet.ToString());
                // The cancel check runs once per transfer, not per field.
                foreach (XmlNode transferNode in transferNodeList)
                {
                    //If Process is not Cancelled
                    if (!BGWOrderLoader.CancellationPending)
                    {
                        // Creating a new object for BankTransferList Class
                        banktransferList = new BankTransferList();
                        // Each child is tested against every field name, so one element can feed
                        // several fields.
                        foreach (XmlNode transferChildNode in transferNode.ChildNodes)
                        {

                            //If split the details by using TxnId method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnID.ToString()))
                            {
                                // Stored as raw text.
                                banktransferList.TxnID = transferChildNode.InnerText;
                            }
                            //If split the details by using the TimeCreated method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TimeCreated.ToString()))
                            {
                                // Kept as the response's timestamp text.
                                banktransferList.TimeCreated = transferChildNode.InnerText;
                            }
                            //If split the details by using the TimeModified method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TimeModified.ToString()))
                            {
                                // Kept as text, not parsed.
                                banktransferList.TimeModified = transferChildNode.InnerText;
                            }
                            //If split the details by using the EditSequence method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.EditSequence.ToString()))
                            {
                                // Stored as text for each record.
                                banktransferList.EditSequence = transferChildNode.InnerText;
                            }
                            //If split the details by using the TxnNumber method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnNumber.ToString()))
                            {
                                // Kept as text.
                                banktransferList.TxnNumber = transferChildNode.InnerText;
                            }
                            //If split the details by using the TxnDate method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TxnDate.ToString()))
                            {
                                // Formats as MM/dd/yyyy, the same as the string-date overload. For
                                // example, 2015-03-07 becomes 03/07/2015.
                                try
                                {
                                    //Select the Txndate from childnode converting in to Datetime format
                                    DateTime dttxndate = Convert.ToDateTime(transferChildNode.InnerText);
                                    // converting the Datetime format in to MM/dd/yyyy
                                    banktransferList.TxnDate = dttxndate.ToString("MM/dd/yyyy");
                                }
                                catch
                                {
                                    // If conversion fails the raw text is stored
                                    banktransferList.TxnDate = transferChildNode.InnerText;
                                }
                            }
                            // If split the details by using TransferFromAccountRef method
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TransferFromAccountRef.ToString()))
                            {
                                // Only FullName under the From reference is kept.
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    // If the Childnode Name is equal to FullName
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Cut to 159 characters and trimmed when longer.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.TransferFromAccountRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.TransferFromAccountRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }

                                }

                            }
                            // If ChildNode Name is equal to FromAccountBalance
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.FromAccountBalance.ToString()))
                            {
                                try
                                {
                                    banktransferList.FromAccountBalance[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }

                            }
                            // If ChildNode Name is equal to TransferToAccountRef
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.TransferToAccountRef.ToString()))
                            {
                                //InnerChildNode Name is equal to FullName
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    // If inner ChildNode Name Equals to FullName
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Same 159-character rule as the From account.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.TransferToAccountRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.TransferToAccountRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }
                                }
                            }
                            // If ChildNode is equal to ToAccountBalance
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.ToAccountBalance.ToString()))
                            {
                                try
                                {
                                    // A failed conversion is swallowed and leaves slot 0
                                    // unchanged.
                                    banktransferList.ToAccountBalance[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }
                            }
                            // If ChildNode is equal to ClassRef
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.ClassRef.ToString()))
                            {
                                // Inner ChildNode Name is Equal to FullName
                                foreach (XmlNode customFieldChildNode in transferChildNode.ChildNodes)
                                {
                                    // Only the FullName child is read.
                                    if (customFieldChildNode.Name.Equals(QBXmlBankTransfers.FullName.ToString()))
                                    {
                                        // Cut to 159 characters and trimmed when longer.
                                        if (customFieldChildNode.InnerText.Length > 159)
                                            banktransferList.ClassRef[FullNameCount] = customFieldChildNode.InnerText.Remove(159, customFieldChildNode.InnerText.Length - 159).Trim();
                                        else
                                            banktransferList.ClassRef[FullNameCount] = customFieldChildNode.InnerText;
                                    }
                                }
                            }
                            // If ChildNode Name is equal to Amount
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.Amount.ToString()))
                            {
                                try
                                {
                                    // Writes Amount slot 0.
                                    banktransferList.Amount[AmountCount] = Convert.ToDecimal(transferChildNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                }
                            }
                            // If ChildNode is equal to memo
                            if (transferChildNode.Name.Equals(QBXmlBankTransfers.Memo.ToString()))
                            {
                                // Memo is stored as raw text.
                                banktransferList.Memo = transferChildNode.InnerText;
                            }
                        }
                        //SEnding the banktransferlist detalis to Add Method and will return the details in Col
                        Add(banktransferList);
                    }

                    else
                    {
                        // Null signals a cancel.
                        return null;
                    }

                }

                //Removal of All ChildNodes
                outputXMLDocOfTransfer.RemoveAll();
            }
            // Returns the shared instance.
            return this;

        }

        //Set Returned Xml to XmlFileData, for logging
        private string XmlFileData = String.Empty;
        /// <summary>
        /// To return the Xml File Data
        /// </summary>
        public string GetXmlFileData()
        {
            // Holds the response text from the last call on this instance that reached the parse
            // step, or the initial empty string if none has.
            return XmlFileData;
        }
    }
}
