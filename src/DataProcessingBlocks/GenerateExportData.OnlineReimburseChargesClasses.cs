/*
 * Flattens reimburse-charge and class entities from the Intuit.Ipp.Data model into DataTables for
 * export, one row per entity. Both methods follow the same path: build an empty table, add columns
 * by name only (so each holds strings), walk the read-only collection, copy each property into a
 * fresh row, then name the table and return it. Null string properties become empty strings.
 * Nested references that are null leave their columns unset, as DBNull. Any exception inside the
 * loop is rethrown, so one bad entity ends the call and no table is returned.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using Intuit.Ipp.Data;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds one row per charge. Values from nested collections (linked transactions, lines,
        /// line detail) are written into single columns rather than extra rows, so each charge
        /// stays exactly one row.
        /// </summary>
        public DataTable CreateOnlinReimburseChargeDatatable(ReadOnlyCollection<ReimburseCharge> ReimburseChargeData)
        { 
            DataTable onlineChargeDatatable = new DataTable();
            // This runs while the table has no columns or rows, so rows added later keep the Added
            // row state.
            onlineChargeDatatable.AcceptChanges();

            // Columns are added without a type, so each is a string column. The order here fixes
            // the column order of the exported table.
            onlineChargeDatatable.Columns.Add("Id");
            onlineChargeDatatable.Columns.Add("SyncToken");
            onlineChargeDatatable.Columns.Add("domain");
            onlineChargeDatatable.Columns.Add("HasBeenInvoiced");
            onlineChargeDatatable.Columns.Add("TxnDate");
            onlineChargeDatatable.Columns.Add("CurrencyName");
            onlineChargeDatatable.Columns.Add("CurrencyValue");
            onlineChargeDatatable.Columns.Add("CustomerRefName");
            onlineChargeDatatable.Columns.Add("LinkedTxnId");
            onlineChargeDatatable.Columns.Add("LinkedTxnType");
            onlineChargeDatatable.Columns.Add("Amount");
            onlineChargeDatatable.Columns.Add("LineLinkedTxnId");
            onlineChargeDatatable.Columns.Add("LineLinkedTxnType");
            onlineChargeDatatable.Columns.Add("LineDetailType");
            onlineChargeDatatable.Columns.Add("LineReimburseDetailClassRefName");
            onlineChargeDatatable.Columns.Add("LineReimburseDetailItemAccountRefName");
            onlineChargeDatatable.Columns.Add("LineReimburseDetailItemRefName");
            onlineChargeDatatable.Columns.Add("LineReimburseDetailTaxCodeRefName");
            onlineChargeDatatable.Columns.Add("LineReimburseDetailQty");
            onlineChargeDatatable.Columns.Add("LineReimburseDetailPercent");
            onlineChargeDatatable.Columns.Add("LineNum");
            onlineChargeDatatable.Columns.Add("LineAmount");
            onlineChargeDatatable.Columns.Add("LineId");
            onlineChargeDatatable.Columns.Add("CreateDate");
            onlineChargeDatatable.Columns.Add("ModifiedDate");

            // An empty collection yields a table with all columns and zero rows.
            foreach (ReimburseCharge onlineCharge in ReimburseChargeData)
            {
                DataRow row;
                // NewRow gives a row with this schema that is detached until it is added to the
                // table further down, so a charge that throws part way through never reaches the
                // table.
                row = onlineChargeDatatable.NewRow();

                try
                {
                    // Null strings are stored as empty text here. Columns skipped because a parent
                    // reference is null stay DBNull instead.
                    if (onlineCharge.Id == null)
                        row["Id"] = string.Empty;
                    else
                        row["Id"] = onlineCharge.Id;
                    if (onlineCharge.SyncToken == null)
                        row["SyncToken"] = string.Empty;
                    else
                        row["SyncToken"] = onlineCharge.SyncToken;
                    if (onlineCharge.domain == null)
                        row["domain"] = string.Empty;
                    else
                        row["domain"] = onlineCharge.domain;
                    // HasBeenInvoiced and TxnDate are not strings and are stored as text in their
                    // string columns.
                    row["HasBeenInvoiced"] = onlineCharge.HasBeenInvoiced;
                    row["TxnDate"] = onlineCharge.TxnDate;
                    // With no CurrencyRef, both currency columns stay DBNull.
                    if (onlineCharge.CurrencyRef != null)
                    {
                        if (onlineCharge.CurrencyRef.name == null)
                            row["CurrencyName"] = string.Empty;
                        else
                            row["CurrencyName"] = onlineCharge.CurrencyRef.name;
                        if (onlineCharge.CurrencyRef.Value == null)
                            row["CurrencyValue"] = string.Empty;
                        else
                            row["CurrencyValue"] = onlineCharge.CurrencyRef.Value;
                    }
                    if (onlineCharge.CustomerRef != null)
                    {
                        if (onlineCharge.CustomerRef.name == null)
                            row["CustomerRefName"] = string.Empty;
                        else
                            row["CustomerRefName"] = onlineCharge.CustomerRef.name;
                    }
                    if (onlineCharge.LinkedTxn != null)
                    {
                        // Each linked transaction overwrites the same two columns. For a charge
                        // linked to transactions A then B, the row ends up holding B's id and
                        // type.
                        foreach (LinkedTxn LinkedTxnAny in onlineCharge.LinkedTxn)
                        {
                            if (LinkedTxnAny.TxnId == null)
                                row["LinkedTxnId"] = string.Empty;
                            else
                                row["LinkedTxnId"] = LinkedTxnAny.TxnId;
                            if (LinkedTxnAny.TxnType == null)
                                row["LinkedTxnType"] = string.Empty;
                            else
                                row["LinkedTxnType"] = LinkedTxnAny.TxnType;
                        }
                    }
                    row["Amount"] = onlineCharge.Amount;
                    if (onlineCharge.Line != null)
                    {
                        foreach (Line LineAny in onlineCharge.Line)
                        {
                            if (LineAny.LinkedTxn != null)
                            {
                                foreach (LinkedTxn LinkedTxnAny in LineAny.LinkedTxn)
                                {
                                    if (LinkedTxnAny.TxnId == null)
                                        row["LineLinkedTxnId"] = string.Empty;
                                    else
                                        row["LineLinkedTxnId"] = LinkedTxnAny.TxnId;
                                    if (LinkedTxnAny.TxnType == null)
                                        row["LineLinkedTxnType"] = string.Empty;
                                    else
                                        row["LineLinkedTxnType"] = LinkedTxnAny.TxnType;
                                }
                            }
                            // DetailType is an enum value and is stored as its text.
                            row["LineDetailType"] = LineAny.DetailType;
                            if (LineAny.LineNum == null)
                                row["LineNum"] = string.Empty;
                            else
                                row["LineNum"] = LineAny.LineNum;
                            row["LineAmount"] = LineAny.Amount;
                            if (LineAny.Id == null)
                                row["LineId"] = string.Empty;
                            else
                                row["LineId"] = LineAny.Id;
                            // When a later line has no AnyIntuitObject, the detail columns keep
                            // whatever an earlier line wrote. When no line has one, they stay
                            // DBNull.
                            if (LineAny.AnyIntuitObject != null)
                            {
                                // The cast requires the line's detail object to be a
                                // ReimburseLineDetail. Any other type throws InvalidCastException,
                                // which the catch rethrows and which ends the whole call.
                                ReimburseLineDetail ReimburseLineDetailAny = (ReimburseLineDetail)LineAny.AnyIntuitObject;

                                if (ReimburseLineDetailAny.ClassRef != null)
                                {
                                    if (ReimburseLineDetailAny.ClassRef.name == null)
                                        row["LineReimburseDetailClassRefName"] = string.Empty;
                                    else
                                        row["LineReimburseDetailClassRefName"] = ReimburseLineDetailAny.ClassRef.name;
                                }
                                if (ReimburseLineDetailAny.ItemAccountRef != null)
                                {
                                    if (ReimburseLineDetailAny.ItemAccountRef.name == null)
                                        row["LineReimburseDetailItemAccountRefName"] = string.Empty;
                                    else
                                        row["LineReimburseDetailItemAccountRefName"] = ReimburseLineDetailAny.ItemAccountRef.name;
                                }
                                if (ReimburseLineDetailAny.ItemRef != null)
                                {
                                    if (ReimburseLineDetailAny.ItemRef.name == null)
                                        row["LineReimburseDetailItemRefName"] = string.Empty;
                                    else
                                        row["LineReimburseDetailItemRefName"] = ReimburseLineDetailAny.ItemRef.name;
                                }
                                if (ReimburseLineDetailAny.TaxCodeRef != null)
                                {
                                    if (ReimburseLineDetailAny.TaxCodeRef.name == null)
                                        row["LineReimburseDetailTaxCodeRefName"] = string.Empty;
                                    else
                                        row["LineReimburseDetailTaxCodeRefName"] = ReimburseLineDetailAny.TaxCodeRef.name;
                                }
                                // Qty is copied even when the detail carries no quantity, as
                                // whatever value the property holds.
                                row["LineReimburseDetailQty"] = ReimburseLineDetailAny.Qty;
                                // Without MarkupInfo, the percent column keeps its earlier value
                                // or DBNull.
                                if (ReimburseLineDetailAny.MarkupInfo != null)
                                {
                                    row["LineReimburseDetailPercent"] = ReimburseLineDetailAny.MarkupInfo.Percent;
                                }
                            }
                        }
                    }
                    // Every charge must carry MetaData. A null MetaData throws here before the row
                    // is added, and the exception leaves the method.
                    row["CreateDate"] = onlineCharge.MetaData.CreateTime;
                    row["ModifiedDate"] = onlineCharge.MetaData.LastUpdatedTime;
                    // The row is added only after all its fields are filled.
                    onlineChargeDatatable.Rows.Add(row);
                }
                catch (Exception)
                {
                    // The bare throw rethrows the original exception with its stack trace, so
                    // callers see the first failing charge and get no table.
                    throw;
                }
            }
            // The name is set only after every row is in place, and the table is returned as
            // Budget.
            onlineChargeDatatable.TableName = "Budget";
            return onlineChargeDatatable;
        }
        /// <summary>
        /// Builds one row per class with six string columns. It uses the same null-to-empty rule
        /// and the same rethrow behaviour as the charge table.
        /// </summary>
        public DataTable CreateOnlineClassDatatable(ReadOnlyCollection<Class> ClassData)
        {
            DataTable OnlineClassDatatable = new DataTable();
            OnlineClassDatatable.AcceptChanges();

            OnlineClassDatatable.Columns.Add("Id");
            OnlineClassDatatable.Columns.Add("SyncToken");
            OnlineClassDatatable.Columns.Add("Name");
            OnlineClassDatatable.Columns.Add("FullyQualifiedName");
            OnlineClassDatatable.Columns.Add("Active");
            OnlineClassDatatable.Columns.Add("SubClass");

            // A null collection throws at this foreach before any table is returned. An empty one
            // gives a table with zero rows.
            foreach (Class onlineClass in ClassData)
            {
                DataRow row;
                row = OnlineClassDatatable.NewRow();

                try
                {
                    if (onlineClass.Id == null)
                        row["Id"] = string.Empty;
                    else
                        row["Id"] = onlineClass.Id;
                    if (onlineClass.SyncToken == null)
                        row["SyncToken"] = string.Empty;
                    else
                        row["SyncToken"] = onlineClass.SyncToken;
                    if (onlineClass.Name == null)
                        row["Name"] = string.Empty;
                    else
                        row["Name"] = onlineClass.Name;
                    if (onlineClass.FullyQualifiedName == null)
                        row["FullyQualifiedName"] = string.Empty;
                    else
                        row["FullyQualifiedName"] = onlineClass.FullyQualifiedName;
                    // Active and SubClass are boolean values and are written as text into their
                    // string columns.
                    row["Active"] = onlineClass.Active;
                    row["SubClass"] = onlineClass.SubClass;
                    // As with charges, the row joins the table only after every field is set.
                    OnlineClassDatatable.Rows.Add(row);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            // The table is returned as Class. The name is set after the loop, so a failed class
            // means no named table reaches the caller.
            OnlineClassDatatable.TableName = "Class";
            return OnlineClassDatatable;
        }
    }
}
