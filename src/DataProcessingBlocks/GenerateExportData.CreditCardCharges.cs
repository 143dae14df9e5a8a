/*
 * Turns a collection of credit card charges into one DataTable. Each charge holds its header
 * values plus three families of parallel lists: expense lines read by i, item lines read by j, and
 * item groups read by k, whose lines are read by m. The single method first declares a fixed set
 * of string columns. It then walks each family in turn and writes one row for each line whose ID
 * is not null. Header values are copied onto every row of their charge. Custom field columns are
 * created while item rows are built, so the schema can grow during the loop. Within a family, one
 * index reads every list, so the lists must line up by position with that family's ID list.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using EDI.Constant;
using Streams;
using DataProcessingBlocks;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        //Build DataTable for use in exports of CreditCardChargeQB Data.

        public DataTable CreateCreditCardChargeDataTable(QBCreditCardChargeListCollection QbCreditCardChargeList)
        {
            // Builds one flat table in which each expense line, item line and group line of every
            // charge is its own row, repeating the charge's header fields. The column set is
            // fixed, except for custom field names, which are appended while item lines are read.
            DataTable CreditCardChargeDataTable = new DataTable();

            // Columns created by name alone are string columns, so numeric values assigned later,
            // such as Amount or Quantity, are stored as text. The order of Add calls fixes the
            // column order of the table. Custom field columns always come after these.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.TxnID.ToString());
            // This column and the ones down to SalesTaxCodeFullName hold charge-level values. A
            // charge writes the same values into them on every row it produces, whether that row
            // is an expense, item or group row.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.AccountFullName.ToString());
            // PayeeEntityFullName and AccountFullName are both header text. They are copied from
            // the charge as given, with null turned into an empty string.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.PayeeEntityFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.TxnDate.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.Amount.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.CurrencyFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExchangeRate.ToString());
            // Amount, ExchangeRate and AmountInHomeCurrency sit among the header columns. They are
            // filled from charge-level values, not from any line, so they repeat on every row of a
            // charge.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.AmountInHomeCurrency.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.RefNumber.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.Memo.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.IsTaxIncluded.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.SalesTaxCodeFullName.ToString());
            // ExpAccountFullName through ExpSalesRepRefFullName are filled only on expense rows,
            // from lists read at index i. On item and group rows these cells stay DBNull.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExpAccountFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExpAmount.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExpMemo.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExpCustomerFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExpClassFullName.ToString());
            // Column names are enum member names turned into text, and the row writes below look
            // cells up by the same ToString results. Renaming a member therefore renames the
            // column and the lookups together.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExpSalesTaxCodeFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExpBillableStatus.ToString());
            // Adding a column whose name already exists in the table throws
            // DuplicateNameException. Each enum member used here must give a distinct name.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ExpSalesRepRefFullName.ToString());
            // ItemFullName through ItemSalesRepRefFullName are filled only on item rows, from
            // lists read at index j.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ItemFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.SerialNumber.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.LotNumber.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.Desc.ToString());
            // Quantity, Cost and ItemAmount come from nullable lists. A value that is present is
            // stored in its converted text form, and a missing one becomes an empty string.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.Quantity.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.UOM.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.Cost.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ItemAmount.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ItemCustomerFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ItemClassFullName.ToString());
            // The column is named ItemSalesTaxFullName, but the list that fills it is
            // ItemSalesTaxCodeFullName. Searching for one name will not find the other, so keep
            // the pairing below in step when renaming.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ItemSalesTaxFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ItemBillableStatus.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ItemSalesRepRefFullName.ToString());

            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.DataExtRet.ToString());

            // ItemGroupFullName is the only group column read with the group counter k. The
            // GroupLine columns after it are read with the line index m.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.ItemGroupFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineItemFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineDesc.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineQuantity.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineUOM.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineCost.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineAmount.ToString());
            // GroupLineCustomerFullName through GroupLineSalesRepRefFullName are written only on
            // group rows. Expense and item rows leave them DBNull.
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineCustomerFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineClassFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineSalesTaxFullName.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineBillableStatus.ToString());
            CreditCardChargeDataTable.Columns.Add(EnumCreditCardChargeColumn.GroupLineSalesRepRefFullName.ToString());

            // Rows come out per charge, in collection order: first all expense rows, then item
            // rows, then group rows. A charge with no non-null line ID of any kind produces no
            // row, so its header fields do not appear at all. An empty collection gives a table
            // with only the fixed columns and no rows.
            foreach (CreditCardChargeList objQBCreditCardChargeList in QbCreditCardChargeList)
            {
                // The counters restart for every charge, because each charge carries its own set
                // of parallel lists.
                int i = 0;//CreditCardChargeExpenseLineLine Count
                // j reads ItemTxnLineID and every item list, from ItemFullName through
                // ItemSalesRepRef, at the same position.
                int j = 0;//CreditCardChargeItemLine Count
                // k counts item groups, not group lines. The lines of group k are reached through
                // m, which is worked out from GroupLineCount.
                int k = 0;//CreditCardChargeItemGroupLine Count
                // Only ExpTxnLineID decides how many expense rows can exist. Entries of other Exp
                // lists beyond its count are never read. Example: ExpTxnLineID [a, null, c] with
                // ExpMemo ["m0"] gives two rows. The row for i = 0 has ExpMemo m0. The row for i =
                // 2 finds nothing at position 2 and gets an empty ExpMemo cell.
                while (i < objQBCreditCardChargeList.ExpTxnLineID.Count)
                {
                    // A null line ID skips the row, but i still advances below. This keeps the
                    // parallel Exp lists aligned by position with ExpTxnLineID.
                    if (objQBCreditCardChargeList.ExpTxnLineID[i] != null)
                    {
                        // NewRow returns a detached row with the table's current columns, every
                        // cell DBNull. It joins the table only at Rows.Add, so an exception while
                        // filling never leaves a half-filled row in the table.
                        DataRow objQBCreditCardChargeListDataRow = CreditCardChargeDataTable.NewRow();

                        // The ?: result is also assigned back to the charge's own property, so
                        // after this method null header fields on the input objects read as empty
                        // strings. The same step repeats before every row of the charge, and only
                        // the first pass can change anything.
                        string strTxnID = objQBCreditCardChargeList.TxnID = (objQBCreditCardChargeList.TxnID == null ? string.Empty : objQBCreditCardChargeList.TxnID);
                        // All rows of one charge share this TxnID cell. With a null TxnID, both
                        // the cell and the charge's own property become the empty string.
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.TxnID.ToString()] = strTxnID;

                        // The chained assignment runs right to left. The ?: picks the value, the
                        // property receives it, and the local gets the same string for the cell.
                        string strAccountFullName = objQBCreditCardChargeList.AccountFullName = (objQBCreditCardChargeList.AccountFullName == null ? string.Empty : objQBCreditCardChargeList.AccountFullName);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.AccountFullName.ToString()] = strAccountFullName;

                        string strPayeeEntityFullName = objQBCreditCardChargeList.PayeeEntityFullName = (objQBCreditCardChargeList.PayeeEntityFullName == null ? string.Empty : objQBCreditCardChargeList.PayeeEntityFullName);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.PayeeEntityFullName.ToString()] = strPayeeEntityFullName;

                        // TxnDate is handled as a string. Whatever text the charge holds is copied
                        // unchanged, with no date parsing or reformatting.
                        string strTxnDate = objQBCreditCardChargeList.TxnDate = (objQBCreditCardChargeList.TxnDate == null ? string.Empty : objQBCreditCardChargeList.TxnDate);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.TxnDate.ToString()] = strTxnDate;

                        // Amount, ExchangeRate and AmountInHomeCurrency are copied as they are,
                        // without the null-to-empty step used for the string header fields.
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Amount.ToString()] = objQBCreditCardChargeList.Amount;

                        string strCurrencyFullName = objQBCreditCardChargeList.CurrencyFullName = (objQBCreditCardChargeList.CurrencyFullName == null ? string.Empty : objQBCreditCardChargeList.CurrencyFullName);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.CurrencyFullName.ToString()] = strCurrencyFullName;

                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExchangeRate.ToString()] = objQBCreditCardChargeList.ExchangeRate;

                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.AmountInHomeCurrency.ToString()] = objQBCreditCardChargeList.AmountInHomeCurrency;

                        // RefNumber follows the same null-to-empty step. Two charges with null and
                        // empty RefNumber therefore give identical cells.
                        string strRefNumber = objQBCreditCardChargeList.RefNumber = (objQBCreditCardChargeList.RefNumber == null ? string.Empty : objQBCreditCardChargeList.RefNumber);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.RefNumber.ToString()] = strRefNumber;

                        string strMemo = objQBCreditCardChargeList.Memo = (objQBCreditCardChargeList.Memo == null ? string.Empty : objQBCreditCardChargeList.Memo);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Memo.ToString()] = strMemo;

                        // IsTaxIncluded is a string property here. The cell holds its text as
                        // given, not a boolean value.
                        string strIsTaxIncluded = objQBCreditCardChargeList.IsTaxIncluded = (objQBCreditCardChargeList.IsTaxIncluded == null ? string.Empty : objQBCreditCardChargeList.IsTaxIncluded);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.IsTaxIncluded.ToString()] = strIsTaxIncluded;

                        // SalesTaxCodeFullName is the last header field. It is separate from the
                        // ExpSalesTaxCodeFullName cell that the same row gets next.
                        string strSalesTaxCodeFullName = objQBCreditCardChargeList.SalesTaxCodeFullName = (objQBCreditCardChargeList.SalesTaxCodeFullName == null ? string.Empty : objQBCreditCardChargeList.SalesTaxCodeFullName);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.SalesTaxCodeFullName.ToString()] = strSalesTaxCodeFullName;

                        // ElementAtOrDefault returns null past the end of the list. An empty Exp
                        // list, or one shorter than ExpTxnLineID, therefore gives an empty cell
                        // instead of throwing.
                        if (objQBCreditCardChargeList.ExpAccountfullName.Count == 0 || objQBCreditCardChargeList.ExpAccountfullName.ElementAtOrDefault(i) == null)
                        {
                            // Expense rows mark a missing expense value with an empty string, not
                            // DBNull. Their expense cells are never DBNull, while their item and
                            // group cells always are.
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpAccountFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            // This branch runs only when position i exists and holds a value, so
                            // the indexer is in range.
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpAccountFullName.ToString()] = objQBCreditCardChargeList.ExpAccountfullName[i];
                        }

                        // For a nullable amount, ElementAtOrDefault past the end yields null, so
                        // HasValue is false. The cell then becomes an empty string, not zero.
                        if (objQBCreditCardChargeList.ExpAmount.Count == 0 || !objQBCreditCardChargeList.ExpAmount.ElementAtOrDefault(i).HasValue)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpAmount.ToString()] = string.Empty;
                        }
                        else
                        {
                            // HasValue was true, so the cell receives the nullable's number,
                            // stored as text by the string column.
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpAmount.ToString()] = objQBCreditCardChargeList.ExpAmount[i];
                        }

                        // ExpMemo is the line's own memo. It is written to its own column, apart
                        // from the charge-level Memo above.
                        if (objQBCreditCardChargeList.ExpMemo.Count == 0 || objQBCreditCardChargeList.ExpMemo.ElementAtOrDefault(i) == null)
                        {
                            // A null memo and an empty memo both end up as an empty cell, so the
                            // output cannot tell them apart. The same holds for every string field
                            // in this method.
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpMemo.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpMemo.ToString()] = objQBCreditCardChargeList.ExpMemo[i];
                        }

                        if (objQBCreditCardChargeList.ExpCustomerFullName.Count == 0 || objQBCreditCardChargeList.ExpCustomerFullName.ElementAtOrDefault(i) == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpCustomerFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpCustomerFullName.ToString()] = objQBCreditCardChargeList.ExpCustomerFullName[i];
                        }

                        // The list is ExpClassName but the column is ExpClassFullName. The pairing
                        // exists only in this code, so a rename on either side needs the matching
                        // change here.
                        if (objQBCreditCardChargeList.ExpClassName.Count == 0 || objQBCreditCardChargeList.ExpClassName.ElementAtOrDefault(i) == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpClassFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpClassFullName.ToString()] = objQBCreditCardChargeList.ExpClassName[i];
                        }

                        // The list name ExpSalesTaxCodefullName has a lower-case f, the same as
                        // ExpAccountfullName above. The column name is spelled differently, and
                        // lookups go by the enum member.
                        if (objQBCreditCardChargeList.ExpSalesTaxCodefullName.Count == 0 || objQBCreditCardChargeList.ExpSalesTaxCodefullName.ElementAtOrDefault(i) == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpSalesTaxCodeFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpSalesTaxCodeFullName.ToString()] = objQBCreditCardChargeList.ExpSalesTaxCodefullName[i];
                        }

                        if (objQBCreditCardChargeList.ExpBillableStatus.Count == 0 || objQBCreditCardChargeList.ExpBillableStatus.ElementAtOrDefault(i) == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpBillableStatus.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpBillableStatus.ToString()] = objQBCreditCardChargeList.ExpBillableStatus[i];
                        }

                        // ExpSalesRepRef fills the ExpSalesRepRefFullName column. Whatever string
                        // the list holds at i is written unchanged.
                        if (objQBCreditCardChargeList.ExpSalesRepRef.Count == 0 || objQBCreditCardChargeList.ExpSalesRepRef.ElementAtOrDefault(i) == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpSalesRepRefFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExpSalesRepRefFullName.ToString()] = objQBCreditCardChargeList.ExpSalesRepRef[i];
                        }

                        // Only header and expense fields are set in this row. Item, group-line and
                        // custom columns stay DBNull.
                        CreditCardChargeDataTable.Rows.Add(objQBCreditCardChargeListDataRow);
                    }
                    // The increment sits outside the null check, so a skipped entry neither stalls
                    // the loop nor shifts the index used for the parallel lists.
                    i++;
                }

                // Like the expense loop, the item loop is bounded by ItemTxnLineID alone. Example:
                // ItemTxnLineID [x, y] with an empty SerialNumber gives two rows with empty serial
                // cells. If SerialNumber instead held one entry, j = 1 would read past its end.
                while (j < objQBCreditCardChargeList.ItemTxnLineID.Count)
                {
                    // Custom field columns are created only inside this branch. A charge with no
                    // item line ID that is not null adds no columns, and its custom values appear
                    // nowhere in the table.
                    if (objQBCreditCardChargeList.ItemTxnLineID[j] != null)
                    {
                        // Each item line gets a fresh row. Custom values are not carried over from
                        // the previous item row; the loop below writes them again for this row.
                        DataRow objQBCreditCardChargeListDataRow = CreditCardChargeDataTable.NewRow();
                        // If the expense loop already produced a row for this charge, these header
                        // properties are already non-null, because that loop wrote the empty
                        // strings back into the charge.
                        string strTxnID = objQBCreditCardChargeList.TxnID = (objQBCreditCardChargeList.TxnID == null ? string.Empty : objQBCreditCardChargeList.TxnID);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.TxnID.ToString()] = strTxnID;

                        string strAccountFullName = objQBCreditCardChargeList.AccountFullName = (objQBCreditCardChargeList.AccountFullName == null ? string.Empty : objQBCreditCardChargeList.AccountFullName);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.AccountFullName.ToString()] = strAccountFullName;

                        string strPayeeEntityFullName = objQBCreditCardChargeList.PayeeEntityFullName = (objQBCreditCardChargeList.PayeeEntityFullName == null ? string.Empty : objQBCreditCardChargeList.PayeeEntityFullName);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.PayeeEntityFullName.ToString()] = strPayeeEntityFullName;

                        string strTxnDate = objQBCreditCardChargeList.TxnDate = (objQBCreditCardChargeList.TxnDate == null ? string.Empty : objQBCreditCardChargeList.TxnDate);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.TxnDate.ToString()] = strTxnDate;

                        // Amount is the charge's value repeated on every row. The item line's own
                        // figure goes into the ItemAmount column further on.
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Amount.ToString()] = objQBCreditCardChargeList.Amount;

                        string strCurrencyFullName = objQBCreditCardChargeList.CurrencyFullName = (objQBCreditCardChargeList.CurrencyFullName == null ? string.Empty : objQBCreditCardChargeList.CurrencyFullName);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.CurrencyFullName.ToString()] = strCurrencyFullName;

                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExchangeRate.ToString()] = objQBCreditCardChargeList.ExchangeRate;

                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.AmountInHomeCurrency.ToString()] = objQBCreditCardChargeList.AmountInHomeCurrency;

                        string strRefNumber = objQBCreditCardChargeList.RefNumber = (objQBCreditCardChargeList.RefNumber == null ? string.Empty : objQBCreditCardChargeList.RefNumber);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.RefNumber.ToString()] = strRefNumber;

                        string strMemo = objQBCreditCardChargeList.Memo = (objQBCreditCardChargeList.Memo == null ? string.Empty : objQBCreditCardChargeList.Memo);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Memo.ToString()] = strMemo;

                        string strIsTaxIncluded = objQBCreditCardChargeList.IsTaxIncluded = (objQBCreditCardChargeList.IsTaxIncluded == null ? string.Empty : objQBCreditCardChargeList.IsTaxIncluded);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.IsTaxIncluded.ToString()] = strIsTaxIncluded;

                        string strSalesTaxCodeFullName = objQBCreditCardChargeList.SalesTaxCodeFullName = (objQBCreditCardChargeList.SalesTaxCodeFullName == null ? string.Empty : objQBCreditCardChargeList.SalesTaxCodeFullName);
                        objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.SalesTaxCodeFullName.ToString()] = strSalesTaxCodeFullName;

                        // Item lists are read with the indexer, unlike the expense and group
                        // blocks, which use ElementAtOrDefault. Each item list must therefore be
                        // either empty or at least as long as ItemTxnLineID. Only an empty list is
                        // allowed to be short, and it gives an empty cell.
                        if (objQBCreditCardChargeList.ItemFullName.Count == 0 || objQBCreditCardChargeList.ItemFullName[j] == null)
                        {
                            // The || stops early. When the list is empty, the indexer on the right
                            // is never evaluated, which lets an empty list pass for any j.
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemFullName.ToString()] = objQBCreditCardChargeList.ItemFullName[j];
                        }

                        // SerialNumber and LotNumber are read independently. A line may carry
                        // both, one or neither, and each missing one gives an empty cell.
                        if (objQBCreditCardChargeList.SerialNumber.Count == 0 || objQBCreditCardChargeList.SerialNumber[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.SerialNumber.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.SerialNumber.ToString()] = objQBCreditCardChargeList.SerialNumber[j];
                        }

                        if (objQBCreditCardChargeList.LotNumber.Count == 0 || objQBCreditCardChargeList.LotNumber[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.LotNumber.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.LotNumber.ToString()] = objQBCreditCardChargeList.LotNumber[j];
                        }

                        // Desc is the item line's description. It has its own column, separate
                        // from ExpMemo and from GroupLineDesc.
                        if (objQBCreditCardChargeList.Desc.Count == 0 || objQBCreditCardChargeList.Desc[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Desc.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Desc.ToString()] = objQBCreditCardChargeList.Desc[j];
                        }

                        // A missing quantity writes an empty string, not zero, so a blank cell and
                        // a zero quantity stay distinguishable.
                        if (objQBCreditCardChargeList.Quantity.Count == 0 || !objQBCreditCardChargeList.Quantity[j].HasValue)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Quantity.ToString()] = string.Empty;
                        }
                        else
                        {
                            // Quantity[j] has a value here, so the cell gets the underlying
                            // number, not the nullable wrapper's null state.
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Quantity.ToString()] = objQBCreditCardChargeList.Quantity[j];
                        }

                        // UOM is copied as text. Nothing here relates it to Quantity or checks it
                        // against the item.
                        if (objQBCreditCardChargeList.UOM.Count == 0 || objQBCreditCardChargeList.UOM[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.UOM.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.UOM.ToString()] = objQBCreditCardChargeList.UOM[j];
                        }

                        // Cost and ItemAmount use the same nullable pattern as Quantity. Nothing
                        // here checks that ItemAmount equals Quantity times Cost; each is copied
                        // as given.
                        if (objQBCreditCardChargeList.Cost.Count == 0 || !objQBCreditCardChargeList.Cost[j].HasValue)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Cost.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Cost.ToString()] = objQBCreditCardChargeList.Cost[j];
                        }

                        if (objQBCreditCardChargeList.ItemAmount.Count == 0 || !objQBCreditCardChargeList.ItemAmount[j].HasValue)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemAmount.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemAmount.ToString()] = objQBCreditCardChargeList.ItemAmount[j];
                        }

                        // ItemCustomerFullName is a per-line value read at j. It is separate from
                        // the header's PayeeEntityFullName.
                        if (objQBCreditCardChargeList.ItemCustomerFullName.Count == 0 || objQBCreditCardChargeList.ItemCustomerFullName[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemCustomerFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemCustomerFullName.ToString()] = objQBCreditCardChargeList.ItemCustomerFullName[j];
                        }

                        if (objQBCreditCardChargeList.ItemClassFullName.Count == 0 || objQBCreditCardChargeList.ItemClassFullName[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemClassFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemClassFullName.ToString()] = objQBCreditCardChargeList.ItemClassFullName[j];
                        }

                        // The list ItemSalesTaxCodeFullName fills the column ItemSalesTaxFullName.
                        // Only this code links the two names.
                        if (objQBCreditCardChargeList.ItemSalesTaxCodeFullName.Count == 0 || objQBCreditCardChargeList.ItemSalesTaxCodeFullName[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemSalesTaxFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemSalesTaxFullName.ToString()] = objQBCreditCardChargeList.ItemSalesTaxCodeFullName[j];
                        }

                        if (objQBCreditCardChargeList.ItemBillableStatus.Count == 0 || objQBCreditCardChargeList.ItemBillableStatus[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemBillableStatus.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemBillableStatus.ToString()] = objQBCreditCardChargeList.ItemBillableStatus[j];
                        }

                        // ItemSalesRepRef fills ItemSalesRepRefFullName. It is the last fixed item
                        // field before the custom fields are applied to the same row.
                        if (objQBCreditCardChargeList.ItemSalesRepRef.Count == 0 || objQBCreditCardChargeList.ItemSalesRepRef[j] == null)
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemSalesRepRefFullName.ToString()] = string.Empty;
                        }
                        else
                        {
                            objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemSalesRepRefFullName.ToString()] = objQBCreditCardChargeList.ItemSalesRepRef[j];
                        }

                        // Custom fields are read from charge-level lists indexed by h, not by j,
                        // so every item row of one charge gets the same full set of custom field
                        // values. DataExtValue must hold at least as many entries as DataExtName,
                        // since both are read at position h. Null or empty names are skipped. If a
                        // name repeats, the later value wins within the row.
                        for (int h = 0; h < objQBCreditCardChargeList.DataExtName.Count; h++)
                        {
                            // Example: DataExtName ["Color", "", "Size"] with DataExtValue ["Red",
                            // "x", "L"] writes Color = Red and Size = L. The value x at h = 1 is
                            // never written, because its name is empty.
                            if (!(string.IsNullOrEmpty(objQBCreditCardChargeList.DataExtName[h])))
                            {
                                // A column is added the first time its name is met, while rows may
                                // already exist. Rows added before that hold DBNull in the new
                                // column rather than an empty string, and so do all expense and
                                // group rows. New columns land after the fixed ones, in the order
                                // names are first met across all charges. A name equal to a fixed
                                // column name, such as Memo, is not added again, and its value
                                // overwrites the fixed value in this row.
                                // DataColumnCollection.Contains ignores case, so names that differ
                                // only in case share one column.
                                if (!CreditCardChargeDataTable.Columns.Contains(objQBCreditCardChargeList.DataExtName[h]))
                                {
                                    // Columns.Add with only a name makes a string column, like the
                                    // fixed ones. Custom values are therefore held as text too.
                                    CreditCardChargeDataTable.Columns.Add(objQBCreditCardChargeList.DataExtName[h]);
                                }
                                // DataExtValue entries are written as they are, without the
                                // null-to-empty step that the fixed item fields get.
                                objQBCreditCardChargeListDataRow[objQBCreditCardChargeList.DataExtName[h]] = objQBCreditCardChargeList.DataExtValue[h];
                            }
                        }

                        // Item rows leave the expense and group-line columns DBNull. Custom
                        // columns this charge does not name are also DBNull.
                        CreditCardChargeDataTable.Rows.Add(objQBCreditCardChargeListDataRow);
                    }
                    // Advances even for a null item line ID, so j keeps indexing the same position
                    // in every item list.
                    j++;
                }

                // CreditCardChargeLine insert code
                while (k < objQBCreditCardChargeList.GroupTxnLineID.Count)
                {
                    // m starts at this group's first line, after the lines of the groups before it.
                    int m = objQBCreditCardChargeList.GroupLineCount.Take(k).Sum();//CreditCardChargeGroupLineLine Count
                    // A null group ID skips every group line for that k. k still advances, so
                    // ItemGroupFullName stays aligned with GroupTxnLineID.
                    if (objQBCreditCardChargeList.GroupTxnLineID[k] != null)
                    {
                        // The inner loop walks only the group lines of group k, so each non-null
                        // group line gives one row under its own group name.
                        int groupEnd = m + objQBCreditCardChargeList.GroupLineCount[k];
                        while (m < groupEnd)
                        {
                            // A null group-line ID gives no row.
                            if (objQBCreditCardChargeList.GroupLineTxnLineID[m] != null)
                            {
                                // Each group line gets its own row. The group itself gets no row
                                // of its own; its name only repeats on its lines.
                                DataRow objQBCreditCardChargeListDataRow = CreditCardChargeDataTable.NewRow();
                                // The header block repeats here. Group rows carry the same
                                // charge-level values as that charge's expense and item rows.
                                string strTxnID = objQBCreditCardChargeList.TxnID = (objQBCreditCardChargeList.TxnID == null ? string.Empty : objQBCreditCardChargeList.TxnID);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.TxnID.ToString()] = strTxnID;

                                string strAccountFullName = objQBCreditCardChargeList.AccountFullName = (objQBCreditCardChargeList.AccountFullName == null ? string.Empty : objQBCreditCardChargeList.AccountFullName);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.AccountFullName.ToString()] = strAccountFullName;

                                string strPayeeEntityFullName = objQBCreditCardChargeList.PayeeEntityFullName = (objQBCreditCardChargeList.PayeeEntityFullName == null ? string.Empty : objQBCreditCardChargeList.PayeeEntityFullName);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.PayeeEntityFullName.ToString()] = strPayeeEntityFullName;

                                string strTxnDate = objQBCreditCardChargeList.TxnDate = (objQBCreditCardChargeList.TxnDate == null ? string.Empty : objQBCreditCardChargeList.TxnDate);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.TxnDate.ToString()] = strTxnDate;

                                // Amount on group rows is still the charge-level value. The line's
                                // own figure is written to GroupLineAmount.
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Amount.ToString()] = objQBCreditCardChargeList.Amount;

                                string strCurrencyFullName = objQBCreditCardChargeList.CurrencyFullName = (objQBCreditCardChargeList.CurrencyFullName == null ? string.Empty : objQBCreditCardChargeList.CurrencyFullName);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.CurrencyFullName.ToString()] = strCurrencyFullName;

                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ExchangeRate.ToString()] = objQBCreditCardChargeList.ExchangeRate;

                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.AmountInHomeCurrency.ToString()] = objQBCreditCardChargeList.AmountInHomeCurrency;

                                string strRefNumber = objQBCreditCardChargeList.RefNumber = (objQBCreditCardChargeList.RefNumber == null ? string.Empty : objQBCreditCardChargeList.RefNumber);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.RefNumber.ToString()] = strRefNumber;

                                string strMemo = objQBCreditCardChargeList.Memo = (objQBCreditCardChargeList.Memo == null ? string.Empty : objQBCreditCardChargeList.Memo);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.Memo.ToString()] = strMemo;

                                string strIsTaxIncluded = objQBCreditCardChargeList.IsTaxIncluded = (objQBCreditCardChargeList.IsTaxIncluded == null ? string.Empty : objQBCreditCardChargeList.IsTaxIncluded);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.IsTaxIncluded.ToString()] = strIsTaxIncluded;

                                string strSalesTaxCodeFullName = objQBCreditCardChargeList.SalesTaxCodeFullName = (objQBCreditCardChargeList.SalesTaxCodeFullName == null ? string.Empty : objQBCreditCardChargeList.SalesTaxCodeFullName);
                                objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.SalesTaxCodeFullName.ToString()] = strSalesTaxCodeFullName;

                                // ItemGroupFullName is indexed by the group counter k, while the
                                // group-line fields use m. ElementAtOrDefault lets either list be
                                // shorter than its ID list, and a missing entry gives an empty
                                // cell.
                                if (objQBCreditCardChargeList.ItemGroupFullName.Count == 0 || objQBCreditCardChargeList.ItemGroupFullName.ElementAtOrDefault(k) == null)
                                {
                                    // Every line of group k gets the same ItemGroupFullName, which
                                    // is how the rows of one group line up. Two groups with the
                                    // same name cannot be told apart by this cell.
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemGroupFullName.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.ItemGroupFullName.ToString()] = objQBCreditCardChargeList.ItemGroupFullName[k];
                                }

                                // GroupLineItemFullName is the item on this line of the group. It
                                // is written to its own column, apart from ItemGroupFullName, the
                                // group's name.
                                if (objQBCreditCardChargeList.GroupLineItemFullName.Count == 0 || objQBCreditCardChargeList.GroupLineItemFullName.ElementAtOrDefault(m) == null)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineItemFullName.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineItemFullName.ToString()] = objQBCreditCardChargeList.GroupLineItemFullName[m];
                                }

                                // GroupLineDesc is the group line's description, read at m. It has
                                // its own column, separate from the item rows' Desc.
                                if (objQBCreditCardChargeList.GroupLineDesc.Count == 0 || objQBCreditCardChargeList.GroupLineDesc.ElementAtOrDefault(m) == null)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineDesc.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineDesc.ToString()] = objQBCreditCardChargeList.GroupLineDesc[m];
                                }

                                // Group-line Quantity, Cost and Amount use the nullable pattern
                                // with ElementAtOrDefault. A missing entry or one with no value
                                // gives an empty cell, not zero.
                                if (objQBCreditCardChargeList.GroupLineQuantity.Count == 0 || !objQBCreditCardChargeList.GroupLineQuantity.ElementAtOrDefault(m).HasValue)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineQuantity.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineQuantity.ToString()] = objQBCreditCardChargeList.GroupLineQuantity[m];
                                }

                                if (objQBCreditCardChargeList.GroupLineUOM.Count == 0 || objQBCreditCardChargeList.GroupLineUOM.ElementAtOrDefault(m) == null)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineUOM.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineUOM.ToString()] = objQBCreditCardChargeList.GroupLineUOM[m];
                                }

                                // As with item rows, GroupLineCost and GroupLineAmount are copied
                                // separately. Nothing checks that they agree with
                                // GroupLineQuantity.
                                if (objQBCreditCardChargeList.GroupLineCost.Count == 0 || !objQBCreditCardChargeList.GroupLineCost.ElementAtOrDefault(m).HasValue)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineCost.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineCost.ToString()] = objQBCreditCardChargeList.GroupLineCost[m];
                                }

                                if (objQBCreditCardChargeList.GroupLineAmount.Count == 0 || !objQBCreditCardChargeList.GroupLineAmount.ElementAtOrDefault(m).HasValue)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineAmount.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineAmount.ToString()] = objQBCreditCardChargeList.GroupLineAmount[m];
                                }

                                // GroupLineCustomerFullName and GroupLineClassFullName are read at
                                // m, like every GroupLine field. They must line up with
                                // GroupLineTxnLineID, not with GroupTxnLineID.
                                if (objQBCreditCardChargeList.GroupLineCustomerFullName.Count == 0 || objQBCreditCardChargeList.GroupLineCustomerFullName.ElementAtOrDefault(m) == null)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineCustomerFullName.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineCustomerFullName.ToString()] = objQBCreditCardChargeList.GroupLineCustomerFullName[m];
                                }

                                if (objQBCreditCardChargeList.GroupLineClassFullName.Count == 0 || objQBCreditCardChargeList.GroupLineClassFullName.ElementAtOrDefault(m) == null)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineClassFullName.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineClassFullName.ToString()] = objQBCreditCardChargeList.GroupLineClassFullName[m];
                                }

                                // The list GroupLineSalesTaxCodeFullName fills the column
                                // GroupLineSalesTaxFullName. Only this code links the two names.
                                if (objQBCreditCardChargeList.GroupLineSalesTaxCodeFullName.Count == 0 || objQBCreditCardChargeList.GroupLineSalesTaxCodeFullName.ElementAtOrDefault(m) == null)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineSalesTaxFullName.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineSalesTaxFullName.ToString()] = objQBCreditCardChargeList.GroupLineSalesTaxCodeFullName[m];
                                }

                                if (objQBCreditCardChargeList.GroupLineBillableStatus.Count == 0 || objQBCreditCardChargeList.GroupLineBillableStatus.ElementAtOrDefault(m) == null)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineBillableStatus.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineBillableStatus.ToString()] = objQBCreditCardChargeList.GroupLineBillableStatus[m];
                                }

                                // GroupLineSalesRepRef fills GroupLineSalesRepRefFullName. It is
                                // the last field written before the group row is added.
                                if (objQBCreditCardChargeList.GroupLineSalesRepRef.Count == 0 || objQBCreditCardChargeList.GroupLineSalesRepRef.ElementAtOrDefault(m) == null)
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineSalesRepRefFullName.ToString()] = string.Empty;
                                }
                                else
                                {
                                    objQBCreditCardChargeListDataRow[EnumCreditCardChargeColumn.GroupLineSalesRepRefFullName.ToString()] = objQBCreditCardChargeList.GroupLineSalesRepRef[m];
                                }

                                // Group rows leave the expense, item and custom columns DBNull.
                                CreditCardChargeDataTable.Rows.Add(objQBCreditCardChargeListDataRow);
                            }
                            // m advances for null group-line IDs too, which keeps the GroupLine
                            // lists aligned with GroupLineTxnLineID. The loop stops at groupEnd,
                            // leaving the next group's lines for the next k.
                            m++;
                        }
                    }
                    // Advances even for a null group ID, so k keeps indexing the same position in
                    // ItemGroupFullName.
                    k++;
                }
            }

            // TableName is set only after every row and custom column is in place. Its value is
            // the member name CreditCardCharge of EnumTransactionDisplayName, a different enum
            // from the one that names the columns.
            CreditCardChargeDataTable.TableName = EnumTransactionDisplayName.CreditCardCharge.ToString();
            // The method keeps no reference to the returned table. The input charges, however,
            // keep the empty strings that were written into their header properties.
            return CreditCardChargeDataTable;

        }
    }
}
