/*
 * Turns a line-based, pipe-delimited sales attachment into rows in the MYOB import tables, one
 * sale at a time. Parse walks every line after the first and passes lines whose first field is one
 * of the two recognised markers to ExportToMYOB. ExportToMYOB treats a line with more than seven
 * fields as a sale header and a line with exactly seven fields as a sale item, creating missing
 * customer cards and items as it goes. Header values and collected items sit on the shared
 * instance returned by GetInstance until the next header or the end of input makes Parse call
 * AddInvoiceReceiveToMYOb, which writes the transaction and item-sale rows and then empties the
 * collection. GetItemCustomFields and CreateMYOBItem read and write Length, Width and Height
 * through the three item custom list slots.
 */
using System;
using System.Linq;
using DataProcessingBlocks;
using System.Globalization;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using MYOBEntities;


namespace FinancialEntities
{
    /// <summary>
    /// One type plays two roles: the shared instance from GetInstance holds the sale being
    /// collected (header fields, items, item mapping), while the instance a method is called on
    /// supplies the statement-building state (newQuery, strInvoiceReceiveQuery, lineCount) used to
    /// write that sale.
    /// </summary>
    public class MYOB
    {
         #region "Private Variables"


        /// <summary>
        /// Header values for the sale being collected; ExportToMYOB fills them from a header line
        /// and AddInvoiceReceiveToMYOb copies them into the first item-sale row of that sale.
        /// </summary>
        private String invoiceNumber;
        private String amountPaid;
        private String customersNumber;
        private String customercardID;
        private String saleDate;
        private String shippingDate;
        private String paymentMethod;
        private String shipVia;

        /// <summary>
        /// Address lines built from header field 6, fields 8 and 9, fields 10 to 12, and field 13,
        /// each part with quotes removed and joined by commas, the same layout
        /// CreateCustomerByLastName uses for a new customer card.
        /// </summary>
        private String addressLine1;
        private String addressLine2;
        private String addressLine3;
        private String addressLine4;
        /// <summary>
        /// Freight amount taken from header field 15 or, when present, field 18; it is written only
        /// on the first item-sale row of a sale.
        /// </summary>
        private String freightIncTaxAmount;

        /// <summary>
        /// Lazily created shared instance; every sale's header and items pass through it between
        /// Parse, ExportToMYOB and AddInvoiceReceiveToMYOb.
        /// </summary>
        private static MYOB m_MYOB;
        /// <summary>
        /// Multi-row insert built while writing a multi-item sale: the first item opens it, later
        /// items append rows, and the closing parenthesis is added only when it is executed.
        /// </summary>
        private string newQuery = string.Empty;
        private string strInvoiceReceiveQuery = string.Empty;
        /// <summary>
        /// Position within the current sale's items while writing: 1 marks the row that opens
        /// newQuery, higher values append further rows.
        /// </summary>
        private int lineCount = 0;
        #endregion

        #region "Public Variables"
        public String InvoiceNumber
        {
            get { return invoiceNumber; }
            set { invoiceNumber = value; }
        }
        public String AmountPaid
        {
            get { return amountPaid; }
            set { amountPaid = value; }
        }
        public String CustomersNumber
        {
            get { return customersNumber; }
            set { customersNumber = value; }
        }
        public String CustomersCardID
        {
            get { return customercardID; }
            set { customercardID = value; }
        }
        public String SaleDate
        {
            get { return saleDate; }
            set { saleDate = value; }
        }
        public String ShippingDate
        {
            get { return shippingDate; }
            set { shippingDate = value; }
        }
        public String PaymentMethod
        {
            get { return paymentMethod; }
            set { paymentMethod = value; }
        }
        public String ShipVia
        {
            get { return shipVia; }
            set { shipVia = value; }
        }

        /// <summary>
        /// Items collected for the current sale; AddInvoiceReceiveToMYOb clears this collection
        /// after every write, so it never holds more than one sale.
        /// </summary>
        private System.Collections.ObjectModel.Collection<MYOBItems> myobItems = new System.Collections.ObjectModel.Collection<MYOBItems>();
        private int num = 0;
        private string itemMapping;
        /// <summary>
        /// Item number for the extra line built from header field 21; AddInvoiceReceiveToMYOb
        /// clears it after each sale, so Parse copies it aside and restores it around each write.
        /// </summary>
        public string ItemMapping
        {
            get { return itemMapping; }
            set { itemMapping = value; }
        }

        #endregion
        

