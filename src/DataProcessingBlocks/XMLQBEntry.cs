/*
 * Sends qbXML requests to QuickBooks through the request processor and session ticket held by
 * CommonUtilities, then reads the status attributes of the replies. ExportXMLToQuickBooks submits
 * an add request and reports whether it succeeded. checkAndGetXMLRefNoExistInQuickBook looks up a
 * transaction by RefNumber and returns its TxnID and EditSequence. UpdateXMLInQuickBooks turns an
 * add request read from a file into a modify request that carries those two values, then submits
 * it. Status text goes into the caller's StringBuilder, and exceptions from the processor call are
 * written to the error log.
 */
using System;
using System.Text;
using System.Xml;
using Interop.QBXMLRP2Lib;
using System.Collections;

namespace DataProcessingBlocks
{
    public class XMLQBEntry
    {
        #region
        /// <summary>
        /// Saves the request, sends it, and appends every AddRs statusMessage to statusMessage.
        /// Returns false if no response arrived or if the reply holds any Error severity; otherwise
        /// returns true.
        /// </summary>
        public bool ExportXMLToQuickBooks(ref StringBuilder statusMessage, string AppName, string importType, XmlDocument requestXmlDoc)
        {
            string responseXMLStr = string.Empty;
            string strFaultString = string.Empty;
            string requestFileName = string.Empty;
            try
            {
                // The returned file name is passed to SaveResponseFile later, so the response is
                // stored against this request.
                requestFileName = CommonUtilities.GetInstance().SaveRequestFile(requestXmlDoc);
                // If this throws, responseXMLStr stays empty, and the empty-response branch below
                // reports a validation message instead.
                responseXMLStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, requestXmlDoc.OuterXml);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // The finally block runs even after a logged exception, but only a non-empty
                // response is parsed and saved.
                if (responseXMLStr != string.Empty)
                {
                    XmlDocument responsexmlDoc = new XmlDocument();
                    responsexmlDoc.LoadXml(responseXMLStr);
                    // Reply nodes are named from importType; for example, importType "Invoice"
                    // reads /QBXML/QBXMLMsgsRs/InvoiceAddRs.
                    foreach (XmlNode errorNode in responsexmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + importType + "AddRs"))
                    {
                        string severtyLevel = errorNode.Attributes["statusSeverity"].Value.ToString();
                        strFaultString += errorNode.Attributes["statusMessage"].Value.ToString();
                    }
                    statusMessage.AppendLine();
                    statusMessage.AppendLine();
                    statusMessage.Append(strFaultString);
                    CommonUtilities.GetInstance().SaveResponseFile(responseXMLStr, requestFileName);
                }
            }
            // An empty response means the call failed or returned nothing, so ValidMessageofqbXML
            // supplies the fault text, wrapped in newline-space pairs.
            if (responseXMLStr == string.Empty)
            {
                strFaultString += "\n ";
                strFaultString += CommonUtilities.GetInstance().ValidMessageofqbXML(requestXmlDoc.OuterXml);
                strFaultString += "\n ";
                statusMessage.AppendLine();
                statusMessage.AppendLine();
                statusMessage.Append(strFaultString);
                return false;
            }
            else if (responseXMLStr.Contains("statusSeverity=\"Error\""))
            {
                // This is a plain substring test, so any Error severity anywhere in the reply
                // fails the whole export.
                return false;
            }
            return true;
        }
        #endregion
        #region Validation for existing RefNumber
        /// <summary>
        /// Builds an importType QueryRq filtered by RefNumber and returns a Hashtable that maps
        /// TxnID to EditSequence. The table is empty after an exception, an empty reply, an Error
        /// or Warn status, or a Ret missing either value. It never holds more than one entry.
        /// </summary>
        public Hashtable checkAndGetXMLRefNoExistInQuickBook(string RefNo, string AppName, string importType)
        {
            XmlDocument requestXmlDoc = new XmlDocument();

            Hashtable htxmlIDEdit = new Hashtable();

            // The header matches the one UpdateXMLInQuickBooks builds: an ISO-8859-1 declaration,
            // then a qbxml processing instruction carrying SuportedVersion.
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // With stopOnError, processing stops at the first failing request in the message set.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // For importType "Invoice", this gives InvoiceQueryRq with a single RefNumber child.
            XmlElement classQueryRq = requestXmlDoc.CreateElement(importType + "QueryRq");
            qbXMLMsgsRq.AppendChild(classQueryRq);
            XmlElement fullName = requestXmlDoc.CreateElement("RefNumber");
            fullName.InnerText = RefNo;
            classQueryRq.AppendChild(fullName);
            string QueryResult = string.Empty;
            try
            {
                // In desktop mode the current session is ended and a new one begun, and the fresh
                // ticket is stored in QBSessionTicket before the query runs. Otherwise the query
                // uses ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    QueryResult = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, requestXmlDoc.OuterXml);
                }
                else
                {
                    QueryResult = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, requestXmlDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // On any failure to reach the processor, the caller gets an empty table, the same
                // result as "not found".
                return htxmlIDEdit;
            }

            if (QueryResult == string.Empty)
            {
                return htxmlIDEdit;
            }
            else if (QueryResult.Contains("statusSeverity=\"Error\""))
            {
                return htxmlIDEdit;

            }
            else if (QueryResult.Contains("statusSeverity=\"Warn\""))
            {
                return htxmlIDEdit;

            }
            else if (QueryResult != string.Empty)
            {
                //get Value ID an Edit Sequence
                string xmlID = string.Empty;
                string xmlEditSequence = string.Empty;
                XmlDocument responsexmlDoc = new XmlDocument();
                responsexmlDoc.LoadXml(QueryResult);
                // When several Ret nodes match, each one overwrites the previous values, so the
                // TxnID and EditSequence of the last Ret are used.
                foreach (XmlNode errorNode in responsexmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + importType + "QueryRs/" + importType + "Ret"))
                {
                    if (errorNode.SelectSingleNode("TxnID") != null)
                    {
                        xmlID = errorNode.SelectSingleNode("TxnID").InnerText.ToString();
                    }
                    if (errorNode.SelectSingleNode("EditSequence") != null)
                    {
                        xmlEditSequence = errorNode.SelectSingleNode("EditSequence").InnerText.ToString();
                    }
                }

                // Both values are required, because the modify request needs the ID and the
                // current edit sequence together.
                if (xmlID != string.Empty && xmlEditSequence != string.Empty)
                {
                    htxmlIDEdit.Add(xmlID, xmlEditSequence);
                }
                return htxmlIDEdit; 
            }
            else
            {
                return htxmlIDEdit;
            }
        }

        #endregion
        
        /// <summary>
        /// Rewrites the add request stored in FileName into a modify request for the transaction
        /// given by listID and editSequence, sends it, and appends status text to statusMessage.
        /// Returns false on an empty response or on any Error severity; otherwise returns true.
        /// </summary>
        public bool UpdateXMLInQuickBooks(ref StringBuilder statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, string importType, string FileName)
        {
            string strFaultString = string.Empty;
            #region Import XML data
            XmlDocument XMLDoc = new XmlDocument();
            // Loading happens outside the try block, so a missing or malformed file throws to the
            // caller.
            XMLDoc.Load(FileName);

            XmlNode newNodes = XMLDoc.DocumentElement;
            
            // Only the inner XML of the old root is kept; it is placed under a fresh QBXML root
            // with the current declaration and version.
            string xmlValue = XMLDoc.DocumentElement.InnerXml;
            XMLDoc = new XmlDocument();
            XMLDoc.AppendChild(XMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            XMLDoc.AppendChild(XMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = XMLDoc.CreateElement("QBXML");
            XMLDoc.AppendChild(qbXML);

            // The tag renames are plain string replacements and match only these exact spellings.
            // For importType "Invoice", both <InvoiceAdd defMacro="MACROTYPE"> and <InvoiceAdd>
            // become <InvoiceMod>.
            xmlValue = xmlValue.Replace("<" + importType + "Add defMacro=\"MACROTYPE\">", "<" + importType + "Mod>");
            xmlValue = xmlValue.Replace("<" + importType + "Add>", "<" + importType + "Mod>");
            xmlValue = xmlValue.Replace("</" + importType + "Add>", "</" + importType + "Mod>");
            xmlValue = xmlValue.Replace("<" + importType + "AddRq>", "<" + importType + "ModRq>");
            xmlValue = xmlValue.Replace("</" + importType + "AddRq>", "</" + importType + "ModRq>");

            xmlValue = xmlValue.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            xmlValue = xmlValue.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            xmlValue = xmlValue.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            xmlValue = xmlValue.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            xmlValue = xmlValue.Replace("<" + importType + "LineAdd>", "<" + importType + "LineMod>");
            xmlValue = xmlValue.Replace("</" + importType + "LineAdd>", "</" + importType + "LineMod>");
            xmlValue = xmlValue.Replace("<" + importType + "LineGroupAdd>", "<" + importType + "LineGroupMod>");
            xmlValue = xmlValue.Replace("</" + importType + "LineGroupAdd>", "</" + importType + "LineGroupMod>");

            xmlValue = xmlValue.Replace("<ItemLineAdd>", "<ItemLineMod>");
            xmlValue = xmlValue.Replace("</ItemLineAdd>", "</ItemLineMod>");

            // A TxnLineID of -1 goes in front of each ItemRef and ItemGroupRef, which tells
            // QuickBooks to add each line as a new line in the modified transaction.
            xmlValue = xmlValue.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            xmlValue = xmlValue.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");

            // Assigning InnerXml parses the rewritten string, so it throws if the replacements
            // leave the tags unbalanced.
            qbXML.InnerXml = xmlValue;
            newNodes = XMLDoc.DocumentElement;
            XmlElement InnerElement = (XmlElement)newNodes.ChildNodes[0].ChildNodes[0].ChildNodes[0];

            string RefNumber = string.Empty;

            // Phone, Fax and Email are removed from the Mod element. Each loop tests every Mod
            // node, but the removal uses the first match in the whole document, so each pass
            // removes one element.
            foreach (XmlNode node in XMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod"))
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    XmlNode nonPhone = XMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod/Phone");
                    nonPhone.ParentNode.RemoveChild(nonPhone);
                }
            }

            foreach (XmlNode node in XMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    XmlNode nonFax = XMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod/Fax");
                    nonFax.ParentNode.RemoveChild(nonFax);
                }
            }

            foreach (XmlNode node in XMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    XmlNode nonEmail = XMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod/Email");
                    nonEmail.ParentNode.RemoveChild(nonEmail);
                }
            }
            // The RefNumber comes from the last Mod node that has one; it is used only to label
            // requestID.
            foreach (XmlNode node1 in XMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod"))
            {
                if (node1.SelectSingleNode("RefNumber") != null)
                {
                    RefNumber = node1.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }

            // LinkToTxn is removed from the line Mod elements, again taking the first match in the
            // document each time.
            foreach (XmlNode node1 in XMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod/" + importType + "LineMod"))
            {
                if (node1.SelectSingleNode("LinkToTxn") != null)
                {
                    XmlNode nonEmail = XMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod/" + importType + "LineMod/LinkToTxn");
                    nonEmail.ParentNode.RemoveChild(nonEmail);
                }
            }

            // element is the ModRq. Its requestID reads, for example, "RefNumber :1001 RowNumber
            // : 5", or "Row Number : 5" when there is no RefNumber, and it is read back from the
            // reply as the error location.
            XmlElement element = (XmlElement)newNodes.ChildNodes[0].ChildNodes[0];
            if (RefNumber != string.Empty)
            {
                element.SetAttribute("requestID", "RefNumber :" + RefNumber + " RowNumber  : " + rowcount.ToString());
            }
            else
            {
                element.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // TxnID and EditSequence have to be the first children of the Mod element, so TxnID
            // goes before the current first child and EditSequence goes right after TxnID.
            XmlNode FirstCustomer = XMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod").FirstChild;
            //create the new element node
            XmlElement TxnID = XMLDoc.CreateElement("TxnID");
            // InsertBefore returns the inserted node, so InnerText is set on the new TxnID
            // element.
            XMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod").InsertBefore(TxnID, FirstCustomer).InnerText = listID;
            XmlElement editSequenceElement = XMLDoc.CreateElement("EditSequence");
            XMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + importType + "ModRq/" + importType + "Mod").InsertAfter(editSequenceElement, TxnID).InnerText = editSequence;
            #endregion

            string responseXMLStr = string.Empty;
            try
            {
                // If this call fails, the exception is logged and the response stays empty, which
                // makes the method return false.
                responseXMLStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, XMLDoc.OuterXml);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (responseXMLStr != string.Empty)
                {
                    XmlDocument responsexmlDoc = new XmlDocument();
                    responsexmlDoc.LoadXml(responseXMLStr);
                    foreach (XmlNode errorNode in responsexmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + importType + "ModRs"))
                    {
                        string severtyLevel = string.Empty;
                        // A missing attribute is ignored here, which leaves the severity empty.
                        try
                        {
                            severtyLevel = errorNode.Attributes["statusSeverity"].Value.ToString();
                            strFaultString += errorNode.Attributes["statusMessage"].Value.ToString();
                        }
                        catch
                        {
                            
                        }
                        // For an Error reply, the fault text gains the requestID as the error
                        // location, followed by the statusMessage again.
                        if (severtyLevel == "Error")
                        {
                            string statusCode = string.Empty;
                            try
                            {
                                statusCode = errorNode.Attributes["requestID"].Value.ToString();                                
                            }
                            catch
                            {
                            }
                            strFaultString += "\n ";
                            strFaultString = strFaultString + "\nThe Error location is " + statusCode + "\n";
                            strFaultString += errorNode.Attributes["statusMessage"].Value.ToString();
                        }
                        
                    }
                    statusMessage.AppendLine();
                    statusMessage.AppendLine();
                    statusMessage.Append(strFaultString);
                }
            }
            // As in ExportXMLToQuickBooks, an empty reply or any Error severity anywhere in the
            // reply counts as failure.
            if (responseXMLStr == string.Empty)
            {
                return false;
            }

            else if (responseXMLStr.Contains("statusSeverity=\"Error\""))
            {
                return false;

            }
            return true;
        }
    }
}
