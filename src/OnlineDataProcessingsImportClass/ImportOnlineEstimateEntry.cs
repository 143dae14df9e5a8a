/*
 * Groups the rows of an imported table into estimate entries keyed by DocNumber.
 * ImportOnlineEstimateData walks the rows on the importer's background worker, reporting progress
 * and returning null on cancellation. It skips rows that are blank in every column and checks the
 * DocNumber length with the shared prompt. A row with a new number creates an estimate and fills
 * its header through ReadHeader. Every kept row then adds its lines through ReadLines, so later
 * rows of the same number only add lines. Each cell is read through Value, which turns a missing
 * column, DBNull or empty text into null.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DataProcessingBlocks;
using OnlineEntities;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Turns spreadsheet rows into estimates, one per DocNumber. The first row of a number gives
    /// the estimate's own fields; every row gives a sales item line and, with a discount amount or
    /// percent, a discount line. The columns are named as the mapping screen names them.
    /// </summary>
    public class ImportOnlineEstimateEntry
    {
        #region private declarations
        /// <summary>
        /// Shared instance returned by GetInstance; isIgnoreAll is reset at the start of each
        /// import, so one import's Abort does not carry into the next.
        /// </summary>
        private static ImportOnlineEstimateEntry m_ImportOnlineEstimateEntry;
        #endregion

        /// <summary>
        /// Set by an Abort answer; while true, long DocNumbers pass unchanged without a prompt.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;

        #region Constructor
        public ImportOnlineEstimateEntry()
        {
        }
        #endregion

        public static ImportOnlineEstimateEntry GetInstance()
        {
            if (m_ImportOnlineEstimateEntry == null)
            {
                m_ImportOnlineEstimateEntry = new ImportOnlineEstimateEntry();
            }
            return m_ImportOnlineEstimateEntry;
        }

        /// <summary>
        /// The text of a column of the row; null when the column is missing or empty.
        /// </summary>
        private static string Value(DataTable dt, DataRow dr, string column)
        {
            // DBNull converts to an empty string, so a null cell and an empty cell both give null,
            // and callers test a single value for "not given".
            return dt.Columns.Contains(column) && dr[column].ToString() != string.Empty ? dr[column].ToString() : null;
        }

        /// <summary>
        /// Reads the estimates of the rows. A DocNumber over 21 characters is asked about as the
        /// other imports do: Cancel skips the row, No stops the import (null), Ignore cuts it to
        /// 21 characters, Abort keeps it and asks no more.
        /// </summary>
        public OnlineEstimateQBEntryCollection ImportOnlineEstimateData(DataTable dt, ref string logDirectory)
        {
            OnlineEstimateQBEntryCollection estimateCollection = new OnlineEstimateQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            int rowcnt = 1;
            // Expects the TransactionImporter form to be open; its worker supplies the cancel flag
            // and receives progress.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow dr in dt.Rows)
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                // Integer percent of rows reached, counting the current row: the 3rd of 4 rows
                // reports 75, and the last row reports 100. An empty table never enters the loop,
                // so there is no division by zero.
                bw.ReportProgress((rowcnt * 100) / dt.Rows.Count);
                CommonUtilities.GetInstance().ValidateRowCount = rowcnt + " of " + dt.Rows.Count + " records";
                rowcnt++;

                // A row counts as blank only when every column is null or empty; such rows are
                // skipped without a prompt and never start an estimate.
                bool isEmpty = true;
                foreach (DataColumn column in dt.Columns)
                {
                    if (!dr.IsNull(column) && dr[column].ToString() != string.Empty)
                    {
                        isEmpty = false;
                    }
                }
                if (isEmpty)
                {
                    continue;
                }

                #region DocNumber
                string docNumber = Value(dt, dr, "DocNumber");
                // Numbers longer than 21 characters are prompted for, unless an earlier Abort has
                // set isIgnoreAll.
                if (docNumber != null && docNumber.Length > 21 && !isIgnoreAll)
                {
                    DialogResult result = CommonUtilities.ShowMessage("This DocNumber (" + docNumber + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                    if (Convert.ToString(result) == "Cancel")
                    {
                        continue;
                    }
                    if (Convert.ToString(result) == "No")
                    {
                        return null;
                    }
                    // Truncation happens before the lookup below, so two long numbers with the
                    // same first 21 characters fall into one estimate.
                    if (Convert.ToString(result) == "Ignore")
                    {
                        docNumber = docNumber.Substring(0, 21);
                    }
                    // Abort keeps the full number and silences the prompt for the rest of this
                    // import.
                    if (Convert.ToString(result) == "Abort")
                    {
                        isIgnoreAll = true;
                    }
                }
                #endregion

                // Rows without a DocNumber are never looked up, so each such row starts its own
                // estimate.
                OnlineEstimateQBEntry estimate = docNumber == null ? null : estimateCollection.FindEstimateNumberEntry(docNumber);
                if (estimate == null)
                {
                    estimate = new OnlineEstimateQBEntry();
                    estimate.DocNumber = docNumber;
                    // Header fields come only from the first row of a number; the same columns in
                    // later rows are not read.
                    ReadHeader(estimate, dt, dr);
                    estimateCollection.Add(estimate);
                }
                // Runs for new and found estimates alike, so the first row also contributes its
                // lines.
                ReadLines(estimate, dt, dr);
            }
            return estimateCollection;
        }

        /// <summary>
        /// The estimate's own fields, from the first row of its number.
        /// </summary>
        private static void ReadHeader(OnlineEstimateQBEntry estimate, DataTable dt, DataRow dr)
        {
            estimate.TxnDate = Value(dt, dr, "TxnDate");
            estimate.PrivateNote = Value(dt, dr, "PrivateNote");
            estimate.TxnStatus = Value(dt, dr, "TxnStatus");
            estimate.CustomerMemo = Value(dt, dr, "CustomerMemo");
            estimate.ShipDate = Value(dt, dr, "ShipDate");
            estimate.ApplyTaxAfterDiscount = Value(dt, dr, "ApplyTaxAfterDiscount");
            estimate.PrintStatus = Value(dt, dr, "PrintStatus");
            estimate.EmailStatus = Value(dt, dr, "EmailStatus");
            estimate.BillEmail = Value(dt, dr, "BillEmail");
            estimate.PrimaryPhone = Value(dt, dr, "PrimaryPhone");
            estimate.Expiration = Value(dt, dr, "Expiration");
            estimate.AcceptedBy = Value(dt, dr, "AcceptedBy");
            estimate.AcceptedDate = Value(dt, dr, "AcceptedDate");
            estimate.GlobalTaxCalculation = Value(dt, dr, "GlobalTaxCalculation");
            estimate.TransactionLocationType = Value(dt, dr, "TransactionLocationType");

            // Each reference is added only when its column holds text, and it carries the name
            // only.
            if (Value(dt, dr, "CustomerFullyQualifiedName") != null)
            {
                estimate.CustomerRef.Add(new CustomerRef { Name = Value(dt, dr, "CustomerFullyQualifiedName") });
            }
            if (Value(dt, dr, "DepartmentRef") != null)
            {
                estimate.DepartmentRef.Add(new DepartmentRef { Name = Value(dt, dr, "DepartmentRef") });
            }
            if (Value(dt, dr, "CurrencyRef") != null)
            {
                estimate.CurrencyRef.Add(new CurrencyRef { Name = Value(dt, dr, "CurrencyRef") });
            }
            if (Value(dt, dr, "ClassRef") != null)
            {
                estimate.ClassRef.Add(new ClassRef { Name = Value(dt, dr, "ClassRef") });
            }
            if (Value(dt, dr, "SalesTermRef") != null)
            {
                estimate.SalesTermRef.Add(new SalesTermRef { Name = Value(dt, dr, "SalesTermRef") });
            }
            if (Value(dt, dr, "ShipMethodRef") != null)
            {
                estimate.ShipMethodRef.Add(new ShipMethodRef { Name = Value(dt, dr, "ShipMethodRef") });
            }
            // Three custom field pairs, CustomFieldName1 to 3 with the matching values; a pair is
            // added when its name is given, even if its value is null.
            for (int i = 1; i <= 3; i++)
            {
                if (Value(dt, dr, "CustomFieldName" + i) != null)
                {
                    estimate.CustomField.Add(new CustomField { Name = Value(dt, dr, "CustomFieldName" + i), Value = Value(dt, dr, "CustomFieldValue" + i) });
                }
            }

            BillAddr billAddr = new BillAddr
            {
                BillLine1 = Value(dt, dr, "BillAddrLine1"),
                BillLine2 = Value(dt, dr, "BillAddrLine2"),
                BillLine3 = Value(dt, dr, "BillAddrLine3"),
                BillLine4 = Value(dt, dr, "BillAddrLine4"),
                BillLine5 = Value(dt, dr, "BillAddrLine5"),
                BillCity = Value(dt, dr, "BillAddrCity"),
                BillCountry = Value(dt, dr, "BillAddrCountry"),
                BillCountrySubDivisionCode = Value(dt, dr, "BillAddrSubDivisionCode"),
                BillPostalCode = Value(dt, dr, "BillAddrPostalCode"),
                BillNote = Value(dt, dr, "BillAddrNote"),
                BillAddrLat = Value(dt, dr, "BillAddrLat"),
                BillAddrLong = Value(dt, dr, "BillAddrLong")
            };
            if (billAddr.BillLine1 != null || billAddr.BillCity != null || billAddr.BillPostalCode != null || billAddr.BillCountry != null)
            {
                estimate.BillAddr.Add(billAddr);
            }
            ShipAddr shipAddr = new ShipAddr
            {
                ShipLine1 = Value(dt, dr, "ShipAddrLine1"),
                ShipLine2 = Value(dt, dr, "ShipAddrLine2"),
                ShipLine3 = Value(dt, dr, "ShipAddrLine3"),
                ShipLine4 = Value(dt, dr, "ShipAddrLine4"),
                ShipLine5 = Value(dt, dr, "ShipAddrLine5"),
                ShipCity = Value(dt, dr, "ShipAddrCity"),
                ShipCountry = Value(dt, dr, "ShipAddrCountry"),
                ShipCountrySubDivisionCode = Value(dt, dr, "ShipAddrSubDivisionCode"),
                ShipPostalCode = Value(dt, dr, "ShipAddrPostalCode"),
                ShipNote = Value(dt, dr, "ShipAddrNote"),
                ShipAddrLat = Value(dt, dr, "ShipAddrLat"),
                ShipAddrLong = Value(dt, dr, "ShipAddrLong")
            };
            if (shipAddr.ShipLine1 != null || shipAddr.ShipCity != null || shipAddr.ShipPostalCode != null || shipAddr.ShipCountry != null)
            {
                estimate.ShipAddr.Add(shipAddr);
            }
        }

        /// <summary>
        /// The sales item line of the row, and its discount line when it has one.
        /// </summary>
        private static void ReadLines(OnlineEstimateQBEntry estimate, DataTable dt, DataRow dr)
        {
            // Unit price, quantity and service date alone do not make a line; they are kept only
            // if the test below adds it.
            SalesItemLineDetail detail = new SalesItemLineDetail
            {
                LineUnitPrice = Value(dt, dr, "LineSalesItemUnitPrice"),
                LineQty = Value(dt, dr, "LineSalesItemQty"),
                ServiceDate = Value(dt, dr, "LineSalesItemServiceDate")
            };
            // The item is referred to by name, SKU or both; either one is enough to add the
            // reference.
            if (Value(dt, dr, "LineSalesItemRefName") != null || Value(dt, dr, "SKU") != null)
            {
                detail.ItemRef.Add(new ItemRef { Name = Value(dt, dr, "LineSalesItemRefName"), SKU = Value(dt, dr, "SKU") });
            }
            if (Value(dt, dr, "LineSalesItemClassRef") != null)
            {
                detail.ClassRef.Add(new ClassRef { Name = Value(dt, dr, "LineSalesItemClassRef") });
            }
            if (Value(dt, dr, "LineSalesItemTaxCodeRefValue") != null)
            {
                detail.TaxCodeRef.Add(new TaxCodeRef { Name = Value(dt, dr, "LineSalesItemTaxCodeRefValue") });
            }
            Line line = new Line
            {
                LineDescription = Value(dt, dr, "LineDescription"),
                LineAmount = Value(dt, dr, "LineAmount")
            };
            // A sales line is added when it has an item, an amount or a description; a row with
            // only a quantity, for example, adds no sales line.
            if (detail.ItemRef.Count > 0 || line.LineAmount != null || line.LineDescription != null)
            {
                line.SalesItemLineDetail.Add(detail);
                estimate.Line.Add(line);
            }

            // The discount line does not depend on the sales line: a row can add one, both or
            // neither.
            if (Value(dt, dr, "LineDiscountAmount") != null || Value(dt, dr, "LineDiscountPercent") != null)
            {
                DiscountLineDetail discount = new DiscountLineDetail
                {
                    LineDiscountAmount = Value(dt, dr, "LineDiscountAmount"),
                    PercentBased = Value(dt, dr, "LineDiscountPercentBased"),
                    DiscountPercent = Value(dt, dr, "LineDiscountPercent")
                };
                if (Value(dt, dr, "LineDiscountAccountRefName") != null)
                {
                    discount.DiscountAccountRef.Add(new DiscountAccountRef { Name = Value(dt, dr, "LineDiscountAccountRefName") });
                }
                // The line amount is the discount amount column, so a percent-only discount gives
                // a line with a null amount and DiscountPercent set.
                Line discountLine = new Line { LineAmount = Value(dt, dr, "LineDiscountAmount") };
                discountLine.DiscountLineDetail.Add(discount);
                estimate.Line.Add(discountLine);
            }
        }
    }
}
