/*
 * Builds ItemSalesTaxGroupQBEntry objects from a mapped DataTable and merges rows whose Name the
 * collection already holds into one group. The first row for a name creates the entry with its
 * Name, IsActive and ItemDesc. Each row, first or later, appends an ItemSalesTaxRef to that
 * entry's list. Over-limit or invalid values open a dialog: Cancel skips the row, No returns null
 * for the whole import, Ignore truncates or keeps raw text, and Abort keeps raw text and silences
 * later dialogs. Progress and cancellation use the open TransactionImporter form's background
 * worker, and the instance from GetInstance carries the flags that each call resets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DataProcessingBlocks;
using EDI.Constant;
using System.Data.SqlClient;
using System.Data;
using QuickBookEntities;
using System.ComponentModel;
using TransactionImporter;


namespace DataProcessingBlocks
{
    /// <summary>
    /// GetInstance hands out one lazily created shared instance of this class. Its public flags
    /// therefore persist between imports until ImportItemSalesTaxGroupData resets them.
    /// </summary>
    public class ImportItemSalesTaxGroupClass
    {
        #region Member Variables

        /// <summary>
        /// The shared instance, built on the first GetInstance call and reused afterwards.
        /// </summary>
        private static ImportItemSalesTaxGroupClass m_ImportItemSalesTaxGroupClass;
        /// <summary>
        /// When true, long or invalid values are stored as given with no dialog. An Abort answer
        /// sets it, and the start of each import clears it.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        #endregion

        #region Constructors

        public ImportItemSalesTaxGroupClass()
        { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the shared instance and creates it on first use. Instances made through the
        /// public constructor keep their own separate flags.
        /// </summary>
        public static ImportItemSalesTaxGroupClass GetInstance()
        {
            if (m_ImportItemSalesTaxGroupClass == null)
            {
                m_ImportItemSalesTaxGroupClass = new ImportItemSalesTaxGroupClass();
            }
            return m_ImportItemSalesTaxGroupClass;
        }

        /// <summary>
        /// Returns the collection of group entries. A row whose Name is found by the collection's
        /// lookup is merged into that existing entry instead of creating a new one. Returns null
        /// when cancellation is pending during the first pass or when any dialog is answered No.
        /// Without a Name column, no entry is ever added and the result is empty.
        /// </summary>
        public ItemSalesTaxGroupQBEntryCollection ImportItemSalesTaxGroupData(string QBFileName,
                   System.Data.DataTable dt, ref string logDirectory,
                DefaultAccountSettings defaultSettings)
        {
            ItemSalesTaxGroupQBEntryCollection itemsalestaxgroupCollection = new ItemSalesTaxGroupQBEntryCollection();
            // Reset per run so that an Abort from an earlier import does not suppress this run's
            // dialogs.
            isIgnoreAll = false;
            isQuit = false;

            #region Member Variables
            // 1-based row number for the progress percentage and the "n of m records" status. It
            // advances before the blank check, so skipped rows still count.
            int i = 1;
            #endregion

            int icount = 1;
            // The form named TransactionImporter must be open, because its worker is used with no
            // check. That worker supplies CancellationPending and ReportProgress for the whole
            // method.
            BackgroundWorker backgroundWorkerProcessLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // When cancellation is pending, the method returns null and discards the groups
                // built so far.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Pauses 100 ms per row, so 40 rows add about four seconds to the first pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage: row 2 of 4 reports 50. A table with zero rows never
                        // enters the loop, so there is no division by zero. Any exception from
                        // ReportProgress is swallowed, so the row is still processed.
                        backgroundWorkerProcessLoader.ReportProgress(i * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex) { }
                    // Status text shared through CommonUtilities, such as "2 of 4 records".
                    CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                    i++;
                    ItemSalesTaxGroupQBEntry itemsalestaxgroupEntry;

                    try
                    {
                        // Blank-row test: isempty is set back to false until the DBNull count
                        // reaches the column count, so it ends true only when every column is
                        // DBNull. (null, null) is skipped, but (null, "x") is kept. Empty strings
                        // are not DBNull and do not count as blank.
                        int emptyCount = 0;
                        bool isempty = false;
                        for (int k = 0; k < dt.Columns.Count; k++)
                        {
                            isempty = dr.IsNull(dt.Columns[k]);
                            if (isempty)
                            {
                                emptyCount += 1;
                                if (emptyCount != dt.Columns.Count)
                                {
                                    isempty = false;
                                }
                            }
                        }

                        if (isempty && emptyCount == dt.Columns.Count)
                        {
                            continue;
                        }
                    }

                    catch { }

                    // Placeholder entry that the lookup result below replaces. When the table has
                    // no Name column, it is never added to the collection, so such rows contribute
                    // nothing.
                    itemsalestaxgroupEntry = new ItemSalesTaxGroupQBEntry();
                    if (dt.Columns.Contains("Name"))
                    {
                        // The lookup uses the raw Name text first. A long name truncated by
                        // Ignore is stored shortened, so the first 31 characters are tried next.
                        itemsalestaxgroupEntry = itemsalestaxgroupCollection.FindItemSalesTaxGroupEntry(dr["Name"].ToString());
                        if (itemsalestaxgroupEntry == null && dr["Name"].ToString().Length > 31)
                        {
                            // When this prefix lookup finds an entry, the row is merged into it
                            // with no Name dialog at all.
                            itemsalestaxgroupEntry = itemsalestaxgroupCollection.FindItemSalesTaxGroupEntry(dr["Name"].ToString().Substring(0, 31));
                        }
                        // No existing group matches, so a new entry is built from this row. It
                        // joins the collection only at the end of this branch, so a Cancel
                        // anywhere before that drops the whole row.
                        if (itemsalestaxgroupEntry == null)
                        {
                            itemsalestaxgroupEntry = new ItemSalesTaxGroupQBEntry();
                            
                            #region Name Validations

                            // An empty Name leaves Name unset on the new entry, which is still
                            // added at the end of the branch.
                            if (dr["Name"].ToString() != string.Empty)
                            {
                                // 31-character limit on the group name: 31 characters pass, and 32
                                // prompts.
                                if (dr["Name"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // The answer is compared by its enum name. Any answer
                                        // other than the four handled leaves Name unset, and
                                        // processing of the row continues.
                                        DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Skips the row. The new entry has not been added yet,
                                            // so nothing from this row is kept.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // No ends the import, and the caller gets null rather
                                            // than the partial collection.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore stores the first 31 characters, so a
                                            // 40-character name is cut to 31. Later rows with the
                                            // same long name find it again through the prefix
                                            // lookup above.
                                            itemsalestaxgroupEntry.Name = dr["Name"].ToString().Substring(0, 31);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort keeps the full name and sets isIgnoreAll, so
                                            // no further dialogs appear in this run. Later rows
                                            // with the same text then match through the first, raw
                                            // lookup.
                                            isIgnoreAll = true;
                                            itemsalestaxgroupEntry.Name = dr["Name"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort, long names are stored in full
                                        // with no prompt.
                                        itemsalestaxgroupEntry.Name = dr["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    itemsalestaxgroupEntry.Name = dr["Name"].ToString();
                                }
                            }
                            #endregion

                            // The member list is created whenever the column exists, even for an
                            // empty value. Entries from such tables therefore always carry a
                            // non-null list, which may be empty.
                            if (dt.Columns.Contains("ItemSalesTaxFullName"))
                            {
                                if (itemsalestaxgroupEntry.ItemSalesTaxRef == null)
                                {
                                    itemsalestaxgroupEntry.ItemSalesTaxRef = new List<ItemSalesTaxRef>();
                                }
                                // An empty member name adds no reference to the list.
                                if (dr["ItemSalesTaxFullName"].ToString() != string.Empty)
                                {
                                    #region ItemSalesTaxFullName Validations
                                    // Each member name is limited to 31 characters, checked on its
                                    // own for every row.
                                    if (dr["ItemSalesTaxFullName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This ItemSalesTax FullName (" + dr["ItemSalesTaxFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel here drops the row before the new entry is
                                                // added, so the group does not appear.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Each reference is built with an empty first
                                                // argument and the member name text. Ignore builds
                                                // it from the full text, then replaces it with one
                                                // built from the first 31 characters when its
                                                // FullName is non-null.
                                                QuickBookEntities.ItemSalesTaxRef itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString());
                                                if (itemSalesTaxRef.FullName == null)
                                                {
                                                    itemSalesTaxRef.FullName = null;
                                                }
                                                else
                                                    itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString().Substring(0, 31));

                                                itemsalestaxgroupEntry.ItemSalesTaxRef.Add(itemSalesTaxRef);

                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                QuickBookEntities.ItemSalesTaxRef itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString());
                                                if (itemSalesTaxRef.FullName == null)
                                                {
                                                    itemSalesTaxRef.FullName = null;
                                                }
                                                // Abort appends the reference with the full,
                                                // untruncated member name and sets isIgnoreAll.
                                                itemsalestaxgroupEntry.ItemSalesTaxRef.Add(itemSalesTaxRef);

                                            }
                                        }
                                        else
                                        {
                                            // After an earlier Abort, the long member name is
                                            // appended in full without a prompt.
                                            QuickBookEntities.ItemSalesTaxRef itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString());
                                            if (itemSalesTaxRef.FullName == null)
                                            {
                                                itemSalesTaxRef.FullName = null;
                                            }
                                            itemsalestaxgroupEntry.ItemSalesTaxRef.Add(itemSalesTaxRef);
                                        }

                                    }

                                    #endregion

                                    else
                                    {
                                        // A name within the limit is wrapped as given and appended
                                        // to the group's list.
                                        QuickBookEntities.ItemSalesTaxRef itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString());
                                        if (itemSalesTaxRef.FullName == null)
                                        {
                                            itemSalesTaxRef.FullName = null;
                                        }
                                        itemsalestaxgroupEntry.ItemSalesTaxRef.Add(itemSalesTaxRef);
                                    }

                                }

                            }
                            if (dt.Columns.Contains("IsActive"))
                            {
                                #region IsActive Validations
                                // "<None>" and empty leave IsActive unset. Integers map by sign:
                                // "2" gives "true", while "0" or "-1" gives "false". Non-numeric
                                // text is accepted only as true or false in any case and is stored
                                // lowercased; anything else, like "yes", is treated as invalid.
                                if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                                {
                                    int isvalue = 0;
                                    if (int.TryParse(dr["IsActive"].ToString(), out isvalue))
                                    {
                                        itemsalestaxgroupEntry.IsActive = (Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false");
                                    }
                                    else
                                    {
                                        string message = string.Empty;
                                        if (dr["IsActive"].ToString().ToLower() == "true")
                                        {
                                            itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                        }
                                        else if (dr["IsActive"].ToString().ToLower() != "false")
                                        {
                                            message = "invalid";
                                        }
                                        else
                                        {
                                            itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                        }


                                        // Only the invalid case reaches the dialog, because valid
                                        // values have already been stored.
                                        if (message != string.Empty)
                                        {
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                    if (Convert.ToString(result) == "Cancel")
                                                    {
                                                        // Cancel drops the new entry, including any member
                                                        // reference already appended to it from this row,
                                                        // because the entry is not yet in the collection.
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    else if (Convert.ToString(result) == "Ignore")
                                                    {
                                                        // Ignore and Abort both keep the raw invalid text,
                                                        // for example "yes".
                                                        itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString();
                                                    }
                                                    else if (Convert.ToString(result) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString();
                                                }
                                            }
                                        }
                                    }
                                }

                                #endregion
                            }



                            if (dt.Columns.Contains("ItemDesc"))
                            {
                                #region ItemDesc validations 
                                // The description limit is 4095 characters, and an empty value
                                // leaves ItemDesc unset.
                                if (dr["ItemDesc"].ToString() != string.Empty)
                                {
                                    if (dr["ItemDesc"].ToString().Length > 4095)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This ItemDesc (" + dr["ItemDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore keeps the first 4095 characters of the
                                                // description.
                                                itemsalestaxgroupEntry.ItemDesc = dr["ItemDesc"].ToString().Substring(0, 4095);
                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                itemsalestaxgroupEntry.ItemDesc = dr["ItemDesc"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            itemsalestaxgroupEntry.ItemDesc = dr["ItemDesc"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        itemsalestaxgroupEntry.ItemDesc = dr["ItemDesc"].ToString();
                                    }
                                }
                                #endregion
                            }

                            // Add comes last, so only rows that pass every dialog create a group.
                            itemsalestaxgroupCollection.Add(itemsalestaxgroupEntry);
                        }
                        else
                        {
                            // The row belongs to an existing group. It appends its member
                            // reference and may overwrite IsActive and ItemDesc. The group's Name
                            // is not checked again.
                            if (dt.Columns.Contains("ItemSalesTaxFullName"))
                            {
                                if (itemsalestaxgroupEntry.ItemSalesTaxRef == null)
                                {
                                    itemsalestaxgroupEntry.ItemSalesTaxRef = new List<ItemSalesTaxRef>();
                                }
                                if (dr["ItemSalesTaxFullName"].ToString() != string.Empty)
                                {
                                    #region ItemSalesTaxFullName Validations
                                    if (dr["ItemSalesTaxFullName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This ItemSalesTax FullName (" + dr["ItemSalesTaxFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel skips the rest of the row. Nothing has been
                                                // appended yet, so the group stays as it was before
                                                // this row.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                // No returns null for the whole import, which also
                                                // discards groups that were already merged.
                                                return null;
                                            }
                                            else if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore appends a reference rebuilt from the first
                                                // 31 characters when the full-text reference has a
                                                // non-null FullName.
                                                QuickBookEntities.ItemSalesTaxRef itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString());
                                                if (itemSalesTaxRef.FullName == null)
                                                {
                                                    itemSalesTaxRef.FullName = null;
                                                }
                                                else
                                                    itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString().Substring(0, 31));

                                                itemsalestaxgroupEntry.ItemSalesTaxRef.Add(itemSalesTaxRef);

                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                // Abort appends the untruncated member name and sets
                                                // isIgnoreAll for the rest of the run.
                                                QuickBookEntities.ItemSalesTaxRef itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString());
                                                if (itemSalesTaxRef.FullName == null)
                                                {
                                                    itemSalesTaxRef.FullName = null;
                                                }
                                                itemsalestaxgroupEntry.ItemSalesTaxRef.Add(itemSalesTaxRef);

                                            }
                                        }
                                        else
                                        {
                                            QuickBookEntities.ItemSalesTaxRef itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString());
                                            if (itemSalesTaxRef.FullName == null)
                                            {
                                                itemSalesTaxRef.FullName = null;
                                            }
                                            itemsalestaxgroupEntry.ItemSalesTaxRef.Add(itemSalesTaxRef);
                                        }

                                    }

                                    #endregion


                                    else
                                    {
                                        // A name within the limit is appended unchanged, so a
                                        // group gains one reference per row that carries a member
                                        // name.
                                        QuickBookEntities.ItemSalesTaxRef itemSalesTaxRef = new QuickBookEntities.ItemSalesTaxRef(string.Empty, dr["ItemSalesTaxFullName"].ToString());
                                        if (itemSalesTaxRef.FullName == null)
                                        {
                                            itemSalesTaxRef.FullName = null;
                                        }
                                        itemsalestaxgroupEntry.ItemSalesTaxRef.Add(itemSalesTaxRef);
                                    }

                                }

                            }
                            if (dt.Columns.Contains("IsActive"))
                            {
                                #region IsActive Validations
                                // A later row's IsActive overwrites the group's value: rows with
                                // "1" then "0" leave "false". "<None>" or empty keep the earlier
                                // value.
                                if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                                {
                                    int isvalue = 0;
                                    if (int.TryParse(dr["IsActive"].ToString(), out isvalue))
                                    {
                                        itemsalestaxgroupEntry.IsActive = (Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false");
                                    }
                                    else
                                    {
                                        string message = string.Empty;
                                        if (dr["IsActive"].ToString().ToLower() == "true")
                                        {
                                            itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                        }
                                        else if (dr["IsActive"].ToString().ToLower() != "false")
                                        {
                                            message = "invalid";
                                        }
                                        else
                                        {
                                            itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                        }


                                        if (message != string.Empty)
                                        {
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                    if (Convert.ToString(result) == "Cancel")
                                                    {
                                                        // Cancel here comes after this row's member
                                                        // reference was appended to a group already in the
                                                        // collection. That reference stays even though the
                                                        // rest of the row is skipped.
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    else if (Convert.ToString(result) == "Ignore")
                                                    {
                                                        // Ignore and Abort store the raw text over the
                                                        // group's earlier IsActive value.
                                                        itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString();
                                                    }
                                                    else if (Convert.ToString(result) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    itemsalestaxgroupEntry.IsActive = dr["IsActive"].ToString();
                                                }
                                            }
                                        }
                                    }
                                }

                                #endregion
                            }



                            // A non-empty ItemDesc from a later row replaces the group's
                            // description, and an empty one keeps the current value.
                            if (dt.Columns.Contains("ItemDesc") && dr["ItemDesc"].ToString() != string.Empty)
                            {
                                #region ItemDesc validations 
                                if (dr["ItemDesc"].ToString() != string.Empty)
                                {
                                    if (dr["ItemDesc"].ToString().Length > 4095)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This ItemDesc (" + dr["ItemDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel here also leaves this row's member
                                                // reference and any IsActive change on the group.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore replaces the description with the first
                                                // 4095 characters of this row's text.
                                                itemsalestaxgroupEntry.ItemDesc = dr["ItemDesc"].ToString().Substring(0, 4095);
                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                itemsalestaxgroupEntry.ItemDesc = dr["ItemDesc"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            itemsalestaxgroupEntry.ItemDesc = dr["ItemDesc"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        itemsalestaxgroupEntry.ItemDesc = dr["ItemDesc"].ToString();
                                    }
                                }
                                #endregion
                            }

                        }
                    }

                }
                else
                {
                    return null;
                }
            }

            // A second pass only replays progress from the first row to 100 percent, with a 100 ms
            // pause per row, and validates nothing. Cancellation here just stops the reports and
            // pauses, and the collection is still returned.
            foreach (object obj in dt.Rows)
            {
                System.Data.DataRow dr = (System.Data.DataRow)obj;
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Same integer percentage as the first pass, counted by icount.
                        backgroundWorkerProcessLoader.ReportProgress(icount * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex) { }
                    icount++;
                }
            }
            // The result may be empty, for example when there is no Name column or every row was
            // blank or cancelled.
            return itemsalestaxgroupCollection;
        }
        #endregion
    }
}
