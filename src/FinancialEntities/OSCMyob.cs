/*
 * Turns pipe-separated order text into SQL inserts run through MYOBConnection. Parse splits the
 * text into lines and passes each OSCommerce1 or OSCommerce2 line to ExportToMYOB. Lines of ten or
 * more fields are order headers: their values go onto the shared object from GetInstance and the
 * customer card is created. Lines of exactly nine fields are item lines: a missing item is created
 * and a MYOBItems entry is queued. AddInvoiceReceiveToMYOb writes the queued items with the stored
 * header values into IMPORT_ITEM_SALES and empties the queue, and Parse flushes before each new
 * header and once at the end because each header overwrites the stored values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.ObjectModel;
using DataProcessingBlocks;
using MYOBEntities;


namespace FinancialEntities
{
    public class OSCMyob
    {
        /// <summary>
        /// Multi-row IMPORT_ITEM_SALES statement built up by AddInvoiceReceiveToMYOb when an order
        /// has more than one item; the single-item path empties it.
        /// </summary>
        string newQuery = string.Empty;
        /// <summary>
        /// Single-row IMPORT_ITEM_SALES statement, used when an order has exactly one item.
        /// </summary>
        string strInvoiceReceiveQuery = string.Empty;

        /// <summary>
        /// Collection of items
        /// </summary>
        private Collection<MYOBItems> myobItems = new Collection<MYOBItems>();

        /// <summary>
        /// Lazily created shared instance returned by GetInstance; ExportToMYOB stores header
        /// values on it and Parse flushes its item queue.
        /// </summary>
        private static OSCMyob m_MYOB;
        /// <summary>
        /// Row position within the current flush: 1 marks the row that opens the multi-row
        /// statement, and higher values append further rows.
        /// </summary>
        private int lineCount;
        private int num;

        public OSCMyob()
        {
        }


        /// <summary>
        /// Get Instance
        /// </summary>
        /// <returns></returns>
        public static OSCMyob GetInstance()
        {
            // Created on the first call and reused afterwards; the public constructor still allows
            // other instances to exist alongside it.
            if (m_MYOB == null)
            {
                m_MYOB = new OSCMyob();
            }
            return m_MYOB;
        }


        private string invoiceNumber;

        public string InvoiceNumber
        {
            get { return invoiceNumber; }
            set { invoiceNumber = value; }
        }

        private string saleDate;

        public string SaleDate
        {
            get { return saleDate; }
            set { saleDate = value; }
        }

        private string paymentMethod;

        public string PaymentMethod
        {
            get { return paymentMethod; }
            set { paymentMethod = value; }
        }

        private string shipVia;

        public string ShipVia
        {
            get { return shipVia; }
            set { shipVia = value; }
        }

        /// <summary>
        /// Address lines for the sale, set on the shared instance by ExportToMYOB from header
        /// fields 2, 3, 5 to 7, and 8, and written only into the first IMPORT_ITEM_SALES row.
        /// </summary>
        private string addressLine1;
        private string addressLine2;
        private string addressLine3;
        private string addressLine4;
        /// <summary>
        /// Kept as text from header field 12 and placed only on the first row of an order.
        /// </summary>
        private string freightIncTaxAmount;
        private string taxCode;

        public string TaxCode
        {
            get { return taxCode; }
            set { taxCode = value; }
        }
        /// <summary>
        /// Card identification returned by CreateCustomerByLastName; it is escaped into the CardID
        /// column of the first row.
        /// </summary>
        private string cardId;

        public string CardId
        {
            get { return cardId; }
            set { cardId = value; }
        }

        /// <summary>
        /// Returns the concatenated results of every MYOBExecuteNonQuery call made while flushing,
        /// with a newline after each flush.
        /// </summary>
        public string Parse(string attachmentContent)
        {
            string strRepMessage = string.Empty;
            string UnparsedData = attachmentContent;

            // Processing starts after the first newline, so the first line is skipped; if the text
            // has no newline, IndexOf gives -1, startIndex becomes 0 and the whole text is read as
            // one line.
            int startIndex = UnparsedData.IndexOf("\n") + ("\n").Length;
            int stopIndex = 0;
            stopIndex = UnparsedData.IndexOf("\n", startIndex);
            //For last line of file
            stopIndex = ((stopIndex == -1) ? (UnparsedData.Length) : stopIndex);
            //Create instance of MYOB
            OSCMyob objInvoiceReceive = new OSCMyob();
            objInvoiceReceive.myobItems = new Collection<MYOBItems>();
            // Resets this instance's statement state before the run.
            lineCount = 0;
            newQuery = string.Empty;
            strInvoiceReceiveQuery = string.Empty;
            num = 0;
            //Add Sales/ item to MYOB
            while (stopIndex <= attachmentContent.Length)
            {

                // Each line is split on '|'; field 0 tags the line and the field count decides
                // whether it is a header or an item line.
                string[] osCommerceSalesStreams = attachmentContent.Substring(startIndex, stopIndex - startIndex).Split("|".ToCharArray());
                // A new header means the previous order is complete, so its queued items are
                // written while that order's header values are still on the shared instance,
                // before ExportToMYOB overwrites them.
                if (osCommerceSalesStreams.Length > 9 && (osCommerceSalesStreams[0].Trim().Equals("OSCommerce1") || osCommerceSalesStreams[0].Trim().Equals("OSCommerce2")) && GetInstance().myobItems.Count > 0)
                {
                    strRepMessage += AddInvoiceReceiveToMYOb(GetInstance()) + "\n";
                }
                // Lines tagged anything other than OSCommerce1 or OSCommerce2 are skipped; both
                // tags go through the same handler.
                if (osCommerceSalesStreams[0].Trim().Equals("OSCommerce1"))
                {
                    ExportToMYOB(osCommerceSalesStreams);

                }
                if (osCommerceSalesStreams[0].Trim().Equals("OSCommerce2"))
                {
                    ExportToMYOB(osCommerceSalesStreams);
                }

                // For the text H, newline, A|B, newline (length 6), the line A|B spans 2 to 5;
                // startIndex then becomes 6, so a trailing newline adds no empty line.
                startIndex = stopIndex + ("\n").Length;
                // stopIndex never exceeds the length, so the while condition always holds and the
                // loop ends only here, once the next line would start at or past the end of the
                // text.
                if (startIndex >= attachmentContent.Length)
                {
                    break;
                }
                stopIndex = attachmentContent.IndexOf("\n", startIndex);
                //For last line of file
                stopIndex = ((stopIndex == -1) ? attachmentContent.Length : stopIndex);

            }
            // Final flush for the last order, whose items have no following header to trigger a
            // write.
            strRepMessage += AddInvoiceReceiveToMYOb(GetInstance());
            strRepMessage += "\n";

            return strRepMessage;
        }

        /// <summary>
        /// Uses field 2 as both the card identification and the company or last name. If CUSTOMERS
        /// has no card with that identification, an IMPORT_CUSTOMER_CARDS row is inserted with
        /// address lines from field 3, field 4, fields 5 to 7 joined by commas, and field 8.
        /// Returns the field 2 value whether the card is new or existing. Returns an empty string
        /// when the count query gives null or any step throws, such as when the array has fewer
        /// than nine fields.
        /// </summary>
        public string CreateCustomerByLastName(string[] stream)
        {
            //Write to CustomerCard table
            try
            {
                object objCustomer = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT Count(*) FROM CUSTOMERS WHERE CardIdentification ='{0}'", EscapeSql(stream[2].Trim())));
                string CardId = string.Empty;
                string colastName = stream[2].Trim().Replace("\'", string.Empty);
                string addressLine1 = stream[3].Trim().Replace("\'", string.Empty);
                string addressLine2 = stream[4].Trim().Replace("\'", string.Empty);
                string addressLine3 = stream[5].Trim().Replace("\'", string.Empty) + "," + stream[6].Trim().Replace("\'", string.Empty) + "," + stream[7].Trim().Replace("\'", string.Empty);
                string addressLine4 = stream[8].Trim();

                if (objCustomer != null)
                {
                    // The count comes back as an object and is compared through its text, so only
                    // a result that prints as 0 triggers the insert.
                    if (objCustomer.ToString() == "0")
                    {
                        CardId = stream[2].Trim();
                        string strCustomerAdd = string.Format("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", EscapeSql(CardId), string.Empty, EscapeSql(CardId), addressLine1, addressLine2, addressLine3, EscapeSql(addressLine4));
                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(strCustomerAdd);
                        return CardId;

                    }
                    else
                    {
                        CardId = stream[2].Trim();
                        return CardId;
                    }
                }
                return CardId;
            }
            catch
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Handles one split line. With ten or more fields it resets and refills the shared
        /// instance's header values; with exactly nine it ensures the item exists and queues a
        /// MYOBItems entry on this instance; any other count does nothing. Every exception is
        /// caught, so a failure part way through keeps whatever had already been set.
        /// </summary>
        public void ExportToMYOB(string[] osCommerceSalesStreams)
        {
            try
            {
                string strRepMessage = string.Empty;
                string strQuery = string.Empty;
                string strName = RegionInfo.CurrentRegion.DisplayName;
                string strFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;

                string[] streamSplit;
                string format = string.Empty;
                try
                {
                    // Rebuilds the current culture's short date pattern into a fixed-width format:
                    // the tokens d, dd, M, MM and yyyy become dd, dd, MM, MM and yyyy, any other
                    // token is dropped, and '/' joins them. M/d/yyyy gives MM/dd/yyyy, dd.MM.yyyy
                    // gives dd/MM/yyyy, and d/MM/yy gives dd/MM because yy is dropped. In a .NET
                    // format string '/' stands for the culture's date separator.
                    streamSplit = strFormat.Split(new char[] { '/', '.', '-' });
                    for (int i = 0; i < streamSplit.Length; i++)
                    {
                        switch (streamSplit[i])
                        {
                            case "d":
                                format = format + streamSplit[i] + "d/";
                                break;
                            case "dd":
                                format = format + streamSplit[i] + "/";
                                break;
                            case "M":
                                format = format + streamSplit[i] + "M/";
                                break;
                            case "MM":
                                format = format + streamSplit[i] + "/";
                                break;
                            case "yyyy":
                                format = format + streamSplit[i] + "/";
                                break;
                        }
                    }
                    // Removes the separator left after the last kept token.
                    format = format.TrimEnd('/');
                }
                catch
                { }

                // Header line. With fewer than 14 fields, reading index 12 or 13 throws to the
                // outer catch, so freight and ship-via stay null; a missing index 11 only skips
                // the sale date because it has its own catch.
                if (osCommerceSalesStreams.Length > 9)
                {
                    //OSCommerce1|OrderNumber|DeliveryCountry|DeliveryName(Firstname + Deliveryname)|empty|DeliverySuburb|empty|DeliveryCity|DeliveryPostCode|empty|PaymentMethod|OrderDate(DD/MM/YY)|ShippingQuoteTotal|Shippingmodule|emptystring

                    GetInstance().addressLine1 = null;
                    // Clears the header values on the shared instance so nothing carries over from
                    // the previous order; CardId and TaxCode are not reset here, so a header with
                    // an empty field 2 keeps the earlier card.
                    GetInstance().addressLine2 = null;
                    GetInstance().addressLine3 = null;
                    GetInstance().addressLine4 = null;
                    GetInstance().InvoiceNumber = null;
                    GetInstance().SaleDate = null;
                    GetInstance().freightIncTaxAmount = null;
                    GetInstance().PaymentMethod = null;
                    GetInstance().ShipVia = null;


                    // These statement fields are reset on this instance, not on the shared one.
                    strInvoiceReceiveQuery = string.Empty;
                    lineCount = 0;

                    GetInstance().InvoiceNumber = osCommerceSalesStreams[1].Trim().Replace("\'", string.Empty);

                    // With auto-numbering on, InvoiceNumber is left null, which string.Format
                    // writes as an empty value in the insert.
                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        GetInstance().InvoiceNumber = null;

                    }
                    try
                    {
                        if (osCommerceSalesStreams[11].Trim() != string.Empty)
                        {
                            DateTime sDate;

                            // Parsed with the current culture and rewritten in the rebuilt format;
                            // an unparsable date leaves SaleDate null, so the column is written
                            // empty.
                            if (DateTime.TryParse(osCommerceSalesStreams[11].Trim(), out sDate))
                                GetInstance().SaleDate = sDate.ToString(format);
                        }
                    }
                    catch
                    { }

                    if (osCommerceSalesStreams[2].Trim() != string.Empty)
                    {
                        string cardId = CreateCustomerByLastName(osCommerceSalesStreams);

                        // Optional address refresh on the customer card; any failure there is
                        // ignored so the order still proceeds.
                        if (CommonUtilities.GetInstance().IsUpdateAddress)
                        {
                            //Update customer card address details

                            try
                            {
                                CommonUtilities.GetInstance().UpdateMYOBOscCustomerAddressDetails(osCommerceSalesStreams, cardId);
                            }
                            catch
                            { }

                        }
                        GetInstance().CardId = cardId;
                        GetInstance().addressLine1 = osCommerceSalesStreams[2].Trim().Replace("\'", string.Empty);
                    }
                    if (osCommerceSalesStreams[3].Trim() != string.Empty)
                    {
                        GetInstance().addressLine2 = osCommerceSalesStreams[3].Trim().Replace("\'", string.Empty);
                    }

                    // Fields 5, 6 and 7 are joined with commas even when empty, so three blank
                    // fields still give two commas.
                    GetInstance().addressLine3 = osCommerceSalesStreams[5].Trim().Replace("\'", string.Empty) + "," + osCommerceSalesStreams[6].Trim().Replace("\'", string.Empty) + "," + osCommerceSalesStreams[7].Trim().Replace("\'", string.Empty);
                    GetInstance().addressLine4 = osCommerceSalesStreams[8].Trim().Replace("\'", string.Empty);


                    if (osCommerceSalesStreams[10].Trim() != string.Empty)
                    {
                        GetInstance().PaymentMethod = osCommerceSalesStreams[10].Trim().Replace("\'", string.Empty);
                    }


                    if (osCommerceSalesStreams[12].Trim().ToString() != string.Empty)
                    {
                        GetInstance().freightIncTaxAmount = osCommerceSalesStreams[12].Trim().Replace("\'", string.Empty);
                    }

                    if (osCommerceSalesStreams[13].Trim() != string.Empty)
                    {
                        GetInstance().ShipVia = osCommerceSalesStreams[13].Trim();
                    }
                }
                // Item line: field 2 goes to ItemNumber, 3 to Description, 4 to IncTaxPrice, 5 to
                // IncTaxAmount, 7 to Quantity and 8 to AmountPaid.
                if (osCommerceSalesStreams.Length == 9)
                {
                    MYOBItems objItem = new MYOBItems();
                    if (osCommerceSalesStreams[2].Trim() != string.Empty)
                    {
                        osCommerceSalesStreams[2] = osCommerceSalesStreams[2].Trim().Replace("\'", string.Empty);

                        // Item numbers are cut to their first 30 characters, so a 35-character
                        // number goes through Remove(30, 5) and keeps 30.
                        if (osCommerceSalesStreams[2].Trim().Length > 30)
                        {
                            osCommerceSalesStreams[2] = osCommerceSalesStreams[2].Remove(30, osCommerceSalesStreams[2].Trim().Length - 30);
                        }
                        //Check for item number in the company file , If not exists then create new item.
                        object Items = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT Count(*) FROM ITEMS WHERE ITEMNUMBER='{0}'", osCommerceSalesStreams[2].Trim()));

                        // The item is inserted when the count is 0, or when the count query
                        // returns null (the else branch repeats the same insert); an existing item
                        // is left unchanged.
                        if (Items != null)
                        {
                            if (Items.ToString() == "0")
                            {
                                MYOBEntities.MYOBAccounts objIt= new MYOBAccounts();
                                // Account names from the saved settings are turned into account
                                // numbers through ACCOUNTS with hyphens removed, so 1-2000 becomes
                                // 12000; an empty setting or a null lookup leaves the column
                                // empty.
                                objIt=objIt.GetMYOBAccountsSettings();
                                Object incomeAccount = null;
                                Object expenseAccount = null;
                                object assetAccount = null;
                                if (objIt.IncomeAccount != string.Empty)
                                {
                                    incomeAccount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", EscapeSql(objIt.IncomeAccount)));
                                    if (incomeAccount != null && incomeAccount.ToString() != string.Empty)
                                    {
                                        incomeAccount = incomeAccount.ToString().Replace("-", string.Empty);
                                    }
                                }
                                if (objIt.ExpenseAccount != string.Empty)
                                {
                                    expenseAccount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", EscapeSql(objIt.ExpenseAccount)));
                                    if (expenseAccount != null && expenseAccount.ToString() != string.Empty)
                                    {
                                        expenseAccount = expenseAccount.ToString().Replace("-", string.Empty);
                                    }
                                }
                                if (objIt.AssetAccount != string.Empty)
                                {
                                    assetAccount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", EscapeSql(objIt.AssetAccount)));
                                    if (assetAccount != null && assetAccount.ToString() != string.Empty)
                                    {
                                        assetAccount = assetAccount.ToString().Replace("-", string.Empty);
                                    }
                                }


                                string price = string.Empty;
                                if (osCommerceSalesStreams[4].Trim() != string.Empty)
                                {
                                    price = osCommerceSalesStreams[4].Trim();
                                }

                                string description = string.Empty;
                                description = osCommerceSalesStreams[3].Trim().Replace("\'", string.Empty);
                                string strItem = string.Empty;
                                // With a price, field 4 fills SellingPrice and the description
                                // fills ItemName; without one, the SellingPrice column is left
                                // out. Description is written empty in both cases, and Sell and
                                // Buy are fixed at 1.
                                if (price != string.Empty)
                                {
                                    strItem = string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,TaxCodeWhenSold,Buy,SellingPrice,ItemName,Description) VALUES('{0}','{1}','{2}','{3}','1','{4}','1','{5}','{6}','{7}')", osCommerceSalesStreams[2].Trim(), assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount, objIt.TaxCode == null ? string.Empty : EscapeSql(objIt.TaxCode), EscapeSql(price), description, string.Empty);

                                }
                                else
                                {
                                    strItem = string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,TaxCodeWhenSold,Buy,ItemName,Description) VALUES('{0}','{1}','{2}','{3}','1','{4}','1','{5}','{6}')", osCommerceSalesStreams[2].Trim(), assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount, objIt.TaxCode == null ? string.Empty : EscapeSql(objIt.TaxCode), description, string.Empty);

                                }

                                // Insert failures are ignored, so the item line is still queued.
                                try
                                {
                                    MYOBConnection.GetInstance().MYOBExecuteNonQuery(strItem);
                                }
                                catch
                                {

                                }
                            }

                        }
                        else
                        {
                            MYOBEntities.MYOBAccounts objIt= new MYOBAccounts();
                            objIt=objIt.GetMYOBAccountsSettings();
                            Object incomeAccount = null;
                            Object expenseAccount = null;
                            object assetAccount = null;
                            if (objIt.IncomeAccount != string.Empty)
                            {
                                incomeAccount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", EscapeSql(objIt.IncomeAccount)));
                                if (incomeAccount != null && incomeAccount.ToString() != string.Empty)
                                {
                                    incomeAccount = incomeAccount.ToString().Replace("-", string.Empty);
                                }
                            }
                            if (objIt.ExpenseAccount != string.Empty)
                            {
                                expenseAccount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", EscapeSql(objIt.ExpenseAccount)));
                                if (expenseAccount != null && expenseAccount.ToString() != string.Empty)
                                {
                                    expenseAccount = expenseAccount.ToString().Replace("-", string.Empty);
                                }
                            }
                            if (objIt.AssetAccount != string.Empty)
                            {
                                assetAccount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", EscapeSql(objIt.AssetAccount)));
                                if (assetAccount != null && assetAccount.ToString() != string.Empty)
                                {
                                    assetAccount = assetAccount.ToString().Replace("-", string.Empty);
                                }
                            }


                            string price = string.Empty;
                            if (osCommerceSalesStreams[4].Trim() != string.Empty)
                            {
                                price = osCommerceSalesStreams[4].Trim();
                            }

                            string description = string.Empty;
                            description = osCommerceSalesStreams[3].Trim().Replace("\'", string.Empty);
                            string strItem = string.Empty;
                            if (price != string.Empty)
                            {
                                strItem = string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,TaxCodeWhenSold,Buy,SellingPrice,ItemName,Description) VALUES('{0}','{1}','{2}','{3}','1','{4}','1','{5}','{6}','{7}')", osCommerceSalesStreams[2].Trim(), assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount, objIt.TaxCode == null ? string.Empty : EscapeSql(objIt.TaxCode), EscapeSql(price), description, string.Empty);

                            }
                            else
                            {
                                strItem = string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,TaxCodeWhenSold,Buy,ItemName,Description) VALUES('{0}','{1}','{2}','{3}','1','{4}','1','{5}','{6}')", osCommerceSalesStreams[2].Trim(), assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount, objIt.TaxCode == null ? string.Empty : EscapeSql(objIt.TaxCode), description, string.Empty);

                            }
                            try
                            {
                                MYOBConnection.GetInstance().MYOBExecuteNonQuery(strItem);
                            }
                            catch
                            {

                            }
                        }

                        // ItemNumber is set only when field 2 is non-empty; the other values are
                        // copied whatever their content.
                        objItem.ItemNumber = osCommerceSalesStreams[2].Trim().Replace("\'", string.Empty);
                    }
                    objItem.Description = osCommerceSalesStreams[3].Trim().Replace("\'", string.Empty);
                    objItem.IncTaxPrice = osCommerceSalesStreams[4].Trim().Replace("\'", string.Empty);
                    objItem.IncTaxAmount = osCommerceSalesStreams[5].Trim().Replace("\'", string.Empty);
                    objItem.Quantity = osCommerceSalesStreams[7].Trim().Replace("\'", string.Empty);
                    objItem.AmountPaid = osCommerceSalesStreams[8].Trim().Replace("\'", string.Empty);
                    // Queued on this instance's collection; AddInvoiceReceiveToMYOb later writes
                    // and clears the collection of the instance it is given.
                    myobItems.Add(objItem);
                }


            }
            catch
            { }
        }

        /// <summary>
        /// Writes every queued item of objInvoiceReceive as an IMPORT_ITEM_SALES row, using the
        /// header values stored on that object. It returns the concatenated MYOBExecuteNonQuery
        /// results and clears the queue. An empty queue inserts nothing and returns an empty
        /// string.
        /// </summary>
        public string AddInvoiceReceiveToMYOb(OSCMyob objInvoiceReceive)
        {
            string strQuery = string.Empty;
            string strRepMessage = string.Empty;
            lineCount = 0;
            if (objInvoiceReceive.myobItems.Count > 0)
            {
                {
                    // lineCount starts at 1, so the first item opens the multi-row statement and
                    // later items append to it.
                    lineCount++;
                    strQuery = string.Empty;


                    foreach (MYOBItems objMyobItems in objInvoiceReceive.myobItems)
                    {
                        object baseSellingPrice = 0;
                        Object taxCodeID = null;
                        Object taxCode = null;
                        Object taxRate = null;
                        decimal cGSTAmount = 0;
                        decimal cGSTExTaxPrice = 0;
                        decimal cGSTExTaxTotal = 0;
                        decimal lineTotal = 0;

                        string quantity = objMyobItems.Quantity;
                        decimal parsedQuantity;
                        // Quantity goes into the SQL unquoted, so text that does not parse as an
                        // invariant-culture decimal is replaced by 0 to keep the statement valid;
                        // 2.5 is kept, while 1,000 or abc becomes 0.
                        if (!decimal.TryParse(quantity, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out parsedQuantity))
                        {
                            quantity = "0";
                        }

						try {
                            // Base selling price, sell tax code ID, tax code and its percentage
                            // rate are read as a chain, with each lookup feeding the next.
                            string strSellingPrice = string.Format("SELECT BaseSellingPrice FROM ITEMS WHERE ITEMNUMBER='{0}'",objMyobItems.ItemNumber);
                            baseSellingPrice = MYOBConnection.GetInstance().GetSingleValues(strSellingPrice);
                            string strTaxCodeID = string.Format("SELECT SellTaxCodeID FROM ITEMS WHERE ITEMNUMBER='{0}'",objMyobItems.ItemNumber);
                            taxCodeID = MYOBConnection.GetInstance().GetSingleValues(strTaxCodeID);
                            string taxCodeQry = string.Format("SELECT TaxCode FROM TAXCODES WHERE TAXCODEID='{0}'",taxCodeID);
                            taxCode = MYOBConnection.GetInstance().GetSingleValues(taxCodeQry);
                            string strTaxRate = string.Format("SELECT TaxPercentageRate FROM TAXCODES WHERE TAXCODE='{0}'",taxCode);
                            taxRate = MYOBConnection.GetInstance().GetSingleValues(strTaxRate);
                            // Without a stored base price, the line's IncTaxPrice is used instead.
                            if (baseSellingPrice == null) {
                                baseSellingPrice = objMyobItems.IncTaxPrice;
							}
                            // Uses the raw Quantity text with current-culture conversion rather
                            // than the checked copy; if any conversion throws, the catch leaves
                            // all three amounts at 0.
                            lineTotal =Convert.ToDecimal(objMyobItems.Quantity) * Convert.ToDecimal(objMyobItems.IncTaxPrice);
                            if ( taxRate != null ) { 
                                // Amounts are treated as tax-inclusive: with rate 10, base price
                                // 11 and line total 22 (2 × 11), the ex-tax price is 11 / 1.1 =
                                // 10.00, the ex-tax total 20.00 and GST 22 − 20.00 = 2.00.
                                // Math.Round's default banker's rounding turns 10.125 into 10.12.
                                // When no rate is found, all three stay 0.
                                decimal taxRateP = Convert.ToDecimal ( taxRate ) / 100;
								cGSTExTaxPrice = Convert.ToDecimal( baseSellingPrice ) / ( 1 + ( taxRateP ) );
                        
						        cGSTExTaxTotal =  Convert.ToDecimal( lineTotal ) / ( 1 + ( taxRateP ) );

                                cGSTExTaxPrice = Math.Round( cGSTExTaxPrice, 2 );
                                cGSTExTaxTotal = Math.Round( cGSTExTaxTotal, 2 );

                                cGSTAmount = lineTotal - cGSTExTaxTotal;

							} 
							} catch {
                       
					}
                        // A single-item order is inserted at once, and newQuery is emptied so the
                        // check after the loop does not run another statement.
                        if (objInvoiceReceive.myobItems.Count == 1)
                        {
                            // TaxCode and FreightTaxCode are written as GST, and SaleStatus and
                            // Inclusive are fixed literals; only CardId is escaped here, the other
                            // header values having had apostrophes removed earlier.
                            strInvoiceReceiveQuery = string.Format("INSERT INTO IMPORT_ITEM_SALES(AddressLine1,AddressLine2,AddressLine3,AddressLine4,CardID,InvoiceNumber,SaleDate,ItemNumber,Quantity,SaleStatus,Inclusive,TaxCode,FreightIncTaxAmount,ExTaxPrice, ExTaxTotal, GSTAmount, FreightTaxCode) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}',{8},'I','0','{9}','{10}','{11}','{12}','{13}','GST')", objInvoiceReceive.addressLine1, objInvoiceReceive.addressLine2, objInvoiceReceive.addressLine3, objInvoiceReceive.addressLine4, EscapeSql(objInvoiceReceive.CardId), objInvoiceReceive.InvoiceNumber, objInvoiceReceive.SaleDate, objMyobItems.ItemNumber, quantity,"GST", objInvoiceReceive.freightIncTaxAmount,cGSTExTaxPrice, cGSTExTaxTotal,  cGSTAmount);
                            strRepMessage = strRepMessage + MYOBConnection.GetInstance().MYOBExecuteNonQuery(strInvoiceReceiveQuery);
                            strQuery = string.Empty;
                            newQuery = string.Empty;


                        }
                        else
                        {
                            strInvoiceReceiveQuery = string.Empty;

                            if (lineCount == 1)
                            {
                                // The first row opens with VALUES(( so all rows sit inside one
                                // extra pair of parentheses, closed by the ')' added when the
                                // statement runs.
                                newQuery = string.Format("INSERT INTO IMPORT_ITEM_SALES(AddressLine1,AddressLine2,AddressLine3,AddressLine4,CardID,InvoiceNumber,SaleDate,ItemNumber,Quantity,SaleStatus,Inclusive,TaxCode,FreightIncTaxAmount,ExTaxPrice, ExTaxTotal, GSTAmount, FreightTaxCode) VALUES(('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}',{8},'I','0','{9}','{10}','{11}','{12}','{13}','GST')", objInvoiceReceive.addressLine1, objInvoiceReceive.addressLine2, objInvoiceReceive.addressLine3, objInvoiceReceive.addressLine4, EscapeSql(objInvoiceReceive.CardId), objInvoiceReceive.InvoiceNumber, objInvoiceReceive.SaleDate, objMyobItems.ItemNumber, quantity,"GST", objInvoiceReceive.freightIncTaxAmount,cGSTExTaxPrice, cGSTExTaxTotal,  cGSTAmount);
                            }
                            else if (lineCount > 1)
                            {
                                // Later rows repeat only the invoice number, item, quantity, tax
                                // code and amounts; address, card, sale date and freight are left
                                // empty, so those values appear only on the first row.
                                strQuery = string.Format("('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}',{8},'I','0','{9}','{10}','{11}','{12}','{13}','GST')", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, objInvoiceReceive.InvoiceNumber, string.Empty, objMyobItems.ItemNumber, quantity,"GST", string.Empty, cGSTExTaxPrice, cGSTExTaxTotal,  cGSTAmount);

                                newQuery = newQuery + "," + strQuery; ;
                            }
                        }

                        lineCount++;

                    }
                    // Reached with a non-empty newQuery only for multi-item orders, since the
                    // single-item path empties it.
                    if (newQuery != string.Empty)
                    {
                        if (objInvoiceReceive.myobItems.Count == 1)
                        {
                            strRepMessage = strRepMessage + MYOBConnection.GetInstance().MYOBExecuteNonQuery(strInvoiceReceiveQuery);
                        }
                        else
                        {
                            strRepMessage = strRepMessage + MYOBConnection.GetInstance().MYOBExecuteNonQuery(newQuery + ")");
                        }
                    }
                }
            }


            //Clear collections
            objInvoiceReceive.myobItems.Clear();
            // Only the local parameter is nulled; the caller's object and its emptied collection
            // remain.
            objInvoiceReceive = null;
            return strRepMessage;
        }

        /// <summary>
        /// Doubles single quotes for use inside SQL string literals, so O'Neil becomes O''Neil;
        /// null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
