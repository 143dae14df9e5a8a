/*
 * Reads QuickBooks payroll wage items from a PayrollItemWageQueryRq reply.
 * GetAllPayrollItemWageList only gathers the distinct expense account names and publishes them on
 * the shared CommonUtilities instance. The three PopulatePayrollItemWageList overloads, differing
 * in their date bounds, turn each PayrollItemWageRet into a QBPayrollItemWageList appended to this
 * collection. Both kinds of method poll the item-loader BackgroundWorker of the open
 * TransactionImporter form and store the parsed reply in XmlFileData for GetXmlFileData, though
 * GetAllPayrollItemWageList clears it again before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Streams
{
    #region QBPayrollItemWageListCollection

    /// <summary>
    /// Inherits from Collection of type QBPayrollItemWageList
    /// </summary>
    public class QBPayrollItemWageListCollection : Collection<QBPayrollItemWageList>
    {
        /// <summary>
        /// Raw text of the latest parsed reply; GetAllPayrollItemWageList sets it to null when
        /// done, so GetXmlFileData then returns null rather than string.Empty.
        /// </summary>
        private string XmlFileData = string.Empty;
        /// <summary>
        /// Collects the distinct expense account full names of the PayrollItemWageRet nodes. The
        /// list is returned and also stored in the shared CommonUtilities instance. The
        /// collection itself is never filled by this method. It returns an empty list when the
        /// query yields no data.
        /// </summary>
        public List<string> GetAllPayrollItemWageList(string QBFileName)
        {
            // This query uses neither date bounds nor the inactive variant.
            string XMLFileData = QBCommonUtilities.GetListFromQuickBook("PayrollItemWageQueryRq", QBFileName);
            // AccountsNameList is the seen-set for de-duplication and AccountListWithType is the
            // result; both receive the same strings in the same order.
            List<string> AccountsNameList = new List<string>();
            List<string> AccountListWithType = new List<string>();
            XmlDocument xmlDoc = new XmlDocument();

            // Tests both empty and null. This early return leaves CommonUtilities'
            // AccountListWithType untouched, so it keeps whatever an earlier call stored.
            if (XMLFileData == string.Empty || XMLFileData == null)
            {
                return AccountListWithType;
            }

            xmlDoc.LoadXml(XMLFileData);
            XmlFileData = XMLFileData;

            //Obtain the worker object
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Only the FullName inside a PayrollItemWageRet's ExpenseAccountRef is matched: the
            // record carries its account's name there.
            foreach (XmlNode xmlNodePayrollItemWage in xmlDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlPayrollItemWageList.PayrollItemWageRet.ToString()))
            {
                // Unlike the populate methods, cancellation does not return: the remaining records
                // are skipped, and the partial list is still published and returned.
                if (!worker.CancellationPending)
                {
                    QBPayrollItemWageList QBPayrollItemWage = new QBPayrollItemWageList();
                    foreach (XmlNode xmlNodeQBPayrollItemWageDetails in xmlNodePayrollItemWage.SelectNodes(DataProcessingBlocks.QBXmlPayrollItemWageList.ExpenseAccountRef.ToString() + "/*"))
                    {
                        // Compared with QBXmlAccountList.FullName, the account list's tag name,
                        // rather than the payroll list's.
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlAccountList.FullName.ToString()))
                        {
                            // List.Contains uses ordinal, case-sensitive string equality, so names
                            // differing only in case are both kept. Example: records with accounts
                            // A, A, B, a give [A, B, a] in first-seen order.
                            if (!AccountsNameList.Contains(xmlNodeQBPayrollItemWageDetails.InnerText))
                            {
                                AccountsNameList.Add(xmlNodeQBPayrollItemWageDetails.InnerText);
                                string accountwithtype = xmlNodeQBPayrollItemWageDetails.InnerText;
                                // Only the name text is added; no account type is appended to it.
                                AccountListWithType.Add(accountwithtype);
                            }
                        }
                    }
                }
            }

            // Published even when no names were found, replacing any earlier value on the
            // singleton with an empty list.
            DataProcessingBlocks.CommonUtilities.GetInstance().AccountListWithType = AccountListWithType; 
            AccountsNameList = null;
            // Cleared after use, so GetXmlFileData does not return this reply.
            XmlFileData = null;
            xmlDoc = null;
            return AccountListWithType;
        }

        #region Populate QBPayrollItemWage List

        /// <summary>
        /// Same parsing as the DateTime overload, but the upper bound arrives as a string and is
        /// passed through unchanged. Like the overload without dates, it returns the collection
        /// unchanged on an empty or null reply.
        /// </summary>
        public Collection<QBPayrollItemWageList> PopulatePayrollItemWageList(string QBFileName, DateTime FromDate, string ToDate, bool inActiveFilter)
        {
            // Every call appends to this instance without clearing it, so repeated loads
            // accumulate records.
            string XMLFileData = string.Empty;

            // inActiveFilter picks the ForInActiveFilter helper; both take FromDate and the string
            // ToDate, which is passed on as given.
            if (!inActiveFilter)
            {
                XMLFileData = QBCommonUtilities.GetListFromQuickBookByDate("PayrollItemWageQueryRq", QBFileName, FromDate, ToDate);

            }
            else
            {
                XMLFileData = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("PayrollItemWageQueryRq", QBFileName, FromDate, ToDate);
            }

            //Create and load the XML document from XML file string which is obtained from Quickbooks.
            XmlDocument xmlDoc = new XmlDocument();
            // Empty and null both return this unchanged, without touching XmlFileData or the
            // worker.
            if (XMLFileData == string.Empty || XMLFileData == null)
            {
                return this;
            }
            // Malformed XML throws here before XmlFileData is set.
            xmlDoc.LoadXml(XMLFileData);

            // Kept before any record is read, so it survives a later cancel.
            XmlFileData = XMLFileData;
            //Obtain the worker object
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Matches PayrollItemWageRet at any depth, in document order.
            foreach (XmlNode xmlNodePayrollItemWage in xmlDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlPayrollItemWageList.PayrollItemWageRet.ToString()))
            {
                // Checked before each record; on cancel the method returns null while records
                // added earlier in this call remain.
                if (!worker.CancellationPending)
                {
                    QBPayrollItemWageList QBPayrollItemWage = new QBPayrollItemWageList();
                    // Only direct children are compared, so the ListID nested inside
                    // ExpenseAccountRef never overwrites the record's own ListID.
                    foreach (XmlNode xmlNodeQBPayrollItemWageDetails in xmlNodePayrollItemWage.ChildNodes)
                    {
                        // Scalars are copied as raw InnerText; IsActive and the times stay
                        // strings.
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ListID.ToString()))
                        {
                            QBPayrollItemWage.ListID = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.Name.ToString()))
                        {
                            QBPayrollItemWage.Name = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.IsActive.ToString()))
                        {
                            QBPayrollItemWage.IsActive = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.WageType.ToString()))
                        {
                            QBPayrollItemWage.WageType = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.TimeCreated.ToString()))
                        {
                            QBPayrollItemWage.TimeCreated = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }

                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.TimeModified.ToString()))
                        {
                            QBPayrollItemWage.TimeModified = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }



                        // Both FullName and ListID of the account reference are copied; the nested
                        // ListID goes to ExpenseAccountID.
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ExpenseAccountRef.ToString()))
                        {
                            foreach (XmlNode xmlNodeAccountRef in xmlNodeQBPayrollItemWageDetails.ChildNodes)
                            {
                                // A reference holding only a ListID leaves
                                // ExpenseAccountRefFullName unset.
                                if (xmlNodeAccountRef.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.FullName.ToString()))
                                {
                                    QBPayrollItemWage.ExpenseAccountRefFullName = xmlNodeAccountRef.InnerText;
                                }
                                if (xmlNodeAccountRef.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ListID.ToString()))
                                {
                                    QBPayrollItemWage.ExpenseAccountID = xmlNodeAccountRef.InnerText;
                                }
                            }
                        }

                    }
                    // Added whatever fields were found; missing elements leave their properties
                    // unset.
                    this.Add(QBPayrollItemWage);
                }
                else
                {
                    return null;
                }


            }


            // No RemoveAll is called here; the XmlDocument goes out of scope on return.
            return this;
        }

        /// <summary>
        /// Undated variant: GetListFromQuickBook or its ForInactive form, chosen by inActiveFilter,
        /// then the same parsing as the dated overloads.
        /// </summary>
        public Collection<QBPayrollItemWageList> PopulatePayrollItemWageList(string QBFileName, bool inActiveFilter)
        {
            string XMLFileData = string.Empty;
            if (!inActiveFilter)
            {
                // Same QBCommonUtilities helper as the price level loader, with
                // PayrollItemWageQueryRq as the request name.
                XMLFileData = QBCommonUtilities.GetListFromQuickBook("PayrollItemWageQueryRq", QBFileName);
            }
            else
            {
                XMLFileData =QBCommonUtilities.GetListFromQuickBookForInactive("PayrollItemWageQueryRq", QBFileName);
            }

            //Create and load the XML document from XML file string which is obtained from Quickbooks.
            XmlDocument xmlDoc = new XmlDocument();
            // An empty or null reply returns the collection as it was.
            if (XMLFileData == string.Empty || XMLFileData == null)
            {
                return this;
            }

            xmlDoc.LoadXml(XMLFileData);

            // Replaces any reply stored by an earlier call, while that call's records stay in the
            // collection.
            XmlFileData = XMLFileData;
            //Obtain the worker object
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            foreach (XmlNode xmlNodePayrollItemWage in xmlDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlPayrollItemWageList.PayrollItemWageRet.ToString()))
            {
                // A cancel takes effect between records, never in the middle of one.
                if (!worker.CancellationPending)
                {
                    QBPayrollItemWageList QBPayrollItemWage = new QBPayrollItemWageList();
                    foreach (XmlNode xmlNodeQBPayrollItemWageDetails in xmlNodePayrollItemWage.ChildNodes)
                    {
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ListID.ToString()))
                        {
                            QBPayrollItemWage.ListID = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.Name.ToString()))
                        {
                            QBPayrollItemWage.Name = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.IsActive.ToString()))
                        {
                            QBPayrollItemWage.IsActive = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.WageType.ToString()))
                        {
                            QBPayrollItemWage.WageType = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.TimeCreated.ToString()))
                        {
                            QBPayrollItemWage.TimeCreated = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }

                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.TimeModified.ToString()))
                        {
                            QBPayrollItemWage.TimeModified = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }



                        // If the record has several ExpenseAccountRef children, the last one's
                        // values win.
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ExpenseAccountRef.ToString()))
                        {
                            foreach (XmlNode xmlNodeAccountRef in xmlNodeQBPayrollItemWageDetails.ChildNodes)
                            {
                                if (xmlNodeAccountRef.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.FullName.ToString()))
                                {
                                    QBPayrollItemWage.ExpenseAccountRefFullName = xmlNodeAccountRef.InnerText;
                                }
                                if (xmlNodeAccountRef.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ListID.ToString()))
                                {
                                    QBPayrollItemWage.ExpenseAccountID = xmlNodeAccountRef.InnerText;
                                }
                            }
                        }

                    }
                    this.Add(QBPayrollItemWage);
                }
                else
                {
                    // Null marks a cancelled load; records appended before it remain in this
                    // instance.
                    return null;
                }


            }


            // Returns this instance itself, so the result reflects all loads made on it.
            return this;
        }

        /// <summary>
        /// Created a New method for ondemand Query loading.
        /// Populated the FromDate and ToDate From Ondemand Query on 26th Oct 2010
        /// 
        /// </summary>
        /// <param name="QBFileName">string</param>
        /// <param name="FromDate">Datetime</param>
        /// <param name="ToDate">Datetime</param>
        /// <returns>QBPayrollItemWageList Collection</returns>
        /// 
        public Collection<QBPayrollItemWageList> PopulatePayrollItemWageList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            // Same flow as the string ToDate overload, with both bounds as DateTime passed to the
            // same ByDate helpers.
            string XMLFileData = string.Empty;

            if (!inActiveFilter)
            {
                XMLFileData = QBCommonUtilities.GetListFromQuickBookByDate("PayrollItemWageQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                // The inactive variant receives the same bounds; only the helper differs.
                XMLFileData = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("PayrollItemWageQueryRq", QBFileName, FromDate, ToDate);
            }

            //Create and load the XML document from XML file string which is obtained from Quickbooks.
            XmlDocument xmlDoc = new XmlDocument();
            // Null is tested as well as empty, so a missing reply never reaches LoadXml.
            if (XMLFileData == string.Empty || XMLFileData == null)
            {
                return this;
            }
            // Parsing precedes the worker lookup, so malformed XML throws even when the
            // TransactionImporter form is not open.
            xmlDoc.LoadXml(XMLFileData);

            XmlFileData = XMLFileData;
            //Obtain the worker object
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Each PayrollItemWageRet yields exactly one QBPayrollItemWageList, in document order.
            foreach (XmlNode xmlNodePayrollItemWage in xmlDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlPayrollItemWageList.PayrollItemWageRet.ToString()))
            {
                if (!worker.CancellationPending)
                {
                    QBPayrollItemWageList QBPayrollItemWage = new QBPayrollItemWageList();
                    // Repeated elements keep their last value, since each match overwrites the
                    // property.
                    foreach (XmlNode xmlNodeQBPayrollItemWageDetails in xmlNodePayrollItemWage.ChildNodes)
                    {
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ListID.ToString()))
                        {
                            QBPayrollItemWage.ListID = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.Name.ToString()))
                        {
                            QBPayrollItemWage.Name = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.IsActive.ToString()))
                        {
                            QBPayrollItemWage.IsActive = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.WageType.ToString()))
                        {
                            QBPayrollItemWage.WageType = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.TimeCreated.ToString()))
                        {
                            QBPayrollItemWage.TimeCreated = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }

                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.TimeModified.ToString()))
                        {
                            QBPayrollItemWage.TimeModified = xmlNodeQBPayrollItemWageDetails.InnerText;
                        }



                        // Reads the reference one level down; other children of the reference are
                        // ignored.
                        if (xmlNodeQBPayrollItemWageDetails.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ExpenseAccountRef.ToString()))
                        {
                            foreach (XmlNode xmlNodeAccountRef in xmlNodeQBPayrollItemWageDetails.ChildNodes)
                            {
                                if (xmlNodeAccountRef.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.FullName.ToString()))
                                {
                                    QBPayrollItemWage.ExpenseAccountRefFullName = xmlNodeAccountRef.InnerText;
                                }
                                if (xmlNodeAccountRef.Name.Equals(DataProcessingBlocks.QBXmlPayrollItemWageList.ListID.ToString()))
                                {
                                    QBPayrollItemWage.ExpenseAccountID = xmlNodeAccountRef.InnerText;
                                }
                            }
                        }

                    }
                    // Appended before the next cancellation check, so a completed record is never
                    // dropped by a later cancel.
                    this.Add(QBPayrollItemWage);
                }
                else
                {
                    return null;
                }


            }


            // A complete pass returns this; only a cancel returns null.
            return this;
        }

        #endregion

        /// <summary>
        /// Returns the last reply a populate call parsed, null after GetAllPayrollItemWageList
        /// until another reply is parsed, or string.Empty if none has been.
        /// </summary>
        public string GetXmlFileData()
        {
            return this.XmlFileData;
        }
    }

    #endregion
}
