/*
 * Turns QuickBooks estimate query responses into Estimate objects and keeps them in this
 * collection. The PopulateEstimateList, ModifiedPopulateEstimateList and
 * PopulateEstimateEntityFilter methods each get the response XML for an EstimateQueryRq from a
 * QBCommonUtilities helper, using their own filter arguments. Each passes that text to
 * getEstimateDetails and returns the collection itself. getEstimateDetails walks every EstimateRet
 * and copies header fields into scalar properties. It copies line, group and group-line fields
 * into list properties, padding absent entries with null so that entries in the per-line lists
 * line up by position. The raw response text is kept in XmlFileData, and a separate method returns
 * only line and group IDs in document order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using DataProcessingBlocks;
using Streams;
using System.Globalization;

namespace Streams
{
    /// <summary>
    /// A collection of Estimate objects filled from QuickBooks XML. Nothing in this class clears
    /// it, so each Populate call and each getEstimateDetails call appends to whatever estimates are
    /// already held. With the same instance, two calls that return the same estimates leave each of
    /// them in the collection twice; use a new instance or clear it when a fresh result is wanted.
    /// </summary>
    public class QBEstimateCollection : Collection<Estimate>
    {
        /// <summary>
        /// Holds the raw XML of the latest non-empty response parsed by getEstimateDetails or
        /// PopulateEstimateTxnIdAndGroupTxnIdInSequence. Each such call replaces it, while an empty
        /// response leaves the previous text in place. Starts as an empty string, and
        /// GetXmlFileData returns the same value.
        /// </summary>
        public string XmlFileData = string.Empty;

        private QBItemDetails itemList;

        /// <summary>
        /// Parses an estimate query response and appends one Estimate per EstimateRet element. Each
        /// child of an EstimateRet is tested against every known element name in turn; a child
        /// matching none is ignored, and a scalar element that appears twice keeps its last value.
        /// Values of lines, groups and lines inside groups go into list properties, padded with
        /// null by checkNullEntries, checkGroupLineNullEntries and checkGroupNullEntries so later
        /// code can read those lists by position. An empty string adds nothing.
        /// </summary>
        public void getEstimateDetails(string estimateXmlList)
        {
            // Looks up the open form registered as TransactionImporter to reach its
            // backgroundWorkerQBItemLoader. A form under that name must be open when this runs,
            // because its worker is read at once and then checked once per estimate for
            // cancellation.
            TransactionImporter.TransactionImporter objCurrent = (TransactionImporter.TransactionImporter)(System.Windows.Forms.Application.OpenForms["TransactionImporter"]);
            BackgroundWorker myWorker = objCurrent.backgroundWorkerQBItemLoader;

            Estimate myEstimation;
            XmlDocument outputXMLDoc = new XmlDocument();
            // Only an exactly empty string skips parsing. Any other text must be well-formed XML,
            // since LoadXml throws an XmlException otherwise, before any estimate from this call
            // is added.
            if (estimateXmlList != String.Empty)
            {
                outputXMLDoc.LoadXml(estimateXmlList);
                // Stored before any estimate is read, so the field holds this response even if
                // reading a later element throws.
                XmlFileData = estimateXmlList;
                // GetElementsByTagName finds EstimateRet elements at any depth and yields them in
                // document order, so estimates are appended in the order the response lists them.
                foreach (XmlNode myEstimateNode in outputXMLDoc.GetElementsByTagName(QBXmlEstimateList.EstimateRet.ToString()))
                {
                    // Once cancellation is pending, every remaining EstimateRet is skipped rather
                    // than the loop being left. Estimates already appended stay in the collection,
                    // so a cancelled run leaves a partial result.
                    if (!myWorker.CancellationPending)
                    {
                        myEstimation = new Estimate();
                        // t is the position of the current top-level line. It rises only after an
                        // EstimateLineRet has been fully read, so while that line's children are
                        // read it equals the index of the line's own entry in TxnLineID, which the
                        // DataExtRet branch below relies on.
                        int t = 0;
                        int u = 0;
                        int d = 0;
                        int e = 0;
                        foreach (XmlNode myEstimateNodeChilds in myEstimateNode.ChildNodes)
                        {
                            // Each test compares the element name with the QBXmlEstimateList
                            // member name from ToString(), using string.Equals, which is ordinal
                            // and case-sensitive. A child named "txnid" matches nothing and is
                            // dropped, and renaming an enum member changes which element a branch
                            // reads.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TxnID.ToString())) { myEstimation.TxnID = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TimeCreated.ToString())) { myEstimation.TimeCreated = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TimeModified.ToString())) { myEstimation.TimeModified = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.EditSequence.ToString())) { myEstimation.EditSequence = (myEstimateNodeChilds.InnerText); }
                            // Int32.Parse reads TxnNumber with the current culture. It throws
                            // FormatException on text that is not an integer and OverflowException
                            // beyond the Int32 range. Either exception leaves getEstimateDetails,
                            // so the estimate being built is not added while earlier ones remain.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TxnNumber.ToString())) { myEstimation.TxnNumber = (Int32.Parse(myEstimateNodeChilds.InnerText)); }
                            // For the customer reference both ListID and FullName are kept. For
                            // the class, template, terms, sales rep, sales tax item, currency,
                            // customer message and customer tax code references below, only
                            // FullName is read.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode myCustomerChilds in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myCustomerChilds.Name.Equals(QBXmlEstimateList.ListID.ToString())) { myEstimation.CustomerListId = (myCustomerChilds.InnerText); }
                                    if (myCustomerChilds.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.CustomerRefFullName = (myCustomerChilds.InnerText); }
                                }
                            }
                            // At this level ClassRef fills the estimate's ClassRefFullName; a
                            // ClassRef inside a line is handled by the line loop and goes to a
                            // line list instead, because each loop only sees its own element's
                            // direct children.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.ClassRef.ToString()))
                            {
                                foreach (XmlNode myClassRefNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myClassRefNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.ClassRefFullName = (myClassRefNode.InnerText); }
                                }
                            }

                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode myClassRefNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myClassRefNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.TemplateRefFullName = (myClassRefNode.InnerText); }
                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TxnDate.ToString()))
                            {

                                try
                                {

                                    DateTime txnDate = Convert.ToDateTime(myEstimateNodeChilds.InnerText);
                                    myEstimation.TxnDate = (txnDate.ToString("yyyy-MM-dd"));
                                }
                                catch
                                {

                                    myEstimation.TxnDate = (myEstimateNodeChilds.InnerText);
                                }
                                myEstimation.TxnDate = (myEstimateNodeChilds.InnerText);
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.RefNumber.ToString())) { myEstimation.RefNumber = (myEstimateNodeChilds.InnerText); }

                            // BillAddress fills ten structured fields: Addr1 to Addr5, City,
                            // State, PostalCode, Country and Note. BillAddressBlock below fills
                            // only its five Addr lines, into separate properties, so having both
                            // elements on one estimate keeps both sets rather than one overwriting
                            // the other.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.BillAddress.ToString()))
                            {
                                foreach (XmlNode myBillAddressNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr1.ToString())) { myEstimation.BillAddress1 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr2.ToString())) { myEstimation.BillAddress2 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr3.ToString())) { myEstimation.BillAddress3 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr4.ToString())) { myEstimation.BillAddress4 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr5.ToString())) { myEstimation.BillAddress5 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.City.ToString())) { myEstimation.BillCity = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.State.ToString())) { myEstimation.BillState = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.PostalCode.ToString())) { myEstimation.BillPostalCode = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Country.ToString())) { myEstimation.BillCountry = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Note.ToString())) { myEstimation.BillNote = (myBillAddressNode.InnerText); }

                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.BillAddressBlock.ToString()))
                            {
                                foreach (XmlNode myBillAddressNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr1.ToString())) { myEstimation.BillAddressBlock1 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr2.ToString())) { myEstimation.BillAddressBlock2 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr3.ToString())) { myEstimation.BillAddressBlock3 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr4.ToString())) { myEstimation.BillAddressBlock4 = (myBillAddressNode.InnerText); }
                                    if (myBillAddressNode.Name.Equals(QBXmlEstimateList.Addr5.ToString())) { myEstimation.BillAddressBlock5 = (myBillAddressNode.InnerText); }
                                }
                            }
                            // The shipping address is read like the billing one. ShipAddress
                            // supplies the ten structured fields and ShipAddressBlock the five
                            // formatted lines, each set into its own properties.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode myShipAddressNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr1.ToString())) { myEstimation.ShipAddress1 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr2.ToString())) { myEstimation.ShipAddress2 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr3.ToString())) { myEstimation.ShipAddress3 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr4.ToString())) { myEstimation.ShipAddress4 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr5.ToString())) { myEstimation.ShipAddress5 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.City.ToString())) { myEstimation.ShipAddressCity = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.State.ToString())) { myEstimation.ShipAddressState = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.PostalCode.ToString())) { myEstimation.ShipAddressPostalCode = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Country.ToString())) { myEstimation.ShipAddressCountry = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Note.ToString())) { myEstimation.ShipAddressNote = (myShipAddressNode.InnerText); }
                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.ShipAddressBlock.ToString()))
                            {
                                foreach (XmlNode myShipAddressNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr1.ToString())) { myEstimation.ShipAddressBlock1 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr2.ToString())) { myEstimation.ShipAddressBlock2 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr3.ToString())) { myEstimation.ShipAddressBlock3 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr4.ToString())) { myEstimation.ShipAddressBlock4 = (myShipAddressNode.InnerText); }
                                    if (myShipAddressNode.Name.Equals(QBXmlEstimateList.Addr5.ToString())) { myEstimation.ShipAddressBlock5 = (myShipAddressNode.InnerText); }
                                }
                            }
                            // IsActive and PONumber are stored as the element's text with no
                            // conversion, so any value the response carries is accepted here.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.IsActive.ToString())) { myEstimation.IsActive = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.PONumber.ToString())) { myEstimation.PONumber = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TermsRef.ToString()))
                            {
                                foreach (XmlNode myTermsRefNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myTermsRefNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.TermsRefFullName = (myTermsRefNode.InnerText); }
                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(myEstimateNodeChilds.InnerText);
                                    myEstimation.DueDate = (dueDate.ToString("yyyy-MM-dd"));
                                }
                                catch
                                {

                                    myEstimation.DueDate = (myEstimateNodeChilds.InnerText);
                                }
                                myEstimation.DueDate = (myEstimateNodeChilds.InnerText);
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode mySalesRefNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (mySalesRefNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.SalesRepRefFullName = (mySalesRefNode.InnerText); }
                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.FOB.ToString())) { myEstimation.FOB = (myEstimateNodeChilds.InnerText); }
                            // Estimate-level money values such as Subtotal, SalesTaxPercentage,
                            // SalesTaxTotal and TotalAmount are copied as text without parsing.
                            // Malformed numbers therefore raise no error here, unlike the
                            // line-level quantities and amounts, which are parsed with
                            // Convert.ToDecimal.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.Subtotal.ToString())) { myEstimation.SubTotal = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode mySalesTaxNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (mySalesTaxNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.ItemSalesTaxRefFullName = (mySalesTaxNode.InnerText); }
                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.SalesTaxPercentage.ToString())) { myEstimation.SalesTaxPercentage = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.SalesTaxTotal.ToString())) { myEstimation.SalesTaxTotal = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TotalAmount.ToString())) { myEstimation.TotalAmount = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode myCurrencyRefNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myCurrencyRefNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.CurrencyRefFullName = (myCurrencyRefNode.InnerText); }
                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.ExchangeRate.ToString())) { myEstimation.ExchangeRate = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.TotalAmountInHomeCurrency.ToString())) { myEstimation.TotalAmountInHomeCurrency = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.Memo.ToString())) { myEstimation.Memo = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode myCustomerMsgRefNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myCustomerMsgRefNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.CustomerMsgRefFullName = (myCustomerMsgRefNode.InnerText); }
                                }
                            }
                            // IsToBeEmailed and IsTaxIncluded are kept as text, whereas
                            // IsPrintItemInGroup on a line group is converted to a boolean further
                            // down.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.IsToBeEmailed.ToString())) { myEstimation.IsToBeEmailed = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.IsTaxIncluded.ToString())) { myEstimation.IsTaxIncluded = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode myCustomerSaleTaxRefNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myCustomerSaleTaxRefNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.CustomerSalesTaxCodeRefFullName = (myCustomerSaleTaxRefNode.InnerText); }
                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.Other.ToString())) { myEstimation.Other = (myEstimateNodeChilds.InnerText); }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.ExternalGUID.ToString())) { myEstimation.ExternalGIUD = (myEstimateNodeChilds.InnerText); }
                            // The ID, date and reference number inside a LinkedTxn go to the
                            // LinkedTxn fields, and its type, link type and amount to TxnType,
                            // LinkType and Amount, which only a LinkedTxn fills. When an estimate
                            // has several LinkedTxn elements, the last one read wins.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode myLinkedTxnNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (myLinkedTxnNode.Name.Equals(QBXmlEstimateList.TxnID.ToString())) { myEstimation.LinkedTxnID = (myLinkedTxnNode.InnerText); }
                                    if (myLinkedTxnNode.Name.Equals(QBXmlEstimateList.TxnType.ToString())) { myEstimation.TxnType = (myLinkedTxnNode.InnerText); }
                                    if (myLinkedTxnNode.Name.Equals(QBXmlEstimateList.TxnDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime txnDate = Convert.ToDateTime(myLinkedTxnNode.InnerText);
                                            myEstimation.LinkedTxnDate = (txnDate.ToString("yyyy-MM-dd"));
                                        }
                                        catch
                                        {
                                            myEstimation.LinkedTxnDate = (myLinkedTxnNode.InnerText);
                                        }
                                        myEstimation.LinkedTxnDate = (myLinkedTxnNode.InnerText);

                                    }
                                    if (myLinkedTxnNode.Name.Equals(QBXmlEstimateList.RefNumber.ToString())) { myEstimation.LinkedTxnRefNumber = (myLinkedTxnNode.InnerText); }
                                    if (myLinkedTxnNode.Name.Equals(QBXmlEstimateList.LinkType.ToString())) { myEstimation.LinkType = (myLinkedTxnNode.InnerText); }
                                    if (myLinkedTxnNode.Name.Equals(QBXmlEstimateList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // A LinkedTxn Amount is parsed as a decimal with the
                                            // invariant culture, so "1234.50" yields 1234.50 on
                                            // any machine locale. Text that fails to convert is
                                            // swallowed and Amount keeps whatever an earlier
                                            // LinkedTxn set, or its initial value.
                                            myEstimation.Amount = (Convert.ToDecimal(myLinkedTxnNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch { }
                                    }
                                }
                            }
                            // Each top-level line adds at most one entry to each line list.
                            // checkNullEntries runs first and adds null to the lists whose element
                            // this line lacks. When every element occurs at most once per line,
                            // the nth entry of EstLineRate, EstLineAmount and the other line lists
                            // all belong to the nth line. For example, a first line with Rate 5
                            // and a second without Rate give EstLineRate = [5, null].
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.EstimateLineRet.ToString()))
                            {

                                checkNullEntries(myEstimateNodeChilds, ref myEstimation);

                                foreach (XmlNode innerChildNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.TxnLineID.ToString())) { myEstimation.TxnLineID.Add(innerChildNode.InnerText); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode itemRefChildNode in innerChildNode.ChildNodes)
                                        {
                                            if (itemRefChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstLineItemRefFullName.Add(itemRefChildNode.InnerText); }
                                        }
                                    }
                                    // Desc on a line goes to EstLineDescription; the same element
                                    // name on a group or a line inside a group goes to
                                    // EstLineGroupDesc or EstGroupLineDescription, depending on
                                    // which loop reads it.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.Desc.ToString())) { myEstimation.EstLineDescription.Add(innerChildNode.InnerText); }
                                    // Convert.ToDecimal parses with the invariant culture; text it
                                    // cannot read throws.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.Quantity.ToString())) { myEstimation.EstLineQuantity.Add(Convert.ToDecimal(innerChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.UnitOfMeasure.ToString())) { myEstimation.EstLineUOM.Add(innerChildNode.InnerText); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.OverrideUOMSiteRef.ToString()))
                                    {
                                        foreach (XmlNode siteChildNode in innerChildNode.ChildNodes)
                                        {
                                            if (siteChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstLineOverrideUOMSetRefFullName.Add((siteChildNode.InnerText)); }
                                        }
                                    }

                                    // Rate is parsed like Quantity. An empty Rate element has
                                    // empty text, which Convert.ToDecimal rejects with a
                                    // FormatException that ends the whole call, so the estimate is
                                    // not added.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.Rate.ToString())) { myEstimation.EstLineRate.Add(Convert.ToDecimal(innerChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                    // ClassRef and Amount here are the line's own. Their values
                                    // land in EstLineClassRefFullName and EstLineAmount, separate
                                    // from the estimate-level ClassRefFullName and from
                                    // LinkedTxn's Amount, although the element names are the same.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode classNodeChild in innerChildNode.ChildNodes)
                                        {
                                            if (classNodeChild.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstLineClassRefFullName.Add((classNodeChild.InnerText)); }
                                        }
                                    }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.Amount.ToString())) { myEstimation.EstLineAmount.Add(Convert.ToDecimal(innerChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode siteChildNode in innerChildNode.ChildNodes)
                                        {
                                            if (siteChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstLineInventorySiteRefFullName.Add((siteChildNode.InnerText)); }
                                        }
                                    }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode siteChildNode in innerChildNode.ChildNodes)
                                        {
                                            if (siteChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                myEstimation.InventorySiteLocationRef.Add(siteChildNode.InnerText);
                                        }
                                    }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode siteChildNode in innerChildNode.ChildNodes)
                                        {
                                            if (siteChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstLineSalesTaxCodeRefFullName.Add((siteChildNode.InnerText)); }
                                        }
                                    }
                                    // MarkupRate and MarkupRatePercent each go to their own list
                                    // as decimals. A line lacking either element gets null for it
                                    // through checkNullEntries, so both lists keep one entry per
                                    // line.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.MarkupRate.ToString())) { myEstimation.EstLineMarkUpRate.Add(Convert.ToDecimal(innerChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.MarkupRatePercent.ToString())) { myEstimation.EstLineMarkUpRatePercent.Add(Convert.ToDecimal(innerChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.Other1.ToString())) { myEstimation.EstLineOther1.Add(innerChildNode.InnerText); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.Other2.ToString()))
                                    {

                                        // Other2 text longer than 29 characters is cut to its
                                        // first 29 and then trimmed at both ends. A 40-character
                                        // value therefore keeps at most 29 characters, fewer if
                                        // the cut leaves spaces at either end. Text of 29
                                        // characters or fewer is stored unchanged and untrimmed.
                                        if (innerChildNode.InnerText.Length > 29)
                                            myEstimation.EstLineOther2.Add(innerChildNode.InnerText.Remove(29, innerChildNode.InnerText.Length - 29).Trim());
                                        else
                                            myEstimation.EstLineOther2.Add(innerChildNode.InnerText);

                                    }
                                    // A line's DataExtRet is stored with "|" and the line's
                                    // TxnLineID appended. For example, name "Color" and value
                                    // "Red" on a line whose TxnLineID is "1A-2" become
                                    // "Color|1A-2" and "Red|1A-2". A null-padded ID adds nothing
                                    // after the bar. The value is stored only when the name is
                                    // non-empty, and an empty value adds no entry.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.DataExtRet.ToString()))
                                    {
                                        if (!String.IsNullOrEmpty(innerChildNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            myEstimation.DataExtName.Add(innerChildNode.SelectSingleNode("./DataExtName").InnerText + "|" + myEstimation.TxnLineID[t]);
                                            if (!String.IsNullOrEmpty(innerChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                myEstimation.DataExtValue.Add(innerChildNode.SelectSingleNode("./DataExtValue").InnerText + "|" + myEstimation.TxnLineID[t]);
                                            }
                                        }
                                        e = e + 1;
                                    }

                                }
                                // Incremented after the line's children are read, not before,
                                // which keeps t pointing at this line's TxnLineID entry during the
                                // loop above.
                                t++;
                            }
                            // A line group feeds three sets of lists. Values on the group itself
                            // go to the EstLineGroup lists, values of each line inside it go to
                            // the EstGroupLine lists, and extension data goes to DataExtName and
                            // DataExtValue. Group-level fields are not padded when the group lacks
                            // them; the only group-level padding is added per inner line after the
                            // first.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.EstimateLineGroupRet.ToString()))
                            {
                                // q counts the EstimateLineRet elements met so far inside this
                                // group. It restarts at zero for every group, so the first inner
                                // line of each group is treated differently from the rest.
                                int q = 0;

                                foreach (XmlNode innerChildNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.TxnLineID.ToString())) { myEstimation.EstLineGroupTxnLineID.Add(innerChildNode.InnerText); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode itemRefChildNode in innerChildNode.ChildNodes)
                                        {
                                            if (itemRefChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstLineGroupItemRefFullName.Add(itemRefChildNode.InnerText); }
                                        }
                                    }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.Desc.ToString())) { myEstimation.EstLineGroupDesc.Add(innerChildNode.InnerText); }
                                    // A group Quantity is parsed as an invariant-culture decimal.
                                    // Non-numeric or empty text throws and ends the call, as with
                                    // line quantities.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.Quantity.ToString())) { myEstimation.EstLineGroupQuantity.Add(Convert.ToDecimal(innerChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.UnitOfMeasure.ToString())) { myEstimation.EstLineGroupUOM.Add(innerChildNode.InnerText); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.OverrideUOMSiteRef.ToString()))
                                    {
                                        foreach (XmlNode siteChildNode in innerChildNode.ChildNodes)
                                        {
                                            if (siteChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstLineGroupOverrideUOMSiteRefFullName.Add((siteChildNode.InnerText)); }
                                        }
                                    }

                                    // Convert.ToBoolean accepts "true" or "false" in any letter
                                    // case, trimmed of surrounding whitespace. Any other text
                                    // throws a FormatException that ends the whole call.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.IsPrintItemInGroup.ToString())) { myEstimation.EstLineGroupIsPrintItemInGroup.Add(Convert.ToBoolean(innerChildNode.InnerText)); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.TotalAmount.ToString())) { myEstimation.EstLineGroupTotalAmount.Add(Convert.ToDecimal(innerChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.DataExtRet.ToString()))
                                    {
                                        if (!String.IsNullOrEmpty(innerChildNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // A DataExtRet directly on the group is suffixed with
                                            // the group's own TxnLineID, found again with a
                                            // direct-child lookup. For a group whose TxnLineID is
                                            // "G-7", name "Color" becomes "Color|G-7".
                                            myEstimation.DataExtName.Add(innerChildNode.SelectSingleNode("./DataExtName").InnerText + "|" + myEstimateNodeChilds.SelectSingleNode("./" + QBXmlEstimateList.TxnLineID.ToString()).InnerText);
                                            if (!String.IsNullOrEmpty(innerChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                myEstimation.DataExtValue.Add(innerChildNode.SelectSingleNode("./DataExtValue").InnerText + "|" + myEstimateNodeChilds.SelectSingleNode("./" + QBXmlEstimateList.TxnLineID.ToString()).InnerText);
                                            }
                                        }
                                        e = e + 1;
                                    }
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.EstimateLineRet.ToString()))
                                    {
                                        // For the second and later lines of the group,
                                        // checkGroupNullEntries adds one null to every group-level
                                        // list. Take a group with TxnLineID "G-7" and three inner
                                        // lines, whose own fields come before those lines.
                                        // EstLineGroupTxnLineID then holds G-7, null, null beside
                                        // the three entries that the lines give
                                        // EstGroupLineTxnLineID, so group data sits at the
                                        // position of the group's first line.
                                        if (q != 0)
                                        {

                                            checkGroupNullEntries(innerChildNode, ref myEstimation);
                                        }
                                        q = q + 1;
                                        // Pads the group-line lists for elements this inner line
                                        // lacks, as checkNullEntries does for top-level lines, so
                                        // the EstGroupLine lists grow by one entry per inner line.
                                        checkGroupLineNullEntries(innerChildNode, ref myEstimation);

                                        foreach (XmlNode groupChildNode in innerChildNode.ChildNodes)
                                        {
                                            // Inner lines are read into the EstGroupLine lists
                                            // with the same element names as top-level lines,
                                            // except that InventorySiteLocationRef is not read
                                            // here.
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.TxnLineID.ToString())) { myEstimation.EstGroupLineTxnLineID.Add(groupChildNode.InnerText); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode itemRefChildNode in groupChildNode.ChildNodes)
                                                {
                                                    if (itemRefChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstGroupLineItemRefFullName.Add(itemRefChildNode.InnerText); }
                                                }
                                            }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.Desc.ToString())) { myEstimation.EstGroupLineDescription.Add(groupChildNode.InnerText); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.Quantity.ToString())) { myEstimation.EstGroupLineQuantity.Add(Convert.ToDecimal(groupChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.UnitOfMeasure.ToString())) { myEstimation.EstGroupLineUOM.Add(groupChildNode.InnerText); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.OverrideUOMSiteRef.ToString()))
                                            {
                                                foreach (XmlNode siteChildNode in groupChildNode.ChildNodes)
                                                {
                                                    if (siteChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstGroupLineOverrideUOMSetRefFullName.Add((siteChildNode.InnerText)); }
                                                }
                                            }

                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.Rate.ToString())) { myEstimation.EstGroupLineRate.Add(Convert.ToDecimal(groupChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode classNodeChild in groupChildNode.ChildNodes)
                                                {
                                                    if (classNodeChild.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstGroupLineClassRefFullName.Add((classNodeChild.InnerText)); }
                                                }
                                            }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.Amount.ToString())) { myEstimation.EstGroupLineAmount.Add(Convert.ToDecimal(groupChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.InventorySiteRef.ToString()))
                                            {
                                                foreach (XmlNode siteChildNode in groupChildNode.ChildNodes)
                                                {
                                                    if (siteChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstGroupLineInventorySiteRefFullName.Add((siteChildNode.InnerText)); }
                                                }
                                            }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode siteChildNode in groupChildNode.ChildNodes)
                                                {
                                                    if (siteChildNode.Name.Equals(QBXmlEstimateList.FullName.ToString())) { myEstimation.EstGroupLineSalesTaxCodeRefFullName.Add((siteChildNode.InnerText)); }
                                                }
                                            }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.MarkupRate.ToString())) { myEstimation.EstGroupLineMarkUpRate.Add(Convert.ToDecimal(groupChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.MarkupRatePercent.ToString())) { myEstimation.EstGroupLineMarkUpRatePercent.Add(Convert.ToDecimal(groupChildNode.InnerText, CultureInfo.InvariantCulture)); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.Other1.ToString())) { myEstimation.EstGroupLineOther1.Add(groupChildNode.InnerText); }
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.Other2.ToString()))
                                            {

                                                // Same 29-character cut and trim as for top-level
                                                // lines, applied to EstGroupLineOther2.
                                                if (groupChildNode.InnerText.Length > 29)
                                                    myEstimation.EstGroupLineOther2.Add(groupChildNode.InnerText.Remove(29, groupChildNode.InnerText.Length - 29).Trim());
                                                else
                                                    myEstimation.EstGroupLineOther2.Add(groupChildNode.InnerText);

                                            }
                                            // A DataExtRet inside a group line is stored with no
                                            // "|" suffix, unlike those on top-level lines and on
                                            // the group itself, so these entries carry no line ID
                                            // in their text.
                                            if (groupChildNode.Name.Equals(QBXmlEstimateList.DataExtRet.ToString()))
                                            {
                                                if (!String.IsNullOrEmpty(groupChildNode.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    myEstimation.DataExtName.Add(groupChildNode.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!String.IsNullOrEmpty(groupChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        myEstimation.DataExtValue.Add(groupChildNode.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                }
                                                e = e + 1;
                                            }
                                        }
                                        d++;
                                    }
                                }
                                u++;
                            }
                            // A DataExtRet directly under EstimateRet is also stored without a
                            // suffix. Entries from the estimate, its lines, its groups and the
                            // lines inside groups, together with the null padding, all go into the
                            // same two lists in the order they are met.
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.DataExtRet.ToString()))
                            {
                                if (!String.IsNullOrEmpty(myEstimateNodeChilds.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    myEstimation.DataExtName.Add(myEstimateNodeChilds.SelectSingleNode("./DataExtName").InnerText);
                                    if (!String.IsNullOrEmpty(myEstimateNodeChilds.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        myEstimation.DataExtValue.Add(myEstimateNodeChilds.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                e = e + 1;
                            }
                        }
                        // Appended only after every child has been read, so an exception from any
                        // child leaves this estimate out of the collection.
                        this.Add(myEstimation);
                    }
                }
                // Clears the parsed document once all estimates have been read. The Estimate
                // objects hold strings and numbers taken from it, so they do not depend on the
                // document afterwards.
                outputXMLDoc.RemoveAll();
            }
        }

        /// <summary>
        /// Adds one null to each of the eight group-level lists and to DataExtName and
        /// DataExtValue, whatever the node holds. getEstimateDetails calls it for every inner line
        /// of a group after the first. As a result, the group-level lists advance by one entry per
        /// inner line, in step with the EstGroupLine lists.
        /// </summary>
        private void checkGroupNullEntries(XmlNode childNode, ref Estimate esimate)
        {
            esimate.EstLineGroupTxnLineID.Add(null);
            esimate.EstLineGroupItemRefFullName.Add(null);
            esimate.EstLineGroupDesc.Add(null);
            esimate.EstLineGroupQuantity.Add(null);
            esimate.EstLineGroupUOM.Add(null);
            esimate.EstLineGroupOverrideUOMSiteRefFullName.Add(null);
            esimate.EstLineGroupIsPrintItemInGroup.Add(null);
            esimate.EstLineGroupTotalAmount.Add(null);
            esimate.DataExtName.Add(null);
            esimate.DataExtValue.Add(null);
        }

        /// <summary>
        /// Before an inner group line is read, adds null to each group-line list whose element is
        /// not a direct child of that line. A line with Desc and Amount but no Rate thus gets a
        /// null in EstGroupLineRate here, and the reading loop then adds its Desc and Amount.
        /// Presence alone counts: an element with empty text is not padded and is read as it
        /// stands.
        /// </summary>
        private void checkGroupLineNullEntries(XmlNode childNode, ref Estimate esimate)
        {
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.TxnLineID.ToString()) == null)
            {
                esimate.EstGroupLineTxnLineID.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.ItemRef.ToString()) == null)
            {
                esimate.EstGroupLineItemRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.Desc.ToString()) == null)
            {
                esimate.EstGroupLineDescription.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.Quantity.ToString()) == null)
            {
                esimate.EstGroupLineQuantity.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.UnitOfMeasure.ToString()) == null)
            {
                esimate.EstGroupLineUOM.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.OverrideUOMSiteRef.ToString()) == null)
            {
                esimate.EstGroupLineOverrideUOMSetRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.Rate.ToString()) == null)
            {
                esimate.EstGroupLineRate.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.ClassRef.ToString()) == null)
            {
                esimate.EstGroupLineClassRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.Amount.ToString()) == null)
            {
                esimate.EstGroupLineAmount.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.InventorySiteRef.ToString()) == null)
            {
                esimate.EstGroupLineInventorySiteRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.SalesTaxCodeRef.ToString()) == null)
            {
                esimate.EstGroupLineSalesTaxCodeRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.MarkupRate.ToString()) == null)
            {
                esimate.EstGroupLineMarkUpRate.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.MarkupRatePercent.ToString()) == null)
            {
                esimate.EstGroupLineMarkUpRatePercent.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.Other1.ToString()) == null)
            {
                esimate.EstGroupLineOther1.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.Other2.ToString()) == null)
            {
                esimate.EstGroupLineOther2.Add(null);
            }
            // Without a DataExtRet, one null goes to both DataExtName and DataExtValue. With one,
            // the reading loop adds a name only when it is non-empty, so these two lists are not
            // padded to one entry per line the way the others are.
            if (childNode.SelectSingleNode("./" + QBXmlEstimateList.DataExtRet.ToString()) == null)
            {
                esimate.DataExtName.Add(null);
                esimate.DataExtValue.Add(null);
            }
        }

        /// <summary>
        /// Pads the top-level line lists before a line is read, over sixteen list fields plus the
        /// DataExt pair. Each SelectSingleNode("./Name") looks only at direct children, so an
        /// element nested deeper does not count as present. Unlike checkGroupLineNullEntries, this
        /// method also covers InventorySiteLocationRef, which only top-level lines read.
        /// </summary>
        private void checkNullEntries(XmlNode node, ref Estimate esimate)
        {
            if (node.SelectSingleNode("./" + QBXmlEstimateList.TxnLineID.ToString()) == null)
            {
                esimate.TxnLineID.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.ItemRef.ToString()) == null)
            {
                esimate.EstLineItemRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.Desc.ToString()) == null)
            {
                esimate.EstLineDescription.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.Quantity.ToString()) == null)
            {
                esimate.EstLineQuantity.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.UnitOfMeasure.ToString()) == null)
            {
                esimate.EstLineUOM.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.OverrideUOMSiteRef.ToString()) == null)
            {
                esimate.EstLineOverrideUOMSetRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.Rate.ToString()) == null)
            {
                esimate.EstLineRate.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.ClassRef.ToString()) == null)
            {
                esimate.EstLineClassRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.Amount.ToString()) == null)
            {
                esimate.EstLineAmount.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.InventorySiteRef.ToString()) == null)
            {
                esimate.EstLineInventorySiteRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.InventorySiteLocationRef.ToString()) == null)
            {
                esimate.InventorySiteLocationRef.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.SalesTaxCodeRef.ToString()) == null)
            {
                esimate.EstLineSalesTaxCodeRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.MarkupRate.ToString()) == null)
            {
                esimate.EstLineMarkUpRate.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.MarkupRatePercent.ToString()) == null)
            {
                esimate.EstLineMarkUpRatePercent.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.Other1.ToString()) == null)
            {
                esimate.EstLineOther1.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.Other2.ToString()) == null)
            {
                esimate.EstLineOther2.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlEstimateList.DataExtRet.ToString()) == null)
            {
                esimate.DataExtName.Add(null);
                esimate.DataExtValue.Add(null);
            }
        }

        public Collection<Estimate> PopulateEstimateEntityFilter(string QBFileName, List<String> entityFilter)
        {
            string xml = string.Empty;
            string ErrForXmlFile = string.Empty;
            // Asks GetListFromQuickBookEntityFilter for an EstimateQueryRq response limited by
            // entityFilter. The text is then parsed and appended like every other response.
            xml = QBCommonUtilities.GetListFromQuickBookEntityFilter("EstimateQueryRq", QBFileName, entityFilter);
            getEstimateDetails(xml);

            // Returns this same collection, so the result also holds any estimates added by
            // earlier calls on the instance.
            return this;
        }
        //For Quick book API call.
        public Collection<Estimate> PopulateEstimateList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {

            string xml = string.Empty;
            // Passes the date range and entity filter to GetListFromQuickBook with the
            // EstimateQueryRq request name; how the dates bound the query is up to that helper.
            // The returned text goes through getEstimateDetails, so an empty response adds nothing
            // and malformed XML throws.
            xml = QBCommonUtilities.GetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            // Returning the collection itself means the caller's result and this instance share
            // one, growing, set of estimates.
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> PopulateEstimateList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {

            string xml = string.Empty;
            // The same request as the overload above, without an entity filter.
            xml = QBCommonUtilities.GetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }


        //For Quick book API call.
        public Collection<Estimate> ModifiedPopulateEstimateList(string QBFileName, System.DateTime FromDate, string ToDate, List<string> entityFilter)
        {

            string xml = string.Empty;
            // The ModifiedPopulateEstimateList overloads differ from the PopulateEstimateList ones
            // only in calling ModifiedGetListFromQuickBook. Here ToDate is a string, passed on
            // unchanged, so its accepted format is set by that helper.
            xml = QBCommonUtilities.ModifiedGetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }


        /// <summary>
        /// The same as the string ToDate overload above, but with ToDate as a DateTime and an
        /// entity filter.
        /// </summary>
        public Collection<Estimate> ModifiedPopulateEstimateList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, List<string> entityFilter)
        {

            string xml = string.Empty;
            xml = QBCommonUtilities.ModifiedGetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> ModifiedPopulateEstimateList(string QBFileName, DateTime FromDate, string ToDate)
        {

            string xml = string.Empty;
            // String ToDate without an entity filter; the text of ToDate reaches
            // ModifiedGetListFromQuickBook as given.
            xml = QBCommonUtilities.ModifiedGetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> ModifiedPopulateEstimateList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate)
        {

            string xml = string.Empty;
            // DateTime range without an entity filter, through the modified helper.
            xml = QBCommonUtilities.ModifiedGetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }


        //For Quick book API call.
        public Collection<Estimate> PopulateEstimateList(string QBFileName, string FromRefnum, string ToRefNum, List<string> entityFilter)
        {

            string xml = string.Empty;
            // Selects by the reference-number range FromRefnum to ToRefNum, passed as strings
            // together with the entity filter. The response is parsed into this collection like
            // the others.
            xml = QBCommonUtilities.GetListFromQuickBook("EstimateQueryRq", QBFileName, FromRefnum, ToRefNum, entityFilter);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> PopulateEstimateList(string QBFileName, string FromRefnum, string ToRefNum)
        {

            string xml = string.Empty;
            // Reference-number range only, with no entity filter.
            xml = QBCommonUtilities.GetListFromQuickBook("EstimateQueryRq", QBFileName, FromRefnum, ToRefNum);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> PopulateEstimateList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum, List<string> entityFilter)
        {

            string xml = string.Empty;
            // Combines a date range, a reference-number range and an entity filter in one
            // EstimateQueryRq request.
            xml = QBCommonUtilities.GetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate, FromRefNum, ToRefNum, entityFilter);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> PopulateEstimateList(string QBFileName)
        {

            string xml = string.Empty;
            // Passes only the file name, with no date, reference-number or entity arguments, so
            // the helper's own defaults decide which estimates come back.
            xml = QBCommonUtilities.GetListFromQuickBook("EstimateQueryRq", QBFileName);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> PopulateEstimateList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
        {

            string xml = string.Empty;
            // Date range plus reference-number range, without an entity filter.
            xml = QBCommonUtilities.GetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate, FromRefNum, ToRefNum);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> ModifiedPopulateEstimateList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum, List<string> entityFilter)
        {

            string xml = string.Empty;
            // Date range, reference-number range and entity filter, through
            // ModifiedGetListFromQuickBook.
            xml = QBCommonUtilities.ModifiedGetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate, FromRefNum, ToRefNum, entityFilter);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }

        //For Quick book API call.
        public Collection<Estimate> ModifiedPopulateEstimateList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
        {

            string xml = string.Empty;
            // Date range and reference-number range through ModifiedGetListFromQuickBook, without
            // an entity filter.
            xml = QBCommonUtilities.ModifiedGetListFromQuickBook("EstimateQueryRq", QBFileName, FromDate, ToDate, FromRefNum, ToRefNum);
            string ErrForXmlFile = string.Empty;
            getEstimateDetails(xml);
            return this;
        }



        /// <summary>
        /// Fetches estimates by reference-number range and returns, in document order, the
        /// TxnLineID of each top-level line and of each line group, with group IDs prefixed by
        /// "GroupTxnLineID_". IDs of lines nested inside a group are not listed, and no Estimate is
        /// added to this collection. For an estimate holding line L1, then group G1, then line L2,
        /// the list reads L1, GroupTxnLineID_G1, L2.
        /// </summary>
        public List<string> PopulateEstimateTxnIdAndGroupTxnIdInSequence(string QBFileName, string FromRefnum, string ToRefnum)
        {
            List<string> txnIdList = new List<string>();
            string xml = string.Empty;
            xml = QBCommonUtilities.GetListFromQuickBook("EstimateQueryRq", QBFileName, FromRefnum, ToRefnum);

            Estimate myEstimation;
            // Needs the TransactionImporter form to be open, as getEstimateDetails does, because
            // its worker's cancellation flag is read for each estimate.
            TransactionImporter.TransactionImporter objCurrent = (TransactionImporter.TransactionImporter)(System.Windows.Forms.Application.OpenForms["TransactionImporter"]);
            BackgroundWorker myWorker = objCurrent.backgroundWorkerQBItemLoader;

            XmlDocument outputXMLDoc = new XmlDocument();
            string ErrForXmlFile = string.Empty;

            string thisCulture = System.Globalization.RegionInfo.CurrentRegion.DisplayName;

            // An empty response returns an empty list and leaves XmlFileData unchanged.
            if (xml != String.Empty)
            {
                outputXMLDoc.LoadXml(xml);
                XmlFileData = xml;
                foreach (XmlNode myEstimateNode in outputXMLDoc.GetElementsByTagName(QBXmlEstimateList.EstimateRet.ToString()))
                {
                    // Once cancellation is pending, later estimates contribute no IDs, and the
                    // list returned holds only those gathered before.
                    if (!myWorker.CancellationPending)
                    {
                        myEstimation = new Estimate();

                        foreach (XmlNode myEstimateNodeChilds in myEstimateNode.ChildNodes)
                        {
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.EstimateLineRet.ToString()))
                            {
                                foreach (XmlNode innerChildNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    // Only direct children of an EstimateLineRet are examined, so
                                    // each top-level line adds its own TxnLineID text, unchanged,
                                    // at its place in the sequence.
                                    if (innerChildNode.Name.Equals(QBXmlEstimateList.TxnLineID.ToString()))
                                    {
                                        myEstimation.TxnID = (innerChildNode.InnerText);
                                        txnIdList.Add(myEstimation.TxnID);
                                    }
                                }
                            }
                            if (myEstimateNodeChilds.Name.Equals(QBXmlEstimateList.EstimateLineGroupRet.ToString()))
                            {
                                if (myEstimateNodeChilds.SelectSingleNode("./" + QBXmlEstimateList.ItemGroupRef.ToString()) == null)
                                {
                                    myEstimation.EstLineGroupItemRefFullName.Add(("")); }
                                if (myEstimateNodeChilds.SelectSingleNode("./" + QBXmlEstimateList.Desc.ToString()) == null)
                                {
                                    myEstimation.EstGroupLineDescription.Add(("")); }
                                if (myEstimateNodeChilds.SelectSingleNode("./" + QBXmlEstimateList.Quantity.ToString()) == null)
                                {
                                    myEstimation.EstGroupLineQuantity.Add(null); }
                                if (myEstimateNodeChilds.SelectSingleNode("./" + QBXmlEstimateList.UnitOfMeasure.ToString()) == null)
                                {
                                    myEstimation.EstGroupLineUOM.Add(("")); }
                                myEstimateNodeChilds.SelectSingleNode("./" + QBXmlEstimateList.IsPrintItemInGroup.ToString());

                                itemList = new QBItemDetails();
                                foreach (XmlNode innerChildNode in myEstimateNodeChilds.ChildNodes)
                                {
                                    if (innerChildNode.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        string GroupTxnLineIDFormatedString = "";
                                        // A group ID longer than 36 characters is cut to its first
                                        // 36 and trimmed before the prefix is added. A
                                        // 40-character ID thus becomes "GroupTxnLineID_" followed
                                        // by its first 36 characters, fewer if the cut leaves
                                        // spaces at either end.
                                        if (innerChildNode.InnerText.Length > 36)
                                            GroupTxnLineIDFormatedString = innerChildNode.InnerText.Remove(36, innerChildNode.InnerText.Length - 36).Trim();
                                        else
                                            GroupTxnLineIDFormatedString = innerChildNode.InnerText;
                                        txnIdList.Add("GroupTxnLineID_" + GroupTxnLineIDFormatedString);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // One string per top-level line and per line group of every estimate read, in the
            // order they occur across all estimates.
            return txnIdList;
        }

        /// <summary>
        /// Returns XmlFileData as last set: the text of the latest non-empty response parsed, or an
        /// empty string if none has been.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
    }
}
