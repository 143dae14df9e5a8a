/*
 * Holds one mail message rule and saves it to MySQL. Static helpers load trading partners,
 * services and message statuses into shared DataTables, then translate between names and ids by
 * scanning those cached tables. Each lookup method reads whatever table its loader last filled, so
 * a loader such as GetTradingPartner must run before GetTradingPartnerId or
 * GetTradingPartnerEmailId. Instance values flow from the constructor into SaveMessageRuleDetails,
 * which escapes each text value and formats it into an insert or an update chosen by the rule id.
 * Two instance checks read a settings XML file, find a mapping by name and test whether a
 * transaction type belongs to the software type recorded for that mapping.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Data;
using MySql.Data.MySqlClient;
using DBConnection;
using EDI.Constant;
using DataProcessingBlocks;

namespace DataProcessingBlocks.MailSettings  
{
    /// <summary>
    /// Instances carry one rule's values for saving or comparing; the static tables are shared by
    /// every instance and every caller in the process.
    /// </summary>
    class MessageRules
    {
        #region Private Members

        /// <summary>
        /// An id of -1 makes SaveMessageRuleDetails insert a new rule; any other value makes it
        /// update the row with that id.
        /// </summary>
        private long m_RuleId; 
        private string m_Name;
        private string m_TradingPartner;
        private string m_MsgExactMatch;
        private string m_MsgSpecificWordMatch;
        private string m_FileExactMatch;
        private string m_FileSpecificWordMatch;
        private string m_TransactionType;
        private string m_UseMapping;
        private string m_SuccessStatus; 
        private string m_ErrorStatus; 
        /// <summary>
        /// Holds "Active" or "NotActive", derived by the full constructor from the RuleStatus text,
        /// and is saved in that form.
        /// </summary>
        private string m_RuleStatus; 
        /// <summary>
        /// The chime and alarm flags go into the save query as True or False, the text that
        /// bool.ToString produces.
        /// </summary>
        private bool m_SoundChime; 
        private bool m_SoundAlarm;
        /// <summary>
        /// Cache of the last trading partner query, replaced only when GetTradingPartner succeeds;
        /// a failing query keeps the previous table, or null if none has loaded yet.
        /// </summary>
        private static DataTable m_dtTradingPartner;   
        private static DataTable m_serviceName;   
        /// <summary>
        /// Filled by both GetSuccessMessageStatus and GetMessageStatus, so the success lookups
        /// answer from whichever of the two ran last.
        /// </summary>
        private static DataTable m_dtSuccessStatus;
        /// <summary>
        /// Filled only by GetErrorMessageStatus; the error lookups throw a NullReferenceException
        /// until that loader has succeeded once.
        /// </summary>
        private static DataTable m_dtErrorStatus;
        private string m_ConnectedSoftware;
        #endregion

        /// <summary>
        /// Copies every argument as given, so null strings are kept; they format as empty text when
        /// saved.
        /// </summary>
        public MessageRules(long RuleId, string Name, string TradingPartner, string MsgExactMatch, string MsgSpecificWordMatch, 
                            string FileExactMatch, string FileSpecificWordMatch, string TransactionType, string UseMapping, 
                            string SuccessStatus, string ErrorStatus, string RuleStatus, bool Chime, bool Alarm)
        {
            m_RuleId = RuleId;
            m_Name = Name; 
            m_TradingPartner = TradingPartner;
            m_MsgExactMatch = MsgExactMatch;
            m_MsgSpecificWordMatch = MsgSpecificWordMatch;
            m_FileExactMatch = FileExactMatch;
            m_FileSpecificWordMatch = FileSpecificWordMatch;
            m_TransactionType = TransactionType;
            m_UseMapping = UseMapping;
            m_SuccessStatus = SuccessStatus;
            m_ErrorStatus = ErrorStatus;

            // Only the exact, case-sensitive text "True" activates the rule. "true", "1" or null
            // all give "NotActive".
            if (RuleStatus == "True") {
                m_RuleStatus = "Active";
            }
            else {
                m_RuleStatus = "NotActive";
            }

            m_SoundChime = Chime;
            m_SoundAlarm = Alarm;
        }

        /// <summary>
        /// Leaves every string null and the id at 0. A save from such an instance runs the update
        /// query for id 0, not the insert.
        /// </summary>
        public MessageRules()
        {}

        public MessageRules(string strConnectedSoftware)
        {
            // ToString is called on the argument, so a null value throws a NullReferenceException
            // here.
            m_ConnectedSoftware = strConnectedSoftware.ToString();
        }

        /// <summary>
        /// Compares the id and the ten text fields and stops at the first difference. Rule status,
        /// chime and alarm are not compared, so two rules that differ only in those count as equal.
        /// </summary>
        public bool Equal(MessageRules msgRules)
        {
            // A null argument is unequal. A null field on the other rule makes that field's Equals
            // return false, but a null field on this rule throws.
            if (msgRules == null)
            {
                return false;
            }
            else if (m_RuleId.Equals(msgRules.m_RuleId) && m_Name.Equals(msgRules.m_Name) && m_TradingPartner.Equals(msgRules.m_TradingPartner) &&
                m_MsgExactMatch.Equals(msgRules.m_MsgExactMatch) && m_MsgSpecificWordMatch.Equals(msgRules.m_MsgSpecificWordMatch) &&
                m_FileExactMatch.Equals(msgRules.m_FileExactMatch) && m_FileSpecificWordMatch.Equals(msgRules.m_FileSpecificWordMatch) &&
                m_TransactionType.Equals(msgRules.m_TransactionType) && m_UseMapping.Equals(msgRules.m_UseMapping) &&
                m_SuccessStatus.Equals(msgRules.m_SuccessStatus) && m_ErrorStatus.Equals(msgRules.m_ErrorStatus))
            {
                return true;
            }
            return false;
        }

        // To Get Trading Partner Details //
        public static DataTable GetTradingPartner()
        {
            // The query is a fixed constant, so every call reads the same result set with no
            // filter from the caller.
            string strSqlQuery = SQLQueries.Queries.SQ041;

            try
            {
                // Only the first table of the returned DataSet is kept. An exception leaves the
                // cache as it was.
                m_dtTradingPartner = DBConnection.MySqlDataAcess.ExecuteDataset(strSqlQuery).Tables[0];
            }
            catch (Exception)
            {
            }
            // Returns the shared cache itself, so edits a caller makes to this table are also seen
            // by GetTradingPartnerId and GetTradingPartnerEmailId.
            return m_dtTradingPartner;
        }

        // To Get Service Details  //
        public static DataTable GetServiceName()
        {
            string strSqlQuery = SQLQueries.Queries.SQMServiceName;

            try
            {
                // As with the trading partner cache, a failure keeps the previous table, or null.
                m_serviceName = DBConnection.MySqlDataAcess.ExecuteDataset(strSqlQuery).Tables[0];
            }
            catch (Exception)
            {
            }
            // Returns the shared static table rather than a copy.
            return m_serviceName;
        }
        // This method returns ID of the particular "Trading Partner" //
        // Trading Partner Email ID is passed as Input              //
        public static Int32 GetTradingPartnerId(string tradingPartnerEmailId)
        {
            // Stays 0 when no row matches, including when the table has no rows.
            Int32 tpId = 0;

            // Reads the cache filled by GetTradingPartner; before that has succeeded the cache is
            // null and this loop throws.
            foreach (DataRow dr in m_dtTradingPartner.Rows)
            {
                // The email text must match exactly, including letter case; the first matching row
                // ends the scan.
                if (dr[TradingPartnerColumns.EmailID.ToString()].ToString() == tradingPartnerEmailId)
                {
                    // The id column is converted with Convert.ToInt32, so a value that is not a
                    // number throws here.
                    tpId = Convert.ToInt32(dr[TradingPartnerColumns.TradingPartnerID.ToString()]);
                    break;
                }
            }

            return tpId;
        }

        // This method returns Email ID of the particular "Trading Partner" //
        // Trading Partner ID is passed as Input                            //
        public static string GetTradingPartnerEmailId(Int32 Id)
        {
            // An empty string tells the caller that no partner has this id.
            string tpEmailId = string.Empty;

            foreach (DataRow dr in m_dtTradingPartner.Rows)
            {
                // Each row's id is converted before the comparison, and the scan stops at the
                // first row with the requested id.
                if (Convert.ToInt32(dr[TradingPartnerColumns.TradingPartnerID.ToString()]) == Id)
                {
                    tpEmailId = dr[TradingPartnerColumns.EmailID.ToString()].ToString();
                    break;
                }
            }

            return tpEmailId;
        }

        // To Get Success Status Details  //
        public static DataTable GetSuccessMessageStatus()
        {
            // Uses the same query constant as GetErrorMessageStatus, so when both succeed the two
            // caches hold the same rows.
            string strSqlQuery = SQLQueries.Queries.SQ042;

            try
            {
                m_dtSuccessStatus = DBConnection.MySqlDataAcess.ExecuteDataset(strSqlQuery).Tables[0];
            }
            catch (Exception)
            {
            }
            return m_dtSuccessStatus;
        }

        /// <summary>
        /// Runs a different query but stores the result in the same cache as
        /// GetSuccessMessageStatus, replacing it.
        /// </summary>
        public static DataTable GetMessageStatus()
        {
            string strSqlQuery = SQLQueries.Queries.SQ054;

            try
            {
                m_dtSuccessStatus = DBConnection.MySqlDataAcess.ExecuteDataset(strSqlQuery).Tables[0];
            }
            catch (Exception ex)
            {
                // This loader writes the message and the stack trace to the error log; the other
                // loaders discard the exception.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            // On failure, returns whatever the success cache held before.
            return m_dtSuccessStatus;
        }
        // This method returns ID of the particular "Status"     //
        // Status is passed as Input                                //
        public static Int32 GetSuccessMessageStatusId(string status)
        {
            // Stays 0 when no status row has this name.
            Int32 statusId = 0;

            // The success cache is null, so this loop throws, until GetSuccessMessageStatus or
            // GetMessageStatus has loaded it.
            foreach (DataRow dr in m_dtSuccessStatus.Rows)
            {
                // The name comparison is exact and case-sensitive; the first matching row's
                // StatusId is returned.
                if (dr[MessageStatusColumns.Name.ToString()].ToString() == status)
                {
                    statusId = Convert.ToInt32(dr[MessageStatusColumns.StatusId.ToString()]);
                    break;
                }
            }

            return statusId;
        }

        // This method returns Status of the particular "Trading" //
        // Status ID is passed as Input                            //
        public static string GetSuccessMessageStatus(Int32 Id)
        {
            // An empty string is returned when no row carries this id.
            string status = string.Empty;

            foreach (DataRow dr in m_dtSuccessStatus.Rows)
            {
                if (Convert.ToInt32(dr[MessageStatusColumns.StatusId.ToString()]) == Id)
                {
                    status = dr[MessageStatusColumns.Name.ToString()].ToString();
                    break;
                }
            }

            return status;
        }

        // To Get Error Status Details  //
        public static DataTable GetErrorMessageStatus()
        {
            // Same query as the success loader, but the result goes into the separate error cache.
            string strSqlQuery = SQLQueries.Queries.SQ042;

            try
            {
                m_dtErrorStatus = DBConnection.MySqlDataAcess.ExecuteDataset(strSqlQuery).Tables[0];
            }
            catch (Exception)
            {
            }
            return m_dtErrorStatus;
        }

        // This method returns ID of the particular "Error Status" //
        // Error Status is passed as Input                          //
        public static Int32 GetErrorMessageStatusId(string status)
        {
            Int32 statusId = 0;

            // Reads only the error cache, so this lookup is unaffected by which success loader ran
            // last.
            foreach (DataRow dr in m_dtErrorStatus.Rows)
            {
                if (dr[MessageStatusColumns.Name.ToString()].ToString() == status)
                {
                    statusId = Convert.ToInt32(dr[MessageStatusColumns.StatusId.ToString()]);
                    break;
                }
            }

            return statusId;
        }

        // This method returns Error Status of the particular "Trading Partner" //
        // Error Status ID is passed as Input                                   //
        public static string GetErrorMessageStatus(Int32 Id)
        {
            string status = string.Empty;

            // Stops at the first row whose converted StatusId equals the requested id.
            foreach (DataRow dr in m_dtErrorStatus.Rows)
            {
                if (Convert.ToInt32(dr[MessageStatusColumns.StatusId.ToString()]) == Id)
                {
                    status = dr[MessageStatusColumns.Name.ToString()].ToString();
                    break;
                }
            }

            return status;
        }

        // This method is used to Save the Message Rule Details // 
        public bool SaveMessageRuleDetails()
        {
            string strSqlQuery = string.Empty;
            // Id -1 selects the insert query. Any other id, including 0 from the parameterless
            // constructor, selects the update for that id.
            if (m_RuleId == -1)
            {
                // Thirteen values fill placeholders 0 to 12. Text values are escaped first, and a
                // null one is written as empty text because string.Format prints a null argument
                // as nothing.
                strSqlQuery = string.Format(SQLQueries.Queries.SQ043, EscapeSqlValue(m_Name), EscapeSqlValue(m_TradingPartner), EscapeSqlValue(m_MsgExactMatch), EscapeSqlValue(m_MsgSpecificWordMatch),
                                EscapeSqlValue(m_FileExactMatch), EscapeSqlValue(m_FileSpecificWordMatch), EscapeSqlValue(m_TransactionType), EscapeSqlValue(m_UseMapping), EscapeSqlValue(m_SuccessStatus), EscapeSqlValue(m_ErrorStatus),
                                EscapeSqlValue(m_RuleStatus), m_SoundChime, m_SoundAlarm);
            }
            else
            {
                // Passes the same thirteen values as the insert, plus the rule id as the
                // fourteenth argument, placeholder 13, which selects the row.
                strSqlQuery = string.Format(SQLQueries.Queries.SQ044, EscapeSqlValue(m_Name), EscapeSqlValue(m_TradingPartner), EscapeSqlValue(m_MsgExactMatch), EscapeSqlValue(m_MsgSpecificWordMatch),
                                           EscapeSqlValue(m_FileExactMatch), EscapeSqlValue(m_FileSpecificWordMatch), EscapeSqlValue(m_TransactionType), EscapeSqlValue(m_UseMapping), EscapeSqlValue(m_SuccessStatus), EscapeSqlValue(m_ErrorStatus),
                                           EscapeSqlValue(m_RuleStatus), m_SoundChime, m_SoundAlarm, m_RuleId);
            }

            try
            {
                // Success means at least one affected row. An update naming an id with no stored
                // row affects none and returns false.
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(strSqlQuery) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // A database error is reported only as false, the same result as zero affected
                // rows.
                return false;
            }
        }

        // To Get Message Rules Details //
        public static DataSet GetMessageRulesDetails()
        {
            // Like GetTradingPartner, this reads a fixed query, but nothing is cached.
            string strSqlQuery = SQLQueries.Queries.SQ045;

            try
            {
                // Returns the whole DataSet, not just its first table.
                return DBConnection.MySqlDataAcess.ExecuteDataset(strSqlQuery);
            }
            catch (Exception)
            {
                // Null on failure, so callers must check before reading Tables.
                return null;
            }
        }

        // This method is used to Delete the particular Message Rule //
        public static int DeleteMessageRuleByID(long ID)
        {
            // The id is a long, so it is formatted into the query as a number and needs no
            // escaping.
            string strSqlQuery = string.Format(SQLQueries.Queries.SQ046, ID);

            try
            {
                // Returns the affected row count, which is 0 when no row matched the id.
                return (DBConnection.MySqlDataAcess.ExecuteNonQuery(strSqlQuery));
            }
            catch (Exception)
            {
                // An exception also gives 0, so a failure looks the same as a missing rule.
                return 0;
            }
        }

        // To Check Duplicate Entries of Message Rules //
        public static bool IsExistRule(string ruleName, long ID)
        {
            string strSqlQuery = string.Empty;
            // Only the name is escaped; the id is formatted as a number.
            strSqlQuery = string.Format(SQLQueries.Queries.SQ047, EscapeSqlValue(ruleName), ID);

            try
            {
                // The scalar is converted to an integer, and any value above zero means the rule
                // exists: 1 or 2 gives true, 0 gives false.
                if (Convert.ToInt32(DBConnection.MySqlDataAcess.ExecuteScaler(strSqlQuery)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // A failed query is reported as no existing rule.
                return false;
            }
        }

        private static string EscapeSqlValue(string value)
        {
            // Null passes through unescaped, so string.Format later writes it as empty text.
            // MySqlHelper.EscapeString backslash-escapes quotes and backslashes in the text.
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        // To Get Message Rules Details //
        public static DataSet ActiveMessageRuleDetails()
        {
            // Reads a different query constant from GetMessageRulesDetails but handles errors the
            // same way.
            string strSqlQuery = SQLQueries.Queries.SQ050;

            try
            {
                return DBConnection.MySqlDataAcess.ExecuteDataset(strSqlQuery);
            }
            catch (Exception)
            {
                // Null on failure, so callers must check before reading Tables.
                return null;
            }
        }

        /// <summary>
        /// Finds the mapping whose first child text equals mapping, then returns true only when
        /// type is one of the enum names listed for that mapping's software type. For example, a
        /// mapping whose second child reads "QuickBooks Online" accepts "Invoice" but rejects
        /// "Voucher".
        /// </summary>
        public bool MatchTypeWithMapping(string type, string mapping)
        {
            string filePath = string.Empty;
            filePath = Path.Combine(Constants.xpmsgPath, "Axis");
            // The separator and file name are joined by hand, giving Settings.xml inside the Axis
            // folder under the xpmsg path.
            filePath = filePath + "\\Settings.xml";

            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                // A load failure is ignored. The document then has no root, and the null
                // DocumentElement makes the loop below throw into the catch, which ends with
                // false.
                xmlDocument.Load(filePath);
            }
            catch (Exception)
            {

            }
            XmlNode root = xmlDocument.DocumentElement;

            try
            {
                // Only a direct child of the root named UserMappings starts the search. The search
                // then covers every mapping element in the whole document, not only those inside
                // that child.
                for (int i = 0; i < root.ChildNodes.Count; i++)
                {
                    if (root.ChildNodes.Item(i).Name == "UserMappings")
                    {
                        XmlNodeList mappings = xmlDocument.GetElementsByTagName("mapping");
                        for (int m = 0; m < mappings.Count; m++)
                        {
                            // Child 0 of a mapping holds its name and child 1 its software type. A
                            // mapping with fewer children throws, which ends the search with
                            // false.
                            if (mappings[m].ChildNodes[0].InnerText == mapping)
                            {
                                string mappingSoftwareType = mappings[m].ChildNodes[1].InnerText;
                                // A software type other than the three cases falls out of the
                                // switch, and the loop goes on to the next mapping.
                                switch (mappingSoftwareType)
                                {
                                    case "QuickBooks":
                                        // Each enum member's ToString gives its name, so type must
                                        // equal a member name exactly, including case.
                                        if (ImportType.Bill.ToString().Equals(type) ||
                                           ImportType.BillPaymentCheck.ToString().Equals(type) ||
                                           ImportType.BillPaymentCreditCard.ToString().Equals(type) ||
                                           ImportType.Check.ToString().Equals(type) ||
                                           ImportType.CreditCardCharge.ToString().Equals(type) ||
                                           ImportType.CreditCardCredit.ToString().Equals(type) ||
                                           ImportType.CreditMemo.ToString().Equals(type) ||
                                           ImportType.Deposit.ToString().Equals(type) ||
                                           ImportType.Estimate.ToString().Equals(type) ||
                                           ImportType.InventoryAdjustment.ToString().Equals(type) ||
                                           ImportType.Invoice.ToString().Equals(type) ||
                                           ImportType.JournalEntry.ToString().Equals(type) ||
                                           ImportType.PriceLevel.ToString().Equals(type) ||
                                           ImportType.PurchaseOrder.ToString().Equals(type) ||
                                           ImportType.ReceivePayment.ToString().Equals(type) ||
                                           ImportType.SalesOrder.ToString().Equals(type) ||
                                           ImportType.SalesReceipt.ToString().Equals(type) ||
                                           ImportType.TimeTracking.ToString().Equals(type) ||
                                           ImportType.Customer.ToString().Equals(type) ||
                                           ImportType.VendorCredits.ToString().Equals(type))
                                        {
                                            return true;
                                        }
                                        return false;
                                    // Checks type against the OnlineImportType names instead.
                                    case "QuickBooks Online":
                                        if (OnlineImportType.Bill.ToString().Equals(type) ||
                                             OnlineImportType.BillPayment.ToString().Equals(type) ||
                                             OnlineImportType.CashPurchase.ToString().Equals(type) ||
                                             OnlineImportType.CheckPurchase.ToString().Equals(type) ||
                                             OnlineImportType.CreditCardPurchase.ToString().Equals(type) ||
                                             OnlineImportType.CreditMemo.ToString().Equals(type) ||
                                             OnlineImportType.Customer.ToString().Equals(type) ||
                                             OnlineImportType.Deposit.ToString().Equals(type) ||
                                             OnlineImportType.Employee.ToString().Equals(type) ||
                                             OnlineImportType.Invoice.ToString().Equals(type) ||
                                             OnlineImportType.Items.ToString().Equals(type) ||
                                             OnlineImportType.JournalEntry.ToString().Equals(type) ||
                                             OnlineImportType.Payment.ToString().Equals(type) ||
                                             OnlineImportType.PurchaseOrder.ToString().Equals(type) ||
                                             OnlineImportType.SalesReceipt.ToString().Equals(type) ||
                                             OnlineImportType.TimeActivity.ToString().Equals(type) ||
                                             OnlineImportType.VendorCredit.ToString().Equals(type) ||
                                             OnlineImportType.Estimate.ToString().Equals(type)||
                                             OnlineImportType.Account.ToString().Equals(type))
                                        {
                                            return true;
                                        }
                                        return false;
                                    // Checks type against the POSImportType names.
                                    case "QuickBooks POS":
                                        if (POSImportType.Customer.ToString().Equals(type) ||
                                           POSImportType.CustomFieldList.ToString().Equals(type) ||
                                           POSImportType.Employee.ToString().Equals(type) ||
                                           POSImportType.InventoryCostAdjustment.ToString().Equals(type) ||
                                           POSImportType.InventoryQtyAdjustment.ToString().Equals(type) ||
                                           POSImportType.ItemInventory.ToString().Equals(type) ||
                                           POSImportType.PriceAdjustment.ToString().Equals(type) ||
                                           POSImportType.PriceDiscount.ToString().Equals(type) ||
                                           POSImportType.PurchaseOrder.ToString().Equals(type) ||
                                           POSImportType.SalesOrder.ToString().Equals(type) ||
                                           POSImportType.SalesReceipt.ToString().Equals(type) ||
                                           POSImportType.TimeEntry.ToString().Equals(type) ||
                                           POSImportType.TransferSlip.ToString().Equals(type) ||
                                           POSImportType.Voucher.ToString().Equals(type))
                                        {
                                            return true;
                                        }
                                        return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            // Reached when no root child is UserMappings, no mapping has the given name or a known
            // software type, or an exception stopped the search.
            return false;
        }

        //This method is added to check wheather the Transaction Type selected in the Rules setting is same as Connected Software of the particular Mapping//
        public bool CheckSoftwareType(string type, string mapping, string connected)
        {
            // The settings path comes from the CommonUtilities instance rather than being built as
            // in MatchTypeWithMapping.
            string mappingFilePath = CommonUtilities.GetInstance().settingXmlFilePath;
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                // A load failure is ignored here too, leaving an empty document.
                xmlDocument.Load(mappingFilePath);
            }
            catch (Exception)
            {

            }
            // Unlike MatchTypeWithMapping, this loop has no try block. A missing root or a mapping
            // with fewer than two children throws to the caller.
            XmlNode root = xmlDocument.DocumentElement;
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                if (root.ChildNodes.Item(i).Name == "UserMappings")
                {
                    XmlNodeList mappings = xmlDocument.GetElementsByTagName("mapping");
                    for (int m = 0; m < mappings.Count; m++)
                    {
                        // As above, child 0 holds the mapping name and child 1 its software type.
                        if (mappings[m].ChildNodes[0].InnerText == mapping)
                        {
                            // This value defines the software type selected in the mapping//
                            string strMappingSoftwareType = mappings[m].ChildNodes[1].InnerText;
                            // Each case first checks that type belongs to the mapping's software
                            // type, then that connected names that same software. With a
                            // "QuickBooks Online" mapping, type "Invoice" passes only when
                            // connected is also "QuickBooks Online".
                            switch (strMappingSoftwareType)
                            {
                                case "QuickBooks":
                                    if (ImportType.Bill.ToString().Equals(type) ||
                                        ImportType.BillPaymentCheck.ToString().Equals(type) ||
                                        ImportType.BillPaymentCreditCard.ToString().Equals(type) ||
                                        ImportType.Check.ToString().Equals(type) ||
                                        ImportType.CreditCardCharge.ToString().Equals(type) ||
                                        ImportType.CreditCardCredit.ToString().Equals(type) ||
                                        ImportType.CreditMemo.ToString().Equals(type) ||
                                        ImportType.Deposit.ToString().Equals(type) ||
                                        ImportType.Estimate.ToString().Equals(type) ||
                                        ImportType.InventoryAdjustment.ToString().Equals(type) ||
                                        ImportType.Invoice.ToString().Equals(type) ||
                                        ImportType.JournalEntry.ToString().Equals(type) ||
                                        ImportType.PriceLevel.ToString().Equals(type) ||
                                        ImportType.PurchaseOrder.ToString().Equals(type) ||
                                        ImportType.ReceivePayment.ToString().Equals(type) ||
                                        ImportType.SalesOrder.ToString().Equals(type) ||
                                        ImportType.SalesReceipt.ToString().Equals(type) ||
                                        ImportType.TimeTracking.ToString().Equals(type) ||
                                        ImportType.VendorCredits.ToString().Equals(type))
                                    {
                                        // connected is compared exactly with the software type
                                        // text taken from the settings file.
                                        if (connected == strMappingSoftwareType)
                                        {
                                            return true;
                                        }
                                    }
                                    // Both kinds of failure, a type outside the list or a
                                    // different connected software, write this same log line
                                    // before returning false.
                                    CommonUtilities.WriteErrorLog("Rule Failed : Selected Transaction Type is different from the Connected Software.");
                                    return false;

                                case "QuickBooks Online":
                                    // The type is checked against the OnlineImportType names.
                                    if (OnlineImportType.Bill.ToString().Equals(type) ||
                                        OnlineImportType.BillPayment.ToString().Equals(type) ||
                                        OnlineImportType.CashPurchase.ToString().Equals(type) ||
                                        OnlineImportType.CheckPurchase.ToString().Equals(type) ||
                                        OnlineImportType.CreditCardPurchase.ToString().Equals(type) ||
                                        OnlineImportType.CreditMemo.ToString().Equals(type) ||
                                        OnlineImportType.Customer.ToString().Equals(type) ||
                                        OnlineImportType.Deposit.ToString().Equals(type) ||
                                        OnlineImportType.Employee.ToString().Equals(type) ||
                                        OnlineImportType.Invoice.ToString().Equals(type) ||
                                        OnlineImportType.Items.ToString().Equals(type) ||
                                        OnlineImportType.JournalEntry.ToString().Equals(type) ||
                                        OnlineImportType.Payment.ToString().Equals(type) ||
                                        OnlineImportType.PurchaseOrder.ToString().Equals(type) ||
                                        OnlineImportType.SalesReceipt.ToString().Equals(type) ||
                                        OnlineImportType.TimeActivity.ToString().Equals(type) ||
                                        OnlineImportType.VendorCredit.ToString().Equals(type) ||
                                        OnlineImportType.Estimate.ToString().Equals(type))
                                    {
                                        if (connected == strMappingSoftwareType)
                                        {
                                            return true;
                                        }
                                    }
                                    // Same log line as the other cases, so the log does not say
                                    // which check failed.
                                    CommonUtilities.WriteErrorLog("Rule Failed : Selected Transaction Type is different from the Connected Software.");
                                    return false;

                                case "QuickBooks POS":
                                    // The type is checked against the POSImportType names.
                                    if (POSImportType.Customer.ToString().Equals(type) ||
                                       POSImportType.CustomFieldList.ToString().Equals(type) ||
                                       POSImportType.Employee.ToString().Equals(type) ||
                                       POSImportType.InventoryCostAdjustment.ToString().Equals(type) ||
                                       POSImportType.InventoryQtyAdjustment.ToString().Equals(type) ||
                                       POSImportType.ItemInventory.ToString().Equals(type) ||
                                       POSImportType.PriceAdjustment.ToString().Equals(type) ||
                                       POSImportType.PriceDiscount.ToString().Equals(type) ||
                                       POSImportType.PurchaseOrder.ToString().Equals(type) ||
                                       POSImportType.SalesOrder.ToString().Equals(type) ||
                                       POSImportType.SalesReceipt.ToString().Equals(type) ||
                                       POSImportType.TimeEntry.ToString().Equals(type) ||
                                       POSImportType.TransferSlip.ToString().Equals(type) ||
                                       POSImportType.Voucher.ToString().Equals(type))
                                    {
                                        if (connected == strMappingSoftwareType)
                                        {
                                            return true;
                                        }
                                    }
                                    CommonUtilities.WriteErrorLog("Rule Failed : Selected Transaction Type is different from the Connected Software.");
                                    return false;
                            }
                        }
                    }
                }
            }
            // Reached without logging when there is no UserMappings child, no mapping has the
            // given name, or its software type matches none of the three cases.
            return false;
        }
    }
}