        #region "MYOB Constructor"
        public MYOB()
        {

        }
        #endregion
        #region "Get Instance of MYOB Class"
        /// <summary>
        /// Creates the shared instance on first call and returns that same object on every later
        /// call, so the header fields and items set in one call are visible to the next.
        /// </summary>
        public static MYOB GetInstance()
        {
            if (m_MYOB == null)
            {
                m_MYOB = new MYOB();
            }
            return m_MYOB;
        }
        #endregion
        #region "Execute Export of MYOB"
        /// <summary>
        /// Parses the attachment lines and exports the collected sales to MYOB.
        /// </summary>
        /// <param name="attachmentContent"></param>
        /// <returns></returns>
        public string Parse(string attachmentContent)
        {
            string exportMessage = string.Empty;
            // Skips the first line: the read position starts just after the first newline, or at 0
            // when there is none because IndexOf returns -1 and -1 + 1 = 0.
            int readItemPosition = attachmentContent.IndexOf("\n") + "\n".Length;
            int findNextItemPosition = 0;
            findNextItemPosition = attachmentContent.IndexOf("\n", readItemPosition);
            // A last line without a trailing newline ends at the string's end; e.g. for "H\nA|B"
            // reading starts at 2, no further newline is found, so the end is 5 and the line read
            // is "A|B".
            findNextItemPosition = findNextItemPosition == -1 ? attachmentContent.Length : findNextItemPosition;
            MYOB objInvoiceReceive = new MYOB();
            objInvoiceReceive.myobItems = new System.Collections.ObjectModel.Collection<MYOBItems>();
            // Clears the statement-building state left on this instance by an earlier attachment,
            // since the same object may parse several attachments in turn.
            lineCount = 0;
            newQuery = string.Empty;
            strInvoiceReceiveQuery = string.Empty;
            num = 0;
            // The <= test lets a last line ending exactly at Length be read; the break below stops
            // the loop once the read position has moved past the end.
            while (findNextItemPosition <= attachmentContent.Length)
            {
                // An empty line splits into a single empty field, which matches neither marker and
                // is skipped.
                string[] line = attachmentContent.Substring(readItemPosition, findNextItemPosition - readItemPosition).Split("|".ToCharArray());
                // A new header while items are pending means the previous sale is complete, so it
                // is written before this header overwrites the shared header fields; the
                // more-than-seven-fields test matches the header branch in ExportToMYOB.
                if ((line[0].Trim().Equals("eBay1") || line[0].Trim().Equals("eBay2")) && line.Length > 7 && MYOB.GetInstance().myobItems.Count > 0)
                {
                    // The write clears the item mapping; putting the saved copy back lets the next
                    // header's field 21 line still use it.
                    string savedItemMapping = MYOB.GetInstance().ItemMapping;
                    exportMessage += AddInvoiceReceiveToMYOb(MYOB.GetInstance()) + "\n";
                    MYOB.GetInstance().ItemMapping = savedItemMapping;
                }
                // Both markers take the same path; ExportToMYOB decides by field count whether the
                // line is a header or an item.
                if (line[0].Trim().Equals("eBay1"))
                {
                    ExportToMYOB(line);
                }
                if (line[0].Trim().Equals("eBay2"))
                {
                    ExportToMYOB(line);
                }
                readItemPosition = findNextItemPosition + "\n".Length;
                if (readItemPosition >= attachmentContent.Length)
                {
                    break;
                }
                findNextItemPosition = attachmentContent.IndexOf("\n", readItemPosition);
                findNextItemPosition = findNextItemPosition == -1 ? attachmentContent.Length : findNextItemPosition;
            }
            // Writes the last sale; with no collected items this adds nothing, yet the message
            // still ends with a newline.
            exportMessage += AddInvoiceReceiveToMYOb(MYOB.GetInstance());
            exportMessage += "\n";
            return exportMessage;
        }
        #endregion


       
        /// <summary>
        /// Returns field 2 with quotes removed as the card ID, first inserting a customer card when
        /// no customer has that card identification; the same value fills both the last name and
        /// the card ID. Returns an empty string when the count lookup gives null or anything
        /// throws, e.g. a line with fewer than 14 fields, since fields up to index 13 are read
        /// before the check.
        /// </summary>
        public string CreateCustomerByLastName(string[] stream)
        {
            try
            {
                object cardId = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT Count(*) FROM CUSTOMERS WHERE CardIdentification ='{0}'", stream[2].Trim().Replace("'", string.Empty)));

                string strCardID = string.Empty;
                string strCompanyLastname = string.Empty;
                strCompanyLastname = stream[2].Trim().Replace("'", string.Empty);
                string CardCountry = string.Empty;
                CardCountry = stream[6].Trim().Replace("'", string.Empty);
                string CardAddress_City = string.Empty;
                // City line joins fields 8 and 9 with a comma, e.g. "A" and "B" give "A,B"; the
                // next line joins fields 10 to 12 the same way.
                CardAddress_City = stream[8].Trim().Replace("'", string.Empty) + "," + stream[9].Trim().Replace("'", string.Empty);
                string CardAddress_prov = string.Empty;
                CardAddress_prov = stream[10].Trim().Replace("'", string.Empty) + "," + stream[11].Trim().Replace("'", string.Empty) + "," + stream[12].Trim().Replace("'", string.Empty);
                string CardAddress_code = string.Empty;
                CardAddress_code = stream[13].Trim().Replace("'", string.Empty);

                if (cardId != null)
                {
                    // The count comes back as an object, so zero is recognised through its string
                    // form; any non-zero count skips the insert and returns the card ID.
                    if (cardId.ToString() == "0")
                    {
                        #region insert customer

                        strCardID = stream[2].Trim().Replace("'", string.Empty);
                        string strInsertCustomer = string.Empty;

                        strInsertCustomer = string.Format("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", strCompanyLastname, string.Empty, strCardID, CardCountry, CardAddress_City,CardAddress_prov,CardAddress_code);
                        MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(strInsertCustomer);

                        return strCardID;
                        #endregion
                    }
                    else
                    {
                        strCardID = stream[2].Trim().Replace("'", string.Empty);
                        return strCardID;

                    }
                }

                return strCardID;


            }
            catch
            {
                return string.Empty;
            }


        }

