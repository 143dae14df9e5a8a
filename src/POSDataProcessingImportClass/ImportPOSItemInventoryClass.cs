using System;
using System.Linq;
using System.Windows.Forms;
using EDI.Constant;
using System.Data;
using Streams;
using DataProcessingBlocks;
using TransactionImporter;
using System.Drawing;
using System.ComponentModel;
using QBPOSEntities; 
using System.Data.OleDb;
using POSDataProcessingImportClass;
using System.Data.Odbc;
using System.Data.SqlClient;


namespace POSDataProcessingImportClass
{
    /// <summary>
    /// Turns rows of an imported spreadsheet table into POS inventory item entries. Each mapped
    /// column is checked for length or number format, and the user is asked what to do with each
    /// value that fails.
    /// </summary>
    public class ImportPOSItemInventoryClass
    {
        /// <summary>
        /// Shared instance handed out by GetInstance. Everything that uses it shares the
        /// isIgnoreAll flag below.
        /// </summary>
        static private ImportPOSItemInventoryClass m_ImportPOSItemInventoryClass;
        /// <summary>
        /// Set by an "Abort" answer to any prompt. While it is true, over-long text and unparsable
        /// numbers are kept whole without asking. ImportPOSItemInventoryData resets it at the start
        /// of every call, so it never carries over from one import to the next.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        public ImportPOSItemInventoryClass()
        {

        }

        /// <summary>
        /// Returns the same instance on every call and creates it on the first call. Callers that
        /// go through this accessor share the isIgnoreAll state of that one object.
        /// </summary>
        public static ImportPOSItemInventoryClass GetInstance()
        {
            if (m_ImportPOSItemInventoryClass == null)
                m_ImportPOSItemInventoryClass = new ImportPOSItemInventoryClass();

            return m_ImportPOSItemInventoryClass;
        }

