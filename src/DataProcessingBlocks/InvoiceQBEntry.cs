/*
 * Holds one invoice's mapped fields and turns them into qbXML requests that go to QuickBooks
 * through the shared request processor. Each sending method serializes the object to a temporary
 * XML file and reads back its inner XML as text. It then strips or renames wrapper tags, drops
 * elements the request must not carry, wraps the result in a QBXML envelope and sends it with a
 * session ticket held on the shared CommonUtilities instance. ExportToQuickBooks adds an invoice
 * and CheckAndGetRefNoExistsInQuickBooks looks one up by reference number. The update and append
 * methods modify an existing invoice using a transaction ID and edit sequence supplied by the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Interop.QBXMLRP2Lib;
using System.Collections.ObjectModel;
using System.Linq;
using CommonUtilities = DataProcessingBlocks.CommonUtilities;
using System.Globalization;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The root name only matters inside the temporary file: each of the three serializing methods
    /// keeps just the root's inner XML, so this name never reaches a request. Element order in the
    /// request follows the order in which the public properties are declared, because XmlSerializer
    /// writes members in that order; reordering properties reorders the qbXML body.
    /// </summary>
    [XmlRoot("InVoiceQBEntry", Namespace = "", IsNullable = false)]
    public class InvoiceQBEntry
    {
        /// <summary>
        /// The collections start empty, not null, so their getters return a usable collection
        /// unless a caller assigns null. An empty collection still serializes as an empty wrapper
        /// element such as &lt;BillAddressREM /&gt;, which every sending method removes from the
        /// text.
        /// </summary>
        private Collection<QuickBookEntities.BillAddress> m_BillAddress = new Collection<QuickBookEntities.BillAddress>();
        /// <summary>
        /// Reference members left null are omitted by XmlSerializer, so an unset reference never
        /// appears in a request body.
        /// </summary>
        private QuickBookEntities.CustomerRef m_CustomerRef;
        private QuickBookEntities.CurrencyRef m_CurrencyRef;
        private QuickBookEntities.ClassRef m_ClassRef;
        private QuickBookEntities.ARAccountRef m_ARAccountRef;
        private QuickBookEntities.TemplateRef m_TemplateRef;
        /// <summary>
        /// Dates are kept as raw strings; their getters decide whether they are emitted at all, and
        /// they are never reformatted.
        /// </summary>
        private string m_TxnDate;
        private string m_RefNumber;
        private Collection<QuickBookEntities.ShipAddress> m_ShipAddress = new Collection<QuickBookEntities.ShipAddress>();
        /// <summary>
        /// Flag values are plain strings serialized exactly as set; no conversion to boolean text
        /// happens in this class.
        /// </summary>
        private string m_IsPending;
        private string m_IsFinanceCharge;
        private string m_PONumber;
        private QuickBookEntities.TermsRef m_TermsRef;
        private string m_DueDate;
        private QuickBookEntities.SalesRepRef m_SalesRepRef;
        private string m_FOB;
        private string m_ShipDate;
        private QuickBookEntities.ShipMethodRef m_ShipMethodRef;
        private QuickBookEntities.ItemSalesTaxRef m_ItemSalesTaxRef;
        private string m_Memo;
        private QuickBookEntities.CustomerMsgRef m_CustomerMsgRef;
        private string m_IsToBePrinted;
        private string m_IsToBeEmailed;
        private string m_IsTaxIncluded;
        private QuickBookEntities.CustomerSalesTaxCodeRef m_CustomerSalesTaxCodeRef;
        /// <summary>
        /// Backs the Other property; the serialized element is named after the property, not this
        /// field.
        /// </summary>
        private string m_Others;
        private string m_ExchangeRate;
        private string m_LinkToTxnID;
        private QuickBookEntities.InvoiceSetCredit m_SetCredit;
        /// <summary>
        /// Line items; serialized inside an InvoiceLineAddREM wrapper that the sending methods
        /// remove so each item sits directly under the invoice element.
        /// </summary>
        private Collection<InvoiceLineAdd> m_InvoiceLineAdd = new Collection<InvoiceLineAdd>();
        private Collection<InvoiceLineGroupAdd> m_InvoiceLineGroupAdd = new Collection<InvoiceLineGroupAdd>();
        private string m_IncludeRetElement;
        /// <summary>
        /// A DateTime that starts at DateTime.MinValue; its property is XmlIgnore, so it is never
        /// part of a request.
        /// </summary>
        private DateTime m_InvoiceDate;
        private Collection<QuickBookEntities.DiscountLineAdd> m_DiscountLineAdd = new Collection<QuickBookEntities.DiscountLineAdd>();
        private Collection<QuickBookEntities.ShippingLineAdd> m_ShippingLineAdd = new Collection<QuickBookEntities.ShippingLineAdd>();
        private string m_Phone;
        private string m_Fax;
        private string m_Email;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; the field initializers
        /// already give every collection an empty instance.
        /// </summary>
        public InvoiceQBEntry()
        {
        }

        // Customer reference
        public QuickBookEntities.CustomerRef CustomerRef
        {
            get
            {
                return this.m_CustomerRef;
            }

            set
            {
                this.m_CustomerRef = value;
            }
        }

        // Currency reference
        public QuickBookEntities.CurrencyRef CurrencyRef
        {
            get
            {
                // Serialized like the other references, but each of the three sending methods
                // removes a CurrencyRef element found directly under the invoice element, so a
                // value set here is not sent.
                return this.m_CurrencyRef;
            }

            set
            {
                this.m_CurrencyRef = value;
            }
        }

        // Class reference
        public QuickBookEntities.ClassRef ClassRef
        {
            get
            {
                return this.m_ClassRef;
            }

            set
            {
                this.m_ClassRef = value;
            }
        }

        // ARAccount reference
        public QuickBookEntities.ARAccountRef ARAccountRef
        {
            get
            {
                return this.m_ARAccountRef;
            }

            set
            {
                this.m_ARAccountRef = value;
            }
        }

        // Template reference
        public QuickBookEntities.TemplateRef TemplateRef
        {
            get
            {
                return this.m_TemplateRef;
            }

            set
            {
                this.m_TemplateRef = value;
            }
        }

        // Transaction date
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            get
            {
                try
                {
                    // Convert.ToDateTime returns DateTime.MinValue for a null string, which this
                    // test catches; empty or unparseable text throws instead and lands in the
                    // catch. Either way the getter returns null and XmlSerializer leaves the
                    // element out. Parsing follows the current culture, so whether a given text
                    // survives depends on the machine's regional settings.
                    if (Convert.ToDateTime(this.m_TxnDate) <= DateTime.MinValue)
                        return null;
                    // A parseable value is returned exactly as stored, not normalized, so the
                    // request carries the caller's original text.
                    return Convert.ToString(this.m_TxnDate);
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                // No validation on assignment; invalid text is only filtered when the getter runs
                // during serialization.
                this.m_TxnDate = value;
            }
        }

        // RefNumber
        public string RefNumber
        {
            get
            {
                // All three sending methods read RefNumber back from the parsed request to build
                // the requestID label; the lookup method searches by a RefNo argument instead of
                // this property.
                return this.m_RefNumber;
            }

            set
            {
                this.m_RefNumber = value;
            }
        }

        // Bill address
        [XmlArray("BillAddressREM")]
        public Collection<QuickBookEntities.BillAddress> BillAddress
        {
            get
            {
                return this.m_BillAddress;
            }

            set
            {
                // Assigning null makes XmlSerializer omit the wrapper entirely instead of writing
                // an empty one.
                this.m_BillAddress = value;
            }
        }

        // Ship address
        [XmlArray("ShipAddressREM")]
        public Collection<QuickBookEntities.ShipAddress> ShipAddress
        {
            get
            {
                return this.m_ShipAddress;
            }
            set
            {
                // Same wrapper handling as BillAddress, using the ShipAddressREM element name.
                this.m_ShipAddress = value;
            }
        }

        // IsPending
        public string IsPending
        {
            get
            {
                return this.m_IsPending;
            }
            set
            {
                this.m_IsPending = value;
            }
        }

        // IsFinanceCharge
        public string IsFinanceCharge
        {
            get
            {
                // Serialized as given, but every sending method removes it from the request when
                // MajorVersion parses to 18 or less or when the supported version rounds to an
                // integer below 8.
                return this.m_IsFinanceCharge;
            }

            set
            {
                this.m_IsFinanceCharge = value;
            }
        }

        // PONumber
        public string PONumber
        {
            get
            {
                return this.m_PONumber;
            }

            set
            {
                this.m_PONumber = value;
            }
        }

        // Terms reference
        public QuickBookEntities.TermsRef TermsRef
        {
            get
            {
                return this.m_TermsRef;
            }

            set
            {
                this.m_TermsRef = value;
            }
        }

        // Due date
        [XmlElement(DataType = "string")]
        public string DueDate
        {
            get
            {
                try
                {
                    // Same filtering as TxnDate: null, empty, unparseable or minimum-date text
                    // yields null and no DueDate element.
                    if (Convert.ToDateTime(this.m_DueDate) <= DateTime.MinValue)
                        return null;
                    return Convert.ToString(this.m_DueDate);
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                this.m_DueDate = value;
            }
        }

        // Sales rep reference
        public QuickBookEntities.SalesRepRef SalesRepRef
        {
            get
            {
                return this.m_SalesRepRef;
            }

            set
            {
                this.m_SalesRepRef = value;
            }
        }

        // FOB
        public string FOB
        {
            get
            {
                return this.m_FOB;
            }

            set
            {
                this.m_FOB = value;
            }
        }

        // Ship date
        [XmlElement(DataType = "string")]
        public string ShipDate
        {
            get
            {
                try
                {
                    // Same filtering as TxnDate, applied to the ship date.
                    if (Convert.ToDateTime(this.m_ShipDate) <= DateTime.MinValue)
                        return null;
                    return Convert.ToString(this.m_ShipDate);
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                this.m_ShipDate = value;
            }
        }

        // Ship method reference
        public QuickBookEntities.ShipMethodRef ShipMethodRef
        {
            get
            {
                return this.m_ShipMethodRef;
            }

            set
            {
                this.m_ShipMethodRef = value;
            }
        }

        // Item tax rate reference
        public QuickBookEntities.ItemSalesTaxRef ItemSalesTaxRef
        {
            get
            {
                return this.m_ItemSalesTaxRef;
            }

            set
            {
                this.m_ItemSalesTaxRef = value;
            }
        }

        // Memo
        public string Memo
        {
            get
            {
                return this.m_Memo;
            }

            set
            {
                this.m_Memo = value;
            }
        }

        // Customer message reference
        public QuickBookEntities.CustomerMsgRef CustomerMsgRef
        {
            get
            {
                return this.m_CustomerMsgRef;
            }

            set
            {
                this.m_CustomerMsgRef = value;
            }
        }

        // IsToBePrinted
        public string IsToBePrinted
        {
            get
            {
                return this.m_IsToBePrinted;
            }

            set
            {
                this.m_IsToBePrinted = value;
            }
        }

        // IsToBeEmailed
        public string IsToBeEmailed
        {
            get
            {
                return this.m_IsToBeEmailed;
            }

            set
            {
                this.m_IsToBeEmailed = value;
            }
        }

        // IsTaxIncluded
        public string IsTaxIncluded
        {
            get
            {
                return this.m_IsTaxIncluded;
            }

            set
            {
                this.m_IsTaxIncluded = value;
            }
        }

        // Customer sales tax reference
        public QuickBookEntities.CustomerSalesTaxCodeRef CustomerSalesTaxCodeRef
        {
            get
            {
                return this.m_CustomerSalesTaxCodeRef;
            }

            set
            {
                this.m_CustomerSalesTaxCodeRef = value;
            }
        }

        // Other
        public string Other
        {
            get
            {
                // Returns the value stored in m_Others; the element is written as Other.
                return this.m_Others;
            }

            set
            {
                this.m_Others = value;
            }
        }

        // ExchangeRate
        public string ExchangeRate
        {
            get
            {
                return this.m_ExchangeRate;
            }

            set
            {
                this.m_ExchangeRate = value;
            }
        }

        // LinkToTxnID
        public string LinkToTxnID
        {
            get
            {
                // Serialized at invoice level, but the add path removes it when any top-level line
                // carries LinkToTxn, and both modify paths remove it whenever present, so it
                // reaches only an add request whose top-level lines have no LinkToTxn.
                return this.m_LinkToTxnID;
            }

            set
            {
                this.m_LinkToTxnID = value;
            }
        }

        // Invoice credit information
        public QuickBookEntities.InvoiceSetCredit SetCredit
        {
            get
            {
                return this.m_SetCredit;
            }

            set
            {
                this.m_SetCredit = value;
            }
        }

        // Phone
        public string Phone
        {
            get
            {
                // Phone, Fax and Email are serialized but each sending method removes them from
                // the request body, so they stay on this object without being sent.
                return this.m_Phone;
            }

            set
            {
                this.m_Phone = value;
            }
        }

        // Fax
        public string Fax
        {
            get
            {
                return this.m_Fax;
            }

            set
            {
                this.m_Fax = value;
            }
        }

        // Email
        public string Email
        {
            get
            {
                return this.m_Email;
            }

            set
            {
                this.m_Email = value;
            }
        }

        // Invoice line item
        [XmlArray("InvoiceLineAddREM")]
        public Collection<InvoiceLineAdd> InvoiceLineAdd
        {
            get
            {
                // Each item is written inside the InvoiceLineAddREM wrapper; the add path strips
                // the wrapper so every InvoiceLineAdd becomes a direct child of InvoiceAdd, and
                // the modify paths also rename each item to InvoiceLineMod.
                return this.m_InvoiceLineAdd;
            }

            set
            {
                this.m_InvoiceLineAdd = value;
            }
        }

        // Invoice line group item
        [XmlArray("InvoiceLineGroupAddREM")]
        public Collection<InvoiceLineGroupAdd> InvoiceLineGroupAdd
        {
            get
            {
                // Group lines get the same wrapper removal; on the modify paths each becomes
                // InvoiceLineGroupMod and its ItemGroupRef is preceded by a TxnLineID of -1.
                return this.m_InvoiceLineGroupAdd;
            }

            set
            {
                this.m_InvoiceLineGroupAdd = value;
            }
        }

        /// <summary>
        /// Excluded from serialization, so it never reaches a request; the lookup method writes its
        /// own IncludeRetElement element.
        /// </summary>
        [XmlIgnore]
        public string IncludeRetElement
        {
            get
            {
                return this.m_IncludeRetElement;
            }
            set
            {
                this.m_IncludeRetElement = value;
            }
        }

        /// <summary>
        /// Excluded from serialization; only the TxnDate string carries a transaction date into a
        /// request.
        /// </summary>
        [XmlIgnore]
        public DateTime InvoiceDate
        {
            get
            {
                return this.m_InvoiceDate;
            }

            set
            {
                this.m_InvoiceDate = value;
            }
        }

        [XmlArray("DiscountLineAddREM")]
        public Collection<QuickBookEntities.DiscountLineAdd> DiscountLineAdd
        {
            // On the add path the DiscountLineAddREM wrapper tags are removed whether empty or
            // filled; the modify paths remove only the empty form.
            get
            {
                return this.m_DiscountLineAdd;
            }

            set
            {
                // While the shared TransactionImporter.rdbdesktopbutton flag is true, assignments
                // are ignored and the current collection, initially the empty one from the field
                // initializer, stays in place; items can still be added through the getter.
                if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    this.m_DiscountLineAdd = value;

                }
            }
        }

        [XmlArray("ShippingLineAddREM")]
        public Collection<QuickBookEntities.ShippingLineAdd> ShippingLineAdd
        {
            get
            {
                return this.m_ShippingLineAdd;
            }

            set
            {
                // Same rule as DiscountLineAdd: assignments are dropped while the desktop flag is
                // set.
                if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    this.m_ShippingLineAdd = value;

                }
            }
        }

        /// <summary>
        /// This function sends request to QuickBooks to Create new Invoice.
        /// </summary>
        /// <param name="statusMessage">Error Message from QuickBooks</param>
        /// <param name="requestText">Request send to QuickBooks to get error</param>
        /// <returns>True if Invoice is succesfully created else False</returns>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {

            #region Code for Invoice add
            // Each call writes a separator and START marker to the invoice log before any work, so
            // the log entries of one call can be told apart.
            string logExportInput = string.Empty;
            logExportInput = ("\r\n------------------------------------- ");
            logExportInput += "\r\nSTART  :  ExportToQuickBooks";
            CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            // The outer try turns any exception not handled by an inner block, for example
            // malformed text when the body is parsed, into a logged entry and a false return.
            try
            {
                string LogDirectory = System.Windows.Forms.Application.StartupPath;
                // The temporary name is the startup folder plus the current tick count with an
                // .xml extension.
                string fileName = LogDirectory + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";
                try
                {
                    // The (x86) form is tested first because replacing plain "Program Files"
                    // inside "Program Files (x86)" would leave "ProgramData (x86)". A startup path
                    // containing neither passes through unchanged, so the file is then written in
                    // the startup folder itself.
                    if (fileName.Contains("Program Files (x86)"))
                    {
                        fileName = fileName.Replace("Program Files (x86)", "ProgramData");
                    }
                    else
                    {
                        fileName = fileName.Replace("Program Files", "ProgramData");
                    }
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_LogDirectory  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }

                try
                {
                    // Any exception while saving ends the call with a fixed message appended to
                    // statusMessage, before anything is sent.
                    ObjectXMLSerializer<InvoiceQBEntry>.Save(this, fileName);
                }
                catch
                {
                    statusMessage = statusMessage + "\n ";
                    statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                    return false;
                }

                XmlDocument outputXMLDoc = new XmlDocument();
                // Loading the file and keeping only DocumentElement.InnerXml drops the declaration
                // and the InVoiceQBEntry root, leaving the property elements as one string for the
                // text edits below.
                outputXMLDoc.Load(fileName);

                string strInvoice = outputXMLDoc.DocumentElement.InnerXml;
                // A fresh document is started for the request, so the loaded one is discarded.
                outputXMLDoc = new XmlDocument();


                try
                {
                    // The temporary file is deleted once its text is captured; a failed delete is
                    // only logged and the export continues.
                    System.IO.File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_DeleteFile  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }
                // The serialized body goes inside InvoiceAdd, under QBXML/QBXMLMsgsRq
                // (stopOnError)/InvoiceAddRq, with the qbxml processing instruction carrying the
                // supported version string held on CommonUtilities.
                outputXMLDoc.AppendChild(outputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
                outputXMLDoc.AppendChild(outputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                XmlElement qbXML = outputXMLDoc.CreateElement("QBXML");
                outputXMLDoc.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = outputXMLDoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                XmlElement invoiceAddRq = outputXMLDoc.CreateElement("InvoiceAddRq");
                qbXMLMsgsRq.AppendChild(invoiceAddRq);
                XmlElement invoiceAdd = outputXMLDoc.CreateElement("InvoiceAdd");
                invoiceAddRq.AppendChild(invoiceAdd);

                // The REM wrappers come from the XmlArray names on the collection properties.
                // Removing their open and close tags lifts the items to direct children of
                // InvoiceAdd, and removing the self-closing form drops empty collections. For
                // example
                // <InvoiceLineAddREM><InvoiceLineAdd>…</InvoiceLineAdd></InvoiceLineAddREM>
                // becomes <InvoiceLineAdd>…</InvoiceLineAdd>. Matching is on exact text, so the
                // self-closing form must carry the space before the slash, as XmlDocument writes
                // it.
                strInvoice = strInvoice.Replace("<InvoiceLineAddREM />", string.Empty);
                strInvoice = strInvoice.Replace("<InvoiceLineAddREM>", string.Empty);
                strInvoice = strInvoice.Replace("</InvoiceLineAddREM>", string.Empty);
                strInvoice = strInvoice.Replace("<InvoiceLineGroupAdd />", string.Empty);
                strInvoice = strInvoice.Replace("<InvoiceLineAdd />", string.Empty);
                strInvoice = strInvoice.Replace("<InvoiceLineGroupAddREM />", string.Empty);
                strInvoice = strInvoice.Replace("<InvoiceLineGroupAddREM>", string.Empty);
                strInvoice = strInvoice.Replace("</InvoiceLineGroupAddREM>", string.Empty);
                strInvoice = strInvoice.Replace("<BillAddressREM />", string.Empty);
                strInvoice = strInvoice.Replace("<BillAddressREM>", string.Empty);
                strInvoice = strInvoice.Replace("</BillAddressREM>", string.Empty);
                strInvoice = strInvoice.Replace("<ShipAddressREM />", string.Empty);
                strInvoice = strInvoice.Replace("<ShipAddressREM>", string.Empty);
                strInvoice = strInvoice.Replace("</ShipAddressREM>", string.Empty);
                strInvoice = strInvoice.Replace("<DiscountLineAddREM />", string.Empty);
                strInvoice = strInvoice.Replace("<DiscountLineAddREM>", string.Empty);
                strInvoice = strInvoice.Replace("</DiscountLineAddREM>", string.Empty);
                strInvoice = strInvoice.Replace("<ShippingLineAddREM />", string.Empty);
                strInvoice = strInvoice.Replace("<ShippingLineAddREM>", string.Empty);
                strInvoice = strInvoice.Replace("</ShippingLineAddREM>", string.Empty);
                strInvoice = strInvoice.Replace("<DataExtREM />", string.Empty);
                strInvoice = strInvoice.Replace("<DataExtREM>", string.Empty);
                strInvoice = strInvoice.Replace("</DataExtREM>", string.Empty);
                strInvoice = strInvoice.Replace("<DataExt />", string.Empty);
                strInvoice = strInvoice.Replace("<LinkToTxnREM />", string.Empty);
                strInvoice = strInvoice.Replace("<LinkToTxnREM>", string.Empty);
                strInvoice = strInvoice.Replace("</LinkToTxnREM>", string.Empty);
                strInvoice = strInvoice.Replace("<LinkToTxn />", string.Empty);
                strInvoice = strInvoice.Replace("<InvoiceAddGroupREM />", string.Empty);
                strInvoice = strInvoice.Replace("<InvoiceAddGroupREM>", string.Empty);
                // InvoiceAddGroup open and close tags are removed outright, so whatever they
                // wrapped merges into the surrounding level.
                strInvoice = strInvoice.Replace("<InvoiceAddGroup>", string.Empty);
                strInvoice = strInvoice.Replace("</InvoiceAddGroup>", string.Empty);
                strInvoice = strInvoice.Replace("</InvoiceAddGroupREM>", string.Empty);

                // Assigning InnerXml parses the edited text; if the edits leave unbalanced tags,
                // the exception reaches the outer catch and the export returns false.
                invoiceAdd.InnerXml = strInvoice;

                string refnumber = string.Empty;

                try
                {
                    foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                    {
                        // Only the single InvoiceAdd node is iterated, so this check runs once,
                        // and the absolute path picks the first Phone directly under InvoiceAdd.
                        // Each removal below has its own try, so one failure is logged and the
                        // others still run.
                        if (invoicenoderef.SelectSingleNode("Phone") != null)
                        {
                            XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/Phone");
                            invoiceAdd.RemoveChild(refnode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_removephone  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }

                try
                {
                    // Remove CurrencyRef---
                    foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                    {
                        // Removes the first CurrencyRef directly under InvoiceAdd, if there is
                        // one.
                        if (invoicenoderef.SelectSingleNode("CurrencyRef") != null)
                        {
                            XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/CurrencyRef");
                            invoiceAdd.RemoveChild(refnode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_removecurrencyref  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }
                try
                {
                    // Remove InventorySiteLocationRef---
                    foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                    {
                        // Only an InventorySiteLocationRef directly under InvoiceAdd is removed;
                        // one inside a line does not match this path. RemoveAll after detaching
                        // clears the removed node's children and attributes.
                        if (invoicenoderef.SelectSingleNode("InventorySiteLocationRef") != null)
                        {
                            XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/InventorySiteLocationRef");
                            refnode.ParentNode.RemoveChild(refnode);
                            refnode.RemoveAll();
                        }
                    }

                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_removeinventorysitelocRef  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }

                try
                {
                    // Remove Fax---
                    foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                    {
                        if (invoicenoderef.SelectSingleNode("Fax") != null)
                        {
                            XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/Fax");
                            invoiceAdd.RemoveChild(refnode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_Fax  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }
                try
                {

                    // Remove Email---
                    foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                    {
                        if (invoicenoderef.SelectSingleNode("Email") != null)
                        {
                            XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/Email");
                            invoiceAdd.RemoveChild(refnode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_removeEmail  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }

                try
                {
                    foreach (XmlNode salesReceiptnoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                    {
                        // Reads RefNumber for the requestID label; if it is absent or the read
                        // fails, refnumber stays empty and the row-only label is used.
                        if (salesReceiptnoderef.SelectSingleNode("RefNumber") != null)
                        {
                            refnumber = salesReceiptnoderef.SelectSingleNode("RefNumber").InnerText.ToString();
                        }
                    }

                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_RefNumber  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }
                if (refnumber != string.Empty)
                {
                    // For RefNumber "1001" and rowcount 5 the attribute reads "RefNumber :1001
                    // RowNumber (By Refnumber) : 5"; without a RefNumber it reads "Row Number :
                    // 5". The response handling looks for requestID on the InvoiceAddRs element to
                    // report the error location.
                    invoiceAdd.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By Refnumber) : " + rowcount.ToString());
                }
                else
                {
                    invoiceAdd.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
                }

                try
                {
                    foreach (XmlNode cstoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/InvoiceLineAdd"))
                    {
                        // For each top-level line carrying LinkToTxn, the invoice-level
                        // LinkToTxnID is dropped once, when present, and one ItemRef is removed.
                        // The ItemRef path is absolute, so each pass removes the first ItemRef
                        // still present under any top-level InvoiceLineAdd, in document order.
                        if (cstoderef.SelectSingleNode("LinkToTxn") != null)
                        {
                            // Remove LinkToTxnID---
                            XmlNode cstnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/LinkToTxnID");
                            if (cstnode != null)
                            {
                                invoiceAdd.RemoveChild(cstnode);
                            }

                            // Remove ItemRef conditionally---
                            XmlNode cstnode1 = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/InvoiceLineAdd/ItemRef");
                            if (cstnode1 != null)
                            {
                                // The detach is what changes the request; RemoveAll then empties
                                // the detached node.
                                cstnode1.ParentNode.RemoveChild(cstnode1);
                                cstnode1.RemoveAll();
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_LinkToTxn  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }

                try
                {
                    foreach (XmlNode cstoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/InvoiceLineAdd"))
                    {
                        // LinkToSalesOrder is removed from top-level lines, one removal per
                        // matching line, each taking the first occurrence still present in
                        // document order.
                        if (cstoderef.SelectSingleNode("LinkToSalesOrder") != null)
                        {
                            XmlNode cstnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/InvoiceLineAdd/LinkToSalesOrder");
                            if (cstnode != null)
                            {
                                cstnode.ParentNode.RemoveChild(cstnode);
                                cstnode.RemoveAll();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_LinkToSalesOrder  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }

                try
                {
                    // MajorVersion is trimmed and parsed as an integer; at 18 or below
                    // IsFinanceCharge is removed from InvoiceAdd. A null or non-numeric
                    // MajorVersion throws, which is logged and leaves the element in place.
                    if (Convert.ToInt32(CommonUtilities.GetInstance().MajorVersion.Trim()) <= 18)
                    {
                        foreach (XmlNode isfinanceChargenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                        {
                            if (isfinanceChargenoderef.SelectSingleNode("IsFinanceCharge") != null)
                            {
                                XmlNode isfinanceChargeAdd = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/IsFinanceCharge");
                                isfinanceChargeAdd.ParentNode.RemoveChild(isfinanceChargeAdd);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_IsFinanceCharge  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }
                try
                {
                    // A second, independent test: the supported version string is parsed as a
                    // double with the invariant culture, so the dot is the decimal separator on
                    // any locale. Convert.ToInt32 then rounds to the nearest integer, halves to
                    // even, so 7.4 gives 7 and removes IsFinanceCharge while 7.5 gives 8 and keeps
                    // it, unless the first test already removed it.
                    if (Convert.ToInt32(Convert.ToDouble(CommonUtilities.GetInstance().SuportedVersion, CultureInfo.InvariantCulture)) < 8)
                    {
                        foreach (XmlNode isfinanceChargenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                        {
                            if (isfinanceChargenoderef.SelectSingleNode("IsFinanceCharge") != null)
                            {
                                XmlNode isfinanceChargeAdd = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/IsFinanceCharge");
                                isfinanceChargeAdd.ParentNode.RemoveChild(isfinanceChargeAdd);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logExportInput = ("\r\nExportToQuickBook_IsFinanceCharge_1  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                }
                try
                {
                    // A TxnLineID under a top-level group line is removed, the first one still
                    // present for each matching group; any error here is swallowed without being
                    // logged.
                    foreach (XmlNode cstoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/InvoiceLineGroupAdd"))
                    {
                        if (cstoderef.SelectSingleNode("TxnLineID") != null)
                        {
                            XmlNode cstnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/InvoiceLineGroupAdd/TxnLineID");
                            if (cstnode != null)
                            {
                                cstnode.ParentNode.RemoveChild(cstnode);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                // requestText receives the exact XML about to be sent, so the caller can show it
                // alongside an error.
                requestText = outputXMLDoc.OuterXml;
                string fileNameWithPath = string.Empty;
                string resp = string.Empty;

                try
                {
                    // The request file is saved before sending; the returned path is passed with
                    // the response to SaveResponseFile later.
                    fileNameWithPath = CommonUtilities.GetInstance().SaveRequestFile(outputXMLDoc);

                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                    {

                        // In desktop mode a new session is begun only when no ticket is stored,
                        // and the new ticket is kept on CommonUtilities for later calls; other
                        // modes send with the stored ticketvalue.
                        if (CommonUtilities.GetInstance().QBSessionTicket == null || CommonUtilities.GetInstance().QBSessionTicket == "")
                        {
                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                        }
                        resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXMLDoc.OuterXml);



                    }
                    else
                    {
                        resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXMLDoc.OuterXml);
                    }
                }

                catch (Exception ex)
                {
                    // A failed send leaves resp empty, which the code after finally reports
                    // through ValidMessageofInvoice; the exception goes to both the invoice log
                    // and the general error log with its stack trace.
                    logExportInput = ("\r\nExportToQuickBook_QBSessionTicket  " + ex.Message);
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                    CommonUtilities.WriteErrorLog(ex.Message);
                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                }
                finally
                {
                    // Runs whether or not sending threw. LoadXml throws on text that is not XML;
                    // from inside finally that reaches the outer catch and the method returns
                    // false.
                    if (resp != string.Empty)
                    {

                        // Extract status message from QuickBooks response
                        XmlDocument outputXMLDocRs = new XmlDocument();
                        outputXMLDocRs.LoadXml(resp);

                        try
                        {
                            foreach (XmlNode oNodeRs in outputXMLDocRs.SelectNodes("/QBXML/QBXMLMsgsRs/InvoiceAddRs"))
                            {
                                // A missing statusSeverity attribute throws here and the
                                // surrounding catch logs it, skipping the error text for the rest
                                // of the response.
                                if (oNodeRs.Attributes["statusSeverity"].Value.ToString() == "Error")
                                {
                                    string codelocation = string.Empty;
                                    // codelocation stays empty when the response element has no
                                    // requestID.
                                    try { codelocation = oNodeRs.Attributes["requestID"].Value.ToString(); } catch { }


                                    // The message is split on '.' and each non-empty piece gets
                                    // its period back plus a line break: "Bad ref. Not found."
                                    // yields "Bad ref.\n Not found.\n"; empty pieces add nothing.
                                    // The location text follows.
                                    foreach (string str in oNodeRs.Attributes["statusMessage"].Value.ToString().Split('.'))
                                    {
                                        if (str != "")
                                        {
                                            statusMessage = statusMessage + str + ".\n";
                                        }
                                        if (str == "")
                                        {
                                            statusMessage = statusMessage + str;
                                        }
                                    }
                                    statusMessage = statusMessage + "The Error location is " + codelocation;
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            logExportInput = ("\r\nExportToQuickBook_statusMessage  " + ex.Message);
                            CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                        }
                        try
                        {
                            foreach (XmlNode TxnId in outputXMLDocRs.SelectNodes("/QBXML/QBXMLMsgsRs/InvoiceAddRs/InvoiceRet"))
                            {
                                // With several InvoiceRet nodes the last TxnID wins; it is stored
                                // on the shared instance, overwriting any earlier value. A missing
                                // TxnID child throws and is logged.
                                CommonUtilities.GetInstance().TxnId = TxnId["TxnID"].InnerText;
                            }

                        }
                        catch (Exception ex)
                        {
                            logExportInput = ("\r\nExportToQuickBook_TxnID_2  " + ex.Message);
                            CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                        }
                        // Saved only when a response arrived, since this whole block depends on
                        // resp being non-empty.
                        CommonUtilities.GetInstance().SaveResponseFile(resp, fileNameWithPath);
                    }
                }
                if (resp == string.Empty)
                {
                    statusMessage = statusMessage + "\n ";
                    // An empty response means sending failed or returned nothing, so the
                    // explanation comes from ValidMessageofInvoice applied to this invoice instead
                    // of from a response.
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInvoice(this);
                    statusMessage = statusMessage + "\n ";
                    return false;
                }
                else if (resp.Contains("statusSeverity=\"Error\""))
                {

                    // Failure is decided on the raw response text: any statusSeverity="Error"
                    // fails the call, so a Warn severity still counts as success.
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nExportToQuickBooks_Main  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                return false;
            }
            #endregion
        }

        // Get refnumber
        /// <summary>
        /// This function queries QuickBooks for an Invoice with the given reference number.
        /// </summary>
        /// <param name="RefNo">Reference number of the Invoice</param>
        /// <returns>QuickBooks response if Invoice exists else returns empty string</returns>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            // Builds a standalone InvoiceQueryRq with one RefNumber filter and IncludeRetElement
            // TxnID, so a match comes back carrying its TxnID. None of this object's fields are
            // used.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement InvoiceQueryRq = requestXmlDoc.CreateElement("InvoiceQueryRq");
            qbXMLMsgsRq.AppendChild(InvoiceQueryRq);

            XmlElement FullName = requestXmlDoc.CreateElement("RefNumber");
            // A null RefNo leaves the element empty; XmlDocument escapes any markup characters
            // when the request is written out.
            FullName.InnerText = RefNo;
            InvoiceQueryRq.AppendChild(FullName);


            XmlElement IncludeRetElement = requestXmlDoc.CreateElement("IncludeRetElement");
            IncludeRetElement.InnerText = "TxnID";
            InvoiceQueryRq.AppendChild(IncludeRetElement);
            string responseStr = string.Empty;
            try
            {


                // Unlike the add path, desktop mode here always ends the stored session and begins
                // a new one, replacing the ticket on CommonUtilities before sending.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, requestXmlDoc.OuterXml);

                }
                else
                {
                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, requestXmlDoc.OuterXml);
                }

            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as an empty string, the same value returned
                // when nothing matches.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }

            // Empty, Error and Warn responses all return an empty string; any other response is
            // returned whole as raw XML text.
            if (responseStr == string.Empty)
            {
                return string.Empty;
            }
            else if (responseStr.Contains("statusSeverity=\"Error\""))
            {
                return string.Empty;
            }

            else if (responseStr.Contains("statusSeverity=\"Warn\""))
            {
                return string.Empty;
            }

            return responseStr;

        }
        /// <summary>
        /// Sends an InvoiceMod built from this object for the invoice whose ID is listID, written
        /// as TxnID, with editSequence as EditSequence. The flow matches ExportToQuickBooks up to
        /// the body edits; the differences are the Add-to-Mod renames, a session restart before
        /// every send in desktop mode, and no outer try, so exceptions outside the guarded blocks
        /// reach the caller.
        /// </summary>
        public bool UpdateInvoiceInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {

            #region Code for Invoice update
            // The START marker still reads ExportToQuickBooks, so update runs appear under that
            // label in the invoice log.
            string logExportInput = string.Empty;
            #region Log entries before export to QuickBooks
            /// <summary>
            /// This function sends request to QuickBooks to Update new Invoice.
            /// </summary>
            /// <param name="statusMessage">Error Message from QuickBooks</param>
            /// <param name="requestText">Request send to QuickBooks to get error</param>
            /// <returns>True if Invoice is succesfully updated</returns>
            logExportInput = ("\r\n------------------------------------- ");
            logExportInput += "\r\nSTART  :  ExportToQuickBooks";
            CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            #endregion

            string LogDirectory = System.Windows.Forms.Application.StartupPath;
            // Same temporary naming and Program Files to ProgramData substitution as the add path.
            string fileName = LogDirectory + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";
            try
            {
                if (fileName.Contains("Program Files (x86)"))
                {
                    fileName = fileName.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    fileName = fileName.Replace("Program Files", "ProgramData");
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_LogDirectory  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                // A serialization failure is logged with its message and ends the call before
                // anything is sent.
                ObjectXMLSerializer<InvoiceQBEntry>.Save(this, fileName);
            }
            catch (Exception ex)
            {

                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_invalidData  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);

                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument outputXMLDoc = new XmlDocument();
            outputXMLDoc.Load(fileName);
            // As on the add path, only the root's inner XML is kept, as text.
            string strInvoice = outputXMLDoc.DocumentElement.InnerXml;
            outputXMLDoc = new XmlDocument();

            try
            {
                System.IO.File.Delete(fileName);
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_DeleteFile  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            outputXMLDoc.AppendChild(outputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            outputXMLDoc.AppendChild(outputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = outputXMLDoc.CreateElement("QBXML");
            outputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = outputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement InvoiceModRq = outputXMLDoc.CreateElement("InvoiceModRq");
            qbXMLMsgsRq.AppendChild(InvoiceModRq);
            XmlElement InvoiceMod = outputXMLDoc.CreateElement("InvoiceMod");
            InvoiceModRq.AppendChild(InvoiceMod);

            // Add elements are renamed to their Mod forms (InvoiceLineAdd, InvoiceLineGroupAdd,
            // AppliedToTxnAdd and ItemLineAdd) and the wrappers are stripped. Matching is on exact
            // tag text, so <InvoiceLineAddREM> is untouched by the <InvoiceLineAdd> rename and is
            // removed separately.
            strInvoice = strInvoice.Replace("<InvoicePerItemREM>", string.Empty);
            strInvoice = strInvoice.Replace("</InvoicePerItemREM>", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineAddREM />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineAdd>", "<InvoiceLineMod>");
            strInvoice = strInvoice.Replace("</InvoiceLineAdd>", "</InvoiceLineMod>");
            strInvoice = strInvoice.Replace("<InvoiceLineAdd />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineGroupAdd>", "<InvoiceLineGroupMod>");
            strInvoice = strInvoice.Replace("</InvoiceLineGroupAdd>", "</InvoiceLineGroupMod>");
            strInvoice = strInvoice.Replace("<InvoiceLineGroupAdd />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineAddREM>", string.Empty);
            strInvoice = strInvoice.Replace("</InvoiceLineAddREM>", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineGroupAddREM />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineGroupAddREM>", string.Empty);
            strInvoice = strInvoice.Replace("</InvoiceLineGroupAddREM>", string.Empty);
            strInvoice = strInvoice.Replace("<BillAddressREM />", string.Empty);
            strInvoice = strInvoice.Replace("<BillAddressREM>", string.Empty);
            strInvoice = strInvoice.Replace("</BillAddressREM>", string.Empty);
            strInvoice = strInvoice.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strInvoice = strInvoice.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            strInvoice = strInvoice.Replace("<DataExtREM />", string.Empty);
            strInvoice = strInvoice.Replace("<DataExtREM>", string.Empty);
            strInvoice = strInvoice.Replace("</DataExtREM>", string.Empty);
            strInvoice = strInvoice.Replace("<DataExt />", string.Empty);
            strInvoice = strInvoice.Replace("<LinkToTxnREM />", string.Empty);
            strInvoice = strInvoice.Replace("<LinkToTxnREM>", string.Empty);
            strInvoice = strInvoice.Replace("</LinkToTxnREM>", string.Empty);
            strInvoice = strInvoice.Replace("<LinkToTxn />", string.Empty);
            strInvoice = strInvoice.Replace("<ShipAddressREM />", string.Empty);
            strInvoice = strInvoice.Replace("<ShipAddressREM>", string.Empty);
            strInvoice = strInvoice.Replace("</ShipAddressREM>", string.Empty);
            strInvoice = strInvoice.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strInvoice = strInvoice.Replace("</ItemLineAdd>", "</ItemLineMod>");
            // Only the empty DiscountLineAddREM and ShippingLineAddREM forms are removed here;
            // filled wrappers stay in the text.
            strInvoice = strInvoice.Replace("<DiscountLineAddREM />", string.Empty);
            strInvoice = strInvoice.Replace("<ShippingLineAddREM />", string.Empty);
            // Every <ItemRef> and <ItemGroupRef> opening tag, at any depth, gets
            // <TxnLineID>-1</TxnLineID> in front, so each mapped line is sent with -1 as its line
            // ID instead of an existing one: <InvoiceLineMod><ItemRef>… becomes
            // <InvoiceLineMod><TxnLineID>-1</TxnLineID><ItemRef>….
            strInvoice = strInvoice.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            strInvoice = strInvoice.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");
            strInvoice = strInvoice.Replace("<InvoiceAddGroupREM />", string.Empty);
            // An InvoiceAddGroupREM wrapper becomes an InvoiceLineMod element and the
            // InvoiceAddGroup tags are dropped, so the wrapped content ends up inside that line.
            strInvoice = strInvoice.Replace("<InvoiceAddGroupREM>", "<InvoiceLineMod>");
            strInvoice = strInvoice.Replace("</InvoiceAddGroupREM>", "</InvoiceLineMod>");
            strInvoice = strInvoice.Replace("<InvoiceAddGroup>", string.Empty);
            strInvoice = strInvoice.Replace("</InvoiceAddGroup>", string.Empty);


            // The edited text is parsed here; unbalanced text throws out of this method because no
            // handler surrounds this line.
            InvoiceMod.InnerXml = strInvoice;


            string refnumber = string.Empty;
            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    // Phone, CurrencyRef, Fax, Email and LinkToTxnID are each removed from
                    // InvoiceMod when present, first occurrence only, each in its own try so one
                    // failure is logged and the rest still run.
                    if (invoicenoderef.SelectSingleNode("Phone") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/Phone");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removePhone  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                // Remove CurrencyRef---
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("CurrencyRef") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/CurrencyRef");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeCurrencyRef  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            try
            {
                // Remove Fax---
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("Fax") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/Fax");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeFax  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                // Remove Email---
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("Email") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/Email");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeEmail  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                // Remove LinkToTxnID---
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("LinkToTxnID") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/LinkToTxnID");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }

            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeLinkToTxnId  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("InventorySiteLocationRef") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InventorySiteLocationRef");
                        refnumber = invoicenoderef.SelectSingleNode("InventorySiteLocationRef").InnerText.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeInventorySiteLocationRef  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("RefNumber") != null)
                    {
                        // RefNumber, when present, feeds the requestID label set on InvoiceModRq
                        // below.
                        refnumber = invoicenoderef.SelectSingleNode("RefNumber").InnerText.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeRefNumber  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            if (refnumber != string.Empty)
            {
                // Here requestID goes on the InvoiceModRq element, e.g. "RefNumber :1001 RowNumber
                // (By InvoiceRefNumber) : 5"; the response handler reads requestID from
                // InvoiceModRs for the error location.
                InvoiceModRq.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By InvoiceRefNumber) : " + rowcount.ToString());

            }
            else
            {
                InvoiceModRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            try
            {
                foreach (XmlNode cstoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InvoiceLineMod"))
                {
                    // One LinkToTxn removal per top-level InvoiceLineMod that has one, each taking
                    // the first occurrence still present in document order.
                    if (cstoderef.SelectSingleNode("LinkToTxn") != null)
                    {
                        // Remove LinkToTxn---
                        XmlNode cstnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InvoiceLineMod/LinkToTxn");
                        cstnode.ParentNode.RemoveChild(cstnode);
                        cstnode.RemoveAll();
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeLinkToTxn " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                // The same two version checks as the add path decide whether IsFinanceCharge is
                // removed; a check that throws is logged and removes nothing.
                if (Convert.ToInt32(CommonUtilities.GetInstance().MajorVersion.Trim()) <= 18)
                {
                    foreach (XmlNode isfinanceChargenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                    {
                        if (isfinanceChargenoderef.SelectSingleNode("IsFinanceCharge") != null)
                        {
                            XmlNode isfinanceChargeAdd = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/IsFinanceCharge");
                            isfinanceChargeAdd.ParentNode.RemoveChild(isfinanceChargeAdd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeIsFinanceCharge " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                if (Convert.ToInt32(Convert.ToDouble(CommonUtilities.GetInstance().SuportedVersion, CultureInfo.InvariantCulture)) < 8)
                {

                    foreach (XmlNode isfinanceChargenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                    {
                        if (isfinanceChargenoderef.SelectSingleNode("IsFinanceCharge") != null)
                        {
                            XmlNode isfinanceChargeAdd = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/IsFinanceCharge");
                            isfinanceChargeAdd.ParentNode.RemoveChild(isfinanceChargeAdd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeIsFinanceCharge_2 " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            try
            {
                foreach (XmlNode cstoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InvoiceLineMod"))
                {
                    // LinkToSalesOrder is removed from top-level lines as on the add path.
                    if (cstoderef.SelectSingleNode("LinkToSalesOrder") != null)
                    {
                        XmlNode cstnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InvoiceLineMod/LinkToSalesOrder");
                        if (cstnode != null)
                        {
                            cstnode.ParentNode.RemoveChild(cstnode);
                            cstnode.RemoveAll();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeIsLinkToSalesOrder " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }


            // requestText is taken before TxnID and EditSequence are inserted, so the text handed
            // to the caller lacks those two. TxnID then goes before InvoiceMod's first child and
            // EditSequence right after it; with an empty InvoiceMod, FirstChild is null and
            // InsertBefore appends, giving the same order.
            requestText = outputXMLDoc.OuterXml;
            #region to create list id element and insert before Item element
            // Get the first child node of the invoice mod element
            XmlNode firstElementNode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").FirstChild;

            // Create new list id element
            XmlElement newTxnIdElement = outputXMLDoc.CreateElement("TxnID");

            // Insert list id element before first node i.e. before Item element
            // Set the XML data for list id
            outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").InsertBefore(newTxnIdElement, firstElementNode).InnerText = listID;

            // Create new edit sequence element
            XmlElement newEditSequenceElement = outputXMLDoc.CreateElement("EditSequence");

            // Insert edit sequence element after list id
            // Set the XML data for edit sequence
            outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").InsertAfter(newEditSequenceElement, newTxnIdElement).InnerText = editSequence;
            #endregion

            string fileNameWithPath = string.Empty;
            string resp = string.Empty;
            try
            {
                fileNameWithPath = CommonUtilities.GetInstance().SaveRequestFile(outputXMLDoc);

                // Desktop mode ends the stored session and begins a new one before each update,
                // replacing the ticket on CommonUtilities; other modes send with ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXMLDoc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXMLDoc.OuterXml);
                }

            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_QBSessionTicket_2" + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (resp != string.Empty)
                {

                    // Extract status message from QuickBooks response
                    XmlDocument outputXMLDocRs = new XmlDocument();
                    // A response that is not XML makes LoadXml throw from this finally block, and
                    // with no outer handler the exception leaves the method.
                    outputXMLDocRs.LoadXml(resp);
                    try
                    {
                        foreach (XmlNode oNodeRs in outputXMLDocRs.SelectNodes("/QBXML/QBXMLMsgsRs/InvoiceModRs"))
                        {
                            string statusSeverity = string.Empty;
                            // Each attribute read is guarded on its own, so a missing
                            // statusSeverity or requestID is logged and treated as empty; a
                            // missing statusMessage on an error response still throws and is
                            // caught below.
                            try { statusSeverity = oNodeRs.Attributes["statusSeverity"].Value.ToString(); }
                            catch (Exception ex) { logExportInput = ("\r\nUpdateInvoiceInQuickBooks_statusSeverity" + ex.Message); CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput); }
                            if (statusSeverity == "Error")
                            {
                                string codelocation = string.Empty;
                                try { codelocation = oNodeRs.Attributes["requestID"].Value.ToString(); }
                                catch (Exception ex) { logExportInput = ("\r\nUpdateInvoiceInQuickBooks_requestId" + ex.Message); CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput); }

                                foreach (string str in oNodeRs.Attributes["statusMessage"].Value.ToString().Split('.'))
                                {
                                    if (str != "")
                                    {
                                        statusMessage = statusMessage + str + ".\n";
                                    }
                                    if (str == "")
                                    {
                                        statusMessage = statusMessage + str;
                                    }
                                }
                                statusMessage = statusMessage + "The Error location is " + codelocation;
                            }

                        }

                    }
                    catch (Exception ex)
                    {
                        logExportInput = ("\r\nUpdateInvoiceInQuickBooks_error1" + ex.Message);
                        CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                    }
                    try
                    {
                        // Storing TxnID and saving the response file share one try, so a response
                        // whose InvoiceRet has no TxnID child also skips the response file.
                        foreach (XmlNode TxnId in outputXMLDocRs.SelectNodes("/QBXML/QBXMLMsgsRs/InvoiceModRs/InvoiceRet"))
                        {
                            CommonUtilities.GetInstance().TxnId = TxnId["TxnID"].InnerText;
                        }
                        CommonUtilities.GetInstance().SaveResponseFile(resp, fileNameWithPath);
                    }
                    catch (Exception ex)
                    {
                        logExportInput = ("\r\nUpdateInvoiceInQuickBooks_TxnID5" + ex.Message);
                        CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                    }
                }

            }
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                // ValidMessageofInvoice is guarded here, so its own failure is logged and the call
                // still returns false.
                try { statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInvoice(this); }
                catch (Exception ex) { logExportInput = ("\r\nUpdateInvoiceInQuickBooks_ValidMsgError" + ex.Message); CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput); }
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                // As on the add path, only an Error severity in the raw response text counts as
                // failure; warnings return true.
                return false;
            }

            return true;
            #endregion
        }

        /// <summary>
        /// Adds lines to an existing invoice. The InvoiceMod ends up holding TxnID and
        /// EditSequence, then the header fields from this object, then one line element per
        /// txnLineIDList entry carrying only that TxnLineID, then this object's lines with
        /// TxnLineID -1. Sending and response handling match UpdateInvoiceInQuickBooks.
        /// </summary>
        public bool AppendInvoiceInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string> txnLineIDList)
        {

            #region Code for Invoice update
            string logExportInput = string.Empty;
            #region Log entries before export to QuickBooks
            /// <summary>
            /// This function sends request to QuickBooks to append lines to an existing Invoice.
            /// </summary>
            /// <param name="statusMessage">Error Message from QuickBooks</param>
            /// <param name="requestText">Request send to QuickBooks to get error</param>
            /// <returns>True if Invoice is succesfully updated</returns>
            logExportInput = ("\r\n------------------------------------- ");
            logExportInput += "\r\nSTART  :  AppendInvoiceInQuickBooks";
            CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            #endregion

            string LogDirectory = System.Windows.Forms.Application.StartupPath;
            string fileName = LogDirectory + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";
            try
            {
                if (fileName.Contains("Program Files (x86)"))
                {
                    fileName = fileName.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    fileName = fileName.Replace("Program Files", "ProgramData");
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_LogDirectory " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            try
            {
                // A serialization failure is logged and ends the call before anything is sent.
                ObjectXMLSerializer<InvoiceQBEntry>.Save(this, fileName);
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_Save " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument outputXMLDoc = new XmlDocument();
            outputXMLDoc.Load(fileName);
            string strInvoice = outputXMLDoc.DocumentElement.InnerXml;
            outputXMLDoc = new XmlDocument();

            try
            {
                System.IO.File.Delete(fileName);
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_Delete " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            outputXMLDoc.AppendChild(outputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            outputXMLDoc.AppendChild(outputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = outputXMLDoc.CreateElement("QBXML");
            outputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = outputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement InvoiceModRq = outputXMLDoc.CreateElement("InvoiceModRq");
            qbXMLMsgsRq.AppendChild(InvoiceModRq);
            XmlElement InvoiceMod = outputXMLDoc.CreateElement("InvoiceMod");
            // Unlike the update path, InvoiceMod stays empty here and is filled piece by piece:
            // existing lines first, then the header is put in front of them and the new lines
            // after them.
            InvoiceModRq.AppendChild(InvoiceMod);

            try
            {
                // An entry containing GroupTxnLineID_ becomes an InvoiceLineGroupMod with that
                // prefix removed; any other becomes an InvoiceLineMod. A null list throws and is
                // logged, leaving no existing-line elements in the request.
                for (int cc = 0; cc < txnLineIDList.Count; cc++)
                {
                    if (!(txnLineIDList[cc].Contains("GroupTxnLineID_")))
                    {
                        XmlNode insertAfterNode1;
                        insertAfterNode1 = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod");

                        XmlElement InvoiceLineToAdd1;
                        InvoiceLineToAdd1 = outputXMLDoc.CreateElement("InvoiceLineMod");
                        XmlElement InvoiceLinescd1;
                        InvoiceLinescd1 = outputXMLDoc.CreateElement("TxnLineID");
                        InvoiceLinescd1.InnerText = txnLineIDList[cc];
                        InvoiceLineToAdd1.AppendChild(InvoiceLinescd1);
                        // At cc 0 InvoiceMod has no children, ChildNodes[0] is null and
                        // InsertAfter with a null reference puts the node first; at cc n it goes
                        // after child n-1, so list order is kept. ["A", "GroupTxnLineID_B", "C"]
                        // gives InvoiceLineMod A, InvoiceLineGroupMod B, InvoiceLineMod C.
                        outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").InsertAfter(InvoiceLineToAdd1, insertAfterNode1.ChildNodes[cc == 0 ? cc : cc - 1]);
                    }
                    else
                    {
                        string str = txnLineIDList[cc].Replace("GroupTxnLineID_", string.Empty);
                        XmlNode insertAfterNode1;
                        insertAfterNode1 = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod");

                        XmlElement InvoiceLineToAdd1;
                        InvoiceLineToAdd1 = outputXMLDoc.CreateElement("InvoiceLineGroupMod");
                        XmlElement InvoiceLinescd1;
                        InvoiceLinescd1 = outputXMLDoc.CreateElement("TxnLineID");
                        InvoiceLinescd1.InnerText = str;
                        InvoiceLineToAdd1.AppendChild(InvoiceLinescd1);
                        outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").InsertAfter(InvoiceLineToAdd1, insertAfterNode1.ChildNodes[cc == 0 ? cc : cc - 1]);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_GroupTxnLineID_ " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            XmlNode insertAfterNode, insertbeforenode;
            // insertAfterNode is the InvoiceMod element itself; its LastChild is read only when
            // the new lines are inserted, after the header has been placed.
            insertAfterNode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod");

            // The same Add-to-Mod renames and TxnLineID -1 insertion as the update path, so each
            // new line is told apart from the existing-line elements added above.
            strInvoice = strInvoice.Replace("<InvoicePerItemREM>", string.Empty);
            strInvoice = strInvoice.Replace("</InvoicePerItemREM>", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineAddREM />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineAdd>", "<InvoiceLineMod>");
            strInvoice = strInvoice.Replace("</InvoiceLineAdd>", "</InvoiceLineMod>");
            strInvoice = strInvoice.Replace("<InvoiceLineAdd />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineGroupAdd>", "<InvoiceLineGroupMod>");
            strInvoice = strInvoice.Replace("</InvoiceLineGroupAdd>", "</InvoiceLineGroupMod>");
            strInvoice = strInvoice.Replace("<InvoiceLineGroupAdd />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineAddREM>", string.Empty);
            strInvoice = strInvoice.Replace("</InvoiceLineAddREM>", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineGroupAddREM />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceLineGroupAddREM>", string.Empty);
            strInvoice = strInvoice.Replace("</InvoiceLineGroupAddREM>", string.Empty);
            strInvoice = strInvoice.Replace("<BillAddressREM />", string.Empty);
            strInvoice = strInvoice.Replace("<BillAddressREM>", string.Empty);
            strInvoice = strInvoice.Replace("</BillAddressREM>", string.Empty);
            strInvoice = strInvoice.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strInvoice = strInvoice.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            strInvoice = strInvoice.Replace("<DataExtREM />", string.Empty);
            strInvoice = strInvoice.Replace("<DataExtREM>", string.Empty);
            strInvoice = strInvoice.Replace("</DataExtREM>", string.Empty);
            strInvoice = strInvoice.Replace("<DataExt />", string.Empty);
            strInvoice = strInvoice.Replace("<ShipAddressREM />", string.Empty);
            strInvoice = strInvoice.Replace("<ShipAddressREM>", string.Empty);
            strInvoice = strInvoice.Replace("</ShipAddressREM>", string.Empty);
            strInvoice = strInvoice.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strInvoice = strInvoice.Replace("</ItemLineAdd>", "</ItemLineMod>");
            strInvoice = strInvoice.Replace("<DiscountLineAddREM />", string.Empty);
            strInvoice = strInvoice.Replace("<ShippingLineAddREM />", string.Empty);
            strInvoice = strInvoice.Replace("<LinkToTxnREM />", string.Empty);
            strInvoice = strInvoice.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            strInvoice = strInvoice.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");
            strInvoice = strInvoice.Replace("<InvoiceAddGroupREM />", string.Empty);
            strInvoice = strInvoice.Replace("<InvoiceAddGroupREM>", "<InvoiceLineMod>");
            strInvoice = strInvoice.Replace("</InvoiceAddGroupREM>", "</InvoiceLineMod>");
            strInvoice = strInvoice.Replace("<InvoiceAddGroup>", string.Empty);
            strInvoice = strInvoice.Replace("</InvoiceAddGroup>", string.Empty);
            // The text is split at the first line element to separate header fields from lines.
            // The group tag is used when it appears after position 0 and no plain line comes
            // before it; otherwise the split is on <InvoiceLineMod>. With no InvoiceLineMod,
            // IndexOf gives -1, the group test fails and subsets[0] is the whole text. For
            // <RefNumber>7</RefNumber><InvoiceLineMod>…, subsets[0] is <RefNumber>7</RefNumber>.
            int indexOfbeforeInvLineMod = strInvoice.IndexOf("<InvoiceLineMod>");
            int indexOfbeforeGroupsDet = strInvoice.IndexOf("<InvoiceLineGroupMod>");
            string[] subsets;
            if (indexOfbeforeGroupsDet > 0 && indexOfbeforeInvLineMod >= indexOfbeforeGroupsDet)
            {
                subsets = strInvoice.Split(new string[] { "<InvoiceLineGroupMod>" }, StringSplitOptions.None);
            }
            else
            {
                subsets = strInvoice.Split(new string[] { "<InvoiceLineMod>" }, StringSplitOptions.None);
            }

            // Split returns at least one element, so this block runs on every call; subsets[0] is
            // parsed as a fragment and placed before the first existing-line element.
            if (subsets.Length > 0)
            {
                XmlDocumentFragment docfrag;
                docfrag = outputXMLDoc.CreateDocumentFragment();
                docfrag.InnerXml = subsets[0];
                insertbeforenode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").FirstChild;
                outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").InsertBefore(docfrag, insertbeforenode);

                // Replace removes every occurrence of the header text, leaving the line elements
                // for the fragment below.
                strInvoice = strInvoice.Replace(subsets[0], string.Empty);
            }

            XmlDocumentFragment xfrag;
            xfrag = outputXMLDoc.CreateDocumentFragment();
            // The lines go after InvoiceMod's current last child, which is the last existing-line
            // element, or the header when the list was empty, so new lines follow the old ones.
            xfrag.InnerXml = strInvoice;
            outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").InsertAfter(xfrag, insertAfterNode.LastChild);
            string refnumberTemp = string.Empty;

            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    // CurrencyRef, Phone, Fax, Email and, further down, LinkToTxnID are removed
                    // from the assembled InvoiceMod as in the update path, first occurrence only,
                    // each failure logged separately.
                    if (invoicenoderef.SelectSingleNode("CurrencyRef") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/CurrencyRef");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removeCurrencyRef " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("Phone") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/Phone");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removePhone " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("Fax") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/Fax");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removeFax " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {

                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("Email") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/Email");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removeEmail " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd"))
                {
                    if (invoicenoderef.SelectSingleNode("InventorySiteLocationRef") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceAddRq/InvoiceAdd/InventorySiteLocationRef");
                        refnumberTemp = invoicenoderef.SelectSingleNode("InventorySiteLocationRef").InnerText.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removeInventorySiteLocationRef " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    // RefNumber read here labels the request through requestID on InvoiceModRq, in
                    // the same format as the update path.
                    if (invoicenoderef.SelectSingleNode("RefNumber") != null)
                    {
                        refnumberTemp = invoicenoderef.SelectSingleNode("RefNumber").InnerText.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removeRefNumber " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            if (refnumberTemp != string.Empty)
            {
                InvoiceModRq.SetAttribute("requestID", "RefNumber :" + refnumberTemp + " RowNumber (By InvoiceRefNumber) : " + rowcount.ToString());
            }
            else
            {
                InvoiceModRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            try
            {
                foreach (XmlNode cstoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InvoiceLineMod"))
                {
                    // Top-level lines lose their LinkToTxn child, one removal per matching line,
                    // each taking the first occurrence still present.
                    if (cstoderef.SelectSingleNode("LinkToTxn") != null)
                    {
                        XmlNode cstnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InvoiceLineMod/LinkToTxn");
                        cstnode.ParentNode.RemoveChild(cstnode);
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removeLinkToTxn " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            try
            {
                foreach (XmlNode invoicenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                {
                    if (invoicenoderef.SelectSingleNode("LinkToTxnID") != null)
                    {
                        XmlNode refnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/LinkToTxnID");
                        InvoiceMod.RemoveChild(refnode);
                    }
                }

            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nUpdateInvoiceInQuickBooks_removeLinkToTxnId  " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            try
            {
                // The same two version checks decide whether IsFinanceCharge is removed.
                if (Convert.ToInt32(CommonUtilities.GetInstance().MajorVersion.Trim()) <= 18)
                {
                    foreach (XmlNode isfinanceChargenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                    {
                        if (isfinanceChargenoderef.SelectSingleNode("IsFinanceCharge") != null)
                        {
                            XmlNode isfinanceChargeAdd = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/IsFinanceCharge");
                            isfinanceChargeAdd.ParentNode.RemoveChild(isfinanceChargeAdd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removeIsFinanceCharge " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }
            try
            {
                if (Convert.ToInt32(Convert.ToDouble(CommonUtilities.GetInstance().SuportedVersion, CultureInfo.InvariantCulture)) < 8)
                {
                    foreach (XmlNode isfinanceChargenoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod"))
                    {
                        if (isfinanceChargenoderef.SelectSingleNode("IsFinanceCharge") != null)
                        {
                            XmlNode isfinanceChargeAdd = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/IsFinanceCharge");
                            isfinanceChargeAdd.ParentNode.RemoveChild(isfinanceChargeAdd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_removeIsFinanceCharge_0 " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
            }

            try
            {
                // Each group line carrying a TxnLineID, whether from txnLineIDList or the -1
                // inserted before ItemGroupRef, removes one InvoiceLineMod nested inside a group
                // line, the first still present in document order. Errors here are swallowed
                // without being logged.
                foreach (XmlNode cstoderef in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InvoiceLineGroupMod"))
                {
                    if (cstoderef.SelectSingleNode("TxnLineID") != null)
                    {
                        XmlNode cstnode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod/InvoiceLineGroupMod/InvoiceLineMod");
                        if (cstnode != null)
                        {
                            cstnode.ParentNode.RemoveChild(cstnode);
                            cstnode.RemoveAll();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // As in the update path, requestText is taken before TxnID and EditSequence are added,
            // so it lacks both.
            requestText = outputXMLDoc.OuterXml;

            #region to create list id element and insert before Item element
            // Create new list id element
            XmlNode firstElementNodev = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").FirstChild;
            // TxnID goes before the first child, which is now the first header field or, with no
            // header, the first existing-line element; EditSequence is inserted right after it.
            XmlElement newTxnIdElementv = outputXMLDoc.CreateElement("TxnID");
            outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").InsertBefore(newTxnIdElementv, firstElementNodev).InnerText = listID;

            // Create new edit sequence element
            XmlElement newEditSequenceElement = outputXMLDoc.CreateElement("EditSequence");

            // Insert edit sequence element after list id
            // Set the XML data for edit sequence
            outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InvoiceModRq/InvoiceMod").InsertAfter(newEditSequenceElement, newTxnIdElementv).InnerText = editSequence;
            #endregion

            string fileNameWithPath = string.Empty;
            string resp = string.Empty;
            try
            {
                fileNameWithPath = CommonUtilities.GetInstance().SaveRequestFile(outputXMLDoc);

                // Desktop mode restarts the session before every append, as the update path does,
                // replacing the ticket on CommonUtilities; other modes use ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXMLDoc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXMLDoc.OuterXml);
                }

            }
            catch (Exception ex)
            {
                logExportInput = ("\r\nAppendInvoiceInQuickBooks_sessionTicketError " + ex.Message);
                CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (resp != string.Empty)
                {

                    // Extract status message from QuickBooks response
                    XmlDocument outputXMLDocRs = new XmlDocument();
                    // A response that is not XML makes LoadXml throw from this finally block, and
                    // the exception leaves the method.
                    outputXMLDocRs.LoadXml(resp);
                    try
                    {
                        foreach (XmlNode oNodeRs in outputXMLDocRs.SelectNodes("/QBXML/QBXMLMsgsRs/InvoiceModRs"))
                        {
                            string statusSeverity = string.Empty;
                            // A missing statusSeverity or requestID is logged and treated as
                            // empty, so only a response that actually says Error produces message
                            // text.
                            try { statusSeverity = oNodeRs.Attributes["statusSeverity"].Value.ToString(); } catch (Exception ex) { logExportInput = ("\r\nAppendInvoiceInQuickBooks_statusSeverity " + ex.Message); CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput); }
                            if (statusSeverity == "Error")
                            {
                                string codelocation = string.Empty;
                                try { codelocation = oNodeRs.Attributes["requestID"].Value.ToString(); } catch (Exception ex) { logExportInput = ("\r\nAppendInvoiceInQuickBooks_requestID " + ex.Message); CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput); }

                                // Same splitting as the add path: each non-empty sentence piece
                                // gets its period and a line break back, followed by the error
                                // location.
                                foreach (string str in oNodeRs.Attributes["statusMessage"].Value.ToString().Split('.'))
                                {
                                    if (str != "")
                                    {
                                        statusMessage = statusMessage + str + ".\n";
                                    }
                                    if (str == "")
                                    {
                                        statusMessage = statusMessage + str;
                                    }
                                }
                                statusMessage = statusMessage + "The Error location is " + codelocation;
                            }

                        }

                    }
                    catch (Exception ex)
                    {
                        logExportInput = ("\r\nAppendInvoiceInQuickBooks_finallyCode " + ex.Message);
                        CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                    }
                    try
                    {
                        foreach (XmlNode TxnId in outputXMLDocRs.SelectNodes("/QBXML/QBXMLMsgsRs/InvoiceModRs/InvoiceRet"))
                        {
                            CommonUtilities.GetInstance().TxnId = TxnId["TxnID"].InnerText;
                        }
                        // As in the update path, a failure reading TxnID also skips saving the
                        // response file.
                        CommonUtilities.GetInstance().SaveResponseFile(resp, fileNameWithPath);
                    }
                    catch (Exception ex)
                    {
                        logExportInput = ("\r\nAppendInvoiceInQuickBooks_TxnID_InnerText " + ex.Message);
                        CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput);
                    }
                }
            }
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                // An empty response falls back to ValidMessageofInvoice text, guarded so that its
                // own failure is only logged.
                try { statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInvoice(this); } catch (Exception ex) { logExportInput = ("\r\nAppendInvoiceInQuickBooks_Validmessage " + ex.Message); CommonUtilities.GetInstance().writeInvoiceErrorLog(logExportInput); }
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                // Only an Error severity in the raw response text fails the call; a warning
                // returns true.
                return false;
            }

            return true;
            #endregion
        }
    }
}
