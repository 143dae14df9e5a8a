/*
 * Turns a collection of Intuit.Ipp.Data Deposit objects into one flat DataTable named "Deposit",
 * with one row for each deposit line whose detail object has the same ToString text as a
 * DepositLineDetail. Every row of a deposit repeats that deposit's header data beside the fields
 * of its own line: ids, times, department, custom fields, cash back, first tax line, target
 * account and totals. The index k1 carries the search position across the outer loop, so each
 * matching line is emitted once and in order. Any exception while a row is being filled is
 * swallowed, and that row is not added.
 */
using Intuit.Ipp.Data;
using System.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {

        //for deposits
        // deposit
        public DataTable CreateOnlineDepositDataTable(System.Collections.ObjectModel.ReadOnlyCollection<Deposit> DepositData)
        {
            // A new table is built on each call. Columns are added by name only, so each one
            // defaults to the string type.
            DataTable dtDepositDataTable = new DataTable();
            dtDepositDataTable.AcceptChanges();
            dtDepositDataTable.Columns.Add("Id");
            dtDepositDataTable.Columns.Add("SyncToken");
            dtDepositDataTable.Columns.Add("CreateTime");
            dtDepositDataTable.Columns.Add("LastUpdatedTime");
            dtDepositDataTable.Columns.Add("TxnDate");
            dtDepositDataTable.Columns.Add("Department");
            dtDepositDataTable.Columns.Add("GlobalTaxCalculation");
            dtDepositDataTable.Columns.Add("PrivateNote");
            dtDepositDataTable.Columns.Add("TxnStatus");
            //line details
            dtDepositDataTable.Columns.Add("LineDescription");
            dtDepositDataTable.Columns.Add("LineAmount");
            dtDepositDataTable.Columns.Add("LineDetailType");
            dtDepositDataTable.Columns.Add("LineLinkedTxnId");
            dtDepositDataTable.Columns.Add("LineLinkedTxnType");
            //DepositLineDetail
            dtDepositDataTable.Columns.Add("LineDepositDetailEntity");
            dtDepositDataTable.Columns.Add("LineDepositDetailClassRef");
            dtDepositDataTable.Columns.Add("LineDepositDetailAccountRef");
            dtDepositDataTable.Columns.Add("LineDepositDetailPaymentMethodRef");
            dtDepositDataTable.Columns.Add("LineDepositDetailCheckNum");
            dtDepositDataTable.Columns.Add("LineDepositDetailTxnType");
            dtDepositDataTable.Columns.Add("LineDepositDetailTaxCodeRef");
            dtDepositDataTable.Columns.Add("LineDepositDetailTaxApplicableOn");
            // These three columns take entries 0, 1 and 2 of deposit.CustomField, whatever those
            // entries hold.
            dtDepositDataTable.Columns.Add("CustomField1");
            dtDepositDataTable.Columns.Add("CustomField2");
            dtDepositDataTable.Columns.Add("CustomField3");
            // cashback summary
            dtDepositDataTable.Columns.Add("CashBackAccount");
            dtDepositDataTable.Columns.Add("CashBackAmount");
            dtDepositDataTable.Columns.Add("CashBackMemo");
            //Transactiontax details
            dtDepositDataTable.Columns.Add("TxnTaxCodeRefName");
            dtDepositDataTable.Columns.Add("TotalTax");
            dtDepositDataTable.Columns.Add("TaxLineAmount");
            dtDepositDataTable.Columns.Add("TaxLineDetailTypes");
            // to account ref
            dtDepositDataTable.Columns.Add("DepositToAccountRef");
            dtDepositDataTable.Columns.Add("TxnSource");
            dtDepositDataTable.Columns.Add("TotalAmt");
            dtDepositDataTable.Columns.Add("HomeTotalAmt");

            // A deposit whose Line array is null produces no rows. An empty input returns a table
            // that still has every column and the table name.
            foreach (Deposit deposit in DepositData)
            {
                // k1 is the index of the first line not yet emitted for this deposit. k6 never
                // changes from 0, so only TaxLine[0] fills the tax-line columns.
                int k1 = 0;
                int k6 = 0;

                if (deposit.Line != null)
                {
                    for (int k = 0; k <= deposit.Line.Length; k++)
                    {
                        // k2, k3 and k4 restart on every pass. As a result, every row reads the
                        // first linked transaction of its line and the same custom fields of the
                        // deposit.
                        int k4 = 0;
                        int k2 = 0;
                        int k3 = 0;
                        // A row is created on each pass but only added to the table once the
                        // search finds a line, so passes that fail or find nothing leave no row.
                        DataRow dr = dtDepositDataTable.NewRow();
                        // One try covers the whole row, including header fields such as MetaData,
                        // which is read without a null check. A failure among the header fields
                        // happens before k1 advances, so every pass fails the same way and the
                        // deposit contributes no rows.
                        try
                        {
                            if (deposit.Id == null)
                                dr["Id"] = string.Empty;
                            else
                                dr["Id"] = deposit.Id;
                            if (deposit.SyncToken == null)
                                dr["SyncToken"] = string.Empty;
                            else
                                dr["SyncToken"] = deposit.SyncToken;
                            var temp_CreateTime = deposit.MetaData.CreateTime;
                            dr["CreateTime"] = deposit.MetaData.CreateTime;
                            var temp_LastUpdatedTime = deposit.MetaData.LastUpdatedTime;
                            dr["LastUpdatedTime"] = deposit.MetaData.LastUpdatedTime;
                            var temp_TxnDate = deposit.TxnDate;
                            dr["TxnDate"] = deposit.TxnDate;
                            if (deposit.TxnSource == null)
                                dr["TxnSource"] = string.Empty;
                            else
                                dr["TxnSource"] = deposit.TxnSource;
                            // Both branches store the same amount, so a zero total is written as
                            // 0, unlike LineAmount and CashBackAmount.
                            if (deposit.TotalAmt == 0)
                                dr["TotalAmt"] = 0;
                            else
                                dr["TotalAmt"] = deposit.TotalAmt;
                            if (deposit.HomeTotalAmt == 0)
                                dr["HomeTotalAmt"] = 0;
                            else
                                dr["HomeTotalAmt"] = deposit.HomeTotalAmt;
                            // department
                            if (deposit.DepartmentRef != null)
                            {
                                // Without a DepartmentRef, the Department column is left unset and
                                // reads as DBNull rather than an empty string.
                                if (deposit.DepartmentRef.name == null)
                                    dr["Department"] = string.Empty;
                                else
                                    dr["Department"] = deposit.DepartmentRef.name;
                            }
                            // custom fields
                            if (deposit.CustomField != null)
                            {
                                // The custom fields are read at indexes 0, 1 and 2 through k3,
                                // each in its own try, so a short array only leaves later columns
                                // unset. k3 moves on only after a successful read. With one custom
                                // field, k3 stops at 1, both later reads of index 1 throw and are
                                // ignored, and CustomField2 and CustomField3 stay unset.
                                try
                                {
                                    if (deposit.CustomField[k3].AnyIntuitObject == null)
                                        dr["CustomField1"] = string.Empty;
                                    else
                                        dr["CustomField1"] = deposit.CustomField[k3].AnyIntuitObject;
                                    k3++;
                                }
                                catch { }
                                try
                                {
                                    if (deposit.CustomField[k3].AnyIntuitObject == null)
                                        dr["CustomField2"] = string.Empty;
                                    else
                                        dr["CustomField2"] = deposit.CustomField[k3].AnyIntuitObject;
                                    k3++;
                                }
                                catch { }
                                try
                                {
                                    if (deposit.CustomField[k3].AnyIntuitObject == null)
                                        dr["CustomField3"] = string.Empty;
                                    else
                                        dr["CustomField3"] = deposit.CustomField[k3].AnyIntuitObject;
                                }
                                catch { }
                            }
                            var temp_GlobalTaxCalculation = deposit.GlobalTaxCalculation;
                            dr["GlobalTaxCalculation"] = deposit.GlobalTaxCalculation;
                            if (deposit.PrivateNote == null)
                                dr["PrivateNote"] = string.Empty;
                            else
                                dr["PrivateNote"] = deposit.PrivateNote;
                            if (deposit.TxnStatus == null)
                                dr["TxnStatus"] = string.Empty;
                            else
                                dr["TxnStatus"] = deposit.TxnStatus;
                            if (deposit.CashBack != null)
                            {
                                // AccountRef is read without a check, so a CashBack that has no
                                // AccountRef throws, and the outer catch drops the row.
                                if (deposit.CashBack.AccountRef.name == null)
                                    dr["CashBackAccount"] = string.Empty;
                                else
                                    dr["CashBackAccount"] = deposit.CashBack.AccountRef.name;
                                // A zero cash-back amount is written as an empty string rather
                                // than 0.
                                if (deposit.CashBack.Amount == 0)
                                    dr["CashBackAmount"] = string.Empty;
                                else
                                    dr["CashBackAmount"] = deposit.CashBack.Amount;
                                if (deposit.CashBack.Memo == null)
                                    dr["CashBackMemo"] = string.Empty;
                                else
                                    dr["CashBackMemo"] = deposit.CashBack.Memo;
                            }
                            if (deposit.TxnTaxDetail != null)
                            {
                                // This column takes the reference's Value, while most other
                                // reference columns here take name.
                                if (deposit.TxnTaxDetail.TxnTaxCodeRef == null)
                                    dr["TxnTaxCodeRefName"] = string.Empty;
                                else
                                    dr["TxnTaxCodeRefName"] = deposit.TxnTaxDetail.TxnTaxCodeRef.Value;
                                if (deposit.TxnTaxDetail.TotalTax == 0)
                                    dr["TotalTax"] = 0;
                                else
                                    dr["TotalTax"] = deposit.TxnTaxDetail.TotalTax;
                                if (deposit.TxnTaxDetail.TaxLine != null)
                                {
                                    // Only TaxLine[0] is read. An empty TaxLine array throws here,
                                    // and the outer catch drops the row.
                                    if (deposit.TxnTaxDetail.TaxLine[k6].Amount == 0)
                                        dr["TaxLineAmount"] = 0;
                                    else
                                        dr["TaxLineAmount"] = deposit.TxnTaxDetail.TaxLine[k6].Amount;
                                    var temp_DetailType = deposit.TxnTaxDetail.TaxLine[k6].DetailType;
                                    dr["TaxLineDetailTypes"] = deposit.TxnTaxDetail.TaxLine[k6].DetailType;
                                }
                            }
                            // A null DepositToAccountRef leaves its column unset, holding DBNull.
                            if (deposit.DepositToAccountRef != null)
                            {
                                if (deposit.DepositToAccountRef.name == null)
                                    dr["DepositToAccountRef"] = string.Empty;
                                else
                                    dr["DepositToAccountRef"] = deposit.DepositToAccountRef.name;
                            }
                            LinkedTxn line_LinkedTxn = new LinkedTxn();
                            // detail2 is a fresh DepositLineDetail whose ToString text serves as
                            // the pattern that each line's detail object is compared against.
                            DepositLineDetail detail2 = new DepositLineDetail();
                            // Line Puts
                            k4 = k1;
                            // Searches forward from k1 for the next line to emit. If none remains,
                            // the loop ends without adding the row, and this is how the surplus
                            // outer passes finish.
                            for (; k4 < deposit.Line.Length; k4++)
                            {
                                // Lines are matched by comparing the ToString() text of their
                                // detail object with that of a new DepositLineDetail. Lines with
                                // other detail text or a null AnyIntuitObject are passed over
                                // without a row.
                                if (deposit.Line[k4].AnyIntuitObject != null && deposit.Line[k4].AnyIntuitObject.ToString() == detail2.ToString())
                                {
                                    // A zero line amount is written as an empty string.
                                    if (deposit.Line[k4].Amount == 0)
                                        dr["LineAmount"] = string.Empty;
                                    else
                                        dr["LineAmount"] = deposit.Line[k4].Amount;
                                    var temp_LineDetailType = deposit.Line[k4].DetailType;
                                    dr["LineDetailType"] = deposit.Line[k4].DetailType;
                                    if (deposit.Line[k4].Description == null)
                                        dr["LineDescription"] = string.Empty;
                                    else
                                        dr["LineDescription"] = deposit.Line[k4].Description;
                                    Line line_temp = new Line();
                                    line_temp.AnyIntuitObject = deposit.Line[k4].AnyIntuitObject;
                                    DepositLineDetail detail = new DepositLineDetail();
                                    // The cast depends on the ToString match above having selected
                                    // a DepositLineDetail. If the text matched but the type
                                    // differed, the cast would throw and the outer catch would
                                    // drop the row.
                                    detail = (DepositLineDetail)line_temp.AnyIntuitObject;
                                    // A null Entity leaves its column unset, while the null
                                    // references checked below write an empty string instead.
                                    if (detail.Entity != null)
                                    {
                                        if (detail.Entity.name == null)
                                            dr["LineDepositDetailEntity"] = string.Empty;
                                        else
                                            dr["LineDepositDetailEntity"] = detail.Entity.name;
                                    }
                                    // ClassRef, AccountRef and PaymentMethodRef export their name,
                                    // while TaxCodeRef below exports its Value.
                                    if (detail.ClassRef == null)
                                        dr["LineDepositDetailClassRef"] = string.Empty;
                                    else
                                        dr["LineDepositDetailClassRef"] = detail.ClassRef.name;
                                    if (detail.AccountRef == null)
                                        dr["LineDepositDetailAccountRef"] = string.Empty;
                                    else
                                        dr["LineDepositDetailAccountRef"] = detail.AccountRef.name;
                                    if (detail.PaymentMethodRef == null)
                                        dr["LineDepositDetailPaymentMethodRef"] = string.Empty;
                                    else
                                        dr["LineDepositDetailPaymentMethodRef"] = detail.PaymentMethodRef.name;
                                    if (detail.CheckNum == null)
                                        dr["LineDepositDetailCheckNum"] = string.Empty;
                                    else
                                        dr["LineDepositDetailCheckNum"] = detail.CheckNum;
                                    var temp_TxnType = detail.TxnType;
                                    dr["LineDepositDetailTxnType"] = detail.TxnType;
                                    if (detail.TaxCodeRef == null)
                                        dr["LineDepositDetailTaxCodeRef"] = string.Empty;
                                    else
                                        dr["LineDepositDetailTaxCodeRef"] = detail.TaxCodeRef.Value;
                                    var temp_TaxApplicableOn = detail.TaxApplicableOn;
                                    dr["LineDepositDetailTaxApplicableOn"] = detail.TaxApplicableOn;
                                    if (deposit.Line[k4].LinkedTxn != null)
                                    {
                                        // k2 is 0 on every row, so only the first linked
                                        // transaction of the line is exported. An empty LinkedTxn
                                        // array throws here before k1 has moved, so the next pass
                                        // meets this same line again.
                                        if (deposit.Line[k4].LinkedTxn[k2].TxnId == null)
                                            dr["LineLinkedTxnId"] = string.Empty;
                                        else
                                            dr["LineLinkedTxnId"] = deposit.Line[k4].LinkedTxn[k2].TxnId;
                                        if (deposit.Line[k4].LinkedTxn[k2].TxnType == null)
                                            dr["LineLinkedTxnType"] = string.Empty;
                                        else
                                            dr["LineLinkedTxnType"] = deposit.Line[k4].LinkedTxn[k2].TxnType;
                                        k2++;
                                    }
                                    // k1 moves past the emitted line before the row is added, so
                                    // the next outer pass resumes after it. The break then ends
                                    // the search, so each pass adds at most one row.
                                    k1 = k4 + 1;
                                    dtDepositDataTable.Rows.Add(dr);
                                    break;
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            // The table name is set once, after all deposits are processed, and the table is
            // returned even if every row attempt failed.
            dtDepositDataTable.TableName = "Deposit";
            return dtDepositDataTable;
        }
    }
}