         /// <summary>
         /// Handles one marker line: more than seven fields is a sale header that replaces the
         /// shared header fields, exactly seven fields is one item appended to the collection, and
         /// any other field count changes nothing. Every failure is swallowed, so a header that is
         /// too short keeps whatever fields were assigned before the failing index.
         /// </summary>
         public void ExportToMYOB(string[] eBaySalesStreams)
        {
            try
            {
                #region

                // Builds a format from the culture's short date pattern: one-letter day and month
                // parts are widened to two letters, a four-letter year is kept, any other part
                // (such as a two-letter year) is dropped, and parts are joined with '/'. E.g.
                // "M/d/yyyy" gives "MM/dd/yyyy" and "dd.MM.yyyy" gives "dd/MM/yyyy"; when
                // formatting, '/' stands for the culture's date separator.
                string currentDate = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                string[] strSplitDate = currentDate.Split(new char[] { '/', '.', '-' });
                string finalDateFormat = string.Empty;
                try
                {
                    for (int f = 0; f < strSplitDate.Length; f++)
                    {
                        switch (strSplitDate[f])
                        {
                            case "d":
                                // Appending "d/" to "d" gives "dd/"; the "M" case likewise gives
                                // "MM/".
                                finalDateFormat += strSplitDate[f] + "d/";
                                break;
                            case "dd":
                                finalDateFormat += strSplitDate[f] + "/";
                                break;
                            case "M":
                                finalDateFormat += strSplitDate[f] + "M/";
                                break;
                            case "MM":
                                finalDateFormat += strSplitDate[f] + "/";
                                break;
                            case "yyyy":
                                finalDateFormat += strSplitDate[f] + "/";
                                break;

                        }
                    }
                    // Drops the separator left after the last kept part, e.g. "MM/dd/yyyy/"
                    // becomes "MM/dd/yyyy".
                    finalDateFormat = finalDateFormat.TrimEnd('/');
                }
                catch { }
                // Header lines are read up to index 18 for freight, so fewer than 19 fields ends
                // in the outer catch after a partial assignment; field 21 has its own try and may
                // be missing.
                if (eBaySalesStreams.Length > 7)
                {
                    #region Amount paid through eBay

                   
                    // Clears the previous sale's header values so a field missing from this header
                    // is not carried over; PaymentMethod and ShipVia are not reset here.
                    GetInstance().addressLine1 = null;
                    GetInstance().addressLine2 = null;
                    GetInstance().addressLine3 = null;
                    GetInstance().addressLine4 = null;
                    GetInstance().AmountPaid = null;
                    GetInstance().customersNumber = null;
                    GetInstance().CustomersCardID = null;
                    GetInstance().InvoiceNumber = null;
                    GetInstance().SaleDate = null;
                    GetInstance().ShippingDate = null;
                    GetInstance().freightIncTaxAmount = null;
                    // These two are reset on this instance, unlike the fields above, which belong
                    // to the shared instance.
                    strInvoiceReceiveQuery = string.Empty;
                    lineCount = 0;
                        #region Assign details from attachment

                        GetInstance().AmountPaid = eBaySalesStreams[1].Trim();
                        string CardID = string.Empty;
                        // Without a value in field 2 no customer card is looked up and the card ID
                        // and customer number stay null, which are written as empty values.
                        if (eBaySalesStreams[2].Trim() != string.Empty)
                        {
                            CardID = CreateCustomerByLastName(eBaySalesStreams);
                             // The address update is optional and a failure in it is ignored, so
                             // the rest of the header is still read.
                             if (CommonUtilities.GetInstance().IsUpdateAddress)
                            {
                                try
                                {
                                    CommonUtilities.GetInstance().UpdateMYOBEbayCustomerAddressDetails(eBaySalesStreams,  CardID);
                                }
                                catch { }
                            }
                            GetInstance().CustomersNumber = eBaySalesStreams[2].Trim().Replace("'", string.Empty);
                            GetInstance().CustomersCardID = CardID;
                        }

                        // With auto-numbering the invoice number stays null, which makes
                        // AddInvoiceReceiveToMYOb skip the transaction insert and write the
                        // InvoiceNumber column empty.
                        if (CommonUtilities.GetInstance().IsAutoNumbering)
                        {
                            GetInstance().InvoiceNumber = null;
                        }
                        else
                        {
                            GetInstance().InvoiceNumber = eBaySalesStreams[3].Trim().Replace("'", string.Empty);
                        }
                        #region
                       
                        try
                        {
                            if (eBaySalesStreams[4].Trim() != string.Empty)
                            {
                                DateTime strSaleDate = new DateTime();
                                // A date that does not parse under the current culture leaves
                                // SaleDate null, which is later written as an empty value; the
                                // shipping date follows the same rule.
                                if (DateTime.TryParse(eBaySalesStreams[4].Trim(), out strSaleDate))
                                {
                                    GetInstance().SaleDate = strSaleDate.ToString(finalDateFormat);
                                }
                            }
                        }
                        catch { }
                        try
                        {
                            if (eBaySalesStreams[5].Trim() != string.Empty)
                            {
                                DateTime strShipping = new DateTime();
                                if (DateTime.TryParse(eBaySalesStreams[5].Trim(), out strShipping))
                                {
                                    GetInstance().ShippingDate = strShipping.ToString(finalDateFormat);
                                }
                            }
                        }
                        catch { }
                        GetInstance().addressLine1 = eBaySalesStreams[6].Trim().Replace("'", string.Empty);
                        GetInstance().addressLine2 = eBaySalesStreams[8].Trim().Replace("'", string.Empty) + "," + eBaySalesStreams[9].Trim().Replace("'", string.Empty);
                        GetInstance().addressLine3 = eBaySalesStreams[10].Trim().Replace("'", string.Empty) + "," + eBaySalesStreams[11].Trim().Replace("'", string.Empty) + "," + eBaySalesStreams[12].Trim().Replace("'", string.Empty);
                        GetInstance().addressLine4 = eBaySalesStreams[13].Trim().Replace("'", string.Empty);
                        // Field 18 overrides field 15 when both have a value; when neither does,
                        // freight stays null.
                        if (eBaySalesStreams[15].Trim().ToString() != string.Empty)
                        {
                            GetInstance().freightIncTaxAmount = eBaySalesStreams[15].Trim().Replace("'", string.Empty);
                        }
                        if (eBaySalesStreams[18].Trim().ToString() != string.Empty)
                        {
                            GetInstance().freightIncTaxAmount = eBaySalesStreams[18].Trim().Replace("'", string.Empty);
                        }
                        try
                        {
                            if (eBaySalesStreams[21].Trim() != string.Empty)
                            {
                                try
                                {
                                    //amount paid tax incl s+h  >>freight included tax amount..
                                    double paidTaxIncl = 0;
                                    // A non-zero amount in field 21 becomes an extra one-unit line
                                    // priced at that amount, with the item mapping as its item
                                    // number; zero or an unparseable amount adds nothing. The line
                                    // goes into this instance's collection, while Parse reads the
                                    // shared instance's collection, so the two must be the same
                                    // object for it to be written.
                                    if (double.TryParse(eBaySalesStreams[21].Trim(), out paidTaxIncl) && paidTaxIncl != 0 && this.itemMapping != string.Empty)
                                    {
                                        MYOBItems objMYOBItems = new MYOBItems();
                                        objMYOBItems.ItemNumber = this.itemMapping;
                                        objMYOBItems.Quantity = "1";
                                        objMYOBItems.IncTaxPrice = paidTaxIncl.ToString();
                                        objMYOBItems.IncTaxAmount = paidTaxIncl.ToString();
                                        this.myobItems.Add(objMYOBItems);
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                            #endregion

                        #endregion
                        #endregion
                }

                #endregion
                // Seven-field item line: field 3 is the item number, 4 the description, 5 the
                // quantity and 6 the tax-inclusive price.
                if (eBaySalesStreams.Length == 7)
                {

                    #region MYOB Items

                    MYOBItems objMYOBItems = new MYOBItems();
                    // An empty item number skips the lookup and creation, but the line is still
                    // collected below with a null ItemNumber.
                    if (eBaySalesStreams[3].Trim() != string.Empty)
                    {

                        
                            eBaySalesStreams[3] = eBaySalesStreams[3].Trim().Replace("'", string.Empty);
                        //consume to check whether item available or not
                        object isItemExist = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT Count(*) FROM ITEMS WHERE ITEMNUMBER='{0}'", eBaySalesStreams[3].Trim()));
                        // The item is created when the count is "0" or when the lookup returns
                        // null (the else branch below); an existing item is left unchanged.
                        if (isItemExist != null)
                        {
                            if (isItemExist.ToString() == "0")
                            {
                                //load accounts from saved settings
                                MYOBAccounts objAccounts = new MYOBAccounts();
                                // Account names from saved settings are turned into account
                                // numbers with hyphens removed, e.g. "4-1000" becomes "41000"; an
                                // empty setting or a name that is not found leaves that account
                                // empty in the insert.
                                objAccounts = objAccounts.GetMYOBAccountsSettings();
                                object incomeAccount = null;
                                object expenseAccount = null;
                                object assetAccount = null;
                                if (objAccounts.IncomeAccount != string.Empty)
                                {
                                    incomeAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'",objAccounts.IncomeAccount));

                                    if
                                        (incomeAccount != null && incomeAccount.ToString() != string.Empty)
                                    {
                                        incomeAccount = incomeAccount.ToString().Replace("-", string.Empty);
                                       
                                    }

                                }
                                if (objAccounts.ExpenseAccount != string.Empty)
                                {
                                    expenseAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", objAccounts.ExpenseAccount));
                                    if (expenseAccount != null && expenseAccount.ToString() != string.Empty)
                                    {
                                        expenseAccount = expenseAccount.ToString().Replace("-", string.Empty);
                                    }
                                }
                                if (objAccounts.AssetAccount != string.Empty)
                                {

                                    assetAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", objAccounts.AssetAccount));

                                    if (assetAccount != null && assetAccount.ToString() != string.Empty)
                                    {
                                        assetAccount = assetAccount.ToString().Replace("-", string.Empty);
                                       
                                    }
                                }

                                // The unit price from field 6 is optional; it decides which of the
                                // two insert forms is used.
                                string myobItemUnitPrice = string.Empty;
                                if (eBaySalesStreams[6].Trim() != string.Empty)
                                {
                                    myobItemUnitPrice = eBaySalesStreams[6].Trim().Replace("'", string.Empty);
                                }

                                string myobItemName = string.Empty;
                                myobItemName = eBaySalesStreams[3].Trim();
                                string myobItemInsert = string.Empty;
                                string myobItemDescription=string.Empty;;
                                myobItemDescription= eBaySalesStreams[4].Trim().Replace("'", string.Empty);
                                //built insert query
                                if (myobItemUnitPrice != string.Empty)
                                {
                                    myobItemInsert = string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,TaxCodeWhenSold,Buy,SellingPrice,ItemName,Description) VALUES('{0}','{1}','{2}','{3}','1','{4}','1','{5}','{6}','{7}')", eBaySalesStreams[3].Trim(), assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount, objAccounts.TaxCode == null ? string.Empty : objAccounts.TaxCode, myobItemUnitPrice, myobItemName, myobItemDescription);
                                }
                                else
                                {
                                    myobItemInsert = string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,TaxCodeWhenSold,Buy,ItemName,Description) VALUES('{0}','{1}','{2}','{3}','1','{4}','1','{5}','{6}')", eBaySalesStreams[3].Trim(), assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount, objAccounts.TaxCode == null ? string.Empty : objAccounts.TaxCode, myobItemName, myobItemDescription);
                                }

                                try
                                {
                                    // A failed insert is ignored, and the item line is still
                                    // collected.
                                    MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(myobItemInsert);

                                }
                                catch { }
                            }
                        }
                        else
                        {

                            //load accounts from saved settings
                            MYOBAccounts objAccounts = new MYOBAccounts();
                            objAccounts = objAccounts.GetMYOBAccountsSettings();
                            object incomeAccount = null;
                            object expenseAccount = null;
                            object assetAccount = null;
                            if (objAccounts.IncomeAccount != string.Empty)
                            {
                                incomeAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", objAccounts.IncomeAccount));

                                if
                                    (incomeAccount != null && incomeAccount.ToString() != string.Empty)
                                {
                                    incomeAccount = incomeAccount.ToString().Replace("-", string.Empty);
                                   
                                }

                            }
                            if (objAccounts.ExpenseAccount != string.Empty)
                            {
                                expenseAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", objAccounts.ExpenseAccount));
                                if (expenseAccount != null && expenseAccount.ToString() != string.Empty)
                                {
                                    expenseAccount = expenseAccount.ToString().Replace("-", string.Empty);
                                   
                                }
                            }
                            if (objAccounts.AssetAccount != string.Empty)
                            {

                                assetAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", objAccounts.AssetAccount));

                                if (assetAccount != null && assetAccount.ToString() != string.Empty)
                                {
                                    assetAccount = assetAccount.ToString().Replace("-", string.Empty);
                                   
                                }
                            }

                            string myobItemUnitPrice = string.Empty;
                            if (eBaySalesStreams[6].Trim() != string.Empty)
                            {
                                myobItemUnitPrice = eBaySalesStreams[6].Trim().Replace("'", string.Empty);
                            }
                           string myobItemName = string.Empty;
                            myobItemName = eBaySalesStreams[3].Trim();
                            string myobItemInsert = string.Empty;
                            string myobItemDescription = string.Empty;
                            myobItemDescription = eBaySalesStreams[4].Trim().Replace("'", string.Empty);
                            //built insert query
                            if (myobItemUnitPrice != string.Empty)
                            {
                                // Same two insert forms as above, used when the existence lookup
                                // returned null.
                                myobItemInsert = string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,TaxCodeWhenSold,Buy,SellingPrice,ItemName,Description) VALUES('{0}','{1}','{2}','{3}','1','{4}','1','{5}','{6}','{7}')", eBaySalesStreams[3].Trim(), assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount, objAccounts.TaxCode == null ? string.Empty : objAccounts.TaxCode, myobItemUnitPrice, myobItemName, myobItemDescription);
                            }
                            else
                            {
                                myobItemInsert = string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,TaxCodeWhenSold,Buy,ItemName,Description) VALUES('{0}','{1}','{2}','{3}','1','{4}','1','{5}','{6}')", eBaySalesStreams[3].Trim(), assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount, objAccounts.TaxCode == null ? string.Empty : objAccounts.TaxCode, myobItemName, myobItemDescription);
                            }

                            try
                            {
                                MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(myobItemInsert);

                            }
                            catch { }


                        }
                        // The item number is set only when field 3 had a value; the remaining
                        // fields are copied either way.
                        objMYOBItems.ItemNumber = eBaySalesStreams[3].Trim().Replace("'", string.Empty);
                    }
                    objMYOBItems.Description = eBaySalesStreams[4].Trim().Replace("'", string.Empty);
                    objMYOBItems.Quantity = eBaySalesStreams[5].Trim().Replace("'", string.Empty);

                    objMYOBItems.IncTaxPrice = eBaySalesStreams[6].Trim().Replace("'", string.Empty);
                    // Quantity and price stay text here; AddInvoiceReceiveToMYOb converts them to
                    // decimal when it computes the totals.
                    myobItems.Add(objMYOBItems);

                    #endregion
                }
            }
            catch { }
        }
         /// <summary>
         /// Writes the collected sale lines of the given instance to MYOB.
         /// </summary>
         /// <param name="objInvoiceReceive"></param>
         /// <returns></returns>
        public string AddInvoiceReceiveToMYOb(MYOB objInvoiceReceive)
        {
            string exportInvoice = string.Empty;
            string subInvoice = string.Empty;
            string exportMessage = string.Empty;
            // lineCount restarts for each sale and becomes 1 when there are items, so the first
            // row of a multi-item sale opens newQuery and later rows append to it.
            lineCount = 0;
            if (objInvoiceReceive.myobItems.Count > 0)
            {
                lineCount++;
                foreach (MYOBItems items in objInvoiceReceive.myobItems)
                {
                    #region Amount paid through eBay
                    // With a known invoice number a payment transaction row is written; this sits
                    // inside the item loop, so it runs for each item of the sale.
                    if (objInvoiceReceive.InvoiceNumber != null)
                    {

                        exportInvoice = string.Format("INSERT INTO IMPORT_TRANSACTIONS(INVOICENUMBER,SALEDATE,PAIDDATE,Memo,AMOUNTRECEIVED) VALUES ('{0}','{1}','{2}','{3}','{4}')", objInvoiceReceive.InvoiceNumber, objInvoiceReceive.SaleDate, objInvoiceReceive.ShippingDate, string.Empty, objInvoiceReceive.AmountPaid != null ? objInvoiceReceive.AmountPaid.ToString().Replace("'", string.Empty) : string.Empty);
                        exportMessage = MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(exportInvoice);
                    }
                    #endregion

                    #region Assign details from attachment
                    // The totals stay zero if any lookup or conversion below throws, e.g. a
                    // quantity that is not a number.
                    object unitPrice = 0;
                    object TaxCodeId = null;
                    object TaxCode = null;
                    object FreightTaxRate = null;
                    decimal incTaxTotal = new decimal(0);
                    decimal GSTAmount = new decimal(0);
                    decimal exTaxTotal = new decimal(0);
                    decimal grossTotal = new decimal(0);
                    try
                    {
                        // Looks up the stored base selling price, the item's sell tax code ID,
                        // that ID's code and the code's percentage rate; each query uses the
                        // result of the one before.
                        string myobUnitPrice = string.Format("SELECT BaseSellingPrice FROM ITEMS WHERE ITEMNUMBER='{0}'", items.ItemNumber);
                        unitPrice = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(myobUnitPrice);
                        string myobGetTaxCodeId = string.Format("SELECT SellTaxCodeID FROM ITEMS WHERE ITEMNUMBER='{0}'", items.ItemNumber);
                        TaxCodeId = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(myobGetTaxCodeId);
                        string myobGettaxCode = string.Format("SELECT TaxCode FROM TAXCODES WHERE TAXCODEID='{0}'", TaxCodeId);
                        TaxCode = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(myobGettaxCode);
                        string myobGetTaxPercentage = string.Format("SELECT TaxPercentageRate FROM TAXCODES WHERE TAXCODE='{0}'", TaxCode);
                        FreightTaxRate = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(myobGetTaxPercentage);
                        // An item with no stored price falls back to the price taken from the
                        // attachment.
                        if (unitPrice == null)
                        {
                            unitPrice = items.IncTaxPrice;
                        }
                        // Worked example: quantity "2", price "55" and rate 10 give grossTotal
                        // 110, exTaxTotal 110 / 1.10 = 100.00 and GSTAmount 10.00; a unit price of
                        // 55 gives 50.00 in incTaxTotal, which is written to the ExTaxPrice
                        // column. Without a rate, the ex-tax values and GST stay 0.
                        grossTotal = Convert.ToDecimal(items.Quantity) * Convert.ToDecimal(items.IncTaxPrice);
                        if (FreightTaxRate != null)
                        {
                            decimal FreightTaxRate1 = Convert.ToDecimal(FreightTaxRate) / 100;
                            exTaxTotal = Convert.ToDecimal(grossTotal) / (decimal.One + FreightTaxRate1);
                            incTaxTotal = Convert.ToDecimal(unitPrice) / (decimal.One + FreightTaxRate1);
                            exTaxTotal = Math.Round(exTaxTotal, 2);
                            incTaxTotal = Math.Round(incTaxTotal, 2);
                            GSTAmount = grossTotal - exTaxTotal;
                        }
                    }
                    catch { }
                    #endregion



                    // A single-item sale becomes one complete insert carrying all header values;
                    // clearing newQuery keeps the block after the loop from running a second
                    // insert.
                    if (objInvoiceReceive.myobItems.Count == 1)
                    {
                        #region Single item with Freight Items

                        strInvoiceReceiveQuery = string.Format("INSERT INTO IMPORT_ITEM_SALES(AddressLine1,AddressLine2,AddressLine3,AddressLine4,CardID,InvoiceNumber,SaleDate,CustomersNumber,ItemNumber,Description,Quantity,ShippingDate,SaleStatus,Inclusive,IncTaxPrice,TaxCode,FreightIncTaxAmount,IncTaxTotal,ExTaxPrice,ExTaxTotal,GSTAmount,FreightTaxCode) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','I','1','{12}','GST','{13}','{14}','{15}','{16}','{17}','GST')", objInvoiceReceive.addressLine1, objInvoiceReceive.addressLine2, objInvoiceReceive.addressLine3, objInvoiceReceive.addressLine4, objInvoiceReceive.CustomersCardID, objInvoiceReceive.InvoiceNumber, objInvoiceReceive.SaleDate, objInvoiceReceive.CustomersNumber, items.ItemNumber, items.Description, items.Quantity.ToString(), objInvoiceReceive.ShippingDate, unitPrice, objInvoiceReceive.freightIncTaxAmount, grossTotal, incTaxTotal, exTaxTotal, GSTAmount);
                        exportMessage += MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(strInvoiceReceiveQuery);
                        subInvoice = string.Empty;
                        newQuery = string.Empty;

                        #endregion
                    }
                    else
                    {
                        #region Multiple items with Freight Items
                        strInvoiceReceiveQuery = string.Empty;
                        if (lineCount == 1)
                        {
                            // The first row carries every header value, freight included, and
                            // opens VALUES with two parentheses; e.g. two items give
                            // VALUES((row1),(row2)) once the final ')' is added after the loop.
                            newQuery = string.Format("INSERT INTO IMPORT_ITEM_SALES(AddressLine1,AddressLine2,AddressLine3,AddressLine4,CardID,InvoiceNumber,SaleDate,CustomersNumber,ItemNumber,Description,Quantity,ShippingDate,SaleStatus,Inclusive,IncTaxPrice,TaxCode,FreightIncTaxAmount,IncTaxTotal,ExTaxPrice,ExTaxTotal,GSTAmount,FreightTaxCode) VALUES(('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','I','1','{12}','GST','{13}','{14}','{15}','{16}','{17}','GST')", objInvoiceReceive.addressLine1, objInvoiceReceive.addressLine2, objInvoiceReceive.addressLine3, objInvoiceReceive.addressLine4, objInvoiceReceive.CustomersCardID, objInvoiceReceive.InvoiceNumber, objInvoiceReceive.SaleDate, objInvoiceReceive.CustomersNumber, items.ItemNumber, items.Description, items.Quantity.ToString(), objInvoiceReceive.ShippingDate, unitPrice, objInvoiceReceive.freightIncTaxAmount, grossTotal, incTaxTotal, exTaxTotal, GSTAmount);

                        }
                        else if (lineCount > 1)
                        {
                            // Later rows keep only the invoice number and the item's own values;
                            // address, card ID, dates, customer number and freight are left empty.
                            subInvoice = string.Format("('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','I','1','{12}','GST','{13}','{14}','{15}','{16}','{17}','GST')", string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,objInvoiceReceive.InvoiceNumber,string.Empty,string.Empty,items.ItemNumber, items.Description, items.Quantity.ToString(), string.Empty, unitPrice,string.Empty,grossTotal,incTaxTotal,exTaxTotal,GSTAmount);
                            newQuery += "," + subInvoice;
                        }
                        lineCount++;
                        #endregion
                    }
                }
                // Runs the multi-row statement only when newQuery was built during this sale's
                // items.
                if (newQuery != string.Empty)
                {
                    if (objInvoiceReceive.myobItems.Count == 1)
                    {
                        exportMessage += MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(strInvoiceReceiveQuery);
                    }
                    else
                    {
                        exportMessage += MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(newQuery + ")");
                    }
                }
            }
            // Clearing the items and item mapping readies the shared instance for the next sale;
            // Parse puts the mapping back itself.
            objInvoiceReceive.myobItems.Clear();
            objInvoiceReceive.itemMapping = string.Empty;
            objInvoiceReceive = null;
            // The message joins the connection's results for the inserts run for this sale.
            return exportMessage;
        }

