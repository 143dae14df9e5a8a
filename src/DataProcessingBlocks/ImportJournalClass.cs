/*
 * Turns the rows of a DataTable into a collection of journal entries with debit and credit lines,
 * checking field values and asking the user how to treat a bad one. ImportJournalData walks the
 * rows. It groups them by RefNumber when that column exists, or makes one entry per row when it
 * does not, fills the header fields itself and calls GetDebitLine and GetCreditLine for the line
 * data. The three methods share two flags: an Abort answer sets isIgnoreAll so later bad values
 * pass without a prompt, and a No answer sets isQuit so the import returns null. The static
 * rowSequence counter numbers the lines and is set back to 1 when the import finishes.
 */
using System;
using System.Collections.Generic;
using QuickBookEntities;
using System.Data;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using EDI.Constant;
namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the per-run answer flags that the row loop and both line builders read and write. Two
    /// imports running on one instance would see each other's flags. GetInstance hands out one
    /// shared instance, but the public constructor still allows separate ones. rowSequence is
    /// static and is therefore shared by all of them whichever way they were made.
    /// </summary>
    public class ImportJournalClass
    {
        /// <summary>
        /// Lazily created shared instance returned by GetInstance. Nothing in this class sets it
        /// back to null, so once made it keeps its flags between imports until ImportJournalData
        /// clears them.
        /// </summary>
        private static ImportJournalClass m_ImportJournalClass;
        /// <summary>
        /// Next line sequence number to hand out. The grouped row loop resets it to 1 when a
        /// RefNumber is seen for the first time. Every place that attaches a line stores its
        /// current value as the line's Sequence and then increments it. ImportJournalData sets it
        /// back to 1 on the path that returns the collection. Because it is static, every instance
        /// shares it.
        /// </summary>
        public static int rowSequence = 1;
        /// <summary>
        /// Set when the user answers Abort to any warning. While it is true, every check that would
        /// show a dialog skips it and keeps the raw, untruncated value for the rest of the run.
        /// ImportJournalData clears it at the start of each import, so the choice never outlives
        /// one call.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Set when the user answers No to a warning. The row loop tests it at the top of each row
        /// and at several points after a builder call. It then returns null for the whole import,
        /// discarding every entry collected so far.
        /// </summary>
        public bool isQuit;

        public ImportJournalClass()
        {

        }

        /// <summary>
        /// Returns the shared instance, creating it on the first call. Later calls get the same
        /// object, with its flags as the last import left them until ImportJournalData resets them.
        /// </summary>
        public static ImportJournalClass GetInstance()
        {
            if (m_ImportJournalClass == null)
                m_ImportJournalClass = new ImportJournalClass();
            return m_ImportJournalClass;
        }

        #region Get Dedit line

        /// <summary>
        /// Builds one debit line from a row whose Debit cell the caller has already found
        /// non-empty. It checks the amount first, then copies Memo, the account, entity, TxnLineID,
        /// class, sales tax item and billable status, prompting on values that fail to parse or are
        /// too long. It returns null when the amount is rejected: by ExcludeError, by a Cancel
        /// answer on the amount, or by a No answer anywhere. After No, isQuit is also set, and the
        /// caller must test it to tell quitting from a dropped line.
        /// </summary>
        private JournalDebitLine GetDebitLine(DataRow dr)
        {
            // A scratch target for the TryParse test only; the parsed number itself is never used,
            // and the amount is converted again further down.
            decimal value;
            // Set to 1 when a bad amount is kept as raw text. This tells the formatting step
            // further down to leave Amount untouched, because converting that text to a number
            // would fail.
            int checkstatus = 0;
            JournalDebitLine debitLine = new JournalDebitLine();
            // An empty Debit cell is not validated here. Every caller passes only rows whose Debit
            // text is non-empty, which the formatting step below relies on.
            if (dr["Debit"].ToString() != string.Empty)
            {
                // decimal.TryParse uses the current culture, so which digit-group and decimal
                // separators count as valid depends on the machine's regional settings.
                if (!decimal.TryParse(dr["Debit"].ToString(), out value))
                {
                    // Under AbortImport the user is asked what to do. Under ExcludeError the line
                    // is dropped silently by returning null. With any other error handling type,
                    // an unparseable amount falls through with checkstatus still 0.
                    if (CommonUtilities.GetInstance().ErrorHandlingType == ImportErrorType.AbortImport)
                    {
                        if (!isIgnoreAll)
                        {
                            // The answer is matched by the DialogResult name. Cancel drops this
                            // line. No sets isQuit and drops it. Ignore keeps the raw text, and
                            // Abort keeps the raw text and also sets isIgnoreAll. Any other result
                            // leaves Amount unset and checkstatus at 0.
                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Debit amount (" + dr["Debit"].ToString() + ") is not valid for this mapping." +
                                "If you press cancel this record will not be added to QuickBooks." +
                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                            if (System.Convert.ToString(result) == "Cancel")
                            {
                                return null;
                            }
                            if (System.Convert.ToString(result) == "No")
                            {
                                isQuit = true;
                                return null;
                            }
                            // Ignore stores the unparsed text as the amount. The caller's later
                            // Convert.ToDecimal on it fails inside a try, so DrAmount does not
                            // grow for this line.
                            if (System.Convert.ToString(result) == "Ignore")
                            {
                                debitLine.Amount = dr["Debit"].ToString();
                                checkstatus = 1;

                            }
                            // Abort keeps the text exactly as Ignore does and also switches off
                            // every later prompt for this import.
                            if (System.Convert.ToString(result) == "Abort")
                            {
                                isIgnoreAll = true;
                                debitLine.Amount = dr["Debit"].ToString();
                                checkstatus = 1;
                            }
                        }
                        else
                        {
                            // With isIgnoreAll already set, the raw amount text is kept without a
                            // prompt and marked so the formatting step skips it.
                            debitLine.Amount = dr["Debit"].ToString();
                            checkstatus = 1;
                            debitLine.Sequence = rowSequence.ToString();
                            rowSequence++;
                        }
                    }
                    else if (CommonUtilities.GetInstance().ErrorHandlingType == ImportErrorType.ExcludeError)
                    {
                        // ExcludeError drops the line without asking. The caller then leaves it
                        // out of the entry: it skips the row when it is the only side, or keeps
                        // just the credit side when both cells are filled.
                        return null;
                    }
                }
            }
            // Memo is taken unless the column is missing or holds the "<None>" marker. An empty
            // Memo is copied as an empty string, not skipped.
            if (dr.Table.Columns.Contains("Memo") && dr["Memo"].ToString() != "<None>")
            {
                // 4000 characters is the limit applied to memos in both line builders. Shorter
                // memos go straight to the else branch and are copied whole.
                if (dr["Memo"].ToString().Length > 4000)
                {
                    if (!isIgnoreAll)
                    {
                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Memo (" + dr["Memo"].ToString() +
                            ") is exceeded maximum length of QuickBooks." +
                            "If you press cancel this record will not be added to QuickBooks." +
                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                        // Cancel here only clears the memo. Unlike Cancel on the amount, the line
                        // is still built and returned with every other field.
                        if (System.Convert.ToString(result) == "Cancel")
                        {
                            debitLine.Memo = null;
                        }
                        if (System.Convert.ToString(result) == "Ignore")
                        {
                            // Ignore keeps the first 4000 characters, so a 4500-character memo
                            // loses its last 500.
                            debitLine.Memo = dr["Memo"].ToString().Substring(0, 4000);
                        }
                        if (System.Convert.ToString(result) == "Abort")
                        {
                            // Abort sets isIgnoreAll and keeps the whole memo untruncated, the
                            // same as the ignore-all path below.
                            isIgnoreAll = true;
                            debitLine.Memo = dr["Memo"].ToString();
                        }
                        if (System.Convert.ToString(result) == "No")
                        {
                            // No on a memo ends the import even though the amount was already
                            // accepted.
                            isQuit = true;
                            return null;
                        }
                    }
                    else
                    {
                        debitLine.Memo = dr["Memo"].ToString();
                    }
                }
                else
                {
                    debitLine.Memo = dr["Memo"].ToString();
                }
            }
            // Reformats the amount when it was not kept as raw text. Math.Abs drops the sign, so a
            // debit of -125.5 becomes 000125.50: the pattern pads to at least six integer digits
            // and rounds to two decimals. The step is skipped when Amount already reads "00.00".
            if (checkstatus != 1)
            {
                if (debitLine.Amount != "00.00")
                {
                    // Larger values keep every integer digit, for example 1234567.891 becomes
                    // 1234567.89. The caller converts this text back with Convert.ToDecimal to add
                    // it to DrAmount, so 000125.50 counts as 125.50.
                    debitLine.Amount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["Debit"].ToString())));
                }
            }
            // An AccountListID column takes precedence and is paired with the AccountFullName cell
            // without any length check. This branch reads AccountFullName by name, so that column
            // has to exist alongside it.
            if (dr.Table.Columns.Contains("AccountListID"))
            {
                debitLine.AccountRef = new AccountRef(dr["AccountListID"].ToString(), dr["AccountFullName"].ToString());
            }
            else if (dr.Table.Columns.Contains("AccountFullName"))
            {
                // With only the full-name column, names over 1000 characters go through the
                // warning and shorter ones are copied as they are.
                if (dr["AccountFullName"].ToString() != string.Empty)
                {
                    if (dr["AccountFullName"].ToString().Length > 1000)
                    {
                        if (!isIgnoreAll)
                        {
                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Account Full name (" + dr["AccountFullName"].ToString() +
                                ") is exceeded maximum length of QuickBooks." +
                                "If you press cancel this record will not be added to QuickBooks." +
                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                            if (System.Convert.ToString(result) == "Cancel")
                            {
                                // Cancel leaves the line without an account reference but still
                                // returns it to the caller.
                                debitLine.AccountRef = null;
                            }
                            // Ignore and Abort both cut the name to its first 1000 characters.
                            // Abort also sets isIgnoreAll, so the next over-long value passes
                            // unprompted and untruncated.
                            if (System.Convert.ToString(result) == "Ignore")
                            {
                                debitLine.AccountRef = new AccountRef(string.Empty, dr["AccountFullName"].ToString().Substring(0, 1000));
                            }
                            if (System.Convert.ToString(result) == "Abort")
                            {
                                isIgnoreAll = true;
                                debitLine.AccountRef = new AccountRef(string.Empty, dr["AccountFullName"].ToString().Substring(0, 1000));
                            }
                            if (System.Convert.ToString(result) == "No")
                            {
                                isQuit = true;
                                return null;
                            }
                        }
                        else
                        {
                            // Under ignore-all the full over-long name is kept; only the prompted
                            // answers truncate it.
                            debitLine.AccountRef = new AccountRef(string.Empty, dr["AccountFullName"].ToString());
                        }
                    }
                    else
                    {
                        debitLine.AccountRef = new AccountRef(string.Empty, dr["AccountFullName"].ToString());
                    }
                }
                else
                {
                    // An empty full name still produces an AccountRef, built from two empty
                    // strings, rather than leaving the reference unset. The credit builder does
                    // not do this.
                    debitLine.AccountRef = new AccountRef(string.Empty, string.Empty);
                }
            }
            // Only the EntityRefFullName column is read on the debit side. EntityRefListID is
            // never consulted here, so every entity reference is built with an empty ListID.
            if (dr.Table.Columns.Contains("EntityRefFullName") && dr["EntityRefFullName"].ToString() != "<None>")
            {
                // The same 1000-character limit as for account and class names applies.
                if (dr["EntityRefFullName"].ToString().Length > 1000)
                {
                    if (!isIgnoreAll)
                    {
                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Entiry Ref Full name (" + dr["EntityRefFullName"].ToString() +
                            ") is exceeded maximum length of QuickBooks." +
                            "If you press cancel this record will not be added to QuickBooks." +
                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                        if (System.Convert.ToString(result) == "Cancel")
                        {
                            // Cancel leaves the line without an entity and keeps building the
                            // rest.
                            debitLine.EntityRef = null;
                        }
                        if (System.Convert.ToString(result) == "Ignore")
                        {

                            // Ignore first builds the reference from the full name to run the null
                            // check, then rebuilds it from the first 1000 characters when it
                            // survives. The check drops the reference when the EntityRef
                            // constructor leaves both FullName and ListID null.
                            debitLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                            if (debitLine.EntityRef.FullName == null && debitLine.EntityRef.ListID == null)
                            {
                                debitLine.EntityRef = null;
                            }
                            else
                            {
                                debitLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString().Substring(0, 1000));
                            }

                        }
                        if (System.Convert.ToString(result) == "Abort")
                        {
                            isIgnoreAll = true;
                            // Abort keeps the full name without truncating it, unlike Ignore just
                            // above, and turns off later prompts.
                            debitLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                            if (debitLine.EntityRef.FullName == null && debitLine.EntityRef.ListID == null)
                            {
                                debitLine.EntityRef = null;
                            }
                        }
                        if (System.Convert.ToString(result) == "No")
                        {
                            isQuit = true;
                            return null;
                        }
                    }
                    else
                    {
                        // Ignore-all keeps the over-long name as given. The null check still
                        // decides whether the line gets a reference.
                        debitLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                        if (debitLine.EntityRef.FullName == null && debitLine.EntityRef.ListID == null)
                        {
                            debitLine.EntityRef = null;
                        }
                    }
                }
                else
                {
                    // Names within the limit take the same path: build, then drop the reference if
                    // both its parts came out null.
                    debitLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                    if (debitLine.EntityRef.FullName == null && debitLine.EntityRef.ListID == null)
                    {
                        debitLine.EntityRef = null;
                    }
                }
            }
            // TxnLineID is copied only when the column is present and the cell is neither empty
            // nor "<None>". Otherwise the line keeps whatever its constructor set.
            if (dr.Table.Columns.Contains("TxnLineID") && dr["TxnLineID"].ToString() != string.Empty &&
                dr["TxnLineID"].ToString() != "<None>")
            {
                debitLine.TxnLineID = dr["TxnLineID"].ToString();
            }
            // Class reference resolution has three steps: both columns together win over either
            // alone, then ListID alone, then full name alone. Only the full-name-only case is
            // length-checked. When both columns exist, the cells are used as read, even if empty
            // or "<None>".
            if (dr.Table.Columns.Contains("ClassRefListID") && dr.Table.Columns.Contains("ClassRefFullName"))
            {
                debitLine.ClassRef = new ClassRef(dr["ClassRefListID"].ToString(), dr["ClassRefFullName"].ToString());
                if (debitLine.ClassRef.FullName == null && debitLine.ClassRef.ListID == null)
                {
                    debitLine.ClassRef = null;
                }
            }
            else if (dr.Table.Columns.Contains("ClassRefListID"))
            {
                // With only the ListID column, the full name is passed as an empty string.
                debitLine.ClassRef = new ClassRef(dr["ClassRefListID"].ToString(), string.Empty);
                if (debitLine.ClassRef.FullName == null && debitLine.ClassRef.ListID == null)
                {
                    debitLine.ClassRef = null;
                }
            }
            else if (dr.Table.Columns.Contains("ClassRefFullName") && dr["ClassRefFullName"].ToString() != string.Empty)
            {
                // The full-name-only branch applies the 1000-character rule. An empty full name
                // fails the condition above, and the class stays unset.
                if (dr["ClassRefFullName"].ToString().Length > 1000)
                {
                    if (!isIgnoreAll)
                    {
                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Class Full name (" + dr["ClassRefFullName"].ToString() +
                            ") is exceeded maximum length of QuickBooks." +
                            "If you press cancel this record will not be added to QuickBooks." +
                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                        if (System.Convert.ToString(result) == "Cancel")
                        {
                            // Cancel clears only the class reference, and the line is still
                            // returned.
                            debitLine.ClassRef = null;
                        }

                        if (System.Convert.ToString(result) == "Ignore")
                        {
                            // Ignore builds from the whole name for the null check, then keeps
                            // just the first 1000 characters.
                            debitLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                            if (debitLine.ClassRef.FullName == null && debitLine.ClassRef.ListID == null)
                            {
                                debitLine.ClassRef = null;
                            }
                            else
                            {
                                debitLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString().Substring(0, 1000));
                            }
                        }
                        if (System.Convert.ToString(result) == "Abort")
                        {
                            // On the debit side Abort truncates class names to 1000 characters as
                            // well, unlike its handling of entity names.
                            isIgnoreAll = true;
                            debitLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                            if (debitLine.ClassRef.FullName == null && debitLine.ClassRef.ListID == null)
                            {
                                debitLine.ClassRef = null;
                            }
                            else
                            {
                                debitLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString().Substring(0, 1000));
                            }
                        }
                        if (System.Convert.ToString(result) == "No")
                        {
                            isQuit = true;
                            return null;
                        }
                    }
                    else
                    {
                        // Under ignore-all the over-long class name is kept whole, subject only to
                        // the null check.
                        debitLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                        if (debitLine.ClassRef.FullName == null && debitLine.ClassRef.ListID == null)
                        {
                            debitLine.ClassRef = null;
                        }
                    }
                }
                else
                {
                    debitLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                    if (debitLine.ClassRef.FullName == null && debitLine.ClassRef.ListID == null)
                    {
                        debitLine.ClassRef = null;
                    }
                }
            }
            // The sales-tax item reference follows the same column precedence as the class, with
            // no length limit. A non-null result makes the caller set IsVarifyBalance on the
            // entry.
            if (dr.Table.Columns.Contains("ItemSalesTaxRefListID") && dr.Table.Columns.Contains("ItemSalesTaxRefFullName"))
            {
                debitLine.ItemSalesTaxRef = new ItemSalesTaxRef(dr["ItemSalesTaxRefListID"].ToString(), dr["ItemSalesTaxRefFullName"].ToString());
                if (debitLine.ItemSalesTaxRef.FullName == null && debitLine.ItemSalesTaxRef.ListID == null)
                {
                    debitLine.ItemSalesTaxRef = null;
                }
            }
            else if (dr.Table.Columns.Contains("ItemSalesTaxRefListID"))
            {
                debitLine.ItemSalesTaxRef = new ItemSalesTaxRef(dr["ItemSalesTaxRefListID"].ToString(), string.Empty);
                if (debitLine.ItemSalesTaxRef.FullName == null && debitLine.ItemSalesTaxRef.ListID == null)
                {
                    debitLine.ItemSalesTaxRef = null;
                }
            }
            else if (dr.Table.Columns.Contains("ItemSalesTaxRefFullName") && dr["ItemSalesTaxRefFullName"].ToString() != string.Empty)
            {
                // An empty full name is excluded by the condition above, so this branch is
                // skipped. The credit builder does not make that exception.
                debitLine.ItemSalesTaxRef = new ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxRefFullName"].ToString());
                if (debitLine.ItemSalesTaxRef.FullName == null && debitLine.ItemSalesTaxRef.ListID == null)
                {
                    debitLine.ItemSalesTaxRef = null;
                }
            }
            // BillableStatus is parsed case-insensitively into the BillableStatus enum and stored
            // as the member's name. Lower-case text matching a member therefore comes back in the
            // member's own spelling. Text that does not parse leaves an empty string instead of
            // failing the line.
            if (dr.Table.Columns.Contains("BillableStatus") && dr["BillableStatus"].ToString() != string.Empty)
            {
                try
                {
                    debitLine.BillableStatus = Convert.ToString((BillableStatus)(Enum.Parse(typeof(BillableStatus), dr["BillableStatus"].ToString(), true)));
                }
                catch
                {
                    debitLine.BillableStatus = string.Empty;
                }
            }
            // Fields whose columns are missing keep whatever JournalDebitLine's constructor gave
            // them. The caller assigns Sequence and adds the amount to the entry's totals.
            return debitLine;

        }

        #endregion

        #region Get Credit Line

        /// <summary>
        /// Builds one credit line the same way as GetDebitLine, reading the Credit cell for the
        /// amount, and every caller passes only rows whose Credit text is non-empty. The
        /// differences are in the reference fields. An empty AccountFullName yields no account
        /// here, and Abort on an over-long account name keeps it whole. The entity can come from
        /// EntityRefListID, and a sales-tax full name is used even when empty. Null returns and
        /// isQuit follow the debit rules.
        /// </summary>
        private JournalCreditLine GetCreditLine(DataRow dr)
        {
            // Only the success of TryParse matters; this value is discarded.
            decimal value;
            // Marks an amount kept as raw text, so the formatting step below leaves it alone.
            int checkstatus = 0;
            JournalCreditLine CreditLine = new JournalCreditLine();
            if (dr["Credit"].ToString() != string.Empty)
            {
                // Parsed with the current culture, as for the debit amount.
                if (!decimal.TryParse(dr["Credit"].ToString(), out value))
                {
                    // AbortImport prompts, ExcludeError silently drops the line, and other modes
                    // fall through with checkstatus 0.
                    if (CommonUtilities.GetInstance().ErrorHandlingType == ImportErrorType.AbortImport)
                    {
                        if (!isIgnoreAll)
                        {
                            // The answers mean the same as for a bad debit amount, though they are
                            // tested in a different order. Cancel returns null. Ignore and Abort
                            // keep the raw text, and Abort also sets isIgnoreAll. No sets isQuit
                            // and returns null.
                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Credit amount (" + dr["Credit"].ToString() + ") is not valid for this mapping." +
                                "If you press cancel this record will not be added to QuickBooks." +
                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                            if (System.Convert.ToString(result) == "Cancel")
                            {
                                return null;
                            }
                            if (System.Convert.ToString(result) == "Ignore")
                            {
                                CreditLine.Amount = dr["Credit"].ToString();
                                checkstatus = 1;

                            }
                            if (System.Convert.ToString(result) == "Abort")
                            {
                                isIgnoreAll = true;
                                CreditLine.Amount = dr["Credit"].ToString();
                                checkstatus = 1;
                            }
                            if (System.Convert.ToString(result) == "No")
                            {
                                isQuit = true;
                                return null;
                            }
                        }
                        else
                        {
                            // Ignore-all keeps the raw credit text without asking.
                            CreditLine.Amount = dr["Credit"].ToString();
                            checkstatus = 1;
                            CreditLine.Sequence = rowSequence.ToString();
                            rowSequence++;
                        }

                    }
                    else if (CommonUtilities.GetInstance().ErrorHandlingType == ImportErrorType.ExcludeError)
                    {
                        // Dropped without a prompt under ExcludeError. The caller treats a null
                        // line as rejected.
                        return null;
                    }
                }

            }
            // Memo handling matches the debit line. "<None>" skips it, an empty memo becomes an
            // empty string, and the 4000-character rule applies.
            if (dr.Table.Columns.Contains("Memo") && dr["Memo"].ToString() != "<None>")
            {
                if (dr["Memo"].ToString().Length > 4000)
                {
                    if (!isIgnoreAll)
                    {
                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Memo (" + dr["Memo"].ToString() +
                            ") is exceeded maximum length of QuickBooks." +
                            "If you press cancel this record will not be added to QuickBooks." +
                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                        // Cancel removes only the memo, and the credit line is still returned.
                        if (System.Convert.ToString(result) == "Cancel")
                        {
                            CreditLine.Memo = null;
                        }
                        if (System.Convert.ToString(result) == "Ignore")
                        {
                            // Truncated to the first 4000 characters.
                            CreditLine.Memo = dr["Memo"].ToString().Substring(0, 4000);
                        }
                        if (System.Convert.ToString(result) == "Abort")
                        {
                            // Abort keeps the full memo and turns off further prompts.
                            isIgnoreAll = true;
                            CreditLine.Memo = dr["Memo"].ToString();
                        }
                        if (System.Convert.ToString(result) == "No")
                        {
                            isQuit = true;
                            return null;
                        }
                    }
                    else
                    {
                        CreditLine.Memo = dr["Memo"].ToString();
                    }
                }
                else
                {
                    CreditLine.Memo = dr["Memo"].ToString();
                }
            }
            // Amount formatting is as on the debit side: absolute value, at least six integer
            // digits, two decimals. So -42 becomes 000042.00, which the caller adds to CrAmount as
            // 42. Raw text kept after a warning skips this step.
            if (checkstatus != 1)
            {
                if (CreditLine.Amount != "00.00")
                {
                    CreditLine.Amount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["Credit"].ToString())));
                }
            }
            // An AccountListID column wins, as on the debit side. It reads AccountFullName too, so
            // both columns must exist together.
            if (dr.Table.Columns.Contains("AccountListID"))
            {
                CreditLine.AccountRef = new AccountRef(dr["AccountListID"].ToString(), dr["AccountFullName"].ToString());
            }
            else if (dr.Table.Columns.Contains("AccountFullName") && dr["AccountFullName"].ToString() != string.Empty)
            {
                // This branch runs only for a non-empty full name. An empty one leaves the credit
                // line with no account reference, where the debit builder would create one from
                // empty strings.
                if (dr["AccountFullName"].ToString().Length > 1000)
                {
                    if (!isIgnoreAll)
                    {
                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Account Full name (" + dr["AccountFullName"].ToString() +
                            ") is exceeded maximum length of QuickBooks." +
                            "If you press cancel this record will not be added to QuickBooks." +
                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                        if (System.Convert.ToString(result) == "Cancel")
                        {

                            // Cancel leaves the account unset and still returns the line.
                            CreditLine.AccountRef = null;
                        }
                        if (System.Convert.ToString(result) == "Ignore")
                        {
                            // Ignore keeps the first 1000 characters of the name.
                            CreditLine.AccountRef = new AccountRef(string.Empty, dr["AccountFullName"].ToString().Substring(0, 1000));
                        }
                        if (System.Convert.ToString(result) == "Abort")
                        {
                            isIgnoreAll = true;
                            // Abort keeps the full name here, while the debit builder truncates it
                            // to 1000 characters.
                            CreditLine.AccountRef = new AccountRef(string.Empty, dr["AccountFullName"].ToString());
                        }
                        if (System.Convert.ToString(result) == "No")
                        {
                            isQuit = true;
                            return null;
                        }
                    }
                    else
                    {
                        // Ignore-all keeps the whole name.
                        CreditLine.AccountRef = new AccountRef(string.Empty, dr["AccountFullName"].ToString());
                    }
                }
                else
                {
                    CreditLine.AccountRef = new AccountRef(string.Empty, dr["AccountFullName"].ToString());
                }
            }
            // When both entity columns exist, a reference is built from the two cells here. The
            // next block rebuilds it from the same cells when the ListID cell is not "<None>".
            if (dr.Table.Columns.Contains("EntityRefListID") && dr.Table.Columns.Contains("EntityRefFullName"))
            {
                CreditLine.EntityRef = new EntityRef(dr["EntityRefListID"].ToString(), dr["EntityRefFullName"].ToString());
                if (CreditLine.EntityRef.FullName == null && CreditLine.EntityRef.ListID == null)
                {
                    CreditLine.EntityRef = null;
                }
            }
            // An EntityRefListID column takes the entity from the ListID and full-name cells and
            // bypasses the length rule. It reads EntityRefFullName too, so that column must exist
            // whenever EntityRefListID does.
            if (dr.Table.Columns.Contains("EntityRefListID"))
            {
                if (dr["EntityRefListID"].ToString() != "<None>")
                {
                    CreditLine.EntityRef = new EntityRef(dr["EntityRefListID"].ToString(), dr["EntityRefFullName"].ToString());
                    if (CreditLine.EntityRef.FullName == null && CreditLine.EntityRef.ListID == null)
                    {
                        CreditLine.EntityRef = null;
                    }
                }
            }
            else if (dr.Table.Columns.Contains("EntityRefFullName") && dr["EntityRefFullName"].ToString() != "<None>")
            {
                // Without a ListID column, the full-name path filters "<None>" and limits names to
                // 1000 characters.
                if (dr["EntityRefFullName"].ToString().Length > 1000)
                {
                    if (!isIgnoreAll)
                    {
                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Entity Full name (" + dr["EntityRefFullName"].ToString() +
                            ") is exceeded maximum length of QuickBooks." +
                            "If you press cancel this record will not be added to QuickBooks." +
                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                        if (System.Convert.ToString(result) == "Cancel")
                        {
                            // Cancel leaves the credit line without an entity.
                            CreditLine.EntityRef = null;
                        }
                        if (System.Convert.ToString(result) == "Ignore")
                        {
                            CreditLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                            if (CreditLine.EntityRef.FullName == null && CreditLine.EntityRef.ListID == null)
                            {
                                CreditLine.EntityRef = null;
                            }
                            else
                            {
                                // Ignore rebuilds the reference from the first 1000 characters
                                // once the null check passes.
                                CreditLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString().Substring(0, 1000));
                            }
                        }
                        if (System.Convert.ToString(result) == "Abort")
                        {
                            isIgnoreAll = true;
                            CreditLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                            if (CreditLine.EntityRef.FullName == null && CreditLine.EntityRef.ListID == null)
                            {
                                CreditLine.EntityRef = null;
                            }
                            else
                            {
                                // Abort also truncates to 1000 characters on the credit side,
                                // unlike the debit builder.
                                CreditLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString().Substring(0, 1000));
                            }
                        }
                        if (System.Convert.ToString(result) == "No")
                        {
                            isQuit = true;
                            return null;
                        }
                    }
                    else
                    {
                        // Under ignore-all the name stays whole, and only the null check applies.
                        CreditLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                        if (CreditLine.EntityRef.FullName == null && CreditLine.EntityRef.ListID == null)
                        {
                            CreditLine.EntityRef = null; ;
                        }
                    }
                }
                else
                {
                    CreditLine.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                    if (CreditLine.EntityRef.FullName == null && CreditLine.EntityRef.ListID == null)
                    {
                        CreditLine.EntityRef = null;
                    }
                }
            }

            // As on the debit side, a "<None>" value is filtered out here.
            if (dr.Table.Columns.Contains("TxnLineID") && dr["TxnLineID"].ToString() != string.Empty &&
                dr["TxnLineID"].ToString() != "<None>")
            {
                CreditLine.TxnLineID = dr["TxnLineID"].ToString();
            }
            // Class reference resolution is identical to the debit builder: both columns, then
            // ListID alone, then a length-checked full name.
            if (dr.Table.Columns.Contains("ClassRefListID") && dr.Table.Columns.Contains("ClassRefFullName"))
            {
                CreditLine.ClassRef = new ClassRef(dr["ClassRefListID"].ToString(), dr["ClassRefFullName"].ToString());
                if (CreditLine.ClassRef.FullName == null && CreditLine.ClassRef.ListID == null)
                {
                    CreditLine.ClassRef = null;
                }
            }
            else if (dr.Table.Columns.Contains("ClassRefListID"))
            {
                CreditLine.ClassRef = new ClassRef(dr["ClassRefListID"].ToString(), string.Empty);
                if (CreditLine.ClassRef.FullName == null && CreditLine.ClassRef.ListID == null)
                {
                    CreditLine.ClassRef = null;
                }
            }
            else if (dr.Table.Columns.Contains("ClassRefFullName") && dr["ClassRefFullName"].ToString() != string.Empty)
            {
                // A name over 1000 characters triggers the warning unless ignore-all is set.
                if (dr["ClassRefFullName"].ToString().Length > 1000)
                {
                    if (!isIgnoreAll)
                    {
                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Class Full name (" + dr["ClassRefFullName"].ToString() +
                            ") is exceeded maximum length of QuickBooks." +
                            "If you press cancel this record will not be added to QuickBooks." +
                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                        if (System.Convert.ToString(result) == "Cancel")
                        {
                            // Cancel clears just the class, and the line still returns.
                            CreditLine.ClassRef = null;
                        }
                        if (System.Convert.ToString(result) == "Ignore")
                        {
                            CreditLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                            if (CreditLine.ClassRef.FullName == null && CreditLine.ClassRef.ListID == null)
                            {
                                CreditLine.ClassRef = null;
                            }
                            else
                            {
                                // Ignore and Abort both keep the first 1000 characters after the
                                // null check.
                                CreditLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString().Substring(0, 1000));
                            }
                        }
                        if (System.Convert.ToString(result) == "Abort")
                        {
                            isIgnoreAll = true;
                            CreditLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                            if (CreditLine.ClassRef.FullName == null && CreditLine.ClassRef.ListID == null)
                            {
                                CreditLine.ClassRef = null;
                            }
                            else
                            {
                                CreditLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString().Substring(0, 1000));
                            }
                        }
                        if (System.Convert.ToString(result) == "No")
                        {
                            isQuit = true;
                            return null;
                        }
                    }
                    else
                    {
                        // Ignore-all keeps the name whole.
                        CreditLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                        if (CreditLine.ClassRef.FullName == null && CreditLine.ClassRef.ListID == null)
                        {
                            CreditLine.ClassRef = null;
                        }
                    }
                }
                else
                {
                    CreditLine.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                    if (CreditLine.ClassRef.FullName == null && CreditLine.ClassRef.ListID == null)
                    {
                        CreditLine.ClassRef = null;
                    }
                }
            }
            // Sales-tax item lookup mirrors the debit side for the first two branches.
            if (dr.Table.Columns.Contains("ItemSalesTaxRefListID") && dr.Table.Columns.Contains("ItemSalesTaxRefFullName"))
            {
                CreditLine.ItemSalesTaxRef = new ItemSalesTaxRef(dr["ItemSalesTaxRefListID"].ToString(), dr["ItemSalesTaxRefFullName"].ToString());
                if (CreditLine.ItemSalesTaxRef.FullName == null && CreditLine.ItemSalesTaxRef.ListID == null)
                {
                    CreditLine.ItemSalesTaxRef = null;
                }
            }
            else if (dr.Table.Columns.Contains("ItemSalesTaxRefListID"))
            {
                CreditLine.ItemSalesTaxRef = new ItemSalesTaxRef(dr["ItemSalesTaxRefListID"].ToString(), string.Empty);
                if (CreditLine.ItemSalesTaxRef.FullName == null && CreditLine.ItemSalesTaxRef.ListID == null)
                {
                    CreditLine.ItemSalesTaxRef = null;
                }
            }
            else if (dr.Table.Columns.Contains("ItemSalesTaxRefFullName"))
            {
                // Unlike the debit builder, this branch also runs for an empty full name, building
                // the reference from an empty ListID and an empty name. The null check keeps it
                // only if the constructor leaves FullName or ListID set.
                CreditLine.ItemSalesTaxRef = new ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxRefFullName"].ToString());
                if (CreditLine.ItemSalesTaxRef.FullName == null && CreditLine.ItemSalesTaxRef.ListID == null)
                {
                    CreditLine.ItemSalesTaxRef = null;
                }
            }
            // The enum is parsed case-insensitively and stored as the member name, falling back to
            // an empty string when the text does not match.
            if (dr.Table.Columns.Contains("BillableStatus") && dr["BillableStatus"].ToString() != string.Empty)
            {
                try
                {
                    CreditLine.BillableStatus = Convert.ToString((BillableStatus)(Enum.Parse(typeof(BillableStatus), dr["BillableStatus"].ToString(), true)));
                }
                catch
                {
                    CreditLine.BillableStatus = string.Empty;
                }
            }

            // Returned for the caller to number, attach to an entry and add into CrAmount.
            return CreditLine;
        }
        #endregion
        /// <summary>
        /// Converts the rows of dt into journal entries and returns them. It returns null when a
        /// cancellation is pending at a row or the user answers No to any warning. The background
        /// worker comes from the open TransactionImporter form, so that form must be open, and
        /// progress is reported through it. Rows whose cells are all DBNull are skipped.
        /// </summary>
        public JournalQBEntryCollection ImportJournalData(DataTable dt, ref string logDirectory)
        {
            JournalQBEntryCollection JournalCollection = new JournalQBEntryCollection();
            // The form is looked up by the name "TransactionImporter" in Application.OpenForms. If
            // no open form has that name the indexer returns null, and the member access on this
            // line fails.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Keyed by the RefNumber text, which is empty when the row has none. A key not yet
            // present is what restarts line numbering at 1.
            IDictionary<string, int> dupRefNumber = new Dictionary<string, int>();
            // Answers from a previous import on the same instance are cleared, so earlier Abort or
            // No choices do not carry over.
            isIgnoreAll = false;
            isQuit = false;
            // rowNumber drives the first pass's progress and the row counter text, and count
            // drives the second pass.
            int rowNumber = 1;
            int count = 1;
            foreach (DataRow dr in dt.Rows)
            {
                // Once cancellation is pending, the else at the bottom of this loop returns null
                // at that row, discarding the entries built so far.
                if (bgw.CancellationPending == false)
                {
                    // A 100 ms pause per row: with 200 rows this pass alone takes at least 20
                    // seconds.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Percent done is computed before rowNumber is incremented: the third of
                        // eight rows reports 300 / 8 = 37. Any exception from ReportProgress, such
                        // as when the worker does not report progress, is swallowed.
                        bgw.ReportProgress((rowNumber * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    {

                    }

                    // Status text such as "3 of 8 records". rowNumber advances even for rows
                    // skipped below.
                    CommonUtilities.GetInstance().ValidateRowCount = rowNumber + " of " + dt.Rows.Count + " records";
                    rowNumber++;

                    try
                    {
                        // A No answer from the previous row ends the import here, before any cell
                        // of this row is read.
                        if (isQuit == true)
                        {
                            return null;
                        }
                        // Counts DBNull cells. isNull ends true only if every column is DBNull. An
                        // earlier null column resets it to false while num is still short of the
                        // column count, and a non-null last column leaves it false. A row of empty
                        // strings is not DBNull and is processed normally.
                        int num = 0;
                        bool isNull = false;
                        for (int x = 0; x < dt.Columns.Count; x++)
                        {
                            isNull = dr.IsNull(dt.Columns[x]);
                            if (isNull)
                            {
                                num++;
                                if (num != dt.Columns.Count)
                                {
                                    isNull = false;
                                }
                            }
                        }
                        // Skips a fully empty row before any field is read. An exception in this
                        // check is swallowed, and the row is then processed.
                        if (isNull == true && num == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {

                    }



                    // Rows are grouped into entries by RefNumber only when that column exists.
                    // Otherwise the else branch near the end makes a separate entry from every
                    // row.
                    if (dt.Columns.Contains("RefNumber"))
                    {
                        // txnDate receives the parsed transaction date and TxnDate keeps the raw
                        // text. JournalDate is set from txnDate only when TxnDate is non-empty.
                        DateTime txnDate = new DateTime();
                        string TxnDate = string.Empty;
                        string RefNum = string.Empty;
                        if (dt.Columns.Contains("RefNumber"))
                        {
                            // RefNum stays empty for "<None>" or an empty cell. The empty string
                            // then acts as its own key in dupRefNumber.
                            if (dr["RefNumber"].ToString() != "<None>" && dr["RefNumber"].ToString() != string.Empty)
                            {
                                // References over 21 characters trigger a warning. Ignore, Abort
                                // and ignore-all all keep the whole text, since nothing truncates
                                // it here.
                                if (dr["RefNumber"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This RefNumber (" + dr["RefNumber"].ToString() +
                                            ") is exceeded maximum length of QuickBooks." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            RefNum = dr["RefNumber"].ToString();
                                        }
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel skips the entire row: no entry is created or
                                            // changed, and rowSequence is left as it was.
                                            continue;
                                        }
                                        if (System.Convert.ToString(result) == "No")
                                        {
                                            // No ends the import before any entry from this row
                                            // exists.
                                            isQuit = true;
                                            return null;
                                        }
                                        if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            RefNum = dr["RefNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        RefNum = dr["RefNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    RefNum = dr["RefNumber"].ToString();
                                }
                            }
                        }
                        #region Duplicate checking and setting sequence number
                        // A RefNumber seen before keeps the running counter, and a new one
                        // restarts it at 1. With rows A, A, B, the lines are numbered 1 and 2 for
                        // A and 1 for B. A later A row takes whatever value the counter has at
                        // that point.
                        if (dupRefNumber.ContainsKey(RefNum))
                        {
                            dupRefNumber[RefNum] = rowSequence;
                        }
                        else
                        {
                            rowSequence = 1;
                            dupRefNumber[RefNum] = rowSequence;
                        }
                        #endregion

                        // Looks up an existing entry by the raw RefNumber cell text, not the
                        // filtered RefNum, so "<None>" and empty cells are looked up as they are.
                        JournalQBEntry journalEntry = JournalCollection.FindJournalEntry(dr["RefNumber"].ToString());
                        // No entry exists yet for this reference. One is built, its header fields
                        // filled and this row's lines attached. It is then added to the
                        // collection, and the loop moves to the next row.
                        if (journalEntry == null)
                        {
                            journalEntry = new JournalQBEntry();

                            // Transaction date: the current-culture parse is tried first, then
                            // dd/MM/yyyy in the invariant culture. Either success stores the date
                            // as yyyy-MM-dd text, and a failure of both goes to the warning.
                            if (dt.Columns.Contains("TxnDate"))
                            {

                                if (dr["TxnDate"].ToString() != "<None>")
                                {
                                    if (dr["TxnDate"].ToString() != string.Empty)
                                    {
                                        TxnDate = dr["TxnDate"].ToString();
                                        DateTime date2 = new DateTime();
                                        // TryParse fills txnDate on success. On failure it leaves
                                        // txnDate at the default DateTime, which the fallback
                                        // below may overwrite.
                                        if (!DateTime.TryParse(dr["TxnDate"].ToString(), out txnDate))
                                        {
                                            bool flag = false;
                                            try
                                            {
                                                // Fallback for day-first text the current culture
                                                // rejects, for example a day above 12 when the
                                                // culture reads month first.
                                                date2 = DateTime.ParseExact(TxnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                                flag = true;
                                            }
                                            catch
                                            {
                                                flag = false;
                                            }
                                            if (!flag)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + dr["TxnDate"].ToString() +
                                                        ") is not valid for this mapping." +
                                                        "If you press cancel this record will not be added to QuickBooks." +
                                                        "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                    // Abort and Ignore both keep the unparsed text as
                                                    // TxnDate. Cancel skips the row before the entry is
                                                    // added, and No ends the import.
                                                    if (System.Convert.ToString(result) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        journalEntry.TxnDate = dr["TxnDate"].ToString();
                                                    }
                                                    if (System.Convert.ToString(result) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    if (System.Convert.ToString(result) == "No")
                                                    {
                                                        isQuit = true;
                                                        return null;

                                                    }
                                                    if (System.Convert.ToString(result) == "Ignore")
                                                    {
                                                        journalEntry.TxnDate = dr["TxnDate"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    journalEntry.TxnDate = dr["TxnDate"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                // A date parsed only by the dd/MM/yyyy pattern is
                                                // also stored in the yyyy-MM-dd form used below.
                                                txnDate = date2;
                                                journalEntry.TxnDate = date2.ToString("yyyy-MM-dd");
                                            }
                                        }
                                        else
                                        {
                                            // Parsed a second time with DateTime.Parse, which
                                            // accepts the same text as TryParse above, and written
                                            // as yyyy-MM-dd.
                                            journalEntry.TxnDate = DateTime.Parse(dr["TxnDate"].ToString()).ToString("yyyy-MM-dd");
                                        }
                                    }
                                }
                                // JournalDate takes the value from either parser. When the value
                                // was kept after a warning, this is the default DateTime rather
                                // than the row's date.
                                if (TxnDate != string.Empty)
                                    journalEntry.JournalDate = txnDate;
                            }
                            // RefNumber is set from the raw cell only when it was neither empty
                            // nor "<None>".
                            if (RefNum != string.Empty)
                                journalEntry.RefNumber = dr["RefNumber"].ToString();//Not Mandatory



                            // Flag columns accept an integer or the words true or false in any
                            // case. An integer above 0 becomes "true" and 0 or a negative number
                            // "false", so "2" gives "true" and "-1" gives "false". The words are
                            // stored in lower case. Anything else goes to the warning, and a kept
                            // value is stored exactly as typed.
                            if (dt.Columns.Contains("IsAdjustment"))
                            {
                                if (dr["IsAdjustment"].ToString() != "<None>" && dr["IsAdjustment"].ToString() != string.Empty)
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsAdjustment"].ToString(), out counter))
                                    {
                                        // Convert.ToInt32 re-reads text that int.TryParse already
                                        // accepted with the same culture rules, so it cannot fail
                                        // here.
                                        journalEntry.IsAdjustment = Convert.ToInt32(dr["IsAdjustment"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isAdjustError = string.Empty;
                                        if (dr["IsAdjustment"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsAdjustment = dr["IsAdjustment"].ToString().ToLower();
                                        }
                                        else if (dr["IsAdjustment"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsAdjustment = dr["IsAdjustment"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            // Any other text, such as "yes", is flagged for the
                                            // warning below.
                                            isAdjustError = "invalid";
                                        }
                                        if (isAdjustError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsAdjustment (" + dr["IsAdjustment"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsAdjustment = dr["IsAdjustment"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    // Cancel skips the row, so the entry being built is
                                                    // discarded before it is added.
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsAdjustment = dr["IsAdjustment"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsAdjustment = dr["IsAdjustment"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // The same integer-or-word rule as IsAdjustment applies. Empty and
                            // "<None>" cells leave the flag unset.
                            if (dt.Columns.Contains("IsHomeCurrencyAdjustment"))
                            {
                                if (dr["IsHomeCurrencyAdjustment"].ToString() != "<None>" && dr["IsHomeCurrencyAdjustment"].ToString() != string.Empty)
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsHomeCurrencyAdjustment"].ToString(), out counter))
                                    {
                                        journalEntry.IsHomeCurrencyAdjustment = Convert.ToInt32(dr["IsHomeCurrencyAdjustment"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isHomeCurrencyAdjustmentError = string.Empty;
                                        if (dr["IsHomeCurrencyAdjustment"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString().ToLower();
                                        }
                                        else if (dr["IsHomeCurrencyAdjustment"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isHomeCurrencyAdjustmentError = "invalid";
                                        }
                                        if (isHomeCurrencyAdjustmentError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsHomeCurrencyAdjustment (" + dr["IsHomeCurrencyAdjustment"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                // Cancel discards the row and the entry under
                                                // construction.
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // The same rule applies again for IsAmountsEnteredInHomeCurrency.
                            if (dt.Columns.Contains("IsAmountsEnteredInHomeCurrency"))
                            {
                                if (dr["IsAmountsEnteredInHomeCurrency"].ToString() != "<None>" && dr["IsAmountsEnteredInHomeCurrency"].ToString() != string.Empty)
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsAmountsEnteredInHomeCurrency"].ToString(), out counter))
                                    {
                                        journalEntry.IsAmountsEnteredInHomeCurrency = Convert.ToInt32(dr["IsAmountsEnteredInHomeCurrency"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isAmountsEnteredInHomeCurrencyError = string.Empty;
                                        if (dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower();
                                        }
                                        else if (dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isAmountsEnteredInHomeCurrencyError = "invalid";
                                        }
                                        if (isAmountsEnteredInHomeCurrencyError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsAmountsEnteredInHomeCurrency (" + dr["IsAmountsEnteredInHomeCurrency"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    // As above, Cancel drops the whole row.
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                            }
                                        }
                                    }
                                }
                            }


                            // Currency names are limited to 64 characters. Ignore keeps the first
                            // 64, while Abort and ignore-all keep the whole name, and Cancel skips
                            // the row. A CurrencyRef whose FullName comes out null is dropped.
                            if (dt.Columns.Contains("CurrencyFullName"))
                            {
                                if (dr["CurrencyFullName"].ToString() != "<None>" && dr["CurrencyFullName"].ToString() != string.Empty)
                                {
                                    if (dr["CurrencyFullName"].ToString().Length > 64)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Currency Ref Full name (" + dr["CurrencyFullName"].ToString() +
                                                ") is exceeded maximum length of QuickBooks." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                                if (journalEntry.CurrencyRef.FullName == null)
                                                {
                                                    journalEntry.CurrencyRef = null;
                                                }
                                            }
                                            if (System.Convert.ToString(result) == "No")
                                            {
                                                isQuit = true;
                                                return null;
                                            }
                                            if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                                if (journalEntry.CurrencyRef.FullName == null)
                                                {
                                                    journalEntry.CurrencyRef = null;
                                                }
                                                else
                                                {
                                                    // For a 70-character name this keeps the first 64.
                                                    journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString().Substring(0, 64));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                            if (journalEntry.CurrencyRef.FullName == null)
                                            {
                                                journalEntry.CurrencyRef = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                        if (journalEntry.CurrencyRef.FullName == null)
                                        {
                                            journalEntry.CurrencyRef = null;
                                        }
                                    }
                                }
                            }

                            // Only an empty cell is skipped. Any other text must parse as a
                            // decimal or go through the warning, and Ignore or Abort keep the raw
                            // text.
                            if (dt.Columns.Contains("ExchangeRate"))
                            {
                                if (dr["ExchangeRate"].ToString() != string.Empty)
                                {
                                    decimal value;
                                    if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out value))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This ExchangeRate ( " + dr["ExchangeRate"].ToString() +
                                                " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);

                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                journalEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                            }
                                            if (System.Convert.ToString(result) == "No")
                                            {
                                                isQuit = true;
                                                return null;
                                            }
                                            if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                string str = dr["ExchangeRate"].ToString();
                                                journalEntry.ExchangeRate = str;
                                            }
                                        }
                                        else
                                        {
                                            journalEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Parsed values are rounded to six decimal places with
                                        // Math.Round's default to-even rule. So 1.23456789 becomes
                                        // 1.234568, and the midpoint 1.2345665 becomes 1.234566.
                                        // The result is written with the current culture's
                                        // formatting.
                                        journalEntry.ExchangeRate = Math.Round(Convert.ToDecimal(dr["ExchangeRate"].ToString()), 6).ToString();
                                    }
                                }
                            }
                            // IsBillable uses the integer-or-word rule shared by the other flag
                            // columns.
                            if (dt.Columns.Contains("IsBillable"))
                            {
                                if (dr["IsBillable"].ToString() != "<None>" && dr["IsBillable"].ToString() != string.Empty)
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsBillable"].ToString(), out counter))
                                    {
                                        journalEntry.IsBillable = Convert.ToInt32(dr["IsBillable"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isBillableError = string.Empty;
                                        if (dr["IsBillable"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsBillable = dr["IsBillable"].ToString().ToLower();
                                        }
                                        else if (dr["IsBillable"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsBillable = dr["IsBillable"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isBillableError = "invalid";
                                        }
                                        if (isBillableError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsBillable (" + dr["IsBillable"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsBillable = dr["IsBillable"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsBillable = dr["IsBillable"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsBillable = dr["IsBillable"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            if (dt.Columns.Contains("IsBillable"))
                            {
                                if (dr["IsBillable"].ToString() != "<None>" && dr["IsBillable"].ToString() != string.Empty)
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsBillable"].ToString(), out counter))
                                    {
                                        journalEntry.IsBillable = Convert.ToInt32(dr["IsBillable"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isBillableError = string.Empty;
                                        if (dr["IsBillable"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsBillable = dr["IsBillable"].ToString().ToLower();
                                        }
                                        else if (dr["IsBillable"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsBillable = dr["IsBillable"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isBillableError = "invalid";
                                        }
                                        if (isBillableError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsBillable (" + dr["IsBillable"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsBillable = dr["IsBillable"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsBillable = dr["IsBillable"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsBillable = dr["IsBillable"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // Lines are attached only when both Debit and Credit columns exist.
                            // Without them the new entry is never added to the collection.
                            if (dt.Columns.Contains("Debit") && dt.Columns.Contains("Credit"))
                            {
                                // A row with both cells empty still adds the header-only entry.
                                // The if below is separate and is also tested for this row, but
                                // none of its branches matches.
                                if (dr["Debit"].ToString() == string.Empty && dr["Credit"].ToString() == string.Empty)
                                {
                                    JournalCollection.Add(journalEntry);
                                }

                                if (dr["Debit"].ToString() != string.Empty && dr["Credit"].ToString() == string.Empty)
                                {
                                    // Debit only: the line is built first. A No inside the builder
                                    // returns null for the import. A rejected line skips the row,
                                    // so this new entry is not added to the collection.
                                    JournalDebitLine DebitLine = GetDebitLine(dr);
                                    if (isQuit == true)
                                        return null;
                                    if (DebitLine == null)
                                        continue;
                                    // Numbering: with rowSequence at 1 this line gets "1", and the
                                    // next line of the same reference gets "2".
                                    DebitLine.Sequence = rowSequence.ToString();
                                    rowSequence++;

                                    journalEntry.JournalDebitLine.Add(DebitLine);
                                    if (DebitLine.ItemSalesTaxRef != null)
                                    {
                                        journalEntry.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        // Adds the formatted amount, so "000125.50" gives 125.50.
                                        // When the amount was kept as raw unparseable text, the
                                        // conversion throws, the exception is swallowed and
                                        // DrAmount is left unchanged.
                                        journalEntry.DrAmount += Convert.ToDecimal(DebitLine.Amount);
                                    }
                                    catch
                                    {

                                    }
                                    // The entry joins the collection only after its first line is
                                    // attached.
                                    JournalCollection.Add(journalEntry);
                                }

                                else if (dr["Debit"].ToString() == string.Empty && dr["Credit"].ToString() != string.Empty)
                                {
                                    // Credit only: same handling as the debit-only case, feeding
                                    // CrAmount.
                                    JournalCreditLine Credit = GetCreditLine(dr);
                                    if (isQuit == true)
                                        return null;
                                    if (Credit == null)
                                        continue;
                                    Credit.Sequence = rowSequence.ToString();
                                    rowSequence++;

                                    journalEntry.JournalCreditLine.Add(Credit);
                                    if (Credit.ItemSalesTaxRef != null)
                                    {
                                        journalEntry.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        journalEntry.CrAmount += Convert.ToDecimal(Credit.Amount);
                                    }
                                    catch
                                    {

                                    }
                                    JournalCollection.Add(journalEntry);
                                }
                                else if (dr["Debit"].ToString() != string.Empty && dr["Credit"].ToString() != string.Empty)
                                {
                                    // Both cells filled: both builders run before isQuit is
                                    // checked, so a No given on the debit side can still be
                                    // followed by credit prompts. Each non-null line is numbered
                                    // in turn, debit first, so with rowSequence at 1 the debit
                                    // gets 1 and the credit 2.
                                    JournalDebitLine DebitLine = GetDebitLine(dr);
                                    JournalCreditLine Credit = GetCreditLine(dr);

                                    if (DebitLine != null)
                                    {
                                        DebitLine.Sequence = rowSequence.ToString();
                                        rowSequence++;

                                        journalEntry.JournalDebitLine.Add(DebitLine);
                                        if (DebitLine.ItemSalesTaxRef != null)
                                        {
                                            journalEntry.IsVarifyBalance = true;
                                        }
                                        try
                                        {
                                            journalEntry.DrAmount += Convert.ToDecimal(DebitLine.Amount);
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    if (Credit != null)
                                    {
                                        Credit.Sequence = rowSequence.ToString();
                                        rowSequence++;

                                        journalEntry.JournalCreditLine.Add(Credit);
                                        if (Credit.ItemSalesTaxRef != null)
                                        {
                                            journalEntry.IsVarifyBalance = true;
                                        }
                                        try
                                        {
                                            journalEntry.CrAmount += Convert.ToDecimal(Credit.Amount);
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    // Added even when both builders returned null, leaving a
                                    // header-only entry.
                                    JournalCollection.Add(journalEntry);
                                    // A No from either builder discards everything, including the
                                    // entry just added, by returning null.
                                    if (isQuit == true)
                                        return null;
                                }
                            }
                            // The new entry is finished. The code below runs only for rows that
                            // found an existing entry.
                            continue;
                        }

                        // Reached when FindJournalEntry returned an entry. If that entry's
                        // RefNumber differs from this row's non-empty RefNumber cell, a fresh
                        // entry replaces it and is filled and added here. Otherwise the row's
                        // lines go onto the found entry.
                        if (journalEntry.RefNumber != dr["RefNumber"].ToString() && dr["RefNumber"].ToString() != string.Empty)
                        {

                            journalEntry = new JournalQBEntry();
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                if (dr["TxnDate"].ToString() != "<None>")
                                {
                                    if (dr["TxnDate"].ToString() != string.Empty)
                                    {
                                        TxnDate = dr["TxnDate"].ToString();
                                        DateTime date2 = new DateTime();

                                        // Same two-step date parse as for a new entry.
                                        if (!DateTime.TryParse(dr["TxnDate"].ToString(), out txnDate))
                                        {
                                            bool flag = false;
                                            try
                                            {
                                                date2 = DateTime.ParseExact(TxnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                                flag = true;
                                            }
                                            catch
                                            {
                                                flag = false;
                                            }
                                            if (!flag)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + dr["TxnDate"].ToString() +
                                                        ") is not valid for this mapping." +
                                                        "If you press cancel this record will not be added to QuickBooks." +
                                                        "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                    if (System.Convert.ToString(result) == "Cancel")
                                                    {
                                                        // Cancel skips the row before the fresh entry is
                                                        // added.
                                                        continue;
                                                    }
                                                    if (System.Convert.ToString(result) == "Ignore")
                                                    {
                                                        journalEntry.TxnDate = dr["TxnDate"].ToString();
                                                    }
                                                    if (System.Convert.ToString(result) == "No")
                                                    {
                                                        isQuit = true;
                                                        return null;

                                                    }
                                                    if (System.Convert.ToString(result) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        journalEntry.TxnDate = dr["TxnDate"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    journalEntry.TxnDate = dr["TxnDate"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                // A date matched by dd/MM/yyyy also becomes the
                                                // JournalDate below.
                                                txnDate = date2;
                                                journalEntry.TxnDate = date2.ToString("yyyy-MM-dd");
                                            }
                                        }
                                        else
                                        {
                                            journalEntry.TxnDate = DateTime.Parse(dr["TxnDate"].ToString()).ToString("yyyy-MM-dd");
                                        }
                                    }
                                }
                                // JournalDate follows the same rule as in the new-entry branch.
                                if (TxnDate != string.Empty)
                                    journalEntry.JournalDate = txnDate;
                            }
                            // RefNumber is copied only for a non-empty, non-"<None>" cell.
                            if (RefNum != string.Empty)
                                journalEntry.RefNumber = dr["RefNumber"].ToString();//Not Mandatory
                            // IsAdjustment on the fresh entry, with the integer-or-word rule.
                            if (dt.Columns.Contains("IsAdjustment"))
                            {
                                if (dr["IsAdjustment"].ToString() != "<None>")
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsAdjustment"].ToString(), out counter))
                                    {
                                        journalEntry.IsAdjustment = Convert.ToInt32(dr["IsAdjustment"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isAdjustError = string.Empty;
                                        if (dr["IsAdjustment"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsAdjustment = dr["IsAdjustment"].ToString().ToLower();
                                        }
                                        else if (dr["IsAdjustment"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsAdjustment = dr["IsAdjustment"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isAdjustError = "invalid";
                                        }
                                        if (isAdjustError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsAdjustment (" + dr["IsAdjustment"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsAdjustment = dr["IsAdjustment"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsAdjustment = dr["IsAdjustment"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsAdjustment = dr["IsAdjustment"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // Home-currency adjustment flag for the fresh entry, skipping empty
                            // and "<None>" cells.
                            if (dt.Columns.Contains("IsHomeCurrencyAdjustment"))
                            {
                                if (dr["IsHomeCurrencyAdjustment"].ToString() != "<None>" && dr["IsHomeCurrencyAdjustment"].ToString() != string.Empty)
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsHomeCurrencyAdjustment"].ToString(), out counter))
                                    {
                                        journalEntry.IsHomeCurrencyAdjustment = Convert.ToInt32(dr["IsHomeCurrencyAdjustment"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isHomeCurrencyAdjustmentError = string.Empty;
                                        if (dr["IsHomeCurrencyAdjustment"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString().ToLower();
                                        }
                                        else if (dr["IsHomeCurrencyAdjustment"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isHomeCurrencyAdjustmentError = "invalid";
                                        }
                                        if (isHomeCurrencyAdjustmentError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsHomeCurrencyAdjustment (" + dr["IsHomeCurrencyAdjustment"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // IsAmountsEnteredInHomeCurrency for the fresh entry, same rule.
                            if (dt.Columns.Contains("IsAmountsEnteredInHomeCurrency"))
                            {
                                if (dr["IsAmountsEnteredInHomeCurrency"].ToString() != "<None>" && dr["IsAmountsEnteredInHomeCurrency"].ToString() != string.Empty)
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsAmountsEnteredInHomeCurrency"].ToString(), out counter))
                                    {
                                        journalEntry.IsAmountsEnteredInHomeCurrency = Convert.ToInt32(dr["IsAmountsEnteredInHomeCurrency"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isAmountsEnteredInHomeCurrencyError = string.Empty;
                                        if (dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower();
                                        }
                                        else if (dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isAmountsEnteredInHomeCurrencyError = "invalid";
                                        }
                                        if (isAmountsEnteredInHomeCurrencyError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsAmountsEnteredInHomeCurrency (" + dr["IsAmountsEnteredInHomeCurrency"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                            }
                                        }
                                    }
                                }
                            }


                            // 64-character currency rule: Ignore truncates, while Abort and
                            // ignore-all keep the full name.
                            if (dt.Columns.Contains("CurrencyFullName"))
                            {
                                if (dr["CurrencyFullName"].ToString() != "<None>" && dr["CurrencyFullName"].ToString() != string.Empty)
                                {
                                    if (dr["CurrencyFullName"].ToString().Length > 64)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Currency Ref Full name (" + dr["CurrencyFullName"].ToString() +
                                                ") is exceeded maximum length of QuickBooks." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                                if (journalEntry.CurrencyRef.FullName == null)
                                                {
                                                    journalEntry.CurrencyRef = null;
                                                }
                                                else
                                                {
                                                    journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString().Substring(0, 64));
                                                }
                                            }
                                            if (System.Convert.ToString(result) == "No")
                                            {
                                                isQuit = true;
                                                return null;
                                            }
                                            if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                                if (journalEntry.CurrencyRef.FullName == null)
                                                {
                                                    journalEntry.CurrencyRef = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                            if (journalEntry.CurrencyRef.FullName == null)
                                            {
                                                journalEntry.CurrencyRef = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        journalEntry.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                        if (journalEntry.CurrencyRef.FullName == null)
                                        {
                                            journalEntry.CurrencyRef = null;
                                        }
                                    }
                                }
                            }

                            // Exchange rate, rounded to six places when it parses and kept as text
                            // when the user lets a bad one through.
                            if (dt.Columns.Contains("ExchangeRate"))
                            {
                                if (dr["ExchangeRate"].ToString() != string.Empty)
                                {
                                    decimal value;
                                    if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out value))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This ExchangeRate ( " + dr["ExchangeRate"].ToString() +
                                                " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);

                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (System.Convert.ToString(result) == "No")
                                            {
                                                isQuit = true;
                                                return null;
                                            }
                                            if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                string str = dr["ExchangeRate"].ToString();
                                                journalEntry.ExchangeRate = str;
                                            }

                                            if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                journalEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            journalEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        journalEntry.ExchangeRate = Math.Round(Convert.ToDecimal(dr["ExchangeRate"].ToString()), 6).ToString();
                                    }
                                }
                            }

                            // IsBillable for the fresh entry.
                            if (dt.Columns.Contains("IsBillable"))
                            {
                                if (dr["IsBillable"].ToString() != "<None>")
                                {
                                    int counter = 0;
                                    if (int.TryParse(dr["IsBillable"].ToString(), out counter))
                                    {
                                        journalEntry.IsBillable = Convert.ToInt32(dr["IsBillable"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isBillableError = string.Empty;
                                        if (dr["IsBillable"].ToString().ToLower() == "true")
                                        {
                                            journalEntry.IsBillable = dr["IsBillable"].ToString().ToLower();
                                        }
                                        else if (dr["IsBillable"].ToString().ToLower() == "false")
                                        {
                                            journalEntry.IsBillable = dr["IsBillable"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isBillableError = "invalid";
                                        }
                                        if (isBillableError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsBillable (" + dr["IsBillable"].ToString() +
                                                    ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry.IsBillable = dr["IsBillable"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry.IsBillable = dr["IsBillable"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry.IsBillable = dr["IsBillable"].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            // The fresh entry is added before its lines are attached below, so it
                            // stays in the collection even if every line is rejected.
                            JournalCollection.Add(journalEntry);
                        }
                        // Attaches this row's lines to the entry in hand, whether it was found or
                        // just built. Nothing is added to the collection here, since the entry is
                        // already in it.
                        if (dt.Columns.Contains("Debit") && dt.Columns.Contains("Credit"))
                        {
                            if (isQuit == true)
                            {
                                return null;
                            }
                            if (dr["Debit"].ToString() != string.Empty && dr["Credit"].ToString() == string.Empty)
                            {
                                if (isQuit == true)
                                {
                                    return null;
                                }
                                // A rejected debit line is left off, and the entry and its totals
                                // stay as they were.
                                JournalDebitLine DebitLine = GetDebitLine(dr);
                                if (DebitLine != null)
                                {
                                    DebitLine.Sequence = rowSequence.ToString();
                                    rowSequence++;
                                    journalEntry.JournalDebitLine.Add(DebitLine);
                                    if (DebitLine.ItemSalesTaxRef != null)
                                    {
                                        journalEntry.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        // DrAmount accumulates over every debit line of the entry,
                                        // so lines of 100.00 and 25.50 total 125.50.
                                        journalEntry.DrAmount += Convert.ToDecimal(DebitLine.Amount);
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            else if (dr["Debit"].ToString() == string.Empty && dr["Credit"].ToString() != string.Empty)
                            {
                                if (isQuit == true)
                                {
                                    return null;
                                }
                                // Credit-only row: an accepted line is added and CrAmount grows,
                                // and a rejected line leaves the entry unchanged.
                                JournalCreditLine Credit = GetCreditLine(dr);
                                if (Credit != null)
                                {
                                    Credit.Sequence = rowSequence.ToString();
                                    rowSequence++;
                                    journalEntry.JournalCreditLine.Add(Credit);
                                    if (Credit.ItemSalesTaxRef != null)
                                    {
                                        journalEntry.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        journalEntry.CrAmount += Convert.ToDecimal(Credit.Amount);
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            else if (dr["Debit"].ToString() != string.Empty && dr["Credit"].ToString() != string.Empty)
                            {
                                // Both builders run before isQuit is tested, and a No from either
                                // returns null.
                                JournalDebitLine DebitLine = GetDebitLine(dr);
                                JournalCreditLine Credit = GetCreditLine(dr);
                                if (isQuit == true)
                                {
                                    return null;
                                }
                                if (DebitLine != null)
                                {
                                    DebitLine.Sequence = rowSequence.ToString();
                                    rowSequence++;
                                    journalEntry.JournalDebitLine.Add(DebitLine);

                                    if (DebitLine.ItemSalesTaxRef != null)
                                    {
                                        journalEntry.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        journalEntry.DrAmount += Convert.ToDecimal(DebitLine.Amount);
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The credit line is numbered after the debit line of the same
                                // row.
                                if (Credit != null)
                                {
                                    Credit.Sequence = rowSequence.ToString();
                                    rowSequence++;
                                    journalEntry.JournalCreditLine.Add(Credit);
                                    if (Credit.ItemSalesTaxRef != null)
                                    {
                                        journalEntry.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        journalEntry.CrAmount += Convert.ToDecimal(Credit.Amount);
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a RefNumber column, each row becomes its own entry, with no
                        // RefNumber and no JournalDate. rowSequence is never reset in this path,
                        // so line numbers keep rising across all rows of the import.
                        JournalQBEntry journalEntry1 = new JournalQBEntry();

                        DateTime txnDate1 = new DateTime();

                        string TxnDate1 = string.Empty;

                        if (dt.Columns.Contains("TxnDate"))
                        {
                            if (dr["TxnDate"].ToString() != "<None>")
                            {
                                if (dr["TxnDate"].ToString() != string.Empty)
                                {
                                    TxnDate1 = dr["TxnDate"].ToString();
                                    DateTime date2 = new DateTime();

                                    // Same date parse: current culture first, then dd/MM/yyyy,
                                    // otherwise the warning.
                                    if (!DateTime.TryParse(dr["TxnDate"].ToString(), out txnDate1))
                                    {
                                        bool flag = false;
                                        try
                                        {
                                            date2 = DateTime.ParseExact(TxnDate1, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            flag = true;
                                        }
                                        catch
                                        {
                                            flag = false;
                                        }
                                        if (!flag)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + dr["TxnDate"].ToString() +
                                                    ") is not valid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                    "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    // Cancel skips this row, and since the entry is
                                                    // added only later, nothing from the row is kept.
                                                    continue;
                                                }
                                                if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    journalEntry1.TxnDate = dr["TxnDate"].ToString();
                                                }
                                                if (System.Convert.ToString(result) == "No")
                                                {
                                                    isQuit = true;
                                                    return null;
                                                }
                                                if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    journalEntry1.TxnDate = dr["TxnDate"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                journalEntry1.TxnDate = dr["TxnDate"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Only the TxnDate text is set; JournalDate is not
                                            // filled in this path.
                                            journalEntry1.TxnDate = date2.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        journalEntry1.TxnDate = DateTime.Parse(dr["TxnDate"].ToString()).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                        }

                        // IsAdjustment with the integer-or-word rule.
                        if (dt.Columns.Contains("IsAdjustment"))
                        {
                            if (dr["IsAdjustment"].ToString() != "<None>" && dr["IsAdjustment"].ToString() != string.Empty)
                            {
                                int counter = 0;
                                if (int.TryParse(dr["IsAdjustment"].ToString(), out counter))
                                {
                                    journalEntry1.IsAdjustment = Convert.ToInt32(dr["IsAdjustment"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string isAdjustError = string.Empty;
                                    if (dr["IsAdjustment"].ToString().ToLower() == "true")
                                    {
                                        journalEntry1.IsAdjustment = dr["IsAdjustment"].ToString().ToLower();
                                    }
                                    else if (dr["IsAdjustment"].ToString().ToLower() == "false")
                                    {
                                        journalEntry1.IsAdjustment = dr["IsAdjustment"].ToString().ToLower();
                                    }
                                    else
                                    {
                                        isAdjustError = "invalid";
                                    }
                                    if (isAdjustError != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsAdjustment (" + dr["IsAdjustment"].ToString() +
                                                ") is invalid for this mapping." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                journalEntry1.IsAdjustment = dr["IsAdjustment"].ToString();
                                            }
                                            if (System.Convert.ToString(result) == "No")
                                            {
                                                isQuit = true;
                                                return null;
                                            }
                                            if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                journalEntry1.IsAdjustment = dr["IsAdjustment"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            journalEntry1.IsAdjustment = dr["IsAdjustment"].ToString();
                                        }
                                    }
                                }
                            }
                        }

                        // IsHomeCurrencyAdjustment, same rule.
                        if (dt.Columns.Contains("IsHomeCurrencyAdjustment"))
                        {
                            if (dr["IsHomeCurrencyAdjustment"].ToString() != "<None>" && dr["IsHomeCurrencyAdjustment"].ToString() != string.Empty)
                            {
                                int counter = 0;
                                if (int.TryParse(dr["IsHomeCurrencyAdjustment"].ToString(), out counter))
                                {
                                    journalEntry1.IsHomeCurrencyAdjustment = Convert.ToInt32(dr["IsHomeCurrencyAdjustment"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string isHomeCurrencyAdjustmentError = string.Empty;
                                    if (dr["IsHomeCurrencyAdjustment"].ToString().ToLower() == "true")
                                    {
                                        journalEntry1.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString().ToLower();
                                    }
                                    else if (dr["IsHomeCurrencyAdjustment"].ToString().ToLower() == "false")
                                    {
                                        journalEntry1.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString().ToLower();
                                    }
                                    else
                                    {
                                        isHomeCurrencyAdjustmentError = "invalid";
                                    }
                                    if (isHomeCurrencyAdjustmentError != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsHomeCurrencyAdjustment (" + dr["IsHomeCurrencyAdjustment"].ToString() +
                                                ") is invalid for this mapping." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                journalEntry1.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                            }
                                            if (System.Convert.ToString(result) == "No")
                                            {
                                                isQuit = true;
                                                return null;
                                            }
                                            if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                journalEntry1.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            journalEntry1.IsHomeCurrencyAdjustment = dr["IsHomeCurrencyAdjustment"].ToString();
                                        }
                                    }
                                }
                            }
                        }

                        // IsAmountsEnteredInHomeCurrency, same rule.
                        if (dt.Columns.Contains("IsAmountsEnteredInHomeCurrency"))
                        {
                            if (dr["IsAmountsEnteredInHomeCurrency"].ToString() != "<None>" && dr["IsAmountsEnteredInHomeCurrency"].ToString() != string.Empty)
                            {
                                int counter = 0;
                                if (int.TryParse(dr["IsAmountsEnteredInHomeCurrency"].ToString(), out counter))
                                {
                                    journalEntry1.IsAmountsEnteredInHomeCurrency = Convert.ToInt32(dr["IsAmountsEnteredInHomeCurrency"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string isAmountsEnteredInHomeCurrencyError = string.Empty;
                                    if (dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower() == "true")
                                    {
                                        journalEntry1.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower();
                                    }
                                    else if (dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower() == "false")
                                    {
                                        journalEntry1.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString().ToLower();
                                    }
                                    else
                                    {
                                        isAmountsEnteredInHomeCurrencyError = "invalid";
                                    }
                                    if (isAmountsEnteredInHomeCurrencyError != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsAmountsEnteredInHomeCurrency (" + dr["IsAmountsEnteredInHomeCurrency"].ToString() +
                                                ") is invalid for this mapping." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                journalEntry1.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                            }
                                            if (System.Convert.ToString(result) == "No")
                                            {
                                                isQuit = true;
                                                return null;
                                            }
                                            if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                journalEntry1.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            journalEntry1.IsAmountsEnteredInHomeCurrency = dr["IsAmountsEnteredInHomeCurrency"].ToString();
                                        }
                                    }
                                }
                            }
                        }


                        // Currency name limited to 64 characters, with the same answers as the
                        // grouped path.
                        if (dt.Columns.Contains("CurrencyFullName"))
                        {
                            if (dr["CurrencyFullName"].ToString() != "<None>" && dr["CurrencyFullName"].ToString() != string.Empty)
                            {
                                if (dr["CurrencyFullName"].ToString().Length > 64)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This Currency Ref Full name (" + dr["CurrencyFullName"].ToString() +
                                            ") is exceeded maximum length of QuickBooks." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            journalEntry1.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                            if (journalEntry1.CurrencyRef.FullName == null)
                                            {
                                                journalEntry1.CurrencyRef = null;
                                            }
                                            else
                                            {
                                                journalEntry1.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString().Substring(0, 64));
                                            }
                                        }
                                        if (System.Convert.ToString(result) == "No")
                                        {
                                            isQuit = true;
                                            return null;
                                        }
                                        if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            journalEntry1.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                            if (journalEntry1.CurrencyRef.FullName == null)
                                            {
                                                journalEntry1.CurrencyRef = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        journalEntry1.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                        if (journalEntry1.CurrencyRef.FullName == null)
                                        {
                                            journalEntry1.CurrencyRef = null;
                                        }
                                    }
                                }
                                else
                                {
                                    journalEntry1.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                    if (journalEntry1.CurrencyRef.FullName == null)
                                    {
                                        journalEntry1.CurrencyRef = null;
                                    }
                                }
                            }
                        }


                        // Exchange rate validated and rounded as in the grouped path.
                        if (dt.Columns.Contains("ExchangeRate"))
                        {
                            if (dr["ExchangeRate"].ToString() != string.Empty)
                            {
                                decimal value;
                                if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out value))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This ExchangeRate ( " + dr["ExchangeRate"].ToString() +
                                            " ) is not valid for quickbooks ." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                            "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);

                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (System.Convert.ToString(result) == "No")
                                        {
                                            isQuit = true;
                                            return null;
                                        }
                                        if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            string str = dr["ExchangeRate"].ToString();
                                            journalEntry1.ExchangeRate = str;
                                        }
                                        if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            journalEntry1.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        journalEntry1.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    // A value such as 0.5 stays 0.5, since rounding a decimal
                                    // never adds digits.
                                    journalEntry1.ExchangeRate = Math.Round(Convert.ToDecimal(dr["ExchangeRate"].ToString()), 6).ToString();
                                }
                            }
                        }

                        // IsBillable, same rule.
                        if (dt.Columns.Contains("IsBillable"))
                        {
                            if (dr["IsBillable"].ToString() != "<None>" && dr["IsBillable"].ToString() != string.Empty)
                            {
                                int counter = 0;
                                if (int.TryParse(dr["IsBillable"].ToString(), out counter))
                                {
                                    journalEntry1.IsBillable = Convert.ToInt32(dr["IsBillable"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string isBillableError = string.Empty;
                                    if (dr["IsBillable"].ToString().ToLower() == "true")
                                    {
                                        journalEntry1.IsBillable = dr["IsBillable"].ToString().ToLower();
                                    }
                                    else if (dr["IsBillable"].ToString().ToLower() == "false")
                                    {
                                        journalEntry1.IsBillable = dr["IsBillable"].ToString().ToLower();
                                    }
                                    else
                                    {
                                        isBillableError = "invalid";
                                    }
                                    if (isBillableError != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = CommonUtilities.ShowMessage("This IsBillable (" + dr["IsBillable"].ToString() +
                                                ") is invalid for this mapping." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                journalEntry1.IsBillable = dr["IsBillable"].ToString();
                                            }
                                            if (System.Convert.ToString(result) == "No")
                                            {
                                                isQuit = true;
                                                return null;
                                            }
                                            if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                journalEntry1.IsBillable = dr["IsBillable"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            journalEntry1.IsBillable = dr["IsBillable"].ToString();
                                        }
                                    }
                                }
                            }
                        }
                        // Lines are attached only when both amount columns exist. Otherwise this
                        // row's entry is dropped.
                        if (dt.Columns.Contains("Debit") && dt.Columns.Contains("Credit"))
                        {
                            if (isQuit == true)
                            {
                                return null;
                            }
                            // Both cells empty: the header-only entry is added.
                            if (dr["Debit"].ToString() == string.Empty && dr["Credit"].ToString() == string.Empty)
                            {
                                JournalCollection.Add(journalEntry1);
                            }

                            if (dr["Debit"].ToString() != string.Empty && dr["Credit"].ToString() == string.Empty)
                            {
                                // Debit only: the entry is added only when the line is accepted,
                                // so a rejected line drops the row's entry.
                                JournalDebitLine DebitLine = GetDebitLine(dr);
                                if (isQuit == true)
                                {
                                    return null;
                                }
                                if (DebitLine != null)
                                {
                                    DebitLine.Sequence = rowSequence.ToString();
                                    rowSequence++;
                                    journalEntry1.JournalDebitLine.Add(DebitLine);

                                    if (DebitLine.ItemSalesTaxRef != null)
                                    {
                                        journalEntry1.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        journalEntry1.DrAmount += Convert.ToDecimal(DebitLine.Amount);
                                    }
                                    catch
                                    {

                                    }
                                    JournalCollection.Add(journalEntry1);
                                }

                            }

                            else if (dr["Debit"].ToString() == string.Empty && dr["Credit"].ToString() != string.Empty)
                            {
                                // Credit only, with the same rule: no accepted line means no
                                // entry.
                                JournalCreditLine Credit = GetCreditLine(dr);
                                if (isQuit == true)
                                {
                                    return null;
                                }
                                if (Credit != null)
                                {
                                    Credit.Sequence = rowSequence.ToString();
                                    rowSequence++;
                                    journalEntry1.JournalCreditLine.Add(Credit);
                                    if (Credit.ItemSalesTaxRef != null)
                                    {
                                        journalEntry1.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        journalEntry1.CrAmount += Convert.ToDecimal(Credit.Amount);
                                    }
                                    catch
                                    {

                                    }
                                    JournalCollection.Add(journalEntry1);
                                }

                            }
                            else if (dr["Debit"].ToString() != string.Empty && dr["Credit"].ToString() != string.Empty)
                            {
                                // Both cells filled: isQuit is checked after each builder here, so
                                // a No on the debit side stops before any credit prompt.
                                JournalDebitLine DebitLine = GetDebitLine(dr);

                                if (isQuit == true)
                                {
                                    return null;
                                }
                                JournalCreditLine Credit = GetCreditLine(dr);
                                if (isQuit == true)
                                {
                                    return null;
                                }
                                if (DebitLine != null)
                                {
                                    DebitLine.Sequence = rowSequence.ToString();
                                    rowSequence++;
                                    journalEntry1.JournalDebitLine.Add(DebitLine);

                                    if (DebitLine.ItemSalesTaxRef != null)
                                    {
                                        journalEntry1.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        journalEntry1.DrAmount += Convert.ToDecimal(DebitLine.Amount);
                                    }
                                    catch
                                    {

                                    }
                                }
                                if (Credit != null)
                                {
                                    Credit.Sequence = rowSequence.ToString();
                                    rowSequence++;
                                    journalEntry1.JournalCreditLine.Add(Credit);
                                    if (Credit.ItemSalesTaxRef != null)
                                    {
                                        journalEntry1.IsVarifyBalance = true;
                                    }
                                    try
                                    {
                                        journalEntry1.CrAmount += Convert.ToDecimal(Credit.Amount);
                                    }
                                    catch
                                    {

                                    }
                                }

                                // Added even when both lines were rejected.
                                JournalCollection.Add(journalEntry1);

                            }
                        }
                    }
                }
                else
                {
                    // Cancellation pending: the whole result is dropped and null is returned.
                    return null;
                }
            }
            // A second pass that only pauses 100 ms per row and reports progress again, from 1 of
            // N upward; with 50 rows it adds at least five seconds. It stops reporting once
            // cancellation is pending but still walks the remaining rows.
            foreach (DataRow dr in dt.Rows)
            {
                if (bgw.CancellationPending == false)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        bgw.ReportProgress((count * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    count++;
                }
            }
            // Resets the counter for the next import. The early return-null paths leave it at its
            // last value.
            rowSequence = 1;
            // Returns the entries built by the first pass.
            return JournalCollection;
        }
    }
}
