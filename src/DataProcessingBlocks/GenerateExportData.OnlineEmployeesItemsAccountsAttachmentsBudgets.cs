/*
 * Turns Intuit.Ipp.Data entity collections (employees, items, accounts, attachments and budgets)
 * into System.Data tables for export, with one public method per entity type. Each method builds a
 * DataTable with a fixed list of untyped columns and walks the input collection. For each entity
 * it fills a new row by column name, writes string.Empty in place of null strings and missing
 * references, then names the table and returns it. The methods keep no shared state and use only
 * their own locals, so callers may invoke them in any order. An exception while filling any row is
 * rethrown, so one failing entity ends the whole call and no table is returned.
 */
using Intuit.Ipp.Data;
using System;
using System.Collections.ObjectModel;
using System.Data;


namespace DataProcessingBlocks
{
    /// <summary>
    /// All manipulation code for data table content is done here
    /// </summary>
   public partial class GenerateExportData
    {
        #region CreateDataTableForOnlineEmployee
        /// <summary>
        /// Create datatable for online employee module it's store online employee details
        /// </summary>
        /// <param name="EmployeeData"></param>
        /// <returns></returns>
        public DataTable CreateOnlineEmployeeDatatable(ReadOnlyCollection<Employee> EmployeeData)
        {
            // Columns.Add(name) with no type creates string columns, so bool, decimal, enum and
            // date values assigned later are stored in the table converted to text rather than as
            // native types.
            DataTable EmployeeDatatable = new DataTable();
            // AcceptChanges runs while the table is still empty, so it commits nothing; the rows
            // added in the loop are still in the Added state when the table is returned.
            EmployeeDatatable.AcceptChanges();

            // The order of these Add calls fixes the column order of the returned table. Cells are
            // later addressed by name, so the order of assignments inside the loop need not match
            // this list.
            EmployeeDatatable.Columns.Add("Id");
            EmployeeDatatable.Columns.Add("SyncToken");
            EmployeeDatatable.Columns.Add("Organization");
            EmployeeDatatable.Columns.Add("Title");
            EmployeeDatatable.Columns.Add("GivenName");
            EmployeeDatatable.Columns.Add("MiddleName");
            EmployeeDatatable.Columns.Add("FamilyName");
            EmployeeDatatable.Columns.Add("Suffix");
            EmployeeDatatable.Columns.Add("DisplayName");
            EmployeeDatatable.Columns.Add("PrintOnCheckName");
            EmployeeDatatable.Columns.Add("Active");
            EmployeeDatatable.Columns.Add("PrimaryPhone");
            EmployeeDatatable.Columns.Add("Mobile");
            EmployeeDatatable.Columns.Add("PrimaryEmailAddr");
            EmployeeDatatable.Columns.Add("EmployeeNumber");
            EmployeeDatatable.Columns.Add("SSN");
            // The twelve PrimaryAddr columns are filled only when the employee has a PrimaryAddr;
            // otherwise they keep DBNull in that row, unlike other missing strings, which become
            // string.Empty.
            EmployeeDatatable.Columns.Add("PrimaryAddrLine1");
            EmployeeDatatable.Columns.Add("PrimaryAddrLine2");
            EmployeeDatatable.Columns.Add("PrimaryAddrLine3");
            EmployeeDatatable.Columns.Add("PrimaryAddrLine4");
            EmployeeDatatable.Columns.Add("PrimaryAddrLine5");
            EmployeeDatatable.Columns.Add("PrimaryAddrCity");
            EmployeeDatatable.Columns.Add("PrimaryAddrCountry");
            EmployeeDatatable.Columns.Add("PrimaryAddrSubDivisionCode");
            EmployeeDatatable.Columns.Add("PrimaryAddrPostalCode");
            EmployeeDatatable.Columns.Add("PrimaryAddrNote");
            EmployeeDatatable.Columns.Add("PrimaryAddrLat");
            EmployeeDatatable.Columns.Add("PrimaryAddrLong");
            // BillableTime through ReleasedDate are filled without any null test, straight from
            // the employee's properties.
            EmployeeDatatable.Columns.Add("BillableTime");
            EmployeeDatatable.Columns.Add("BillRate");
            EmployeeDatatable.Columns.Add("BirthDate");
            EmployeeDatatable.Columns.Add("Gender");
            EmployeeDatatable.Columns.Add("HiredDate");
            EmployeeDatatable.Columns.Add("ReleasedDate");           
            int count = 0;
            // A null collection makes this foreach throw before any row is built. An empty
            // collection skips the loop and returns the named table with all columns and no rows.
            foreach (Employee objOnlineEmployee in EmployeeData)
            {
                // NewRow returns a detached row that has this table's schema. The row joins the
                // table only at Rows.Add, so a failure partway through leaves no half-filled
                // employee row in the table.
                DataRow EmployeeDataRow = EmployeeDatatable.NewRow();
                try
                {
                    // A null Id gates the whole record. The Id cell is set to empty, but Rows.Add
                    // sits inside the else branch, so the row is discarded. Example: employees
                    // with Ids "1", null and "5" produce a two-row table holding "1" and "5".
                    if (objOnlineEmployee.Id == null)
                        EmployeeDataRow["Id"] = string.Empty;
                    else
                    {
                        // Every field below is read only for employees that have an Id.
                        EmployeeDataRow["Id"] = objOnlineEmployee.Id;

                        // Null strings are mapped to string.Empty so the exported cell is blank
                        // text rather than DBNull. The same null-to-empty pattern repeats for each
                        // nullable string property that follows.
                        if (objOnlineEmployee.SyncToken == null)
                            EmployeeDataRow["SyncToken"] = string.Empty;
                        else
                            EmployeeDataRow["SyncToken"] = objOnlineEmployee.SyncToken;

                        string org = objOnlineEmployee.Organization.ToString();
                        EmployeeDataRow["Organization"] = objOnlineEmployee.Organization;

                        if (objOnlineEmployee.Title == null)
                            EmployeeDataRow["Title"] = string.Empty;
                        else
                            EmployeeDataRow["Title"] = objOnlineEmployee.Title;

                        if (objOnlineEmployee.GivenName == null)
                            EmployeeDataRow["GivenName"] = string.Empty;
                        else
                            EmployeeDataRow["GivenName"] = objOnlineEmployee.GivenName;

                        if (objOnlineEmployee.MiddleName == null)
                            EmployeeDataRow["MiddleName"] = string.Empty;
                        else
                            EmployeeDataRow["MiddleName"] = objOnlineEmployee.MiddleName;

                        if (objOnlineEmployee.FamilyName == null)
                            EmployeeDataRow["FamilyName"] = string.Empty;
                        else
                            EmployeeDataRow["FamilyName"] = objOnlineEmployee.FamilyName;

                        if (objOnlineEmployee.Suffix == null)
                            EmployeeDataRow["Suffix"] = string.Empty;
                        else
                            EmployeeDataRow["Suffix"] = objOnlineEmployee.Suffix;

                        if (objOnlineEmployee.DisplayName == null)
                            EmployeeDataRow["DisplayName"] = string.Empty;
                        else
                            EmployeeDataRow["DisplayName"] = objOnlineEmployee.DisplayName;

                        if (objOnlineEmployee.PrintOnCheckName == null)
                            EmployeeDataRow["PrintOnCheckName"] = string.Empty;
                        else
                            EmployeeDataRow["PrintOnCheckName"] = objOnlineEmployee.PrintOnCheckName;

                        // Active is a bool, so the string column receives "True" or "False".
                        bool active = objOnlineEmployee.Active;
                        EmployeeDataRow["Active"] = objOnlineEmployee.Active;

                        // For phone and e-mail the code tests the wrapper object, not the inner
                        // value. A present PrimaryPhone contributes its FreeFormNumber, and an
                        // absent one gives string.Empty.
                        if (objOnlineEmployee.PrimaryPhone == null)
                            EmployeeDataRow["PrimaryPhone"] = string.Empty;
                        else
                            EmployeeDataRow["PrimaryPhone"] = objOnlineEmployee.PrimaryPhone.FreeFormNumber;

                        if (objOnlineEmployee.Mobile == null)
                            EmployeeDataRow["Mobile"] = string.Empty;
                        else
                            EmployeeDataRow["Mobile"] = objOnlineEmployee.Mobile.FreeFormNumber;

                        // The e-mail wrapper contributes only its Address text to the row.
                        if (objOnlineEmployee.PrimaryEmailAddr == null)
                            EmployeeDataRow["PrimaryEmailAddr"] = string.Empty;
                        else
                            EmployeeDataRow["PrimaryEmailAddr"] = objOnlineEmployee.PrimaryEmailAddr.Address;

                        if (objOnlineEmployee.EmployeeNumber == null)
                            EmployeeDataRow["EmployeeNumber"] = string.Empty;
                        else
                            EmployeeDataRow["EmployeeNumber"] = objOnlineEmployee.EmployeeNumber;

                        if (objOnlineEmployee.SSN == null)
                            EmployeeDataRow["SSN"] = string.Empty;
                        else
                            EmployeeDataRow["SSN"] = objOnlineEmployee.SSN;

                        // When PrimaryAddr is null this block is skipped entirely. When it is
                        // present, each of its twelve parts is copied, and a null part becomes
                        // string.Empty.
                        if (objOnlineEmployee.PrimaryAddr != null)
                        {
                            if (objOnlineEmployee.PrimaryAddr.Line1 == null)
                                EmployeeDataRow["PrimaryAddrLine1"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrLine1"] = objOnlineEmployee.PrimaryAddr.Line1;

                            if (objOnlineEmployee.PrimaryAddr.Line2 == null)
                                EmployeeDataRow["PrimaryAddrLine2"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrLine2"] = objOnlineEmployee.PrimaryAddr.Line2;

                            if (objOnlineEmployee.PrimaryAddr.Line3 == null)
                                EmployeeDataRow["PrimaryAddrLine3"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrLine3"] = objOnlineEmployee.PrimaryAddr.Line3;

                            if (objOnlineEmployee.PrimaryAddr.City == null)
                                EmployeeDataRow["PrimaryAddrCity"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrCity"] = objOnlineEmployee.PrimaryAddr.City;

                            if (objOnlineEmployee.PrimaryAddr.Country == null)
                                EmployeeDataRow["PrimaryAddrCountry"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrCountry"] = objOnlineEmployee.PrimaryAddr.Country;

                            if (objOnlineEmployee.PrimaryAddr.CountrySubDivisionCode == null)
                                EmployeeDataRow["PrimaryAddrSubDivisionCode"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrSubDivisionCode"] = objOnlineEmployee.PrimaryAddr.CountrySubDivisionCode;

                            if (objOnlineEmployee.PrimaryAddr.PostalCode == null)
                                EmployeeDataRow["PrimaryAddrPostalCode"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrPostalCode"] = objOnlineEmployee.PrimaryAddr.PostalCode;

                            if (objOnlineEmployee.PrimaryAddr.Note == null)
                                EmployeeDataRow["PrimaryAddrNote"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrNote"] = objOnlineEmployee.PrimaryAddr.Note;

                            if (objOnlineEmployee.PrimaryAddr.Line4 == null)
                                EmployeeDataRow["PrimaryAddrLine4"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrLine4"] = objOnlineEmployee.PrimaryAddr.Line4;

                            if (objOnlineEmployee.PrimaryAddr.Line5 == null)
                                EmployeeDataRow["PrimaryAddrLine5"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrLine5"] = objOnlineEmployee.PrimaryAddr.Line5;

                            if (objOnlineEmployee.PrimaryAddr.Lat == null)
                                EmployeeDataRow["PrimaryAddrLat"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrLat"] = objOnlineEmployee.PrimaryAddr.Lat;

                            if (objOnlineEmployee.PrimaryAddr.Long == null)
                                EmployeeDataRow["PrimaryAddrLong"] = string.Empty;
                            else
                                EmployeeDataRow["PrimaryAddrLong"] = objOnlineEmployee.PrimaryAddr.Long;
                        }


                        // BillableTime is a bool and lands in the cell as True/False text, with no
                        // null test needed.
                        bool billableTime = objOnlineEmployee.BillableTime;
                        EmployeeDataRow["BillableTime"] = objOnlineEmployee.BillableTime;

                        double billRate = (double)objOnlineEmployee.BillRate;
                        EmployeeDataRow["BillRate"] = objOnlineEmployee.BillRate;

                        // BirthDate, HiredDate and ReleasedDate are read into object locals and
                        // written to their cells with no null test, unlike the string fields
                        // above.
                        object birthDate = objOnlineEmployee.BirthDate;
                        EmployeeDataRow["BirthDate"] = objOnlineEmployee.BirthDate;

                        string gender = objOnlineEmployee.Gender.ToString();
                        EmployeeDataRow["Gender"] = objOnlineEmployee.Gender;

                        object hiredDate = objOnlineEmployee.HiredDate;
                        EmployeeDataRow["HiredDate"] = objOnlineEmployee.HiredDate;

                        object releasedDate = objOnlineEmployee.ReleasedDate;
                        EmployeeDataRow["ReleasedDate"] = objOnlineEmployee.ReleasedDate;


                        // Rows.Add is what makes the row part of the table. It is reached only for
                        // an employee with an Id whose every assignment above succeeded.
                        EmployeeDatatable.Rows.Add(EmployeeDataRow);
                      

                    }
                }             
                catch (Exception ex)
                {
                    
                    // The bare throw rethrows the original exception with its stack trace intact.
                    // The loop stops and the method exits without returning the partly filled
                    // table.
                    throw;
                }
            }
            count++;
            // The name is set after filling, giving the returned table the name "Employee".
            EmployeeDatatable.TableName = "Employee";
            return EmployeeDatatable;
        }
        #endregion

        #region CreateDataTableForOnlineItems
        /// <summary>
        /// Create datatable for online Items module it's store online Items details
        /// </summary>
        /// <param name="ItemData"></param>
        /// <returns></returns>
        public DataTable CreateOnlineItemsDatatable(ReadOnlyCollection<Item> ItemData)
        {
            // Built the same way as the employee table: string columns, null strings mapped to
            // empty, and one row per item that has an Id.
            DataTable ItemsDatatable = new DataTable();
            ItemsDatatable.AcceptChanges();

            // PurchaseDesc, PurchaseCost and TrackQtyOnHand sit between SalesTaxIncluded and
            // AssetAccountName in the column order, although they are filled near the end of the
            // loop, because cells are set by name.
            ItemsDatatable.Columns.Add("Id");
            ItemsDatatable.Columns.Add("SyncToken");
            ItemsDatatable.Columns.Add("Name");
            ItemsDatatable.Columns.Add("Description");
            ItemsDatatable.Columns.Add("Active");
            ItemsDatatable.Columns.Add("FullyQualifiedName");
            ItemsDatatable.Columns.Add("Taxable");
            ItemsDatatable.Columns.Add("PurchaseTaxIncluded");
            ItemsDatatable.Columns.Add("UnitPrice");
            ItemsDatatable.Columns.Add("Type");
            ItemsDatatable.Columns.Add("IncomeAccountName");
            ItemsDatatable.Columns.Add("ExpenseAccountName");
            ItemsDatatable.Columns.Add("SalesTaxIncluded");
            ItemsDatatable.Columns.Add("PurchaseCost");
            ItemsDatatable.Columns.Add("PurchaseDesc");
            ItemsDatatable.Columns.Add("TrackQtyOnHand");
            ItemsDatatable.Columns.Add("AssetAccountName");
            ItemsDatatable.Columns.Add("QtyOnHand");
            ItemsDatatable.Columns.Add("InvStartDate");
            ItemsDatatable.Columns.Add("SalesTaxCodeName");
            ItemsDatatable.Columns.Add("PurchaseTaxCodeName");

            int count = 0;
            // Items with a null Id are dropped just as employees are. Example: ten items of which
            // two lack an Id give an eight-row table.
            foreach (Item objOnlineItem in ItemData)
            {
                DataRow OnlineItemsDataRow = ItemsDatatable.NewRow();
                try
                {
                    // The Id test wraps every other assignment, so a null Id leaves the rest of
                    // the row unset and the row is never added.
                    if (objOnlineItem.Id == null)
                        OnlineItemsDataRow["Id"] = string.Empty;
                    else
                    {
                        OnlineItemsDataRow["Id"] = objOnlineItem.Id;

                        if (objOnlineItem.SyncToken == null)
                            OnlineItemsDataRow["SyncToken"] = string.Empty;
                        else
                            OnlineItemsDataRow["SyncToken"] = objOnlineItem.SyncToken;

                        if (objOnlineItem.Name == null)
                            OnlineItemsDataRow["Name"] = string.Empty;
                        else
                            OnlineItemsDataRow["Name"] = objOnlineItem.Name;

                        if (objOnlineItem.Description == null)
                            OnlineItemsDataRow["Description"] = string.Empty;
                        else
                            OnlineItemsDataRow["Description"] = objOnlineItem.Description;

                        // Active, Taxable and PurchaseTaxIncluded are bools stored as True/False
                        // text.
                        bool active = objOnlineItem.Active;
                        OnlineItemsDataRow["Active"] = objOnlineItem.Active;

                        if (objOnlineItem.FullyQualifiedName == null)
                            OnlineItemsDataRow["FullyQualifiedName"] = string.Empty;
                        else
                            OnlineItemsDataRow["FullyQualifiedName"] = objOnlineItem.FullyQualifiedName;

                        bool taxable = objOnlineItem.Taxable;
                        OnlineItemsDataRow["Taxable"] = objOnlineItem.Taxable;

                        bool purchaseTaxIncluded = objOnlineItem.PurchaseTaxIncluded;
                        OnlineItemsDataRow["PurchaseTaxIncluded"] = objOnlineItem.PurchaseTaxIncluded;

                        // UnitPrice is a decimal written with no null test, so a zero price
                        // appears as a number, not a blank cell.
                        decimal unitPrice = objOnlineItem.UnitPrice;
                        OnlineItemsDataRow["UnitPrice"] = objOnlineItem.UnitPrice;

                        // Type is an enum, so the string cell holds the name of the enum member.
                        ItemTypeEnum itemType = objOnlineItem.Type;
                        OnlineItemsDataRow["Type"] = objOnlineItem.Type;

                        // Only the name of each account reference is exported. A missing reference
                        // gives string.Empty.
                        if (objOnlineItem.IncomeAccountRef == null)
                            OnlineItemsDataRow["IncomeAccountName"] = string.Empty;
                        else
                            OnlineItemsDataRow["IncomeAccountName"] = objOnlineItem.IncomeAccountRef.name;

                        if (objOnlineItem.ExpenseAccountRef == null)
                            OnlineItemsDataRow["ExpenseAccountName"] = string.Empty;
                        else
                            OnlineItemsDataRow["ExpenseAccountName"] = objOnlineItem.ExpenseAccountRef.name;

                        bool salesTaxIncluded = objOnlineItem.SalesTaxIncluded;
                        OnlineItemsDataRow["SalesTaxIncluded"] = objOnlineItem.SalesTaxIncluded;

                        if (objOnlineItem.AssetAccountRef == null)
                            OnlineItemsDataRow["AssetAccountName"] = string.Empty;
                        else
                            OnlineItemsDataRow["AssetAccountName"] = objOnlineItem.AssetAccountRef.name;

                        // QtyOnHand is written as a decimal for every item that has an Id, with no
                        // check on TrackQtyOnHand.
                        decimal qtyOnHand = objOnlineItem.QtyOnHand;
                        OnlineItemsDataRow["QtyOnHand"] = objOnlineItem.QtyOnHand;

                        // The sales and purchase tax code references are handled like the account
                        // references: name only, empty text when the reference is absent.
                        if (objOnlineItem.SalesTaxCodeRef == null)
                            OnlineItemsDataRow["SalesTaxCodeName"] = string.Empty;
                        else
                            OnlineItemsDataRow["SalesTaxCodeName"] = objOnlineItem.SalesTaxCodeRef.name;

                        if (objOnlineItem.PurchaseTaxCodeRef == null)
                            OnlineItemsDataRow["PurchaseTaxCodeName"] = string.Empty;
                        else
                            OnlineItemsDataRow["PurchaseTaxCodeName"] = objOnlineItem.PurchaseTaxCodeRef.name;

                        if (objOnlineItem.PurchaseDesc == null)
                            OnlineItemsDataRow["PurchaseDesc"] = string.Empty;
                        else
                            OnlineItemsDataRow["PurchaseDesc"] = objOnlineItem.PurchaseDesc;
                        // PurchaseCost and TrackQtyOnHand are value properties copied with no null
                        // test.
                        decimal purchaseCost = objOnlineItem.PurchaseCost;
                        OnlineItemsDataRow["PurchaseCost"] = objOnlineItem.PurchaseCost;

                        bool trackQtyOnHand = objOnlineItem.TrackQtyOnHand;
                        OnlineItemsDataRow["TrackQtyOnHand"] = objOnlineItem.TrackQtyOnHand;

                        // InvStartDate is written as the object the property returns, with no null
                        // test.
                        object invStartDate = objOnlineItem.InvStartDate;
                        OnlineItemsDataRow["InvStartDate"] = objOnlineItem.InvStartDate;

                        // Reached only inside the non-null-Id branch, so the row joins the table
                        // only after all twenty-one columns are set.
                        ItemsDatatable.Rows.Add(OnlineItemsDataRow);
                    }
                }
                catch (Exception ex)
                {

                    // Rethrows the original exception, which ends the whole conversion rather than
                    // skipping the failing item.
                    throw;
                }
            }
            count++;
            // Names the returned table "Item".
            ItemsDatatable.TableName = "Item";
            return ItemsDatatable;
        }
        #endregion

        #region CreateDataTableForOnlineAccount
        /// <summary>
        /// Create datatable for online account module it's store online account details
        /// </summary>
        /// <param name="AccountsData"></param>
        /// <returns></returns>
        public DataTable CreateOnlineAccountsDatatable(ReadOnlyCollection<Account> AccountsData)
        {
            // Unlike the employee and item builders, this one adds a row for every account that
            // converts without an exception, whatever its Id.
            DataTable Accountsdatatable = new DataTable();
            Accountsdatatable.AcceptChanges();

            // Fourteen columns are defined. Each one is assigned for every account, so no cell is
            // left DBNull.
            Accountsdatatable.Columns.Add("Id");
            Accountsdatatable.Columns.Add("SyncToken");
            Accountsdatatable.Columns.Add("Name");
            Accountsdatatable.Columns.Add("FullyQualifiedName");
            Accountsdatatable.Columns.Add("Description");
            Accountsdatatable.Columns.Add("AcctNum");
            Accountsdatatable.Columns.Add("Active");
            Accountsdatatable.Columns.Add("Classification");
            Accountsdatatable.Columns.Add("AccountType");
            Accountsdatatable.Columns.Add("AccountSubType");
            Accountsdatatable.Columns.Add("CurrentBalance");
            Accountsdatatable.Columns.Add("CurrentBalanceWithSubAccounts");
            Accountsdatatable.Columns.Add("CurrencyRef");
            Accountsdatatable.Columns.Add("TaxCodeRef");
            int count = 0;
            // Each account yields exactly one row, so on success the row count equals the input
            // count.
            foreach (Account objOnlineAccount in AccountsData)
            {
                // The row stays detached until the end of the try block, so a failure leaves no
                // partial account row behind.
                DataRow OnlineAccountDataRow = Accountsdatatable.NewRow();

                try
                {
                    // A null Id only blanks this cell and does not gate the fields below. Such an
                    // account is still exported, with an empty Id.
                    if (objOnlineAccount.Id == null)
                        OnlineAccountDataRow["Id"] = string.Empty;
                    else
                        OnlineAccountDataRow["Id"] = objOnlineAccount.Id;

                    if (objOnlineAccount.SyncToken == null)
                        OnlineAccountDataRow["SyncToken"] = string.Empty;
                    else
                        OnlineAccountDataRow["SyncToken"] = objOnlineAccount.SyncToken;

                    if (objOnlineAccount.Name == null)
                        OnlineAccountDataRow["Name"] = string.Empty;
                    else
                        OnlineAccountDataRow["Name"] = objOnlineAccount.Name;

                    if (objOnlineAccount.FullyQualifiedName == null)
                        OnlineAccountDataRow["FullyQualifiedName"] = string.Empty;
                    else
                        OnlineAccountDataRow["FullyQualifiedName"] = objOnlineAccount.FullyQualifiedName;

                    if (objOnlineAccount.Description == null)
                        OnlineAccountDataRow["Description"] = string.Empty;
                    else
                        OnlineAccountDataRow["Description"] = objOnlineAccount.Description;

                    if (objOnlineAccount.AcctNum == null)
                        OnlineAccountDataRow["AcctNum"] = string.Empty;
                    else
                        OnlineAccountDataRow["AcctNum"] = objOnlineAccount.AcctNum;

                    // Active is stored as True/False text.
                    bool active = objOnlineAccount.Active;
                    OnlineAccountDataRow["Active"] = objOnlineAccount.Active;

                    // Classification and AccountType are enums, stored under the names of their
                    // members.
                    AccountClassificationEnum classification = objOnlineAccount.Classification;
                    OnlineAccountDataRow["Classification"] = objOnlineAccount.Classification;

                    AccountTypeEnum accountType = objOnlineAccount.AccountType;
                    OnlineAccountDataRow["AccountType"] = objOnlineAccount.AccountType;

                    // AccountSubType is tested for null like the other strings, so a missing
                    // subtype exports as empty text.
                    if (objOnlineAccount.AccountSubType == null)
                        OnlineAccountDataRow["AccountSubType"] = string.Empty;
                    else
                        OnlineAccountDataRow["AccountSubType"] = objOnlineAccount.AccountSubType;

                    // Both balance figures are decimals copied directly.
                    // CurrentBalanceWithSubAccounts is taken as provided, not summed here.
                    decimal currentBalance = objOnlineAccount.CurrentBalance;
                    OnlineAccountDataRow["CurrentBalance"] = objOnlineAccount.CurrentBalance;

                    decimal currentBalanceWithSubAccounts = objOnlineAccount.CurrentBalanceWithSubAccounts;
                    OnlineAccountDataRow["CurrentBalanceWithSubAccounts"] = objOnlineAccount.CurrentBalanceWithSubAccounts;

                    // The CurrencyRef and TaxCodeRef columns receive the reference's name, not the
                    // whole reference. An absent reference gives string.Empty.
                    if (objOnlineAccount.CurrencyRef == null)
                        OnlineAccountDataRow["CurrencyRef"] = string.Empty;
                    else
                        OnlineAccountDataRow["CurrencyRef"] = objOnlineAccount.CurrencyRef.name;

                    if (objOnlineAccount.TaxCodeRef == null)
                        OnlineAccountDataRow["TaxCodeRef"] = string.Empty;
                    else
                        OnlineAccountDataRow["TaxCodeRef"] = objOnlineAccount.TaxCodeRef.name;
                    // The row is added once all fourteen columns are set.
                    Accountsdatatable.Rows.Add(OnlineAccountDataRow);                }
                catch (Exception ex)
                {

                    // Rethrows the original exception, abandoning the whole table.
                    throw;
                }
            }
            count++;
            // Names the returned table "Accounts".
            Accountsdatatable.TableName = "Accounts";
            return Accountsdatatable;
        }
        #endregion

        #region CreateOnlineAttachmentDatatable
        /// <summary>
        /// Create datatable for online Attachment module it's store online Attachment details
        /// </summary>
        /// <param name="AttachmenttsData"></param>
        /// <returns></returns>
        public DataTable CreateOnlineAttachmentDatatable(ReadOnlyCollection<Attachable> AttachmenttsData)
        {
            // Builds one row per attachment, whatever its Id. Reference details are flattened into
            // three cells per row.
            DataTable Attachmentdatatable = new DataTable();
            Attachmentdatatable.AcceptChanges();

            // Fifteen columns are defined, including two date columns that are filled from
            // MetaData.
            Attachmentdatatable.Columns.Add("Id");
            Attachmentdatatable.Columns.Add("SyncToken");
            Attachmentdatatable.Columns.Add("IncludeOnSend");
            Attachmentdatatable.Columns.Add("EntityType");
            Attachmentdatatable.Columns.Add("EntityValue");
            Attachmentdatatable.Columns.Add("AttachmentNote");
            Attachmentdatatable.Columns.Add("FileName");
            Attachmentdatatable.Columns.Add("FileAccessUri");
            Attachmentdatatable.Columns.Add("TempDownloadUri");
            Attachmentdatatable.Columns.Add("Size");
            Attachmentdatatable.Columns.Add("ContentType");
            Attachmentdatatable.Columns.Add("ThumbnailFileAccessUri");
            Attachmentdatatable.Columns.Add("ThumbnailTempDownloadUri");
            Attachmentdatatable.Columns.Add("CreateDate");
            Attachmentdatatable.Columns.Add("ModifiedDate");
            int count = 0;
            // Each attachment yields one row, or ends the call by throwing.
            foreach (Attachable objOnlineAttachment in AttachmenttsData)
            {
                
                // The row is detached until Rows.Add at the end of the try block.
                DataRow OnlineAttachmentDataRow = Attachmentdatatable.NewRow();
                try
                {
                    // A null Id blanks the cell without skipping the attachment.
                    if (objOnlineAttachment.Id == null)
                        OnlineAttachmentDataRow["Id"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["Id"] = objOnlineAttachment.Id;

                    if (objOnlineAttachment.SyncToken == null)
                        OnlineAttachmentDataRow["SyncToken"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["SyncToken"] = objOnlineAttachment.SyncToken;

                    // The attachment's Note goes to the AttachmentNote column.
                    if (objOnlineAttachment.Note == null)
                        OnlineAttachmentDataRow["AttachmentNote"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["AttachmentNote"] = objOnlineAttachment.Note;
                    // AttachableRef can hold several links, but the row has only one
                    // IncludeOnSend, EntityType and EntityValue cell. Each pass overwrites the
                    // previous one, so the last reference wins. Example: references A then B leave
                    // B's values in the row. With a null AttachableRef, those three cells stay
                    // DBNull.
                    if (objOnlineAttachment.AttachableRef !=null)
                    {
                        foreach (AttachableRef objAttachable in objOnlineAttachment.AttachableRef)
                        {
                            // IncludeOnSend is set on every pass, even for a reference without an
                            // EntityRef.
                            bool includeOnSend = objAttachable.IncludeOnSend;
                            OnlineAttachmentDataRow["IncludeOnSend"] = objAttachable.IncludeOnSend;

                            // When a reference has no EntityRef, EntityType and EntityValue keep
                            // whatever an earlier reference wrote, or stay DBNull if none did.
                            if (objAttachable.EntityRef != null)
                            {
                                if (objAttachable.EntityRef.type == null)
                                    OnlineAttachmentDataRow["EntityType"] = string.Empty;
                                else
                                    OnlineAttachmentDataRow["EntityType"] = objAttachable.EntityRef.type;

                                if (objAttachable.EntityRef.Value == null)
                                    OnlineAttachmentDataRow["EntityValue"] = string.Empty;
                                else
                                    OnlineAttachmentDataRow["EntityValue"] = objAttachable.EntityRef.Value;
                            }
                        }
                    }
                    if (objOnlineAttachment.FileName == null)
                        OnlineAttachmentDataRow["FileName"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["FileName"] = objOnlineAttachment.FileName;

                    if (objOnlineAttachment.FileAccessUri == null)
                        OnlineAttachmentDataRow["FileAccessUri"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["FileAccessUri"] = objOnlineAttachment.FileAccessUri;

                    if (objOnlineAttachment.TempDownloadUri == null)
                        OnlineAttachmentDataRow["TempDownloadUri"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["TempDownloadUri"] = objOnlineAttachment.TempDownloadUri;

                    // Size is a long written with no null test, so an attachment with no content
                    // shows its numeric value rather than a blank cell.
                    long size = objOnlineAttachment.Size;
                    OnlineAttachmentDataRow["Size"] = objOnlineAttachment.Size;

                    if (objOnlineAttachment.ContentType == null)
                        OnlineAttachmentDataRow["ContentType"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["ContentType"] = objOnlineAttachment.ContentType;

                    if (objOnlineAttachment.ThumbnailFileAccessUri == null)
                        OnlineAttachmentDataRow["ThumbnailFileAccessUri"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["ThumbnailFileAccessUri"] = objOnlineAttachment.ThumbnailFileAccessUri;

                    if (objOnlineAttachment.ThumbnailTempDownloadUri == null)
                        OnlineAttachmentDataRow["ThumbnailTempDownloadUri"] = string.Empty;
                    else
                        OnlineAttachmentDataRow["ThumbnailTempDownloadUri"] = objOnlineAttachment.ThumbnailTempDownloadUri;

                    // MetaData is dereferenced without a null test. If it is null, the resulting
                    // NullReferenceException reaches the catch below and is rethrown, ending the
                    // whole conversion.
                    DateTime createTime = objOnlineAttachment.MetaData.CreateTime;
                    OnlineAttachmentDataRow["CreateDate"] = objOnlineAttachment.MetaData.CreateTime;

                    DateTime lastUpdatedTime = objOnlineAttachment.MetaData.LastUpdatedTime;
                    OnlineAttachmentDataRow["ModifiedDate"] = objOnlineAttachment.MetaData.LastUpdatedTime;
                    // Adds the row only after the file, size and date cells have been filled.
                    Attachmentdatatable.Rows.Add(OnlineAttachmentDataRow);
                   
                }
                catch (Exception ex)
                {

                    // Rethrows the original exception to the caller.
                    throw;
                }
            }
            count++;
            // Names the returned table "Attachment".
            Attachmentdatatable.TableName = "Attachment";
            return Attachmentdatatable;
        }
        #endregion

        #region CreateOnlineBudgetDatatable
        /// <summary>
        /// Create datatable for online Budget module it's store online Budget details
        /// </summary>
        /// <param name="BudgetsData"></param>
        /// <returns></returns>
        public DataTable CreateOnlineBudgetDatatable(ReadOnlyCollection<Budget> BudgetsData)
        {
            // Produces rows per budget detail entry rather than per budget. The budget's header
            // fields are repeated on each detail row.
            DataTable Budgetsdatatable = new DataTable();
            Budgetsdatatable.AcceptChanges();

            Budgetsdatatable.Columns.Add("Id");
            Budgetsdatatable.Columns.Add("SyncToken");
            // The lower-case "domain" column mirrors the SDK property of the same name.
            Budgetsdatatable.Columns.Add("domain");
            Budgetsdatatable.Columns.Add("BudgetEntryType");
            Budgetsdatatable.Columns.Add("BudgetName");
            Budgetsdatatable.Columns.Add("BudgetType");
            Budgetsdatatable.Columns.Add("Active");
            Budgetsdatatable.Columns.Add("StartDate");
            Budgetsdatatable.Columns.Add("EndDate");
            Budgetsdatatable.Columns.Add("Amount");
            Budgetsdatatable.Columns.Add("AccountRefName");
            Budgetsdatatable.Columns.Add("CustomerRefName");
            Budgetsdatatable.Columns.Add("ClassRefName");
            Budgetsdatatable.Columns.Add("DepartmentRefName");
            Budgetsdatatable.Columns.Add("BudgetDate");
            Budgetsdatatable.Columns.Add("CreateDate");
            Budgetsdatatable.Columns.Add("ModifiedDate");
            int count = 0;
            // Each budget takes one of two branches: one row per BudgetDetail element, or a single
            // header-only row when the array is null.
            foreach (Budget objOnlineBudget in BudgetsData)
            {
                // Example: a budget with twelve detail entries gives twelve rows. They share Id,
                // BudgetName, StartDate and EndDate, and each carries its own Amount and
                // BudgetDate. A non-null but empty array gives no rows for that budget, since the
                // for loop never runs.
                if (objOnlineBudget.BudgetDetail != null)
                {
                    // j indexes the detail entry this row stands for, and every BudgetDetail[j]
                    // read below uses it.
                    for (int j = 0; j < objOnlineBudget.BudgetDetail.Length; j++)
                    {
                        // A new row is made per detail entry. A failure on entry j ends the method
                        // through the rethrow, so the caller gets no table even though earlier
                        // rows were already added to it.
                        DataRow OnlineBudgetDataRow = Budgetsdatatable.NewRow();
                        try
                        {
                            // Header fields are copied again into each detail row, so each
                            // exported row holds its budget's identity.
                            if (objOnlineBudget.Id == null)
                                OnlineBudgetDataRow["Id"] = string.Empty;
                            else
                                OnlineBudgetDataRow["Id"] = objOnlineBudget.Id;

                            if (objOnlineBudget.SyncToken == null)
                                OnlineBudgetDataRow["SyncToken"] = string.Empty;
                            else
                                OnlineBudgetDataRow["SyncToken"] = objOnlineBudget.SyncToken;

                            if (objOnlineBudget.domain == null)
                                OnlineBudgetDataRow["domain"] = string.Empty;
                            else
                                OnlineBudgetDataRow["domain"] = objOnlineBudget.domain;

                            // BudgetEntryType and BudgetType are enums, stored under the names of
                            // their members.
                            BudgetEntryTypeEnum budgetEntryType = objOnlineBudget.BudgetEntryType;
                            OnlineBudgetDataRow["BudgetEntryType"] = objOnlineBudget.BudgetEntryType;

                            if (objOnlineBudget.Name == null)
                                OnlineBudgetDataRow["BudgetName"] = string.Empty;
                            else
                                OnlineBudgetDataRow["BudgetName"] = objOnlineBudget.Name;

                            BudgetTypeEnum budgetType = objOnlineBudget.BudgetType;
                            OnlineBudgetDataRow["BudgetType"] = objOnlineBudget.BudgetType;

                            bool active = objOnlineBudget.Active;
                            OnlineBudgetDataRow["Active"] = objOnlineBudget.Active;

                            // StartDate and EndDate are DateTime values written with no null test.
                            DateTime startDate = objOnlineBudget.StartDate;
                            OnlineBudgetDataRow["StartDate"] = objOnlineBudget.StartDate;

                            DateTime endDate = objOnlineBudget.EndDate;
                            OnlineBudgetDataRow["EndDate"] = objOnlineBudget.EndDate;

                            // Amount and the four reference names come from BudgetDetail[j], the
                            // entry this row represents.
                            decimal amount = objOnlineBudget.BudgetDetail[j].Amount;
                            OnlineBudgetDataRow["Amount"] = objOnlineBudget.BudgetDetail[j].Amount;

                            // Each reference is tested at two levels. A missing reference leaves
                            // the cell DBNull, while a present reference with a null name gives
                            // string.Empty, so the two cases differ in the output.
                            if (objOnlineBudget.BudgetDetail[j].AccountRef != null)
                            {
                                if (objOnlineBudget.BudgetDetail[j].AccountRef.name == null)
                                    OnlineBudgetDataRow["AccountRefName"] = string.Empty;
                                else
                                    OnlineBudgetDataRow["AccountRefName"] = objOnlineBudget.BudgetDetail[j].AccountRef.name;
                            }

                            if (objOnlineBudget.BudgetDetail[j].CustomerRef != null)
                            {
                                if (objOnlineBudget.BudgetDetail[j].CustomerRef.name == null)
                                    OnlineBudgetDataRow["CustomerRefName"] = string.Empty;
                                else
                                    OnlineBudgetDataRow["CustomerRefName"] = objOnlineBudget.BudgetDetail[j].CustomerRef.name;
                            }

                            if (objOnlineBudget.BudgetDetail[j].ClassRef != null)
                            {
                                if (objOnlineBudget.BudgetDetail[j].ClassRef.name == null)
                                    OnlineBudgetDataRow["ClassRefName"] = string.Empty;
                                else
                                    OnlineBudgetDataRow["ClassRefName"] = objOnlineBudget.BudgetDetail[j].ClassRef.name;
                            }

                            if (objOnlineBudget.BudgetDetail[j].DepartmentRef != null)
                            {
                                if (objOnlineBudget.BudgetDetail[j].DepartmentRef.name == null)
                                    OnlineBudgetDataRow["DepartmentRefName"] = string.Empty;
                                else
                                    OnlineBudgetDataRow["DepartmentRefName"] = objOnlineBudget.BudgetDetail[j].DepartmentRef.name;
                            }

                            // BudgetDate is per entry, so rows of one budget differ here and in
                            // Amount.
                            DateTime budgetDate = objOnlineBudget.BudgetDetail[j].BudgetDate;
                            OnlineBudgetDataRow["BudgetDate"] = objOnlineBudget.BudgetDetail[j].BudgetDate;

                            // MetaData is dereferenced with no null test. A null MetaData throws
                            // on the first detail entry and aborts the call.
                            DateTime createTime = objOnlineBudget.MetaData.CreateTime;
                            OnlineBudgetDataRow["CreateDate"] = objOnlineBudget.MetaData.CreateTime;

                            DateTime lastUpdatedTime = objOnlineBudget.MetaData.LastUpdatedTime;
                            OnlineBudgetDataRow["ModifiedDate"] = objOnlineBudget.MetaData.LastUpdatedTime;
                            // Adds the detail row once its header, entry and date cells are set.
                            Budgetsdatatable.Rows.Add(OnlineBudgetDataRow);
                        }
                        catch (Exception ex)
                        {

                            // Rethrows the original exception, ending the whole method, not just
                            // this budget.
                            throw;
                        }
                    }
                }
                else
                {
                    // This is the header-only row for a budget whose BudgetDetail is null. Amount,
                    // the four reference-name columns and BudgetDate are never assigned here and
                    // stay DBNull.
                    try
                    {
                        // Here NewRow is inside the try, unlike the detail branch. On failure the
                        // outcome is the same rethrow.
                        DataRow OnlineBudgetDataRow = Budgetsdatatable.NewRow();

                        // This repeats the header mapping from the detail branch; any change to it
                        // must be made in both places to keep the columns consistent.
                        if (objOnlineBudget.Id == null)
                            OnlineBudgetDataRow["Id"] = string.Empty;
                        else
                            OnlineBudgetDataRow["Id"] = objOnlineBudget.Id;

                        if (objOnlineBudget.SyncToken == null)
                            OnlineBudgetDataRow["SyncToken"] = string.Empty;
                        else
                            OnlineBudgetDataRow["SyncToken"] = objOnlineBudget.SyncToken;

                        if (objOnlineBudget.domain == null)
                            OnlineBudgetDataRow["domain"] = string.Empty;
                        else
                            OnlineBudgetDataRow["domain"] = objOnlineBudget.domain;

                        BudgetEntryTypeEnum budgetEntryType = objOnlineBudget.BudgetEntryType;
                        OnlineBudgetDataRow["BudgetEntryType"] = objOnlineBudget.BudgetEntryType;

                        if (objOnlineBudget.Name == null)
                            OnlineBudgetDataRow["BudgetName"] = string.Empty;
                        else
                            OnlineBudgetDataRow["BudgetName"] = objOnlineBudget.Name;

                        BudgetTypeEnum budgetType = objOnlineBudget.BudgetType;
                        OnlineBudgetDataRow["BudgetType"] = objOnlineBudget.BudgetType;

                        bool active = objOnlineBudget.Active;
                        OnlineBudgetDataRow["Active"] = objOnlineBudget.Active;

                        DateTime startDate = objOnlineBudget.StartDate;
                        OnlineBudgetDataRow["StartDate"] = objOnlineBudget.StartDate;

                        DateTime endDate = objOnlineBudget.EndDate;
                        OnlineBudgetDataRow["EndDate"] = objOnlineBudget.EndDate;

                        // MetaData is read without a null test here too, so a null value ends the
                        // call.
                        DateTime createTime = objOnlineBudget.MetaData.CreateTime;
                        OnlineBudgetDataRow["CreateDate"] = objOnlineBudget.MetaData.CreateTime;

                        DateTime lastUpdatedTime = objOnlineBudget.MetaData.LastUpdatedTime;
                        OnlineBudgetDataRow["ModifiedDate"] = objOnlineBudget.MetaData.LastUpdatedTime;
                        // Adds exactly one row for this budget.
                        Budgetsdatatable.Rows.Add(OnlineBudgetDataRow);
                    }
                    catch (Exception ex)
                    {

                        // Rethrows the original exception unchanged.
                        throw;
                    }
                }
            }
            count++;
            // Names the returned table "Budget". An input with no budgets still returns a named
            // table with all seventeen columns and no rows.
            Budgetsdatatable.TableName = "Budget";
            return Budgetsdatatable;
        }
        #endregion
    }

}