         /// <summary>
         /// Reads the Length, Width and Height custom fields of an item.
         /// </summary>
         /// <param name="itemName"></param>
         /// <returns></returns>
        public void GetItemCustomFields(string itemName, string QBFileName, ref string length, ref string width, ref string height)
        {
            // Item numbers are normalised as in CreateMYOBItem: quotes removed and cut to 30
            // characters, e.g. a 35-character name keeps its first 30.
            itemName = itemName.Replace("'", string.Empty);
            if (itemName.Length > 30)
            {
                itemName = itemName.Substring(0, 30);
            }

            object isItemExist = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT Count(*) FROM ITEMS WHERE ITEMNUMBER='{0}'", itemName));
            DataTable dt = null;
            string strcommandText = string.Empty;
            
                // The count is unboxed as int, so the lookups run only when exactly one item
                // matches; a result of another boxed type throws.
                if ((int)isItemExist == 1)
                {


                    // Each pass reads one of the three custom list slots, keeping it only when
                    // slot n's list name is Length, Width or Height and taking CustomField n as
                    // the value.
                    for (int i = 1; i <= 3; i++)
                    {
                        if (i == 1)
                        {
                            dt = null;
                            strcommandText = string.Format("SELECT C.CustomListText,I.CustomField1 FROM ITEMS I,CUSTOMLISTS C WHERE I.ITEMNUMBER = '{0}' And I.CustomList1ID = C.CustomListID And C.CustomListText in ('Length','Width','Height')", itemName);
                            dt = MYOBEntities.MYOBConnection.GetInstance().GetItemData(strcommandText);
                        }
                        if (i == 2)
                        {
                            dt = null;
                            strcommandText = string.Format("SELECT C.CustomListText,I.CustomField2 FROM ITEMS I,CUSTOMLISTS C WHERE I.ITEMNUMBER = '{0}' And I.CustomList2ID = C.CustomListID And C.CustomListText in ('Length','Width','Height')", itemName);
                            dt = MYOBEntities.MYOBConnection.GetInstance().GetItemData(strcommandText);
                        }
                        if (i == 3)
                        {
                            dt = null;
                            strcommandText = string.Format("SELECT C.CustomListText,I.CustomField3 FROM ITEMS I,CUSTOMLISTS C WHERE I.ITEMNUMBER = '{0}' And I.CustomList3ID = C.CustomListID And C.CustomListText in ('Length','Width','Height')", itemName);
                            dt = MYOBEntities.MYOBConnection.GetInstance().GetItemData(strcommandText);
                        }
                        if (dt != null)
                        {
                            string[] formattedCustomFields = GetItemData(dt);
                            if (formattedCustomFields != null)
                            {
                                if (formattedCustomFields[0] != string.Empty)
                                {
                                    // The list name picks the ref value to set; e.g. slot 2 named
                                    // "Width" with field "12" sets width to "12". A size not found
                                    // in any slot keeps the value passed in.
                                    switch (formattedCustomFields[0])
                                    {
                                        case "Length":
                                            length = formattedCustomFields[1];
                                            break;
                                        case "Width":
                                            width = formattedCustomFields[1];
                                            break;
                                        case "Height":
                                            height = formattedCustomFields[1];
                                            break;
                                    }
                                }
                            }
                        }
                    }
                
            }

        }

