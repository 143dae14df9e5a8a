/*
 * Fills this collection with the names of the sales tax codes defined in QuickBooks, either from a
 * desktop company file over qbXML or from QuickBooks Online through the Intuit data services query
 * API. Both paths add one QBTaxCodeList per code and return the same instance. They also replace
 * the shared CommonUtilities.TaxCodeList with a list of the names that starts with "<None>".
 * Neither method clears the collection first, so calling a method twice appends the codes again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Xml;
using Interop.QBXMLRP2Lib;
using EDI.Constant;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Security;
using System.Threading.Tasks;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Each method adds entries to this instance and returns it, so callers can either keep the
    /// object or use the return value.
    /// </summary>
    public class QBTaxCodeListCollection : Collection<QBTaxCodeList>
    {

        /// <summary>
        /// This function is used to get tax base on the Country
        /// </summary>
        public Collection<QBTaxCodeList> PopulateTaxCodeList(string QBFileName)
        {
            // Collects the plain names for the shared list. It is kept separate from the
            // collection because it also gets a leading "<None>" entry.
            List<string> TaxCodeList = new List<string>();
            XmlDocument inputTaxXMLDoc = new XmlDocument();
            inputTaxXMLDoc.AppendChild(inputTaxXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputTaxXMLDoc.AppendChild(inputTaxXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = inputTaxXMLDoc.CreateElement("QBXML");
            inputTaxXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputTaxXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement inputTaxListElement = null;

            // CA and US company files hold tax codes as SalesTaxCodes, so they get a
            // SalesTaxCodeQueryRq. Any other CountryVersion queries ItemSalesTax items instead.
            // The response parsing further down has to make the same choice.
            if (CommonUtilities.GetInstance().CountryVersion == "CA" || CommonUtilities.GetInstance().CountryVersion == "US")
            {
                inputTaxListElement = inputTaxXMLDoc.CreateElement("SalesTaxCodeQueryRq");
            }
            else
            {
                inputTaxListElement = inputTaxXMLDoc.CreateElement("ItemSalesTaxQueryRq");
            }

            qbXMLMsgsRq.AppendChild(inputTaxListElement);
            inputTaxListElement.SetAttribute("requestID", "1");
            XmlElement includeRetElementForClassRef = inputTaxXMLDoc.CreateElement("IncludeRetElement");
            // Asking only for Name keeps each returned record down to the one field that is read.
            inputTaxListElement.AppendChild(includeRetElementForClassRef).InnerText = "Name";

            string ticket = string.Empty;
            string resp = string.Empty;
            // In desktop mode the current session is ended and a new one is opened on QBFileName.
            // The new ticket is stored in the shared QBSessionTicket so that later requests reuse
            // it.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                    CommonUtilities.GetInstance().QBSessionTicket = ticket;
                     resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputTaxXMLDoc.OuterXml);
                }
                catch (Exception ex)
                {
                    // Errors from the desktop path are rethrown with only the original message.
                    throw new Exception(ex.Message);
                }
            }
            else
            {
                try
                {
                    // Without the desktop button the stored ticketvalue is used as it is. Any
                    // failure is swallowed, which leaves resp empty.
                    ticket = CommonUtilities.GetInstance().ticketvalue;
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputTaxXMLDoc.OuterXml);
                }
                catch
                {

                }
            }
            // An empty response skips parsing. The collection then stays as it was, and the shared
            // TaxCodeList is left unchanged.
            if (resp != string.Empty)
            {
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(resp);

                XmlNodeList taxNodeList = null;
                if (CommonUtilities.GetInstance().CountryVersion == "CA" || CommonUtilities.GetInstance().CountryVersion == "US")
                {
                    taxNodeList = outputXMLDoc.GetElementsByTagName("SalesTaxCodeRet");
                }
                else
                {
                    taxNodeList = outputXMLDoc.GetElementsByTagName("ItemSalesTaxRet");
                }
                foreach (XmlNode node in taxNodeList)
                {
                    QBTaxCodeList taxListCode = new QBTaxCodeList();
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name.Equals("Name"))
                        {
                            taxListCode.Name = childNode.InnerText;
                            TaxCodeList.Add(childNode.InnerText);
                        }
                    }
                    // An entry is added even when its record has no Name child, and its Name then
                    // stays unset.
                    this.Add(taxListCode);
                }

                // "<None>" goes to index 0 so that the choice meaning no tax code comes first. For
                // example, codes "Tax" and "Non" give "<None>", "Tax", "Non".
                TaxCodeList.Insert(0, "<None>");
                CommonUtilities.GetInstance().TaxCodeList = TaxCodeList;
            }
            return this;
        }
        public async Task<Collection<QBTaxCodeList>> PopulateTaxCodeListOnline()
        {
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext();
            DataService dataService = new DataService(serviceContext);
            QueryService<TaxCode> taxQuery = new QueryService<TaxCode>(serviceContext);
            List<string> taxCodeList = new List<string>();
            Boolean status = true;
            // Fetches every TaxCode in the online company with a single query.
            ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> taxListObject = new ReadOnlyCollection<Intuit.Ipp.Data.TaxCode>(taxQuery.ExecuteIdsQuery("Select * From TaxCode", QueryOperationType.query));
            
            QBTaxCodeList qbTaxList = new QBTaxCodeList();

            foreach (Intuit.Ipp.Data.TaxCode invoice in taxListObject)
            {
                // Inactive codes are skipped, so they appear neither in the collection nor in the
                // shared name list.
                if (invoice.Active == status)
                {
                    qbTaxList.Name = invoice.Name.ToString();
                    taxCodeList.Add(invoice.Name.ToString());
                    this.Add(qbTaxList);
                    // A fresh object is made after each Add. Reusing the same one would leave
                    // every entry pointing at the last name assigned.
                    qbTaxList = new QBTaxCodeList();
                }
            }
            // The online list gets the same leading "<None>" entry as the desktop list, even when
            // no active codes were found.
            taxCodeList.Insert(0, "<None>");
            CommonUtilities.GetInstance().TaxCodeList = taxCodeList;
            return this;
        }
    }
}
