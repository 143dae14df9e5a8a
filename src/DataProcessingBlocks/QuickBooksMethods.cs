/*
 * Reads and writes QuickBooks items through the qbXML request processor held by the
 * CommonUtilities singleton. Each method builds a qbXML request with XmlDocument, ends the session
 * recorded in the singleton's QBSessionTicket, begins a new one, sends the request and branches on
 * the statusSeverity of the response. Items are looked up by full name and created one level at a
 * time along a ':'-separated name. Four string custom fields, Length, Width, Height and Weight,
 * are read from items or written to them. Writing goes through ItemDataFieldsQuery, which chooses
 * between UpdateItemDataExtfields and DefineItemDataExtFields followed by CreateItemDataExtFields.
 * The two value-writing methods open no session of their own and send on the ticket their caller
 * has just opened. Most failures go to the error log rather than being thrown.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Interop.QBXMLRP2Lib;
namespace DataProcessingBlocks
{
    /// <summary>
    /// Every method reads and replaces the one QBSessionTicket in the CommonUtilities singleton, so
    /// all calls share one session slot and each call ends the session left by the one before it.
    /// Two calls running at once would therefore end each other's sessions.
    /// </summary>
    public class QuickBooksMethods
    {
        string status = string.Empty;
        /// <summary>
        /// Fills the ref arguments with the item's Length, Width, Height and Weight custom field
        /// values. A ref argument is written only when the response has status Info and holds a
        /// DataExtRet with exactly that name. Otherwise the caller's value stays as passed in, so
        /// callers should seed the refs with defaults. This method opens the company file named by
        /// QBFileName.
        /// </summary>
        public void GetItemCustomFields(string itemName, string QBFileName, ref string length, ref string width, ref string height, ref string weight)
        {
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            // The qbxml processing instruction tells the request processor which qbXML version the
            // body uses. The version string comes from CommonUtilities, so every request built in
            // this class is sent at that same version.
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // Each request document here holds a single request. So onError only governs later
            // requests that do not exist, and the outcome is read from that one response's
            // statusSeverity.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement itemQueryRq = inputXmlDoc.CreateElement("ItemQueryRq");
            qbXMLMsgsRq.AppendChild(itemQueryRq);
            // QuickBooks echoes requestID in the response, but nothing in this class reads it
            // back.
            itemQueryRq.SetAttribute("requestID", "1");
            // FullName is matched against the item's whole hierarchical name, so a sub-item must
            // be passed as its full colon-separated path, for example "Parts:Bolts".
            XmlElement fullName = inputXmlDoc.CreateElement("FullName");
            fullName.InnerText = itemName;
            itemQueryRq.AppendChild(fullName);
            // OwnerID 0 asks QuickBooks to return the item's public custom fields as DataExtRet
            // elements. Without it the parsing below would find no DataExtRet, and every ref
            // argument would keep its incoming value.
            XmlElement ownerID = inputXmlDoc.CreateElement("OwnerID");
            ownerID.InnerText = "0";
            itemQueryRq.AppendChild(ownerID);
            // OuterXml serialises the whole document, declaration and processing instruction
            // included, into the string that ProcessRequest takes.
            string inputXMLDocsAsString = inputXmlDoc.OuterXml;
            string sessionTicket = string.Empty;
            string responseXML = string.Empty;
            // The previous shared session is ended first, and any failure is ignored because there
            // may be no open session. The ticket opened below is also stored in the shared
            // QBSessionTicket, so the next call ends it.
            try
            {
                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
            }
            catch
            {
            }
            try
            {
               // qbFileOpenDoNotCare lets QuickBooks open the company file in single-user or
               // multi-user mode, whichever is available. The local sessionTicket is then used for
               // the request on the next line.
               sessionTicket = CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(sessionTicket, inputXMLDocsAsString);                
            }
            catch (Exception ex)
            {
                // A failure in BeginSession or ProcessRequest is only logged. responseXML is then
                // still empty, so the finally block skips parsing and the ref arguments stay
                // unchanged.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Parsing sits in finally, so it runs on both paths, but only a non-empty response
                // is read. Exceptions raised in this block are not caught by the catch above and
                // reach the caller. That includes exceptions from LoadXml or from a missing node
                // or attribute.
                if (responseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseXML);
                    string statusSeverity = string.Empty;
                    // One ItemQueryRq was sent, so one ItemQueryRs is expected. If several came
                    // back, the last one's severity would be kept. If none came back,
                    // statusSeverity stays empty and nothing is read.
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                    {
                        statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                    }
                    // Only Info leads to reading the fields. Warn or Error leave every ref
                    // argument as it was.
                    if (statusSeverity == "Info")
                    {
                        // GetElementsByTagName searches the whole response, so DataExtRet elements
                        // are found wherever they sit under the returned item.
                        XmlNodeList itemRets = outputXMLDoc.GetElementsByTagName("DataExtRet");
                        foreach (XmlNode itemRet in itemRets)
                        {
                            string DataExtName = itemRet.SelectSingleNode("DataExtName").InnerText;
                            // Names are compared exactly and case-sensitively, so "length" or any
                            // other custom field name is ignored. If two DataExtRet share a name,
                            // the later one in document order wins.
                            switch (DataExtName)
                            {
                                case "Length":
                                    {
                                        // InnerText is taken as is, so the results are plain
                                        // strings such as "12.5" with no trimming or conversion.
                                        length = itemRet.SelectSingleNode("DataExtValue").InnerText;
                                        break;
                                    }

                                case "Width":
                                    {
                                        width = itemRet.SelectSingleNode("DataExtValue").InnerText;
                                        break;
                                    }

                                case "Height":
                                    {
                                        height = itemRet.SelectSingleNode("DataExtValue").InnerText;
                                        break;
                                    }

                                case "Weight":
                                    {
                                        weight = itemRet.SelectSingleNode("DataExtValue").InnerText;
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reports whether an item with this full name exists in the given company file. It returns
        /// false only when the ItemQueryRs severity is Error or Warn. Info gives true, and so does
        /// every other outcome. That covers an empty response, a logged exception and a response
        /// with no ItemQueryRs. For example, if BeginSession throws, the method ends at the final
        /// return true.
        /// </summary>
        public bool ItemQuery(string itemName, string QBFileName)
        {
            // The request is built exactly as in GetItemCustomFields, OwnerID 0 included, but only
            // the severity of the response is used here.
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement itemQueryRq = inputXmlDoc.CreateElement("ItemQueryRq");
            qbXMLMsgsRq.AppendChild(itemQueryRq);
            itemQueryRq.SetAttribute("requestID", "1");
            XmlElement fullName = inputXmlDoc.CreateElement("FullName");
            fullName.InnerText = itemName;
            itemQueryRq.AppendChild(fullName);
            XmlElement ownerID = inputXmlDoc.CreateElement("OwnerID");
            ownerID.InnerText = "0";
            itemQueryRq.AppendChild(ownerID);
            string inputXMLDocsAsString = inputXmlDoc.OuterXml;
            string sessionTicket = string.Empty;
            string responseXML = string.Empty;
            try
            {
                // Any exception from ending the previous shared session is swallowed, so the new
                // session below is still attempted.
                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
            }
            catch
            {
            }
            try
            {
                // As in GetItemCustomFields, this uses the file passed in, and the new ticket
                // is also stored in the shared QBSessionTicket.
                sessionTicket = CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);

                responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(sessionTicket, inputXMLDocsAsString);
                // An empty response skips every check and falls through to the final return true.
                if (responseXML != string.Empty)
                {
                    //Parse the response XML string into an XmlDocument
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseXML);
                    string statusSeverity = string.Empty;
                    // If several ItemQueryRs came back, the last one's severity decides. With
                    // none, statusSeverity stays empty and the method reaches the final return
                    // true.
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                    {
                        statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                    }
                    if (statusSeverity == "Info")
                    {
                        return true;
                    }
                    else if (statusSeverity == "Error" || statusSeverity=="Warn")
                    {
                        // Warn is treated the same as Error, so any warning from the query makes
                        // the item count as absent.
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and fall through to return true. That includes one from
                // LoadXml on a response that is not well-formed XML.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            // Reached after an empty response, after a logged exception, and after any severity
            // other than Info, Error or Warn.
            return true;
        }
        /// <summary>
        /// Creates the item named by itemName, and each missing level above it, walking its
        /// ':'-separated path from the top. For each level it queries the path so far. When that
        /// query returns Error or Warn, it sends an add request of the kind named by the default
        /// settings' Type, with the level's name and a ParentRef to the levels above. The four
        /// custom fields are set only when the last level was added here with status Info. All
        /// sessions in this method open the file named by the QBFILE app setting.
        /// </summary>
        public void CreateQBItem(string itemName, string QBFileName, string length, string width, string height, string weight)
        {
            try
            {
                // The defaults are read once before the loop. So every level created in this call
                // gets the same item type, tax code and accounts.
                DefaultAccountSettings dac = new DefaultAccountSettings();
                dac = dac.GetDefaultAccountSettings();

                string[] parents = new string[15];
                // Split replaces the 15-slot array, so the loop runs once per ':'-separated part.
                // For example, "Parts:Bolts:M6" gives ["Parts", "Bolts", "M6"], which is three
                // levels. A doubled, leading or trailing colon yields an empty part.
                parents = itemName.Split(':');
                for (int i = 0; i < parents.Length; i++)
                {
                    int k = 0;
                    int j = 0;
                    // A fresh request document is made for each level, so nothing from the
                    // previous level's query carries over.
                    XmlDocument inputXmlDoc = new XmlDocument();
                    // Empty parts, such as the middle one in "Parts::M6", are skipped entirely: no
                    // query and no add are sent for them. A part made only of spaces is not empty
                    // and is still processed.
                    if (parents[i] != null && parents[i] != string.Empty)
                    {
                        inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
                        inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                        XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
                        inputXmlDoc.AppendChild(qbXML);
                        XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
                        qbXML.AppendChild(qbXMLMsgsRq);
                        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                        XmlElement itemQueryRq = inputXmlDoc.CreateElement("ItemQueryRq");
                        qbXMLMsgsRq.AppendChild(itemQueryRq);
                        itemQueryRq.SetAttribute("requestID", "1");
                        // For deeper levels, the query name is rebuilt from the trimmed parts 0
                        // through i, each followed by ':'. Parts that trim to empty are skipped.
                        // For "Parts:Bolts:M6" at i = 2 this gives "Parts:Bolts:M6:".
                        if (i > 0)
                        {
                            if (parents[i] != null && parents[i] != string.Empty)
                            {
                                XmlElement fullName = inputXmlDoc.CreateElement("FullName");
                                for (j = 0; j <= i; j++)
                                {
                                    if (parents[j].Trim() != string.Empty)
                                    {
                                        fullName.InnerText = fullName.InnerText + parents[j].Trim() + ":";
                                    }
                                }
                                // If every part up to i trims to empty, no FullName is appended,
                                // and the ItemQueryRq goes out with no name in it.
                                if (fullName.InnerText != string.Empty)
                                {
                                    itemQueryRq.AppendChild(fullName);
                                }
                            }
                        }
                        else
                        {
                            // The top level uses the part as is, with no trimming and no trailing
                            // ':'. So " Parts" keeps its leading space here, while deeper levels
                            // trim it.
                            XmlElement fullName = inputXmlDoc.CreateElement("FullName");
                            fullName.InnerText = parents[i];
                            itemQueryRq.AppendChild(fullName);
                        }
                        string inputXMLDocsAsString = inputXmlDoc.OuterXml;
                        string sessionTicket = string.Empty;
                        string responseXML = string.Empty;
                        try
                        {
                            // Each level ends the shared session and opens a new one. A path of
                            // three new levels therefore opens a session for every query and for
                            // every add.
                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                        }
                        catch
                        {
                        }
                        try
                        {
                            try
                            {
                                // The company file is taken from the QBFILE app setting, as in
                                // ItemDataFieldsQuery and DefineItemDataExtFields.
                                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CommonUtilities.GetAppSettingValue("QBFILE"), QBFileMode.qbFileOpenDoNotCare);
                                responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocsAsString);
                            }
                            catch (Exception ex)
                            {
                                // A failed BeginSession or ProcessRequest is logged here.
                                // responseXML stays empty, so the finally block does nothing for
                                // this level: no add is tried and the loop moves on to the next
                                // part.
                                CommonUtilities.WriteErrorLog(ex.Message);
                                CommonUtilities.WriteErrorLog(ex.StackTrace);
                            }
                        }
                        finally
                        {
                            // The check runs in finally, so it is reached after both paths. An
                            // exception thrown while parsing here leaves this try block and is
                            // caught by the method's outer catch, which stops all remaining
                            // levels.
                            if (responseXML != string.Empty)
                            {
                                XmlDocument outputXMLDoc = new XmlDocument();
                                outputXMLDoc.LoadXml(responseXML);
                                string statusSeverity = string.Empty;
                                // The last ItemQueryRs decides the severity. Without one,
                                // statusSeverity stays empty and this level is neither created nor
                                // logged.
                                foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                {
                                    statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                                }
                                // The severity has already been copied into a string, so clearing
                                // the parsed response does not affect the branch below.
                                outputXMLDoc.RemoveAll();
                                // Error or Warn from the query is taken to mean the path does not
                                // exist yet, so only then is an add sent. Info means it exists,
                                // and the loop moves on. That is how existing parent levels are
                                // reused rather than added again.
                                if (statusSeverity == "Error" || statusSeverity == "Warn")
                                {
                                    // The item kind must be one of three exact, case-sensitive
                                    // strings: "NonInventoryPart", "Service" or "InventoryPart".
                                    // For any other Type value, no add is sent for a missing level
                                    // and nothing is logged.
                                    if (dac.Type == "NonInventoryPart")
                                    {
                                        XmlDocument inputXmlDoc1 = new XmlDocument();
                                        inputXmlDoc1.AppendChild(inputXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                        inputXmlDoc1.AppendChild(inputXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement qbXML1 = inputXmlDoc1.CreateElement("QBXML");
                                        inputXmlDoc1.AppendChild(qbXML1);
                                        XmlElement qbXMLMsgsRq1 = inputXmlDoc1.CreateElement("QBXMLMsgsRq");
                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                        XmlElement itemAddRq = inputXmlDoc1.CreateElement("ItemNonInventoryAddRq");
                                        qbXMLMsgsRq1.AppendChild(itemAddRq);
                                        itemAddRq.SetAttribute("requestID", "1");
                                        XmlElement itemAdd = inputXmlDoc1.CreateElement("ItemNonInventoryAdd");
                                        itemAddRq.AppendChild(itemAdd);
                                        XmlElement name = inputXmlDoc1.CreateElement("Name");
                                        // Name holds only this level's own part, untrimmed. The
                                        // item's place in the tree comes from the ParentRef below.
                                        name.InnerText = parents[i];
                                        itemAdd.AppendChild(name);
                                        // ParentRef is built from the trimmed parts 0 through i -
                                        // 1, each followed by ':'. For "Parts:Bolts:M6" at i = 2
                                        // it is "Parts:Bolts:". The top level, i = 0, gets no
                                        // ParentRef.
                                        if (i > 0 && parents[i] != null && parents[i] != string.Empty)
                                        {
                                            XmlElement fullName = inputXmlDoc1.CreateElement("FullName");
                                            for (k = 0; k <= (i - 1); k++)
                                            {
                                                if (parents[k].Trim() != string.Empty)
                                                {
                                                    fullName.InnerText = fullName.InnerText + parents[k].Trim() + ":";
                                                }
                                            }
                                            // If all levels above trim to empty, no ParentRef is
                                            // appended and the add request carries only the name.
                                            if (fullName.InnerText != string.Empty)
                                            {
                                                // ParentRef is attached to itemAdd before its
                                                // FullName child is added. The serialised XML is the
                                                // same as if it were built in the other order.
                                                XmlElement parent = inputXmlDoc1.CreateElement("ParentRef");
                                                itemAdd.AppendChild(parent);
                                                parent.AppendChild(fullName);
                                            }
                                        }
                                        // The tax code is sent only when it is non-empty and at
                                        // most three characters long. "Tax" or "Non" is sent,
                                        // while a longer value such as "Taxable" is left out of
                                        // the request.
                                        if (dac.TaxCode != string.Empty && dac.TaxCode.Length < 4)
                                        {
                                            // qbXML expects the child elements of an add in schema
                                            // order. SalesTaxCodeRef therefore has to follow Name
                                            // and ParentRef and come before SalesOrPurchase, so
                                            // this order of appends must be kept.
                                            XmlElement taxCodeRef = inputXmlDoc1.CreateElement("SalesTaxCodeRef");
                                            itemAdd.AppendChild(taxCodeRef);
                                            XmlElement Name = inputXmlDoc1.CreateElement("FullName");
                                            Name.InnerText = dac.TaxCode;
                                            taxCodeRef.AppendChild(Name);
                                        }
                                        // SalesOrPurchase is attached only after it has gained an
                                        // AccountRef, so an element with no content is never sent.
                                        // With no income account in the settings, the item is
                                        // added without SalesOrPurchase.
                                        XmlElement salesPurchase = inputXmlDoc1.CreateElement("SalesOrPurchase");
                                        bool checkSalesPurchaseEntry = false;
                                        if (dac.IncomeAccount != string.Empty)
                                        {
                                            XmlElement incomeAccount = inputXmlDoc1.CreateElement("AccountRef");
                                            salesPurchase.AppendChild(incomeAccount);
                                            XmlElement incomeAcc = inputXmlDoc1.CreateElement("FullName");
                                            incomeAcc.InnerText = dac.IncomeAccount;
                                            incomeAccount.AppendChild(incomeAcc);
                                            checkSalesPurchaseEntry = true;
                                        }
                                        if (checkSalesPurchaseEntry)
                                        {
                                            itemAdd.AppendChild(salesPurchase);
                                        }
                                        string inputXMLDocsAsString1 = inputXmlDoc1.OuterXml;
                                        string sessionTicket1 = string.Empty;
                                        string responseXML1 = string.Empty;
                                        try
                                        {
                                            // The session opened for this level's query is ended
                                            // here, before the add opens its own session.
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CommonUtilities.GetAppSettingValue("QBFILE"), QBFileMode.qbFileOpenDoNotCare);

                                            // An exception from the session or from the add
                                            // request is logged by the catch below, and the loop
                                            // goes on to the next part.
                                            responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocsAsString1);
                                            if (responseXML1 != string.Empty)
                                            {
                                                XmlDocument outputXMLDoc1 = new XmlDocument();
                                                outputXMLDoc1.LoadXml(responseXML1);
                                                string statusSeverity1 = string.Empty;
                                                string statusMessage1 = string.Empty;
                                                // Each kind of add is answered under its own
                                                // response element, ItemNonInventoryAddRs here.
                                                foreach (XmlNode oNode in outputXMLDoc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemNonInventoryAddRs"))
                                                {
                                                    statusSeverity1 = oNode.Attributes["statusSeverity"].Value.ToString();
                                                    statusMessage1 = oNode.Attributes["statusMessage"].Value.ToString();
                                                    // Custom fields are written only when this is the
                                                    // last part and the add returned Info. They use the
                                                    // full itemName as passed in, for example
                                                    // "Parts:Bolts:M6", so the values go to the item
                                                    // with that full name. Each ItemDataFieldsQuery call
                                                    // ends and reopens the shared session. If the last
                                                    // level already existed, this add never runs and no
                                                    // custom fields are written.
                                                    if (i == (parents.Length - 1) && statusSeverity1 == "Info")
                                                    {
                                                        ItemDataFieldsQuery(itemName, "Length", length);
                                                        ItemDataFieldsQuery(itemName, "Width", width);
                                                        ItemDataFieldsQuery(itemName, "Height", height);
                                                        ItemDataFieldsQuery(itemName, "Weight", weight);
                                                    }
                                                    if (statusSeverity1 == "Error" || statusSeverity1 == "Warn")
                                                    {
                                                        // Error and Warn messages from the add are logged,
                                                        // and processing continues. So when a parent level
                                                        // fails to be added, deeper levels are still tried.
                                                        CommonUtilities.WriteErrorLog(statusMessage1);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }
                                    }
                                    else if (dac.Type == "Service")
                                    {
                                        // The service branch builds the same request as the
                                        // non-inventory one: name, ParentRef, tax code and a
                                        // SalesOrPurchase income account. It uses ItemServiceAddRq
                                        // and ItemServiceAdd in place of the non-inventory
                                        // elements.
                                        XmlDocument inputXmlDoc1 = new XmlDocument();
                                        inputXmlDoc1.AppendChild(inputXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                        inputXmlDoc1.AppendChild(inputXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement qbXML1 = inputXmlDoc1.CreateElement("QBXML");
                                        inputXmlDoc1.AppendChild(qbXML1);
                                        XmlElement qbXMLMsgsRq1 = inputXmlDoc1.CreateElement("QBXMLMsgsRq");
                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                        XmlElement itemAddRq = inputXmlDoc1.CreateElement("ItemServiceAddRq");
                                        qbXMLMsgsRq1.AppendChild(itemAddRq);
                                        itemAddRq.SetAttribute("requestID", "1");
                                        XmlElement itemAdd = inputXmlDoc1.CreateElement("ItemServiceAdd");
                                        itemAddRq.AppendChild(itemAdd);
                                        XmlElement name = inputXmlDoc1.CreateElement("Name");
                                        name.InnerText = parents[i];
                                        itemAdd.AppendChild(name);
                                        if (i > 0 && parents[i] != null && parents[i] != string.Empty)
                                        {
                                            XmlElement fullName = inputXmlDoc1.CreateElement("FullName");
                                            for (k = 0; k <= (i - 1); k++)
                                            {
                                                if (parents[k].Trim() != string.Empty)
                                                {
                                                    fullName.InnerText = fullName.InnerText + parents[k].Trim() + ":";
                                                }
                                            }
                                            if (fullName.InnerText != string.Empty)
                                            {
                                                XmlElement parent = inputXmlDoc1.CreateElement("ParentRef");
                                                itemAdd.AppendChild(parent);
                                                parent.AppendChild(fullName);
                                            }
                                        }
                                        if (dac.TaxCode != string.Empty && dac.TaxCode.Length < 4)
                                        {
                                            XmlElement taxCodeRef = inputXmlDoc1.CreateElement("SalesTaxCodeRef");
                                            itemAdd.AppendChild(taxCodeRef);
                                            XmlElement Name = inputXmlDoc1.CreateElement("FullName");
                                            Name.InnerText = dac.TaxCode;
                                            taxCodeRef.AppendChild(Name);
                                        }
                                        XmlElement salesPurchase = inputXmlDoc1.CreateElement("SalesOrPurchase");
                                        bool checkSalesPurchaseEntry = false;
                                        if (dac.IncomeAccount != string.Empty)
                                        {
                                            XmlElement incomeAccount = inputXmlDoc1.CreateElement("AccountRef");
                                            salesPurchase.AppendChild(incomeAccount);
                                            XmlElement incomeAcc = inputXmlDoc1.CreateElement("FullName");
                                            incomeAcc.InnerText = dac.IncomeAccount;
                                            incomeAccount.AppendChild(incomeAcc);
                                            checkSalesPurchaseEntry = true;
                                        }
                                        if (checkSalesPurchaseEntry)
                                        {
                                            itemAdd.AppendChild(salesPurchase);
                                        }
                                        string inputXMLDocsAsString1 = inputXmlDoc1.OuterXml;
                                        string sessionTicket1 = string.Empty;
                                        string responseXML1 = string.Empty;
                                        try
                                        {
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CommonUtilities.GetAppSettingValue("QBFILE"), QBFileMode.qbFileOpenDoNotCare);

                                            responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocsAsString1);
                                            if (responseXML1 != string.Empty)
                                            {
                                                XmlDocument outputXMLDoc1 = new XmlDocument();
                                                outputXMLDoc1.LoadXml(responseXML1);
                                                string statusSeverity1 = string.Empty;
                                                string statusMessage1 = string.Empty;
                                                // The response is read from ItemServiceAddRs to
                                                // match the request that was sent.
                                                foreach (XmlNode oNode in outputXMLDoc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs"))
                                                {
                                                    statusSeverity1 = oNode.Attributes["statusSeverity"].Value.ToString();
                                                    statusMessage1 = oNode.Attributes["statusMessage"].Value.ToString();
                                                    if (i == (parents.Length - 1) && statusSeverity1 == "Info")
                                                    {
                                                        ItemDataFieldsQuery(itemName, "Length", length);
                                                        ItemDataFieldsQuery(itemName, "Width", width);
                                                        ItemDataFieldsQuery(itemName, "Height", height);
                                                        ItemDataFieldsQuery(itemName, "Weight", weight);
                                                    }
                                                    if (statusSeverity1 == "Error" || statusSeverity1 == "Warn")
                                                    {
                                                        CommonUtilities.WriteErrorLog(statusMessage1);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }
                                    }
                                    else if (dac.Type == "InventoryPart")
                                    {
                                        // The inventory branch differs from the other two in its
                                        // accounts. The income, cost of goods sold and asset
                                        // accounts go directly under ItemInventoryAdd as
                                        // IncomeAccountRef, COGSAccountRef and AssetAccountRef,
                                        // with no SalesOrPurchase wrapper. Each is sent only when
                                        // its setting is non-empty.
                                        XmlDocument inputXmlDoc1 = new XmlDocument();
                                        inputXmlDoc1.AppendChild(inputXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                        inputXmlDoc1.AppendChild(inputXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement qbXML1 = inputXmlDoc1.CreateElement("QBXML");
                                        inputXmlDoc1.AppendChild(qbXML1);
                                        XmlElement qbXMLMsgsRq1 = inputXmlDoc1.CreateElement("QBXMLMsgsRq");
                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                        XmlElement itemAddRq = inputXmlDoc1.CreateElement("ItemInventoryAddRq");
                                        qbXMLMsgsRq1.AppendChild(itemAddRq);
                                        itemAddRq.SetAttribute("requestID", "1");
                                        XmlElement itemAdd = inputXmlDoc1.CreateElement("ItemInventoryAdd");
                                        itemAddRq.AppendChild(itemAdd);
                                        XmlElement name = inputXmlDoc1.CreateElement("Name");
                                        name.InnerText = parents[i];
                                        itemAdd.AppendChild(name);
                                        if (i > 0 && parents[i] != null && parents[i] != string.Empty)
                                        {
                                            XmlElement fullName = inputXmlDoc1.CreateElement("FullName");
                                            for (k = 0; k <= (i - 1); k++)
                                            {
                                                if (parents[k].Trim() != string.Empty)
                                                {
                                                    fullName.InnerText = fullName.InnerText + parents[k].Trim() + ":";
                                                }
                                            }
                                            if (fullName.InnerText != string.Empty)
                                            {
                                                XmlElement parent = inputXmlDoc1.CreateElement("ParentRef");
                                                itemAdd.AppendChild(parent);
                                                parent.AppendChild(fullName);
                                            }
                                        }
                                        if (dac.TaxCode != string.Empty && dac.TaxCode.Length < 4)
                                        {
                                            XmlElement taxCodeRef = inputXmlDoc1.CreateElement("SalesTaxCodeRef");
                                            itemAdd.AppendChild(taxCodeRef);
                                            XmlElement Name = inputXmlDoc1.CreateElement("FullName");
                                            Name.InnerText = dac.TaxCode;
                                            taxCodeRef.AppendChild(Name);
                                        }
                                        // These references follow the tax code in the order
                                        // income, COGS, asset, which matches the element order
                                        // qbXML expects for an inventory add.
                                        if (dac.IncomeAccount != string.Empty)
                                        {
                                            XmlElement incomeAccount = inputXmlDoc1.CreateElement("IncomeAccountRef");
                                            itemAdd.AppendChild(incomeAccount);
                                            XmlElement incomeAcc = inputXmlDoc1.CreateElement("FullName");
                                            incomeAcc.InnerText = dac.IncomeAccount;
                                            incomeAccount.AppendChild(incomeAcc);
                                        }
                                        if (dac.COGSAccount != string.Empty)
                                        {
                                            XmlElement cogsAccount = inputXmlDoc1.CreateElement("COGSAccountRef");
                                            itemAdd.AppendChild(cogsAccount);
                                            XmlElement cogsAcc = inputXmlDoc1.CreateElement("FullName");
                                            cogsAcc.InnerText = dac.COGSAccount;
                                            cogsAccount.AppendChild(cogsAcc);
                                        }
                                        if (dac.AssetAccount != string.Empty)
                                        {
                                            XmlElement assetAccount = inputXmlDoc1.CreateElement("AssetAccountRef");
                                            itemAdd.AppendChild(assetAccount);
                                            XmlElement assetAcc = inputXmlDoc1.CreateElement("FullName");
                                            assetAcc.InnerText = dac.AssetAccount;
                                            assetAccount.AppendChild(assetAcc);
                                        }
                                        string inputXMLDocsAsString1 = inputXmlDoc1.OuterXml;
                                        string sessionTicket1 = string.Empty;
                                        string responseXML1 = string.Empty;
                                        try
                                        {
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CommonUtilities.GetAppSettingValue("QBFILE"), QBFileMode.qbFileOpenDoNotCare);

                                            responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocsAsString1);
                                            if (responseXML1 != string.Empty)
                                            {
                                                XmlDocument outputXMLDoc1 = new XmlDocument();
                                                outputXMLDoc1.LoadXml(responseXML1);
                                                string statusSeverity1 = string.Empty;
                                                string statusMessage1 = string.Empty;
                                                // The response is read from ItemInventoryAddRs to
                                                // match the request that was sent.
                                                foreach (XmlNode oNode in outputXMLDoc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAddRs"))
                                                {
                                                    statusSeverity1 = oNode.Attributes["statusSeverity"].Value.ToString();
                                                    statusMessage1 = oNode.Attributes["statusMessage"].Value.ToString();
                                                    if (i == (parents.Length - 1) && statusSeverity1 == "Info")
                                                    {
                                                        ItemDataFieldsQuery(itemName, "Length", length);
                                                        ItemDataFieldsQuery(itemName, "Width", width);
                                                        ItemDataFieldsQuery(itemName, "Height", height);
                                                        ItemDataFieldsQuery(itemName, "Weight", weight);
                                                    }
                                                    if (statusSeverity1 == "Error" || statusSeverity1 == "Warn")
                                                    {
                                                        CommonUtilities.WriteErrorLog(statusMessage1);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions not handled inside the loop end the whole method here, so later
                // levels and the custom fields are skipped. An example is an exception while
                // parsing a query response in the finally block.
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Writes the four custom field values to an existing item by calling ItemDataFieldsQuery
        /// once per field, in the order Length, Width, Height, Weight. Each call opens its own
        /// session on the QBFILE file. A failure for one field is logged inside that call and does
        /// not stop the others.
        /// </summary>
        public void UpdateQBItem(string itemName, string QBFileName, string length, string width, string height, string weight)
        {
            DefaultAccountSettings dac = new DefaultAccountSettings();
            dac.GetDefaultAccountSettings();

            ItemDataFieldsQuery(itemName, "Length", length);
            ItemDataFieldsQuery(itemName, "Width", width);
            ItemDataFieldsQuery(itemName, "Height", height);
            ItemDataFieldsQuery(itemName, "Weight", weight);
        }
        /// <summary>
        /// Sets one custom field value on one item. It asks QuickBooks for the names of all custom
        /// field definitions assigned to items. If DataExtName is among them and is one of Length,
        /// Width, Height or Weight, the value is changed through UpdateItemDataExtfields. Otherwise
        /// the definition is added through DefineItemDataExtFields and then the value through
        /// CreateItemDataExtFields. The session opened here stays in the shared ticket for the
        /// update call.
        /// </summary>
        public void ItemDataFieldsQuery(string itemName, string DataExtName, string DataExtValue)
        {
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // DataExtDefQueryRq lists custom field definitions rather than values. AssignToObject
            // Item limits the list to definitions that apply to items.
            XmlElement itemQueryRq = inputXmlDoc.CreateElement("DataExtDefQueryRq");
            qbXMLMsgsRq.AppendChild(itemQueryRq);
            itemQueryRq.SetAttribute("requestID", "1");
            XmlElement fullName = inputXmlDoc.CreateElement("AssignToObject");
            fullName.InnerText = "Item";
            itemQueryRq.AppendChild(fullName);
            // IncludeRetElement trims each returned DataExtDefRet to its DataExtName, which is the
            // only part read below.
            XmlElement ownerID = inputXmlDoc.CreateElement("IncludeRetElement");
            ownerID.InnerText = "DataExtName";
            itemQueryRq.AppendChild(ownerID);
            string inputXMLDocsAsString = inputXmlDoc.OuterXml;
            string responseXML = string.Empty;            
            try
            {
                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
            }
            catch
            {
            }
            try
            {
                // If opening the session or sending the query throws, the catch logs it, and
                // neither the update path nor the define path runs.
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CommonUtilities.GetAppSettingValue("QBFILE"), QBFileMode.qbFileOpenDoNotCare);
                responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocsAsString);
                if (responseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseXML);
                    string extName = string.Empty;
                    bool isUpdate = false;
                    foreach (XmlNode extRet in outputXMLDoc.GetElementsByTagName("DataExtDefRet"))
                    {
                        // The first exact, case-sensitive name match sets isUpdate. This check
                        // then stops the loop, so a name listed more than once is updated only
                        // once.
                        if (isUpdate)
                        {
                            break;
                        }
                        if (extRet.SelectSingleNode("DataExtName").InnerText == DataExtName)
                        {
                            // Only the four known names set isUpdate. For any other name, a
                            // matching definition still leaves isUpdate false, and the
                            // define-and-create path below runs for it.
                            switch (DataExtName)
                            {
                                case "Length":
                                    isUpdate = true;
                                    UpdateItemDataExtfields(itemName, DataExtName, DataExtValue);
                                    break;
                                case "Width":
                                    isUpdate = true;
                                    UpdateItemDataExtfields(itemName, DataExtName, DataExtValue);
                                    break;
                                case "Height":
                                    isUpdate = true;
                                    UpdateItemDataExtfields(itemName, DataExtName, DataExtValue);
                                    break;
                                case "Weight":
                                    isUpdate = true;
                                    UpdateItemDataExtfields(itemName, DataExtName, DataExtValue);
                                    break;
                            }
                        }
                    }
                    // Reached when no definition matched, including when the response listed none.
                    // For example, the first time Weight is written to any item, the Weight
                    // definition is added and then this item's value is added.
                    if (!isUpdate)
                    {
                        // The order matters: the definition has to exist before a value can be
                        // added for it. CreateItemDataExtFields also sends on the session that
                        // DefineItemDataExtFields has just opened.
                        DefineItemDataExtFields(itemName, DataExtName, DataExtValue);
                        CreateItemDataExtFields(itemName, DataExtName, DataExtValue);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }            
        }       
        /// <summary>
        /// Adds a public text custom field definition named DataExtName that applies to items. The
        /// request carries only the field name, so one definition serves all items. The method ends
        /// the current shared session and opens a new one. That session stays in QBSessionTicket
        /// for the CreateItemDataExtFields call that follows in ItemDataFieldsQuery.
        /// </summary>
        public void DefineItemDataExtFields(string ItemName, string DataExtName, string DataExtValue)
        {
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement itemQueryRq = inputXmlDoc.CreateElement("DataExtDefAddRq");
            qbXMLMsgsRq.AppendChild(itemQueryRq);
            itemQueryRq.SetAttribute("requestID", "1");
            XmlElement fullName = inputXmlDoc.CreateElement("DataExtDefAdd");
            itemQueryRq.AppendChild(fullName);
            // OwnerID 0 makes the definition public. It is the same owner used by the item query
            // and the DataExtAdd and DataExtMod requests, so all of them refer to the same field.
            XmlElement ownerID = inputXmlDoc.CreateElement("OwnerID");
            ownerID.InnerText = "0";
            fullName.AppendChild(ownerID);
            XmlElement dataName = inputXmlDoc.CreateElement("DataExtName");
            dataName.InnerText = DataExtName;
            fullName.AppendChild(dataName);
            XmlElement dataExtType = inputXmlDoc.CreateElement("DataExtType");
            // STR255TYPE holds text of up to 255 characters, so values are stored as the strings
            // passed in, such as "12.5".
            dataExtType.InnerText = "STR255TYPE";
            fullName.AppendChild(dataExtType);
            XmlElement assignToObject = inputXmlDoc.CreateElement("AssignToObject");
            assignToObject.InnerText = "Item";
            fullName.AppendChild(assignToObject);            
            string inputXMLDocsAsString = inputXmlDoc.OuterXml;
            string responseXML = string.Empty;
            try
            {
                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
            }
            catch
            {
            }
            try
            {
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CommonUtilities.GetAppSettingValue("QBFILE"), QBFileMode.qbFileOpenDoNotCare);
                responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocsAsString);
                if (responseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseXML);
                    string statusCode = string.Empty;
                    string statusMessage = string.Empty;
                    foreach (XmlNode itemQueryRs in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/DataExtDefAddRs"))
                    {
                        statusCode = itemQueryRs.Attributes["statusSeverity"].Value.ToString();
                        statusMessage = itemQueryRs.Attributes["statusMessage"].Value.ToString();
                        // Error and Warn responses are only logged. ItemDataFieldsQuery goes on to
                        // add the value whatever this response says.
                        if (statusCode == "Error" || statusCode == "Warn")
                        {
                            CommonUtilities.WriteErrorLog(statusMessage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
        }
        /// <summary>
        /// Adds a value for DataExtName to the item whose full name is ItemName. It neither ends
        /// nor begins a session: the request goes out on whatever ticket is in the shared
        /// QBSessionTicket. It therefore has to be called right after a method that opened one, as
        /// happens in ItemDataFieldsQuery and UpdateItemDataExtfields. Any exception from
        /// ProcessRequest is only logged.
        /// </summary>
        public void CreateItemDataExtFields(string ItemName, string DataExtName, string DataExtValue)
        {
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement itemQueryRq = inputXmlDoc.CreateElement("DataExtAddRq");
            qbXMLMsgsRq.AppendChild(itemQueryRq);
            itemQueryRq.SetAttribute("requestID", "1");
            XmlElement fullName = inputXmlDoc.CreateElement("DataExtAdd");
            itemQueryRq.AppendChild(fullName);
            XmlElement ownerID = inputXmlDoc.CreateElement("OwnerID");
            ownerID.InnerText = "0";
            fullName.AppendChild(ownerID);
            XmlElement dataName = inputXmlDoc.CreateElement("DataExtName");
            dataName.InnerText = DataExtName;
            fullName.AppendChild(dataName);
            // ListDataExtType Item, together with ListObjRef, names the list entry that receives
            // the value. ItemName must be the item's full colon-separated name.
            XmlElement listDataExtTtType = inputXmlDoc.CreateElement("ListDataExtType");
            listDataExtTtType.InnerText = "Item";
            fullName.AppendChild(listDataExtTtType);
            XmlElement listObjectRef = inputXmlDoc.CreateElement("ListObjRef");
            fullName.AppendChild(listObjectRef);
            XmlElement listFullName = inputXmlDoc.CreateElement("FullName");
            listFullName.InnerText = ItemName;
            listObjectRef.AppendChild(listFullName);
            XmlElement dataExtValue = inputXmlDoc.CreateElement("DataExtValue");
            // The value is sent exactly as given; an empty string still sends an empty
            // DataExtValue element.
            dataExtValue.InnerText = DataExtValue; 
            fullName.AppendChild(dataExtValue);
            string inputXMLDocsAsString = inputXmlDoc.OuterXml;
            string responseXML = string.Empty;            
            try
            {                
                responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocsAsString);
                if (responseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseXML);
                    string statusCode = string.Empty;
                    string statusMessage = string.Empty;
                    foreach (XmlNode itemQueryRs in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/DataExtAddRs"))
                    {
                        statusCode = itemQueryRs.Attributes["statusSeverity"].Value.ToString();
                        statusMessage = itemQueryRs.Attributes["statusMessage"].Value.ToString();
                        // Error and Warn responses are logged and not retried.
                        if (statusCode == "Error" || statusCode == "Warn")
                        {
                            CommonUtilities.WriteErrorLog(statusMessage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
        }
        /// <summary>
        /// Changes the value of DataExtName on the item ItemName with a DataExtMod request. It
        /// sends on the shared session already open and neither ends nor begins one.
        /// ItemDataFieldsQuery calls it only when a definition with that name exists.
        /// </summary>
        public void UpdateItemDataExtfields(string ItemName, string DataExtName, string DataExtValue)
        {
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // DataExtModRq takes the same OwnerID, name, list type and item reference as the
            // DataExtAdd request, so both requests address the same stored value.
            XmlElement itemQueryRq = inputXmlDoc.CreateElement("DataExtModRq");
            qbXMLMsgsRq.AppendChild(itemQueryRq);
            itemQueryRq.SetAttribute("requestID", "1");
            XmlElement fullName = inputXmlDoc.CreateElement("DataExtMod");
            itemQueryRq.AppendChild(fullName);
            XmlElement ownerID = inputXmlDoc.CreateElement("OwnerID");
            ownerID.InnerText = "0";
            fullName.AppendChild(ownerID);
            XmlElement dataName = inputXmlDoc.CreateElement("DataExtName");
            dataName.InnerText = DataExtName;
            fullName.AppendChild(dataName);
            XmlElement listDataExtTtType = inputXmlDoc.CreateElement("ListDataExtType");
            listDataExtTtType.InnerText = "Item";
            fullName.AppendChild(listDataExtTtType);
            XmlElement listObjectRef = inputXmlDoc.CreateElement("ListObjRef");
            fullName.AppendChild(listObjectRef);
            XmlElement listFullName = inputXmlDoc.CreateElement("FullName");
            listFullName.InnerText = ItemName;
            listObjectRef.AppendChild(listFullName);
            // DataExtMod is sent even when the item has no value yet for this field. In that case
            // the response is "Error" or "Warn", which is logged, and the value is then added
            // with DataExtAdd.
            XmlElement dataValue = inputXmlDoc.CreateElement("DataExtValue");
            dataValue.InnerText = DataExtValue;
            fullName.AppendChild(dataValue);
            string inputXMLDocsAsString = inputXmlDoc.OuterXml;
            string responseXML = string.Empty;
            try
            {                
                // This is sent on the ticket ItemDataFieldsQuery opened just before calling this
                // method.
                responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocsAsString);
                if (responseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseXML);
                    string statusCode = string.Empty;
                    string statusMessage = string.Empty;
                    foreach (XmlNode itemQueryRs in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/DataExtModRs"))
                    {
                        statusCode = itemQueryRs.Attributes["statusSeverity"].Value.ToString();
                        statusMessage = itemQueryRs.Attributes["statusMessage"].Value.ToString();
                        if (statusCode == "Error" || statusCode == "Warn")
                        {
                            CommonUtilities.WriteErrorLog(statusMessage);
                            // The fallback sends on the same shared ticket, which nothing has
                            // ended since the DataExtMod request, and it logs any failure of its
                            // own.
                            CreateItemDataExtFields(ItemName, DataExtName, DataExtValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
        }
    }
}
