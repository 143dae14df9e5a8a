/*
 * Turns the rows of a DataTable into a POSDataExtQBEntryCollection of custom-field entries, one
 * entry for each row that is not entirely null. ImportPOSDataExt walks the rows once to build the
 * entries. During that pass it reports progress to the BackgroundWorker owned by the open
 * TransactionImporter form. It then walks the rows a second time only to move the progress bar
 * again. Values longer than 31 characters raise a warning dialog whose answer skips the row, ends
 * the import with null, or keeps the value and stops further prompts through the isIgnoreAll flag
 * on the shared instance.
 */
using System;
using System.Collections.Generic;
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
	/// This is an ImportPOSDataExtClass for the purpose of adding and editing
	/// new POSDataExt records to QuickBooks software for our 
	/// QuickBooks POS Data Processing Importer.
	/// QuickBooks POS DataProcessing Blocks. 
	/// </summary>
	public class ImportPOSDataExtClass
	{
		/// <summary>
		/// Shared instance handed out by GetInstance, created lazily on the first request.
		/// </summary>
		private static ImportPOSDataExtClass m_ImportPOSDataExtClass;

		public ImportPOSDataExtClass()
		{
		}
		/// <summary>
		/// Returns the shared instance, creating it on the first call; the constructor is public,
		/// so separately created instances keep their own isIgnoreAll state.
		/// </summary>
		public static ImportPOSDataExtClass GetInstance()
		{
			if (m_ImportPOSDataExtClass == null)
			{
				m_ImportPOSDataExtClass = new ImportPOSDataExtClass();
			}

			return m_ImportPOSDataExtClass;
		}
		
		/// <summary>
		/// Set when the user answers Abort to a length warning; while true, over-long values are
		/// stored in full without a dialog. ImportPOSDataExt never resets it, so on the shared
		/// instance it stays set for later imports.
		/// </summary>
		public bool isIgnoreAll = false;

		public bool isQuit = false;

		/// <summary>
		/// Builds one POSDataExtQBEntry per non-empty row and returns the collection, or null as
		/// soon as the user answers No to a warning. With zero rows neither loop body runs, so no
		/// division by zero occurs and an empty collection comes back.
		/// </summary>
		public POSDataExtQBEntryCollection ImportPOSDataExt(string QBFileName, DataTable dt, ref string logDirectory)
		{
			POSDataExtQBEntryCollection POSDataExtQBEntryCollection = new POSDataExtQBEntryCollection();

			// rowcount drives the first pass's percentage and its "n of m records" text;
			// QBRowCount restarts at 1 for the second pass.
			int rowcount = 1;
			int QBRowCount = 1;
			// Requires a form named TransactionImporter to be open; otherwise OpenForms returns
			// null and the member access throws.
			BackgroundWorker m_backGroundWorker = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerProcessLoader;
			foreach (DataRow dr in dt.Rows)
			{
				// When cancellation is pending, the row is passed over without building an entry,
				// and the loop still visits every remaining row.
				if (m_backGroundWorker.CancellationPending != true)
				{
					System.Threading.Thread.Sleep(100);
					// Percentage comes from the 1-based row number: row 3 of 8 gives 300 / 8 = 37
					// by integer division, and the last row gives 100.
					m_backGroundWorker.ReportProgress(((rowcount * 100) / (dt.Rows.Count)));
					CommonUtilities.GetInstance().ValidateRowCount = rowcount + " of " + (dt.Rows.Count) + " records";
					rowcount++;
					try
					{
						// isEmptyRow is forced back to false after each null column until the null
						// count reaches the column count, so it ends true only when every column
						// is DBNull; a row holding empty strings rather than nulls is processed.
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

						// Skips an all-null row without adding an entry; any exception in this
						// check is swallowed by the empty catch, and the row is then processed.
						if ((isEmptyRow == true) && EmptyRowCounter == (dt.Columns.Count))
						{
							continue;
						}
					}
					catch { }

					// Create a new POSDataExt QuickBooks Entry called POSDataExtQBEntry
					POSDataExtQBEntry POSDataExtQBEntry1 = new POSDataExtQBEntry();

                    // Every entry gets OwnerID "0".
                    POSDataExtQBEntry1.OwnerID= "0";

                    // Length is measured on the untrimmed text, but the stored value is trimmed.
                    // Cancel skips the row, No returns null for the whole import, and Abort sets
                    // isIgnoreAll and keeps the value; any other answer leaves DataExtName
                    // unassigned while the row is still added.
                    if (dt.Columns.Contains("DataExtName") && dr["DataExtName"].ToString() != string.Empty)
                    {
                        if (dr["DataExtName"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["DataExtName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(result) == "No")
                                {
                                    return null;
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSDataExtQBEntry1.DataExtName = dr["DataExtName"].ToString().Trim();
                                }
                            }
                            else
                                POSDataExtQBEntry1.DataExtName = dr["DataExtName"].ToString().Trim();
                        }
                        else
                            POSDataExtQBEntry1.DataExtName = dr["DataExtName"].ToString().Trim();
                    }

                    // Same 31-character rule and dialog answers as DataExtName, applied to
                    // ListDataExtType.
                    if (dt.Columns.Contains("ListDataExtType") && dr["ListDataExtType"].ToString() != string.Empty)
                    {
                        if (dr["ListDataExtType"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["ListDataExtType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(result) == "No")
                                {
                                    return null;
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSDataExtQBEntry1.ListDataExtType = dr["ListDataExtType"].ToString().Trim();
                                }
                            }
                            else
                                POSDataExtQBEntry1.ListDataExtType = dr["ListDataExtType"].ToString().Trim();
                        }
                        else
                            POSDataExtQBEntry1.ListDataExtType = dr["ListDataExtType"].ToString().Trim();
                    }

                    // A ListObjRef is added to every entry, even when the List column is missing
                    // or blank, in which case its ListID stays unassigned.
                    QuickBookEntities.ListObjRef ListObjRef1 = new QuickBookEntities.ListObjRef();

                    if (dt.Columns.Contains("List") && dr["List"].ToString() != string.Empty)
                    {
                        ListObjRef1.ListID = dr["List"].ToString().Trim();
                    }

                    POSDataExtQBEntry1.ListObjRef.Add(ListObjRef1);


                    // Same rule and answers as DataExtName; a 40-character value prompts, and
                    // under isIgnoreAll it is stored whole after trimming.
                    if (dt.Columns.Contains("DataExtValue") && dr["DataExtValue"].ToString() != string.Empty)
                    {
                        if (dr["DataExtValue"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["DataExtValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(result) == "No")
                                {
                                    return null;
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    POSDataExtQBEntry1.DataExtValue = dr["DataExtValue"].ToString().Trim();
                                }
                            }
                            else
                                POSDataExtQBEntry1.DataExtValue = dr["DataExtValue"].ToString().Trim();
                        }
                        else
                            POSDataExtQBEntry1.DataExtValue = dr["DataExtValue"].ToString().Trim();
                    }

                    //POS DataExt add row to POSDataExtQBEntryCollection
                    POSDataExtQBEntryCollection.Add(POSDataExtQBEntry1);

                }
			}
			//This is to indicate on progress bar that second stage of validation is completed.
			foreach (object o in dt.Rows)
			{
				// The second pass only sleeps 100 ms per row and reports progress again from row 1
				// upward, so a 50-row table adds about 5 seconds; row contents are not examined.
				DataRow dr = (DataRow)o;
				if (m_backGroundWorker.CancellationPending != true)
				{
					Thread.Sleep(100);
					m_backGroundWorker.ReportProgress((QBRowCount * 100) / dt.Rows.Count);
					QBRowCount++;
				}
			}

			return POSDataExtQBEntryCollection;
		}

	}
}
