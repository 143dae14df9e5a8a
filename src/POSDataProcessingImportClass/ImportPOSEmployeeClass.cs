/*
 * Converts each row of a DataTable into a POSEmployeeQBEntry and returns the entries as a
 * POSEmployeeQBEntryCollection. ImportPOSEmployeeData first resets the isIgnoreAll and isQuit
 * flags. For each row it then reports progress to the BackgroundWorker owned by the open
 * TransactionImporter form, skips rows that are entirely null, and copies each present, non-blank
 * column into the entry after a length or format check. A failed check shows a warning dialog
 * whose answer skips the row, ends the import with null, truncates the value, or accepts it and
 * silences later prompts. A pending cancellation makes the method return null at once.
 */
using System;
using System.Data;
using System.Linq;
using EDI.Constant;
using DataProcessingBlocks;
using QuickBookEntities;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using TransactionImporter;

namespace POSDataProcessingImportClass
{
	/// <summary>
	/// This is an ImportPOSEmployeeClass for the purpose of adding and editing
	/// new POSEmployee records to QuickBooks software for our 
	/// QuickBooks POS Data Processing Importer.
	/// QuickBooks POS DataProcessing Blocks. 
	/// </summary>
	public class ImportPOSEmployeeClass
	{
		/// <summary>
		/// Shared instance created lazily by GetInstance.
		/// </summary>
		private static ImportPOSEmployeeClass m_ImportPOSEmployeeClass;

		public ImportPOSEmployeeClass()
		{
		}
		/// <summary>
		/// Creates the shared instance on the first call and returns it afterwards; because the
		/// constructor is public, other instances with their own flags can still exist.
		/// </summary>
		public static ImportPOSEmployeeClass GetInstance()
		{
			if (m_ImportPOSEmployeeClass == null)
			{
				m_ImportPOSEmployeeClass = new ImportPOSEmployeeClass();
			}

			return m_ImportPOSEmployeeClass;
		}
		
		/// <summary>
		/// Becomes true when the user answers Abort to any warning; from then on every over-long or
		/// invalid value in this import is stored as given, without truncation or dialog.
		/// ImportPOSEmployeeData resets it at the start of each call.
		/// </summary>
		public bool isIgnoreAll = false;

		/// <summary>
		/// Cleared at the start of each import together with isIgnoreAll.
		/// </summary>
		public bool isQuit = false;