        /// <summary>
        /// Creates an item with Length, Width and Height custom fields.
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="length"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void CreateMYOBItem(string itemName, string length, string width, string height)
        {
            // Normalises the item number the same way GetItemCustomFields does, so both methods
            // look up the same item.
            itemName = itemName.Replace("'", string.Empty);
            if (itemName.Length > 30)
            {
                itemName = itemName.Substring(0, 30);
            }

             // Registers Length, Width and Height as item custom lists 1, 2 and 3, the slot order
             // GetItemCustomFields reads back.
             MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(string.Format("INSERT INTO IMPORT_CUSTOM_LIST (CustomListName, Type, Number) VALUES ('{0}', 'I', '{1}')", "Length", "1"));
             MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(string.Format("INSERT INTO IMPORT_CUSTOM_LIST (CustomListName, Type, Number) VALUES ('{0}', 'I', '{1}')", "Width", "2"));
             MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(string.Format("INSERT INTO IMPORT_CUSTOM_LIST (CustomListName, Type, Number) VALUES ('{0}', 'I', '{1}')", "Height", "3"));

             int isItemExist = (int)MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT Count(*) FROM ITEMS WHERE ITEMNUMBER='{0}'", itemName));
            string strInsert = string.Empty;
            MYOBAccounts objAccounts = new MYOBAccounts();
            objAccounts = objAccounts.GetMYOBAccountsSettings();
            object incomeAccount = null;
            object expenseAccount = null;
            object assetAccount = null;
            // Account names from saved settings become account numbers with hyphens removed, as in
            // ExportToMYOB; an empty setting leaves the account empty.
            if (objAccounts.IncomeAccount != string.Empty)
            {
                incomeAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", objAccounts.IncomeAccount));

                if
                    (incomeAccount != null && incomeAccount.ToString() != string.Empty)
                {
                    incomeAccount = incomeAccount.ToString().Replace("-", string.Empty);
                   
                }

            }
            if (objAccounts.ExpenseAccount != string.Empty)
            {
                expenseAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", objAccounts.ExpenseAccount));
                if (expenseAccount != null && expenseAccount.ToString() != string.Empty)
                {
                    expenseAccount = expenseAccount.ToString().Replace("-", string.Empty);
                   
                }
            }
            if (objAccounts.AssetAccount != string.Empty)
            {

                assetAccount = MYOBEntities.MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT ACCOUNTNUMBER FROM ACCOUNTS WHERE ACCOUNTNAME = '{0}'", objAccounts.AssetAccount));

                if (assetAccount != null && assetAccount.ToString() != string.Empty)
                {
                    assetAccount = assetAccount.ToString().Replace("-", string.Empty);
                   
                }
            }

            // Creates the item with its number also as its name and the three sizes in custom
            // fields 1 to 3.
            strInsert = MYOBEntities.MYOBConnection.GetInstance().MYOBExecuteNonQuery(string.Format("INSERT INTO IMPORT_ITEMS (ITEMNUMBER,ITEMNAME,ASSETACCOUNT,INCOMEACCOUNT,EXPENSEACCOUNT,Sell,Buy,CUSTOMLIST1,CUSTOMLIST2,CUSTOMLIST3,CUSTOMFIELD1,CUSTOMFIELD2,CUSTOMFIELD3) VALUES ('{0}','{1}','{2}','{3}','{4}','1','1','Length','Width','Height','{5}','{6}','{7}')", itemName,itemName, assetAccount == null ? string.Empty : assetAccount.ToString(), incomeAccount == null ? string.Empty : incomeAccount.ToString(), expenseAccount == null ? string.Empty : expenseAccount.ToString(), length, width, height));
            // Any result other than empty or "true" is treated as error text and written to the
            // log.
            if (strInsert != string.Empty && strInsert != "true")
            {
                CommonUtilities.WriteErrorLog(strInsert);
            }
        }

        /// <summary>
        /// Returns the two columns of the first row, or null when there is none.
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string[] GetItemData(DataTable dt)
        {
            if (dt == null)
            {
                return null;
            }
            else if (dt.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                // Only row 0 is read; a table with fewer than two columns throws when the second
                // column is read.
                string[] rowData = new string[2];
                for (int columnCounter = 0; columnCounter <= 1; columnCounter++)
                {
                    rowData[columnCounter] = dt.Rows[0][columnCounter].ToString();
                }
                return rowData;
            }
        }



    }
}
