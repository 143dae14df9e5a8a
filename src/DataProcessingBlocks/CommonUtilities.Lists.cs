/*
 * Builds and sends qbXML list requests for the list import entry classes, and supplies the texts
 * reported when a request gets no reply. SendListEntry serializes an entry to a temporary file and
 * turns the serialized children into an XxxAdd or XxxMod body. It wraps that body in a QBXML
 * envelope, sends it, and reads the reply for errors and the returned ListID. It uses state shared
 * across CommonUtilities: the session ticket or ticketvalue, SuportedVersion, and TxnId, which it
 * overwrites. Each ValidMessageof method passes a list label to ValidMessage, and SendListEntry
 * appends that result when the reply is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Interop.QBXMLRP2Lib;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The members of CommonUtilities that the list imports (accounts, items, names, price
    /// levels, custom fields ...) call.
    /// </summary>
    public partial class CommonUtilities
    {
        #region Sending list entries
        /// <summary>
        /// Sends an entry as the body of an XxxAddRq or XxxModRq, as the entry classes do: the
        /// entry is serialized, its children become the Add/Mod element (a Mod with the given
        /// ListID and EditSequence first), the request goes to the open company file in a new
        /// session, and error texts are appended to statusMessage. The ListID of the record
        /// that comes back is kept in TxnId. Returns false on an error or when no reply came.
        /// </summary>
        internal bool SendListEntry<T>(T entry, string kind, string listID, string editSequence, ref string statusMessage, ref string requestText, int rowcount, string AppName, string validMessage)
        {
            // The file is named from the current time's ticks and is deleted once it has been
            // loaded back.
            string temppath = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks + ".xml");
            try
            {
                // If serialization fails, the mapped values can't be written as XML, so the call
                // stops before any request is built.
                ObjectXMLSerializer<T>.Save(entry, temppath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(temppath);
            // Only the inner XML is kept, so the entry's own root element is dropped and its child
            // elements become the body in their serialized order.
            string targetString = doc.DocumentElement.InnerXml;
            try
            {
                // A failed delete is ignored, because the content is already in memory.
                File.Delete(temppath);
            }
            catch (Exception)
            {
            }

            doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbxml processing instruction states the qbXML version that the request is
            // written for.
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            // With stopOnError, QuickBooks stops at the first failing request in the message set.
            inner.SetAttribute("onError", "stopOnError");
            XmlElement request = doc.CreateElement(kind + "Rq");
            inner.AppendChild(request);
            // The row number goes in as requestID, which ties the request to its row.
            request.SetAttribute("requestID", rowcount.ToString());
            XmlElement body = doc.CreateElement(kind);
            request.AppendChild(body);
            body.InnerXml = targetString;
            // A ListID marks a Mod request. The two prepends leave ListID first and EditSequence
            // second, ahead of the entry's fields. For an Add, such as BillingRateQBEntry's call
            // with a null listID, nothing is added.
            if (listID != null)
            {
                XmlElement editSequenceElement = doc.CreateElement("EditSequence");
                editSequenceElement.InnerText = editSequence;
                body.PrependChild(editSequenceElement);
                XmlElement id = doc.CreateElement("ListID");
                id.InnerText = listID;
                body.PrependChild(id);
            }
            // requestText is set before sending, so the caller has the full request even if the
            // send fails.
            requestText = doc.OuterXml;

            string requestFile = string.Empty;
            string resp = string.Empty;
            try
            {
                requestFile = SaveRequestFile(doc);
                // In desktop mode the current session is ended and a new one begun for each
                // request. Otherwise the request uses ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    QBRequestProcessor.EndSession(QBSessionTicket);
                    QBSessionTicket = QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = QBRequestProcessor.ProcessRequest(QBSessionTicket, doc.OuterXml);
                }
                else
                {
                    resp = QBRequestProcessor.ProcessRequest(ticketvalue, doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown. resp stays empty, and the check below turns
                // that into a false return.
                WriteErrorLog(ex.Message);
                WriteErrorLog(ex.StackTrace);
            }

            // An empty reply has no QuickBooks error to show, so the caller's validMessage is
            // appended instead.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + validMessage;
                statusMessage = statusMessage + "\n ";
                return false;
            }
            XmlDocument outputXMLDoc = new XmlDocument();
            outputXMLDoc.LoadXml(resp);
            // Only responses named kind plus "Rs" are read; for kind "BillingRateAdd" that is
            // BillingRateAddRs.
            foreach (XmlNode response in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + kind + "Rs"))
            {
                if (response.Attributes["statusSeverity"].Value == "Error")
                {
                    statusMessage = statusMessage + "\n ";
                    // The error text is split on periods and each non-empty piece ends with ".\n".
                    // For example, "A. B." becomes "A.\n B.\n".
                    foreach (string message in response.Attributes["statusMessage"].Value.Split('.'))
                    {
                        if (message != string.Empty)
                        {
                            statusMessage = statusMessage + message + ".\n";
                        }
                    }
                    // The row number is appended so the user can find the failing row in the file.
                    statusMessage = statusMessage + "The Error location is " + rowcount;
                }
                foreach (XmlNode ret in response.ChildNodes)
                {
                    // Each child of a response that has a ListID element sets TxnId, so the last
                    // one found wins.
                    if (ret["ListID"] != null)
                    {
                        TxnId = ret["ListID"].InnerText;
                    }
                }
            }
            // The reply is saved alongside the request file that was stored before sending.
            SaveResponseFile(resp, requestFile);
            // Success is judged on the raw reply text, so a statusSeverity="Error" anywhere in it
            // makes the call return false.
            return !resp.Contains("statusSeverity=\"Error\"");
        }
        #endregion

        #region Item groups
        /// <summary>
        /// Lines (item full name, quantity, unit of measure) that AppendItemGroupInQuickBooks adds
        /// to an item group.
        /// </summary>
        public List<Tuple<string, string, string>> listItemGroup { get; set; } = new List<Tuple<string, string, string>>();
        #endregion

        #region Validation messages
        /// <summary>
        /// This method and the ValidMessageof methods after it each pass a list label to
        /// ValidMessage. SendListEntry uses that text only when no reply came.
        /// </summary>
        public string ValidMessageofAccount(AccountQBEntry entry)
        {
            return ValidMessage("Account", entry);
        }

        public string ValidMessageofBillingRate(BillingRateQBEntry entry)
        {
            return ValidMessage("Billing Rate", entry);
        }

        public string ValidMessageofDataExt(DataExtQBEntry entry)
        {
            return ValidMessage("Custom field", entry);
        }

        public string ValidMessageofEmployee(EmployeeQBEntry entry)
        {
            return ValidMessage("Employee", entry);
        }

        public string ValidMessageofItemDiscount(ItemDiscountQBEntry entry)
        {
            return ValidMessage("Item Discount", entry);
        }

        public string ValidMessageofItemGroup(ItemGroupQBEntry entry)
        {
            return ValidMessage("Item Group", entry);
        }

        public string ValidMessageofItemInventory(ItemInventoryQBEntry entry)
        {
            return ValidMessage("Item Inventory", entry);
        }

        public string ValidMessageofItemNonInventory(ItemNonInventoryQBEntry entry)
        {
            return ValidMessage("Item Non Inventory", entry);
        }

        public string ValidMessageofItemOtherCharge(ItemOtherChargeQBEntry entry)
        {
            return ValidMessage("Item Other Charge", entry);
        }

        public string ValidMessageofItemPayment(ItemPaymentQBEntry entry)
        {
            return ValidMessage("Item Payment", entry);
        }

        public string ValidMessageofItemSalesTax(ItemSalesTaxQBEntry entry)
        {
            return ValidMessage("Item Sales Tax", entry);
        }

        public string ValidMessageofItemSalesTaxGroup(ItemSalesTaxGroupQBEntry entry)
        {
            return ValidMessage("Item Sales Tax Group", entry);
        }

        public string ValidMessageofItemService(ItemServiceQBEntry entry)
        {
            return ValidMessage("Item Service", entry);
        }

        public string ValidMessageofOtherName(OtherNameQBEntry entry)
        {
            return ValidMessage("Other Name", entry);
        }

        public string ValidMessageofPayrollItemWage(PayrollItemWageQBEntry entry)
        {
            return ValidMessage("Payroll Item Wage", entry);
        }

        public string ValidMessageofPriceLevel(PriceLevelAddEntry entry)
        {
            return ValidMessage("Price Level", entry);
        }

        public string ValidMessageofTransfer(BankTransfersQBEntry entry)
        {
            return ValidMessage("Transfer", entry);
        }

        public string ValidMessageofUnitOfMeasure(UnitOfMeasureSetEntry entry)
        {
            return ValidMessage("Unit Of Measure", entry);
        }

        public string ValidMessageofVehicle(VehicleListQBEntry entry)
        {
            return ValidMessage("Vehicle", entry);
        }

        public string ValidMessageofVendor(VendorQBEntry entry)
        {
            return ValidMessage("Vendor", entry);
        }

        /// <summary>
        /// The text added where a list merge got no answer: the list type and both records.
        /// </summary>
        public string ValidMessageofMergeList(ListMergeQBEntry entry, string listIDMergeFrom, string editSqMergeFrom, string listIDMergeTo, string editSqMergeTo, string listType, string sameShipAddOk)
        {
            // The merge details follow the common text. For example, type Customer, from 1 (5), to
            // 2 (7) and true give "ListType=Customer; MergeFrom=1 (5); MergeTo=2 (7);
            // SameShipAddrOk=true; ".
            return ValidMessage("List merge", entry) + "ListType=" + listType + "; MergeFrom=" + listIDMergeFrom + " (" + editSqMergeFrom + "); MergeTo=" + listIDMergeTo + " (" + editSqMergeTo + "); SameShipAddrOk=" + sameShipAddOk + "; ";
        }
        #endregion
    }
}
