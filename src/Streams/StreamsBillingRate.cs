using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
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
using System.Globalization;


namespace Streams
{
    /// <summary>
    /// ////Class for BillingRateList
    /// </summary>
    public class BillingRateList:BaseBillingRate
    {

        /// <summary>
        /// A flat record for one BillingRateRet. The array fields are sized per record by
        /// GetBillingRateValuesfromXML.
        /// </summary>
        public string ListID
        {
            // The field lives in BaseBillingRate; this property only passes the value through.
            get { return m_ListID; }
            // No validation is done on set.
            set { m_ListID = value; }
        }
        /// <summary>
        /// Creation timestamp text as returned.
        /// </summary>
        public string TimeCreated
        {
            get { return m_TimeCreated; }
            // Stored as given.
            set { m_TimeCreated = value; }
        }
        /// <summary>
        /// Modification timestamp text as returned.
        /// </summary>
        public string TimeModified
        {
            get { return m_TimeModified; }
            // Stored as given.
            set { m_TimeModified = value; }
        }
        /// <summary>
        /// Edit sequence text for the rate.
        /// </summary>
        public string EditSequence
        {
            get { return m_EditSequence; }
            // Stored as given.
            set { m_EditSequence = value; }
        }
        /// <summary>
        /// Rate name; GetAllBillingRateNameList uses the same element as its key.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            // Stored as given.
            set { m_Name = value; }
        }
        /// <summary>
        /// Billing rate type text, stored unconverted.
        /// </summary>
        public string BillingRateType
        {
            get { return m_BillingRateType; }
            // Stored as given.
            set { m_BillingRateType = value; }
        }
        /// <summary>
        /// Kept as text, unlike CustomRate, which is parsed to decimal.
        /// </summary>
        public string FixedBillingRate
        {
            get { return m_FixedBillingRate; }
            // Stored as given.
            set { m_FixedBillingRate = value; }
        }
        /// <summary>
        /// An index in this array lines up with the same index in ItemRefFullName, CustomRate and
        /// CustomRatePercent.
        /// </summary>
        public string[] LineID
        {
            get { return m_LineID; }
            // Replaces the whole array; callers may leave trailing slots null.
            set { m_LineID = value; }
        }
        /// <summary>
        /// One FullName per per-item entry, at the same index as its rate.
        /// </summary>
        public string[] ItemRefFullName
        {
            get { return m_ItemRefFullName; }
            // Replaces the whole array.
            set { m_ItemRefFullName = value; }
        }
        /// <summary>
        /// Nullable so that unused slots stay null rather than zero.
        /// </summary>
        public decimal?[] CustomRate
        {
            get { return m_CustomRate; }
            // Replaces the whole array.
            set { m_CustomRate = value; }
        }
        /// <summary>
        /// The percent is kept as text; only CustomRate is parsed.
        /// </summary>
        public string[] CustomRatePercent
        {
            get { return m_CustomRatePercent; }
            // Replaces the whole array.
            set { m_CustomRatePercent = value; }
        }

    }
    /// <summary>
    /// Collection of Billing Rate List
    /// </summary>
    public class QBBillingRateListCollection : Collection<BillingRateList>
    {
        /// <summary>
        /// Get list Of all the Billing Rate names in the Company file
        /// </summary>
        /// <returns>Billing Rate name list</returns>
        public List<string> GetAllBillingRateNameList(string QBFileName)
        {
            //Get List from Quickbooks for BillingRate List
            string resultStr = QBCommonUtilities.GetListFromQuickBook("BillingRateQueryRq", QBFileName);

            //List For Storing  all the Billing Rate names.
            List<string> BillingRateList = new List<string>();
            // A parallel list of display labels for each name, published to CommonUtilities below.
            List<string> BillingrateListWithType = new List<string>();
            // Parsed only after the empty check below.
            XmlDocument outputXMLDoc = new XmlDocument();
            // Empty or null text returns an empty list and leaves the shared label list as it was.
            if (resultStr == String.Empty || resultStr == null)
                return BillingRateList;
            // Malformed XML throws here.
            outputXMLDoc.LoadXml(resultStr);
            //Set Returned Xml to XmlFileData, for logging
            XmlFileData = resultStr;
            //Xml BlackgroundWorker to break the when cancel Button Clicks
            BackgroundWorker BGWOrderLoader = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerQBItemLoader;

            #region Code to Retrieve Billing Rate data from QuickBooks and save it in List

            //Code to Retrieve Billing Rate data from QuickBooks and save it in List
            XmlNodeList billingRateList = outputXMLDoc.GetElementsByTagName(QBXmlBillingRateList.BillingRateRet.ToString());

            // A cancel stops reading further rates, but the loop still runs to the end. The
            // partial list is still returned and published.
            foreach (XmlNode billingRateNode in billingRateList)
            {//If Process is not Cancelled
                // Checked once per rate.
                if (!BGWOrderLoader.CancellationPending)
                {
                    
                    // Only the Name child of each rate is read.
                    foreach (XmlNode billingRateChildNode in billingRateNode.ChildNodes)
                    {
                        // Rates without a Name element add nothing.
                        if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.Name.ToString()))
                        {
                            // Duplicate names are added once, so the two lists stay the same
                            // length and order.
                            if (!BillingRateList.Contains(billingRateChildNode.InnerText))
                            {
                              // Names are kept in response order.
                              BillingRateList.Add(billingRateChildNode.InnerText);
                              // A name "Rush" becomes "Rush     :     BillingRate", with five
                              // spaces on each side of the colon.
                              string BillingrateWithtype = billingRateChildNode.InnerText + "     :     " + "BillingRate";
                              // Added at the same index as the plain name.
                              BillingrateListWithType.Add(BillingrateWithtype);
                            }
                        }
                    }
                    
                }
            }
            // Replaces the shared label list, even when the response held no rates.
            CommonUtilities.GetInstance().BillingrateListWithType = BillingrateListWithType;
            #endregion
            // After this call GetXmlFileData returns null, not the response.
            XmlFileData = null;
            // Releases the document reference.
            outputXMLDoc = null;
            // Releases the response text.
            resultStr = null;

            // Plain names without the type suffix.
            return BillingRateList;
        }

        /// <summary>
        /// Get List Of all the BillingRate with details
        /// </summary>
        /// <returns>BillingRate Collection</returns>
        public Collection<BillingRateList> PopulateBillingRateList(string QBFileName)
        {
            // Unfiltered query for every billing rate in the file.
            string resultStr = String.Empty;
            // The response is handed straight to the shared parser.
            resultStr = QBCommonUtilities.GetListFromQuickBook("BillingRateQueryRq", QBFileName);
            // Entries are appended to this instance; earlier entries remain.
            GetBillingRateValuesfromXML(resultStr);
            // Returns the collection even if the load was cancelled, with whatever was added so
            // far.
            return this;
        }

        /// <summary>
        /// Populate BillingRate Collection by modified date
        /// </summary>
        /// <returns>The BillingRate Collection</returns>
        public Collection<BillingRateList> PopulateBillingRateList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Filters on modified date, not transaction date.
            string resultStr = String.Empty;
            //Calling :GetListFromQuickBookModifiedDate method to get List From QuickBook By Date Item,QBFileName,FromDate and ToDate as Argument
            resultStr = QBCommonUtilities.GetListFromQuickBookModifiedDate("BillingRateQueryRq", QBFileName, FromDate, ToDate);
            // Appends to this instance.
            GetBillingRateValuesfromXML(resultStr);
            // Returns the shared instance.
            return this;
        }

        /// <summary>
        /// Populate BillingRate Collection by modified date and name filter
        /// </summary>
        /// <returns>The BillingRate Collection</returns>
        public Collection<BillingRateList> PopulateBillingRateList(string QBFileName, DateTime FromDate, DateTime ToDate,List<string> entityFilter)
        {
            // Combines the modified-date range with a list of names.
            string resultStr = String.Empty;
            //Calling :ModifiedGetListFromQuickBook method to get List From QuickBook with Item,QBFileName,FromDate,ToDate and entityFilter as Argument
            resultStr = QBCommonUtilities.ModifiedGetListFromQuickBook("BillingRateQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            //I will return the details 
            GetBillingRateValuesfromXML(resultStr);
            // Returns the shared instance.
            return this;
        }

        /// <summary>
        /// Populate BillingRate Collection by modified date and name filter
        /// </summary>
        /// <returns>The BillingRate Collection</returns>
        public Collection<BillingRateList> ModifiedBillingRateList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter)
        {
            // Same query as the overload above but with the end date passed as text.
            string resultStr = String.Empty;
            //Calling :ModifiedGetListFromQuickBook method to get List From QuickBook with Item,QBFileName,FromDate,ToDate and entityFilter as Argument
            resultStr = QBCommonUtilities.ModifiedGetListFromQuickBook("BillingRateQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            //I will return the details 
            GetBillingRateValuesfromXML(resultStr);
            // Returns the shared instance.
            return this;
        }

        /// <summary>
        /// Populate BillingRate Collection by modified date
        /// </summary>
        /// <returns>The BillingRate Collection</returns>
        public Collection<BillingRateList> ModifiedBillingRateList(string QBFileName, DateTime FromDate, string ToDate)
        {
            // Modified-date query without a name filter, with a text end date.
            string resultStr = String.Empty;
            //Calling :ModifiedGetListFromQuickBook method to get List From QuickBook with Item,QBFileName,FromDate and ToDate as Argument
            resultStr = QBCommonUtilities.ModifiedGetListFromQuickBook("BillingRateQueryRq", QBFileName, FromDate, ToDate);
            //I will return the details 
            GetBillingRateValuesfromXML(resultStr);
            // Returns the shared instance.
            return this;
        }

        /// <summary>
        /// Populate BillingRate Collection by name filter
        /// </summary>
        public Collection<BillingRateList> PopulateBillingRateEntityFilter(string QBFileName, List<string> entityFilter)
        {
            // Filters by name only, with no date range.
            string resultStr = String.Empty;
            //Calling:GetListFromQuickBookEntityFilter method to get List From QuickBook By EntityFilter with Item,QBFileName and entityFilter as Argument
            resultStr = QBCommonUtilities.GetListFromQuickBookEntityFilter("BillingRateQueryRq", QBFileName, entityFilter);
            //I will return the details 
            GetBillingRateValuesfromXML(resultStr);
            // Returns the shared instance.
            return this;
        }

        /// <summary>
        /// Populate the values from BillingRate Xml
        /// </summary>
        public void GetBillingRateValuesfromXML(string BillingRateXmlList)
        {
            // Requires the import form to be open; otherwise the cast or the cancel check throws.
            BackgroundWorker BGWBillingRateLoader = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerQBItemLoader;
            XmlDocument outputXMLDocOfBillingRateList = new XmlDocument();
            // Empty input adds nothing and leaves XmlFileData unchanged.
            if (BillingRateXmlList != string.Empty)
            {
                // Malformed XML throws out of this method.
                outputXMLDocOfBillingRateList.LoadXml(BillingRateXmlList);

                //Set Returned Xml to XmlFileData, for logging
                XmlFileData = BillingRateXmlList;

                // One record per BillingRateRet element.
                XmlNodeList billingRate = outputXMLDocOfBillingRateList.GetElementsByTagName(QBXmlBillingRateList.BillingRateRet.ToString());

                // Unlike the transfer loaders, a cancel here does not return null; the remaining
                // rates are skipped and parsing ends normally.
                foreach (XmlNode billingratechildNode in billingRate)
                {
                    // Checked once per rate.
                    if (!BGWBillingRateLoader.CancellationPending)
                    {
                        // i counts the BillingRatePerItemRet children seen so far and is the slot
                        // for the next one.
                        int i = 0;
                        BillingRateList billingRateList;
                        billingRateList = new BillingRateList();
                        // Sized by the total child count, which bounds the number of per-item
                        // children, so i cannot run past the end. For example, a rate with 7 plain
                        // fields and 3 per-item entries has 10 children: the arrays get length 10,
                        // slots 0 to 2 are filled and slots 3 to 9 stay null.
                        billingRateList.CustomRate = new decimal?[billingratechildNode.ChildNodes.Count];
                        billingRateList.CustomRatePercent = new string[billingratechildNode.ChildNodes.Count];
                        billingRateList.ItemRefFullName = new string[billingratechildNode.ChildNodes.Count];
                        // All four arrays share this length so their indexes line up.
                        billingRateList.LineID = new string[billingratechildNode.ChildNodes.Count];

                        // Scalar fields take the last matching element if the same name appears
                        // twice.
                        foreach (XmlNode billingRateChildNode in billingratechildNode.ChildNodes)
                        {
                            if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.ListID.ToString()))
                            {
                                // Stored as raw text.
                                billingRateList.ListID = billingRateChildNode.InnerText;
                            }
                            if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.TimeCreated.ToString()))
                            {
                                // Kept as the response's timestamp text.
                                billingRateList.TimeCreated = billingRateChildNode.InnerText;
                            }
                            if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.TimeModified.ToString()))
                            {
                                // Kept as text.
                                billingRateList.TimeModified = billingRateChildNode.InnerText;
                            }
                            if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.EditSequence.ToString()))
                            {
                                // Stored as text.
                                billingRateList.EditSequence = billingRateChildNode.InnerText;
                            }
                            if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.Name.ToString()))
                            {
                                // Stored as text.
                                billingRateList.Name = billingRateChildNode.InnerText;
                            }
                            if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.BillingRateType.ToString()))
                            {
                                // Stored unconverted.
                                billingRateList.BillingRateType = billingRateChildNode.InnerText;
                            }
                            if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.FixedBillingRate.ToString()))
                            {
                                // Kept as text, not parsed.
                                billingRateList.FixedBillingRate = billingRateChildNode.InnerText;
                            }
                            // Each per-item block fills slot i in all four arrays and then moves i
                            // on by one.
                            if (billingRateChildNode.Name.Equals(QBXmlBillingRateList.BillingRatePerItemRet.ToString()))
                            {
                                // Children of the per-item block are read in any order.
                                foreach (XmlNode billingRateItemNode in billingRateChildNode.ChildNodes)
                                {
                                    // Only the FullName of the item reference is kept.
                                    if (billingRateItemNode.Name.Equals(QBXmlBillingRateList.ItemRef.ToString()))
                                    {
                                        // Looks for the FullName child of the item reference.
                                        foreach (XmlNode itemRefNode in billingRateItemNode.ChildNodes)
                                        {
                                            if (itemRefNode.Name.Equals(QBXmlBillingRateList.FullName.ToString()))
                                            {
                                                // A second ItemRef in one block would overwrite this
                                                // slot.
                                                billingRateList.ItemRefFullName[i] = itemRefNode.InnerText;
                                            }
                                        }
                                    }
                                    // A missing CustomRate leaves this slot null.
                                    if (billingRateItemNode.Name.Equals(QBXmlBillingRateList.CustomRate.ToString()))
                                    {
                                        // Unlike the transfer amounts, this conversion has no
                                        // catch; text that is not a decimal throws out of the
                                        // whole load.
                                        billingRateList.CustomRate[i] = Convert.ToDecimal(billingRateItemNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    // The percent is kept as text.
                                    if (billingRateItemNode.Name.Equals(QBXmlBillingRateList.CustomRatePercent.ToString()))
                                    {
                                        // Stored unconverted at slot i.
                                        billingRateList.CustomRatePercent[i] = billingRateItemNode.InnerText;
                                    }
                                }

                                // Advances even when the block held none of the expected children,
                                // leaving that slot null in every array.
                                ++i;
                            }
                            
                        }

                        // Each record is added as soon as its children are read, so a later
                        // exception leaves earlier records in the collection.
                        Add(billingRateList);

                    }

                }
                // Clears the parsed document once all rates have been read.
                outputXMLDocOfBillingRateList.RemoveAll();

            }

        }

        //Set Returned Xml to XmlFileData, for logging
        private string XmlFileData = String.Empty;
        /// <summary>
        /// To return the Xml File Data
        /// </summary>
        public string GetXmlFileData()
        {
            // Returns null after GetAllBillingRateNameList, the last parsed response after any
            // other load, or the initial empty string before any load.
            return XmlFileData;
        }
    }
}
