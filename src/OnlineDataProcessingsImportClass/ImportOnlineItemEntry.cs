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
    /// Turns spreadsheet rows into items, one per non-empty row. The columns are the item's
    /// fields as the mapping screen names them (Name, Description, Active, FullyQualifiedName,
    /// SKU, Taxable, SalesTaxIncluded, UnitPrice, RatePercent, Type, IncomeAccountRef,
    /// PurchaseDesc, PurchaseTaxIncluded, PurchaseCost, ExpenseAccountRef, AssetAccountRef,
    /// TrackQtyOnHand, QtyOnHand, SalesTaxCodeRef, PurchaseTaxCodeRef, InvStartDate, ReorderPoint,
    /// PrefVendorRef, TaxClassificationRef); the item class converts the values when it sends them.
    /// </summary>
    public class ImportOnlineItemEntry
    {
        #region private declarations
        private static ImportOnlineItemEntry m_ImportOnlineItemEntry;
        #endregion

        public bool isIgnoreAll;
        public bool isQuit;

        #region Constructor
        public ImportOnlineItemEntry()
        {
        }
        #endregion

        public static ImportOnlineItemEntry GetInstance()
        {
            if (m_ImportOnlineItemEntry == null)
            {
                m_ImportOnlineItemEntry = new ImportOnlineItemEntry();
            }
            return m_ImportOnlineItemEntry;
        }

        /// <summary>
        /// The text of a column of the row; null when the column is missing or empty.
        /// </summary>
        private static string Value(DataTable dt, DataRow dr, string column)
        {
            return dt.Columns.Contains(column) && dr[column].ToString() != string.Empty ? dr[column].ToString() : null;
        }

        /// <summary>
        /// Adds a reference by name to the collection when the column has a value.
        /// </summary>
        private static void AddRef<T>(Collection<T> refs, string name, Action<T, string> setName) where T : new()
        {
            if (name != null)
            {
                T reference = new T();
                setName(reference, name);
                refs.Add(reference);
            }
        }

        /// <summary>
        /// Reads the items of the rows. A Name or FullyQualifiedName over 100 characters is asked
        /// about as the other imports do: Cancel skips the row, No stops the import (null), Ignore
        /// cuts it to 100 characters, Abort keeps it and asks no more.
        /// </summary>
        public OnlineItemQBEntryCollection ImportOnlineItemData(DataTable dt, ref string logDirectory)
        {
            OnlineItemQBEntryCollection itemCollection = new OnlineItemQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            int rowcnt = 1;
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow dr in dt.Rows)
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                bw.ReportProgress((rowcnt * 100) / dt.Rows.Count);
                CommonUtilities.GetInstance().ValidateRowCount = rowcnt + " of " + dt.Rows.Count + " records";
                rowcnt++;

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

                ItemClass item = new ItemClass();
                bool skip = false;

                #region Names
                foreach (string column in new[] { "Name", "FullyQualifiedName" })
                {
                    string name = Value(dt, dr, column);
                    if (skip || name == null)
                    {
                        continue;
                    }
                    if (name.Length > 100 && !isIgnoreAll)
                    {
                        DialogResult result = CommonUtilities.ShowMessage("This " + column + " (" + name + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                        if (Convert.ToString(result) == "Cancel")
                        {
                            skip = true;
                            continue;
                        }
                        if (Convert.ToString(result) == "No")
                        {
                            return null;
                        }
                        if (Convert.ToString(result) == "Ignore")
                        {
                            name = name.Substring(0, 100);
                        }
                        if (Convert.ToString(result) == "Abort")
                        {
                            isIgnoreAll = true;
                        }
                    }
                    if (column == "Name")
                    {
                        item.Name = name;
                    }
                    else
                    {
                        item.FullyQualifiedName = name;
                    }
                }
                if (skip)
                {
                    continue;
                }
                // A full name "A:B:C" makes a sub-item of "A:B" at level 2; a sub-item named only
                // by its full name takes the last part as its name.
                if (item.FullyQualifiedName != null && item.FullyQualifiedName.Contains(":"))
                {
                    string[] parts = item.FullyQualifiedName.Split(':');
                    if (item.Name == null)
                    {
                        item.Name = parts[parts.Length - 1].Trim();
                    }
                    AddRef(item.ParentRef, string.Join(":", parts, 0, parts.Length - 1), (r, n) => r.Name = n);
                    item.Level = (parts.Length - 1).ToString();
                }
                if (item.Name == null)
                {
                    item.Name = item.FullyQualifiedName;
                }
                if (item.Name == null)
                {
                    continue;
                }
                #endregion

                #region Values
                item.Description = Value(dt, dr, "Description");
                item.Active = Value(dt, dr, "Active");
                item.SKU = Value(dt, dr, "SKU");
                item.Taxable = Value(dt, dr, "Taxable");
                item.SalesTaxIncluded = Value(dt, dr, "SalesTaxIncluded");
                item.UnitPrice = Value(dt, dr, "UnitPrice");
                item.RatePercent = Value(dt, dr, "RatePercent");
                item.Type = Value(dt, dr, "Type");
                item.PurchaseDesc = Value(dt, dr, "PurchaseDesc");
                item.PurchaseTaxIncluded = Value(dt, dr, "PurchaseTaxIncluded");
                item.PurchaseCost = Value(dt, dr, "PurchaseCost");
                item.TrackQtyOnHand = Value(dt, dr, "TrackQtyOnHand");
                item.QtyOnHand = Value(dt, dr, "QtyOnHand");
                item.InvStartDate = Value(dt, dr, "InvStartDate");
                item.ReorderPoint = Value(dt, dr, "ReorderPoint");
                #endregion

                #region References
                AddRef(item.IncomeAccountRef, Value(dt, dr, "IncomeAccountRef"), (r, n) => r.Name = n);
                AddRef(item.ExpenseAccountRef, Value(dt, dr, "ExpenseAccountRef"), (r, n) => r.Name = n);
                AddRef(item.AssetAccountRef, Value(dt, dr, "AssetAccountRef"), (r, n) => r.Name = n);
                AddRef(item.PrefVendorRef, Value(dt, dr, "PrefVendorRef"), (r, n) => r.Name = n);
                AddRef(item.SalesTaxCodeRef, Value(dt, dr, "SalesTaxCodeRef"), (r, n) => r.Name = n);
                AddRef(item.PurchaseTaxCodeRef, Value(dt, dr, "PurchaseTaxCodeRef"), (r, n) => r.Name = n);
                AddRef(item.TaxClassificationRef, Value(dt, dr, "TaxClassificationRef"), (r, n) => r.Name = n);
                #endregion

                itemCollection.Add(item);
            }
            return itemCollection;
        }
    }
}
