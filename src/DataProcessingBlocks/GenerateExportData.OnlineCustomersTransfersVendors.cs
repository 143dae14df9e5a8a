/*
 * Turns lists of Customer, Transfer and Vendor entities from the Intuit.Ipp.Data model into
 * DataTables for export, one table per entity kind. Each method declares a fixed set of text
 * columns, then walks its input once and builds one row per entity. A null property becomes an
 * empty string, and a nested object is reduced to one text value, such as a reference's name, a
 * phone's FreeFormNumber, an email's Address or a web address's URI. A row is appended only when
 * the entity has a non-null Id and its copy finishes without an exception, and the table is named
 * after the entity kind before it is returned. The methods share no state and can be called in any
 * order; they differ only in what a failure inside one entity's copy does.
 */
using Intuit.Ipp.Data;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Forms;



namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Returns a table named "Customer" holding one text row per customer that has an Id. An
        /// empty collection gives all the columns and zero rows. A null CustomerData makes the
        /// foreach throw before any row exists, since that loop is outside every try block.
        /// </summary>
        public DataTable CreateOnlineCustomerDatatable(ReadOnlyCollection<Customer> CustomerData)
        {
            DataTable dtOnlineCustomer = new DataTable();
            dtOnlineCustomer.AcceptChanges();
            // A column added by name alone gets the string type, so every value stored below is
            // held as text, including bools. The order of these Add calls fixes the table's column
            // order, while the assignments below address columns by name and could run in any
            // order.
            dtOnlineCustomer.Columns.Add("Id");
            dtOnlineCustomer.Columns.Add("SyncToken");
            dtOnlineCustomer.Columns.Add("Name");
            dtOnlineCustomer.Columns.Add("GivenName");
            dtOnlineCustomer.Columns.Add("FamilyName");
            dtOnlineCustomer.Columns.Add("PrimaryPhone");
            dtOnlineCustomer.Columns.Add("AlternatePhone");
            dtOnlineCustomer.Columns.Add("Mobile");
            dtOnlineCustomer.Columns.Add("WebAddr");
            dtOnlineCustomer.Columns.Add("Fax");
            dtOnlineCustomer.Columns.Add("PrimaryEmailAddr");
            dtOnlineCustomer.Columns.Add("Active");
            dtOnlineCustomer.Columns.Add("Taxable");
            dtOnlineCustomer.Columns.Add("DefaultTaxCode");
            dtOnlineCustomer.Columns.Add("SalesTermRefName");
            dtOnlineCustomer.Columns.Add("BillAddrLine1");
            dtOnlineCustomer.Columns.Add("BillAddrLine2");
            dtOnlineCustomer.Columns.Add("BillAddrLine3");
            dtOnlineCustomer.Columns.Add("BillAddrLine4");
            dtOnlineCustomer.Columns.Add("BillAddrLine5");
            dtOnlineCustomer.Columns.Add("BillAddrCity");
            dtOnlineCustomer.Columns.Add("BillAddrCountry");
            dtOnlineCustomer.Columns.Add("BillAddrCountrySubDivisionCode");
            dtOnlineCustomer.Columns.Add("BillAddrPostalCode");
            dtOnlineCustomer.Columns.Add("BillAddrNote");
            dtOnlineCustomer.Columns.Add("ShipAddrLine1");
            dtOnlineCustomer.Columns.Add("ShipAddrLine2");
            dtOnlineCustomer.Columns.Add("ShipAddrLine3");
            dtOnlineCustomer.Columns.Add("ShipAddrCity");
            dtOnlineCustomer.Columns.Add("ShipAddrCountry");
            dtOnlineCustomer.Columns.Add("ShipAddrPostalCode");
            dtOnlineCustomer.Columns.Add("ShipAddrNote");
            // ShipAddrLine4 and ShipAddrLine5 come after ShipAddrNote in column order, so they sit
            // at the end of the shipping group rather than after ShipAddrLine3. There is no
            // shipping CountrySubDivisionCode column, so that part of a shipping address is not
            // exported.
            dtOnlineCustomer.Columns.Add("ShipAddrLine4");
            dtOnlineCustomer.Columns.Add("ShipAddrLine5");
            dtOnlineCustomer.Columns.Add("PreferredDeliveryMethod");
            dtOnlineCustomer.Columns.Add("PaymentMethod");
            dtOnlineCustomer.Columns.Add("ResaleNum");
            dtOnlineCustomer.Columns.Add("Currency");
            dtOnlineCustomer.Columns.Add("SecondaryTaxIdentifier");
            dtOnlineCustomer.Columns.Add("GSTIN");
            dtOnlineCustomer.Columns.Add("BusinessNumber");
            dtOnlineCustomer.Columns.Add("BillWithParent");
            dtOnlineCustomer.Columns.Add("BalanceWithJobs");
            dtOnlineCustomer.Columns.Add("IsProject");
            dtOnlineCustomer.Columns.Add("PrimaryTaxIdentifier");
            dtOnlineCustomer.Columns.Add("GSTRegistrationType");
            dtOnlineCustomer.Columns.Add("PrintOnCheckName");
            dtOnlineCustomer.Columns.Add("TaxExemptionReasonId");
            

            foreach (var customer in CustomerData)
            {
                // NewRow gives a detached row that already has this table's columns. It joins the
                // table only through Rows.Add at the end of the try. Until then, any column not
                // assigned holds DBNull.Value.
                DataRow dr = dtOnlineCustomer.NewRow();
                // The catch below only rethrows, so any exception raised while reading a customer
                // leaves this method at once and no table is returned, even if earlier customers
                // were copied.
                try
                {
                    // A customer with a null Id has an empty Id written to its detached row, but
                    // that row is never added because Rows.Add sits inside the else branch. For
                    // example, three customers where one has a null Id give a two-row table. Every
                    // other field is read only for customers that have an Id.
                    if (customer.Id == null)
                        dr["Id"] = string.Empty;
                    else
                    {
                        dr["Id"] = customer.Id;

                        // Each plain field follows one pattern: a null value becomes string.Empty,
                        // so the cell holds "" rather than DBNull, and any other value is copied
                        // as is.
                        if (customer.SyncToken == null)
                            dr["SyncToken"] = string.Empty;
                        else
                            dr["SyncToken"] = customer.SyncToken;

                        if (customer.DisplayName == null)
                            dr["Name"] = string.Empty;
                        else
                            dr["Name"] = customer.FullyQualifiedName;

                        if (customer.GivenName == null)
                            dr["GivenName"] = string.Empty;
                        else
                            dr["GivenName"] = customer.GivenName;

                        if (customer.FamilyName == null)
                            dr["FamilyName"] = string.Empty;
                        else
                            dr["FamilyName"] = customer.FamilyName;

                        // A phone number object is reduced to its FreeFormNumber text. The same
                        // shape is used for AlternatePhone, Mobile and Fax below, so each phone
                        // column holds one free-form string.
                        if (customer.PrimaryPhone == null)
                            dr["PrimaryPhone"] = string.Empty;
                        else
                            dr["PrimaryPhone"] = customer.PrimaryPhone.FreeFormNumber;

                        if (customer.AlternatePhone == null)
                            dr["AlternatePhone"] = string.Empty;
                        else
                            dr["AlternatePhone"] = customer.AlternatePhone.FreeFormNumber;

                        if (customer.Mobile == null)
                            dr["Mobile"] = string.Empty;
                        else
                            dr["Mobile"] = customer.Mobile.FreeFormNumber;

                        // Only the URI of the web address object is exported.
                        if (customer.WebAddr == null)
                            dr["WebAddr"] = string.Empty;
                        else
                            dr["WebAddr"] = customer.WebAddr.URI;

                        if (customer.Fax == null)
                            dr["Fax"] = string.Empty;
                        else
                            dr["Fax"] = customer.Fax.FreeFormNumber;

                        // Only the Address text of the email object is exported.
                        if (customer.PrimaryEmailAddr == null)
                            dr["PrimaryEmailAddr"] = string.Empty;
                        else
                            dr["PrimaryEmailAddr"] = customer.PrimaryEmailAddr.Address;

                        // Active is written without a null test and stored as text in the string
                        // column, so true appears as "True".
                        dr["Active"] = customer.Active;

                        dr["Taxable"] = customer.Taxable;

                        // A reference such as DefaultTaxCodeRef contributes only its name, so the
                        // row holds the name text and not the referenced entity's key.
                        if (customer.DefaultTaxCodeRef == null)
                            dr["DefaultTaxCode"] = string.Empty;
                        else
                            dr["DefaultTaxCode"] = customer.DefaultTaxCodeRef.name;

                        if (customer.SalesTermRef == null)
                            dr["SalesTermRefName"] = string.Empty;
                        else
                            dr["SalesTermRefName"] = customer.SalesTermRef.name;

                        // When BillAddr is null this whole block is skipped and its ten columns
                        // stay DBNull. When BillAddr exists, each null part becomes "". As a
                        // result, a missing address and an address with empty parts look different
                        // in the table.
                        if (customer.BillAddr != null)
                        {
                            if (customer.BillAddr.Line1 == null)
                                dr["BillAddrLine1"] = string.Empty;
                            else
                                dr["BillAddrLine1"] = customer.BillAddr.Line1;

                            if (customer.BillAddr.Line2 == null)
                                dr["BillAddrLine2"] = string.Empty;
                            else
                                dr["BillAddrLine2"] = customer.BillAddr.Line2;

                            if (customer.BillAddr.Line3 == null)
                                dr["BillAddrLine3"] = string.Empty;
                            else
                                dr["BillAddrLine3"] = customer.BillAddr.Line3;

                            if (customer.BillAddr.City == null)
                                dr["BillAddrCity"] = string.Empty;
                            else
                                dr["BillAddrCity"] = customer.BillAddr.City;

                            if (customer.BillAddr.Country == null)
                                dr["BillAddrCountry"] = string.Empty;
                            else
                                dr["BillAddrCountry"] = customer.BillAddr.Country;

                            if (customer.BillAddr.CountrySubDivisionCode == null)
                                dr["BillAddrCountrySubDivisionCode"] = string.Empty;
                            else
                                dr["BillAddrCountrySubDivisionCode"] = customer.BillAddr.CountrySubDivisionCode;

                            if (customer.BillAddr.PostalCode == null)
                                dr["BillAddrPostalCode"] = string.Empty;
                            else
                                dr["BillAddrPostalCode"] = customer.BillAddr.PostalCode;

                            if (customer.BillAddr.Note == null)
                                dr["BillAddrNote"] = string.Empty;
                            else
                                dr["BillAddrNote"] = customer.BillAddr.Note;

                            if (customer.BillAddr.Line4 == null)
                                dr["BillAddrLine4"] = string.Empty;
                            else
                                dr["BillAddrLine4"] = customer.BillAddr.Line4;

                            if (customer.BillAddr.Line5 == null)
                                dr["BillAddrLine5"] = string.Empty;
                            else
                                dr["BillAddrLine5"] = customer.BillAddr.Line5;
                        }

                        // Same rule for the shipping address: with ShipAddr null, its nine columns
                        // stay DBNull instead of "".
                        if (customer.ShipAddr != null)
                        {
                            if (customer.ShipAddr.Line1 == null)
                                dr["ShipAddrLine1"] = string.Empty;
                            else
                                dr["ShipAddrLine1"] = customer.ShipAddr.Line1;

                            if (customer.ShipAddr.Line2 == null)
                                dr["ShipAddrLine2"] = string.Empty;
                            else
                                dr["ShipAddrLine2"] = customer.ShipAddr.Line2;

                            if (customer.ShipAddr.Line3 == null)
                                dr["ShipAddrLine3"] = string.Empty;
                            else
                                dr["ShipAddrLine3"] = customer.ShipAddr.Line3;

                            if (customer.ShipAddr.City == null)
                                dr["ShipAddrCity"] = string.Empty;
                            else
                                dr["ShipAddrCity"] = customer.ShipAddr.City;

                            if (customer.ShipAddr.Country == null)
                                dr["ShipAddrCountry"] = string.Empty;
                            else
                                dr["ShipAddrCountry"] = customer.ShipAddr.Country;

                            if (customer.ShipAddr.PostalCode == null)
                                dr["ShipAddrPostalCode"] = string.Empty;
                            else
                                dr["ShipAddrPostalCode"] = customer.ShipAddr.PostalCode;

                            if (customer.ShipAddr.Note == null)
                                dr["ShipAddrNote"] = string.Empty;
                            else
                                dr["ShipAddrNote"] = customer.ShipAddr.Note;

                            if (customer.ShipAddr.Line4 == null)
                                dr["ShipAddrLine4"] = string.Empty;
                            else
                                dr["ShipAddrLine4"] = customer.ShipAddr.Line4;

                            if (customer.ShipAddr.Line5 == null)
                                dr["ShipAddrLine5"] = string.Empty;
                            else
                                dr["ShipAddrLine5"] = customer.ShipAddr.Line5;  
                        }

                        if (customer.PreferredDeliveryMethod == null)
                            dr["PreferredDeliveryMethod"] = string.Empty;
                        else
                            dr["PreferredDeliveryMethod"] = customer.PreferredDeliveryMethod;

                        // The payment method and the currency below are both taken from their
                        // reference's name, like the sales term and tax code above.
                        if (customer.PaymentMethodRef == null)
                            dr["PaymentMethod"] = string.Empty;
                        else
                            dr["PaymentMethod"] = customer.PaymentMethodRef.name;

                        if (customer.CurrencyRef == null)
                            dr["Currency"] = string.Empty;
                        else
                            dr["Currency"] = customer.CurrencyRef.name;

                        if (customer.ResaleNum == null)
                            dr["ResaleNum"] = string.Empty;
                        else
                            dr["ResaleNum"] = customer.ResaleNum;

                        if (customer.SecondaryTaxIdentifier == null)
                            dr["SecondaryTaxIdentifier"] = string.Empty;
                        else
                            dr["SecondaryTaxIdentifier"] = customer.SecondaryTaxIdentifier;

                        if (customer.GSTIN == null)
                            dr["GSTIN"] = string.Empty;
                        else
                            dr["GSTIN"] = customer.GSTIN;

                        if (customer.BusinessNumber == null)
                            dr["BusinessNumber"] = string.Empty;
                        else
                            dr["BusinessNumber"] = customer.BusinessNumber;

                        // BillWithParent, BalanceWithJobs and IsProject are flags copied without a
                        // null test and stored as their text form, for example "False".
                        dr["BillWithParent"] = customer.BillWithParent;
                       
                        dr["BalanceWithJobs"] = customer.BalanceWithJobs;
                       
                        dr["IsProject"] = customer.IsProject;

                        if (customer.PrimaryTaxIdentifier == null)
                            dr["PrimaryTaxIdentifier"] = string.Empty;
                        else
                            dr["PrimaryTaxIdentifier"] = customer.PrimaryTaxIdentifier;

                        if (customer.GSTRegistrationType == null)
                            dr["GSTRegistrationType"] = string.Empty;
                        else
                            dr["GSTRegistrationType"] = customer.GSTRegistrationType;

                        if (customer.PrintOnCheckName == null)
                            dr["PrintOnCheckName"] = string.Empty;
                        else
                            dr["PrintOnCheckName"] = customer.PrintOnCheckName;

                        // TaxExemptionReasonId is the last field copied. Nothing after it can fail
                        // before the row is added.
                        if (customer.TaxExemptionReasonId == null)
                            dr["TaxExemptionReasonId"] = string.Empty;
                        else
                            dr["TaxExemptionReasonId"] = customer.TaxExemptionReasonId;

                        // The row is added only after every field above was read, so a customer
                        // whose copy throws never leaves a partial row in the table.
                        dtOnlineCustomer.Rows.Add(dr);
                    }
                }
                catch (Exception)
                {
                    // Rethrowing ends the whole build. In contrast, the transfer method ignores a
                    // failing record and the vendor method reports it and moves on.
                    throw;
                }
            }
            // The name is set after filling, so an empty result is still named "Customer".
            dtOnlineCustomer.TableName = "Customer";
            return dtOnlineCustomer;
        }

        /// <summary>
        /// Returns a table named "Transfer" with eight text columns, one row per transfer that has
        /// an Id and whose fields could all be read.
        /// </summary>
        public DataTable CreateOnlineTransferDataTable(ReadOnlyCollection<Transfer> TransferData)
        {
            DataTable dtOnlineTransfer = new DataTable();
            dtOnlineTransfer.AcceptChanges();
            dtOnlineTransfer.Columns.Add("Id");
            dtOnlineTransfer.Columns.Add("SyncToken");
            dtOnlineTransfer.Columns.Add("TxnDate");
            // These column names contain spaces, so the string indexers below must match them
            // character for character. A misspelt name throws inside the try and is swallowed
            // there, which drops the row.
            dtOnlineTransfer.Columns.Add("Private Note");
            dtOnlineTransfer.Columns.Add("FromAccountRef Name");
            dtOnlineTransfer.Columns.Add("ToAccountRef Name");
            dtOnlineTransfer.Columns.Add("Amount");
            dtOnlineTransfer.Columns.Add("Transaction Location Type");

            foreach (var transfer in TransferData)
            {
                DataRow dr = dtOnlineTransfer.NewRow();
                // Any exception inside this try is caught and ignored, so that transfer is
                // silently missing and the loop goes on. For example, with three transfers where
                // the second throws, the table ends with the first and third.
                try
                {
                    // As with customers, a transfer with a null Id never reaches Rows.Add and is
                    // left out.
                    if (transfer.Id == null)
                        dr["Id"] = string.Empty;
                    else
                    {
                        dr["Id"] = transfer.Id;

                        if (transfer.SyncToken == null)
                            dr["SyncToken"] = string.Empty;
                        else
                            dr["SyncToken"] = transfer.SyncToken;

                        // TxnDate is copied without a null test and stored as text by the string
                        // column.
                        dr["TxnDate"] = transfer.TxnDate;

                        if (transfer.PrivateNote == null)
                            dr["Private Note"] = string.Empty;
                        else
                            dr["Private Note"] = transfer.PrivateNote;

                        // Only the name is tested for null. FromAccountRef itself is dereferenced
                        // directly, so a transfer without it throws here, and the empty catch
                        // drops that transfer's row. ToAccountRef on the next test behaves the
                        // same way.
                        if (transfer.FromAccountRef.name == null)
                            dr["FromAccountRef Name"] = string.Empty;
                        else
                            dr["FromAccountRef Name"] = transfer.FromAccountRef.name;

                        if (transfer.ToAccountRef.name == null)
                            dr["ToAccountRef Name"] = string.Empty;
                        else
                            dr["ToAccountRef Name"] = transfer.ToAccountRef.name;

                        // Amount is copied without a null test and kept as the text of its value.
                        dr["Amount"] = transfer.Amount;

                        if (transfer.TransactionLocationType == null)
                            dr["Transaction Location Type"] = string.Empty;
                        else
                            dr["Transaction Location Type"] = transfer.TransactionLocationType;

                        // The row is added last, so a throw anywhere above leaves no trace of this
                        // transfer in the table.
                        dtOnlineTransfer.Rows.Add(dr);
                    }
                }
                catch (Exception)
                {

                }
            }
            // The name is set after the loop, so even zero transfers give a table named
            // "Transfer".
            dtOnlineTransfer.TableName = "Transfer";
            return dtOnlineTransfer;
        }

        /// <summary>
        /// Returns a table named "Vendor" with one text row per vendor that has an Id and whose
        /// fields could all be read. A null VendorData throws from the foreach, which is outside
        /// the try.
        /// </summary>
        public DataTable CreateOnlineVendorDataTable(ReadOnlyCollection<Vendor> VendorData)
        {
            DataTable dtOnlineVendor = new DataTable();
            dtOnlineVendor.AcceptChanges();
            // These columns mix spaced names ("Given Name") with unspaced ones ("BillAddrLine1"),
            // and the indexers below use exactly these strings.
            dtOnlineVendor.Columns.Add("Id");
            dtOnlineVendor.Columns.Add("SyncToken");
            dtOnlineVendor.Columns.Add("Title");
            dtOnlineVendor.Columns.Add("Given Name");            
            dtOnlineVendor.Columns.Add("Middle Name");            
            dtOnlineVendor.Columns.Add("Family Name"); 
            dtOnlineVendor.Columns.Add("Suffix"); 
            dtOnlineVendor.Columns.Add("Display Name"); 
            dtOnlineVendor.Columns.Add("Company Name"); 
            dtOnlineVendor.Columns.Add("Print On Check Name"); 
            dtOnlineVendor.Columns.Add("Active"); 
            dtOnlineVendor.Columns.Add("Primary Phone Number"); 
            dtOnlineVendor.Columns.Add("Alternate Phone Number"); 
            dtOnlineVendor.Columns.Add("Mobile"); 
            dtOnlineVendor.Columns.Add("Fax"); 
            dtOnlineVendor.Columns.Add("Primary Email Address"); 
            dtOnlineVendor.Columns.Add("Web Address");
            dtOnlineVendor.Columns.Add("BillAddrLine1");
            dtOnlineVendor.Columns.Add("BillAddrLine2");
            dtOnlineVendor.Columns.Add("BillAddrLine3");
            dtOnlineVendor.Columns.Add("BillAddrLine4");
            dtOnlineVendor.Columns.Add("BillAddrLine5");
            dtOnlineVendor.Columns.Add("BillAddrCity");
            dtOnlineVendor.Columns.Add("BillAddrCountry");
            dtOnlineVendor.Columns.Add("BillAddrCountrySubDivisionCode");
            dtOnlineVendor.Columns.Add("BillAddrPostalCode");
            dtOnlineVendor.Columns.Add("BillAddrNote");
            dtOnlineVendor.Columns.Add("Other Contact Info");
            dtOnlineVendor.Columns.Add("Tax Identifier");
            dtOnlineVendor.Columns.Add("Term Ref");
            dtOnlineVendor.Columns.Add("Balance");
            dtOnlineVendor.Columns.Add("Account Number");
            dtOnlineVendor.Columns.Add("Vendor Log");
            dtOnlineVendor.Columns.Add("Currency Ref");
            dtOnlineVendor.Columns.Add("Tax Reporting Basis");
            dtOnlineVendor.Columns.Add("APAccountRef");
                

            foreach (var vendor in VendorData)
            {
                DataRow dr = dtOnlineVendor.NewRow();
                // A failure inside this try shows the exception in a modal message box that blocks
                // until the user dismisses it, then the loop goes on to the next vendor. One box
                // appears for each failing vendor, and that vendor gets no row.
                try
                {
                    // A vendor with a null Id is left out, because Rows.Add is reached only
                    // through the else branch.
                    if (vendor.Id == null)
                        dr["Id"] = string.Empty;
                    else
                    {
                        dr["Id"] = vendor.Id;

                        if (vendor.SyncToken == null)
                            dr["SyncToken"] = string.Empty;
                        else
                            dr["SyncToken"] = vendor.SyncToken;

                        if (vendor.Title == null)
                            dr["Title"] = string.Empty;
                        else
                            dr["Title"] = vendor.Title;

                        if (vendor.GivenName == null)
                            dr["Given Name"] = string.Empty;
                        else
                            dr["Given Name"] = vendor.GivenName;

                        if (vendor.MiddleName == null)
                            dr["Middle Name"] = string.Empty;
                        else
                            dr["Middle Name"] = vendor.MiddleName;                       
                        
                        if (vendor.FamilyName == null)
                            dr["Family Name"] = string.Empty;
                        else
                            dr["Family Name"] = vendor.FamilyName;

                        if (vendor.Suffix == null)
                            dr["Suffix"] = string.Empty;
                        else
                            dr["Suffix"] = vendor.Suffix;

                        // Display name, company name and print-on-check name are copied
                        // separately, each with its own empty-string fallback, so any of them can
                        // be blank while the others are filled.
                        if (vendor.DisplayName == null)
                            dr["Display Name"] = string.Empty;
                        else
                            dr["Display Name"] = vendor.DisplayName;

                        if (vendor.CompanyName == null)
                            dr["Company Name"] = string.Empty;
                        else
                            dr["Company Name"] = vendor.CompanyName;

                        if (vendor.PrintOnCheckName == null)
                            dr["Print On Check Name"] = string.Empty;
                        else
                            dr["Print On Check Name"] = vendor.PrintOnCheckName;

                        // Active is stored as its text form, "True" or "False", without a null
                        // test.
                        dr["Active"] = vendor.Active;

                        // As for customers, each phone object is reduced to its FreeFormNumber,
                        // the email to its Address and the web address to its URI.
                        if (vendor.PrimaryPhone == null)
                            dr["Primary Phone Number"] = string.Empty;
                        else
                            dr["Primary Phone Number"] = vendor.PrimaryPhone.FreeFormNumber;

                        if (vendor.AlternatePhone == null)
                            dr["Alternate Phone Number"] = string.Empty;
                        else
                            dr["Alternate Phone Number"] = vendor.AlternatePhone.FreeFormNumber;

                        if (vendor.Mobile == null)
                            dr["Mobile"] = string.Empty;
                        else
                            dr["Mobile"] = vendor.Mobile.FreeFormNumber;

                        if (vendor.Fax == null)
                            dr["Fax"] = string.Empty;
                        else
                            dr["Fax"] = vendor.Fax.FreeFormNumber;

                        if (vendor.PrimaryEmailAddr == null)
                            dr["Primary Email Address"] = string.Empty;
                        else
                            dr["Primary Email Address"] = vendor.PrimaryEmailAddr.Address;

                        if (vendor.WebAddr == null)
                            dr["Web Address"] = string.Empty;
                        else
                            dr["Web Address"] = vendor.WebAddr.URI;

                        // With BillAddr null, the ten billing columns stay DBNull rather than "",
                        // as in the customer table.
                        if (vendor.BillAddr != null)
                        {
                            if (vendor.BillAddr.Line1 == null)
                                dr["BillAddrLine1"] = string.Empty;
                            else
                                dr["BillAddrLine1"] = vendor.BillAddr.Line1;

                            if (vendor.BillAddr.Line2 == null)
                                dr["BillAddrLine2"] = string.Empty;
                            else
                                dr["BillAddrLine2"] = vendor.BillAddr.Line2;

                            if (vendor.BillAddr.Line3 == null)
                                dr["BillAddrLine3"] = string.Empty;
                            else
                                dr["BillAddrLine3"] = vendor.BillAddr.Line3;

                            if (vendor.BillAddr.City == null)
                                dr["BillAddrCity"] = string.Empty;
                            else
                                dr["BillAddrCity"] = vendor.BillAddr.City;

                            if (vendor.BillAddr.Country == null)
                                dr["BillAddrCountry"] = string.Empty;
                            else
                                dr["BillAddrCountry"] = vendor.BillAddr.Country;

                            if (vendor.BillAddr.CountrySubDivisionCode == null)
                                dr["BillAddrCountrySubDivisionCode"] = string.Empty;
                            else
                                dr["BillAddrCountrySubDivisionCode"] = vendor.BillAddr.CountrySubDivisionCode;

                            if (vendor.BillAddr.PostalCode == null)
                                dr["BillAddrPostalCode"] = string.Empty;
                            else
                                dr["BillAddrPostalCode"] = vendor.BillAddr.PostalCode;

                            if (vendor.BillAddr.Note == null)
                                dr["BillAddrNote"] = string.Empty;
                            else
                                dr["BillAddrNote"] = vendor.BillAddr.Note;

                            if (vendor.BillAddr.Line4 == null)
                                dr["BillAddrLine4"] = string.Empty;
                            else
                                dr["BillAddrLine4"] = vendor.BillAddr.Line4;

                            if (vendor.BillAddr.Line5 == null)
                                dr["BillAddrLine5"] = string.Empty;
                            else
                                dr["BillAddrLine5"] = vendor.BillAddr.Line5;
                        }

                        // OtherContactInfo is tested only for null and otherwise written as is
                        // into the string column.
                        if (vendor.OtherContactInfo == null)
                            dr["Other Contact Info"] = string.Empty;
                        else
                            dr["Other Contact Info"] = vendor.OtherContactInfo;

                        if (vendor.TaxIdentifier == null)
                            dr["Tax Identifier"] = string.Empty;
                        else
                            dr["Tax Identifier"] = vendor.TaxIdentifier;

                        // TermRef contributes only its name, like the other references in this
                        // method.
                        if (vendor.TermRef == null)
                            dr["Term Ref"] = string.Empty;
                        else
                            dr["Term Ref"] = vendor.TermRef.name;

                        // Balance is copied without a null test and stored as the text of its
                        // value.
                        dr["Balance"] = vendor.Balance;

                        if (vendor.AcctNum == null)
                            dr["Account Number"] = string.Empty;
                        else
                            dr["Account Number"] = vendor.AcctNum;

                        // The currency and accounts-payable account references below also give
                        // only their name text.
                        if (vendor.CurrencyRef == null)
                            dr["Currency Ref"] = string.Empty;
                        else
                            dr["Currency Ref"] = vendor.CurrencyRef.name;

                        if (vendor.TaxReportingBasis == null)
                            dr["Tax Reporting Basis"] = string.Empty;
                        else
                            dr["Tax Reporting Basis"] = vendor.TaxReportingBasis;

                        // APAccountRef is the last field copied before the row is added.
                        if (vendor.APAccountRef == null)
                            dr["APAccountRef"] = string.Empty;
                        else
                            dr["APAccountRef"] = vendor.APAccountRef.name;

                        // The row is added only once every field above was read, so a vendor that
                        // triggers the message box has no partial row.
                        dtOnlineVendor.Rows.Add(dr);
                    }
                }
                catch (Exception ex)
                {
                    // ToString on the exception shows its type, message and stack trace, not only
                    // the message.
                    MessageBox.Show(ex.ToString());
                }
            }
            // The name is set after the loop, so the table is named "Vendor" even when every
            // vendor was skipped.
            dtOnlineVendor.TableName = "Vendor";
            return dtOnlineVendor;
        }
    }

}
