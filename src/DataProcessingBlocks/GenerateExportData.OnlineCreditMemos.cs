/*
 * Flattens Intuit IPP CreditMemo objects into one DataTable named CreditMemo, with one row for
 * each exported line and the memo's header, tax, address and status fields repeated on every row.
 * CreateOnlineCreditMemoDatatable first defines all columns. It then walks each memo's Line array,
 * creating a fresh row per line and copying the header fields onto it. A chain of ToString
 * comparisons against fresh detail instances picks the branch that fills the line columns. A group
 * line adds one row per child line instead of a row for itself. Any exception while handling a
 * line is swallowed, so that line is left out and the export carries on with the next one.
 */
using Intuit.Ipp.Data;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {

        /// <summary>
        /// To Create Online CreditMemo DataTable
        /// </summary>
        /// <param name="CreditMemoData">collection of CreditMemo object</param>
        /// <returns>DataTable</returns>
        public DataTable CreateOnlineCreditMemoDatatable(ReadOnlyCollection<CreditMemo> CreditMemoData)
        {
            // Columns.Add(name) creates string-typed columns, so every number, date, enum and
            // boolean assigned below is stored as its text form. Any column a branch does not set
            // keeps the DBNull default from NewRow. Column order here is the order of the exported
            // table.
            DataTable dtCreditMemoCloumns = new DataTable();
            dtCreditMemoCloumns.AcceptChanges();
            // Id and SyncToken are only written inside the inner per-line loop further down, not
            // with the other header fields. A row gets them only if that loop body runs at least
            // once.
            dtCreditMemoCloumns.Columns.Add("Id");
            dtCreditMemoCloumns.Columns.Add("SyncToken");
            dtCreditMemoCloumns.Columns.Add("CreateTime");
            dtCreditMemoCloumns.Columns.Add("LastUpdatedTime");
            dtCreditMemoCloumns.Columns.Add("DocNumber");
            dtCreditMemoCloumns.Columns.Add("TxnDate");
            dtCreditMemoCloumns.Columns.Add("PrivateNote");
            dtCreditMemoCloumns.Columns.Add("CustomField1");
            dtCreditMemoCloumns.Columns.Add("CustomField2");
            dtCreditMemoCloumns.Columns.Add("CustomField3");
            dtCreditMemoCloumns.Columns.Add("Department");
            dtCreditMemoCloumns.Columns.Add("CurrencyRef");
            dtCreditMemoCloumns.Columns.Add("ExchangeRate");
            dtCreditMemoCloumns.Columns.Add("TxnStatus");

            // These three line-level columns are filled by every line branch from the outer
            // Line[i], whatever the line's detail kind.
            dtCreditMemoCloumns.Columns.Add("LineDetailType");
            dtCreditMemoCloumns.Columns.Add("LineDescription");
            dtCreditMemoCloumns.Columns.Add("LineAmount");

            // Although named for sales lines, these columns are also written by group child lines.
            // The subtotal branch writes LineSalesItemName, and description lines write
            // LineSalesItemServiceDate and LineSalesItemTaxCodeRef. On any row, a column's meaning
            // therefore depends on LineDetailType.
            dtCreditMemoCloumns.Columns.Add("LineSalesItemName");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemClass");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemUnitPrice");
            dtCreditMemoCloumns.Columns.Add("LineSalesMarkupInfoPerc");
            dtCreditMemoCloumns.Columns.Add("LineSalesMarkupInfoPriceLvlRef");
            dtCreditMemoCloumns.Columns.Add("LineSalesMarkupAccRefName");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemQty");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemAccountRef");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemTaxCodeRef");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemTaxClassificationRef");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemServiceDate");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemTaxInclusiveAmt");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemDiscountRate");
            dtCreditMemoCloumns.Columns.Add("LineSalesItemDiscountAmt");

            // Only group lines fill these two columns, and every child row of the group carries
            // the same values.
            dtCreditMemoCloumns.Columns.Add("LineGroupItemRefName");
            dtCreditMemoCloumns.Columns.Add("LineGroupQuantity");

            // Only discount lines fill these four columns. Rows of other line kinds leave them
            // DBNull.
            dtCreditMemoCloumns.Columns.Add("LineDiscountPercentBased");
            dtCreditMemoCloumns.Columns.Add("LineDiscountPercent");
            dtCreditMemoCloumns.Columns.Add("LineDiscountAccountRefName");
            dtCreditMemoCloumns.Columns.Add("LineDiscountRefName");

            // Tax columns come from the memo-level TxnTaxDetail, not from the line, so every row
            // of a memo repeats the same tax values.
            dtCreditMemoCloumns.Columns.Add("TxnTaxCodeRefName");
            dtCreditMemoCloumns.Columns.Add("TotalTax");
            dtCreditMemoCloumns.Columns.Add("TaxLineAmount");


            // From here down, the columns hold memo header data that is copied unchanged onto each
            // row the memo produces.
            dtCreditMemoCloumns.Columns.Add("CustomerRefName");
            dtCreditMemoCloumns.Columns.Add("CustomerMemo");
            dtCreditMemoCloumns.Columns.Add("BillAddrLine1");
            dtCreditMemoCloumns.Columns.Add("BillAddrLine2");
            dtCreditMemoCloumns.Columns.Add("BillAddrLine3");
            dtCreditMemoCloumns.Columns.Add("BillAddrCity");
            dtCreditMemoCloumns.Columns.Add("BillAddrCountry");
            dtCreditMemoCloumns.Columns.Add("BillAddrSubDivisionCode");
            dtCreditMemoCloumns.Columns.Add("BillAddrPostalCode");
            dtCreditMemoCloumns.Columns.Add("BillAddrNote");
            dtCreditMemoCloumns.Columns.Add("BillAddrLine4");
            dtCreditMemoCloumns.Columns.Add("BillAddrLine5");
            dtCreditMemoCloumns.Columns.Add("BillAddrLat");
            dtCreditMemoCloumns.Columns.Add("BillAddrLong");

            dtCreditMemoCloumns.Columns.Add("ShipAddrLine1");
            dtCreditMemoCloumns.Columns.Add("ShipAddrLine2");
            dtCreditMemoCloumns.Columns.Add("ShipAddrLine3");
            dtCreditMemoCloumns.Columns.Add("ShipAddrCity");
            dtCreditMemoCloumns.Columns.Add("ShipAddrCountry");
            dtCreditMemoCloumns.Columns.Add("ShipAddrSubDivisionCode");
            dtCreditMemoCloumns.Columns.Add("ShipAddrPostalCode");
            dtCreditMemoCloumns.Columns.Add("ShipAddrNote");
            dtCreditMemoCloumns.Columns.Add("ShipAddrLine4");
            dtCreditMemoCloumns.Columns.Add("ShipAddrLine5");
            dtCreditMemoCloumns.Columns.Add("ShipAddrLat");
            dtCreditMemoCloumns.Columns.Add("ShipAddrLong");

            dtCreditMemoCloumns.Columns.Add("ClassRef");
            dtCreditMemoCloumns.Columns.Add("SalesTermRef");

            dtCreditMemoCloumns.Columns.Add("ShipDate");
            dtCreditMemoCloumns.Columns.Add("TrackingNum");

            dtCreditMemoCloumns.Columns.Add("PrintStatus");
            dtCreditMemoCloumns.Columns.Add("EmailStatus");
            dtCreditMemoCloumns.Columns.Add("BillEmail");

            dtCreditMemoCloumns.Columns.Add("GlobalTaxCalculation");

            // RemainingCredit, PaymentMethodRef, DepositToAccountRef and ApplyTaxAfterDiscount are
            // written for every non-skipped line without a presence check on the value types. Only
            // the two references are tested for null.
            dtCreditMemoCloumns.Columns.Add("RemainingCredit");
            dtCreditMemoCloumns.Columns.Add("PaymentMethodRef");
            dtCreditMemoCloumns.Columns.Add("DepositToAccountRef");
            dtCreditMemoCloumns.Columns.Add("ApplyTaxAfterDiscount");

            // This loop sits outside any try block, so a null CreditMemoData throws out of the
            // method. An empty collection returns the table with its columns but no rows.
            foreach (CreditMemo item in CreditMemoData)
            {
               

                // This instance is never filled with data. It serves only as a comparison key: a
                // line whose detail object's ToString text matches it is skipped before any field
                // is read.
                SubTotalLineDetail subTotalLine = new SubTotalLineDetail();
                // indexline is reset for each memo. Its value carries over from one line of the
                // memo to the next through the inner loop's start index.
                int indexline = 0;
                // tx stays 0 throughout, so only the first entry of TxnTaxDetail.TaxLine is ever
                // read.
                var tx = 0;
                // A memo with a null Line array produces no rows at all, so its header data does
                // not appear in the table.
                if (item.Line != null)
                {
                    for (int i = 0; i < item.Line.Length; i++)
                    {
                        // Despite its name, taxindex indexes the CustomField array. It is reset
                        // for every line, so each row reads the same custom fields from index 0.
                        int taxindex = 0;
                        int count1;
                        // The row is only detached storage until Rows.Add is called. A line whose
                        // branch throws or never matches leaves it unadded and discards it.
                        DataRow dr = dtCreditMemoCloumns.NewRow();
                        // This try covers all work for one line, and the empty catch skips that
                        // line silently. Rows already added before the throw stay in the table,
                        // for example earlier child rows of a group line.
                        try
                        {
                            // A line whose AnyIntuitObject is null throws a NullReferenceException
                            // here, and the catch below drops the line.
                            if (item.Line[i].AnyIntuitObject.ToString() != subTotalLine.ToString())
                            {
                                // MetaData is checked twice, once per column. With MetaData null,
                                // both time columns get an empty string rather than DBNull.
                                if (item.MetaData == null)
                                { dr["CreateTime"] = string.Empty; }
                                else { dr["CreateTime"] = item.MetaData.CreateTime; }
                                if (item.MetaData == null)
                                { dr["LastUpdatedTime"] = string.Empty; }
                                else { dr["LastUpdatedTime"] = item.MetaData.LastUpdatedTime; }
                                if (item.DocNumber == null)
                                { dr["DocNumber"] = string.Empty; }
                                else
                                { dr["DocNumber"] = item.DocNumber; }

                                // TxnDate is assigned without a null check and ends up as its
                                // string form in the column.
                                dr["TxnDate"] = item.TxnDate;

                                if (item.PrivateNote == null)
                                { dr["PrivateNote"] = string.Empty; }
                                else { dr["PrivateNote"] = item.PrivateNote; }
                                // Up to three custom fields are copied, each in its own try so a
                                // missing entry does not stop the rest. If CustomField has only
                                // one entry, the second and third reads throw
                                // IndexOutOfRangeException and leave CustomField2 and CustomField3
                                // as DBNull.
                                if (item.CustomField != null)
                                {
                                    try
                                    {
                                        if (item.CustomField[taxindex].AnyIntuitObject == null)
                                        { dr["CustomField1"] = string.Empty; }
                                        else
                                        { dr["CustomField1"] = item.CustomField[taxindex].AnyIntuitObject; }
                                        // taxindex only advances after a successful read. If entry
                                        // 0 throws, the next try reads entry 0 again rather than
                                        // moving to entry 1.
                                        taxindex++;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        if (item.CustomField[taxindex].AnyIntuitObject == null)
                                        { dr["CustomField2"] = string.Empty; }
                                        else
                                        { dr["CustomField2"] = item.CustomField[taxindex].AnyIntuitObject; }
                                        taxindex++;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        if (item.CustomField[taxindex].AnyIntuitObject == null)
                                        { dr["CustomField3"] = string.Empty; }
                                        else
                                        { dr["CustomField3"] = item.CustomField[taxindex].AnyIntuitObject; }
                                    }
                                    catch
                                    {

                                    }
                                  
                                }
                                // A null DepartmentRef leaves the column DBNull, while a reference
                                // with a null name writes an empty string. The same two outcomes
                                // apply to CurrencyRef, CustomerRef, CustomerMemo, ClassRef and
                                // SalesTermRef below.
                                if (item.DepartmentRef != null)
                                {
                                    if (item.DepartmentRef.name == null)
                                    { dr["Department"] = string.Empty; }
                                    else { dr["Department"] = item.DepartmentRef.name; }
                                }
                                if (item.CurrencyRef != null)
                                {
                                    if (item.CurrencyRef.name == null)
                                    { dr["CurrencyRef"] = string.Empty; }
                                    else { dr["CurrencyRef"] = item.CurrencyRef.name; }
                                }
                                // ExchangeRate is always written as text, even when it was never
                                // set in the source object.
                                dr["ExchangeRate"] = item.ExchangeRate.ToString();
                                if (item.TxnStatus == null)
                                { dr["TxnStatus"] = string.Empty; }
                                else { dr["TxnStatus"] = item.TxnStatus; }
                                // With TxnTaxDetail null, all three tax columns stay DBNull for
                                // this row.
                                if (item.TxnTaxDetail != null)
                                {
                                    if (item.TxnTaxDetail.TxnTaxCodeRef == null)
                                    { dr["TxnTaxCodeRefName"] = string.Empty; }
                                    else { dr["TxnTaxCodeRefName"] = item.TxnTaxDetail.TxnTaxCodeRef.Value; }
                                    // Unlike the line amount columns, a zero total tax is written
                                    // as 0 rather than an empty string, so it appears as "0" in
                                    // the table.
                                    if (item.TxnTaxDetail.TotalTax == 0)
                                    { dr["TotalTax"] = 0; }
                                    else { dr["TotalTax"] = item.TxnTaxDetail.TotalTax; }

                                    // Only TaxLine[tx], the first tax line, is exported. A
                                    // non-null but empty TaxLine array throws
                                    // IndexOutOfRangeException here, and the outer catch drops the
                                    // whole line row.
                                    if (item.TxnTaxDetail.TaxLine != null)
                                    {
                                        if (item.TxnTaxDetail.TaxLine[tx].Amount == 0)
                                        { dr["TaxLineAmount"] = 0; }
                                        else { dr["TaxLineAmount"] = item.TxnTaxDetail.TaxLine[tx].Amount; }
                                    }
                                }
                                if (item.CustomerRef != null)
                                {
                                    if (item.CustomerRef.name == null)
                                    { dr["CustomerRefName"] = string.Empty; }
                                    else { dr["CustomerRefName"] = item.CustomerRef.name; }
                                }
                                if (item.CustomerMemo != null)
                                {
                                    if (item.CustomerMemo.Value == null)
                                    { dr["CustomerMemo"] = string.Empty; }
                                    else { dr["CustomerMemo"] = item.CustomerMemo.Value; }
                                }
                                // When BillAddr is null, all twelve bill-address columns stay
                                // DBNull. When it is present, each null part becomes an empty
                                // string.
                                if (item.BillAddr != null)
                                {
                                    if (item.BillAddr.Line1 == null)
                                    { dr["BillAddrLine1"] = string.Empty; }
                                    else { dr["BillAddrLine1"] = item.BillAddr.Line1; }
                                    if (item.BillAddr.Line2 == null)
                                    { dr["BillAddrLine2"] = string.Empty; }
                                    else { dr["BillAddrLine2"] = item.BillAddr.Line2; }
                                    if (item.BillAddr.Line3 == null)
                                    { dr["BillAddrLine3"] = string.Empty; }
                                    else { dr["BillAddrLine3"] = item.BillAddr.Line3; }
                                    if (item.BillAddr.City == null)
                                    { dr["BillAddrCity"] = string.Empty; }
                                    else { dr["BillAddrCity"] = item.BillAddr.City; }
                                    if (item.BillAddr.Country == null)
                                    { dr["BillAddrCountry"] = string.Empty; }
                                    else { dr["BillAddrCountry"] = item.BillAddr.Country; }
                                    if (item.BillAddr.CountrySubDivisionCode == null)
                                    { dr["BillAddrSubDivisionCode"] = string.Empty; }
                                    else { dr["BillAddrSubDivisionCode"] = item.BillAddr.CountrySubDivisionCode; }
                                    if (item.BillAddr.PostalCode == null)
                                    { dr["BillAddrPostalCode"] = string.Empty; }
                                    else { dr["BillAddrPostalCode"] = item.BillAddr.PostalCode; }
                                    if (item.BillAddr.Note == null)
                                    { dr["BillAddrNote"] = string.Empty; }
                                    else { dr["BillAddrNote"] = item.BillAddr.Note; }
                                    if (item.BillAddr.Line4 == null)
                                    { dr["BillAddrLine4"] = string.Empty; }
                                    else { dr["BillAddrLine4"] = item.BillAddr.Line4; }
                                    if (item.BillAddr.Line5 == null)
                                    { dr["BillAddrLine5"] = string.Empty; }
                                    else { dr["BillAddrLine5"] = item.BillAddr.Line5; }
                                    if (item.BillAddr.Lat == null)
                                    { dr["BillAddrLat"] = string.Empty; }
                                    else { dr["BillAddrLat"] = item.BillAddr.Lat; }
                                    if (item.BillAddr.Long == null)
                                    { dr["BillAddrLong"] = string.Empty; }
                                    else { dr["BillAddrLong"] = item.BillAddr.Long; }
                                }
                                // Same handling as the bill address: a null ShipAddr leaves every
                                // ship-address column DBNull.
                                if (item.ShipAddr != null)
                                {
                                    if (item.ShipAddr.Line1 == null)
                                    { dr["ShipAddrLine1"] = string.Empty; }
                                    else { dr["ShipAddrLine1"] = item.ShipAddr.Line1; }
                                    if (item.ShipAddr.Line2 == null)
                                    { dr["ShipAddrLine2"] = string.Empty; }
                                    else { dr["ShipAddrLine2"] = item.ShipAddr.Line2; }
                                    if (item.ShipAddr.Line3 == null)
                                    { dr["ShipAddrLine3"] = string.Empty; }
                                    else { dr["ShipAddrLine3"] = item.ShipAddr.Line3; }
                                    if (item.ShipAddr.City == null)
                                    { dr["ShipAddrCity"] = string.Empty; }
                                    else { dr["ShipAddrCity"] = item.ShipAddr.City; }
                                    if (item.ShipAddr.Country == null)
                                    { dr["ShipAddrCountry"] = string.Empty; }
                                    else { dr["ShipAddrCountry"] = item.ShipAddr.Country; }
                                    if (item.ShipAddr.CountrySubDivisionCode == null)
                                    { dr["ShipAddrSubDivisionCode"] = string.Empty; }
                                    else { dr["ShipAddrSubDivisionCode"] = item.ShipAddr.CountrySubDivisionCode; }
                                    if (item.ShipAddr.PostalCode == null)
                                    { dr["ShipAddrPostalCode"] = string.Empty; }
                                    else { dr["ShipAddrPostalCode"] = item.ShipAddr.PostalCode; }
                                    if (item.ShipAddr.Note == null)
                                    { dr["ShipAddrNote"] = string.Empty; }
                                    else { dr["ShipAddrNote"] = item.ShipAddr.Note; }
                                    if (item.ShipAddr.Line4 == null)
                                    { dr["ShipAddrLine4"] = string.Empty; }
                                    else { dr["ShipAddrLine4"] = item.ShipAddr.Line4; }
                                    if (item.ShipAddr.Line5 == null)
                                    { dr["ShipAddrLine5"] = string.Empty; }
                                    else { dr["ShipAddrLine5"] = item.ShipAddr.Line5; }
                                    if (item.ShipAddr.Lat == null)
                                    { dr["ShipAddrLat"] = string.Empty; }
                                    else { dr["ShipAddrLat"] = item.ShipAddr.Lat; }
                                    if (item.ShipAddr.Long == null)
                                    { dr["ShipAddrLong"] = string.Empty; }
                                    else { dr["ShipAddrLong"] = item.ShipAddr.Long; }
                                }
                                if (item.ClassRef != null)
                                {
                                    if (item.ClassRef.name == null)
                                    { dr["ClassRef"] = string.Empty; }
                                    else { dr["ClassRef"] = item.ClassRef.name; }
                                }
                                if (item.SalesTermRef != null)
                                {
                                    if (item.SalesTermRef.name == null)
                                    { dr["SalesTermRef"] = string.Empty; }
                                    else { dr["SalesTermRef"] = item.SalesTermRef.name; }
                                }
                                // ShipDate is copied without a presence check, so the column holds
                                // the text of whatever value the object carries.
                                dr["ShipDate"] = item.ShipDate;
                                if (item.TrackingNum == null)
                                { dr["TrackingNum"] = string.Empty; }
                                else { dr["TrackingNum"] = item.TrackingNum; }
                                // PrintStatus and EmailStatus are copied directly, and the string
                                // column stores their text form.
                                dr["PrintStatus"] = item.PrintStatus;

                                dr["EmailStatus"] = item.EmailStatus;
                                // When BillEmail is present, only its Address is exported.
                                if (item.BillEmail == null)
                                { dr["BillEmail"] = string.Empty; }
                                else { dr["BillEmail"] = item.BillEmail.Address; }
                                // RemainingCredit is written as text for every exported line, not
                                // once per memo.
                                dr["RemainingCredit"] = item.RemainingCredit;
                                if (item.PaymentMethodRef == null)
                                { dr["PaymentMethodRef"] = string.Empty; }
                                else { dr["PaymentMethodRef"] = item.PaymentMethodRef.name; }
                                if (item.DepositToAccountRef == null)
                                { dr["DepositToAccountRef"] = string.Empty; }
                                else { dr["DepositToAccountRef"] = item.DepositToAccountRef.name; }
                                // Booleans become "True" or "False" text in these string columns.
                                dr["ApplyTaxAfterDiscount"] = item.ApplyTaxAfterDiscount;
                                dr["GlobalTaxCalculation"] = item.GlobalTaxCalculation;
                                
                                

                                
                                // Like subTotalLine above, these fresh instances are never filled
                                // with data. Their ToString text is the key each branch below
                                // compares against.
                                SalesItemLineDetail salesItem = new SalesItemLineDetail();
                                DiscountLineDetail discountDetail = new DiscountLineDetail();
                                GroupLineDetail groupItem = new GroupLineDetail();
                                DescriptionLineDetail description = new DescriptionLineDetail();
                                
                                // Reassigning the key to another fresh instance keeps the same
                                // comparison text for the subtotal branch below.
                                subTotalLine = new SubTotalLineDetail();
                                
                                // indexline advances when a sales line starts or another branch below
                                // handles a line. So count1 starts equal to i only while every earlier
                                // line of this memo was handled. After a subtotal line, an unrecognised
                                // line or a line other than a sales line that threw, count1 starts
                                // behind i. Example: lines sales, subtotal, discount give i = 2 with
                                // count1 = 1. The branch tests and the reads inside the branches use
                                // Line[i].
                                count1 = indexline;
                                // Every branch test reads Line[i], never Line[count1], so the
                                // first pass either matches a branch and breaks or matches none.
                                // When none match, each later pass repeats the same failing tests
                                // until count1 reaches Line.Length, and no row is added. count1
                                // only feeds the new indexline value.
                                for (; count1 < item.Line.Length; count1++)
                                {
                                    // This is the only place Id and SyncToken are written. They
                                    // are rewritten on every pass of the loop.
                                    if(item.Id == null)
                                    { dr["Id"] = string.Empty; }
                                    else { dr["Id"] = item.Id; }
                                    if (item.SyncToken == null)
                                    { dr["SyncToken"] = string.Empty; }
                                    else { dr["SyncToken"] = item.SyncToken; }

                                    // Sales line branch: it fills the shared line columns and the
                                    // LineSales columns, then adds this row.
                                    if (item.Line[i].AnyIntuitObject.ToString() == salesItem.ToString())
                                    {
                                        // indexline moves forward before the cast below. A sales
                                        // line that later throws still advances it, unlike the
                                        // other branches, which advance it after their reads.
                                        indexline = count1 + 1;
                                        if(item.Line[i].DetailType.ToString()==null)
                                        { dr["LineDetailType"] = string.Empty; }
                                        else { dr["LineDetailType"] = item.Line[i].DetailType; }
                                        if (item.Line[i].Description == null)
                                        { dr["LineDescription"] = string.Empty; }
                                        else { dr["LineDescription"] = item.Line[i].Description; }
                                        // A zero line amount is exported as an empty string.
                                        // Amount 0 gives "" while 12.50 gives "12.50". The same
                                        // zero-to-empty rule applies to the markup percent,
                                        // tax-inclusive amount and discount columns below.
                                        if (item.Line[i].Amount == 0)
                                        { dr["LineAmount"] = string.Empty; }
                                        else { dr["LineAmount"] = item.Line[i].Amount; }
                                        Line templine1 = new Line();
                                        templine1.AnyIntuitObject = item.Line[i].AnyIntuitObject;
                                        SalesItemLineDetail tempsalesItem = new SalesItemLineDetail();
                                        // This cast throws InvalidCastException when Line[i]
                                        // does not hold a SalesItemLineDetail; the outer catch
                                        // then drops the line.
                                        tempsalesItem = (SalesItemLineDetail)templine1.AnyIntuitObject;
                                        // With ItemRef null, LineSalesItemName stays DBNull. The
                                        // ClassRef check below works the same way.
                                        if (tempsalesItem.ItemRef != null)
                                        {
                                            if (tempsalesItem.ItemRef.name == null)
                                            { dr["LineSalesItemName"] = string.Empty; }
                                            else { dr["LineSalesItemName"] = tempsalesItem.ItemRef.name; }
                                        }
                                        if (tempsalesItem.ClassRef != null)
                                        {
                                            if (tempsalesItem.ClassRef.name == null)
                                            { dr["LineSalesItemClass"] = string.Empty; }
                                            else { dr["LineSalesItemClass"] = tempsalesItem.ClassRef.name; }
                                        }
                                        // The unit price comes from the sales detail's own
                                        // AnyIntuitObject. If that is null, the
                                        // NullReferenceException is caught here, the column stays
                                        // DBNull, and the rest of the row is still filled.
                                        try
                                        {
                                            if (tempsalesItem.AnyIntuitObject.ToString() == null)
                                            { dr["LineSalesItemUnitPrice"] = string.Empty; }
                                            else { dr["LineSalesItemUnitPrice"] = tempsalesItem.AnyIntuitObject.ToString(); }
                                        }
                                        catch
                                        {
                                        


                                        }
                                        // With MarkupInfo null, all three markup columns stay
                                        // DBNull.
                                        if (tempsalesItem.MarkupInfo != null)
                                        {
                                            if (tempsalesItem.MarkupInfo.Percent == 0)
                                            { dr["LineSalesMarkupInfoPerc"] = string.Empty; }
                                            else { dr["LineSalesMarkupInfoPerc"] = tempsalesItem.MarkupInfo.Percent; }
                                            // PriceLevelRef is assigned as the reference object
                                            // itself, not its name or Value. The column holds that
                                            // object's string conversion.
                                            if (tempsalesItem.MarkupInfo.PriceLevelRef == null)
                                            { dr["LineSalesMarkupInfoPriceLvlRef"] = string.Empty; }
                                            else { dr["LineSalesMarkupInfoPriceLvlRef"] = tempsalesItem.MarkupInfo.PriceLevelRef; }
                                            // A null MarkUpIncomeAccountRef is written as an empty
                                            // string.
                                            if (tempsalesItem.MarkupInfo.MarkUpIncomeAccountRef == null || tempsalesItem.MarkupInfo.MarkUpIncomeAccountRef.name == null)
                                            { dr["LineSalesMarkupAccRefName"] = string.Empty; }
                                            else { dr["LineSalesMarkupAccRefName"] = tempsalesItem.MarkupInfo.MarkUpIncomeAccountRef.name; }
                                        }
                                        // Quantity is written through ToString, so a zero quantity
                                        // appears as "0" here. Group child lines write an empty
                                        // string for zero instead.
                                        if (tempsalesItem.Qty.ToString() == null)
                                        { dr["LineSalesItemQty"] = string.Empty; }
                                        else { dr["LineSalesItemQty"] = tempsalesItem.Qty.ToString(); }
                                        if (tempsalesItem.ItemAccountRef != null)
                                        {
                                            if (tempsalesItem.ItemAccountRef.name == null)
                                            { dr["LineSalesItemAccountRef"] = string.Empty; }
                                            else { dr["LineSalesItemAccountRef"] = tempsalesItem.ItemAccountRef.name; }
                                        }
                                        if (tempsalesItem.TaxCodeRef != null)
                                        {
                                            // Sales lines and group children export
                                            // TaxCodeRef.Value, while description lines export
                                            // TaxCodeRef.name into the same column.
                                            if (tempsalesItem.TaxCodeRef.Value == null)
                                            { dr["LineSalesItemTaxCodeRef"] = string.Empty; }
                                            else { dr["LineSalesItemTaxCodeRef"] = tempsalesItem.TaxCodeRef.Value; }
                                        }
                                        if (tempsalesItem.TaxClassificationRef != null)
                                        {
                                            if (tempsalesItem.TaxClassificationRef.name == null)
                                            { dr["LineSalesItemTaxClassificationRef"] = string.Empty; }
                                            else { dr["LineSalesItemTaxClassificationRef"] = tempsalesItem.TaxClassificationRef.name; }
                                        }
                                        // ServiceDate is exported only when ServiceDateSpecified
                                        // is true. Otherwise the column gets an empty string, even
                                        // though the date field may still hold a default value.
                                        if (tempsalesItem.ServiceDateSpecified == false)
                                        { dr["LineSalesItemServiceDate"] = string.Empty; }
                                        else { dr["LineSalesItemServiceDate"] = tempsalesItem.ServiceDate; }
                                        // Zero tax-inclusive amount, discount rate and discount
                                        // amount each become an empty string rather than "0".
                                        if (tempsalesItem.TaxInclusiveAmt == 0)
                                        { dr["LineSalesItemTaxInclusiveAmt"] = string.Empty; }
                                        else { dr["LineSalesItemTaxInclusiveAmt"] = tempsalesItem.TaxInclusiveAmt; }
                                        if (tempsalesItem.DiscountRate == 0)
                                        { dr["LineSalesItemDiscountRate"] = string.Empty; }
                                        else { dr["LineSalesItemDiscountRate"] = tempsalesItem.DiscountRate; }
                                        if (tempsalesItem.DiscountAmt == 0)
                                        { dr["LineSalesItemDiscountAmt"] = string.Empty; }
                                        else { dr["LineSalesItemDiscountAmt"] = tempsalesItem.DiscountAmt; }

                                        // The row itself is added, and break ends the inner loop,
                                        // so each sales line yields exactly one row.
                                        dtCreditMemoCloumns.Rows.Add(dr);
                                        break;

                                    }
                                    else if (item.Line[i].AnyIntuitObject.ToString() == groupItem.ToString())
                                    {
                                        // Group line branch: the group's own row is never added.
                                        // Its header and line values instead seed one added row
                                        // per child line.
                                        if (item.Line[i].DetailType.ToString() == null)
                                        { dr["LineDetailType"] = string.Empty; }
                                        else { dr["LineDetailType"] = item.Line[i].DetailType; }
                                        if (item.Line[i].Description == null)
                                        { dr["LineDescription"] = string.Empty; }
                                        else { dr["LineDescription"] = item.Line[i].Description; }
                                        // LineAmount, like the other line fields in this branch,
                                        // comes from Line[i].
                                        if (item.Line[i].Amount == 0)
                                        { dr["LineAmount"] = string.Empty; }
                                        else { dr["LineAmount"] = item.Line[i].Amount; }
                                        Line templine1 = new Line();
                                        templine1.AnyIntuitObject = item.Line[i].AnyIntuitObject;
                                        GroupLineDetail tempgroupItem = new GroupLineDetail();
                                        // GroupItemRef is dereferenced without a null check. A
                                        // group with no GroupItemRef throws at the next line and
                                        // yields no rows.
                                        tempgroupItem = (GroupLineDetail)templine1.AnyIntuitObject;
                                        if (tempgroupItem.GroupItemRef.name == null)
                                        { dr["LineGroupItemRefName"] = string.Empty; }
                                        else { dr["LineGroupItemRefName"] = tempgroupItem.GroupItemRef.name; }
                                        if (tempgroupItem.Quantity == 0)
                                        { dr["LineGroupQuantity"] = string.Empty; }
                                        else { dr["LineGroupQuantity"] = tempgroupItem.Quantity; }
                                        // Every child line adds a row, and dr is reused across
                                        // children. A child that skips a column because its
                                        // reference is null keeps the previous child's value
                                        // there. A null child array throws, and an empty one adds
                                        // no rows.
                                        foreach (Line childline in tempgroupItem.Line)
                                        {
                                            SalesItemLineDetail childsalesItem = new SalesItemLineDetail();
                                            // A child whose detail is not a SalesItemLineDetail
                                            // throws here. Rows from earlier children remain,
                                            // later children are lost, and indexline is not
                                            // advanced for the group.
                                            childsalesItem = (SalesItemLineDetail)childline.AnyIntuitObject;
                                            if (childsalesItem.ItemRef != null)
                                            {
                                                if (childsalesItem.ItemRef.name == null)
                                                { dr["LineSalesItemName"] = string.Empty; }
                                                else { dr["LineSalesItemName"] = childsalesItem.ItemRef.name; }
                                            }
                                            if (childsalesItem.ClassRef != null)
                                            {
                                                if (childsalesItem.ClassRef.name == null)
                                                { dr["LineSalesItemClass"] = string.Empty; }
                                                else { dr["LineSalesItemClass"] = childsalesItem.ClassRef.name; }
                                            }
                                            try
                                            {
                                                // As in the sales branch, a null child
                                                // AnyIntuitObject is caught here and leaves the unit
                                                // price unchanged from the previous child.
                                                if (childsalesItem.AnyIntuitObject.ToString() == null)
                                                { dr["LineSalesItemUnitPrice"] = string.Empty; }
                                                else { dr["LineSalesItemUnitPrice"] = childsalesItem.AnyIntuitObject.ToString(); }
                                            }
                                            catch
                                            {
                                               

                                            }
                                            if (childsalesItem.MarkupInfo != null)
                                            {
                                                if (childsalesItem.MarkupInfo.Percent == 0)
                                                { dr["LineSalesMarkupInfoPerc"] = string.Empty; }
                                                else { dr["LineSalesMarkupInfoPerc"] = childsalesItem.MarkupInfo.Percent; }
                                                if (childsalesItem.MarkupInfo.PriceLevelRef == null)
                                                { dr["LineSalesMarkupInfoPriceLvlRef"] = string.Empty; }
                                                else { dr["LineSalesMarkupInfoPriceLvlRef"] = childsalesItem.MarkupInfo.PriceLevelRef; }
                                                if (childsalesItem.MarkupInfo.MarkUpIncomeAccountRef == null || childsalesItem.MarkupInfo.MarkUpIncomeAccountRef.name == null)
                                                { dr["LineSalesMarkupAccRefName"] = string.Empty; }
                                                else { dr["LineSalesMarkupAccRefName"] = childsalesItem.MarkupInfo.MarkUpIncomeAccountRef.name; }
                                            }
                                            // Unlike the sales branch, a zero child quantity is
                                            // written as an empty string rather than "0".
                                            if (childsalesItem.Qty == 0)
                                            { dr["LineSalesItemQty"] = string.Empty; }
                                            else { dr["LineSalesItemQty"] = childsalesItem.Qty; }
                                            if (childsalesItem.ItemAccountRef != null)
                                            {
                                                if (childsalesItem.ItemAccountRef.name == null)
                                                { dr["LineSalesItemAccountRef"] = string.Empty; }
                                                else { dr["LineSalesItemAccountRef"] = childsalesItem.ItemAccountRef.name; }
                                            }
                                            if (childsalesItem.TaxCodeRef != null)
                                            {
                                                if (childsalesItem.TaxCodeRef.Value == null)
                                                { dr["LineSalesItemTaxCodeRef"] = string.Empty; }
                                                else { dr["LineSalesItemTaxCodeRef"] = childsalesItem.TaxCodeRef.Value; }
                                            }
                                            if (childsalesItem.TaxClassificationRef != null)
                                            {
                                                if (childsalesItem.TaxClassificationRef.name == null)
                                                { dr["LineSalesItemTaxClassificationRef"] = string.Empty; }
                                                else { dr["LineSalesItemTaxClassificationRef"] = childsalesItem.TaxClassificationRef.name; }
                                            }
                                            if (childsalesItem.ServiceDateSpecified == false)
                                            { dr["LineSalesItemServiceDate"] = string.Empty; }
                                            else { dr["LineSalesItemServiceDate"] = childsalesItem.ServiceDate; }
                                            if (childsalesItem.TaxInclusiveAmt == 0)
                                            { dr["LineSalesItemTaxInclusiveAmt"] = string.Empty; }
                                            else { dr["LineSalesItemTaxInclusiveAmt"] = childsalesItem.TaxInclusiveAmt; }
                                            if (childsalesItem.DiscountRate == 0)
                                            { dr["LineSalesItemDiscountRate"] = string.Empty; }
                                            else { dr["LineSalesItemDiscountRate"] = childsalesItem.DiscountRate; }
                                            if (childsalesItem.DiscountAmt == 0)
                                            { dr["LineSalesItemDiscountAmt"] = string.Empty; }
                                            else { dr["LineSalesItemDiscountAmt"] = childsalesItem.DiscountAmt; }

                                            // Rows.Add with an object array creates a new row
                                            // holding a copy of dr's current values. This lets dr
                                            // be overwritten for the next child without changing
                                            // rows already added.
                                            dtCreditMemoCloumns.Rows.Add(dr.ItemArray);
                                        }
                                        // indexline is set only after all children were added
                                        // successfully.
                                        indexline = count1 + 1;
                                       
                                        break;
                                    }
                                    else if (item.Line[i].AnyIntuitObject.ToString() == description.ToString())
                                    {
                                        
                                        // Description line branch: besides the shared line
                                        // columns, it fills only the service date and tax code
                                        // columns.
                                        if (item.Line[i].DetailType.ToString() == null)
                                        { dr["LineDetailType"] = string.Empty; }
                                        else { dr["LineDetailType"] = item.Line[i].DetailType; }
                                        if (item.Line[i].Description == null)
                                        { dr["LineDescription"] = string.Empty; }
                                        else { dr["LineDescription"] = item.Line[i].Description; }
                                        if (item.Line[i].Amount == 0)
                                        { dr["LineAmount"] = string.Empty; }
                                        else { dr["LineAmount"] = item.Line[i].Amount; }
                                        Line templine1 = new Line();
                                        templine1.AnyIntuitObject = item.Line[i].AnyIntuitObject;
                                        DescriptionLineDetail tempdescription = new DescriptionLineDetail();
                                        tempdescription = (DescriptionLineDetail)templine1.AnyIntuitObject;
                                        // Only the Date part of ServiceDate is exported, so the
                                        // time of day is dropped, whereas the sales branch exports
                                        // the full value.
                                        if (tempdescription.ServiceDateSpecified == false)
                                        { dr["LineSalesItemServiceDate"] = string.Empty; }
                                        else { dr["LineSalesItemServiceDate"] = tempdescription.ServiceDate.Date; }
                                        if (tempdescription.TaxCodeRef != null)
                                        {
                                            if (tempdescription.TaxCodeRef.name == null)
                                            { dr["LineSalesItemTaxCodeRef"] = string.Empty; }
                                            else { dr["LineSalesItemTaxCodeRef"] = tempdescription.TaxCodeRef.name; }
                                        }

                                        // indexline is advanced before Rows.Add. Nothing between
                                        // the two lines can throw from the detail data.
                                        indexline = count1 + 1;
                                      
                                        dtCreditMemoCloumns.Rows.Add(dr);
                                        break;
                                    }
                                   
                                    else if (item.Line[i].AnyIntuitObject.ToString() == discountDetail.ToString())
                                    {
                                        // Discount line branch: it fills the shared line columns
                                        // plus the four LineDiscount columns.
                                        if (item.Line[i].DetailType.ToString() == null)
                                        { dr["LineDetailType"] = string.Empty; }
                                        else { dr["LineDetailType"] = item.Line[i].DetailType; }
                                        if (item.Line[i].Description == null)
                                        { dr["LineDescription"] = string.Empty; }
                                        else { dr["LineDescription"] = item.Line[i].Description; }
                                        if (item.Line[i].Amount == 0)
                                        { dr["LineAmount"] = string.Empty; }
                                        else { dr["LineAmount"] = item.Line[i].Amount; }
                                        Line templine1 = new Line();
                                        templine1.AnyIntuitObject = item.Line[i].AnyIntuitObject;
                                        DiscountLineDetail tempdiscountDetail = null;
                                        tempdiscountDetail = (DiscountLineDetail)templine1.AnyIntuitObject;
                                        // PercentBased false becomes an empty string and true
                                        // becomes "True", so the column never holds "False".
                                        if (tempdiscountDetail.PercentBased == false)
                                        { dr["LineDiscountPercentBased"] = string.Empty; }
                                        else { dr["LineDiscountPercentBased"] = tempdiscountDetail.PercentBased; }
                                        // A zero DiscountPercent is written as an empty string.
                                        if (tempdiscountDetail.DiscountPercent == 0)
                                        { dr["LineDiscountPercent"] = string.Empty; }
                                        else { dr["LineDiscountPercent"] = tempdiscountDetail.DiscountPercent; }
                                        // A null DiscountAccountRef writes an empty string. A
                                        // present reference writes its name, which is not checked
                                        // for null.
                                        if (tempdiscountDetail.DiscountAccountRef == null)
                                        { dr["LineDiscountAccountRefName"] = string.Empty; }
                                        else { dr["LineDiscountAccountRefName"] = tempdiscountDetail.DiscountAccountRef.name; }
                                        if (tempdiscountDetail.DiscountRef == null)
                                        { dr["LineDiscountRefName"] = string.Empty; }
                                        else { dr["LineDiscountRefName"] = tempdiscountDetail.DiscountRef.name; }

                                        // indexline advances only after all discount fields were
                                        // read, so a throw above leaves it unchanged.
                                        indexline = count1 + 1;
                                        dtCreditMemoCloumns.Rows.Add(dr);
                                        break;
                                        
                                    }
                                    else if (item.Line[i].AnyIntuitObject.ToString() == subTotalLine.ToString())
                                    {
                                        // Subtotal branch: it writes the shared line columns, and
                                        // the ItemRef name into LineSalesItemName, then adds the
                                        // row.
                                        if (item.Line[i].DetailType.ToString() == null)
                                        { dr["LineDetailType"] = string.Empty; }
                                        else { dr["LineDetailType"] = item.Line[i].DetailType; }
                                        if (item.Line[i].Description == null)
                                        { dr["LineDescription"] = string.Empty; }
                                        else { dr["LineDescription"] = item.Line[i].Description; }
                                        if (item.Line[i].Amount == 0)
                                        { dr["LineAmount"] = string.Empty; }
                                        else { dr["LineAmount"] = item.Line[i].Amount; }
                                        Line templine1 = new Line();
                                        templine1.AnyIntuitObject = item.Line[i].AnyIntuitObject;
                                        SubTotalLineDetail tempsubtotal = new SubTotalLineDetail();
                                        tempsubtotal = (SubTotalLineDetail)templine1.AnyIntuitObject;
                                        if (tempsubtotal.ItemRef != null)
                                        {
                                            if (tempsubtotal.ItemRef.name == null)
                                            { dr["LineSalesItemName"] = string.Empty; }
                                            else { dr["LineSalesItemName"] = tempsubtotal.ItemRef.name; }
                                        }
                                        indexline = count1 + 1;
                                        dtCreditMemoCloumns.Rows.Add(dr);
                                        break;
                                        
                                    }

                                }

                            }
                        }
                        catch
                        {
                        }



                    }
                }

            }
            // The table name is set only after all rows are built. An empty input still returns a
            // table named CreditMemo.
            dtCreditMemoCloumns.TableName = "CreditMemo";
            // Rows appear in memo order, then line order within each memo, with a group's child
            // rows kept next to each other.
            return dtCreditMemoCloumns;
        }
    }
}
