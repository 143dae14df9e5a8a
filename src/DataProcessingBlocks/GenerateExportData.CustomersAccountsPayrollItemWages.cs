/*
 * Turns three kinds of list records (customers, accounts and payroll wage items) into DataTables,
 * one table per call, with one row for each non-null record in the input collection. Each method
 * first declares a fixed set of columns, then walks the collection once, fills a new row field by
 * field and appends it, and finally names the table "Customer", "Account" or "PayrollItemWage".
 * Most string properties are normalised so that null becomes an empty string, and that empty
 * string is also written back onto the source record, so the caller's objects are changed by the
 * call. The customer and account builders also grow the table at run time, adding one column per
 * data extension name they meet. The methods share no state and each builds a fresh table, so they
 * can be called in any order and any number of times.
 */
using Intuit.Ipp.Data;
using System;
using System.Data;
using Streams;
using System.Linq;
using System.Windows.Forms;
using System.Data.Common;


namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region Customer Data Table

        /// <summary>
        /// Builds the customer table from a collection of customer records. Each column is added by
        /// name only, so all fixed columns hold strings, and the names here are the keys the row
        /// assignments below must match exactly. An empty collection gives a table with just the
        /// fixed columns and no rows. A null collection is not handled here; enumerating it would
        /// throw.
        /// </summary>
        public DataTable CreateCustomerDataTable(QBCustomerListCollection QbCustomerListColl)
        {
            // A new table per call, so tables returned by earlier calls are never touched by later
            // ones.
            DataTable dt = new DataTable();
            // Identity and name columns come first. Column order in the table follows the order of
            // these Add calls, not the order in which the row fields are later filled.
            dt.Columns.Add("CustomerListID");
            dt.Columns.Add("CustomerName");
            dt.Columns.Add("CustomerFullName");
            dt.Columns.Add("CustomerIsActive");
            dt.Columns.Add("ParentRefFullName");
            dt.Columns.Add("Sublevel");
            dt.Columns.Add("CompanyName");
            dt.Columns.Add("Salutation");
            dt.Columns.Add("FirstName");
            dt.Columns.Add("MiddleName");
            dt.Columns.Add("LastName");
            
            // Billing address block: five street lines, then city, state, postal code and country.
            // The row fills BillAddr3 from the record's AddressLine3 and BillCity, BillState,
            // BillPostalCode and BillCountry from City, State, PostalCode and Country, so the
            // column names do not always match the property names.
            dt.Columns.Add("BillAddr1");
            dt.Columns.Add("BillAddr2");
            dt.Columns.Add("BillAddr3");
            dt.Columns.Add("BillAddr4");
            dt.Columns.Add("BillAddr5");
            dt.Columns.Add("BillCity");
            dt.Columns.Add("BillState");
            dt.Columns.Add("BillPostalCode");
            dt.Columns.Add("BillCountry");
            
            // BillNote is filled from the record's Note property; the shipping block that follows
            // maps ShipAddr1 to ShipNote one to one onto same-named properties.
            dt.Columns.Add("BillNote");
            dt.Columns.Add("ShipAddr1");
            dt.Columns.Add("ShipAddr2");
            dt.Columns.Add("ShipAddr3");
            dt.Columns.Add("ShipAddr4");
            dt.Columns.Add("ShipAddr5");
            dt.Columns.Add("ShipCity");
            dt.Columns.Add("ShipState");
            dt.Columns.Add("ShipPostalCode");
            dt.Columns.Add("ShipCountry");
            dt.Columns.Add("ShipNote");
            dt.Columns.Add("Phone");
            dt.Columns.Add("Contact");
            dt.Columns.Add("CustomerTypeRefFullName");
            dt.Columns.Add("TermsRefFullName");
            dt.Columns.Add("SalesRepRefFullName");
            dt.Columns.Add("Balance");
            dt.Columns.Add("TotalBalance");
            dt.Columns.Add("SalesTaxCodeRefFullName");
            dt.Columns.Add("ItemSalesTaxRefFullName");
            // The trailing period is part of the column name, so any reader of this table has to
            // use "CreditCardNo." exactly, period included.
            dt.Columns.Add("CreditCardNo.");
            dt.Columns.Add("ExpirationMonth");
            dt.Columns.Add("ExpirationYear");
            dt.Columns.Add("NameOnCard");
            dt.Columns.Add("CreditCardAddress");
            dt.Columns.Add("CreditCardPostalCode");

            // Job columns carry status and dates as strings; the values are copied as given and
            // are not parsed or checked as dates here.
            dt.Columns.Add("JobStatus");
            dt.Columns.Add("JobStartDate");
            dt.Columns.Add("JobProjectedEndDate");
            dt.Columns.Add("JobEndDate");
            dt.Columns.Add("JobTypeRefFullName");
            dt.Columns.Add("Notes");
            dt.Columns.Add("PriceLevelRefFullName");
            dt.Columns.Add("CurrencyRefFullName");
            dt.Columns.Add("AltPhone");
            dt.Columns.Add("Fax");
            dt.Columns.Add("Email");
            dt.Columns.Add("AltContact");
            dt.Columns.Add("ResaleNumber");
            dt.Columns.Add("AccountNumber");
            dt.Columns.Add("CreditLimit");
            dt.Columns.Add("PreferredPaymentMethodRefFullName");

     

            // Records are visited in the collection's enumeration order, which becomes the row
            // order of the table.
            foreach (QBCustomerList QbCustomerList in QbCustomerListColl)
            {

                int cnt = 0;
                // Null entries in the collection are skipped, so the row count equals the number
                // of non-null records, not the collection's count.
                if (QbCustomerList != null)
                {
                    // NewRow gives a row shaped by the table's columns at this moment; it is not
                    // part of the table until Rows.Add at the end of this block.
                    DataRow dr = dt.NewRow();
                    // Each of these chained assignments does two things: it replaces a null
                    // property with an empty string on the record itself, then stores that same
                    // value in the row. For example, a record with Name null ends with both
                    // QbCustomerList.Name and dr["CustomerName"] equal to "". Values that are
                    // already set are kept unchanged.
                    dr["CustomerListID"] = QbCustomerList.ListId = (QbCustomerList.ListId == null ? string.Empty : QbCustomerList.ListId);
                    dr["CustomerName"] = QbCustomerList.Name = (QbCustomerList.Name == null ? string.Empty : QbCustomerList.Name);
                    dr["CustomerFullName"] = QbCustomerList.FullName = (QbCustomerList.FullName == null ? string.Empty : QbCustomerList.FullName);
                    dr["CustomerIsActive"] = QbCustomerList.CustomerIsActive = (QbCustomerList.CustomerIsActive == null ? string.Empty : QbCustomerList.CustomerIsActive);
                    dr["ParentRefFullName"] = QbCustomerList.ParentRefFullName = (QbCustomerList.ParentRefFullName == null ? string.Empty : QbCustomerList.ParentRefFullName);
                    dr["Sublevel"] = QbCustomerList.Sublevel = (QbCustomerList.Sublevel == null ? string.Empty : QbCustomerList.Sublevel);
                    // The record's property is spelled ComapanyName; it feeds the CompanyName
                    // column, and the spelling must stay as it is to match the property.
                    dr["CompanyName"] = QbCustomerList.ComapanyName = (QbCustomerList.ComapanyName == null ? string.Empty : QbCustomerList.ComapanyName);
                    dr["Salutation"] = QbCustomerList.Salutation = (QbCustomerList.Salutation == null ? string.Empty : QbCustomerList.Salutation);
                    dr["FirstName"] = QbCustomerList.FirstName = (QbCustomerList.FirstName == null ? string.Empty : QbCustomerList.FirstName);
                    dr["MiddleName"] = QbCustomerList.MiddleName = (QbCustomerList.MiddleName == null ? string.Empty : QbCustomerList.MiddleName);
                    dr["LastName"] = QbCustomerList.LastName = (QbCustomerList.LastName == null ? string.Empty : QbCustomerList.LastName);
                    dr["BillAddr1"] = QbCustomerList.BillAddr1 = (QbCustomerList.BillAddr1 == null ? string.Empty : QbCustomerList.BillAddr1);
                    dr["BillAddr2"] = QbCustomerList.BillAddr2 = (QbCustomerList.BillAddr2 == null ? string.Empty : QbCustomerList.BillAddr2);
                    // The third billing line comes from AddressLine3, not from a property named
                    // BillAddr3.
                    dr["BillAddr3"] = QbCustomerList.AddressLine3 = (QbCustomerList.AddressLine3 == null ? string.Empty : QbCustomerList.AddressLine3);
                    dr["BillAddr4"] = QbCustomerList.BillAddr4 = (QbCustomerList.BillAddr4 == null ? string.Empty : QbCustomerList.BillAddr4);
                    dr["BillAddr5"] = QbCustomerList.BillAddr5 = (QbCustomerList.BillAddr5 == null ? string.Empty : QbCustomerList.BillAddr5);
                    // City, State, PostalCode and Country on the record are the billing address
                    // parts and fill the Bill* columns.
                    dr["BillCity"] = QbCustomerList.City = (QbCustomerList.City == null ? string.Empty : QbCustomerList.City);
                    dr["BillState"] = QbCustomerList.State = (QbCustomerList.State == null ? string.Empty : QbCustomerList.State);
                    dr["BillPostalCode"] = QbCustomerList.PostalCode = (QbCustomerList.PostalCode == null ? string.Empty : QbCustomerList.PostalCode);
                    dr["BillCountry"] = QbCustomerList.Country = (QbCustomerList.Country == null ? string.Empty : QbCustomerList.Country);
                    dr["BillNote"] = QbCustomerList.Note = (QbCustomerList.Note == null ? string.Empty : QbCustomerList.Note);
                    dr["ShipAddr1"] = QbCustomerList.ShipAddr1 = (QbCustomerList.ShipAddr1 == null ? string.Empty : QbCustomerList.ShipAddr1);
                    dr["ShipAddr2"] = QbCustomerList.ShipAddr2 = (QbCustomerList.ShipAddr2 == null ? string.Empty : QbCustomerList.ShipAddr2);
                    dr["ShipAddr3"] = QbCustomerList.ShipAddr3 = (QbCustomerList.ShipAddr3 == null ? string.Empty : QbCustomerList.ShipAddr3);
                    dr["ShipAddr4"] = QbCustomerList.ShipAddr4 = (QbCustomerList.ShipAddr4 == null ? string.Empty : QbCustomerList.ShipAddr4);
                    dr["ShipAddr5"] = QbCustomerList.ShipAddr5 = (QbCustomerList.ShipAddr5 == null ? string.Empty : QbCustomerList.ShipAddr5);
                    dr["ShipCity"] = QbCustomerList.ShipCity = (QbCustomerList.ShipCity == null ? string.Empty : QbCustomerList.ShipCity);
                    dr["ShipState"] = QbCustomerList.ShipState = (QbCustomerList.ShipState == null ? string.Empty : QbCustomerList.ShipState);
                    dr["ShipPostalCode"] = QbCustomerList.ShipPostalCode = (QbCustomerList.ShipPostalCode == null ? string.Empty : QbCustomerList.ShipPostalCode);
                    dr["ShipCountry"] = QbCustomerList.ShipCountry = (QbCustomerList.ShipCountry == null ? string.Empty : QbCustomerList.ShipCountry);
                    dr["ShipNote"] = QbCustomerList.ShipNote = (QbCustomerList.ShipNote == null ? string.Empty : QbCustomerList.ShipNote);
                    dr["Phone"] = QbCustomerList.Phone = (QbCustomerList.Phone == null ? string.Empty : QbCustomerList.Phone);
                    dr["Contact"] = QbCustomerList.Contact = (QbCustomerList.Contact == null ? string.Empty : QbCustomerList.Contact);
                    dr["CustomerTypeRefFullName"] = QbCustomerList.CustomerTypeRefFullName = (QbCustomerList.CustomerTypeRefFullName == null ? string.Empty : QbCustomerList.CustomerTypeRefFullName);
                    dr["TermsRefFullName"] = QbCustomerList.TermsRefFullName = (QbCustomerList.TermsRefFullName == null ? string.Empty : QbCustomerList.TermsRefFullName);
                    dr["SalesRepRefFullName"] = QbCustomerList.SalesRepRefFullName = (QbCustomerList.SalesRepRefFullName == null ? string.Empty : QbCustomerList.SalesRepRefFullName);
                    dr["Balance"] = QbCustomerList.Balance = (QbCustomerList.Balance == null ? string.Empty : QbCustomerList.Balance);
                    dr["TotalBalance"] = QbCustomerList.TotalBalance = (QbCustomerList.TotalBalance == null ? string.Empty : QbCustomerList.TotalBalance);
                    dr["SalesTaxCodeRefFullName"] = QbCustomerList.SalesTaxCodeRefFullName = (QbCustomerList.SalesTaxCodeRefFullName == null ? string.Empty : QbCustomerList.SalesTaxCodeRefFullName);
                    dr["ItemSalesTaxRefFullName"] = QbCustomerList.ItemSalesTaxRefFullName = (QbCustomerList.ItemSalesTaxRefFullName == null ? string.Empty : QbCustomerList.ItemSalesTaxRefFullName);
                    dr["CreditCardNo."] = QbCustomerList.CreditCardNumber = (QbCustomerList.CreditCardNumber == null ? string.Empty : QbCustomerList.CreditCardNumber);
                    // Expiration month and year are copied as they are, without the null-to-empty
                    // step used for the other fields, and the record is not changed for them.
                    dr["ExpirationMonth"] = QbCustomerList.ExpirationMonth;
                    dr["ExpirationYear"] = QbCustomerList.ExpirationYear;
                    dr["NameOnCard"] = QbCustomerList.NameOnCard = (QbCustomerList.NameOnCard == null ? string.Empty : QbCustomerList.NameOnCard);
                    dr["CreditCardAddress"] = QbCustomerList.CreditCardAddress = (QbCustomerList.CreditCardAddress == null ? string.Empty : QbCustomerList.CreditCardAddress);
                    dr["CreditCardPostalCode"] = QbCustomerList.CreditCardPostalCode = (QbCustomerList.CreditCardPostalCode == null ? string.Empty : QbCustomerList.CreditCardPostalCode);
                    dr["JobStatus"] = QbCustomerList.JobStatus = (QbCustomerList.JobStatus == null ? string.Empty : QbCustomerList.JobStatus);
                    dr["JobStartDate"] = QbCustomerList.JobStartDate = (QbCustomerList.JobStartDate == null ? string.Empty : QbCustomerList.JobStartDate);
                    dr["JobProjectedEndDate"] = QbCustomerList.JobProjectedEndDate = (QbCustomerList.JobProjectedEndDate == null ? string.Empty : QbCustomerList.JobProjectedEndDate);
                    dr["JobEndDate"] = QbCustomerList.JobEndDate = (QbCustomerList.JobEndDate == null ? string.Empty : QbCustomerList.JobEndDate);
                    dr["JobTypeRefFullName"] = QbCustomerList.JobTypeRefFullName = (QbCustomerList.JobTypeRefFullName == null ? string.Empty : QbCustomerList.JobTypeRefFullName);
                    dr["Notes"] = QbCustomerList.Notes = (QbCustomerList.Notes == null ? string.Empty : QbCustomerList.Notes);
                    dr["PriceLevelRefFullName"] = QbCustomerList.PriceLevelRefFullName = (QbCustomerList.PriceLevelRefFullName == null ? string.Empty : QbCustomerList.PriceLevelRefFullName);
                    dr["CurrencyRefFullName"] = QbCustomerList.CurrencyRefFullName = (QbCustomerList.CurrencyRefFullName == null ? string.Empty : QbCustomerList.CurrencyRefFullName);
                    dr["AltPhone"] = QbCustomerList.AltPhone = (QbCustomerList.AltPhone == null ? string.Empty : QbCustomerList.AltPhone);
                    dr["Fax"] = QbCustomerList.Fax = (QbCustomerList.Fax == null ? string.Empty : QbCustomerList.Fax);
                    dr["Email"] = QbCustomerList.Email = (QbCustomerList.Email == null ? string.Empty : QbCustomerList.Email);
                    dr["AltContact"] = QbCustomerList.AltContact = (QbCustomerList.AltContact == null ? string.Empty : QbCustomerList.AltContact);
                    dr["ResaleNumber"] = QbCustomerList.ResaleNumber = (QbCustomerList.ResaleNumber == null ? string.Empty : QbCustomerList.ResaleNumber);
                    dr["AccountNumber"] = QbCustomerList.AccountNumber = (QbCustomerList.AccountNumber == null ? string.Empty : QbCustomerList.AccountNumber);
                    dr["CreditLimit"] = QbCustomerList.CreditLimit = (QbCustomerList.CreditLimit == null ? string.Empty : QbCustomerList.CreditLimit);
                    dr["PreferredPaymentMethodRefFullName"] = QbCustomerList.PreferredPaymentMethodRefFullName = (QbCustomerList.PreferredPaymentMethodRefFullName == null ? string.Empty : QbCustomerList.PreferredPaymentMethodRefFullName);
               
                    

                    // This second pass writes the same columns again from the record's properties.
                    // Properties that the first pass already normalised are no longer null at this
                    // point, so for them the value from the first pass is written again.
                    if (QbCustomerList.ListId == null) dr["CustomerListID"] = string.Empty;
                    else dr["CustomerListID"] = QbCustomerList.ListId;
                    if (QbCustomerList.CustomerIsActive == null) dr["CustomerIsActive"] = string.Empty;
                    else dr["CustomerIsActive"] = QbCustomerList.CustomerIsActive;
                    if (QbCustomerList.ParentRefFullName == null) dr["ParentRefFullName"] = string.Empty;
                    else dr["ParentRefFullName"] = QbCustomerList.ParentRefFullName;
                    if (QbCustomerList.Sublevel == null) dr["Sublevel"] = string.Empty;
                    else dr["Sublevel"] = QbCustomerList.Sublevel;
                    if (QbCustomerList.ComapanyName == null) dr["CompanyName"] = string.Empty;
                    else dr["CompanyName"] = QbCustomerList.ComapanyName;
                    if (QbCustomerList.Salutation == null) dr["Salutation"] = string.Empty;
                    else dr["Salutation"] = QbCustomerList.Salutation;
                    if (QbCustomerList.FirstName == null) dr["FirstName"] = string.Empty;
                    else dr["FirstName"] = QbCustomerList.FirstName;
                    if (QbCustomerList.MiddleName == null) dr["MiddleName"] = string.Empty;
                    else dr["MiddleName"] = QbCustomerList.MiddleName;
                    if (QbCustomerList.LastName == null) dr["LastName"] = string.Empty;
                    else dr["LastName"] = QbCustomerList.LastName;
                    // The order of these writes matters only where two writes target the same
                    // column: the last write to a column is the value the row keeps.
                    if (QbCustomerList.BillAddr1 == null) dr["BillAddr1"] = string.Empty;
                    else dr["BillAddr1"] = QbCustomerList.BillAddr1;
                    if (QbCustomerList.BillAddr2 == null) dr["BillAddr2"] = string.Empty;
                    else dr["BillAddr2"] = QbCustomerList.BillAddr2;
                    if (QbCustomerList.AddressLine3 == null) dr["BillAddr3"] = string.Empty;
                    else dr["BillAddr3"] = QbCustomerList.AddressLine3;
                    if (QbCustomerList.BillAddr4 == null) dr["BillAddr4"] = string.Empty;
                    else dr["BillAddr4"] = QbCustomerList.BillAddr4;
                    if (QbCustomerList.BillAddr5 == null) dr["BillAddr5"] = string.Empty;
                    else dr["BillAddr5"] = QbCustomerList.BillAddr5;
                    if (QbCustomerList.ShipAddr1 == null) dr["ShipAddr1"] = string.Empty;
                    else dr["ShipAddr1"] = QbCustomerList.ShipAddr1;
                    if (QbCustomerList.ShipAddr2 == null) dr["ShipAddr2"] = string.Empty;
                    else dr["ShipAddr2"] = QbCustomerList.ShipAddr2;
                    if (QbCustomerList.ShipAddr3 == null) dr["ShipAddr3"] = string.Empty;
                    else dr["ShipAddr3"] = QbCustomerList.ShipAddr3;
                    if (QbCustomerList.ShipAddr4 == null) dr["ShipAddr4"] = string.Empty;
                    else dr["ShipAddr4"] = QbCustomerList.ShipAddr4;
                    if (QbCustomerList.ShipAddr5 == null) dr["ShipAddr5"] = string.Empty;
                    else dr["ShipAddr5"] = QbCustomerList.ShipAddr5;
                    if (QbCustomerList.ShipCity == null) dr["ShipCity"] = string.Empty;
                    else dr["ShipCity"] = QbCustomerList.ShipCity;
                    if (QbCustomerList.ShipState == null) dr["ShipState"] = string.Empty;
                    else dr["ShipState"] = QbCustomerList.ShipState;
                    if (QbCustomerList.ShipPostalCode == null) dr["ShipPostalCode"] = string.Empty;
                    else dr["ShipPostalCode"] = QbCustomerList.ShipPostalCode;
                    if (QbCustomerList.ShipCountry == null) dr["ShipCountry"] = string.Empty;
                    else dr["ShipCountry"] = QbCustomerList.ShipCountry;
                    if (QbCustomerList.ShipNote == null) dr["ShipNote"] = string.Empty;
                    else dr["ShipNote"] = QbCustomerList.ShipNote;
                    // Billing city, state, postal code and country are written here, after the
                    // shipping fields, from the same City, State, PostalCode and Country
                    // properties used above.
                    if (QbCustomerList.City == null) dr["BillCity"] = string.Empty;
                    else dr["BillCity"] = QbCustomerList.City;
                    if (QbCustomerList.State == null) dr["BillState"] = string.Empty;
                    else dr["BillState"] = QbCustomerList.State;
                    if (QbCustomerList.PostalCode == null) dr["BillPostalCode"] = string.Empty;
                    else dr["BillPostalCode"] = QbCustomerList.PostalCode;
                    if (QbCustomerList.Country == null) dr["BillCountry"] = string.Empty;
                    else dr["BillCountry"] = QbCustomerList.Country;
                    if (QbCustomerList.Note == null) dr["BillNote"] = string.Empty;
                    else dr["BillNote"] = QbCustomerList.Note;
                    if (QbCustomerList.CustomerTypeRefFullName == null) dr["CustomerTypeRefFullName"] = string.Empty;
                    else dr["CustomerTypeRefFullName"] = QbCustomerList.CustomerTypeRefFullName;
                    if (QbCustomerList.TermsRefFullName == null) dr["TermsRefFullName"] = string.Empty;
                    else dr["TermsRefFullName"] = QbCustomerList.TermsRefFullName;
                    if (QbCustomerList.SalesRepRefFullName == null) dr["SalesRepRefFullName"] = string.Empty;
                    else dr["SalesRepRefFullName"] = QbCustomerList.SalesRepRefFullName;
                    if (QbCustomerList.Balance == null) dr["Balance"] = string.Empty;
                    else dr["Balance"] = QbCustomerList.Balance;
                    if (QbCustomerList.TotalBalance == null) dr["TotalBalance"] = string.Empty;
                    else dr["TotalBalance"] = QbCustomerList.TotalBalance;
                    if (QbCustomerList.SalesTaxCodeRefFullName == null) dr["SalesTaxCodeRefFullName"] = string.Empty;
                    else dr["SalesTaxCodeRefFullName"] = QbCustomerList.SalesTaxCodeRefFullName;
                    if (QbCustomerList.ItemSalesTaxRefFullName == null) dr["ItemSalesTaxRefFullName"] = string.Empty;
                    else dr["ItemSalesTaxRefFullName"] = QbCustomerList.ItemSalesTaxRefFullName;
                    if (QbCustomerList.CreditCardNumber == null) dr["PreferredPaymentMethodRefFullName"] = string.Empty;
                    else dr["PreferredPaymentMethodRefFullName"] = QbCustomerList.CreditCardNumber;
                    if (QbCustomerList.NameOnCard == null) dr["PreferredPaymentMethodRefFullName"] = string.Empty;
                    else dr["PreferredPaymentMethodRefFullName"] = QbCustomerList.NameOnCard;
                    if (QbCustomerList.CreditCardAddress == null) dr["PreferredPaymentMethodRefFullName"] = string.Empty;
                    else dr["PreferredPaymentMethodRefFullName"] = QbCustomerList.CreditCardAddress;
                    if (QbCustomerList.CreditCardPostalCode == null) dr["PreferredPaymentMethodRefFullName"] = string.Empty;
                    else dr["PreferredPaymentMethodRefFullName"] = QbCustomerList.CreditCardPostalCode;
                    // The job, contact and reference columns below follow the same rule: null
                    // gives an empty string, otherwise the property value is copied.
                    if (QbCustomerList.JobStatus == null) dr["JobStatus"] = string.Empty;
                    else dr["JobStatus"] = QbCustomerList.JobStatus;
                    if (QbCustomerList.JobStartDate == null) dr["JobStartDate"] = string.Empty;
                    else dr["JobStartDate"] = QbCustomerList.JobStartDate;
                    if (QbCustomerList.JobProjectedEndDate == null) dr["JobProjectedEndDate"] = string.Empty;
                    else dr["JobProjectedEndDate"] = QbCustomerList.JobProjectedEndDate;
                    if (QbCustomerList.JobEndDate == null) dr["JobEndDate"] = string.Empty;
                    else dr["JobEndDate"] = QbCustomerList.JobEndDate;
                    if (QbCustomerList.JobTypeRefFullName == null) dr["JobTypeRefFullName"] = string.Empty;
                    else dr["JobTypeRefFullName"] = QbCustomerList.JobTypeRefFullName;
                    if (QbCustomerList.Notes == null) dr["Notes"] = string.Empty;
                    else dr["Notes"] = QbCustomerList.Notes;
                    if (QbCustomerList.PriceLevelRefFullName == null) dr["PriceLevelRefFullName"] = string.Empty;
                    else dr["PriceLevelRefFullName"] = QbCustomerList.PriceLevelRefFullName;
                    if (QbCustomerList.CurrencyRefFullName == null) dr["CurrencyRefFullName"] = string.Empty;
                    else dr["CurrencyRefFullName"] = QbCustomerList.CurrencyRefFullName;
                    if (QbCustomerList.AltPhone == null) dr["AltPhone"] = string.Empty;
                    else dr["AltPhone"] = QbCustomerList.AltPhone;
                    if (QbCustomerList.Fax == null) dr["Fax"] = string.Empty;
                    else dr["Fax"] = QbCustomerList.Fax;
                    if (QbCustomerList.Email == null) dr["Email"] = string.Empty;
                    else dr["Email"] = QbCustomerList.Email;
                    if (QbCustomerList.AltContact == null) dr["AltContact"] = string.Empty;
                    else dr["AltContact"] = QbCustomerList.AltContact;
                    if (QbCustomerList.ResaleNumber == null) dr["ResaleNumber"] = string.Empty;
                    else dr["ResaleNumber"] = QbCustomerList.ResaleNumber;
                    if (QbCustomerList.AccountNumber == null) dr["AccountNumber"] = string.Empty;
                    else dr["AccountNumber"] = QbCustomerList.AccountNumber;
                    if (QbCustomerList.CreditLimit == null) dr["CreditLimit"] = string.Empty;
                    else dr["CreditLimit"] = QbCustomerList.CreditLimit;
                    // This is the last write to PreferredPaymentMethodRefFullName, so the row ends
                    // up holding the record's PreferredPaymentMethodRefFullName, or an empty
                    // string when it is null.
                    if (QbCustomerList.PreferredPaymentMethodRefFullName == null) dr["PreferredPaymentMethodRefFullName"] = string.Empty;
                    else dr["PreferredPaymentMethodRefFullName"] = QbCustomerList.PreferredPaymentMethodRefFullName;
                    

                    //GENERIC CODE FOR DATA EXTENSIONS
                    for (int i = 0; i < QbCustomerList.DataExtName.Length; i++)
                    {
                        // Data extension names and values are parallel arrays: entry i of
                        // DataExtValue belongs to entry i of DataExtName, so DataExtValue needs at
                        // least as many entries as DataExtName. Null or empty names are skipped
                        // together with their values.
                        if (!string.IsNullOrEmpty(QbCustomerList.DataExtName[i]))
                        {
                            // A column is created the first time any record uses that extension
                            // name. Rows added before that hold no value in it. For example, if
                            // the first customer has no extensions and the second has "Region" =
                            // "West", the table gains a Region column while the second row is
                            // built, and the first row's Region stays empty.
                            if (!dt.Columns.Contains(QbCustomerList.DataExtName[i]))
                            {
                                dt.Columns.Add(QbCustomerList.DataExtName[i]);
                            }
                            // If the same name appears twice in one record, the later value
                            // overwrites the earlier one in this row.
                            dr[QbCustomerList.DataExtName[i]] = QbCustomerList.DataExtValue[i];

                        }
                    }

                    // The row joins the table only after all fixed and extension fields are set.
                    dt.Rows.Add(dr);
                }
                cnt++;

            }
            // The table is named after all rows are added; the name is the only thing that tells
            // apart the tables these methods return.
            dt.TableName = "Customer";
            return dt;


        }

        #endregion
        #region Account Data Table

        /// <summary>
        /// Builds the account table from a collection of account records with the same scheme as
        /// the customer builder: fixed string columns, one row per non-null record, null strings
        /// turned into empty strings on both the row and the record, then data extension columns
        /// added as they appear.
        /// </summary>
        public DataTable CreateAccountDataTable(QBAccountListCollection QbAccountListColl)
        {
            // A fresh table per call, so the tables returned by different calls are independent.
            DataTable dt = new DataTable();
            dt.Columns.Add("AccountListID");
            dt.Columns.Add("AccountName");
            dt.Columns.Add("AccountFullName");
            dt.Columns.Add("AccountIsActive");
            dt.Columns.Add("ParentRefFullName");
            dt.Columns.Add("Sublevel");
            dt.Columns.Add("AccountType");
            dt.Columns.Add("SpecialAccountType");
            dt.Columns.Add("AccountNumber");
            dt.Columns.Add("Desc");
            dt.Columns.Add("Balance");
            dt.Columns.Add("TotalBalance");
            dt.Columns.Add("TimeCreated");
            dt.Columns.Add("TimeModified");
            dt.Columns.Add("SalesID");
            dt.Columns.Add("SalesRefFullName");
            // LineId and LineName take only the first element of the record's LineId and LineName
            // collections, filled in the second pass below.
            dt.Columns.Add("LineId");
            dt.Columns.Add("LineName");
            dt.Columns.Add("CurrencyRef");
            

            // Enumeration order of the collection gives the row order.
            foreach (QBAccountList QbAccountList in QbAccountListColl)
            {

                int cnt = 0;
                // Null entries are skipped and add no row.
                if (QbAccountList != null)
                {
                    DataRow dr = dt.NewRow();
                    // As in the customer builder, each chained assignment writes an empty string
                    // back onto the record when the property is null and stores the same value in
                    // the row.
                    dr["AccountListID"] = QbAccountList.ListID = (QbAccountList.ListID == null ? string.Empty : QbAccountList.ListID);
                    dr["AccountName"] = QbAccountList.Name = (QbAccountList.Name == null ? string.Empty : QbAccountList.Name);
                    dr["AccountFullName"] = QbAccountList.FullName = (QbAccountList.FullName == null ? string.Empty : QbAccountList.FullName);
                    dr["AccountIsActive"] = QbAccountList.IsActive = (QbAccountList.IsActive == null ? string.Empty : QbAccountList.IsActive);
                    dr["ParentRefFullName"] = QbAccountList.ParentRefFullName = (QbAccountList.ParentRefFullName == null ? string.Empty : QbAccountList.ParentRefFullName);
                    dr["Sublevel"] = QbAccountList.SubLevel = (QbAccountList.SubLevel == null ? string.Empty : QbAccountList.SubLevel);
                    dr["AccountType"] = QbAccountList.AccountType = (QbAccountList.AccountType == null ? string.Empty : QbAccountList.AccountType);
                    dr["SpecialAccountType"] = QbAccountList.SpecialAccountType = (QbAccountList.SpecialAccountType == null ? string.Empty : QbAccountList.SpecialAccountType);
                    dr["AccountNumber"] = QbAccountList.AccountNumber = (QbAccountList.AccountNumber == null ? string.Empty : QbAccountList.AccountNumber);
                    dr["Desc"] = QbAccountList.Desc = (QbAccountList.Desc == null ? string.Empty : QbAccountList.Desc);
                    dr["Balance"] = QbAccountList.Balance = (QbAccountList.Balance == null ? string.Empty : QbAccountList.Balance);
                    dr["TotalBalance"] = QbAccountList.TotalBalance = (QbAccountList.TotalBalance == null ? string.Empty : QbAccountList.TotalBalance);
                    dr["TimeCreated"] = QbAccountList.TimeCreated = (QbAccountList.TimeCreated == null ? string.Empty : QbAccountList.TimeCreated);
                    dr["TimeModified"] = QbAccountList.TimeModified = (QbAccountList.TimeModified == null ? string.Empty : QbAccountList.TimeModified);
                    // CurrencyRef is the last field normalised in this pass; LineId and LineName
                    // are not normalised on the record and are only filled by the second pass.
                    dr["CurrencyRef"] = QbAccountList.CurrencyRef = (QbAccountList.CurrencyRef == null ? string.Empty : QbAccountList.CurrencyRef);

                    // Second pass over the same columns. For the fields normalised above, the null
                    // branch cannot be taken any more, so the value already written is stored
                    // again.
                    if (QbAccountList.ListID == null) dr["AccountListID"] = string.Empty;
                    else dr["AccountListID"] = QbAccountList.ListID;
                    if (QbAccountList.Name == null) dr["AccountName"] = string.Empty;
                    else dr["AccountName"] = QbAccountList.Name;
                    if (QbAccountList.IsActive == null) dr["AccountIsActive"] = string.Empty;
                    else dr["AccountIsActive"] = QbAccountList.IsActive;

                    if (QbAccountList.ParentRefFullName == null) dr["ParentRefFullName"] = string.Empty;
                    else dr["ParentRefFullName"] = QbAccountList.ParentRefFullName;
                    if (QbAccountList.SubLevel == null) dr["Sublevel"] = string.Empty;
                    else dr["Sublevel"] = QbAccountList.SubLevel;
                    if (QbAccountList.AccountType == null) dr["AccountType"] = string.Empty;
                    else dr["AccountType"] = QbAccountList.AccountType;
                    if (QbAccountList.SpecialAccountType == null) dr["SpecialAccountType"] = string.Empty;
                    else dr["SpecialAccountType"] = QbAccountList.SpecialAccountType;
                    if (QbAccountList.AccountNumber == null) dr["AccountNumber"] = string.Empty;
                    else dr["AccountNumber"] = QbAccountList.AccountNumber;
                    if (QbAccountList.Desc == null) dr["Desc"] = string.Empty;
                    else dr["Desc"] = QbAccountList.Desc;
                    if (QbAccountList.Balance == null) dr["Balance"] = string.Empty;
                    else dr["Balance"] = QbAccountList.Balance;
                    if (QbAccountList.TotalBalance == null) dr["TotalBalance"] = string.Empty;
                    else dr["TotalBalance"] = QbAccountList.TotalBalance;
                    if (QbAccountList.TimeCreated == null) dr["TimeCreated"] = string.Empty;
                    else dr["TimeCreated"] = QbAccountList.TimeCreated;
                    if (QbAccountList.TimeModified == null) dr["TimeModified"] = string.Empty;
                    else dr["TimeModified"] = QbAccountList.TimeModified;
                    if (QbAccountList.CurrencyRef == null) dr["CurrencyRef"] = string.Empty;
                    else dr["CurrencyRef"] = QbAccountList.CurrencyRef;
                    // When LineId is null the cell is an empty string; otherwise only element 0 is
                    // stored. For example, a record with LineId {"A", "B"} gives "A" in this
                    // column, and "B" is not exported.
                    if (QbAccountList.LineId == null) dr["LineId"] = string.Empty;
                    else dr["LineId"] = QbAccountList.LineId[0];
                    // LineName follows the same rule: null gives an empty string, otherwise only
                    // its first element is stored.
                    if (QbAccountList.LineName == null) dr["LineName"] = string.Empty;
                    else dr["LineName"] = QbAccountList.LineName[0];



                    //GENERIC CODE FOR DATA EXTENSIONS
                    for (int i = 0; i < QbAccountList.DataExtName.Length; i++)
                    {
                        // Extension names and values are read as parallel arrays by index; entries
                        // with a null or empty name are ignored together with their value.
                        if (!string.IsNullOrEmpty(QbAccountList.DataExtName[i]))
                        {
                            if (!dt.Columns.Contains(QbAccountList.DataExtName[i]))
                            {
                                dt.Columns.Add(QbAccountList.DataExtName[i]);
                            }
                            // The column may have just been added for this record; earlier rows
                            // stay empty in it, and a repeated name within one record keeps the
                            // last value.
                            dr[QbAccountList.DataExtName[i]] = QbAccountList.DataExtValue[i];

                        }
                    }

                    // The row is appended only after both passes and the extension loop have
                    // filled it.
                    dt.Rows.Add(dr);
                }
                cnt++;

            }
            // Table name set once all rows are added.
            dt.TableName = "Account";
            return dt;


        }

        #endregion

        #region PayrollItemWage Data Table

        /// <summary>
        /// Builds the payroll wage item table: fixed string columns only, one row per non-null
        /// record, and no data extension columns. The wage type, the expense account ID and name,
        /// and the timestamps are copied as strings without parsing.
        /// </summary>
        public DataTable CreatePayrollItemWageDataTable(QBPayrollItemWageListCollection QbPayrollItemWageListColl)
        {
            // Fresh table per call; the eight columns below are the whole shape of the result.
            DataTable dt = new DataTable();
            dt.Columns.Add("PayrollItemWageListID");
            dt.Columns.Add("PayrollItemWageName");
            dt.Columns.Add("PayrollItemWageIsActive");
            dt.Columns.Add("WageType");
            // The expense account columns are filled only in the second pass below, and those two
            // properties are not changed on the record.
            dt.Columns.Add("ExpenseAccountID");
            dt.Columns.Add("ExpenseAccountRefFullName");
            dt.Columns.Add("TimeCreated");
            dt.Columns.Add("TimeModified");
          

            // Rows come out in the collection's enumeration order.
            foreach (QBPayrollItemWageList QbPayrollItemWageList in QbPayrollItemWageListColl)
            {

                int cnt = 0;
                // Null records are skipped and produce no row.
                if (QbPayrollItemWageList != null)
                {
                    DataRow dr = dt.NewRow();
                    // Name, active flag, wage type and the two timestamps get the same
                    // null-to-empty treatment as in the other builders, changing the record's
                    // properties as well as filling the row.
                    dr["PayrollItemWageListID"] = QbPayrollItemWageList.ListID = (QbPayrollItemWageList.ListID == null ? string.Empty : QbPayrollItemWageList.ListID);
                    dr["PayrollItemWageName"] = QbPayrollItemWageList.Name = (QbPayrollItemWageList.Name == null ? string.Empty : QbPayrollItemWageList.Name);
                    dr["PayrollItemWageIsActive"] = QbPayrollItemWageList.IsActive = (QbPayrollItemWageList.IsActive == null ? string.Empty : QbPayrollItemWageList.IsActive);
                    dr["WageType"] = QbPayrollItemWageList.WageType = (QbPayrollItemWageList.WageType == null ? string.Empty : QbPayrollItemWageList.WageType);
                    dr["TimeCreated"] = QbPayrollItemWageList.TimeCreated = (QbPayrollItemWageList.TimeCreated == null ? string.Empty : QbPayrollItemWageList.TimeCreated);
                    dr["TimeModified"] = QbPayrollItemWageList.TimeModified = (QbPayrollItemWageList.TimeModified == null ? string.Empty : QbPayrollItemWageList.TimeModified);

                    // Second pass over the same columns. For properties already normalised above,
                    // this writes the same value again.
                    if (QbPayrollItemWageList.ListID == null) dr["PayrollItemWageListID"] = string.Empty;
                    else dr["PayrollItemWageListID"] = QbPayrollItemWageList.ListID;
                    if (QbPayrollItemWageList.Name == null) dr["PayrollItemWageName"] = string.Empty;
                    else dr["PayrollItemWageName"] = QbPayrollItemWageList.Name;
                    if (QbPayrollItemWageList.IsActive == null) dr["PayrollItemWageIsActive"] = string.Empty;
                    else dr["PayrollItemWageIsActive"] = QbPayrollItemWageList.IsActive;
                    if (QbPayrollItemWageList.WageType == null) dr["WageType"] = string.Empty;
                    else dr["WageType"] = QbPayrollItemWageList.WageType;
                    
                    if (QbPayrollItemWageList.TimeCreated == null) dr["TimeCreated"] = string.Empty;
                    else dr["TimeCreated"] = QbPayrollItemWageList.TimeCreated;
                    if (QbPayrollItemWageList.TimeModified == null) dr["TimeModified"] = string.Empty;
                    else dr["TimeModified"] = QbPayrollItemWageList.TimeModified;
                    // The expense account ID and full name are only written here: a null property
                    // gives an empty cell, and the record itself keeps its null.
                    if (QbPayrollItemWageList.ExpenseAccountID == null) dr["ExpenseAccountID"] = string.Empty;
                    else dr["ExpenseAccountID"] = QbPayrollItemWageList.ExpenseAccountID;
                    if (QbPayrollItemWageList.ExpenseAccountRefFullName == null) dr["ExpenseAccountRefFullName"] = string.Empty;
                    else dr["ExpenseAccountRefFullName"] = QbPayrollItemWageList.ExpenseAccountRefFullName;

              

                    // Row appended after both passes.
                    dt.Rows.Add(dr);
                }
                cnt++;

            }
            // Named last so that the returned table carries its name.
            dt.TableName = "PayrollItemWage";
            return dt;


        }
        #endregion

    }
}