        /// <summary>
        /// Builds one POSItemInventoryQBEntry per non-empty row of dt, in row order. It returns
        /// null when the user answers "No" to any prompt or when the background worker is
        /// cancelled. In either case, entries already built for earlier rows are discarded too.
        /// QBFileName is used only for the ALU and UPC name lookups. Rows skipped because they are
        /// empty, or because the user chose "Cancel", add nothing to the result.
        /// </summary>
        public POSItemInventoryQBEntryCollection ImportPOSItemInventoryData(string QBFileName, System.Data.DataTable dt, ref string logDirectory)
        {
            // Entries pile up here and reach the caller only if the loop runs to the end. Every
            // early exit returns null instead of this partial collection.
            POSItemInventoryQBEntryCollection POSItemInventoryQBEntryCollection = new POSItemInventoryQBEntryCollection();
            // Both flags are reset so that an "Abort" from an earlier import does not silence the
            // prompts in this one.
            isIgnoreAll = false;
            isQuit = false;
            // 1-based position of the row being processed. It feeds both the progress percentage
            // and the "n of m" text.
            int i = 1;
            // Precondition: a form registered under the name "TransactionImporter" must be open.
            // Its backgroundWorkerProcessLoader is the worker polled for cancellation and used for
            // progress. If the form is not in Application.OpenForms, the cast yields null and
            // reading the worker field throws. ReportProgress on a BackgroundWorker also requires
            // WorkerReportsProgress to be enabled on that worker.
            BackgroundWorker oBackgroundWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            foreach (DataRow drI in dt.Rows)
            {
                // Cancellation is checked once per row, before the row is read. A cancel requested
                // while a prompt is open takes effect when the next row starts, and then the whole
                // import returns null.
                if (oBackgroundWorker.CancellationPending != true)
                {
                    // Fixed 100 ms pause per row, including rows later skipped as empty. A 500-row
                    // sheet therefore takes at least 50 seconds before any other work is counted.
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage, truncated. Row 3 of 8 gives 300 / 8 = 37, and the last
                    // row always gives 100. If dt had no rows the loop body would not run, so
                    // there is no division by zero.
                    oBackgroundWorker.ReportProgress(i * 100 / (dt.Rows.Count));
                    // Status text uses the 1-based position before it is incremented. The third of
                    // eight rows shows "3 of 8 records".
                    DataProcessingBlocks.CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                    // Incremented before the empty-row test, so skipped rows still advance the
                    // progress count.
                    i++;
                    // Any exception thrown while testing for an empty row is swallowed, and the
                    // row is then processed as if it had data.
                    try
                    {
                        Int32 ColumnCount = 0;
                        bool isRowEmpty = false;
                        // A row counts as empty only when every column is DBNull. Cells holding
                        // empty strings are not DBNull, so such a row is processed, and every
                        // field test below then leaves its property unset.
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            // isRowEmpty is overwritten on every column, so after the loop it
                            // reflects only the last column. The ColumnCount test below supplies
                            // the "all columns" part.
                            isRowEmpty = drI.IsNull(dt.Columns[col]);
                            if (isRowEmpty == true)
                            {
                                ColumnCount = ColumnCount + 1;
                                // Until every column so far has been null, the flag is pushed back
                                // to false. With 4 columns it can end true only when all 4 are
                                // DBNull.
                                if (ColumnCount != dt.Columns.Count)
                                {
                                    isRowEmpty = false;
                                }
                            }
                        }
                        // Both conditions are needed. If the last column is null but an earlier
                        // one has a value, ColumnCount is 3 of 4 and the row is kept. A table with
                        // no columns never takes this branch, because isRowEmpty stays false.
                        if (isRowEmpty == true && ColumnCount == dt.Columns.Count)
                        {
                            // Fully empty rows are dropped silently. No entry is added and no
                            // prompt is shown.
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    // Fresh entry for each row. It is added to the collection only after every
                    // column block below has finished. A "Cancel" anywhere further down discards
                    // it together with any unit-of-measure or vendor objects already built for the
                    // row.
                    POSItemInventoryQBEntry POSItemInventoryQBEntryAdd = new POSItemInventoryQBEntry();
                    // ALU column: text limit 20. When it is within the limit, it also drives a
                    // name lookup that can fill Desc1. When the column is absent, ALU stays unset.
                    if (dt.Columns.Contains("ALU"))
                    {

                        // DBNull.ToString() returns an empty string, so missing and blank cells
                        // alike leave ALU unset. A cell holding only spaces is not empty and goes
                        // through the length check like any other text.
                        if (drI["ALU"].ToString() != string.Empty)
                        {
                            // Limit is inclusive. A 20-character ALU passes untouched, and 21 or
                            // more characters trigger the prompt.
                            if (drI["ALU"].ToString().Length > 20)
                            {
                                // Prompt only while isIgnoreAll is false. After an earlier "Abort"
                                // the over-long value is kept whole, as the else branch below
                                // does.
                                if (isIgnoreAll == false)
                                {
                                    // Blocks until the user answers. The answer is compared below
                                    // by its DialogResult name. The same four-way handling repeats
                                    // in every column block of this method.
                                    DialogResult result1 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ALU (" + drI["ALU"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    // "Cancel" skips this row: the entry built so far is discarded
                                    // and the loop continues with the next row.
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        // "No" stops the whole import. Null goes back to the
                                        // caller, and entries already built for earlier rows are
                                        // lost with the collection.
                                        return null;
                                    }
                                    else
                                    {
                                        // Only "Ignore" and "Abort" assign a value here. Any other
                                        // answer leaves ALU unset, and the row carries on with the
                                        // next column.
                                        if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // "Ignore" keeps the first 20 characters. A
                                            // 25-character ALU loses its last 5.
                                            POSItemInventoryQBEntryAdd.ALU = drI["ALU"].ToString().Substring(0, 20);
                                        }

                                        // "Abort" differs from "Ignore" in two ways: the value is
                                        // kept at full length, and prompting is switched off for
                                        // the rest of this row and for all later rows of this
                                        // import.
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ALU = drI["ALU"].ToString();
                                        }

                                    }
                                    
                                }
                                else
                                {
                                    // Prompting was switched off by an earlier "Abort", so the
                                    // over-long value is stored whole with no question asked.
                                    POSItemInventoryQBEntryAdd.ALU = drI["ALU"].ToString();
                                }
                            }
                            else
                            {
                                // Only a value within the limit reaches the name lookup. An
                                // over-long ALU, even if kept through "Ignore" or "Abort", never
                                // triggers one.
                                POSItemInventoryQBEntryAdd.ALU = drI["ALU"].ToString();
                                if (POSItemInventoryQBEntryAdd.ALU != null)
                                {
                                    string ItemName = string.Empty;
                                    // The ALU goes in the third argument with the UPC argument
                                    // null. The UPC block further down makes the mirror call with
                                    // the UPC in the second argument.
                                    ItemName = Streams.QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, POSItemInventoryQBEntryAdd.ALU);
                                    // A non-null name replaces Desc1. Later blocks can still
                                    // override it: a non-empty Desc1 column is processed after
                                    // this one, and a UPC lookup after that. The final precedence
                                    // is UPC lookup, then the Desc1 column, then the ALU lookup.
                                    if (ItemName != null)
                                    {
                                        POSItemInventoryQBEntryAdd.Desc1 = ItemName;
                                    }
                                }
                            }
                        }
                    }
                    // Attribute column: text limit 12. "Ignore" keeps the first 12 characters, so
                    // a 15-character value loses its last 3.
                    if (dt.Columns.Contains("Attribute"))
                    {

                        if (drI["Attribute"].ToString() != string.Empty)
                        {
                            if (drI["Attribute"].ToString().Length > 12)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result2 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Attribute (" + drI["Attribute"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result2) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result2) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result2) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Attribute= drI["Attribute"].ToString().Substring(0, 12);
                                        }

                                        if (Convert.ToString(result2) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Attribute = drI["Attribute"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Attribute= drI["Attribute"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Attribute= drI["Attribute"].ToString();
                            }
                        }
                    }
                    // COGSAccount column: text limit 31. "Ignore" keeps the first 31 characters.
                    // No account lookup or validation happens here; the text is stored as read.
                    if (dt.Columns.Contains("COGSAccount"))
                    {

                        if (drI["COGSAccount"].ToString() != string.Empty)
                        {
                            if (drI["COGSAccount"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result3 = DataProcessingBlocks.CommonUtilities.ShowMessage("This COGSAccount (" + drI["COGSAccount"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result3) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result3) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result3) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.COGSAccount = drI["COGSAccount"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result3) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.COGSAccount = drI["COGSAccount"].ToString();
                                        }
                                    }

                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.COGSAccount = drI["COGSAccount"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.COGSAccount = drI["COGSAccount"].ToString();
                            }
                        }
                    }
                    // Cost column: must parse as a decimal. A valid value is rewritten in a
                    // fixed-width format, and invalid text is kept raw only if the user allows it.
                    if (dt.Columns.Contains("Cost"))
                    {

                        // A blank cell leaves Cost unset. It does not become zero.
                        if (drI["Cost"].ToString() != string.Empty)
                        {
                            decimal num;
                            // Parsing uses the current culture. The parsed decimal is only a
                            // validity test; the string is converted again to a double for
                            // formatting below.
                            if (!decimal.TryParse(drI["Cost"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result4 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Cost( " + drI["Cost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result4) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result4) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result4) == "Ignore")
                                        {
                                            // "Ignore" stores the unparsable text exactly as read.
                                            // Nothing is truncated for numeric fields, so "Ignore"
                                            // and "Abort" store the same string and differ only in
                                            // switching off later prompts.
                                            POSItemInventoryQBEntryAdd.Cost = drI["Cost"].ToString();
                                        }

                                        if (Convert.ToString(result4) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Cost = drI["Cost"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    // With prompting switched off, unparsable text is stored raw.
                                    // It is not formatted and not replaced by zero.
                                    POSItemInventoryQBEntryAdd.Cost = drI["Cost"].ToString();
                                }
                            }
                            else
                            {
                                // Fixed format with at least 8 integer digits and exactly 6
                                // decimals. "12.5" becomes "00000012.500000", and "-3" becomes
                                // "-00000003.000000". Longer integer parts are not cut:
                                // "123456789" becomes "123456789.000000". Extra decimals are
                                // rounded: "0.1234567" becomes "00000000.123457".
                                POSItemInventoryQBEntryAdd.Cost = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Cost"].ToString()));

                            }

                        }
                    }
                    // Department column: text limit 31. The department text from the sheet is
                    // stored in DepartmentListID as read; no lookup here turns it into an ID.
                    if (dt.Columns.Contains("Department"))
                    {

                        if (drI["Department"].ToString() != string.Empty)
                        {
                            if (drI["Department"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result5 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Department (" + drI["Department"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result5) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result5) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result5) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.DepartmentListID = drI["Department"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result5) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.DepartmentListID = drI["Department"].ToString();
                                        }

                                    }

                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.DepartmentListID = drI["Department"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.DepartmentListID = drI["Department"].ToString();
                            }
                        }
                    }
                    // Desc1 column: text limit 30. This block runs after the ALU lookup. A
                    // non-empty Desc1 cell replaces any name found by ALU, and a blank cell leaves
                    // that name in place.
                    if (dt.Columns.Contains("Desc1"))
                    {

                        if (drI["Desc1"].ToString() != string.Empty)
                        {
                            if (drI["Desc1"].ToString().Length > 30)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result6 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Desc1 (" + drI["Desc1"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result6) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result6) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result6) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Desc1 = drI["Desc1"].ToString().Substring(0, 30);
                                        }

                                        if (Convert.ToString(result6) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Desc1 = drI["Desc1"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Desc1 = drI["Desc1"].ToString();
                                }
                            }
                            else
                            {
                                // Overwrites a Desc1 set by the ALU lookup above. The UPC lookup
                                // further down can still overwrite this value.
                                POSItemInventoryQBEntryAdd.Desc1 = drI["Desc1"].ToString();
                            }

                        }
                    }
                    // Desc2 column: text limit 500. "Ignore" keeps the first 500 characters.
                    if (dt.Columns.Contains("Desc2"))
                    {
                        if (drI["Desc2"].ToString() != string.Empty)
                        {
                            if (drI["Desc2"].ToString().Length > 500)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result7 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Desc2 (" + drI["Desc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result7) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result7) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result7) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Desc2 = drI["Desc2"].ToString().Substring(0, 500);
                                        }

                                        if (Convert.ToString(result7) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Desc2= drI["Desc2"].ToString();
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Desc2 = drI["Desc2"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Desc2 = drI["Desc2"].ToString();
                            }
                        }
                    }
                    // IncomeAccount column: text limit 30, one less than COGSAccount. The text is
                    // stored as read.
                    if (dt.Columns.Contains("IncomeAccount"))
                    {

                        if (drI["IncomeAccount"].ToString() != string.Empty)
                        {
                            if (drI["IncomeAccount"].ToString().Length > 30)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result8 = DataProcessingBlocks.CommonUtilities.ShowMessage("This IncomeAccount (" + drI["IncomeAccount"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result8) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result8) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result8) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.IncomeAccount = drI["IncomeAccount"].ToString().Substring(0, 30);
                                        }

                                        if (Convert.ToString(result8) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.IncomeAccount= drI["IncomeAccount"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.IncomeAccount = drI["IncomeAccount"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.IncomeAccount = drI["IncomeAccount"].ToString();
                            }
                        }
                    }
                    // IsEligibleForCommission column. It accepts an integer or the words
                    // true/false and is stored as the string "true" or "false". The same rules
                    // apply to IsPrintingTags, IsUnorderable, IsEligibleForRewards and IsWebItem
                    // below.
                    if (dt.Columns.Contains("IsEligibleForCommission"))
                    {

                        if (drI["IsEligibleForCommission"].ToString() != "<None>" && drI["IsEligibleForCommission"].ToString() != string.Empty)
                        {
                            Int32 IsEligibleForCommission = 0;
                            // Any integer the default Int32 parser accepts counts, including a
                            // sign and surrounding spaces. " 1 " is accepted, but "1.0" and "1e0"
                            // are not and fall through to the word check.
                            if (Int32.TryParse(drI["IsEligibleForCommission"].ToString(), out IsEligibleForCommission))
                            {
                                // Positive means true, and zero or negative means false. "5" gives
                                // "true", "0" gives "false" and "-1" gives "false".
                                POSItemInventoryQBEntryAdd.IsEligibleForCommission = Convert.ToInt32(drI["IsEligibleForCommission"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strWarningMessage = string.Empty;

                                // Words are matched without regard to case and stored in lower
                                // case. "TRUE" and "True" both become "true".
                                if (drI["IsEligibleForCommission"].ToString().ToLower() == "true")
                                {
                                    POSItemInventoryQBEntryAdd.IsEligibleForCommission = drI["IsEligibleForCommission"].ToString().ToLower();
                                }
                                else if (drI["IsEligibleForCommission"].ToString().ToLower() == "false")
                                {
                                    POSItemInventoryQBEntryAdd.IsEligibleForCommission = drI["IsEligibleForCommission"].ToString().ToLower();
                                }
                                else
                                {
                                    // Any other text, such as "yes", "Y" or "1.5", marks the value
                                    // for the prompt below.
                                    strWarningMessage = "IsEligibleForCommission";
                                }

                                // strWarningMessage serves only as a flag here. Its content is
                                // never shown; the prompt builds its own message.
                                if (strWarningMessage != string.Empty)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result9 = DataProcessingBlocks.CommonUtilities.ShowMessage("This IsEligibleForCommission(" + drI["IsEligibleForCommission"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result9) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result9) == "No")
                                        {
                                            return null;
                                        }
                                        else
                                        {
                                            if (Convert.ToString(result9) == "Ignore")
                                            {
                                                // "Ignore" and "Abort" store the text exactly as
                                                // typed. It is not lower-cased or converted, so
                                                // "yes" stays "yes".
                                                POSItemInventoryQBEntryAdd.IsEligibleForCommission = drI["IsEligibleForCommission"].ToString();
                                            }

                                            if (Convert.ToString(result9) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                POSItemInventoryQBEntryAdd.IsEligibleForCommission = drI["IsEligibleForCommission"].ToString();
                                            }
                                        }
                                       
                                    }
                                    else
                                    {
                                        // With prompting switched off, text that is neither an
                                        // integer nor true/false is stored unchanged.
                                        POSItemInventoryQBEntryAdd.IsEligibleForCommission = drI["IsEligibleForCommission"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // IsPrintingTags column: same flag rules as IsEligibleForCommission. Integers
                    // above zero give "true", true/false words are lower-cased, and anything else
                    // goes to the prompt.
                    if (dt.Columns.Contains("IsPrintingTags"))
                    {

                        // "<None>" (exact case) and blank cells leave IsPrintingTags unset.
                        if (drI["IsPrintingTags"].ToString() != "<None>" && drI["IsPrintingTags"].ToString() != string.Empty)
                        {
                            int NIsPrintingTags = 0;
                            if (Int32.TryParse(drI["IsPrintingTags"].ToString(), out NIsPrintingTags))
                            {
                                POSItemInventoryQBEntryAdd.IsPrintingTags = Convert.ToInt32(drI["IsPrintingTags"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strWarningMessage = string.Empty;
                                if (drI["IsPrintingTags"].ToString().ToLower() == "true")
                                {
                                    POSItemInventoryQBEntryAdd.IsPrintingTags = drI["IsPrintingTags"].ToString().ToLower();
                                }
                                else if (drI["IsPrintingTags"].ToString().ToLower() == "false")
                                {
                                    POSItemInventoryQBEntryAdd.IsPrintingTags = drI["IsPrintingTags"].ToString().ToLower();
                                }
                                else
                                {
                                    strWarningMessage = "IsPrintingTags";
                                }
                                if (strWarningMessage != string.Empty)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result10 = DataProcessingBlocks.CommonUtilities.ShowMessage("This IsPrintingTags(" + drI["IsPrintingTags"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result10) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result10) == "No")
                                        {
                                            return null;
                                        }
                                        else
                                        {
                                            if (Convert.ToString(result10) == "Ignore")
                                            {
                                                POSItemInventoryQBEntryAdd.IsPrintingTags = drI["IsPrintingTags"].ToString();
                                            }

                                            if (Convert.ToString(result10) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                POSItemInventoryQBEntryAdd.IsPrintingTags = drI["IsPrintingTags"].ToString();
                                            }
                                        }

                                        
                                    }
                                    else
                                    {
                                        POSItemInventoryQBEntryAdd.IsPrintingTags = drI["IsPrintingTags"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // IsUnorderable column: same flag rules. A positive integer gives "true", and
                    // zero or a negative gives "false".
                    if (dt.Columns.Contains("IsUnorderable"))
                    {

                        // "<None>" (exact case) and blank cells leave IsUnorderable unset.
                        if (drI["IsUnorderable"].ToString() != "<None>" && drI["IsUnorderable"].ToString() != string.Empty)
                        {
                            Int32 unorderable = 0;

                            if (Int32.TryParse(drI["IsUnorderable"].ToString(), out unorderable))
                            {
                                POSItemInventoryQBEntryAdd.IsUnorderable = Convert.ToInt32(drI["IsUnorderable"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strWarningMessage = string.Empty;
                                if (drI["IsUnorderable"].ToString().ToLower() == "true")
                                {
                                    POSItemInventoryQBEntryAdd.IsUnorderable = drI["IsUnorderable"].ToString().ToLower();
                                }
                                else if (drI["IsUnorderable"].ToString().ToLower() == "false")
                                {
                                    POSItemInventoryQBEntryAdd.IsUnorderable = drI["IsUnorderable"].ToString().ToLower();
                                }
                                else
                                {
                                    strWarningMessage = "IsUnorderable";
                                }
                                if (strWarningMessage != string.Empty)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result11 = DataProcessingBlocks.CommonUtilities.ShowMessage("This IsUnorderable(" + drI["IsUnorderable"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result11) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result11) == "No")
                                        {
                                            return null;
                                        }
                                        else
                                        {
                                            if (Convert.ToString(result11) == "Ignore")
                                            {
                                                POSItemInventoryQBEntryAdd.IsUnorderable = drI["IsUnorderable"].ToString();
                                            }

                                            if (Convert.ToString(result11) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                POSItemInventoryQBEntryAdd.IsUnorderable = drI["IsUnorderable"].ToString();
                                            }

                                        }

                                        
                                    }
                                    else
                                    {
                                        POSItemInventoryQBEntryAdd.IsUnorderable = drI["IsUnorderable"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // IsEligibleForRewards column: same flag rules. For example, "False" is stored
                    // as "false".
                    if (dt.Columns.Contains("IsEligibleForRewards"))
                    {

                        // "<None>" (exact case) and blank cells leave IsEligibleForRewards unset.
                        if (drI["IsEligibleForRewards"].ToString() != "<None>" && drI["IsEligibleForRewards"].ToString() != string.Empty)
                        {
                            Int32 IsEligibleForRewards = 0;
                            if (Int32.TryParse(drI["IsEligibleForRewards"].ToString(), out IsEligibleForRewards))
                            {
                                POSItemInventoryQBEntryAdd.IsEligibleForRewards = Convert.ToInt32(drI["IsEligibleForRewards"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strWarningMessage =string.Empty;
                                if (drI["IsEligibleForRewards"].ToString().ToLower() == "true")
                                {
                                    POSItemInventoryQBEntryAdd.IsEligibleForRewards = drI["IsEligibleForRewards"].ToString().ToLower();
                                }
                                else if (drI["IsEligibleForRewards"].ToString().ToLower() == "false")
                                {
                                    POSItemInventoryQBEntryAdd.IsEligibleForRewards = drI["IsEligibleForRewards"].ToString().ToLower();
                                }
                                else
                                {
                                    strWarningMessage = "IsEligibleForRewards";
                                }

                                if (strWarningMessage != string.Empty)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result12 = DataProcessingBlocks.CommonUtilities.ShowMessage("This IsEligibleForRewards(" + drI["IsEligibleForRewards"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result12) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result12) == "No")
                                        {
                                            return null;
                                        }
                                        else
                                        {
                                            if (Convert.ToString(result12) == "Ignore")
                                            {
                                                POSItemInventoryQBEntryAdd.IsEligibleForRewards = drI["IsEligibleForRewards"].ToString();
                                            }

                                            if (Convert.ToString(result12) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                POSItemInventoryQBEntryAdd.IsEligibleForRewards = drI["IsEligibleForRewards"].ToString();
                                            }
                                        }
                                        
                                    }
                                    else
                                    {
                                        POSItemInventoryQBEntryAdd.IsEligibleForRewards = drI["IsEligibleForRewards"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // IsWebItem column: same flag rules. Text that is not understood is either
                    // prompted about or, once prompting is off, stored raw.
                    if (dt.Columns.Contains("IsWebItem"))
                    {

                        // "<None>" (exact case) and blank cells leave IsWebItem unset.
                        if (drI["IsWebItem"].ToString() != "<None>" && drI["IsWebItem"].ToString() != string.Empty)
                        {
                            Int32 WebItem = 0;
                            if (Int32.TryParse(drI["IsWebItem"].ToString(), out WebItem))
                            {
                                POSItemInventoryQBEntryAdd.IsWebItem = Convert.ToInt32(drI["IsWebItem"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strWarningMessage=string.Empty;
                                if (drI["IsWebItem"].ToString().ToLower() == "true")
                                {
                                    POSItemInventoryQBEntryAdd.IsWebItem = drI["IsWebItem"].ToString().ToLower();
                                }
                                else if (drI["IsWebItem"].ToString().ToLower() == "false")
                                {
                                    POSItemInventoryQBEntryAdd.IsWebItem = drI["IsWebItem"].ToString().ToLower();
                                }
                                else
                                {
                                    strWarningMessage = "IsWebItem";
                                }
                                if (strWarningMessage != string.Empty)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result13 = DataProcessingBlocks.CommonUtilities.ShowMessage("This IsWebItem(" + drI["IsWebItem"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result13) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result13) == "No")
                                        {
                                            return null;
                                        }
                                        else
                                        {
                                            if (Convert.ToString(result13) == "Ignore")
                                            {
                                                POSItemInventoryQBEntryAdd.IsWebItem = drI["IsWebItem"].ToString();
                                            }

                                            if (Convert.ToString(result13) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                POSItemInventoryQBEntryAdd.IsWebItem = drI["IsWebItem"].ToString();
                                            }
                                        }
                                        
                                    }
                                    else
                                    {
                                        POSItemInventoryQBEntryAdd.IsWebItem = drI["IsWebItem"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // ItemType column: matched against the ItemType enum. Unlike the other columns
                    // it never prompts, so isIgnoreAll has no effect here.
                    if (dt.Columns.Contains("ItemType"))
                    {

                        if (drI["ItemType"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Enum.Parse is told to ignore case, so any casing of a member
                                // name is stored with the member's declared casing. Numeric text
                                // also parses: it yields the member with that value, or the number
                                // itself as text when no member has it.
                                POSItemInventoryQBEntryAdd.ItemType = Convert.ToString((ItemType)Enum.Parse(typeof(ItemType), drI["ItemType"].ToString(), true));
                            }
                            catch
                            {
                                // Text Enum.Parse rejects is stored raw without a prompt, and the
                                // row continues.
                                POSItemInventoryQBEntryAdd.ItemType = drI["ItemType"].ToString();
                            }
                        }
                    }
                    // MarginPercent column: checked only for length (limit 30), not parsed as a
                    // number. Text such as "abc" is accepted and stored as read.
                    if (dt.Columns.Contains("MarginPercent"))
                    {

                        if (drI["MarginPercent"].ToString() != string.Empty)
                        {
                            if (drI["MarginPercent"].ToString().Length > 30)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result14 = DataProcessingBlocks.CommonUtilities.ShowMessage("This MarginPercent(" + drI["MarginPercent"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result14) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result14) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result14) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.MarginPercent = drI["MarginPercent"].ToString().Substring(0, 30);
                                        }

                                        if (Convert.ToString(result14) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.MarginPercent = drI["MarginPercent"].ToString();
                                        }
                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.MarginPercent = drI["MarginPercent"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.MarginPercent = drI["MarginPercent"].ToString();
                            }

                        }
                    }
                    // MSRP column: must parse as a decimal. It follows the same rules and the same
                    // fixed format as Cost. For example, "19.99" becomes "00000019.990000".
                    if (dt.Columns.Contains("MSRP"))
                    {

                        if (drI["MSRP"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["MSRP"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result15 = DataProcessingBlocks.CommonUtilities.ShowMessage("This MSRP( " + drI["MSRP"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result15) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result15) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result15) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.MSRP = drI["MSRP"].ToString();
                                        }

                                        if (Convert.ToString(result15) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.MSRP = drI["MSRP"].ToString();
                                        }
                                    }

                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.MSRP = drI["MSRP"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.MSRP = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["MSRP"].ToString()));

                            }

                        }
                    }
                    // OnHandStore01 column: checked only for length (limit 20), not parsed as a
                    // number. "Ignore" keeps the first 20 characters. The other nineteen
                    // OnHandStore columns follow the same rules, each independently.
                    if (dt.Columns.Contains("OnHandStore01"))
                    {

                        if (drI["OnHandStore01"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore01"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result16 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore01(" + drI["OnHandStore01"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result16) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result16) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result16) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore01 = drI["OnHandStore01"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result16) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore01 = drI["OnHandStore01"].ToString();
                                        }
                                    }

                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore01 = drI["OnHandStore01"].ToString();
                                }
                            }

                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore01 = drI["OnHandStore01"].ToString();
                            }
                        }
                    }
                    // OnHandStore02 column: length limit 20 only. Any text within the limit is
                    // stored as read.
                    if (dt.Columns.Contains("OnHandStore02"))
                    {

                        if (drI["OnHandStore02"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore02"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result17 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore02(" + drI["OnHandStore02"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result17) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result17) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result17) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore02 = drI["OnHandStore02"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result17) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore02 = drI["OnHandStore02"].ToString();
                                        }

                                    }

                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore02 = drI["OnHandStore02"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore02 = drI["OnHandStore02"].ToString();
                            }

                        }
                    }
                    // OnHandStore03 column: length limit 20 only. A blank cell leaves the property
                    // unset rather than zero.
                    if (dt.Columns.Contains("OnHandStore03"))
                    {

                        if (drI["OnHandStore03"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore03"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result18 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore03(" + drI["OnHandStore03"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result18) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result18) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result18) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore03 = drI["OnHandStore03"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result18) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore03 = drI["OnHandStore03"].ToString();
                                        }
                                    }

                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore03 = drI["OnHandStore03"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore03 = drI["OnHandStore03"].ToString();
                            }

                        }
                    }
                    // OnHandStore04 column: length limit 20 only. "Ignore" keeps the first 20
                    // characters.
                    if (dt.Columns.Contains("OnHandStore04"))
                    {

                        if (drI["OnHandStore04"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore04"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result19 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore04(" + drI["OnHandStore04"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result19) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result19) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result19) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore04 = drI["OnHandStore04"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result19) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore04 = drI["OnHandStore04"].ToString();
                                        }
                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore04 = drI["OnHandStore04"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore04 = drI["OnHandStore04"].ToString();
                            }

                        }
                    }
                    // OnHandStore05 column: length limit 20 only. Its value is independent of the
                    // other store columns.
                    if (dt.Columns.Contains("OnHandStore05"))
                    {

                        if (drI["OnHandStore05"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore05"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result20 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore05(" + drI["OnHandStore05"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result20) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result20) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result20) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore05 = drI["OnHandStore05"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result20) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore05 = drI["OnHandStore05"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore05 = drI["OnHandStore05"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore05 = drI["OnHandStore05"].ToString();
                            }

                        }
                    }
                    // OnHandStore06 column: length limit 20 only. Any text within the limit is
                    // stored as read.
                    if (dt.Columns.Contains("OnHandStore06"))
                    {

                        if (drI["OnHandStore06"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore06"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result21 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore06(" + drI["OnHandStore06"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result21) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result21) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result21) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore06 = drI["OnHandStore06"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result21) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore06 = drI["OnHandStore06"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore06 = drI["OnHandStore06"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore06 = drI["OnHandStore06"].ToString();
                            }

                        }
                    }
                    // OnHandStore07 column: length limit 20 only. A blank cell leaves the property
                    // unset.
                    if (dt.Columns.Contains("OnHandStore07"))
                    {

                        if (drI["OnHandStore07"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore07"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result22 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore07(" + drI["OnHandStore07"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result22) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result22) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result22) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore07 = drI["OnHandStore07"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result22) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore07 = drI["OnHandStore07"].ToString();
                                        }
                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore07 = drI["OnHandStore07"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore07 = drI["OnHandStore07"].ToString();
                            }

                        }
                    }
                    // OnHandStore08 column: length limit 20 only. "Ignore" keeps the first 20
                    // characters.
                    if (dt.Columns.Contains("OnHandStore08"))
                    {

                        if (drI["OnHandStore08"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore08"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result23 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore08(" + drI["OnHandStore08"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result23) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result23) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result23) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore08 = drI["OnHandStore08"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result23) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore08 = drI["OnHandStore08"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore08 = drI["OnHandStore08"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore08 = drI["OnHandStore08"].ToString();
                            }

                        }
                    }
                    // OnHandStore09 column: length limit 20 only. Any text within the limit is
                    // stored as read.
                    if (dt.Columns.Contains("OnHandStore09"))
                    {

                        if (drI["OnHandStore09"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore09"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result24 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore09(" + drI["OnHandStore09"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result24) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result24) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result24) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore09 = drI["OnHandStore09"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result24) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore09 = drI["OnHandStore09"].ToString();
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore09 = drI["OnHandStore09"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore09 = drI["OnHandStore09"].ToString();
                            }

                        }
                    }
                    // OnHandStore10 column: length limit 20 only. A blank cell leaves the property
                    // unset.
                    if (dt.Columns.Contains("OnHandStore10"))
                    {

                        if (drI["OnHandStore10"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore10"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result25 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore10(" + drI["OnHandStore10"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result25) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result25) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result25) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore10 = drI["OnHandStore10"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result25) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore10 = drI["OnHandStore10"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore10 = drI["OnHandStore10"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore10 = drI["OnHandStore10"].ToString();
                            }

                        }
                    }
                    // OnHandStore11 column: length limit 20 only. "Ignore" keeps the first 20
                    // characters.
                    if (dt.Columns.Contains("OnHandStore11"))
                    {

                        if (drI["OnHandStore11"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore11"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result26 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore11(" + drI["OnHandStore11"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result26) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result26) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result26) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore11 = drI["OnHandStore11"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result26) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore11 = drI["OnHandStore11"].ToString();
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore11 = drI["OnHandStore11"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore11 = drI["OnHandStore11"].ToString();
                            }

                        }
                    }
                    // OnHandStore12 column: length limit 20 only. Any text within the limit is
                    // stored as read.
                    if (dt.Columns.Contains("OnHandStore12"))
                    {

                        if (drI["OnHandStore12"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore12"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result27 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore12(" + drI["OnHandStore12"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result27) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result27) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result27) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore12 = drI["OnHandStore12"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result27) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore12 = drI["OnHandStore12"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore12 = drI["OnHandStore12"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore12 = drI["OnHandStore12"].ToString();
                            }

                        }
                    }
                    // OnHandStore13 column: length limit 20 only. A blank cell leaves the property
                    // unset.
                    if (dt.Columns.Contains("OnHandStore13"))
                    {

                        if (drI["OnHandStore13"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore13"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result28 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore13(" + drI["OnHandStore13"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result28) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result28) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result28) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore13 = drI["OnHandStore13"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result28) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore13 = drI["OnHandStore13"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore13 = drI["OnHandStore13"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore13 = drI["OnHandStore13"].ToString();
                            }

                        }
                    }
                    // OnHandStore14 column: length limit 20 only. "Ignore" keeps the first 20
                    // characters.
                    if (dt.Columns.Contains("OnHandStore14"))
                    {

                        if (drI["OnHandStore14"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore14"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result29 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore14(" + drI["OnHandStore14"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result29) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result29) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result29) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore14 = drI["OnHandStore14"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result29) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore14 = drI["OnHandStore14"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore14 = drI["OnHandStore14"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore14 = drI["OnHandStore14"].ToString();
                            }

                        }
                    }
                    // OnHandStore15 column: length limit 20 only. Any text within the limit is
                    // stored as read.
                    if (dt.Columns.Contains("OnHandStore15"))
                    {

                        if (drI["OnHandStore15"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore15"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result30 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore15(" + drI["OnHandStore15"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result30) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result30) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result30) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore15 = drI["OnHandStore15"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result30) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore15 = drI["OnHandStore15"].ToString();
                                        }
                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore15 = drI["OnHandStore15"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore15 = drI["OnHandStore15"].ToString();
                            }

                        }
                    }
                    // OnHandStore16 column: length limit 20 only. A blank cell leaves the property
                    // unset.
                    if (dt.Columns.Contains("OnHandStore16"))
                    {

                        if (drI["OnHandStore16"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore16"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result31 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore16(" + drI["OnHandStore16"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result31) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result31) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result31) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore16 = drI["OnHandStore16"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result31) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore16 = drI["OnHandStore16"].ToString();
                                        }
                                    }

                                    
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore16 = drI["OnHandStore16"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore16 = drI["OnHandStore16"].ToString();
                            }

                        }
                    }
                    // OnHandStore17 column: length limit 20 only. "Ignore" keeps the first 20
                    // characters.
                    if (dt.Columns.Contains("OnHandStore17"))
                    {

                        if (drI["OnHandStore17"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore17"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result32 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore17(" + drI["OnHandStore17"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result32) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result32) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result32) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore17 = drI["OnHandStore17"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result32) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore17 = drI["OnHandStore17"].ToString();
                                        }
                                    }

                                   
                                  
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore17 = drI["OnHandStore17"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore17 = drI["OnHandStore17"].ToString();
                            }

                        }
                    }
                    // OnHandStore18 column: length limit 20 only. Any text within the limit is
                    // stored as read.
                    if (dt.Columns.Contains("OnHandStore18"))
                    {

                        if (drI["OnHandStore18"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore18"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result33 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore18(" + drI["OnHandStore18"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result33) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result33) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result33) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore18 = drI["OnHandStore18"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result33) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore18 = drI["OnHandStore18"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore18 = drI["OnHandStore18"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore18 = drI["OnHandStore18"].ToString();
                            }

                        }
                    }
                    // OnHandStore19 column: length limit 20 only. A blank cell leaves the property
                    // unset.
                    if (dt.Columns.Contains("OnHandStore19"))
                    {

                        if (drI["OnHandStore19"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore19"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result34 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore19(" + drI["OnHandStore19"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result34) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result34) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result34) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore19 = drI["OnHandStore19"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result34) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore19 = drI["OnHandStore19"].ToString();
                                        }
                                    }

                                 
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore19 = drI["OnHandStore19"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore19 = drI["OnHandStore19"].ToString();
                            }

                        }
                    }
                    // OnHandStore20 column: length limit 20 only. This is the last of the
                    // per-store on-hand columns handled here.
                    if (dt.Columns.Contains("OnHandStore20"))
                    {

                        if (drI["OnHandStore20"].ToString() != string.Empty)
                        {
                            if (drI["OnHandStore20"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result35 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OnHandStore20(" + drI["OnHandStore20"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result35) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result35) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result35) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OnHandStore20 = drI["OnHandStore20"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result35) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OnHandStore20 = drI["OnHandStore20"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OnHandStore20 = drI["OnHandStore20"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OnHandStore20 = drI["OnHandStore20"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore01 column: checked only for length (limit 20), not parsed
                    // as a number. The other nineteen ReorderPointStore columns follow the same
                    // rules, each independently.
                    if (dt.Columns.Contains("ReorderPointStore01"))
                    {

                        if (drI["ReorderPointStore01"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore01"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result36 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore01(" + drI["ReorderPointStore01"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result36) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result36) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result36) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore01 = drI["ReorderPointStore01"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result36) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore01 = drI["ReorderPointStore01"].ToString();
                                        }
                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore01 = drI["ReorderPointStore01"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore01 = drI["ReorderPointStore01"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore02 column: length limit 20 only. Any text within the limit
                    // is stored as read.
                    if (dt.Columns.Contains("ReorderPointStore02"))
                    {

                        if (drI["ReorderPointStore02"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore02"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result37 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore02(" + drI["ReorderPointStore02"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result37) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result37) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result37) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore02 = drI["ReorderPointStore02"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result37) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore02 = drI["ReorderPointStore02"].ToString();
                                        }
                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore02 = drI["ReorderPointStore02"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore02 = drI["ReorderPointStore02"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore03 column: length limit 20 only. A blank cell leaves the
                    // property unset.
                    if (dt.Columns.Contains("ReorderPointStore03"))
                    {

                        if (drI["ReorderPointStore03"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore03"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result38 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore03(" + drI["ReorderPointStore03"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result38) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result38) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result38) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore03 = drI["ReorderPointStore03"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result38) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore03 = drI["ReorderPointStore03"].ToString();
                                        }
                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore03 = drI["ReorderPointStore03"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore03 = drI["ReorderPointStore03"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore04 column: length limit 20 only. "Ignore" keeps the first
                    // 20 characters.
                    if (dt.Columns.Contains("ReorderPointStore04"))
                    {

                        if (drI["ReorderPointStore04"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore04"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result39 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore04(" + drI["ReorderPointStore04"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result39) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result39) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result39) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore04 = drI["ReorderPointStore04"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result39) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore04 = drI["ReorderPointStore04"].ToString();
                                        }
                                    }

                                  
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore04 = drI["ReorderPointStore04"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore04 = drI["ReorderPointStore04"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore05 column: length limit 20 only. Any text within the limit
                    // is stored as read.
                    if (dt.Columns.Contains("ReorderPointStore05"))
                    {

                        if (drI["ReorderPointStore05"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore05"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result40 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore05(" + drI["ReorderPointStore05"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result40) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result40) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result40) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore05 = drI["ReorderPointStore05"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result40) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore05 = drI["ReorderPointStore05"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore05 = drI["ReorderPointStore05"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore05 = drI["ReorderPointStore05"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore06 column: length limit 20 only. A blank cell leaves the
                    // property unset.
                    if (dt.Columns.Contains("ReorderPointStore06"))
                    {

                        if (drI["ReorderPointStore06"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore06"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result41 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore06(" + drI["ReorderPointStore06"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result41) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result41) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result41) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore06 = drI["ReorderPointStore06"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result41) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore06 = drI["ReorderPointStore06"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore06 = drI["ReorderPointStore06"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore06 = drI["ReorderPointStore06"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore07 column: length limit 20 only. "Ignore" keeps the first
                    // 20 characters.
                    if (dt.Columns.Contains("ReorderPointStore07"))
                    {

                        if (drI["ReorderPointStore07"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore07"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result42 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore07(" + drI["ReorderPointStore07"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result42) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result42) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result42) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore07 = drI["ReorderPointStore07"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result42) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore07 = drI["ReorderPointStore07"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore07 = drI["ReorderPointStore07"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore07 = drI["ReorderPointStore07"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore08 column: length limit 20 only. Any text within the limit
                    // is stored as read.
                    if (dt.Columns.Contains("ReorderPointStore08"))
                    {

                        if (drI["ReorderPointStore08"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore08"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result43 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore08(" + drI["ReorderPointStore08"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result43) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result43) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result43) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore08 = drI["ReorderPointStore08"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result43) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore08 = drI["ReorderPointStore08"].ToString();
                                        }

                                    }

                                    
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore08 = drI["ReorderPointStore08"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore08 = drI["ReorderPointStore08"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore09 column: length limit 20 only. A blank cell leaves the
                    // property unset.
                    if (dt.Columns.Contains("ReorderPointStore09"))
                    {

                        if (drI["ReorderPointStore09"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore09"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result44 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore09(" + drI["ReorderPointStore09"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result44) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result44) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result44) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore09 = drI["ReorderPointStore09"] .ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result44) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore09 = drI["ReorderPointStore09"].ToString();
                                        }

                                    }

                                   
                                  
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore09 = drI["ReorderPointStore09"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore09 = drI["ReorderPointStore09"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore10 column: length limit 20 only. "Ignore" keeps the first
                    // 20 characters.
                    if (dt.Columns.Contains("ReorderPointStore10"))
                    {

                        if (drI["ReorderPointStore10"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore10"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result45 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore10(" + drI["ReorderPointStore10"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result45) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result45) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result45) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore10 = drI["ReorderPointStore10"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result45) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore10 = drI["ReorderPointStore10"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore10 = drI["ReorderPointStore10"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore10 = drI["ReorderPointStore10"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore11 column: length limit 20 only. Any text within the limit
                    // is stored as read.
                    if (dt.Columns.Contains("ReorderPointStore11"))
                    {

                        if (drI["ReorderPointStore11"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore11"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result46 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore11(" + drI["ReorderPointStore11"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result46) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result46) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result46) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore11 = drI["ReorderPointStore11"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result46) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore11 = drI["ReorderPointStore11"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore11 = drI["ReorderPointStore11"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore11 = drI["ReorderPointStore11"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore12 column: length limit 20 only. A blank cell leaves the
                    // property unset.
                    if (dt.Columns.Contains("ReorderPointStore12"))
                    {

                        if (drI["ReorderPointStore12"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore12"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result47 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore12(" + drI["ReorderPointStore12"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result47) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result47) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result47) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore12 = drI["ReorderPointStore12"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result47) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore12 = drI["ReorderPointStore12"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore12 = drI["ReorderPointStore12"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore12 = drI["ReorderPointStore12"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore13 column: length limit 20 only. "Ignore" keeps the first
                    // 20 characters.
                    if (dt.Columns.Contains("ReorderPointStore13"))
                    {

                        if (drI["ReorderPointStore13"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore13"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result48 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore13(" + drI["ReorderPointStore13"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result48) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result48) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result48) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore13 = drI["ReorderPointStore13"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result48) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore13 = drI["ReorderPointStore13"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore13 = drI["ReorderPointStore13"].ToString();


                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore13 = drI["ReorderPointStore13"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore14 column: length limit 20 only. Any text within the limit
                    // is stored as read.
                    if (dt.Columns.Contains("ReorderPointStore14"))
                    {

                        if (drI["ReorderPointStore14"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore14"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result49 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore14(" + drI["ReorderPointStore14"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result49) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result49) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result49) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore14 = drI["ReorderPointStore14"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result49) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore14 = drI["ReorderPointStore14"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore14 = drI["ReorderPointStore14"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore14 = drI["ReorderPointStore14"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore15 column: length limit 20 only. A blank cell leaves the
                    // property unset.
                    if (dt.Columns.Contains("ReorderPointStore15"))
                    {

                        if (drI["ReorderPointStore15"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore15"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result50 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore15(" + drI["ReorderPointStore15"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result50) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result50) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result50) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore15 = drI["ReorderPointStore15"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result50) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore15 = drI["ReorderPointStore15"].ToString();
                                        }
                                    }

                                    
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore15 = drI["ReorderPointStore15"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore15 = drI["ReorderPointStore15"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore16 column: length limit 20 only. "Ignore" keeps the first
                    // 20 characters.
                    if (dt.Columns.Contains("ReorderPointStore16"))
                    {

                        if (drI["ReorderPointStore16"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore16"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result51 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore16(" + drI["ReorderPointStore16"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result51) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result51) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result51) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore16 = drI["ReorderPointStore16"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result51) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore16 = drI["ReorderPointStore16"].ToString();
                                        }
                                    }

                                   
                                  
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore16 = drI["ReorderPointStore16"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore16 = drI["ReorderPointStore16"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore17 column: length limit 20 only. Any text within the limit
                    // is stored as read.
                    if (dt.Columns.Contains("ReorderPointStore17"))
                    {

                        if (drI["ReorderPointStore17"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore17"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result52 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore17(" + drI["ReorderPointStore17"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result52) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result52) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result52) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore17 = drI["ReorderPointStore17"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result52) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore17 = drI["ReorderPointStore17"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore17 = drI["ReorderPointStore17"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore17 = drI["ReorderPointStore17"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore18 column: length limit 20 only. A blank cell leaves the
                    // property unset.
                    if (dt.Columns.Contains("ReorderPointStore18"))
                    {

                        if (drI["ReorderPointStore18"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore18"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result53 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore18(" + drI["ReorderPointStore18"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result53) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result53) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result53) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore18 = drI["ReorderPointStore18"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result53) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore18 = drI["ReorderPointStore18"].ToString();
                                        }

                                    }

                                    
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore18 = drI["ReorderPointStore18"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore18 = drI["ReorderPointStore18"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore19 column: length limit 20 only. "Ignore" keeps the first
                    // 20 characters.
                    if (dt.Columns.Contains("ReorderPointStore19"))
                    {

                        if (drI["ReorderPointStore19"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore19"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result54 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore19(" + drI["ReorderPointStore19"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result54) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result54) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result54) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore19 = drI["ReorderPointStore19"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result54) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore19 = drI["ReorderPointStore19"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore19 = drI["ReorderPointStore19"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore19 = drI["ReorderPointStore19"].ToString();
                            }

                        }
                    }
                    // ReorderPointStore20 column: length limit 20 only. The item-wide ReorderPoint
                    // column further down is a separate field.
                    if (dt.Columns.Contains("ReorderPointStore20"))
                    {

                        if (drI["ReorderPointStore20"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPointStore20"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result55 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPointStore20(" + drI["ReorderPointStore20"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result55) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result55) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result55) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPointStore20 = drI["ReorderPointStore20"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result55) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPointStore20 = drI["ReorderPointStore20"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPointStore20 = drI["ReorderPointStore20"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPointStore20 = drI["ReorderPointStore20"].ToString();
                            }

                        }
                    }
                    // OrderByUnit column: text limit 20. It is stored as read and not checked
                    // against the unit-of-measure columns.
                    if (dt.Columns.Contains("OrderByUnit"))
                    {

                        if (drI["OrderByUnit"].ToString() != string.Empty)
                        {
                            if (drI["OrderByUnit"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result56 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OrderByUnit(" + drI["OrderByUnit"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result56) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result56) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result56) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OrderByUnit = drI["OrderByUnit"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result56) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OrderByUnit = drI["OrderByUnit"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OrderByUnit = drI["OrderByUnit"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OrderByUnit = drI["OrderByUnit"].ToString();
                            }

                        }
                    }
                    // OrderCost column: must parse as a decimal. It uses the fixed
                    // "00000000.000000" format, so "7" becomes "00000007.000000".
                    if (dt.Columns.Contains("OrderCost"))
                    {

                        if (drI["OrderCost"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["OrderCost"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result57 = DataProcessingBlocks.CommonUtilities.ShowMessage("This OrderCost( " + drI["OrderCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result57) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result57) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result57) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.OrderCost = drI["OrderCost"].ToString();
                                        }

                                        if (Convert.ToString(result57) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.OrderCost = drI["OrderCost"].ToString();
                                        }

                                    }

                                 
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.OrderCost = drI["OrderCost"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.OrderCost = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["OrderCost"].ToString()));

                            }

                        }
                    }
                    // Price1 column: must parse as a decimal. For example, "4.5" becomes
                    // "00000004.500000". Price2 to Price5 below follow the same rules
                    // independently.
                    if (dt.Columns.Contains("Price1"))
                    {

                        if (drI["Price1"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Price1"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result58 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Price1( " + drI["Price1"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result58) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result58) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result58) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Price1 = drI["Price1"].ToString();
                                        }

                                        if (Convert.ToString(result58) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Price1 = drI["Price1"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Price1 = drI["Price1"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Price1 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Price1"].ToString()));

                            }

                        }
                    }
                    // Price2 column: decimal check and fixed format, the same as Price1.
                    // Unparsable text is stored raw only after "Ignore" or "Abort", or once
                    // prompting is off.
                    if (dt.Columns.Contains("Price2"))
                    {

                        if (drI["Price2"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Price2"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result59 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Price2( " + drI["Price2"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result59) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result59) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result59) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Price2 = drI["Price2"].ToString();
                                        }

                                        if (Convert.ToString(result59) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Price2 = drI["Price2"].ToString();
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Price2 = drI["Price2"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Price2 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Price2"].ToString()));

                            }

                        }
                    }
                    // Price3 column: decimal check and fixed format, the same as Price1. A blank
                    // cell leaves the price unset rather than zero.
                    if (dt.Columns.Contains("Price3"))
                    {

                        if (drI["Price3"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Price3"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result60 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Price3( " + drI["Price3"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result60) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result60) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result60) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Price3 = drI["Price3"].ToString();
                                        }

                                        if (Convert.ToString(result60) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Price3 = drI["Price3"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Price3 = drI["Price3"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Price3 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Price3"].ToString()));

                            }

                        }
                    }
                    // Price4 column: decimal check and fixed format, the same as Price1. Values
                    // are rounded to 6 decimals, so "1.0000005" becomes "00000001.000001".
                    if (dt.Columns.Contains("Price4"))
                    {

                        if (drI["Price4"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Price4"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result61 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Price4( " + drI["Price4"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result61) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result61) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result61) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Price4 = drI["Price4"].ToString();
                                        }

                                        if (Convert.ToString(result61) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Price4 = drI["Price4"].ToString();
                                        }

                                    }

                                    
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Price4 = drI["Price4"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Price4 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Price4"].ToString()));

                            }

                        }
                    }
                    // Price5 column: decimal check and fixed format, the same as Price1. More than
                    // 8 integer digits are kept in full.
                    if (dt.Columns.Contains("Price5"))
                    {

                        if (drI["Price5"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Price5"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result62 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Price5( " + drI["Price5"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result62) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result62) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result62) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Price5 = drI["Price5"].ToString();
                                        }

                                        if (Convert.ToString(result62) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Price5 = drI["Price5"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Price5 = drI["Price5"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Price5 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Price5"].ToString()));

                            }

                        }
                    }
                    // ReorderPoint column: checked only for length (limit 20), not parsed as a
                    // number. It is independent of the per-store reorder columns above.
                    if (dt.Columns.Contains("ReorderPoint"))
                    {

                        if (drI["ReorderPoint"].ToString() != string.Empty)
                        {
                            if (drI["ReorderPoint"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result63 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ReorderPoint(" + drI["ReorderPoint"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result63) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result63) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result63) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.ReorderPoint = drI["ReorderPoint"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result63) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.ReorderPoint = drI["ReorderPoint"].ToString();
                                        }
                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.ReorderPoint = drI["ReorderPoint"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.ReorderPoint = drI["ReorderPoint"].ToString();
                            }

                        }
                    }
                    // SellByUnit column: text limit 20. It is stored as read.
                    if (dt.Columns.Contains("SellByUnit"))
                    {

                        if (drI["SellByUnit"].ToString() != string.Empty)
                        {
                            if (drI["SellByUnit"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result64 = DataProcessingBlocks.CommonUtilities.ShowMessage("This SellByUnit(" + drI["SellByUnit"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result64) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result64) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result64) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.SellByUnit = drI["SellByUnit"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result64) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.SellByUnit = drI["SellByUnit"].ToString();
                                        }

                                    }

                                 
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.SellByUnit = drI["SellByUnit"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.SellByUnit = drI["SellByUnit"].ToString();

                            }

                        }
                    }
                    // SerialFlag column: matched against the SerialFlag enum without regard to
                    // case. Like ItemType, it never prompts, and text that is not understood is
                    // stored raw.
                    if (dt.Columns.Contains("SerialFlag"))
                    {

                        if (drI["SerialFlag"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Ignoring case means any casing of a member name is stored with
                                // the declared casing. Numeric text parses as well, as it does for
                                // ItemType.
                                POSItemInventoryQBEntryAdd.SerialFlag = Convert.ToString((SerialFlag)Enum.Parse(typeof(SerialFlag), drI["SerialFlag"].ToString(), true));
                            }
                            catch
                            {
                                POSItemInventoryQBEntryAdd.SerialFlag = drI["SerialFlag"].ToString();
                            }

                        }
                    }
                    // Size column: text limit 12, the same as Attribute. "Ignore" keeps the first
                    // 12 characters.
                    if (dt.Columns.Contains("Size"))
                    {

                        if (drI["Size"].ToString() != string.Empty)
                        {
                            if (drI["Size"].ToString().Length > 12)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result66 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Size(" + drI["Size"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result66) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result66) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result66) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Size = drI["Size"].ToString().Substring(0, 12);
                                        }

                                        if (Convert.ToString(result66) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Size = drI["Size"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Size = drI["Size"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Size = drI["Size"].ToString();
                            }

                        }
                    }
                    // TaxCode column: text limit 20. It is stored as read and not matched against
                    // any tax list here.
                    if (dt.Columns.Contains("TaxCode"))
                    {

                        if (drI["TaxCode"].ToString() != string.Empty)
                        {
                            if (drI["TaxCode"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result67 = DataProcessingBlocks.CommonUtilities.ShowMessage("This TaxCode(" + drI["TaxCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result67) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result67) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result67) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.TaxCode = drI["TaxCode"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result67) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.TaxCode = drI["TaxCode"].ToString();
                                        }
                                    }

                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.TaxCode = drI["TaxCode"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.TaxCode = drI["TaxCode"].ToString();
                            }

                        }
                    }
                    // UnitOfMeasure column: text limit 20. This is the item's own unit. The UOM1
                    // to UOM3 columns further down build separate unit records.
                    if (dt.Columns.Contains("UnitOfMeasure"))
                    {

                        if (drI["UnitOfMeasure"].ToString() != string.Empty)
                        {
                            if (drI["UnitOfMeasure"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result68 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure(" + drI["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result68) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result68) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result68) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.UnitOfMeasure = drI["UnitOfMeasure"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result68) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.UnitOfMeasure = drI["UnitOfMeasure"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.UnitOfMeasure = drI["UnitOfMeasure"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.UnitOfMeasure = drI["UnitOfMeasure"].ToString();
                            }

                        }
                    }
                    // UPC column: text limit 18. When it is within the limit, it drives a name
                    // lookup that has the last word on Desc1.
                    if (dt.Columns.Contains("UPC"))
                    {

                        if (drI["UPC"].ToString() != string.Empty)
                        {
                            // Limit 18 is inclusive. An 18-digit code passes and a 19-digit one
                            // triggers the prompt.
                            if (drI["UPC"].ToString().Length > 18)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result69 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UPC(" + drI["UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result69) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result69) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result69) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.UPC = drI["UPC"].ToString().Substring(0, 18);
                                        }

                                        if (Convert.ToString(result69) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.UPC = drI["UPC"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.UPC = drI["UPC"].ToString();
                                }
                            }
                            else
                            {
                                // As with ALU, only a UPC within the limit is looked up. A
                                // truncated or over-long kept value is not.
                                POSItemInventoryQBEntryAdd.UPC = drI["UPC"].ToString();
                                if (POSItemInventoryQBEntryAdd.UPC != null)
                                {
                                    string ItemName = string.Empty;
                                    // The UPC goes in the second argument with the ALU argument
                                    // null, the reverse of the ALU call.
                                    ItemName = Streams.QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, POSItemInventoryQBEntryAdd.UPC, null);
                                    // This is the last write to Desc1 in the row. A name found
                                    // here replaces both the Desc1 column and any ALU lookup
                                    // result, and a null result leaves Desc1 as it was.
                                    if (ItemName != null)
                                    {
                                        POSItemInventoryQBEntryAdd.Desc1 = ItemName;
                                    }
                                }
                            }
                        }
                    }
                    // VendorName column: text limit 20, while the VendorN names further down allow
                    // 31. The vendor text is stored in VendorListID as read; no lookup here turns
                    // it into an ID.
                    if (dt.Columns.Contains("VendorName"))
                    {

                        if (drI["VendorName"].ToString() != string.Empty)
                        {
                            if (drI["VendorName"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result70 = DataProcessingBlocks.CommonUtilities.ShowMessage("This VendorName(" + drI["VendorName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result70) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result70) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result70) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.VendorListID = drI["VendorName"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result70) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.VendorListID = drI["VendorName"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.VendorListID = drI["VendorName"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.VendorListID = drI["VendorName"].ToString();
                            }
                        }
                    }
                    // WebDesc column: text limit 50. "Ignore" keeps the first 50 characters.
                    if (dt.Columns.Contains("WebDesc"))
                    {

                        if (drI["WebDesc"].ToString() != string.Empty)
                        {
                            if (drI["WebDesc"].ToString().Length > 50)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result71 = DataProcessingBlocks.CommonUtilities.ShowMessage("This WebDesc(" + drI["WebDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result71) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result71) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result71) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.WebDesc = drI["WebDesc"].ToString().Substring(0, 50);
                                        }

                                        if (Convert.ToString(result71) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.WebDesc = drI["WebDesc"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.WebDesc = drI["WebDesc"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.WebDesc = drI["WebDesc"].ToString();
                            }
                        }
                    }
                    // WebPrice column: checked only for length (limit 50), not parsed as a number
                    // and not reformatted like the other prices.
                    if (dt.Columns.Contains("WebPrice"))
                    {

                        if (drI["WebPrice"].ToString() != string.Empty)
                        {
                            if (drI["WebPrice"].ToString().Length > 50)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result72 = DataProcessingBlocks.CommonUtilities.ShowMessage("This WebPrice(" + drI["WebPrice"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result72) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result72) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result72) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.WebPrice = drI["WebPrice"].ToString().Substring(0, 50);
                                        }

                                        if (Convert.ToString(result72) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.WebPrice = drI["WebPrice"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.WebPrice = drI["WebPrice"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.WebPrice = drI["WebPrice"].ToString();
                            }
                        }
                    }
                    // Manufacturer column: text limit 50. It is stored as read.
                    if (dt.Columns.Contains("Manufacturer"))
                    {
                        if (drI["Manufacturer"].ToString() != string.Empty)
                        {
                            if (drI["Manufacturer"].ToString().Length > 50)
                            {
                                if (isIgnoreAll == false)
                                {

                                    DialogResult result73 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Manufacturer(" + drI["Manufacturer"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result73) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result73) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result73) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Manufacturer = drI["Manufacturer"].ToString().Substring(0, 50);
                                        }

                                        if (Convert.ToString(result73) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Manufacturer = drI["Manufacturer"].ToString();
                                        }

                                    }

                                    
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Manufacturer = drI["Manufacturer"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Manufacturer = drI["Manufacturer"].ToString();
                            }
                        }
                    }
                    // Weight column: checked only for length (limit 20), not parsed as a number.
                    if (dt.Columns.Contains("Weight"))
                    {

                        if (drI["Weight"].ToString() != string.Empty)
                        {
                            if (drI["Weight"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result74 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Weight(" + drI["Weight"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result74) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result74) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result74) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Weight = drI["Weight"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result74) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Weight = drI["Weight"].ToString();
                                        }

                                    }

                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Weight = drI["Weight"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Weight = drI["Weight"].ToString();
                            }


                        }
                    }
                    // Keywords column: text limit 20. It is stored as read with no splitting.
                    if (dt.Columns.Contains("Keywords"))
                    {

                        if (drI["Keywords"].ToString() != string.Empty)
                        {
                            if (drI["Keywords"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result75 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Keywords(" + drI["Keywords"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result75) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result75) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result75) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.Keywords = drI["Keywords"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result75) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.Keywords = drI["Keywords"].ToString();
                                        }

                                    }
                                    
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.Keywords = drI["Keywords"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.Keywords = drI["Keywords"].ToString();
                            }
                        }
                    }
                    // WebCategories column: text limit 20. It is stored as read with no splitting.
                    if (dt.Columns.Contains("WebCategories"))
                    {

                        if (drI["WebCategories"].ToString() != string.Empty)
                        {
                            if (drI["WebCategories"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result76 = DataProcessingBlocks.CommonUtilities.ShowMessage("This WebCategories(" + drI["WebCategories"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result76) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result76) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result76) == "Ignore")
                                        {
                                            POSItemInventoryQBEntryAdd.WebCategories = drI["WebCategories"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result76) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemInventoryQBEntryAdd.WebCategories = drI["WebCategories"].ToString();
                                        }

                                    }
                                }
                                else
                                {
                                    POSItemInventoryQBEntryAdd.WebCategories = drI["WebCategories"].ToString();
                                }
                            }
                            else
                            {
                                POSItemInventoryQBEntryAdd.WebCategories = drI["WebCategories"].ToString();
                            }
                        }
                    }




                    #region  Unit of Measure

                    // A new first unit-of-measure record for every row. It is attached to the
                    // entry only if at least one UOM1 column yields a value; see the check after
                    // the UOM1 columns.
                    QBPOSEntities.UnitOfMeasure1 POSItemUnit1 = new QBPOSEntities.UnitOfMeasure1();

                    // UOM1ALU column: text limit 20. Unlike the item ALU, it triggers no name
                    // lookup.
                    if (dt.Columns.Contains("UOM1ALU"))
                    {
                        if (drI["UOM1ALU"].ToString() != string.Empty)
                        {
                            if (drI["UOM1ALU"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result77 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1 ALU (" + drI["UOM1ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result77) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result77) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result77) == "Ignore")
                                        {
                                            POSItemUnit1.ALU = drI["UOM1ALU"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result77) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.ALU = drI["UOM1ALU"].ToString();
                                        }

                                    }

                                }
                                else
                                {
                                    POSItemUnit1.ALU = drI["UOM1ALU"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.ALU = drI["UOM1ALU"].ToString();

                            }

                        }
                    }

                    // UOM1MSRP column: must parse as a decimal. It uses the same fixed format as
                    // the item prices, so "3" becomes "00000003.000000".
                    if (dt.Columns.Contains("UOM1MSRP"))
                    {

                        if (drI["UOM1MSRP"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM1MSRP"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {

                                    DialogResult result78 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1 MSRP( " + drI["UOM1MSRP"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result78) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result78) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result78) == "Ignore")
                                        {
                                            POSItemUnit1.MSRP = drI["UOM1MSRP"].ToString();
                                        }

                                        if (Convert.ToString(result78) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.MSRP = drI["UOM1MSRP"].ToString();
                                        }

                                    }

                                    
                                   
                                }
                                else
                                {
                                    POSItemUnit1.MSRP = drI["UOM1MSRP"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.MSRP = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM1MSRP"].ToString()));

                            }

                        }
                    }

                    // UOM1NumberOfBaseUnits column: checked only for length (limit 31), not parsed
                    // as a number. "Ignore" keeps the first 31 characters.
                    if (dt.Columns.Contains("UOM1NumberOfBaseUnits"))
                    {

                        if (drI["UOM1NumberOfBaseUnits"].ToString() != string.Empty)
                        {
                            if (drI["UOM1NumberOfBaseUnits"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result79 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1 NumberOfBaseUnits (" + drI["UOM1NumberOfBaseUnits"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result79) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result79) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result79) == "Ignore")
                                        {
                                            POSItemUnit1.NumberOfBaseUnits = drI["UOM1NumberOfBaseUnits"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result79) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.NumberOfBaseUnits = drI["UOM1NumberOfBaseUnits"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit1.NumberOfBaseUnits = drI["UOM1NumberOfBaseUnits"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.NumberOfBaseUnits = drI["UOM1NumberOfBaseUnits"].ToString();

                            }

                        }
                    }

                    // UOM1Price1 column: decimal check and fixed format. Unparsable text is stored
                    // raw only after "Ignore" or "Abort", or once prompting is off.
                    if (dt.Columns.Contains("UOM1Price1"))
                    {

                        if (drI["UOM1Price1"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM1Price1"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result80 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1  Price1( " + drI["UOM1Price1"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result80) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result80) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result80) == "Ignore")
                                        {
                                            POSItemUnit1.Price1 = drI["UOM1Price1"].ToString();
                                        }

                                        if (Convert.ToString(result80) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.Price1 = drI["UOM1Price1"].ToString();
                                        }

                                    }

                                  
                                    

                                }
                                else
                                {
                                    POSItemUnit1.Price1 = drI["UOM1Price1"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.Price1 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM1Price1"].ToString()));

                            }

                        }
                    }

                    // UOM1Price2 column: decimal check and fixed format, the same as UOM1Price1.
                    if (dt.Columns.Contains("UOM1Price2"))
                    {

                        if (drI["UOM1Price2"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM1Price2"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result81 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2  Price2( " + drI["UOM1Price2"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result81) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result81) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result81) == "Ignore")
                                        {
                                            POSItemUnit1.Price2 = drI["UOM1Price2"].ToString();
                                        }

                                        if (Convert.ToString(result81) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.Price2 = drI["UOM1Price2"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemUnit1.Price2 = drI["UOM1Price2"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.Price2 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM1Price2"].ToString()));

                            }

                        }
                    }

                    // UOM1Price3 column: decimal check and fixed format, the same as UOM1Price1.
                    if (dt.Columns.Contains("UOM1Price3"))
                    {

                        if (drI["UOM1Price3"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM1Price3"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result82 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1  Price3( " + drI["UOM1Price3"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result82) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result82) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result82) == "Ignore")
                                        {
                                            POSItemUnit1.Price3 = drI["UOM1Price3"].ToString();
                                        }

                                        if (Convert.ToString(result82) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.Price3 = drI["UOM1Price3"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit1.Price3 = drI["UOM1Price3"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.Price3 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM1Price3"].ToString()));

                            }

                        }
                    }

                    // UOM1Price4 column: decimal check and fixed format, the same as UOM1Price1.
                    if (dt.Columns.Contains("UOM1Price4"))
                    {

                        if (drI["UOM1Price4"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM1Price4"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result83 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1  Price4( " + drI["UOM1Price4"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result83) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result83) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result83) == "Ignore")
                                        {
                                            POSItemUnit1.Price4 = drI["UOM1Price4"].ToString();
                                        }

                                        if (Convert.ToString(result83) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.Price4 = drI["UOM1Price4"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemUnit1.Price4 = drI["UOM1Price4"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.Price4 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM1Price4"].ToString()));

                            }

                        }
                    }

                    // UOM1Price5 column: decimal check and fixed format, the same as UOM1Price1.
                    if (dt.Columns.Contains("UOM1Price5"))
                    {

                        if (drI["UOM1Price5"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM1Price5"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result84 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1  Price5( " + drI["UOM1Price5"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result84) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result84) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result84) == "Ignore")
                                        {
                                            POSItemUnit1.Price5 = drI["UOM1Price5"].ToString();
                                        }

                                        if (Convert.ToString(result84) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.Price5 = drI["UOM1Price5"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit1.Price5 = drI["UOM1Price5"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.Price5 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM1Price5"].ToString()));

                            }

                        }
                    }

                    // UOM1UnitOfMeasure column: text limit 20, the same as the item's
                    // UnitOfMeasure.
                    if (dt.Columns.Contains("UOM1UnitOfMeasure"))
                    {
                        if (drI["UOM1UnitOfMeasure"].ToString() != string.Empty)
                        {
                            if (drI["UOM1UnitOfMeasure"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result85 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure (" + drI["UOM1UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result85) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result85) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result85) == "Ignore")
                                        {
                                            POSItemUnit1.UnitOfMeasure = drI["UOM1UnitOfMeasure"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result85) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.UnitOfMeasure = drI["UOM1UnitOfMeasure"].ToString();
                                        }

                                    }

                                    
                                    
                                }
                                else
                                {
                                    POSItemUnit1.UnitOfMeasure = drI["UOM1UnitOfMeasure"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.UnitOfMeasure = drI["UOM1UnitOfMeasure"].ToString();
                            }
                        }
                    }
                    // UOM1UPC column: text limit 18. Unlike the item UPC, it triggers no name
                    // lookup.
                    if (dt.Columns.Contains("UOM1UPC"))
                    {
                        if (drI["UOM1UPC"].ToString() != string.Empty)
                        {
                            if (drI["UOM1UPC"].ToString().Length > 18)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result86 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1 UPC (" + drI["UOM1UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result86) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result86) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result86) == "Ignore")
                                        {
                                            POSItemUnit1.UPC = drI["UOM1UPC"].ToString().Substring(0, 18);
                                        }

                                        if (Convert.ToString(result86) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit1.UPC = drI["UOM1UPC"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit1.UPC = drI["UOM1UPC"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit1.UPC = drI["UOM1UPC"].ToString();
                            }
                        }
                    }

                    // The record is attached when any of its ten fields was set. Blank cells leave
                    // fields null, so a row whose UOM1 columns are all blank or absent adds no
                    // UnitOfMeasure1. A single filled cell, such as a UOM1Price1 of "2", is enough
                    // to add one.
                    if (POSItemUnit1.ALU != null || POSItemUnit1.MSRP != null || POSItemUnit1.NumberOfBaseUnits != null || POSItemUnit1.Price1 != null || POSItemUnit1.Price2 != null || POSItemUnit1.Price3 != null || POSItemUnit1.Price4 != null || POSItemUnit1.Price5 != null || POSItemUnit1.UnitOfMeasure != null || POSItemUnit1.UPC != null)
                    {
                        POSItemInventoryQBEntryAdd.UnitOfMeasure1.Add(POSItemUnit1);
                    }
                    // Second unit-of-measure record for this row. Same columns and limits as UOM1:
                    // ALU 20, NumberOfBaseUnits 31, UnitOfMeasure 20, UPC 18, and MSRP and Price1
                    // to Price5 as decimals.
                    QBPOSEntities.UnitOfMeasure2 POSItemUnit2 = new QBPOSEntities.UnitOfMeasure2();

                    // UOM2ALU column: text limit 20. "Ignore" keeps the first 20 characters.
                    if (dt.Columns.Contains("UOM2ALU"))
                    {
                        if ((drI["UOM2ALU"].ToString() != string.Empty))
                        {
                            if (drI["UOM2ALU"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result87 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2 ALU (" + drI["UOM2ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result87) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result87) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result87) == "Ignore")
                                        {
                                            POSItemUnit2.ALU = drI["UOM2ALU"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result87) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.ALU = drI["UOM2ALU"].ToString();
                                        }

                                    }

                                  

                                    
                                }
                                else
                                {
                                    POSItemUnit2.ALU = drI["UOM2ALU"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.ALU = drI["UOM2ALU"].ToString();
                            }
                        }
                    }
                    // UOM2MSRP column: decimal check and fixed "00000000.000000" format.
                    if (dt.Columns.Contains("UOM2MSRP"))
                    {

                        if (drI["UOM2MSRP"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM2MSRP"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result88 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2 MSRP( " + drI["UOM2MSRP"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result88) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result88) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result88) == "Ignore")
                                        {
                                            POSItemUnit2.MSRP = drI["UOM2MSRP"].ToString();
                                        }

                                        if (Convert.ToString(result88) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.MSRP = drI["UOM2MSRP"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit2.MSRP = drI["UOM2MSRP"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.MSRP = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM2MSRP"].ToString()));

                            }
                        }
                    }
                    // UOM2NumberOfBaseUnits column: length limit 31 only, not parsed as a number.
                    if (dt.Columns.Contains("UOM2NumberOfBaseUnits"))
                    {

                        if (drI["UOM2NumberOfBaseUnits"].ToString() != string.Empty)
                        {
                            if (drI["UOM2NumberOfBaseUnits"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result89 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2 NumberOfBaseUnits (" + drI["UOM2NumberOfBaseUnits"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result89) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result89) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result89) == "Ignore")
                                        {
                                            POSItemUnit2.NumberOfBaseUnits = drI["UOM2NumberOfBaseUnits"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result89) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.NumberOfBaseUnits = drI["UOM2NumberOfBaseUnits"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit2.NumberOfBaseUnits = drI["UOM2NumberOfBaseUnits"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.NumberOfBaseUnits = drI["UOM2NumberOfBaseUnits"].ToString();
                            }
                        }
                    }
                    // UOM2Price1 column: decimal check and fixed format. Unparsable text is stored
                    // raw only when allowed.
                    if (dt.Columns.Contains("UOM2Price1"))
                    {

                        if (drI["UOM2Price1"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM2Price1"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result90 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2  Price1( " + drI["UOM2Price1"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result90) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result90) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result90) == "Ignore")
                                        {
                                            POSItemUnit2.Price1 = drI["UOM2Price1"].ToString();
                                        }

                                        if (Convert.ToString(result90) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.Price1 = drI["UOM2Price1"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit2.Price1 = drI["UOM2Price1"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.Price1 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM2Price1"].ToString()));

                            }

                        }
                    }

                    // UOM2Price2 column: decimal check and fixed format, the same as UOM2Price1.
                    if (dt.Columns.Contains("UOM2Price2"))
                    {

                        if (drI["UOM2Price2"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM2Price2"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result91 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2  Price2( " + drI["UOM2Price2"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result91) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result91) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result91) == "Ignore")
                                        {
                                            POSItemUnit2.Price2 = drI["UOM2Price2"].ToString();
                                        }

                                        if (Convert.ToString(result91) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.Price2 = drI["UOM2Price2"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit2.Price2 = drI["UOM2Price2"] .ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.Price2 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM2Price2"].ToString()));

                            }

                        }
                    }

                    // UOM2Price3 column: decimal check and fixed format, the same as UOM2Price1.
                    if (dt.Columns.Contains("UOM2Price3"))
                    {

                        if (drI["UOM2Price3"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM2Price3"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result92 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2  Price3( " + drI["UOM2Price3"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result92) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result92) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result92) == "Ignore")
                                        {
                                            POSItemUnit2.Price3 = drI["UOM2Price3"] .ToString();
                                        }

                                        if (Convert.ToString(result92) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.Price3 = drI["UOM2Price3"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit2.Price3 = drI["UOM2Price3"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.Price3 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM2Price3"].ToString()));

                            }

                        }
                    }

                    // UOM2Price4 column: decimal check and fixed format, the same as UOM2Price1.
                    if (dt.Columns.Contains("UOM2Price4"))
                    {

                        if (drI["UOM2Price4"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM2Price4"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result93 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2  Price4( " + drI["UOM2Price4"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result93) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result93) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result93) == "Ignore")
                                        {
                                            POSItemUnit2.Price4 = drI["UOM2Price4"].ToString();
                                        }

                                        if (Convert.ToString(result93) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.Price4 = drI["UOM2Price4"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit2.Price4 = drI["UOM2Price4"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.Price4 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM2Price4"].ToString()));

                            }

                        }
                    }

                    // UOM2Price5 column: decimal check and fixed format, the same as UOM2Price1.
                    if (dt.Columns.Contains("UOM2Price5"))
                    {

                        if (drI["UOM2Price5"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM2Price5"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result94 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2  Price5( " + drI["UOM2Price5"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result94) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result94) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result94) == "Ignore")
                                        {
                                            POSItemUnit2.Price5 = drI["UOM2Price5"].ToString();
                                        }

                                        if (Convert.ToString(result94) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.Price5 = drI["UOM2Price5"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit2.Price5 = drI["UOM2Price5"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.Price5 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM2Price5"].ToString()));

                            }

                        }
                    }

                    // UOM2UnitOfMeasure column: text limit 20.
                    if (dt.Columns.Contains("UOM2UnitOfMeasure"))
                    {
                        if (drI["UOM2UnitOfMeasure"].ToString() != string.Empty)
                        {
                            if (drI["UOM2UnitOfMeasure"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result95 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure (" + drI["UOM2UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result95) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result95) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result95) == "Ignore")
                                        {
                                            POSItemUnit2.UnitOfMeasure = drI["UOM2UnitOfMeasure"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result95) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.UnitOfMeasure = drI["UOM2UnitOfMeasure"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit2.UnitOfMeasure = drI["UOM2UnitOfMeasure"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.UnitOfMeasure = drI["UOM2UnitOfMeasure"].ToString();
                            }
                        }
                    }

                    // UOM2UPC column: text limit 18, with no name lookup.
                    if (dt.Columns.Contains("UOM2UPC"))
                    {

                        if (drI["UOM2UPC"].ToString() != string.Empty)
                        {
                            if (drI["UOM2UPC"].ToString().Length > 18)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result96 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure2 UPC (" + drI["UOM2UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result96) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result96) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result96) == "Ignore")
                                        {
                                            POSItemUnit2.UPC = drI["UOM2UPC"].ToString().Substring(0, 18);
                                        }

                                        if (Convert.ToString(result96) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit2.UPC = drI["UOM2UPC"].ToString();
                                        }

                                    }

                               
                                   
                                }
                                else
                                {
                                    POSItemUnit2.UPC = drI["UOM2UPC"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit2.UPC = drI["UOM2UPC"].ToString();
                            }
                        }
                    }

                    // Attached under the same any-field-set rule as UOM1. It is independent of
                    // UOM1, so a row can add a UnitOfMeasure2 without a UnitOfMeasure1.
                    if (POSItemUnit2.ALU != null || POSItemUnit2.MSRP != null || POSItemUnit2.NumberOfBaseUnits != null || POSItemUnit2.Price1 != null || POSItemUnit2.Price2 != null || POSItemUnit2.Price3 != null || POSItemUnit2.Price4 != null || POSItemUnit2.Price5 != null || POSItemUnit2.UnitOfMeasure != null || POSItemUnit2.UPC != null)
                    {
                        POSItemInventoryQBEntryAdd.UnitOfMeasure2.Add(POSItemUnit2);
                    }


                    // Third unit-of-measure record for this row. Same columns and limits as UOM1
                    // and UOM2.
                    QBPOSEntities.UnitOfMeasure3 POSItemUnit3 = new QBPOSEntities.UnitOfMeasure3();

                    // UOM3ALU column: text limit 20. "Ignore" keeps the first 20 characters.
                    if (dt.Columns.Contains("UOM3ALU"))
                    {
                        if (drI["UOM3ALU"].ToString() != string.Empty)
                        {
                            if (drI["UOM3ALU"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result97 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1 ALU (" + drI["UOM3ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result97) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result97) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result97) == "Ignore")
                                        {
                                            POSItemUnit3.ALU = drI["UOM3ALU"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result97) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.ALU = drI["UOM3ALU"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit3.ALU = drI["UOM3ALU"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.ALU = drI["UOM3ALU"].ToString();

                            }

                        }
                    }

                    // UOM3MSRP column: decimal check and fixed "00000000.000000" format.
                    if (dt.Columns.Contains("UOM3MSRP"))
                    {

                        if (drI["UOM3MSRP"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM3MSRP"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result98 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure1 MSRP( " + drI["UOM3MSRP"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result98) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result98) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result98) == "Ignore")
                                        {
                                            POSItemUnit3.MSRP = drI["UOM3MSRP"].ToString();
                                        }

                                        if (Convert.ToString(result98) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.MSRP = drI["UOM3MSRP"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSItemUnit3.MSRP = drI["UOM3MSRP"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.MSRP = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM3MSRP"].ToString()));

                            }
                        }
                    }

                    // UOM3NumberOfBaseUnits column: length limit 31 only, not parsed as a number.
                    if (dt.Columns.Contains("UOM3NumberOfBaseUnits"))
                    {

                        if (drI["UOM3NumberOfBaseUnits"].ToString() != string.Empty)
                        {
                            if (drI["UOM3NumberOfBaseUnits"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result99 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure3 NumberOfBaseUnits (" + drI["UOM3NumberOfBaseUnits"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result99) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result99) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result99) == "Ignore")
                                        {
                                            POSItemUnit3.NumberOfBaseUnits = drI["UOM3NumberOfBaseUnits"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result99) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.NumberOfBaseUnits = drI["UOM3NumberOfBaseUnits"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit3.NumberOfBaseUnits = drI["UOM3NumberOfBaseUnits"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.NumberOfBaseUnits = drI["UOM3NumberOfBaseUnits"].ToString();
                            }
                        }
                    }

                    // UOM3Price1 column: decimal check and fixed format. Unparsable text is stored
                    // raw only when allowed.
                    if (dt.Columns.Contains("UOM3Price1"))
                    {

                        if (drI["UOM3Price1"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM3Price1"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result100 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure3  Price1( " + drI["UOM3Price1"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result100) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result100) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result100) == "Ignore")
                                        {
                                            POSItemUnit3.Price1 = drI["UOM3Price1"].ToString();
                                        }

                                        if (Convert.ToString(result100) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.Price1 = drI["UOM3Price1"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit3.Price1 = drI["UOM3Price1"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.Price1 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM3Price1"].ToString()));

                            }

                        }
                    }

                    // UOM3Price2 column: decimal check and fixed format, the same as UOM3Price1.
                    if (dt.Columns.Contains("UOM3Price2"))
                    {

                        if (drI["UOM3Price2"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM3Price2"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result101 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure3  Price2( " + drI["UOM3Price2"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result101) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result101) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result101) == "Ignore")
                                        {
                                            POSItemUnit3.Price2 = drI["UOM3Price2"].ToString();
                                        }

                                        if (Convert.ToString(result101) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.Price2 = drI["UOM3Price2"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemUnit3.Price2 = drI["UOM3Price2"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.Price2 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM3Price2"].ToString()));

                            }
                        }
                    }

                    // UOM3Price3 column: decimal check and fixed format, the same as UOM3Price1.
                    if (dt.Columns.Contains("UOM3Price3"))
                    {

                        if (drI["UOM3Price3"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM3Price3"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result102 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure3  Price3( " + drI["UOM3Price3"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result102) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result102) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result102) == "Ignore")
                                        {
                                            POSItemUnit3.Price3 = drI["UOM3Price3"].ToString();
                                        }

                                        if (Convert.ToString(result102) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.Price3 = drI["UOM3Price3"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit3.Price3 = drI["UOM3Price3"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.Price3 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM3Price3"].ToString()));

                            }

                        }
                    }

                    // UOM3Price4 column: decimal check and fixed format, the same as UOM3Price1.
                    if (dt.Columns.Contains("UOM3Price4"))
                    {

                        if (drI["UOM3Price4"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM3Price4"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result103 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure3  Price4( " + drI["UOM3Price4"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result103) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result103) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result103) == "Ignore")
                                        {
                                            POSItemUnit3.Price4 = drI["UOM3Price4"].ToString();
                                        }

                                        if (Convert.ToString(result103) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.Price4 = drI["UOM3Price4"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSItemUnit3.Price4 = drI["UOM3Price4"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.Price4 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM3Price4"].ToString()));

                            }

                        }
                    }

                    // UOM3Price5 column: decimal check and fixed format, the same as UOM3Price1.
                    if (dt.Columns.Contains("UOM3Price5"))
                    {

                        if (drI["UOM3Price5"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["UOM3Price5"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result104 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure3  Price5( " + drI["UOM3Price5"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result104) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result104) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result104) == "Ignore")
                                        {
                                            POSItemUnit3.Price5 = drI["UOM3Price5"].ToString();
                                        }

                                        if (Convert.ToString(result104) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.Price5 = drI["UOM3Price5"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit3.Price5 = drI["UOM3Price5"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.Price5 = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["UOM3Price5"].ToString()));

                            }

                        }
                    }

                    // UOM3UnitOfMeasure column: text limit 20.
                    if (dt.Columns.Contains("UOM3UnitOfMeasure"))
                    {
                        if (drI["UOM3UnitOfMeasure"].ToString() != string.Empty)
                        {
                            if (drI["UOM3UnitOfMeasure"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result105 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure (" + drI["UOM3UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result105) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result105) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result105) == "Ignore")
                                        {
                                            POSItemUnit3.UnitOfMeasure = drI["UOM3UnitOfMeasure"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result105) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.UnitOfMeasure = drI["UOM3UnitOfMeasure"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit3.UnitOfMeasure = drI["UOM3UnitOfMeasure"].ToString();
                                }
                            }
                            else
                            {
                                POSItemUnit3.UnitOfMeasure = drI["UOM3UnitOfMeasure"].ToString();
                            }
                        }
                    }

                    // UOM3UPC column: text limit 18, with no name lookup.
                    if (dt.Columns.Contains("UOM3UPC"))
                    {

                        if (drI["UOM3UPC"].ToString() != string.Empty)
                        {
                            if (drI["UOM3UPC"].ToString().Length > 18)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result106 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure3 UPC (" + drI["UOM3UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result106) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result106) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result106) == "Ignore")
                                        {
                                            POSItemUnit3.UPC = drI["UOM3UPC"].ToString().Substring(0, 18);
                                        }

                                        if (Convert.ToString(result106) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSItemUnit3.UPC = drI["UOM3UPC"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSItemUnit3.UPC = drI["UOM3UPC"].ToString();
                                }

                            }
                            else
                            {
                                POSItemUnit3.UPC = drI["UOM3UPC"].ToString();
                            }
                        }
                    }

                    // Attached only when at least one of the ten UOM3 fields was set; otherwise no
                    // UnitOfMeasure3 is added for the row.
                    if (POSItemUnit3.ALU != null || POSItemUnit3.MSRP != null || POSItemUnit3.NumberOfBaseUnits != null || POSItemUnit3.Price1 != null || POSItemUnit3.Price2 != null || POSItemUnit3.Price3 != null || POSItemUnit3.Price4 != null || POSItemUnit3.Price5 != null || POSItemUnit3.UnitOfMeasure != null || POSItemUnit3.UPC != null)
                    {
                        POSItemInventoryQBEntryAdd.UnitOfMeasure3.Add(POSItemUnit3);
                    }

                    #endregion

                    #region  VendorInfo2

                    // Second vendor record for this row, built from four columns: ALU (limit 20),
                    // OrderCost (decimal), UPC (limit 18) and VendorName (limit 31). It is
                    // attached only if at least one of them yields a value.
                    QBPOSEntities.VendorInfo2 POSVendorInfo2 = new QBPOSEntities.VendorInfo2();
                    
                    // Vendor2ALU column: text limit 20, with no name lookup.
                    if (dt.Columns.Contains("Vendor2ALU"))
                    {
                        if (drI["Vendor2ALU"].ToString() != string.Empty)
                        {
                            if (drI["Vendor2ALU"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result107 = DataProcessingBlocks.CommonUtilities.ShowMessage("This VendorInfo2 ALU (" + drI["Vendor2ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result107) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result107) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result107) == "Ignore")
                                        {
                                            POSVendorInfo2.ALU = drI["Vendor2ALU"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result107) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo2.ALU = drI["Vendor2ALU"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSVendorInfo2.ALU = drI["Vendor2ALU"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo2.ALU = drI["Vendor2ALU"].ToString();
                            }
                        }
                    }

                    // Vendor2OrderCost column: decimal check and fixed format. For example,
                    // "10.25" becomes "00000010.250000".
                    if (dt.Columns.Contains("Vendor2OrderCost"))
                    {

                        if (drI["Vendor2OrderCost"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Vendor2OrderCost"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result108 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo2 Vendor2OrderCost( " + drI["Vendor2OrderCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result108) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result108) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result108) == "Ignore")
                                        {
                                            POSVendorInfo2.OrderCost = drI["Vendor2OrderCost"].ToString();
                                        }

                                        if (Convert.ToString(result108) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo2.OrderCost = drI["Vendor2OrderCost"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSVendorInfo2.OrderCost = drI["Vendor2OrderCost"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo2.OrderCost = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Vendor2OrderCost"].ToString()));

                            }

                        }
                    }

                    // Vendor2UPC column: text limit 18, with no name lookup.
                    if (dt.Columns.Contains("Vendor2UPC"))
                    {
                        if (drI["Vendor2UPC"].ToString() != string.Empty)
                        {
                            if (drI["Vendor2UPC"].ToString().Length > 18)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result109 = DataProcessingBlocks.CommonUtilities.ShowMessage("This VendorInfo2 UPC (" + drI["Vendor2UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result109) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result109) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result109) == "Ignore")
                                        {
                                            POSVendorInfo2.UPC = drI["Vendor2UPC"].ToString().Substring(0, 18);
                                        }

                                        if (Convert.ToString(result109) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo2.UPC = drI["Vendor2UPC"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSVendorInfo2.UPC = drI["Vendor2UPC"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo2.UPC = drI["Vendor2UPC"].ToString();
                            }

                        }
                    }

                    // Vendor2VendorName column: text limit 31, stored in VendorListID as read. The
                    // item-level VendorName above allows only 20.
                    if (dt.Columns.Contains("Vendor2VendorName"))
                    {

                        if (drI["Vendor2VendorName"].ToString() != string.Empty)
                        {
                            if (drI["Vendor2VendorName"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result110 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Vendor2 Name (" + drI["Vendor2VendorName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result110) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result110) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result110) == "Ignore")
                                        {
                                            POSVendorInfo2.VendorListID = drI["Vendor2VendorName"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result110) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo2.VendorListID = drI["Vendor2VendorName"].ToString();
                                        }

                                    }

                                    
                                    
                                }

                                else
                                {
                                    POSVendorInfo2.VendorListID = drI["Vendor2VendorName"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo2.VendorListID = drI["Vendor2VendorName"].ToString();
                            }
                        }
                    }

                    // A blank or absent set of Vendor2 columns adds no VendorInfo2. Any one filled
                    // field is enough to add it.
                    if (POSVendorInfo2.ALU != null || POSVendorInfo2.OrderCost != null || POSVendorInfo2.UPC != null || POSVendorInfo2.VendorListID != null)
                    {
                        POSItemInventoryQBEntryAdd.VendorInfo2.Add(POSVendorInfo2);
                    }
                    #endregion

                    #region  VendorInfo3

                    // Third vendor record, with the same four columns and limits as Vendor2.
                    QBPOSEntities.VendorInfo3 POSVendorInfo3 = new QBPOSEntities.VendorInfo3();
                    // Vendor3ALU column: text limit 20.
                    if (dt.Columns.Contains("Vendor3ALU"))
                    {
                        if (drI["Vendor3ALU"].ToString() != string.Empty)
                        {
                            if (drI["Vendor3ALU"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result111 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo3 ALU (" + drI["Vendor3ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result111) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result111) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result111) == "Ignore")
                                        {
                                            POSVendorInfo3.ALU = drI["Vendor3ALU"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result111) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo3.ALU = drI["Vendor3ALU"].ToString();
                                        }

                                    }

                                   
                                   
                                }
                                else
                                {
                                    POSVendorInfo3.ALU = drI["Vendor3ALU"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo3.ALU = drI["Vendor3ALU"].ToString();
                            }
                        }
                    }

                    // Vendor3OrderCost column: decimal check and fixed "00000000.000000" format.
                    if (dt.Columns.Contains("Vendor3OrderCost"))
                    {

                        if (drI["Vendor3OrderCost"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Vendor3OrderCost"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result112 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo3 OrderCost( " + drI["Vendor3OrderCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result112) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result112) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result112) == "Ignore")
                                        {
                                            POSVendorInfo3.OrderCost = drI["Vendor3OrderCost"].ToString();
                                        }

                                        if (Convert.ToString(result112) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo3.OrderCost = drI["Vendor3OrderCost"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSVendorInfo3.OrderCost = drI["Vendor3OrderCost"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo3.OrderCost = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Vendor3OrderCost"].ToString()));

                            }

                        }
                    }

                    // Vendor3UPC column: text limit 18.
                    if (dt.Columns.Contains("Vendor3UPC"))
                    {
                        if (drI["Vendor3UPC"].ToString() != string.Empty)
                        {
                            if (drI["Vendor3UPC"].ToString().Length > 18)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result113 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo3 UPC (" + drI["Vendor3UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result113) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result113) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result113) == "Ignore")
                                        {
                                            POSVendorInfo3.UPC = drI["Vendor3UPC"].ToString().Substring(0, 18);
                                        }

                                        if (Convert.ToString(result113) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo3.UPC = drI["Vendor3UPC"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSVendorInfo3.UPC = drI["Vendor3UPC"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo3.UPC = drI["Vendor3UPC"].ToString();
                            }

                        }
                    }

                    // Vendor3VendorName column: text limit 31, stored in VendorListID as read.
                    if (dt.Columns.Contains("Vendor3VendorName"))
                    {

                        if (drI["Vendor3VendorName"].ToString() != string.Empty)
                        {
                            if (drI["Vendor3VendorName"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result114 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Vendor3 Name(" + drI["Vendor3VendorName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result114) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result114) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result114) == "Ignore")
                                        {
                                            POSVendorInfo3.VendorListID = drI["Vendor3VendorName"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result114) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo3.VendorListID = drI["Vendor3VendorName"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSVendorInfo3.VendorListID = drI["Vendor3VendorName"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo3.VendorListID = drI["Vendor3VendorName"].ToString();
                            }
                        }
                    }

                    // Attached only when at least one Vendor3 field was set.
                    if (POSVendorInfo3.ALU != null || POSVendorInfo3.OrderCost != null || POSVendorInfo3.UPC != null || POSVendorInfo3.VendorListID != null)
                    {
                        POSItemInventoryQBEntryAdd.VendorInfo3.Add(POSVendorInfo3);
                    }
                    #endregion

                    #region  VendorInfo4

                    // Fourth vendor record, with the same four columns and limits as Vendor2.
                    QBPOSEntities.VendorInfo4 POSVendorInfo4 = new QBPOSEntities.VendorInfo4();
                    // Vendor4ALU column: text limit 20.
                    if (dt.Columns.Contains("Vendor4ALU"))
                    {
                        if (drI["Vendor4ALU"].ToString() != string.Empty)
                        {
                            if (drI["Vendor4ALU"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result115 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo4 ALU (" + drI["Vendor4ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result115) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result115) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result115) == "Ignore")
                                        {
                                            POSVendorInfo4.ALU = drI["Vendor4ALU"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result115) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo4.ALU = drI["Vendor4ALU"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSVendorInfo4.ALU = drI["Vendor4ALU"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo4.ALU = drI["Vendor4ALU"].ToString();
                            }
                        }
                    }

                    // Vendor4OrderCost column: decimal check and fixed "00000000.000000" format.
                    if (dt.Columns.Contains("Vendor4OrderCost"))
                    {

                        if (drI["Vendor4OrderCost"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Vendor4OrderCost"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result116 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo4 OrderCost( " + drI["Vendor4OrderCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result116) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result116) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result116) == "Ignore")
                                        {
                                            POSVendorInfo4.OrderCost = drI["Vendor4OrderCost"].ToString();
                                        }

                                        if (Convert.ToString(result116) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo4.OrderCost = drI["Vendor4OrderCost"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSVendorInfo4.OrderCost = drI["Vendor4OrderCost"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo4.OrderCost = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Vendor4OrderCost"].ToString()));

                            }

                        }
                    }

                    // Vendor4UPC column: text limit 18.
                    if (dt.Columns.Contains("Vendor4UPC"))
                    {
                        if (drI["Vendor4UPC"].ToString() != string.Empty)
                        {
                            if (drI["Vendor4UPC"].ToString().Length > 18)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result117 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo4 UPC (" + drI["Vendor4UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result117) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result117) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result117) == "Ignore")
                                        {
                                            POSVendorInfo4.UPC = drI["Vendor4UPC"].ToString().Substring(0, 18);
                                        }

                                        if (Convert.ToString(result117) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo4.UPC = drI["Vendor4UPC"].ToString();
                                        }

                                    }

                                  
                                }
                                else
                                {
                                    POSVendorInfo4.UPC = drI["Vendor4UPC"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo4.UPC = drI["Vendor4UPC"].ToString();
                            }
                        }
                    }

                    // Vendor4VendorName column: text limit 31, stored in VendorListID as read.
                    if (dt.Columns.Contains("Vendor4VendorName"))
                    {

                        if (drI["Vendor4VendorName"].ToString() != string.Empty)
                        {
                            if (drI["Vendor4VendorName"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result118 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Vendor4 VendorName  (" + drI["Vendor4VendorName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result118) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result118) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result118) == "Ignore")
                                        {
                                            POSVendorInfo4.VendorListID = drI["Vendor4VendorName"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result118) == "Abort")
                                        {
                                            isIgnoreAll = true;

                                            POSVendorInfo4.VendorListID = drI["Vendor4VendorName"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSVendorInfo4.VendorListID = drI["Vendor4VendorName"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo4.VendorListID = drI["Vendor4VendorName"].ToString();
                            }
                        }
                    }

                    // Attached only when at least one Vendor4 field was set.
                    if (POSVendorInfo4.ALU != null || POSVendorInfo4.OrderCost != null || POSVendorInfo4.UPC != null || POSVendorInfo4.VendorListID != null)
                    {
                        POSItemInventoryQBEntryAdd.VendorInfo4.Add(POSVendorInfo4);
                    }

                    #endregion


                    #region  VendorInfo5

                    // Fifth vendor record, with the same four columns and limits as Vendor2.
                    QBPOSEntities.VendorInfo5 POSVendorInfo5 = new QBPOSEntities.VendorInfo5();
                    // Vendor5ALU column: text limit 20.
                    if (dt.Columns.Contains("Vendor5ALU"))
                    {
                        if (drI["Vendor5ALU"].ToString() != string.Empty)
                        {
                            if (drI["Vendor5ALU"].ToString().Length > 20)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result119 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo5 ALU (" + drI["Vendor5ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result119) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result119) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result119) == "Ignore")
                                        {
                                            POSVendorInfo5.ALU = drI["Vendor5ALU"].ToString().Substring(0, 20);
                                        }

                                        if (Convert.ToString(result119) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo5.ALU = drI["Vendor5ALU"].ToString();
                                        }

                                    }

                                    
                                   
                                }
                                else
                                {
                                    POSVendorInfo5.ALU = drI["Vendor5ALU"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo5.ALU = drI["Vendor5ALU"].ToString();
                            }
                        }
                    }

                    // Vendor5OrderCost column: decimal check and fixed "00000000.000000" format.
                    if (dt.Columns.Contains("Vendor5OrderCost"))
                    {

                        if (drI["Vendor5OrderCost"].ToString() != string.Empty)
                        {
                            decimal num;
                            if (!decimal.TryParse(drI["Vendor5OrderCost"].ToString(), out num))
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result120 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo5 OrderCost( " + drI["Vendor5OrderCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result120) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result120) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result120) == "Ignore")
                                        {
                                            POSVendorInfo5.OrderCost = drI["Vendor5OrderCost"].ToString();
                                        }

                                        if (Convert.ToString(result120) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo5.OrderCost = drI["Vendor5OrderCost"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSVendorInfo5.OrderCost = drI["Vendor5OrderCost"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo5.OrderCost = String.Format("{0:00000000.000000}", Convert.ToDouble(drI["Vendor5OrderCost"].ToString()));

                            }

                        }
                    }

                    // Vendor5UPC column: text limit 18.
                    if (dt.Columns.Contains("Vendor5UPC"))
                    {
                        if (drI["Vendor5UPC"].ToString() != string.Empty)
                        {
                            if (drI["Vendor5UPC"].ToString().Length > 18)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result121 = DataProcessingBlocks.CommonUtilities.ShowMessage("This vendorinfo5 UPC (" + drI["Vendor5UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result121) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result121) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result121) == "Ignore")
                                        {
                                            POSVendorInfo5.UPC = drI["Vendor5UPC"].ToString().Substring(0, 18);
                                        }

                                        if (Convert.ToString(result121) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo5.UPC = drI["Vendor5UPC"].ToString();
                                        }

                                    }

                                  
                                    
                                }
                                else
                                {
                                    POSVendorInfo5.UPC = drI["Vendor5UPC"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo5.UPC = drI["Vendor5UPC"].ToString();
                            }
                        }
                    }

                    // Vendor5VendorName column: text limit 31, stored in VendorListID as read.
                    if (dt.Columns.Contains("Vendor5VendorName"))
                    {

                        if (drI["Vendor5VendorName"].ToString() != string.Empty)
                        {
                            if (drI["Vendor5VendorName"].ToString().Length > 31)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result122 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Vendor5 Name (" + drI["Vendor5VendorName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result122) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result122) == "No")
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        if (Convert.ToString(result122) == "Ignore")
                                        {
                                            POSVendorInfo5.VendorListID = drI["Vendor5VendorName"].ToString().Substring(0, 31);
                                        }

                                        if (Convert.ToString(result122) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSVendorInfo5.VendorListID = drI["Vendor5VendorName"].ToString();
                                        }

                                    }

                                   
                                    
                                }
                                else
                                {
                                    POSVendorInfo5.VendorListID = drI["Vendor5VendorName"].ToString();
                                }
                            }
                            else
                            {
                                POSVendorInfo5.VendorListID = drI["Vendor5VendorName"].ToString();
                            }
                        }
                    }

                    // Attached only when at least one Vendor5 field was set.
                    if (POSVendorInfo5.ALU != null || POSVendorInfo5.OrderCost != null || POSVendorInfo5.UPC != null || POSVendorInfo5.VendorListID != null)
                    {
                        POSItemInventoryQBEntryAdd.VendorInfo5.Add(POSVendorInfo5);
                    }
                    #endregion

                    // Reached only when no prompt in this row was answered "Cancel" or "No". A row
                    // whose mapped cells were all blank, but not DBNull, still adds an entry with
                    // nothing set.
                    POSItemInventoryQBEntryCollection.Add(POSItemInventoryQBEntryAdd);
                }
                else
                {
                    // Cancellation of the worker discards everything built so far, including
                    // entries from completed rows, and returns null rather than a partial result.
                    return null;
                }
            }
            // Rows that were fully empty or cancelled are left out. If every row was skipped, or
            // dt had no rows, this collection is empty rather than null.
            return POSItemInventoryQBEntryCollection;
        }
    }
}
