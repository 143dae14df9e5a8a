/*
 * Fetches customer records from QuickBooks through QBCommonUtilities and turns the qbXML response
 * into one of two results: a list of distinct customer full names, or QBCustomerList objects
 * appended to this collection. Each query method first gets a response string and returns early
 * when it is null or empty. Otherwise it loads the string into an XmlDocument and walks every
 * CustomerRet element, copying child elements whose names exactly match QBXmlCustomerList member
 * names. Between customers, the loops poll the BackgroundWorker on the open TransactionImporter
 * form, so a pending cancel cuts the work short. The raw response is kept in XmlFileData, which
 * GetXmlFileData exposes after a populate call; GetAllCustomerList clears it before it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using TransactionImporter;

namespace Streams
{
    /// <summary>
    /// The <c>QBCustomerListCollection</c> class that holds a collection of individual
    /// <see cref="QBCustomerList"/> records.
    /// </summary>
    public class QBCustomerListCollection : Collection<QBCustomerList>
    {
        /// <summary>
        /// Returns the distinct FullName values of all customers, in the order each was first seen,
        /// and also passes that list to the CommonUtilities.CustomerListWithType setter. A null or
        /// empty response yields a new empty list and leaves the shared property untouched. Only a
        /// FullName that is a direct child of CustomerRet counts; FullName elements nested under
        /// ParentRef or other references are never reached here. Example: a response whose
        /// customers carry the names A, B, A gives the list [A, B].
        /// </summary>
        public List<string> GetAllCustomerList(string QBFileName)
        {
            // The helper sends a CustomerQueryRq for the given company file, and its result is
            // loaded as XML below. The check that follows treats null and empty text the same way,
            // as no data at all.
            string sRequestText = QBCommonUtilities.GetListFromQuickBook("CustomerQueryRq", QBFileName);
            // reslut serves only as the set of names already seen, for removing duplicates.
            // listType receives the same values in the same order and is the list that leaves the
            // method.
            List<string> reslut = new List<string>();
            List<string> listType = new List<string>();
            XmlDocument outputXmlDoc = new XmlDocument();
            // String == does not throw on null, so the order of the two tests does not matter.
            // Either case returns the empty listType without parsing and without publishing
            // anything.
            if (sRequestText == string.Empty || sRequestText == null)
            {
                return listType;
            }
            // LoadXml throws XmlException if the response is not well-formed XML. The exception
            // reaches the caller before any name is collected, before XmlFileData changes and
            // before the shared list is set.
            outputXmlDoc.LoadXml(sRequestText);
            // The response is held only while parsing. It is set back to null before the normal
            // return, so a GetXmlFileData call after this method completes reads null.
            XmlFileData = sRequestText;

            QBCustomerList qbCustomerList;
            //If Cancel button is clicked, Customer list is not set.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // GetElementsByTagName returns CustomerRet elements at any depth, in document order.
            // The worker used for cancellation is read from the TransactionImporter form just
            // above. If that form is not in Application.OpenForms, the indexer gives null and the
            // member access throws, so this method must run while that form is open.
            foreach (XmlNode outputNode in outputXmlDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlCustomerList.CustomerRet.ToString()))
            {
                // Once CancellationPending turns true, each remaining CustomerRet is skipped, but
                // the loop still runs to its end. The names gathered before the cancel are then
                // still published and returned as an ordinary list, not as null.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    qbCustomerList = new QBCustomerList();
                    foreach (XmlNode outputNode1 in outputNode.ChildNodes)
                    {
                        // String.Equals here is an ordinal, case-sensitive comparison with the
                        // enum member's name, so the element name must match it exactly, letter
                        // for letter.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                        {
                            // Contains scans the names kept so far. A repeated FullName fails this
                            // test, so it is dropped and the first occurrence keeps its position
                            // in both lists.
                            if (!reslut.Contains(outputNode1.InnerText))
                            {
                                // Recording the name in reslut before adding it to listType is
                                // what makes a later duplicate fail the Contains check above.
                                reslut.Add(outputNode1.InnerText);
                                var customerName = outputNode1.InnerText;
                                listType.Add(customerName);
                            }
                        }
                    }
                }
            }
            //Commonutilities data accessfrom multiple stas in other service
            DataProcessingBlocks.CommonUtilities.GetInstance().CustomerListWithType = listType;
            //so it is cleared
            sRequestText = null;
            // Clearing XmlFileData means a later GetXmlFileData call sees null instead of this
            // customer-name response, until a populate call stores a new one.
            XmlFileData = null;
            outputXmlDoc = null;

            // The returned list is the same object that was passed to the CustomerListWithType
            // setter just above.
            return listType;
        }

        /// <summary>
        /// Fills this collection with full customer records. FromDate is passed as a DateTime and
        /// ToDate as a string, and both go unchanged to the by-date query helpers. Records are
        /// appended and the method returns this, so two calls without clearing add every customer
        /// twice. It returns this unchanged on an empty response and returns null as soon as a
        /// cancel is seen.
        /// </summary>
        public Collection<QBCustomerList> PopulateCustomerList(string QBFileName, DateTime FromDate, string ToDate,bool inActiveFilter)
        {
            string sRequestText = string.Empty;
            // false selects GetListFromQuickBookByDate and true selects
            // GetListFromQuickBookByDateForInActiveFilter. Both receive the same request name,
            // company file and date bounds; only the helper differs.
            if (!inActiveFilter)
            {
                 sRequestText = QBCommonUtilities.GetListFromQuickBookByDate("CustomerQueryRq", QBFileName, FromDate, ToDate); 
            }
            else
            {
                 sRequestText = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("CustomerQueryRq", QBFileName, FromDate, ToDate); 
            }
            
          // The early return below hands back this as it stands, and it may already hold records
          // added by earlier calls on the same instance.
          XmlDocument outputXmlDoc = new XmlDocument();
          // On a null or empty response nothing is parsed and XmlFileData is not touched, so
          // GetXmlFileData still returns whatever an earlier call stored.
          if (sRequestText == string.Empty || sRequestText == null)
          {
              return this;
          }
          // A malformed response makes LoadXml throw before XmlFileData is updated or any record
          // is added to the collection.
          outputXmlDoc.LoadXml(sRequestText);
          // Unlike in GetAllCustomerList, this response is kept after the method returns. It stays
          // readable through GetXmlFileData until the next successful load replaces it.
          XmlFileData = sRequestText;

            //Added for DataExt member name and value for Customer.
            int i = 0;

            // The counter i, declared above, is the slot index for DataExtRet entries within one
            // customer. It is reset for every CustomerRet, so each customer's custom fields start
            // at slot 0.
            QBCustomerList qbCustomerList;
            //If Cancel button is clicked, Customer list is not set.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Each CustomerRet yields at most one QBCustomerList. The worker captured above must
            // come from an open TransactionImporter form; otherwise reading it throws before the
            // loop starts.
            foreach (XmlNode outputNode in outputXmlDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlCustomerList.CustomerRet.ToString()))
            {
                //Added for DataExt member name and value for Customer.
                i = 0;
                // A pending cancel returns null at once. Customers added in earlier iterations
                // remain in this collection, so the object itself still holds a partial list even
                // though the call returned null.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    // A fresh record is built for each customer. Any property with no matching
                    // child element keeps whatever default QBCustomerList gives it.
                    qbCustomerList = new QBCustomerList();
                    // Every child is tested against every if in turn, not against an else-if
                    // chain. A child matching no known name is ignored, and if the same element
                    // appears twice, the later one overwrites the earlier value.
                    foreach (XmlNode outputNode1 in outputNode.ChildNodes)
                    {
                        // Element names come from the QBXmlCustomerList member names via ToString
                        // and are compared ordinally and case-sensitively against XmlNode.Name.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ListID.ToString()))
                        {
                            qbCustomerList.ListId = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Name.ToString()))
                        {
                            qbCustomerList.Name = outputNode1.InnerText;
                        }
                        // This matches only a FullName that is a direct child of CustomerRet.
                        // FullName inside ParentRef or the other reference elements is handled by
                        // those branches further down.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                        {
                            qbCustomerList.FullName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CompanyName.ToString()))
                        {
                            // The CompanyName element is stored in the property spelled
                            // ComapanyName.
                            qbCustomerList.ComapanyName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Contact.ToString()))
                        {
                            qbCustomerList.Contact = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Phone.ToString()))
                        {
                            qbCustomerList.Phone = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.IsActive.ToString()))
                        {
                            // IsActive is kept as the raw element text and is not converted to a
                            // bool.
                            qbCustomerList.CustomerIsActive = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Sublevel.ToString()))
                        {
                            // Sublevel is copied as text and is not parsed into a number.
                            qbCustomerList.Sublevel = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Salutation.ToString()))
                        {
                            qbCustomerList.Salutation = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FirstName.ToString()))
                        {
                            qbCustomerList.FirstName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.MiddleName.ToString()))
                        {
                            qbCustomerList.MiddleName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.LastName.ToString()))
                        {
                            qbCustomerList.LastName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Balance.ToString()))
                        {
                            // Balance and TotalBalance stay as strings exactly as they appear in
                            // the response. No numeric parsing or culture handling happens here.
                            qbCustomerList.Balance = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.TotalBalance.ToString()))
                        {
                            qbCustomerList.TotalBalance = outputNode1.InnerText;
                        }
                        // CreditCardInfo is a container. Its own child elements are scanned and
                        // copied, while its combined InnerText is not stored anywhere.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardInfo.ToString()))
                        {

                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardNumber.ToString()))
                                {
                                    qbCustomerList.CreditCardNumber = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ExpirationMonth.ToString()))
                                {
                                    // int.Parse uses the current culture. It throws
                                    // FormatException on non-numeric text and OverflowException on
                                    // out-of-range values, and either exception leaves the loop
                                    // and the method. Customers added earlier stay in the
                                    // collection, and this customer is not added. Example: "7"
                                    // gives 7, and "07" also gives 7.
                                    qbCustomerList.ExpirationMonth = int.Parse(outputNode2.InnerText.ToString());
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ExpirationYear.ToString()))
                                {
                                    // The year follows the same parsing rule as the month, so an
                                    // ExpirationYear element that is present but empty throws
                                    // FormatException.
                                    qbCustomerList.ExpirationYear = int.Parse(outputNode2.InnerText.ToString());
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.NameOnCard.ToString()))
                                {
                                    qbCustomerList.NameOnCard = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardAddress.ToString()))
                                {
                                    qbCustomerList.CreditCardAddress = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardPostalCode.ToString()))
                                {
                                    qbCustomerList.CreditCardPostalCode = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobStatus.ToString()))
                        {
                            qbCustomerList.JobStatus = outputNode1.InnerText;
                        }
                        // The job status and job dates are copied as raw text. The dates are not
                        // parsed into DateTime, so their format is whatever the response uses.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobStartDate.ToString()))
                        {
                            qbCustomerList.JobStartDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobProjectedEndDate.ToString()))
                        {
                            qbCustomerList.JobProjectedEndDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobEndDate.ToString()))
                        {
                            qbCustomerList.JobEndDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Notes.ToString()))
                        {
                            qbCustomerList.Notes = outputNode1.InnerText;
                        }
                        // Reference elements such as ParentRef carry their own children. Only the
                        // nested FullName is kept, so any other child of the reference is not
                        // read.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ParentRef.ToString()))
                        {

                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.ParentRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        // This follows the ParentRef pattern: the FullName child of the reference
                        // becomes CustomerTypeRefFullName.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CustomerTypeRef.ToString()))
                        {

                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {

                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.CustomerTypeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.TermsRef.ToString()))
                        {

                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.TermsRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.SalesRepRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.SalesRepRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.SalesTaxCodeRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.SalesTaxCodeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        // ItemSalesTaxRef, like the other references, contributes only its
                        // FullName, here stored in ItemSalesTaxRefFullName.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ItemSalesTaxRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.ItemSalesTaxRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobTypeRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.JobTypeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PriceLevelRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.PriceLevelRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        // Only the currency reference's FullName is kept, in CurrencyRefFullName.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CurrencyRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.CurrencyRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        // BillAddress children mostly map to Bill-prefixed properties. The
                        // exceptions are Addr3, which goes to AddressLine3, and City, State,
                        // PostalCode, Country and Note, which go to unprefixed properties.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.BillAddress.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr1.ToString()))
                                {
                                    qbCustomerList.BillAddr1 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr2.ToString()))
                                {
                                    qbCustomerList.BillAddr2 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr3.ToString()))
                                {
                                    // Addr3 of the billing address is stored in AddressLine3
                                    // rather than in a BillAddr property.
                                    qbCustomerList.AddressLine3 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr4.ToString()))
                                {
                                    qbCustomerList.BillAddr4 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr5.ToString()))
                                {
                                    qbCustomerList.BillAddr5 = outputNode2.InnerText;
                                }

                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.City.ToString()))
                                {
                                    qbCustomerList.City = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.State.ToString()))
                                {
                                    qbCustomerList.State = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PostalCode.ToString()))
                                {
                                    qbCustomerList.PostalCode = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Country.ToString()))
                                {
                                    qbCustomerList.Country = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Note.ToString()))
                                {
                                    qbCustomerList.Note = outputNode2.InnerText;
                                }

                            }
                        }
                        // ShipAddress reuses the child names of BillAddress, so the enclosing
                        // element decides where a value lands. Example: a ShipAddress whose City
                        // child holds X sets ShipCity to X and leaves City alone.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ShipAddress.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr1.ToString()))
                                {
                                    qbCustomerList.ShipAddr1 = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr2.ToString()))
                                {
                                    qbCustomerList.ShipAddr2 = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr3.ToString()))
                                {
                                    qbCustomerList.ShipAddr3 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr4.ToString()))
                                {
                                    qbCustomerList.ShipAddr4 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr5.ToString()))
                                {
                                    qbCustomerList.ShipAddr5 = outputNode2.InnerText;
                                }

                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.City.ToString()))
                                {
                                    qbCustomerList.ShipCity = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.State.ToString()))
                                {
                                    qbCustomerList.ShipState = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PostalCode.ToString()))
                                {
                                    qbCustomerList.ShipPostalCode = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Country.ToString()))
                                {
                                    qbCustomerList.ShipCountry = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Note.ToString()))
                                {
                                    qbCustomerList.ShipNote = outputNode2.InnerText;
                                }

                            }
                        }
                        // AltPhone through CreditLimit are simple text children of CustomerRet and
                        // are copied without conversion; CreditLimit stays a string.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AltPhone.ToString()))
                        {
                            qbCustomerList.AltPhone = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Fax.ToString()))
                        {
                            qbCustomerList.Fax = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Email.ToString()))
                        {
                            qbCustomerList.Email = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AltContact.ToString()))
                        {
                            qbCustomerList.AltContact = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ResaleNumber.ToString()))
                        {
                            qbCustomerList.ResaleNumber = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AccountNumber.ToString()))
                        {
                            qbCustomerList.AccountNumber = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditLimit.ToString()))
                        {
                            qbCustomerList.CreditLimit = outputNode1.InnerText;
                        }
                        // Only the preferred payment method's FullName is kept, in
                        // PreferredPaymentMethodRefFullName.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PreferredPaymentMethodRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.PreferredPaymentMethodRefFullName = outputNode2.InnerText;
                                }
                            }
                        }

                        #region "DataExt"

                        //Added for DataExt member name and value for Customer.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.DataExtRet.ToString()))
                        {
                            // DataExtName is found with the relative XPath ./DataExtName.
                            // SelectSingleNode returns null when no such child exists, and reading
                            // InnerText then throws. Each DataExtRet is therefore expected to
                            // carry both a DataExtName and a DataExtValue child.
                            if (!string.IsNullOrEmpty(outputNode1.SelectSingleNode("./DataExtName").InnerText))
                            {
                                // The name goes to slot i of DataExtName. Its value, if non-empty,
                                // goes to the same slot of DataExtValue, so the two stay paired by
                                // index.
                                qbCustomerList.DataExtName[i] = outputNode1.SelectSingleNode("./DataExtName").InnerText;
                                // An empty DataExtValue leaves that slot of DataExtValue as it
                                // was, while the name slot is still filled.
                                if (!string.IsNullOrEmpty(outputNode1.SelectSingleNode("./DataExtValue").InnerText))
                                {
                                    qbCustomerList.DataExtValue[i] = outputNode1.SelectSingleNode("./DataExtValue").InnerText;
                                }
                            }
                            // i advances for every DataExtRet, even one with an empty name, so
                            // each slot tracks the element's position. Example: three DataExtRet
                            // elements named A, empty and C fill slots 0 and 2 and leave slot 1
                            // untouched.
                            i++;
                        }
                        #endregion

                    }
                    // The record is added only after all its children are scanned. Cancellation is
                    // checked only between customers, so a cancel never leaves a half-filled
                    // record in the collection.
                    this.Add(qbCustomerList);

                }
                else
                {
                    //If Cancel is clicked in Progress screen, return null to avoid pushing not complete customer collection.//1
                    return null;
                }
                


            } //end of for each xmlNode
            // This is reached when the loop finishes without a cancel. The returned object is this
            // collection itself, including any records from earlier calls.
            return this;
        }

        /// <summary>
        /// Fills this collection with customers without any date bound. inActiveFilter chooses
        /// GetListFromQuickBookForInactive over GetListFromQuickBook. The rules match the date
        /// overloads: records are appended to this, this is returned on an empty response or on
        /// completion, and null is returned on a cancel.
        /// </summary>
        public Collection<QBCustomerList> PopulateCustomerList(string QBFileName,bool inActiveFilter)
        {
            string sRequestText = string.Empty;
            // With inActiveFilter false, the plain list query is sent; true selects
            // GetListFromQuickBookForInactive. Neither call passes dates, so whatever customer
            // list the helper returns is parsed in full.
            if (!inActiveFilter)
            {
                 sRequestText = QBCommonUtilities.GetListFromQuickBook("CustomerQueryRq", QBFileName);
            }
            else
            {
                 sRequestText = QBCommonUtilities.GetListFromQuickBookForInactive("CustomerQueryRq", QBFileName);
            }
            XmlDocument outputXmlDoc = new XmlDocument();
            // No response text means nothing to parse. The collection is returned with whatever it
            // already holds, and XmlFileData keeps its earlier value.
            if (sRequestText == string.Empty || sRequestText == null)
            {
                return this;
            }
            // An XmlException from LoadXml leaves both XmlFileData and the collection as they were
            // before this call.
            outputXmlDoc.LoadXml(sRequestText);
            // The response is stored before the loop, so even a call that ends in a cancel leaves
            // it readable through GetXmlFileData.
            XmlFileData = sRequestText;
            //Added for DataExt member name and value for Customer.
            int i = 0;

            // The DataExt slot counter i, declared above, is zeroed at the top of every customer
            // iteration. Custom fields are therefore numbered per customer, not across the whole
            // response.
            QBCustomerList qbCustomerList;
            //If Cancel button is clicked, Customer list is not set.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Customers are processed in document order, so the collection order follows the
            // response order, appended after any earlier entries.
            foreach (XmlNode outputNode in outputXmlDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlCustomerList.CustomerRet.ToString()))
            {
                //Added for DataExt member name and value for Customer.
                i = 0;
                // Cancellation is polled once per CustomerRet, before any of its children are
                // read, so the work on a single record is never interrupted.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    qbCustomerList = new QBCustomerList();
                    foreach (XmlNode outputNode1 in outputNode.ChildNodes)
                    {
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ListID.ToString()))
                        {
                            qbCustomerList.ListId = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Name.ToString()))
                        {
                            qbCustomerList.Name = outputNode1.InnerText;
                        }
                        // A FullName element is accepted here only when it sits directly under
                        // CustomerRet. The loop over outputNode.ChildNodes never descends into
                        // reference elements.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                        {
                            qbCustomerList.FullName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CompanyName.ToString()))
                        {
                            qbCustomerList.ComapanyName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Contact.ToString()))
                        {
                            qbCustomerList.Contact = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Phone.ToString()))
                        {
                            qbCustomerList.Phone = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.IsActive.ToString()))
                        {
                            // CustomerIsActive receives the literal element text, so callers
                            // compare strings rather than booleans.
                            qbCustomerList.CustomerIsActive = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Sublevel.ToString()))
                        {
                            qbCustomerList.Sublevel = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Salutation.ToString()))
                        {
                            qbCustomerList.Salutation = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FirstName.ToString()))
                        {
                            qbCustomerList.FirstName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.MiddleName.ToString()))
                        {
                            qbCustomerList.MiddleName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.LastName.ToString()))
                        {
                            qbCustomerList.LastName = outputNode1.InnerText;
                        }
                        // Money fields stay in the text form they arrive in.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Balance.ToString()))
                        {
                            qbCustomerList.Balance = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.TotalBalance.ToString()))
                        {
                            qbCustomerList.TotalBalance = outputNode1.InnerText;
                        }
                        // The children of CreditCardInfo are scanned in a nested loop; the
                        // container element contributes nothing but its children.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardInfo.ToString()))
                        {

                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardNumber.ToString()))
                                {
                                    qbCustomerList.CreditCardNumber = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ExpirationMonth.ToString()))
                                {
                                    // Example: an ExpirationMonth of "12" stores 12. Text such as
                                    // "Dec" or an empty element throws FormatException out of the
                                    // whole method; earlier customers stay in the collection and
                                    // this one is not added.
                                    qbCustomerList.ExpirationMonth = int.Parse(outputNode2.InnerText.ToString());
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ExpirationYear.ToString()))
                                {
                                    // The year is parsed the same way, so an ExpirationYear that
                                    // is present but empty throws.
                                    qbCustomerList.ExpirationYear = int.Parse(outputNode2.InnerText.ToString());
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.NameOnCard.ToString()))
                                {
                                    qbCustomerList.NameOnCard = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardAddress.ToString()))
                                {
                                    qbCustomerList.CreditCardAddress = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardPostalCode.ToString()))
                                {
                                    qbCustomerList.CreditCardPostalCode = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobStatus.ToString()))
                        {
                            qbCustomerList.JobStatus = outputNode1.InnerText;
                        }
                        // Dates are copied as strings in whatever format the response uses, and
                        // nothing here checks them.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobStartDate.ToString()))
                        {
                            qbCustomerList.JobStartDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobProjectedEndDate.ToString()))
                        {
                            qbCustomerList.JobProjectedEndDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobEndDate.ToString()))
                        {
                            qbCustomerList.JobEndDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Notes.ToString()))
                        {
                            qbCustomerList.Notes = outputNode1.InnerText;
                        }
                        // The FullName nested in ParentRef is the only part read; the other
                        // children of the reference are passed over.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ParentRef.ToString()))
                        {

                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.ParentRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CustomerTypeRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.CustomerTypeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.TermsRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.TermsRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.SalesRepRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.SalesRepRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        // Each reference block repeats the ParentRef pattern with its own target
                        // property. The same mapping appears in every populate overload, so a new
                        // reference field must be added to each of them.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.SalesTaxCodeRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.SalesTaxCodeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ItemSalesTaxRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.ItemSalesTaxRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobTypeRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.JobTypeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PriceLevelRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.PriceLevelRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CurrencyRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.CurrencyRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        // Billing address children: Addr3 lands in AddressLine3, City through Note
                        // land in unprefixed properties, and the other Addr lines land in BillAddr
                        // properties.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.BillAddress.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr1.ToString()))
                                {
                                    qbCustomerList.BillAddr1 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr2.ToString()))
                                {
                                    qbCustomerList.BillAddr2 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr3.ToString()))
                                {
                                    qbCustomerList.AddressLine3 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr4.ToString()))
                                {
                                    qbCustomerList.BillAddr4 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr5.ToString()))
                                {
                                    qbCustomerList.BillAddr5 = outputNode2.InnerText;
                                }

                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.City.ToString()))
                                {
                                    qbCustomerList.City = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.State.ToString()))
                                {
                                    qbCustomerList.State = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PostalCode.ToString()))
                                {
                                    qbCustomerList.PostalCode = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Country.ToString()))
                                {
                                    qbCustomerList.Country = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Note.ToString()))
                                {
                                    qbCustomerList.Note = outputNode2.InnerText;
                                }

                            }
                        }
                        // Shipping children share element names with the billing ones. The
                        // enclosing ShipAddress element is what routes them to the Ship-prefixed
                        // properties.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ShipAddress.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr1.ToString()))
                                {
                                    qbCustomerList.ShipAddr1 = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr2.ToString()))
                                {
                                    qbCustomerList.ShipAddr2 = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr3.ToString()))
                                {
                                    qbCustomerList.ShipAddr3 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr4.ToString()))
                                {
                                    qbCustomerList.ShipAddr4 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr5.ToString()))
                                {
                                    qbCustomerList.ShipAddr5 = outputNode2.InnerText;
                                }

                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.City.ToString()))
                                {
                                    qbCustomerList.ShipCity = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.State.ToString()))
                                {
                                    qbCustomerList.ShipState = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PostalCode.ToString()))
                                {
                                    qbCustomerList.ShipPostalCode = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Country.ToString()))
                                {
                                    qbCustomerList.ShipCountry = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Note.ToString()))
                                {
                                    qbCustomerList.ShipNote = outputNode2.InnerText;
                                }

                            }
                        }
                        // These are plain text children again, copied verbatim.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AltPhone.ToString()))
                        {
                            qbCustomerList.AltPhone = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Fax.ToString()))
                        {
                            qbCustomerList.Fax = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Email.ToString()))
                        {
                            qbCustomerList.Email = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AltContact.ToString()))
                        {
                            qbCustomerList.AltContact = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ResaleNumber.ToString()))
                        {
                            qbCustomerList.ResaleNumber = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AccountNumber.ToString()))
                        {
                            qbCustomerList.AccountNumber = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditLimit.ToString()))
                        {
                            qbCustomerList.CreditLimit = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PreferredPaymentMethodRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.PreferredPaymentMethodRefFullName = outputNode2.InnerText;
                                }
                            }
                        }

                        #region "DataExt"

                        //Added for DataExt member name and value for Customer.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.DataExtRet.ToString()))
                        {
                            // DataExtName and DataExtValue are both looked up as direct children
                            // through ./ XPath, so a DataExtRet lacking either one makes the
                            // InnerText read fail.
                            if (!string.IsNullOrEmpty(outputNode1.SelectSingleNode("./DataExtName").InnerText))
                            {
                                // Name and value share index i, so readers can pair DataExtName[k]
                                // with DataExtValue[k].
                                qbCustomerList.DataExtName[i] = outputNode1.SelectSingleNode("./DataExtName").InnerText;
                                if (!string.IsNullOrEmpty(outputNode1.SelectSingleNode("./DataExtValue").InnerText))
                                {
                                    qbCustomerList.DataExtValue[i] = outputNode1.SelectSingleNode("./DataExtValue").InnerText;
                                }
                            }
                            // Counting every DataExtRet, named or not, keeps slot k tied to the
                            // k-th DataExtRet of this customer. Example: DataExtRet elements named
                            // X and Y put X at slot 0 and Y at slot 1.
                            i++;
                        }
                        #endregion

                    }
                    // The record is added only once it is fully built, after its last child has
                    // been scanned.
                    this.Add(qbCustomerList);

                }
                else
                {
                    //If Cancel is clicked in Progress screen, return null to avoid pushing not complete customer collection.//1
                    return null;
                }
            } //end of for each xmlNode
            // Normal completion returns this collection, so callers receive the same object they
            // called the method on.
            return this;
        }

        /// <summary>
        /// Same as the first date overload, except that ToDate is a DateTime, so both bounds reach
        /// the by-date helpers as DateTime values. Records are appended to this collection. The
        /// method returns this on an empty response or on completion, and null once a cancel is
        /// seen.
        /// </summary>
        public Collection<QBCustomerList> PopulateCustomerList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string sRequestText = string.Empty;
            // Both branches pass FromDate and ToDate as DateTime; only the helper changes with
            // inActiveFilter.
            if (!inActiveFilter)
            {
                 sRequestText = QBCommonUtilities.GetListFromQuickBookByDate("CustomerQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                 sRequestText = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("CustomerQueryRq", QBFileName, FromDate, ToDate);
            }
            XmlDocument outputXmlDoc = new XmlDocument();
            // The same empty-response rule applies: this is returned unchanged, and XmlFileData is
            // not updated.
            if (sRequestText == string.Empty || sRequestText == null)
            {
                return this;
            }
            // A parsing failure reaches the caller as an XmlException, with no record added.
            outputXmlDoc.LoadXml(sRequestText);
            // XmlFileData now holds this response until another successful load, or a completed
            // GetAllCustomerList, replaces it.
            XmlFileData = sRequestText;
            //Added for DataExt member name and value for Customer.
            int i = 0;

            QBCustomerList qbCustomerList;
            //If Cancel button is clicked, Customer list is not set.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // This requires the TransactionImporter form to be open, since the cancellation worker
            // is read from it just above.
            foreach (XmlNode outputNode in outputXmlDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlCustomerList.CustomerRet.ToString()))
            {
                //Added for DataExt member name and value for Customer.
                i = 0;
                // A pending cancel ends this overload with null, as in the others. Entries added
                // earlier in the loop stay in this collection.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    qbCustomerList = new QBCustomerList();
                    foreach (XmlNode outputNode1 in outputNode.ChildNodes)
                    {
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ListID.ToString()))
                        {
                            qbCustomerList.ListId = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Name.ToString()))
                        {
                            qbCustomerList.Name = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                        {
                            qbCustomerList.FullName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CompanyName.ToString()))
                        {
                            qbCustomerList.ComapanyName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Contact.ToString()))
                        {
                            qbCustomerList.Contact = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Phone.ToString()))
                        {
                            qbCustomerList.Phone = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.IsActive.ToString()))
                        {
                            qbCustomerList.CustomerIsActive = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Sublevel.ToString()))
                        {
                            qbCustomerList.Sublevel = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Salutation.ToString()))
                        {
                            qbCustomerList.Salutation = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FirstName.ToString()))
                        {
                            qbCustomerList.FirstName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.MiddleName.ToString()))
                        {
                            qbCustomerList.MiddleName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.LastName.ToString()))
                        {
                            qbCustomerList.LastName = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Balance.ToString()))
                        {
                            qbCustomerList.Balance = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.TotalBalance.ToString()))
                        {
                            qbCustomerList.TotalBalance = outputNode1.InnerText;
                        }
                        // Credit card values are copied verbatim, except the two expiration
                        // fields, which are parsed to int.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardInfo.ToString()))
                        {

                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardNumber.ToString()))
                                {
                                    qbCustomerList.CreditCardNumber = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ExpirationMonth.ToString()))
                                {
                                    // int.Parse with its default style allows leading and trailing
                                    // white space. Example: "3" becomes 3, and " 3 " also becomes
                                    // 3, while "3.0" throws FormatException.
                                    qbCustomerList.ExpirationMonth = int.Parse(outputNode2.InnerText.ToString());
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ExpirationYear.ToString()))
                                {
                                    qbCustomerList.ExpirationYear = int.Parse(outputNode2.InnerText.ToString());
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.NameOnCard.ToString()))
                                {
                                    qbCustomerList.NameOnCard = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardAddress.ToString()))
                                {
                                    qbCustomerList.CreditCardAddress = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditCardPostalCode.ToString()))
                                {
                                    qbCustomerList.CreditCardPostalCode = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobStatus.ToString()))
                        {
                            qbCustomerList.JobStatus = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobStartDate.ToString()))
                        {
                            qbCustomerList.JobStartDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobProjectedEndDate.ToString()))
                        {
                            qbCustomerList.JobProjectedEndDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobEndDate.ToString()))
                        {
                            qbCustomerList.JobEndDate = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Notes.ToString()))
                        {
                            qbCustomerList.Notes = outputNode1.InnerText;
                        }
                        // Only the FullName inside ParentRef is kept, in ParentRefFullName; the
                        // top-level FullName branch above never sees it.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ParentRef.ToString()))
                        {

                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.ParentRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CustomerTypeRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.CustomerTypeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.TermsRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.TermsRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.SalesRepRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.SalesRepRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.SalesTaxCodeRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.SalesTaxCodeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ItemSalesTaxRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.ItemSalesTaxRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.JobTypeRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.JobTypeRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PriceLevelRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.PriceLevelRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CurrencyRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.CurrencyRefFullName = outputNode2.InnerText;
                                }
                            }
                        }
                        // The billing address uses the same mapping as in the other overloads:
                        // Addr3 goes to AddressLine3, and City, State, PostalCode, Country and
                        // Note go to unprefixed properties.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.BillAddress.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr1.ToString()))
                                {
                                    qbCustomerList.BillAddr1 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr2.ToString()))
                                {
                                    qbCustomerList.BillAddr2 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr3.ToString()))
                                {
                                    qbCustomerList.AddressLine3 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr4.ToString()))
                                {
                                    qbCustomerList.BillAddr4 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr5.ToString()))
                                {
                                    qbCustomerList.BillAddr5 = outputNode2.InnerText;
                                }

                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.City.ToString()))
                                {
                                    qbCustomerList.City = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.State.ToString()))
                                {
                                    qbCustomerList.State = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PostalCode.ToString()))
                                {
                                    qbCustomerList.PostalCode = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Country.ToString()))
                                {
                                    qbCustomerList.Country = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Note.ToString()))
                                {
                                    qbCustomerList.Note = outputNode2.InnerText;
                                }

                            }
                        }
                        // Example: a ShipAddress whose PostalCode child holds 12345 sets
                        // ShipPostalCode and leaves PostalCode, which only BillAddress writes,
                        // unchanged.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ShipAddress.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr1.ToString()))
                                {
                                    qbCustomerList.ShipAddr1 = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr2.ToString()))
                                {
                                    qbCustomerList.ShipAddr2 = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr3.ToString()))
                                {
                                    qbCustomerList.ShipAddr3 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr4.ToString()))
                                {
                                    qbCustomerList.ShipAddr4 = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Addr5.ToString()))
                                {
                                    qbCustomerList.ShipAddr5 = outputNode2.InnerText;
                                }

                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.City.ToString()))
                                {
                                    qbCustomerList.ShipCity = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.State.ToString()))
                                {
                                    qbCustomerList.ShipState = outputNode2.InnerText;

                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PostalCode.ToString()))
                                {
                                    qbCustomerList.ShipPostalCode = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Country.ToString()))
                                {
                                    qbCustomerList.ShipCountry = outputNode2.InnerText;
                                }
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Note.ToString()))
                                {
                                    qbCustomerList.ShipNote = outputNode2.InnerText;
                                }

                            }
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AltPhone.ToString()))
                        {
                            qbCustomerList.AltPhone = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Fax.ToString()))
                        {
                            qbCustomerList.Fax = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.Email.ToString()))
                        {
                            qbCustomerList.Email = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AltContact.ToString()))
                        {
                            qbCustomerList.AltContact = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.ResaleNumber.ToString()))
                        {
                            qbCustomerList.ResaleNumber = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.AccountNumber.ToString()))
                        {
                            qbCustomerList.AccountNumber = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.CreditLimit.ToString()))
                        {
                            qbCustomerList.CreditLimit = outputNode1.InnerText;
                        }
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.PreferredPaymentMethodRef.ToString()))
                        {
                            foreach (XmlNode outputNode2 in outputNode1.ChildNodes)
                            {
                                if (outputNode2.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.FullName.ToString()))
                                {
                                    qbCustomerList.PreferredPaymentMethodRefFullName = outputNode2.InnerText;
                                }
                            }
                        }

                        #region "DataExt"

                        //Added for DataExt member name and value for Customer.
                        if (outputNode1.Name.Equals(DataProcessingBlocks.QBXmlCustomerList.DataExtRet.ToString()))
                        {
                            // ./DataExtName is resolved relative to this DataExtRet, so names from
                            // other customers or from other DataExtRet elements are never picked
                            // up.
                            if (!string.IsNullOrEmpty(outputNode1.SelectSingleNode("./DataExtName").InnerText))
                            {
                                qbCustomerList.DataExtName[i] = outputNode1.SelectSingleNode("./DataExtName").InnerText;
                                if (!string.IsNullOrEmpty(outputNode1.SelectSingleNode("./DataExtValue").InnerText))
                                {
                                    // The value shares slot i with the name just written; an empty
                                    // value leaves that slot as it was.
                                    qbCustomerList.DataExtValue[i] = outputNode1.SelectSingleNode("./DataExtValue").InnerText;
                                }
                            }
                            // The counter moves on for every DataExtRet, keeping slots aligned
                            // with element order within this customer.
                            i++;
                        }
                        #endregion

                    }
                    // Cancel is checked only before a customer starts, so once this line is
                    // reached the add always happens.
                    this.Add(qbCustomerList);

                }
                else
                {
                    //If Cancel is clicked in Progress screen, return null to avoid pushing not complete customer collection.//1
                    return null;
                }
            } //end of for each xmlNode
            // Completion without a cancel returns this collection, now extended by every
            // CustomerRet in the response.
            return this;
        }

        /// <summary>
        /// Returns the response text last stored by a populate call that received a non-empty,
        /// well-formed response. It starts as string.Empty, becomes null after a normal
        /// GetAllCustomerList run, and does not change when a call returns early on an empty
        /// response.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
        /// <summary>
        /// This field is shared by all query methods of this instance. Each successful load
        /// overwrites it, so only the latest response is kept.
        /// </summary>
        string XmlFileData = string.Empty;
        

    }
}
