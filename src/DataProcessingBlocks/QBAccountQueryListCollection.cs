/*
 * Fills this collection with QuickBooks account and item names, from QuickBooks Desktop through
 * qbXML requests or from QuickBooks Online through the IPP query service. Desktop methods build a
 * qbXML query, send it through the request processor shared in CommonUtilities, and append one
 * entry per returned Ret element. Online methods await a service context and append each active
 * record that passes a type test. Every Populate method appends to this same instance and returns
 * it, so earlier entries stay. In desktop mode each request restarts the shared session on the
 * given file and stores the new ticket for later calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Interop.QBXMLRP2Lib;
using System.Data;
using EDI.Constant;
using Streams;
using TransactionImporter;
using Intuit.Ipp.Core;
using Intuit.Ipp.Exception;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Security;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using DataProcessingBlocks;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.ComponentModel;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Collection Stores Account(GL) In Quickbooks File
    /// </summary>
    public class QBAccountQueryListCollection : Collection<QBAccountQueryList>
    {
        /// <summary>
        /// Raw account-list XML from the latest GetAllAccountList or GetAllAccountNameType call
        /// whose fetch was non-empty; it stays empty until one of them gets data.
        /// </summary>
        string XmlFileData = string.Empty;
        #region  Added for 17.1 release
        /// <summary>
        /// Adds Income Account List in the Collection
        /// </summary>
        /// <param name="QBFileName">QuickBooks Opened File Name as String</param>
           /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public Collection<QBAccountQueryList> PopulateIncomeAccountQuery(string QBFileName)
        {
            // Builds the request as a nested XML tree: declaration, qbxml processing instruction,
            // QBXML root, QBXMLMsgsRq, and one AccountQueryRq filtered to Income accounts. The
            // tree is serialized with OuterXml when it is sent.
            XmlDocument inputxmldoc = new XmlDocument();
            //Create QBXML Request Child
            inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
            // The qbxml processing instruction carries the version held in
            // CommonUtilities.SuportedVersion at call time, so the request format follows that
            // shared setting.
            inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputxmldoc.CreateElement("QBXML");
            inputxmldoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError tells QuickBooks to stop at the first failing request in the message
            // set; since this set holds only one request, it governs just that one.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement ItemQueryRq = inputxmldoc.CreateElement("AccountQueryRq");
            qbXMLMsgsRq.AppendChild(ItemQueryRq);
            // requestID is fixed at 1; only one request is sent, so no response has to be matched
            // back to its request by ID.
            ItemQueryRq.SetAttribute("requestID", "1");
            XmlElement AccountType = inputxmldoc.CreateElement("AccountType");
            // AppendChild returns the appended node, so InnerText is set on the new AccountType
            // element, restricting the query to Income accounts.
            ItemQueryRq.AppendChild(AccountType).InnerText = "Income";
            XmlElement IncludeRetElement = inputxmldoc.CreateElement("IncludeRetElement");
            // IncludeRetElement FullName limits each returned account to its FullName, which is
            // the one child the parse loop below reads.
            ItemQueryRq.AppendChild(IncludeRetElement).InnerText = "FullName";

            // The response stays empty if the desktop branch fails; the check below treats an
            // empty response as no results.
            string responseQBAccountXML = string.Empty, Ticket = string.Empty;
            // Desktop mode ends the shared session and opens a new one on QBFileName before
            // querying. The new ticket is stored back as the shared session ticket.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                // Any exception from ending, beginning or processing is swallowed and leaves the
                // response empty, so the method returns the collection without new entries.
                try
                {
                    // The old ticket is read from QBSessionTicket here, before it is overwritten
                    // two lines down, so the previous session is the one that gets closed.
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    // qbFileOpenDoNotCare opens QBFileName without asking for single-user or
                    // multi-user mode.
                    Ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                    CommonUtilities.GetInstance().QBSessionTicket = Ticket;
                    // The response is requested on the freshly begun session, which is now also
                    // the ticket held in CommonUtilities.
                    responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(Ticket, inputxmldoc.OuterXml);
                }
                catch
                { }
            }
            else
            {
                //Connect to QuickBooks and begin a session
                responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputxmldoc.OuterXml);
            }

            // Only a non-empty response is parsed. LoadXml sits outside any try, so a malformed
            // response surfaces to the caller as an exception.
            if (responseQBAccountXML != string.Empty)
            {
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(responseQBAccountXML);
                //Filter the Data from response XML Doc from Account returun type
                XmlNodeList QBXmlAccountList = outputXMLDoc.GetElementsByTagName("AccountRet");
                // Each AccountRet element becomes one entry, in document order. An AccountRet with
                // no FullName child still adds an entry, whose FullName keeps the new object's
                // default.
                foreach (XmlNode node in QBXmlAccountList)
                {
                    //Create QBAccountList Object
                    QBAccountQueryList QBAccountList = new QBAccountQueryList();
                    //Copy the Values from Node To bject
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        // The element-name comparison is exact and case-sensitive, matching the
                        // name requested through IncludeRetElement.
                        if (cNode.Name.Equals("FullName"))
                        {
                            QBAccountList.FullName = cNode.InnerText;
                        }

                    }
                    //Add The Item in Collection
                    Add(QBAccountList);
                }
            }
            // Returns this instance, so the result also holds any entries left by an earlier
            // Populate call on it.
            return this;
        }

        /// <summary>
        /// Adds Income Account List in the Collection
        /// </summary>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public async Task<Collection<QBAccountQueryList>> PopulateIncomeAccountOnline()
        {
            // Awaits the shared QuickBooks Online service context from CommonUtilities. This is
            // the only await, so all the filtering below runs synchronously after it.
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext();
            DataService dataservice = new DataService(serviceContext);

            // One entry object is filled per match and replaced after each Add, so every
            // collection slot holds its own instance.
            QBAccountQueryList QBAccountList = new QBAccountQueryList();
            QueryService<Account> accountQueryService = new QueryService<Account>(serviceContext);
            List<string> lis = new List<string>();
            bool status = true;
            // With ItemType Inventory, accounts are matched on sub-type SalesOfProductIncome
            // instead of the broader Income type used otherwise. For example, an active Income
            // account with sub-type ServiceFeeIncome is kept by the else branch but skipped here.
            if (CommonUtilities.GetInstance().ItemType == "Inventory")
            {
                // STARTPOSITION 1 MAXRESULTS 1000 returns at most the first 1000 accounts, so an
                // account beyond that window is never seen by this filter.
                foreach (Account a in new ReadOnlyCollection<Account>(accountQueryService.ExecuteIdsQuery("Select * from Account STARTPOSITION 1 MAXRESULTS 1000")))
                {
                    // Inactive accounts are skipped; status is always true in this method.
                    if (a.Active == status)
                    {
                        // The sub-type is compared as text against the enum member name
                        // SalesOfProductIncome, so the match is exact and case-sensitive.
                        if (a.AccountSubType.ToString() == AccountSubTypeEnum.SalesOfProductIncome.ToString())
                        {
                            // FullyQualifiedName gives the parent-qualified account name, so
                            // sub-accounts appear with their parent prefix.
                            QBAccountList.FullName = a.FullyQualifiedName.ToString();
                            Add(QBAccountList);
                            // A fresh object is needed here. Reusing the one just added would make
                            // every slot point to the same instance, and all of them would show
                            // the last name.
                            QBAccountList = new QBAccountQueryList();
                        }
                    }
                }
            }
            else
            {
                // Uses the same 1000-account window as the Inventory branch.
                foreach (Account a in new ReadOnlyCollection<Account>(accountQueryService.ExecuteIdsQuery("Select * from Account STARTPOSITION 1 MAXRESULTS 1000")))
                {
                    if (a.Active == status)
                    {
                        // Matches on the top-level Income type, so every income sub-type is
                        // included.
                        if (a.AccountType == AccountTypeEnum.Income)
                        {
                            QBAccountList.FullName = a.FullyQualifiedName.ToString();
                            Add(QBAccountList);
                            QBAccountList = new QBAccountQueryList();
                        }

                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Adds COGSAccountQry List in the Collection
        /// </summary>
        /// <param name="QBFileName">QuickBooks Opened File Name as String</param>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public Collection<QBAccountQueryList> PopulateCOGSAccountQuery(string QBFileName)
        {
            //Create QBXML Request Child
            XmlDocument inputxmldoc = new XmlDocument();
            //Create QBXML Request Child
            inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
            inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputxmldoc.CreateElement("QBXML");
            inputxmldoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement ItemQueryRq = inputxmldoc.CreateElement("AccountQueryRq");
            qbXMLMsgsRq.AppendChild(ItemQueryRq);
            ItemQueryRq.SetAttribute("requestID", "1");
            XmlElement AccountType = inputxmldoc.CreateElement("AccountType");
            // CostOfGoodsSold is the only difference from the income request; building, sending
            // and parsing otherwise follow the income query.
            ItemQueryRq.AppendChild(AccountType).InnerText = "CostOfGoodsSold";
            XmlElement IncludeRetElement = inputxmldoc.CreateElement("IncludeRetElement");
            ItemQueryRq.AppendChild(IncludeRetElement).InnerText = "FullName";
            string responseQBAccountXML = string.Empty, Ticket = string.Empty;
            // Desktop mode ends the shared session and begins a new one on QBFileName; the new
            // ticket is stored back as the shared session ticket.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                // Failures in the session restart or in the request are swallowed, and the
                // collection comes back unchanged.
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    Ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                    CommonUtilities.GetInstance().QBSessionTicket = Ticket;
                    responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(Ticket, inputxmldoc.OuterXml);
                }
                catch
                { }
            }
            else
            {
                //Connect to QuickBooks and begin a session
                responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputxmldoc.OuterXml);
            }

            // An empty response adds no entries. A parse failure on a non-empty response is not
            // caught.
            if (responseQBAccountXML != string.Empty)
            {
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(responseQBAccountXML);
                //Filter the Data from response XML Doc from Account returun type
                XmlNodeList QBXmlAccountList = outputXMLDoc.GetElementsByTagName("AccountRet");
                // Adds one entry per AccountRet in document order, with no check for names already
                // in the collection.
                foreach (XmlNode node in QBXmlAccountList)
                {
                    //Create QBAccountList Object
                    QBAccountQueryList QBAccountList = new QBAccountQueryList();
                    //Copy the Values from Node To bject
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        if (cNode.Name.Equals("FullName"))
                        {
                            QBAccountList.FullName = cNode.InnerText;
                        }
                    }
                    //Add The Item in Collection
                    Add(QBAccountList);
                }
            }
            return this;
        }

        /// <summary>
        /// Adds COGSAccountQry List in the Collection
        /// </summary>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public async Task<Collection<QBAccountQueryList>> PopulateCOGSAccountOnline()
        {
            // Awaits the online service context before any query runs.
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext();
            DataService dataservice = new DataService(serviceContext);

            QBAccountQueryList QBAccountList = new QBAccountQueryList();
            QueryService<Account> accountQueryService = new QueryService<Account>(serviceContext);
            List<string> lis = new List<string>();
            bool status = true;

            // Scans the first 1000 accounts and keeps the active ones whose type is cost of goods
            // sold.
            foreach (Account a in new ReadOnlyCollection<Account>(accountQueryService.ExecuteIdsQuery("Select * from Account STARTPOSITION 1 MAXRESULTS 1000")))
            {
                if (a.Active == status)
                {
                    // CostofGoodsSold is the IPP enum spelling; an account of any sub-type under
                    // it passes.
                    if (a.AccountType == AccountTypeEnum.CostofGoodsSold)
                    {
                        QBAccountList.FullName = a.FullyQualifiedName.ToString();
                        Add(QBAccountList);
                        // A fresh object is created after each Add so that entries do not share
                        // one instance.
                        QBAccountList = new QBAccountQueryList();
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Adds ExpenseAccountQry List in the Collection
        /// </summary>
        /// <param name="QBFileName">QuickBooks Opened File Name as String</param>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public Collection<QBAccountQueryList> PopulateExpenseAccountQuery(string QBFileName)
        {
            // Side list that receives the same names as the collection entries, and is published
            // to CommonUtilities after parsing.
            List<string> expenseaccountlist = new List<string>();
            expenseaccountlist.Clear();
            //Create QBXML Request Child
            XmlDocument inputxmldoc = new XmlDocument();
            //Create QBXML Request Child
            inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
            inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputxmldoc.CreateElement("QBXML");
            inputxmldoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement ItemQueryRq = inputxmldoc.CreateElement("AccountQueryRq");
            qbXMLMsgsRq.AppendChild(ItemQueryRq);
            ItemQueryRq.SetAttribute("requestID", "1");
            XmlElement AccountType = inputxmldoc.CreateElement("AccountType");
            // Three AccountType elements are appended, in the order Expense, Income,
            // CostOfGoodsSold. Every returned AccountRet is collected without checking its type.
            ItemQueryRq.AppendChild(AccountType).InnerText = "Expense";

            XmlElement AccountType1 = inputxmldoc.CreateElement("AccountType");
            ItemQueryRq.AppendChild(AccountType1).InnerText = "Income";
            XmlElement AccountType2 = inputxmldoc.CreateElement("AccountType");
            ItemQueryRq.AppendChild(AccountType2).InnerText = "CostOfGoodsSold";
            XmlElement IncludeRetElement = inputxmldoc.CreateElement("IncludeRetElement");
            ItemQueryRq.AppendChild(IncludeRetElement).InnerText = "FullName";

            string responseQBAccountXML = string.Empty, Ticket = string.Empty;
            // Desktop mode restarts the session and stores the new ticket. Unlike the other
            // desktop methods, the request itself is not sent inside this try.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    Ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                    CommonUtilities.GetInstance().QBSessionTicket = Ticket;
                }
                catch
                { }
            }
            else
            {
                Ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // In both modes the request goes out on CommonUtilities.QBSessionTicket and outside
            // any try, so a failing request raises to the caller instead of being swallowed.
            responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputxmldoc.OuterXml);
            if (responseQBAccountXML != string.Empty)
            {
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(responseQBAccountXML);
                //Filter the Data from response XML Doc from Account returun type
                XmlNodeList QBXmlAccountList = outputXMLDoc.GetElementsByTagName("AccountRet");
                foreach (XmlNode node in QBXmlAccountList)
                {
                    //Create QBAccountList Object
                    QBAccountQueryList QBAccountList = new QBAccountQueryList();
                    //Copy the Values from Node To bject
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        if (cNode.Name.Equals("FullName"))
                        {
                            QBAccountList.FullName = cNode.InnerText;
                            // Each name also goes into the side list, so the list and the new
                            // collection entries hold the same names in the same order.
                            expenseaccountlist.Add(cNode.InnerText.ToString());
                        }
                    }
                    //Add The Item in Collection
                    Add(QBAccountList);
                }
                // Replaces CommonUtilities.ExpenseAccountList only when the response was
                // non-empty; after an empty response the earlier list stays. For example, two
                // AccountRet records A and B leave the list as A, B even if the collection already
                // held other entries.
                CommonUtilities.GetInstance().ExpenseAccountList = expenseaccountlist;
            }
            return this;
        }

        /// <summary>
        /// Adds ExpenseAccountQry List in the Collection
        /// </summary>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public async Task<Collection<QBAccountQueryList>> PopulateExpenseAccountOnline()
        {
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext();
            DataService dataservice = new DataService(serviceContext);

            QBAccountQueryList QBAccountList = new QBAccountQueryList();
            QueryService<Account> accountQueryService = new QueryService<Account>(serviceContext);
            List<string> lis = new List<string>();
            bool status = true;

            // Keeps the active Expense accounts from the first 1000 returned; Income and
            // cost-of-goods accounts are not included here.
            foreach (Account a in new ReadOnlyCollection<Account>(accountQueryService.ExecuteIdsQuery("Select * from Account STARTPOSITION 1 MAXRESULTS 1000")))
            {
                if (a.Active == status)
                {
                    if (a.AccountType == AccountTypeEnum.Expense)
                    {
                        QBAccountList.FullName = a.FullyQualifiedName.ToString();
                        Add(QBAccountList);
                        // Replacing the object after each Add keeps the entries distinct.
                        QBAccountList = new QBAccountQueryList();
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Adds Asset Account List in the Collection
        /// </summary>
        /// <param name="QBFileName">QuickBooks Opened File Name as String</param>
             /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public Collection<QBAccountQueryList> PopulateAssetAccountQuery(string QBFileName)
        {
            //Create QBXML Request Child
            XmlDocument inputxmldoc = new XmlDocument();
            //Create QBXML Request Child
            inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
            inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputxmldoc.CreateElement("QBXML");
            inputxmldoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement ItemQueryRq = inputxmldoc.CreateElement("AccountQueryRq");
            qbXMLMsgsRq.AppendChild(ItemQueryRq);
            ItemQueryRq.SetAttribute("requestID", "1");
            XmlElement AccountType = inputxmldoc.CreateElement("AccountType");
            // FixedAsset, OtherAsset and OtherCurrentAsset are appended as three AccountType
            // elements, in that order.
            ItemQueryRq.AppendChild(AccountType).InnerText = "FixedAsset";
            XmlElement AccountType1 = inputxmldoc.CreateElement("AccountType");
            ItemQueryRq.AppendChild(AccountType1).InnerText = "OtherAsset";
            XmlElement AccountType2 = inputxmldoc.CreateElement("AccountType");
            ItemQueryRq.AppendChild(AccountType2).InnerText = "OtherCurrentAsset";
            XmlElement IncludeRetElement = inputxmldoc.CreateElement("IncludeRetElement");
            ItemQueryRq.AppendChild(IncludeRetElement).InnerText = "FullName";

            string responseQBAccountXML = string.Empty, Ticket = string.Empty;
            // Desktop mode restarts the session on QBFileName; the new ticket is stored back as
            // the shared session ticket.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                // Errors are swallowed here, and an empty response returns the collection
                // unchanged.
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    Ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                    CommonUtilities.GetInstance().QBSessionTicket = Ticket;
                    responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(Ticket, inputxmldoc.OuterXml);
                }
                catch
                { }
            }
            else
            {
                //Connect to QuickBooks and begin a session
                responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputxmldoc.OuterXml);
            }
            if (responseQBAccountXML != string.Empty)
            {
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(responseQBAccountXML);
                //Filter the Data from response XML Doc from Account returun type
                XmlNodeList QBXmlAccountList = outputXMLDoc.GetElementsByTagName("AccountRet");
                // Adds one entry per AccountRet, with no type check and no de-duplication.
                foreach (XmlNode node in QBXmlAccountList)
                {
                    //Create QBAccountList Object
                    QBAccountQueryList QBAccountList = new QBAccountQueryList();
                    //Copy the Values from Node To bject
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        if (cNode.Name.Equals("FullName"))
                        {
                            QBAccountList.FullName = cNode.InnerText;
                        }
                    }
                    //Add The Item in Collection
                    Add(QBAccountList);
                }
            }
            return this;
        }


        /// <summary>
        /// Adds Asset Account List in the Collection
        /// </summary>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public async Task<Collection<QBAccountQueryList>> PopulateAssetAccountOnline()
        {
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext();
            DataService dataservice = new DataService(serviceContext);

            QBAccountQueryList QBAccountList = new QBAccountQueryList();
            QueryService<Account> accountQueryService = new QueryService<Account>(serviceContext);
            List<string> lis = new List<string>();
            bool status = true;

            foreach (Account a in new ReadOnlyCollection<Account>(accountQueryService.ExecuteIdsQuery("Select * from Account STARTPOSITION 1 MAXRESULTS 1000")))
            {
                if (a.Active == status)
                {
                    // Only active accounts of type Bank pass this test, taken from the first 1000
                    // accounts.
                    if (a.AccountType == AccountTypeEnum.Bank)
                    {
                        QBAccountList.FullName = a.FullyQualifiedName.ToString();
                        Add(QBAccountList);
                        QBAccountList = new QBAccountQueryList();
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Adds the items returned by the given query request in the Collection
        /// </summary>
        /// <param name="QBFileName">QuickBooks Opened File Name as String</param>
        private void GetItemType(string QBFileName, string currentqueryRequest, string queryRet)
        {
            //Create QBXML Request Child
            XmlDocument inputxmldoc = new XmlDocument();
            //Create QBXML Request Child
            inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
            inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputxmldoc.CreateElement("QBXML");
            inputxmldoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // The request element name comes from currentqueryRequest, so the caller chooses which
            // list is queried, for example ItemServiceQueryRq. No type filter is added.
            XmlElement ItemQueryRq = inputxmldoc.CreateElement(currentqueryRequest);
            qbXMLMsgsRq.AppendChild(ItemQueryRq);
            ItemQueryRq.SetAttribute("requestID", "1");
            XmlElement IncludeRetElement = inputxmldoc.CreateElement("IncludeRetElement");
            // Only FullName is requested, which matches the single child the loop reads.
            ItemQueryRq.AppendChild(IncludeRetElement).InnerText = "FullName";

            string responseQBAccountXML = string.Empty, Ticket = string.Empty;
            // Each call restarts the desktop session, so a caller that makes two calls in a row
            // opens the file twice.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    Ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                    CommonUtilities.GetInstance().QBSessionTicket = Ticket;
                    responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(Ticket, inputxmldoc.OuterXml);
                }
                catch
                { }
            }
            else
            {
                //Connect to QuickBooks and begin a session
                responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputxmldoc.OuterXml);
            }
            if (responseQBAccountXML != string.Empty)
            {
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(responseQBAccountXML);
                //Filter the Data from response XML Doc from Account returun type
                XmlNodeList QBXmlAccountList = outputXMLDoc.GetElementsByTagName(queryRet);
                // queryRet must name the Ret element for the request used, such as ItemServiceRet
                // for ItemServiceQueryRq. A mismatched name finds no nodes and adds nothing.
                foreach (XmlNode node in QBXmlAccountList)
                {
                    //Create QBAccountList Object
                    QBAccountQueryList QBAccountList = new QBAccountQueryList();
                    //Copy the Values from Node To bject
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        if (cNode.Name.Equals("FullName"))
                        {
                            QBAccountList.FullName = cNode.InnerText;
                        }
                    }
                    //Add The Item in Collection
                    Add(QBAccountList);
                }
            }
        }
        /// <summary>
        /// Adds the &lt;None&gt; placeholder first, then service items, then other-charge items, so
        /// the placeholder sits ahead of both item lists, which follow in query order.
        /// </summary>
        public Collection<QBAccountQueryList> PopulateServiceAndOtherChargeItemType(string QBFileName)
        {
            //set Emoty in the List
            QBAccountQueryList QBAccountList = new QBAccountQueryList();
            // The placeholder is added even if both queries fail, so this method always adds at
            // least one entry.
            QBAccountList.FullName = "<None>";
            Add(QBAccountList);

            // Sends two separate requests; in desktop mode each one restarts the session on
            // QBFileName.
            GetItemType(QBFileName, "ItemServiceQueryRq", "ItemServiceRet");
            GetItemType(QBFileName, "ItemOtherChargeQueryRq", "ItemOtherChargeRet");

            return this;
        }

        /// <summary>
        /// Adds Service Item List in the Collection
        /// </summary>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public async Task<Collection<QBAccountQueryList>> PopulateFrieghtOnline()
        {
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext();
            DataService dataservice = new DataService(serviceContext);

            QBAccountQueryList QBAccountList = new QBAccountQueryList();
            QueryService<Item> accountQueryService = new QueryService<Item>(serviceContext);
            List<string> lis = new List<string>();
            bool status = true;

            // Select * From Item has no STARTPOSITION or MAXRESULTS, so how many items come back
            // depends on the service's defaults.
            foreach (Item a in new ReadOnlyCollection<Item>(accountQueryService.ExecuteIdsQuery("Select * From Item")))
            {
                if (a.Active == status)
                {
                    // Keeps active Service items. Name is used rather than FullyQualifiedName, so
                    // a sub-item appears without its parent prefix.
                    if (a.Type == ItemTypeEnum.Service)
                    {
                        QBAccountList.FullName = a.Name.ToString();
                        Add(QBAccountList);
                        QBAccountList = new QBAccountQueryList();
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Adds DiscountItemList in the Collection
        /// </summary>
        /// <param name="QBFileName">QuickBooks Opened File Name as String</param>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public Collection<QBAccountQueryList> PopulateDiscountItemType(string QBFileName)
        {
            //set Emoty in the List
            QBAccountQueryList QBAccountList = new QBAccountQueryList();
            // The placeholder comes first, then the discount items fetched through GetItemType.
            QBAccountList.FullName = "<None>";
            Add(QBAccountList);
            // ItemDiscountRet must match the response element of ItemDiscountQueryRq for any
            // discount item to be read.
            GetItemType(QBFileName, "ItemDiscountQueryRq", "ItemDiscountRet");
            return this;
        }

        /// <summary>
        /// Adds SalesTaxItemList in the Collection
        /// </summary>
        /// <param name="QBFileName">QuickBooks Opened File Name as String</param>
        /// <returns>Return Collection Of type QBAccountQueryList(Which has fields Accountname)</returns>
        public Collection<QBAccountQueryList> PopulateSalesTaxItemType(string QBFileName)
        {
            //Create QBXML Request Child
            XmlDocument inputxmldoc = new XmlDocument();
            //Create QBXML Request Child
            inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
            inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputxmldoc.CreateElement("QBXML");
            inputxmldoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // Unlike the other desktop requests, no IncludeRetElement is added, so each
            // ItemSalesTaxRet comes back whole; the loop still reads only one child.
            XmlElement ItemQueryRq = inputxmldoc.CreateElement("ItemSalesTaxQueryRq");
            qbXMLMsgsRq.AppendChild(ItemQueryRq);
            ItemQueryRq.SetAttribute("requestID", "1");
            string responseQBAccountXML = string.Empty, Ticket = string.Empty;
            // Session or request errors are swallowed here, and an empty response leaves the
            // collection unchanged.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    Ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                    CommonUtilities.GetInstance().QBSessionTicket = Ticket;
                    responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(Ticket, inputxmldoc.OuterXml);
                }
                catch
                { }
            }
            else
            {
                //Connect to QuickBooks and begin a session
                responseQBAccountXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputxmldoc.OuterXml);
            }

            if (responseQBAccountXML != string.Empty)
            {
                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(responseQBAccountXML);
                //Filter the Data from response XML Doc from Account returun type
                XmlNodeList QBXmlAccountList = outputXMLDoc.GetElementsByTagName("ItemSalesTaxRet");
                foreach (XmlNode node in QBXmlAccountList)
                {
                    //Create QBAccountList Object
                    QBAccountQueryList QBAccountList = new QBAccountQueryList();
                    //Copy the Values from Node To bject
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        // Sales tax items are read from their Name child rather than FullName, and
                        // the value is stored in the FullName property.
                        if (cNode.Name.Equals("Name"))
                        {
                            QBAccountList.FullName = cNode.InnerText;
                        }
                    }
                    //Add The Item in Collection
                    Add(QBAccountList);
                }
            }
            // No placeholder entry is added here, unlike the service and discount lists.
            return this;
        }

        /// <summary>
        /// Returns the distinct account full names from the fetched account list, in first-seen
        /// order; the collection itself is not changed.
        /// </summary>
        public List<string> GetAllAccountList(string QBFileName)
        {
            // Fetches all accounts as one XML string. A null or empty result makes the method
            // return an empty list before anything else runs.
            string existingXmlData = Streams.QBCommonUtilities.GetListFromQuickBook("AccountQueryRq", QBFileName);
            List<string> expenseaccountlist = new List<string>();
            XmlDocument outputXMLDoc = new XmlDocument();
            if (existingXmlData == string.Empty || existingXmlData == null)
            {
                return expenseaccountlist;
            }
            outputXMLDoc.LoadXml(existingXmlData);
            // The raw XML is kept in the field before the nodes are scanned.
            XmlFileData = existingXmlData;
            // Requires the form named TransactionImporter to be open; its item-loader background
            // worker is polled so that a cancellation can stop the scan.
            BackgroundWorker bgWork = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;

            XmlNodeList accountNodeList = outputXMLDoc.GetElementsByTagName(QBXmlAccountList.AccountRet.ToString());

            foreach (XmlNode node in accountNodeList)
            {
                // Once cancellation is pending, the remaining nodes are passed over without work,
                // so the returned list holds only the names read so far.
                if (!bgWork.CancellationPending)
                {
                    //Create QBAccountList Object
                    QBAccountQueryList QBAccountList = new QBAccountQueryList();
                    //Copy the Values from Node To bject
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        // Duplicates are skipped with Contains, a linear scan for each name. For
                        // example, nodes named Bank, Cash, Bank give Bank, Cash.
                        if (cNode.Name.Equals(QBXmlAccountList.FullName.ToString()) && !expenseaccountlist.Contains(cNode.InnerText))
                        {
                            expenseaccountlist.Add(cNode.InnerText);
                        }
                    }

                }
            }
            return expenseaccountlist;
        }

        /// <summary>
        /// Returns a two-column table of FullName and AccountType for Bank and CreditCard accounts
        /// only, using the same fetch and cancellation polling as GetAllAccountList.
        /// </summary>
        public DataTable GetAllAccountNameType(string QBFileName)
        {
            string existingXmlData = Streams.QBCommonUtilities.GetListFromQuickBook("AccountQueryRq", QBFileName);
            DataTable existingData = new DataTable();
            XmlDocument outputXMLDoc = new XmlDocument();
            // A null or empty fetch returns a table with no columns, since the columns are added
            // only after this check.
            if (existingXmlData == string.Empty || existingXmlData == null)
            {
                return existingData;
            }
            outputXMLDoc.LoadXml(existingXmlData);
            XmlFileData = existingXmlData;
            BackgroundWorker bgWork = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;

            XmlNodeList accountNodeList = outputXMLDoc.GetElementsByTagName(QBXmlAccountList.AccountRet.ToString());
            DataColumn dc = new DataColumn("FullName");
            DataColumn dc1 = new DataColumn("AccountType");
            existingData.Columns.Add(dc);
            existingData.Columns.Add(dc1);
            string itemname = null;


            foreach (XmlNode node in accountNodeList)
            {
                // Reset for each account so a name from the previous node cannot carry into this
                // one.
                itemname = null;
                if (!bgWork.CancellationPending)
                {
                    //Create QBAccountList Object
                    QBAccountQueryList QBAccountList = new QBAccountQueryList();
                    // A fresh row buffer for each account.
                    object[] value = new object[2];

                    //Copy the Values from Node To bject
                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        // The name must come before AccountType among the node's children; if
                        // AccountType came first, the row would be loaded with a null name.
                        if (cNode.Name.Equals(QBXmlAccountList.FullName.ToString()))
                        {
                            itemname = cNode.InnerText;
                        }
                        if (cNode.Name.Equals(QBXmlAccountList.AccountType.ToString()))
                        {
                            // Only the Bank and CreditCard types produce a row. For example,
                            // FullName Checking followed by AccountType Bank adds the row
                            // Checking, Bank, while an Expense account adds none.
                            if (cNode.InnerText.Equals("Bank") || cNode.InnerText.Equals("CreditCard"))
                            {
                                value[0] = itemname;
                                value[1] = cNode.InnerText;
                                // With no primary key on the table, LoadDataRow adds a new row,
                                // and true accepts it at once so it is marked Unchanged.
                                existingData.LoadDataRow(value, true);
                            }
                        }
                    }

                }
            }
            return existingData;

        }
        #endregion
    }
}