		/// <summary>
		/// Returns the built collection, or null if cancellation is pending when a row is reached
		/// or the user answers No to any warning. Dialog answers are compared by their DialogResult
		/// name. Cancel discards the current entry, including fields already filled, and moves to
		/// the next row. Ignore truncates to the field's limit or keeps an invalid value. Abort
		/// sets isIgnoreAll and keeps the full value. An answer outside these leaves that field
		/// unset while the row continues.
		/// </summary>
		public POSEmployeeQBEntryCollection ImportPOSEmployeeData(string QBFileName, DataTable dt, ref string logDirectory)
		{
			POSEmployeeQBEntryCollection POSEmployeeQBEntryCollection = new POSEmployeeQBEntryCollection();
			// Reset here so that an Abort answer from an earlier import on the shared instance
			// does not silence warnings in this one.
			isIgnoreAll = false;
			isQuit = false;
			int rowcount = 1;
			// Requires a form named TransactionImporter to be open; otherwise OpenForms returns
			// null and the member access throws.
			BackgroundWorker m_backGroundWorker = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerProcessLoader;
			foreach (DataRow dr in dt.Rows)
			{
				// Each row checks for cancellation before any work, so a cancel request stops the
				// import at the next row.
				if (m_backGroundWorker.CancellationPending != true)
				{
					// Adds a 100 ms pause per row, so 200 rows take at least 20 seconds before any
					// field work.
					System.Threading.Thread.Sleep(100);
					// Row 1 of 4 reports 25 and row 4 reports 100; integer division rounds down,
					// so row 1 of 3 reports 33.
					m_backGroundWorker.ReportProgress(((rowcount * 100) / (dt.Rows.Count)));
					// Publishes text such as "2 of 4 records" on the CommonUtilities instance
					// before the row is examined, so skipped rows are still counted.
					CommonUtilities.GetInstance().ValidateRowCount = rowcount + " of " + (dt.Rows.Count) + " records";
					rowcount++;
					try
					{
						// isEmptyRow is reset to false after each null column until the null count
						// equals the column count, so it ends true only when every column is
						// DBNull; blank strings do not count as empty.
						int EmptyRowCounter = 0;
						Boolean isEmptyRow = false;
						for (int i = 0; i < dt.Columns.Count; i++)
						{
							isEmptyRow = dr.IsNull(dt.Columns[i]);
							if (isEmptyRow == true)
							{
								EmptyRowCounter++;
								if (EmptyRowCounter != dt.Columns.Count)
								{
									// This should is an empty column.
									// Just move on with the loop and check for eof columns.
									isEmptyRow = false;
								}
							}
						}

						// Skips an all-null row without adding an entry; an exception during the
						// check is swallowed by the empty catch, and the row is processed as
						// usual.
						if ((isEmptyRow == true) && EmptyRowCounter == (dt.Columns.Count))
						{
							continue;
						}
					}
					catch { }

                    // Create a new POSEmployee QuickBooks Entry called POSEmployeeQBEntry
                    POSEmployeeQBEntry POSEmployeeQBEntry1 = new POSEmployeeQBEntry();

                    // City allows 31 characters. Ignore keeps the first 31, while Abort or an
                    // earlier Abort stores the full text, so a 40-character city survives whole
                    // only in that case. No value in this method is trimmed.
                    if (dt.Columns.Contains("City") && dr["City"].ToString() != string.Empty)
                    {
                        if (dr["City"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This City (" + dr["City"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel")
                                {
                                    // Cancel abandons this entry before it reaches the collection,
                                    // so any fields already copied from the row are lost.
                                    continue;
                                }
                                else if (Convert.ToString(result) == "No")
                                {
                                    // No ends the whole import; entries already collected are
                                    // dropped along with the row.
                                    return null;
                                }
                                else if (Convert.ToString(result) == "Ignore")
                                {
                                    // The Length > 31 test above guarantees Substring(0, 31) stays
                                    // in range.
                                    POSEmployeeQBEntry1.City = dr["City"].ToString().Substring(0, 31);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.City = dr["City"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.City = dr["City"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.City = dr["City"].ToString();
                        }
                    }

                    // A value that parses as decimal is reformatted with eight integer and six
                    // fraction digits: "12.5" becomes "00000012.500000" and "-3" becomes
                    // "-00000003.000000". Parsing and formatting both follow the current culture,
                    // and an integer part longer than eight digits prints all its digits.
                    if (dt.Columns.Contains("CommissionPercent") && dr["CommissionPercent"].ToString() != string.Empty)
                    {
                        decimal Number=0;

                        // Text such as "abc" fails the parse and prompts; Ignore, Abort, or an
                        // earlier Abort all store the raw text, since there is nothing to
                        // truncate.
                        if (!decimal.TryParse(dr["CommissionPercent"].ToString(), out Number))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This CommissionPercent( " + dr["CommissionPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.CommissionPercent = dr["CommissionPercent"].ToString();
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.CommissionPercent = dr["CommissionPercent"].ToString();
                                }
                            }
                            else
                                POSEmployeeQBEntry1.CommissionPercent = dr["CommissionPercent"].ToString();
                        }
                        else
                            POSEmployeeQBEntry1.CommissionPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["CommissionPercent"].ToString()));

                    }

                    // Country allows 31 characters, with the same answers as City; Ignore keeps
                    // the first 31.
                    if (dt.Columns.Contains("Country") && dr["Country"].ToString() != string.Empty)
                    {
                        if (dr["Country"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Country (" + dr["Country"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Country = dr["Country"].ToString().Substring(0, 31);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Country = dr["Country"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Country = dr["Country"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Country = dr["Country"].ToString();
                        }
                    }

                    // Email allows 99 characters; with Ignore, a 120-character address keeps its
                    // first 99, while Abort keeps all 120.
                    if (dt.Columns.Contains("Email") && dr["Email"].ToString() != string.Empty)
                    {
                        if (dr["Email"].ToString().Length > 99)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Email (" + dr["Email"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Email = dr["Email"].ToString().Substring(0, 99);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Email = dr["Email"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Email = dr["Email"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Email = dr["Email"].ToString();
                        }
                    }

                    // FirstName allows 30 characters; with Ignore, a 35-character name keeps its
                    // first 30.
                    if (dt.Columns.Contains("FirstName") && dr["FirstName"].ToString() != string.Empty)
                    {
                        if (dr["FirstName"].ToString().Length > 30)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This FirstName (" + dr["FirstName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.FirstName = dr["FirstName"].ToString().Substring(0, 30);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.FirstName = dr["FirstName"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.FirstName = dr["FirstName"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.FirstName = dr["FirstName"].ToString();
                        }
                    }

                    // Only the column's presence is required here; the blank and "<None>" checks
                    // inside leave the field unset for those values.
                    if (dt.Columns.Contains("IsTrackingHours"))
                    {
                        if (dr["IsTrackingHours"].ToString() != "<None>" && dr["IsTrackingHours"].ToString() != string.Empty)
                        {
                            int iIsTrackingHours=0;
                            
                            // Integer text is converted numerically below; any other text must be
                            // the words true or false.
                            if (!int.TryParse(dr["IsTrackingHours"].ToString(), out iIsTrackingHours))
                            {
                                string invalidvalue = string.Empty;
                                // Matches "True", "TRUE" and the like case-insensitively and
                                // stores the lowercased word.
                                if (dr["IsTrackingHours"].ToString().ToLower() == "true")
                                {
                                    POSEmployeeQBEntry1.IsTrackingHours = dr["IsTrackingHours"].ToString().ToLower();
                                }
                                else if (dr["IsTrackingHours"].ToString().ToLower() == "false")
                                {
                                    POSEmployeeQBEntry1.IsTrackingHours = dr["IsTrackingHours"].ToString().ToLower();
                                }
                                else
                                {
                                    // Anything else, such as "yes" or "1.0", is flagged as invalid
                                    // and triggers the dialog below.
                                    invalidvalue = "IsTrackingHours";
                                }

                                // No length limit applies to this field, so Ignore and Abort both
                                // store the invalid text unchanged.
                                if (invalidvalue != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This IsTrackingHours(" + dr["IsTrackingHours"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            POSEmployeeQBEntry1.IsTrackingHours = dr["IsTrackingHours"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            POSEmployeeQBEntry1.IsTrackingHours = dr["IsTrackingHours"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        POSEmployeeQBEntry1.IsTrackingHours = dr["IsTrackingHours"].ToString();
                                    }

                                }
                            }
                            else
                            {
                                // Any positive integer maps to "true" and zero or a negative one
                                // to "false": "5" gives "true", and "0" or "-2" gives "false".
                                POSEmployeeQBEntry1.IsTrackingHours = (Convert.ToInt32(dr["IsTrackingHours"].ToString()) > 0 ? "true" : "false");
                            }
                        }
                    }

                    // LastName allows 30 characters; Ignore keeps the first 30, and Abort keeps
                    // the full name.
                    if (dt.Columns.Contains("LastName") && dr["LastName"].ToString() != string.Empty)
                    {
                        if (dr["LastName"].ToString().Length > 30)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This LastName(" + dr["LastName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.LastName = dr["LastName"].ToString().Substring(0, 30);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.LastName = dr["LastName"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.LastName = dr["LastName"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.LastName = dr["LastName"].ToString();
                        }
                    }

                    // LoginName allows 20 characters; with Ignore, a 25-character login keeps its
                    // first 20.
                    if (dt.Columns.Contains("LoginName") && dr["LoginName"].ToString() != string.Empty)
                    {
                        if (dr["LoginName"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This LoginName(" + dr["LoginName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.LoginName = dr["LoginName"].ToString().Substring(0, 20);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.LoginName = dr["LoginName"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.LoginName = dr["LoginName"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.LoginName = dr["LoginName"].ToString();
                        }
                    }

                    // Notes allow 245 characters; the warning embeds the whole note text, and
                    // Ignore keeps the first 245.
                    if (dt.Columns.Contains("Notes") && dr["Notes"].ToString() != string.Empty)
                    {
                        if (dr["Notes"].ToString().Length > 245)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Notes(" + dr["Notes"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Notes = dr["Notes"].ToString().Substring(0, 245);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Notes = dr["Notes"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Notes = dr["Notes"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Notes = dr["Notes"].ToString();
                        }
                    }

                    // Phone allows 40 characters; with Ignore, a 45-character number keeps its
                    // first 40.
                    if (dt.Columns.Contains("Phone") && dr["Phone"].ToString() != string.Empty)
                    {
                        if (dr["Phone"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Phone (" + dr["Phone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Phone = dr["Phone"].ToString().Substring(0, 40);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Phone = dr["Phone"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Phone = dr["Phone"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Phone = dr["Phone"].ToString();
                        }
                    }

                    // Phone2 uses the same 40-character limit and answers as Phone.
                    if (dt.Columns.Contains("Phone2") && dr["Phone2"].ToString() != string.Empty)
                    {
                        if (dr["Phone2"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Phone2 (" + dr["Phone2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Phone2 = dr["Phone2"].ToString().Substring(0, 40);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Phone2 = dr["Phone2"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Phone2 = dr["Phone2"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Phone2 = dr["Phone2"].ToString();
                        }
                    }

                    // Phone3 uses the same 40-character limit and answers as Phone.
                    if (dt.Columns.Contains("Phone3") && dr["Phone3"].ToString() != string.Empty)
                    {
                        if (dr["Phone3"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Phone3 (" + dr["Phone3"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Phone3 = dr["Phone3"].ToString().Substring(0, 40);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Phone3 = dr["Phone3"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Phone3 = dr["Phone3"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Phone3 = dr["Phone3"].ToString();
                        }
                    }

                    // Phone4 uses the same 40-character limit and answers as Phone.
                    if (dt.Columns.Contains("Phone4") && dr["Phone4"].ToString() != string.Empty)
                    {
                        if (dr["Phone4"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Phone4 (" + dr["Phone4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Phone4 = dr["Phone4"].ToString().Substring(0, 40);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Phone4 = dr["Phone4"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Phone4 = dr["Phone4"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Phone4 = dr["Phone4"].ToString();
                        }
                    }

                    // PostalCode allows 13 characters; a 10-character code such as 12345-6789
                    // passes untouched, while a 15-character one keeps its first 13 under Ignore.
                    if (dt.Columns.Contains("PostalCode") && dr["PostalCode"].ToString() != string.Empty)
                    {
                        if (dr["PostalCode"].ToString().Length > 13)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Postal Code (" + dr["PostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.PostalCode = dr["PostalCode"].ToString().Substring(0, 13);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.PostalCode = dr["PostalCode"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.PostalCode = dr["PostalCode"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.PostalCode = dr["PostalCode"].ToString();
                        }
                    }

                    // State allows 21 characters; Ignore keeps the first 21, and Abort keeps the
                    // full text.
                    if (dt.Columns.Contains("State") && dr["State"].ToString() != string.Empty)
                    {
                        if (dr["State"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This State (" + dr["State"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.State = dr["State"].ToString().Substring(0, 21);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.State = dr["State"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.State = dr["State"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.State = dr["State"].ToString();
                        }
                    }

                    // Street allows 41 characters; with Ignore, a 50-character street keeps its
                    // first 41.
                    if (dt.Columns.Contains("Street") && dr["Street"].ToString() != string.Empty)
                    {
                        if (dr["Street"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Street (" + dr["Street"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Street = dr["Street"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Street = dr["Street"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Street = dr["Street"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Street = dr["Street"].ToString();
                        }
                    }

                    // Street2 uses the same 41-character limit and answers as Street.
                    if (dt.Columns.Contains("Street2") && dr["Street2"].ToString() != string.Empty)
                    {
                        if (dr["Street2"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Street2 (" + dr["Street2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.Street2 = dr["Street2"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.Street2 = dr["Street2"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.Street2 = dr["Street2"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.Street2 = dr["Street2"].ToString();
                        }
                    }

                    // SecurityGroup allows 40 characters; Ignore keeps the first 40, and Abort
                    // keeps the full text.
                    if (dt.Columns.Contains("SecurityGroup") && dr["SecurityGroup"].ToString() != string.Empty)
                    {
                        if (dr["SecurityGroup"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SecurityGroup (" + dr["SecurityGroup"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    POSEmployeeQBEntry1.SecurityGroup = dr["SecurityGroup"].ToString().Substring(0, 40);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSEmployeeQBEntry1.SecurityGroup = dr["SecurityGroup"].ToString();
                                }
                            }
                            else
                            {
                                POSEmployeeQBEntry1.SecurityGroup = dr["SecurityGroup"].ToString();
                            }
                        }
                        else
                        {
                            POSEmployeeQBEntry1.SecurityGroup = dr["SecurityGroup"].ToString();
                        }
                    }

                    // Reached only when no answer skipped or ended the row; the entry is added
                    // even if no column filled any of its fields.
                    POSEmployeeQBEntryCollection.Add(POSEmployeeQBEntry1);
				}
				else
				{
					// A pending cancellation discards everything collected so far, unlike the
					// DataExt import, which keeps looping.
					return null;
				}
			}
             // Rows that were all null or skipped by a Cancel answer are absent from the returned
             // collection.
             return POSEmployeeQBEntryCollection;
		}

	}
}
