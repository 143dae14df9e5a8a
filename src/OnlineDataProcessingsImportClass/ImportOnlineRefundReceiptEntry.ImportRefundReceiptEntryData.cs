using DataProcessingBlocks;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TransactionImporter;

namespace OnlineDataProcessingsImportClass
{
    public partial class ImportOnlineRefundReceiptEntry
    {
        #region Public Methods 
        public ImportOnlineRefundReceiptQBEntryCollection ImportOnlineRefundReceiptEntryData(DataTable dt, ref String logDirectory)
        {
            ImportOnlineRefundReceiptQBEntryCollection RefundReceiptEntryCollections = new ImportOnlineRefundReceiptQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            int rowcount = 1;

            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow dr in dt.Rows)
            {
                if (bkWorker.CancellationPending == true)
                    return null;
                
                System.Threading.Thread.Sleep(100);
                bkWorker.ReportProgress(rowcount * 100 / dt.Rows.Count);
                DataProcessingBlocks.CommonUtilities.GetInstance().ValidateRowCount = rowcount + " of " + dt.Rows.Count + " records";
                
                rowcount++;

                #region Checking Empty Rows

                try
                {
                    int blankValuecounter = 0;
                    bool blankValueExist = false;
                    for (int colCount = 0; colCount < dt.Columns.Count; colCount++)
                    {
                        blankValueExist = dr.IsNull(dt.Columns[colCount]);
                        if (blankValueExist)
                        {
                            blankValuecounter++;
                            if (blankValuecounter != dt.Columns.Count)
                                blankValueExist = false;
                        }
                    }

                    if (blankValueExist && (blankValuecounter == dt.Columns.Count))
                        continue;
                }
                catch { }

                #endregion

                string errorFields = string.Empty;
                RefundReceipt refundReceipt = new RefundReceipt();

                #region Header Fields
               
                if (dt.Columns.Contains("DocNumber"))
                {
                    // Adding the new transaction
                    refundReceipt = RefundReceiptEntryCollections.FindRefundReceiptNumberEntry(dr["DocNumber"].ToString());

                    if (refundReceipt == null)
                    {
                        refundReceipt = new RefundReceipt();

                        #region Header Fields

                        if (dt.Columns.Contains("DocNumber") && dr["DocNumber"].ToString() != string.Empty)
                        {
                            if (dr["DocNumber"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This DocNumber (" + dr["DocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.DocNumber = dr["DocNumber"].ToString().Substring(0, 21); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.DocNumber = dr["DocNumber"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.DocNumber = dr["DocNumber"].ToString();
                            }
                            else
                                refundReceipt.DocNumber = dr["DocNumber"].ToString();
                        }

                        if (dt.Columns.Contains("TxnDate"))
                        {
                            DateTime result;
                            if (dr["TxnDate"].ToString() != "<None>" || dr["TxnDate"].ToString() != string.Empty)
                            {
                                string txnType = dr["TxnDate"].ToString();
                                if (!DateTime.TryParse(txnType, out result))
                                {
                                    DateTime dt1;
                                    bool flag = false;
                                    try
                                    {
                                        dt1 = DateTime.ParseExact(txnType, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        flag = true;
                                    }
                                    catch
                                    {
                                        dt1 = default(DateTime);
                                        flag = false;
                                    }

                                    if (flag == false)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + txnType + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                refundReceipt.TxnDate = txnType;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                refundReceipt.TxnDate = txnType;
                                            }
                                        }
                                        else
                                            refundReceipt.TxnDate = txnType;
                                    }
                                    else
                                    {
                                        result = dt1;
                                        refundReceipt.TxnDate = dt1.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    result = Convert.ToDateTime(txnType);
                                    refundReceipt.TxnDate = DateTime.Parse(txnType).ToString("yyyy-MM-dd");
                                }
                            }
                        }

                        if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                        {
                            if (dr["PrivateNote"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.PrivateNote = dr["PrivateNote"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.PrivateNote = dr["PrivateNote"].ToString();
                            }
                            else
                                refundReceipt.PrivateNote = dr["PrivateNote"].ToString();
                        }



                        OnlineEntities.CustomField customField1 = new OnlineEntities.CustomField();

                        if (dt.Columns.Contains("CustomFieldName1") && dr["CustomFieldName1"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldName1"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldName1 (" + dr["CustomFieldName1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        customField1.Name = dr["CustomFieldName1"].ToString().Substring(0, 40); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        customField1.Name = dr["CustomFieldName1"].ToString();
                                    }

                                }
                                else
                                    customField1.Name = dr["CustomFieldName1"].ToString();
                            }
                            else
                                customField1.Name = dr["CustomFieldName1"].ToString();
                        }

                        if (dt.Columns.Contains("CustomFieldValue1") && dr["CustomFieldValue1"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldValue1"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldValue1 (" + dr["CustomFieldValue1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        customField1.Value = dr["CustomFieldValue1"].ToString().Substring(0, 40); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        customField1.Value = dr["CustomFieldValue1"].ToString();
                                    }

                                }
                                else
                                    customField1.Value = dr["CustomFieldValue1"].ToString();
                            }
                            else
                                customField1.Value = dr["CustomFieldValue1"].ToString();
                        }

                        if (customField1.Value != null || customField1.Name != null)
                        {

                            refundReceipt.CustomField.Add(customField1);
                        }

                        OnlineEntities.CustomField customField2 = new OnlineEntities.CustomField();

                        if (dt.Columns.Contains("CustomFieldName2") && dr["CustomFieldName2"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldName2"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldName2 (" + dr["CustomFieldName2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        customField2.Name = dr["CustomFieldName2"].ToString().Substring(0, 40); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        customField2.Name = dr["CustomFieldName2"].ToString();
                                    }

                                }
                                else
                                    customField2.Name = dr["CustomFieldName2"].ToString();
                            }
                            else
                                customField2.Name = dr["CustomFieldName2"].ToString();
                        }

                        if (dt.Columns.Contains("CustomFieldValue2") && dr["CustomFieldValue2"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldValue2"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldValue2 (" + dr["CustomFieldValue2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        customField2.Value = dr["CustomFieldValue2"].ToString().Substring(0, 40); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        customField2.Value = dr["CustomFieldValue2"].ToString();
                                    }

                                }
                                else
                                    customField2.Value = dr["CustomFieldValue2"].ToString();
                            }
                            else
                                customField2.Value = dr["CustomFieldValue2"].ToString();
                        }

                        if (customField2.Value != null || customField2.Name != null)
                        {
                            refundReceipt.CustomField.Add(customField2);
                        }

                        OnlineEntities.CustomField customField3 = new OnlineEntities.CustomField();

                        if (dt.Columns.Contains("CustomFieldName3") && dr["CustomFieldName3"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldName3"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldName3 (" + dr["CustomFieldName3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        customField3.Name = dr["CustomFieldName3"].ToString().Substring(0, 40); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        customField3.Name = dr["CustomFieldName3"].ToString();
                                    }

                                }
                                else
                                    customField3.Name = dr["CustomFieldName3"].ToString();
                            }
                            else
                                customField3.Name = dr["CustomFieldName3"].ToString();
                        }
                        if (dt.Columns.Contains("CustomFieldValue3") && dr["CustomFieldValue3"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldValue3"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldValue3 (" + dr["CustomFieldValue3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        customField3.Value = dr["CustomFieldValue3"].ToString().Substring(0, 40); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        customField3.Value = dr["CustomFieldValue3"].ToString();
                                    }

                                }
                                else
                                    customField3.Value = dr["CustomFieldValue3"].ToString();
                            }
                            else
                                customField3.Value = dr["CustomFieldValue3"].ToString();
                        }
                        if (customField3.Value != null || customField3.Name != null)
                        {
                            refundReceipt.CustomField.Add(customField3);
                        }

                        if (dt.Columns.Contains("TxnStatus") && dr["TxnStatus"].ToString() != string.Empty)
                        {
                            if (dr["TxnStatus"].ToString().Length > 2000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnStatus (" + dr["TxnStatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.TxnStatus = dr["TxnStatus"].ToString().Substring(0, 2000);
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.TxnStatus = dr["TxnStatus"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.TxnStatus = dr["TxnStatus"].ToString();
                            }
                            else
                                refundReceipt.TxnStatus = dr["TxnStatus"].ToString();

                        }


                        #endregion

                        #region Line SalesItem
                        OnlineEntities.SalesItemLineDetail salesItemLineDetail = new OnlineEntities.SalesItemLineDetail();
                        OnlineEntities.Line line = new OnlineEntities.Line();
                        OnlineEntities.ItemRef itemRef = new OnlineEntities.ItemRef();
                        OnlineEntities.TaxCodeRef taxCodeRef = new OnlineEntities.TaxCodeRef();

                        if (dt.Columns.Contains("LineDescription") && dr["LineDescription"].ToString() != string.Empty)
                        {
                            if (dr["LineDescription"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        line.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.LineDescription = dr["LineDescription"].ToString();
                                    }

                                }
                                else
                                    line.LineDescription = dr["LineDescription"].ToString();
                            }
                            else
                                line.LineDescription = dr["LineDescription"].ToString();
                        }

                        if (dt.Columns.Contains("LineAmount") && dr["LineAmount"].ToString() != string.Empty)
                        {
                            decimal amount;
                            if (!decimal.TryParse(dr["LineAmount"].ToString(), out amount))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    }

                                }
                                else
                                    line.LineAmount = dr["LineAmount"].ToString();
                            }
                            else
                                line.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));

                        }


                        if (dt.Columns.Contains("LineSalesItemRefName") && dr["LineSalesItemRefName"].ToString() != string.Empty)
                        {
                            if (dr["LineSalesItemRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemRefName (" + dr["LineSalesItemRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        itemRef.Name = dr["LineSalesItemRefName"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemRef.Name = dr["LineSalesItemRefName"].ToString();
                                    }
                                }
                                else
                                    itemRef.Name = dr["LineSalesItemRefName"].ToString();
                            }
                            else
                                itemRef.Name = dr["LineSalesItemRefName"].ToString();
                        }

                        #region SKU Column

                        if (dt.Columns.Contains("SKU") && dr["SKU"].ToString() != string.Empty)
                        {
                            if (dr["SKU"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This SKU (" + dr["SKU"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        itemRef.SKU = dr["SKU"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemRef.SKU = dr["SKU"].ToString();
                                    }

                                }
                                else
                                    itemRef.SKU = dr["SKU"].ToString();
                            }
                            else
                                itemRef.SKU = dr["SKU"].ToString();
                        }
                        #endregion

                        OnlineEntities.ClassRef classRef = new OnlineEntities.ClassRef();

                        if (dt.Columns.Contains("LineSalesItemClassRef") && dr["LineSalesItemClassRef"].ToString() != string.Empty)
                        {
                            if (dr["LineSalesItemClassRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemClassRef (" + dr["LineSalesItemClassRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        classRef.Name = dr["LineSalesItemClassRef"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        classRef.Name = dr["LineSalesItemClassRef"].ToString();
                                    }

                                }
                                else
                                    classRef.Name = dr["LineSalesItemClassRef"].ToString();
                            }
                            else
                                classRef.Name = dr["LineSalesItemClassRef"].ToString();
                        }

                        if (dt.Columns.Contains("LineSalesItemUnitPrice") && dr["LineSalesItemUnitPrice"].ToString() != string.Empty)
                        {
                            if (dr["LineSalesItemUnitPrice"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemUnitPrice (" + dr["LineSalesItemUnitPrice"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString().Substring(0, 40); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                                    }

                                }
                                else
                                    salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                            }
                            else
                                salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                        }

                        if (dt.Columns.Contains("LineSalesItemQty") && dr["LineSalesItemQty"].ToString() != string.Empty)
                        {
                            decimal quantity;
                            if (!decimal.TryParse(dr["LineSalesItemQty"].ToString(), out quantity))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemQty( " + dr["LineSalesItemQty"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                                    }

                                }
                                else
                                    salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                            }
                            else
                                salesItemLineDetail.LineQty = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineSalesItemQty"].ToString()));
                        }

                        if (dt.Columns.Contains("LineSalesItemTaxCodeRefValue") && dr["LineSalesItemTaxCodeRefValue"].ToString() != string.Empty)
                        {
                            if (dr["LineSalesItemTaxCodeRefValue"].ToString().Length > 2000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemTaxCodeRefValue (" + dr["LineSalesItemTaxCodeRefValue"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString().Substring(0, 2000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                                    }

                                }
                                else
                                    taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                            }
                            else
                                taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                        }
                        if (dt.Columns.Contains("LineSalesItemServiceDate"))
                        {
                            DateTime result;
                            if (dr["LineSalesItemServiceDate"].ToString() != "<None>" || dr["LineSalesItemServiceDate"].ToString() != string.Empty)
                            {
                                string txnType = dr["LineSalesItemServiceDate"].ToString();
                                if (!DateTime.TryParse(txnType, out result))
                                {
                                    DateTime dt1;
                                    bool flag = false;
                                    try
                                    {
                                        dt1 = DateTime.ParseExact(txnType, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        flag = true;
                                    }
                                    catch
                                    {
                                        dt1 = default(DateTime);
                                        flag = false;
                                    }

                                    if (flag == false)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemServiceDate (" + txnType + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                salesItemLineDetail.ServiceDate = txnType;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                salesItemLineDetail.ServiceDate = txnType;
                                            }

                                        }
                                        else
                                            salesItemLineDetail.ServiceDate = txnType;
                                    }
                                    else
                                    {
                                        result = dt1;
                                        salesItemLineDetail.ServiceDate = dt1.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    result = Convert.ToDateTime(txnType);
                                    salesItemLineDetail.ServiceDate = DateTime.Parse(txnType).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        if (classRef.Name != null)
                        {
                            salesItemLineDetail.ClassRef.Add(classRef);
                        }

                        if (itemRef.Name != null || itemRef.SKU != null)
                        {
                            salesItemLineDetail.ItemRef.Add(itemRef);
                        }

                        if (taxCodeRef.Name != null)
                        {
                            salesItemLineDetail.TaxCodeRef.Add(taxCodeRef);
                        }

                        if (salesItemLineDetail.ClassRef.Count != 0 || salesItemLineDetail.ItemRef.Count != 0 || salesItemLineDetail.LineQty != null || salesItemLineDetail.LineUnitPrice != null || salesItemLineDetail.TaxCodeRef.Count != 0 || salesItemLineDetail.ServiceDate != null)
                        {
                            line.SalesItemLineDetail.Add(salesItemLineDetail);
                        }

                        #endregion

                        #region Line Discounts

                        OnlineEntities.DiscountLineDetail discountLineDetail = new OnlineEntities.DiscountLineDetail();
                        OnlineEntities.Line discountLine = new OnlineEntities.Line();

                        if (dt.Columns.Contains("LineDiscountAmount") && dr["LineDiscountAmount"].ToString() != string.Empty)
                        {
                            decimal discountAmount;
                            if (!decimal.TryParse(dr["LineDiscountAmount"].ToString(), out discountAmount))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountAmount( " + dr["LineDiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        discountLineDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        discountLineDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                    }

                                }
                                else
                                    discountLineDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                            }
                            else
                                discountLineDetail.LineDiscountAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineDiscountAmount"].ToString()));
                        }

                        if (dt.Columns.Contains("LineDiscountPercentBased"))
                        {
                            if (dr["LineDiscountPercentBased"].ToString() != "<None>" || dr["LineDiscountPercentBased"].ToString() != string.Empty)
                            {
                                int discountBasedcode = 0;
                                if (int.TryParse(dr["LineDiscountPercentBased"].ToString(), out discountBasedcode))
                                    discountLineDetail.PercentBased = Convert.ToInt32(dr["LineDiscountPercentBased"].ToString()) > 0 ? "true" : "false";
                                else
                                {
                                    string discountBased = string.Empty;
                                    if (dr["LineDiscountPercentBased"].ToString().ToLower() == "true")
                                        discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString().ToLower();
                                    else if (dr["LineDiscountPercentBased"].ToString().ToLower() != "false")
                                        discountBased = "LineDiscountPercentBased";
                                    else
                                        discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString().ToLower();

                                    if (discountBased != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountPercentBased(" + dr["LineDiscountPercentBased"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                            }

                                        }
                                        else
                                            discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                    }
                                }
                            }
                        }

                        if (dt.Columns.Contains("LineDiscountPercent") && dr["LineDiscountPercent"].ToString() != string.Empty)
                        {
                            decimal discountPercent;
                            if (!decimal.TryParse(dr["LineDiscountPercent"].ToString(), out discountPercent))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountPercent( " + dr["LineDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        discountLineDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        discountLineDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                    }

                                }
                                else
                                    discountLineDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                            }
                            else
                                discountLineDetail.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineDiscountPercent"].ToString()));
                        }
                        OnlineEntities.DiscountAccountRef discountAccountRef = new OnlineEntities.DiscountAccountRef();
                        if (dt.Columns.Contains("LineDiscountAccountRefName") && dr["LineDiscountAccountRefName"].ToString() != string.Empty)
                        {
                            if (dr["LineDiscountAccountRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountAccountRefName (" + dr["LineDiscountAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        discountAccountRef.Name = dr["LineDiscountAccountRefName"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        discountAccountRef.Name = dr["LineDiscountAccountRefName"].ToString();
                                    }

                                }
                                else
                                    discountAccountRef.Name = dr["LineDiscountAccountRefName"].ToString();
                            }
                            else
                                discountAccountRef.Name = dr["LineDiscountAccountRefName"].ToString();
                        }

                        if (discountAccountRef.Name != null)
                        {
                            discountLineDetail.DiscountAccountRef.Add(discountAccountRef);
                        }

                        if (discountLineDetail.DiscountAccountRef.Count != 0 || discountLineDetail.DiscountPercent != null || discountLineDetail.LineDiscountAmount != null || discountLineDetail.PercentBased != null)
                            discountLine.DiscountLineDetail.Add(discountLineDetail);

                        if (discountLine.DiscountLineDetail.Count > 0 && line.SalesItemLineDetail.Count > 0)
                        {
                            refundReceipt.Line.Add(discountLine);
                            refundReceipt.Line.Add(line);
                        }
                        else if (discountLine.DiscountLineDetail.Count > 0 && line.SalesItemLineDetail.Count == 0)
                            refundReceipt.Line.Add(discountLine);
                        else if (discountLine.DiscountLineDetail.Count == 0 && line.SalesItemLineDetail.Count > 0)
                            refundReceipt.Line.Add(line);
                        else if (line.SalesItemLineDetail.Count == 0)
                            refundReceipt.Line.Add(line);

                        #endregion

                        #region TxnTaxDetail
                        OnlineEntities.TxnTaxDetail txnTaxDetail = new OnlineEntities.TxnTaxDetail();
                        OnlineEntities.TaxLineDetail taxLineDetail = new OnlineEntities.TaxLineDetail();
                        OnlineEntities.TxnTaxCodeRef txnTaxCodeRef = new OnlineEntities.TxnTaxCodeRef();
                        OnlineEntities.TaxLine taxLine = new OnlineEntities.TaxLine();
                        if (dt.Columns.Contains("TxnTaxCodeRefName") && dr["TxnTaxCodeRefName"].ToString() != string.Empty)
                        {
                            if (dr["TxnTaxCodeRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnTaxCodeRefName (" + dr["TxnTaxCodeRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        txnTaxCodeRef.Name = dr["TxnTaxCodeRefName"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        txnTaxCodeRef.Name = dr["TxnTaxCodeRefName"].ToString();
                                    }

                                }
                                else
                                    txnTaxCodeRef.Name = dr["TxnTaxCodeRefName"].ToString();
                            }
                            else
                                txnTaxCodeRef.Name = dr["TxnTaxCodeRefName"].ToString();
                        }

                        if (dt.Columns.Contains("TotalTax") && dr["TotalTax"].ToString() != string.Empty)
                        {
                            decimal totalTax;
                            if (!decimal.TryParse(dr["TotalTax"].ToString(), out totalTax))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TotalTax( " + dr["TotalTax"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        txnTaxDetail.TotalTax = dr["TotalTax"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        txnTaxDetail.TotalTax = dr["TotalTax"].ToString();
                                    }
                                    else
                                        txnTaxDetail.TotalTax = dr["TotalTax"].ToString();
                                }
                                else
                                    txnTaxDetail.TotalTax = dr["TotalTax"].ToString();
                            }
                            else
                                txnTaxDetail.TotalTax = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TotalTax"].ToString()));
                        }

                        if (dt.Columns.Contains("TaxLineAmount") && dr["TaxLineAmount"].ToString() != string.Empty)
                        {
                            decimal taxLineAmount;
                            if (!decimal.TryParse(dr["TaxLineAmount"].ToString(), out taxLineAmount))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TaxLineAmount( " + dr["TaxLineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        taxLine.Amount = dr["TaxLineAmount"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        taxLine.Amount = dr["TaxLineAmount"].ToString();
                                    }
                                }
                                else
                                    taxLine.Amount = dr["TaxLineAmount"].ToString();
                            }
                            else
                                taxLine.Amount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TaxLineAmount"].ToString()));
                        }

                        if (dt.Columns.Contains("TaxPercentBased"))
                        {
                            if (dr["TaxPercentBased"].ToString() != "<None>" || dr["TaxPercentBased"].ToString() != string.Empty)
                            {
                                int taxpercentagecode = 0;

                                if (int.TryParse(dr["TaxPercentBased"].ToString(), out taxpercentagecode))
                                    taxLineDetail.PercentBased = Convert.ToInt32(dr["TaxPercentBased"].ToString()) > 0 ? "true" : "false";
                                else
                                {
                                    string taxpercentagestate = string.Empty;
                                    if (dr["TaxPercentBased"].ToString().ToLower() == "true")
                                        taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString().ToLower();
                                    else if (dr["TaxPercentBased"].ToString().ToLower() != "false")
                                        taxpercentagestate = "TaxPercentBased";
                                    else
                                        taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString().ToLower();

                                    if (taxpercentagestate != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TaxPercentBased(" + dr["TaxPercentBased"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString();
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString();
                                            }
                                        }
                                        else
                                            taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString();
                                    }
                                }
                            }
                        }

                        if (dt.Columns.Contains("TaxPercent") && dr["TaxPercent"].ToString() != string.Empty)
                        {
                            decimal taxPercent;
                            if (!decimal.TryParse(dr["TaxPercent"].ToString(), out taxPercent))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TaxPercent( " + dr["TaxPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        taxLineDetail.TaxPercent = dr["TaxPercent"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        taxLineDetail.TaxPercent = dr["TaxPercent"].ToString();
                                    }
                                }
                                else
                                    taxLineDetail.TaxPercent = dr["TaxPercent"].ToString();
                            }
                            else
                                taxLineDetail.TaxPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TaxPercent"].ToString()));
                        }

                        if (taxLineDetail.NetAmountTaxable != null || taxLineDetail.PercentBased != null || taxLineDetail.TaxPercent != null || taxLineDetail.TaxRateRef.Count > 0)
                        {
                            taxLine.TaxLineDetail.Add(taxLineDetail);
                        }
                        if (txnTaxCodeRef.Name != null)
                        {
                            txnTaxDetail.TxnTaxCodeRef.Add(txnTaxCodeRef);
                        }
                        if (taxLine.Amount != null || taxLine.TaxLineDetail.Count != 0)
                        {
                            txnTaxDetail.TaxLine.Add(taxLine);

                        }
                        if (txnTaxDetail.TaxLine.Count > 0 || txnTaxCodeRef.Name != null)
                            refundReceipt.TxnTaxDetail.Add(txnTaxDetail);

                        #endregion
                        #region Line Shipping

                        OnlineEntities.SalesItemLineDetail shippingLineDetail = new OnlineEntities.SalesItemLineDetail();
                        OnlineEntities.Line shippingLine = new OnlineEntities.Line();
                        OnlineEntities.ItemRef shippingRef = new OnlineEntities.ItemRef();
                        OnlineEntities.TaxCodeRef shippingTaxCode = new OnlineEntities.TaxCodeRef();

                        if (dt.Columns.Contains("Shipping"))
                        {
                            if (dr["Shipping"].ToString() != string.Empty)
                            {
                                decimal Shipping;
                                if (!decimal.TryParse(dr["Shipping"].ToString(), out Shipping))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This Shipping( " + dr["Shipping"].ToString() + " ) is not valid for quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            shippingLine.LineAmount = dr["Shipping"].ToString();
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            shippingLine.LineAmount = dr["Shipping"].ToString();
                                        }

                                    }
                                    else
                                        shippingLine.LineAmount = dr["Shipping"].ToString();
                                }
                                else
                                    shippingLine.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Shipping"].ToString()));
                            }

                            shippingRef.Name = "SHIPPING_ITEM_ID";
                        }

                        if (dt.Columns.Contains("ShippingTaxCode") && dr["ShippingTaxCode"].ToString() != string.Empty)
                        {
                            if (dr["ShippingTaxCode"].ToString().Length > 2000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShippingTaxCode (" + dr["ShippingTaxCode"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shippingTaxCode.Name = dr["ShippingTaxCode"].ToString().Substring(0, 2000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                                    }

                                }
                                else
                                    shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                            }
                            else
                                shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                        }

                        if (shippingRef.Name != null)
                        {
                            shippingLineDetail.ItemRef.Add(shippingRef);
                        }

                        if (shippingTaxCode.Name != null)
                        {
                            shippingLineDetail.TaxCodeRef.Add(shippingTaxCode);
                        }

                        if (shippingLineDetail.ItemRef.Count != 0 || shippingLineDetail.TaxCodeRef.Count != 0)
                        {
                            shippingLine.SalesItemLineDetail.Add(shippingLineDetail);
                        }

                        if (shippingLine.SalesItemLineDetail.Count != 0)
                            refundReceipt.Line.Add(shippingLine);

                        #endregion

                        #region CutomerRef

                        OnlineEntities.CustomerRef customerRef = new OnlineEntities.CustomerRef();

                        if (dt.Columns.Contains("CustomerFullyQualifiedName") && dr["CustomerFullyQualifiedName"].ToString() != string.Empty)
                        {
                            if (dr["CustomerFullyQualifiedName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomerFullyQualifiedName (" + dr["CustomerFullyQualifiedName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        customerRef.Name = dr["CustomerFullyQualifiedName"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        customerRef.Name = dr["CustomerFullyQualifiedName"].ToString();
                                    }

                                }
                                else
                                    customerRef.Name = dr["CustomerFullyQualifiedName"].ToString();
                            }
                            else
                                customerRef.Name = dr["CustomerFullyQualifiedName"].ToString();
                        }

                        if (customerRef.Name != null)
                        {
                            refundReceipt.CustomerRef.Add(customerRef);
                        }

                        if (dt.Columns.Contains("CustomerMemo") && dr["CustomerMemo"].ToString() != string.Empty)
                        {
                            if (dr["CustomerMemo"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomerMemo (" + dr["CustomerMemo"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.CustomerMemo = dr["CustomerMemo"].ToString().Substring(0, 1000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.CustomerMemo = dr["CustomerMemo"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.CustomerMemo = dr["CustomerMemo"].ToString();
                            }
                            else
                                refundReceipt.CustomerMemo = dr["CustomerMemo"].ToString();
                        }

                        #endregion

                        #region BillAddress
                        OnlineEntities.BillAddr billAboutNew = new OnlineEntities.BillAddr();

                        if (dt.Columns.Contains("BillAddrLine1") && dr["BillAddrLine1"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrLine1"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine1 (" + dr["BillAddrLine1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillLine1 = dr["BillAddrLine1"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillLine1 = dr["BillAddrLine1"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillLine1 = dr["BillAddrLine1"].ToString();
                            }
                            else
                                billAboutNew.BillLine1 = dr["BillAddrLine1"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrLine2") && dr["BillAddrLine2"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrLine2"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine2 (" + dr["BillAddrLine2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillLine2 = dr["BillAddrLine2"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillLine2 = dr["BillAddrLine2"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillLine2 = dr["BillAddrLine2"].ToString();
                            }
                            else
                                billAboutNew.BillLine2 = dr["BillAddrLine2"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrLine3") && dr["BillAddrLine3"].ToString() != string.Empty)
                        {

                            if (dr["BillAddrLine3"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine3 (" + dr["BillAddrLine3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillLine3 = dr["BillAddrLine3"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillLine3 = dr["BillAddrLine3"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillLine3 = dr["BillAddrLine3"].ToString();
                            }
                            else
                                billAboutNew.BillLine3 = dr["BillAddrLine3"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrCity") && dr["BillAddrCity"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrCity"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrCity (" + dr["BillAddrCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillCity = dr["BillAddrCity"].ToString().Substring(0, 255); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillCity = dr["BillAddrCity"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillCity = dr["BillAddrCity"].ToString();
                            }
                            else
                                billAboutNew.BillCity = dr["BillAddrCity"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrCountry") && dr["BillAddrCountry"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrCountry"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrCountry (" + dr["BillAddrCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillCountry = dr["BillAddrCountry"].ToString().Substring(0, 255); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillCountry = dr["BillAddrCountry"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillCountry = dr["BillAddrCountry"].ToString();
                            }
                            else
                                billAboutNew.BillCountry = dr["BillAddrCountry"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrSubDivisionCode") && dr["BillAddrSubDivisionCode"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrSubDivisionCode"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrSubDivisionCode (" + dr["BillAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillCountrySubDivisionCode = dr["BillAddrSubDivisionCode"].ToString().Substring(0, 255); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillCountrySubDivisionCode = dr["BillAddrSubDivisionCode"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillCountrySubDivisionCode = dr["BillAddrSubDivisionCode"].ToString();
                            }
                            else
                                billAboutNew.BillCountrySubDivisionCode = dr["BillAddrSubDivisionCode"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrPostalCode") && dr["BillAddrPostalCode"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrPostalCode"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrPostalCode (" + dr["BillAddrPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillPostalCode = dr["BillAddrPostalCode"].ToString().Substring(0, 31); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillPostalCode = dr["BillAddrPostalCode"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillPostalCode = dr["BillAddrPostalCode"].ToString();
                            }
                            else
                                billAboutNew.BillPostalCode = dr["BillAddrPostalCode"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrNote") && dr["BillAddrNote"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrNote"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrNote (" + dr["BillAddrNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillNote = dr["BillAddrNote"].ToString().Substring(0, 1000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillNote = dr["BillAddrNote"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillNote = dr["BillAddrNote"].ToString();
                            }
                            else
                                billAboutNew.BillNote = dr["BillAddrNote"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrLine4") && dr["BillAddrLine4"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrLine4"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine4 (" + dr["BillAddrLine4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillLine4 = dr["BillAddrLine4"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillLine4 = dr["BillAddrLine4"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillLine4 = dr["BillAddrLine4"].ToString();
                            }
                            else
                                billAboutNew.BillLine4 = dr["BillAddrLine4"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrLine5") && dr["BillAddrLine5"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrLine5"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine5 (" + dr["BillAddrLine5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillLine5 = dr["BillAddrLine5"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillLine5 = dr["BillAddrLine5"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillLine5 = dr["BillAddrLine5"].ToString();
                            }
                            else
                                billAboutNew.BillLine5 = dr["BillAddrLine5"].ToString();

                        }

                        if (dt.Columns.Contains("BillAddrLat") && dr["BillAddrLat"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrLat"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLat (" + dr["BillAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillAddrLat = dr["BillAddrLat"].ToString().Substring(0, 1000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillAddrLat = dr["BillAddrLat"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillAddrLat = dr["BillAddrLat"].ToString();
                            }
                            else
                                billAboutNew.BillAddrLat = dr["BillAddrLat"].ToString();
                        }

                        if (dt.Columns.Contains("BillAddrLong") && dr["BillAddrLong"].ToString() != string.Empty)
                        {
                            if (dr["BillAddrLong"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLong (" + dr["BillAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        billAboutNew.BillAddrLong =dr["BillAddrLong"].ToString().Substring(0, 1000);
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAboutNew.BillAddrLong = dr["BillAddrLong"].ToString();
                                    }

                                }
                                else
                                    billAboutNew.BillAddrLong =dr["BillAddrLong"].ToString();
                            }
                            else
                                billAboutNew.BillAddrLong = dr["BillAddrLong"].ToString();
                        }

                        if (billAboutNew.BillLine1 != null || billAboutNew.BillLine2 != null || billAboutNew.BillLine3 != null || billAboutNew.BillLine4 != null || billAboutNew.BillLine5 != null || billAboutNew.BillCity != null || billAboutNew.BillCountry != null || billAboutNew.BillCountrySubDivisionCode != null || billAboutNew.BillNote != null || billAboutNew.BillAddrLat != null || billAboutNew.BillAddrLong != null || billAboutNew.BillPostalCode != null)
                            refundReceipt.BillAddr.Add(billAboutNew);


                        #endregion

                        #region ShipAddress
                        OnlineEntities.ShipAddr shipAboutNew = new OnlineEntities.ShipAddr();

                        if (dt.Columns.Contains("ShipAddrLine1") && dr["ShipAddrLine1"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrLine1"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine1 (" + dr["ShipAddrLine1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipLine1 = dr["ShipAddrLine1"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipLine1 = dr["ShipAddrLine1"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipLine1 = dr["ShipAddrLine1"].ToString();
                            }
                            else
                                shipAboutNew.ShipLine1 = dr["ShipAddrLine1"].ToString();
                        }

                        if (dt.Columns.Contains("ShipAddrLine2") && dr["ShipAddrLine2"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrLine2"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine2 (" + dr["ShipAddrLine2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipLine2 = dr["ShipAddrLine2"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipLine2 = dr["ShipAddrLine2"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipLine2 = dr["ShipAddrLine2"].ToString();
                            }
                            else
                                shipAboutNew.ShipLine2 = dr["ShipAddrLine2"].ToString();
                        }
                        if (dt.Columns.Contains("ShipAddrLine3") && dr["ShipAddrLine3"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrLine3"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine3 (" + dr["ShipAddrLine3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipLine3 =dr["ShipAddrLine3"].ToString().Substring(0, 500);
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipLine3 = dr["ShipAddrLine3"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipLine3 = dr["ShipAddrLine3"].ToString();
                            }
                            else
                                shipAboutNew.ShipLine3 = dr["ShipAddrLine3"].ToString();
                        }

                        if (dt.Columns.Contains("ShipAddrCity") && dr["ShipAddrCity"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrCity"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrCity (" + dr["ShipAddrCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipCity = dr["ShipAddrCity"].ToString().Substring(0, 255); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipCity = dr["ShipAddrCity"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipCity = dr["ShipAddrCity"].ToString();
                            }
                            else
                                shipAboutNew.ShipCity = dr["ShipAddrCity"].ToString();
                        }

                        if (dt.Columns.Contains("ShipAddrCountry") && dr["ShipAddrCountry"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrCountry"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrCountry (" + dr["ShipAddrCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipCountry = dr["ShipAddrCountry"].ToString().Substring(0, 255); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipCountry = dr["ShipAddrCountry"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipCountry = dr["ShipAddrCountry"].ToString();
                            }
                            else
                                shipAboutNew.ShipCountry = dr["ShipAddrCountry"].ToString();
                        }

                        if (dt.Columns.Contains("ShipAddrSubDivisionCode") && dr["ShipAddrSubDivisionCode"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrSubDivisionCode"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrSubDivisionCode (" + dr["ShipAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipCountrySubDivisionCode = dr["ShipAddrSubDivisionCode"].ToString().Substring(0, 255); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipCountrySubDivisionCode = dr["ShipAddrSubDivisionCode"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipCountrySubDivisionCode = dr["ShipAddrSubDivisionCode"].ToString();
                            }
                            else
                                shipAboutNew.ShipCountrySubDivisionCode = dr["ShipAddrSubDivisionCode"].ToString();
                        }

                        if (dt.Columns.Contains("ShipAddrPostalCode") && dr["ShipAddrPostalCode"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrPostalCode"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrPostalCode (" + dr["ShipAddrPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipPostalCode = dr["ShipAddrPostalCode"].ToString().Substring(0, 31); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipPostalCode = dr["ShipAddrPostalCode"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipPostalCode = dr["ShipAddrPostalCode"].ToString();
                            }
                            else
                                shipAboutNew.ShipPostalCode = dr["ShipAddrPostalCode"].ToString();
                        }

                        if (dt.Columns.Contains("ShipAddrNote") && dr["ShipAddrNote"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrNote"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrNote (" + dr["ShipAddrNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipNote = dr["ShipAddrNote"].ToString().Substring(0, 1000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipNote = dr["ShipAddrNote"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipNote = dr["ShipAddrNote"].ToString();
                            }
                            else
                                shipAboutNew.ShipNote = dr["ShipAddrNote"].ToString();
                        }

                        if (dt.Columns.Contains("ShipAddrLine4") && dr["ShipAddrLine4"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrLine4"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine4 (" + dr["ShipAddrLine4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipLine4 = dr["ShipAddrLine4"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipLine4 = dr["ShipAddrLine4"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipLine4 = dr["ShipAddrLine4"].ToString();
                            }
                            else
                                shipAboutNew.ShipLine4 = dr["ShipAddrLine4"].ToString();
                        }

                        if (dt.Columns.Contains("ShipAddrLine5") && dr["ShipAddrLine5"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrLine5"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine5 (" + dr["ShipAddrLine5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipLine5 = dr["ShipAddrLine5"].ToString().Substring(0, 500); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipLine5 = dr["ShipAddrLine5"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipLine5 = dr["ShipAddrLine5"].ToString();
                            }
                            else
                                shipAboutNew.ShipLine5 = dr["ShipAddrLine5"].ToString();
                        }
                        if (dt.Columns.Contains("ShipAddrLat") && dr["ShipAddrLat"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrLat"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLat (" + dr["ShipAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipAddrLat = dr["ShipAddrLat"].ToString().Substring(0, 1000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipAddrLat = dr["ShipAddrLat"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipAddrLat = dr["ShipAddrLat"].ToString();
                            }
                            else
                                shipAboutNew.ShipAddrLat = dr["ShipAddrLat"].ToString();
                        }
                        if (dt.Columns.Contains("ShipAddrLong") && dr["ShipAddrLong"].ToString() != string.Empty)
                        {
                            if (dr["ShipAddrLong"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLong (" + dr["ShipAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shipAboutNew.ShipAddrLong = dr["ShipAddrLong"].ToString().Substring(0, 1000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shipAboutNew.ShipAddrLong = dr["ShipAddrLong"].ToString();
                                    }

                                }
                                else
                                    shipAboutNew.ShipAddrLong = dr["ShipAddrLong"].ToString();
                            }
                            else
                                shipAboutNew.ShipAddrLong = dr["ShipAddrLong"].ToString();
                        }
                        if (shipAboutNew.ShipLine1 != null || shipAboutNew.ShipLine2 != null || shipAboutNew.ShipLine3 != null || shipAboutNew.ShipLine4 != null || shipAboutNew.ShipLine5 != null || shipAboutNew.ShipCity != null || shipAboutNew.ShipCountry != null || shipAboutNew.ShipCountrySubDivisionCode != null || shipAboutNew.ShipNote != null || shipAboutNew.ShipAddrLat != null || shipAboutNew.ShipAddrLong != null || shipAboutNew.ShipPostalCode != null)
                            refundReceipt.ShipAddr.Add(shipAboutNew);

                        #endregion

                        #region Optional Field

                        OnlineEntities.ClassRef ClassRef1 = new OnlineEntities.ClassRef();
                        if (dt.Columns.Contains("ClassRef") && dr["ClassRef"].ToString() != string.Empty)
                        {
                            if (dr["ClassRef"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ClassRef (" + dr["ClassRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        ClassRef1.Name = dr["ClassRef"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ClassRef1.Name = dr["ClassRef"].ToString();
                                    }

                                }
                                else
                                    ClassRef1.Name = dr["ClassRef"].ToString();
                            }
                            else
                                ClassRef1.Name = dr["ClassRef"].ToString();
                        }

                        if (ClassRef1.Name != null)
                        {
                            refundReceipt.ClassRef.Add(ClassRef1);
                        }

                        OnlineEntities.ShipMethodRef ShipMethodRef1 = new OnlineEntities.ShipMethodRef();

                        if (dt.Columns.Contains("ShipMethodRef") && dr["ShipMethodRef"].ToString() != string.Empty)
                        {
                            if (dr["ShipMethodRef"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipMethodRef (" + dr["ShipMethodRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        ShipMethodRef1.Name = dr["ShipMethodRef"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ShipMethodRef1.Name = dr["ShipMethodRef"].ToString();
                                    }

                                }
                                else
                                    ShipMethodRef1.Name = dr["ShipMethodRef"].ToString();
                            }
                            else
                                ShipMethodRef1.Name = dr["ShipMethodRef"].ToString();
                        }

                        if (ShipMethodRef1.Name != null)
                        {
                            refundReceipt.ShipMethodRef.Add(ShipMethodRef1);
                        }

                        if (dt.Columns.Contains("ShipDate"))
                        {
                            DateTime result;
                            if (dr["ShipDate"].ToString() != "<None>" || dr["ShipDate"].ToString() != string.Empty)
                            {
                                string txnType = dr["ShipDate"].ToString();
                                if (!DateTime.TryParse(txnType, out result))
                                {
                                    DateTime dt1;
                                    bool flag = false;
                                    try
                                    {
                                        dt1 = DateTime.ParseExact(txnType, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        flag = true;
                                    }
                                    catch
                                    {
                                        dt1 = default(DateTime);
                                        flag = false;
                                    }

                                    if (flag == false)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipDate (" + txnType + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                refundReceipt.ShipDate = txnType;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                refundReceipt.ShipDate = txnType;
                                            }
                                        }
                                        else
                                            refundReceipt.ShipDate = txnType;
                                    }
                                    else
                                    {
                                        result = dt1;
                                        refundReceipt.ShipDate = dt1.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    result = Convert.ToDateTime(txnType);
                                    refundReceipt.ShipDate = DateTime.Parse(txnType).ToString("yyyy-MM-dd");
                                }
                            }
                        }

                        if (dt.Columns.Contains("TrackingNum") && dr["TrackingNum"].ToString() != string.Empty)
                        {
                            if (dr["TrackingNum"].ToString().Length > 30)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This Tracking Number (" + dr["TrackingNum"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.TrackingNum = dr["TrackingNum"].ToString().Substring(0, 30); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.TrackingNum = dr["TrackingNum"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.TrackingNum = dr["TrackingNum"].ToString();
                            }
                            else
                                refundReceipt.TrackingNum = dr["TrackingNum"].ToString();
                        }

                        if (dt.Columns.Contains("PrintStatus") && dr["PrintStatus"].ToString() != string.Empty)
                        {
                            if (dr["PrintStatus"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrintStatus (" + dr["PrintStatus"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.PrintStatus = dr["PrintStatus"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.PrintStatus = dr["PrintStatus"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.PrintStatus = dr["PrintStatus"].ToString();
                            }
                            else
                                refundReceipt.PrintStatus = dr["PrintStatus"].ToString();
                        }

                        if (dt.Columns.Contains("EmailStatus") && dr["EmailStatus"].ToString() != string.Empty)
                        {
                            if (dr["EmailStatus"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This EmailStatus (" + dr["EmailStatus"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.EmailStatus = dr["EmailStatus"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.EmailStatus = dr["EmailStatus"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.EmailStatus = dr["EmailStatus"].ToString();
                            }
                            else
                                refundReceipt.EmailStatus = dr["EmailStatus"].ToString();
                        }

                        if (dt.Columns.Contains("BillEmail") && dr["BillEmail"].ToString() != string.Empty)
                        {
                            if (dr["BillEmail"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillEmail (" + dr["BillEmail"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.BillEmail = dr["BillEmail"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.BillEmail = dr["BillEmail"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.BillEmail = dr["BillEmail"].ToString();
                            }
                            else
                                refundReceipt.BillEmail = dr["BillEmail"].ToString();
                        }

                        if (dt.Columns.Contains("PaymentRefNumber") && dr["PaymentRefNumber"].ToString() != string.Empty)
                        {
                            if (dr["PaymentRefNumber"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This PaymentRefNumber (" + dr["PaymentRefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.PaymentRefNumber = dr["PaymentRefNumber"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.PaymentRefNumber = dr["PaymentRefNumber"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.PaymentRefNumber = dr["PaymentRefNumber"].ToString();
                            }
                            else
                                refundReceipt.PaymentRefNumber = dr["PaymentRefNumber"].ToString();
                        }

                        OnlineEntities.PaymentMethodRef PaymentMethodRef1 = new OnlineEntities.PaymentMethodRef();
                        if (dt.Columns.Contains("PaymentMethodRef") && dr["PaymentMethodRef"].ToString() != string.Empty)
                        {
                            if (dr["PaymentMethodRef"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This PaymentMethodRef (" + dr["PaymentMethodRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        PaymentMethodRef1.Name = dr["PaymentMethodRef"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        PaymentMethodRef1.Name = dr["PaymentMethodRef"].ToString();
                                    }

                                }
                                else
                                    PaymentMethodRef1.Name = dr["PaymentMethodRef"].ToString();
                            }
                            else
                                PaymentMethodRef1.Name = dr["PaymentMethodRef"].ToString();
                        }

                        if (PaymentMethodRef1.Name != null)
                        {
                            refundReceipt.PaymentMethodRef.Add(PaymentMethodRef1);
                        }

                        OnlineEntities.DepositToAccountRef DepositToAccountRef1 = new OnlineEntities.DepositToAccountRef();

                        if (dt.Columns.Contains("DepositToAccountRef") && dr["DepositToAccountRef"].ToString() != string.Empty)
                        {
                            if (dr["DepositToAccountRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This DepositToAccountRef (" + dr["DepositToAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        DepositToAccountRef1.Name = dr["DepositToAccountRef"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        DepositToAccountRef1.Name = dr["DepositToAccountRef"].ToString();
                                    }

                                }
                                else
                                    DepositToAccountRef1.Name = dr["DepositToAccountRef"].ToString();
                            }
                            else
                                DepositToAccountRef1.Name = dr["DepositToAccountRef"].ToString();
                        }
                        if (DepositToAccountRef1.Name != null)
                        {
                            refundReceipt.DepositToAccountRef.Add(DepositToAccountRef1);
                        }

                        if (dt.Columns.Contains("ApplyTaxAfterDiscount"))
                        {
                            if (dr["ApplyTaxAfterDiscount"].ToString() != "<None>" || dr["ApplyTaxAfterDiscount"].ToString() != string.Empty)
                            {
                                int applyTaxAfterDiscountCode = 0;

                                if (int.TryParse(dr["ApplyTaxAfterDiscount"].ToString(), out applyTaxAfterDiscountCode))
                                    refundReceipt.ApplyTaxAfterDiscount = Convert.ToInt32(dr["ApplyTaxAfterDiscount"].ToString()) > 0 ? "true" : "false";
                                else
                                {
                                    string applyTaxAfterDiscountString = string.Empty;
                                    if (dr["ApplyTaxAfterDiscount"].ToString().ToLower() == "true")
                                        refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString().ToLower();
                                    else if (dr["ApplyTaxAfterDiscount"].ToString().ToLower() != "false")
                                        applyTaxAfterDiscountString = "ApplyTaxAfterDiscount";
                                    else
                                        refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString().ToLower();

                                    if (applyTaxAfterDiscountString != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ApplyTaxAfterDiscount(" + dr["ApplyTaxAfterDiscount"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString();
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString();
                                            }
                                        }
                                        else
                                            refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString();
                                    }

                                }
                            }
                        }



                        OnlineEntities.CurrencyRef CurrencyRef1 = new OnlineEntities.CurrencyRef();
                        if (dt.Columns.Contains("CurrencyRef") && dr["CurrencyRef"].ToString() != string.Empty)
                        {
                            if (dr["CurrencyRef"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CurrencyRef (" + dr["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        CurrencyRef1.Name = dr["CurrencyRef"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CurrencyRef1.Name = dr["CurrencyRef"].ToString();
                                    }

                                }
                                else
                                    CurrencyRef1.Name = dr["CurrencyRef"].ToString();
                            }
                            else
                                CurrencyRef1.Name = dr["CurrencyRef"].ToString();
                        }

                        if (CurrencyRef1.Name != null)
                        {
                            refundReceipt.CurrencyRef.Add(CurrencyRef1);
                        }

                        if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                        {
                            decimal exchange;
                            if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out exchange))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ExchangeRate( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.ExchangeRate = dr["ExchangeRate"].ToString();
                            }
                            else
                                refundReceipt.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExchangeRate"].ToString()));

                        }

                        if (dt.Columns.Contains("GlobalTaxCalculation") && dr["GlobalTaxCalculation"].ToString() != string.Empty)
                        {
                            if (dr["GlobalTaxCalculation"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This GlobalTaxCalculation (" + dr["GlobalTaxCalculation"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        refundReceipt.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString().Substring(0, 20); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        refundReceipt.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                                    }

                                }
                                else
                                    refundReceipt.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                            }
                            else
                                refundReceipt.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();


                        }

                        #endregion

                        RefundReceiptEntryCollections.Add(refundReceipt);


                    }
                    else
                    {
                        // Adding new line or shipping for existing transaction

                        #region Line SalesItem

                        OnlineEntities.SalesItemLineDetail salesItemLineDetail = new OnlineEntities.SalesItemLineDetail();
                        OnlineEntities.Line line = new OnlineEntities.Line();
                        OnlineEntities.ItemRef itemRef = new OnlineEntities.ItemRef();
                        OnlineEntities.TaxCodeRef taxCodeRef = new OnlineEntities.TaxCodeRef();

                        if (dt.Columns.Contains("LineDescription") && dr["LineDescription"].ToString() != string.Empty)
                        {
                            if (dr["LineDescription"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        line.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.LineDescription = dr["LineDescription"].ToString();
                                    }

                                }
                                else
                                    line.LineDescription = dr["LineDescription"].ToString();
                            }
                            else
                                line.LineDescription = dr["LineDescription"].ToString();
                        }

                        if (dt.Columns.Contains("LineAmount") && dr["LineAmount"].ToString() != string.Empty)
                        {
                            decimal amount;
                            if (!decimal.TryParse(dr["LineAmount"].ToString(), out amount))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    }

                                }
                                else
                                    line.LineAmount = dr["LineAmount"].ToString();
                            }
                            else
                                line.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));

                        }


                        if (dt.Columns.Contains("LineSalesItemRefName") && dr["LineSalesItemRefName"].ToString() != string.Empty)
                        {
                            if (dr["LineSalesItemRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemRefName (" + dr["LineSalesItemRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        itemRef.Name = dr["LineSalesItemRefName"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemRef.Name = dr["LineSalesItemRefName"].ToString();
                                    }
                                }
                                else
                                    itemRef.Name = dr["LineSalesItemRefName"].ToString();
                            }
                            else
                                itemRef.Name = dr["LineSalesItemRefName"].ToString();
                        }

                        #region SKU Column

                        if (dt.Columns.Contains("SKU") && dr["SKU"].ToString() != string.Empty)
                        {
                            if (dr["SKU"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This SKU (" + dr["SKU"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        itemRef.SKU = dr["SKU"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemRef.SKU = dr["SKU"].ToString();
                                    }
                                }
                                else
                                    itemRef.SKU = dr["SKU"].ToString();
                            }
                            else
                                itemRef.SKU = dr["SKU"].ToString();
                        }
                        #endregion

                        OnlineEntities.ClassRef classRef = new OnlineEntities.ClassRef();

                        if (dt.Columns.Contains("LineSalesItemClassRef") && dr["LineSalesItemClassRef"].ToString() != string.Empty)
                        {
                            if (dr["LineSalesItemClassRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemClassRef (" + dr["LineSalesItemClassRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        classRef.Name = dr["LineSalesItemClassRef"].ToString().Substring(0, 100); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        classRef.Name = dr["LineSalesItemClassRef"].ToString();
                                    }

                                }
                                else
                                    classRef.Name = dr["LineSalesItemClassRef"].ToString();
                            }
                            else
                                classRef.Name = dr["LineSalesItemClassRef"].ToString();
                        }

                        if (dt.Columns.Contains("LineSalesItemUnitPrice") && dr["LineSalesItemUnitPrice"].ToString() != string.Empty)
                        {
                            if (dr["LineSalesItemUnitPrice"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemUnitPrice (" + dr["LineSalesItemUnitPrice"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString().Substring(0, 40); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                                    }

                                }
                                else
                                    salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                            }
                            else
                                salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                        }

                        if (dt.Columns.Contains("LineSalesItemQty") && dr["LineSalesItemQty"].ToString() != string.Empty)
                        {
                            decimal quantity;
                            if (!decimal.TryParse(dr["LineSalesItemQty"].ToString(), out quantity))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemQty( " + dr["LineSalesItemQty"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                                    }

                                }
                                else
                                    salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                            }
                            else
                                salesItemLineDetail.LineQty = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineSalesItemQty"].ToString()));
                        }

                        if (dt.Columns.Contains("LineSalesItemTaxCodeRefValue") && dr["LineSalesItemTaxCodeRefValue"].ToString() != string.Empty)
                        {
                            if (dr["LineSalesItemTaxCodeRefValue"].ToString().Length > 2000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemTaxCodeRefValue (" + dr["LineSalesItemTaxCodeRefValue"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString().Substring(0, 2000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                                    }

                                }
                                else
                                    taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                            }
                            else
                                taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                        }
                        if (dt.Columns.Contains("LineSalesItemServiceDate"))
                        {
                            DateTime result;
                            if (dr["LineSalesItemServiceDate"].ToString() != "<None>" || dr["LineSalesItemServiceDate"].ToString() != string.Empty)
                            {
                                string txnType = dr["LineSalesItemServiceDate"].ToString();
                                if (!DateTime.TryParse(txnType, out result))
                                {
                                    DateTime dt1;
                                    bool flag = false;
                                    try
                                    {
                                        dt1 = DateTime.ParseExact(txnType, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        flag = true;
                                    }
                                    catch
                                    {
                                        dt1 = default(DateTime);
                                        flag = false;
                                    }

                                    if (flag == false)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemServiceDate (" + txnType + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (System.Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                salesItemLineDetail.ServiceDate = txnType;
                                            }
                                            else if (System.Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                salesItemLineDetail.ServiceDate = txnType;
                                            }
                                        }
                                        else
                                            salesItemLineDetail.ServiceDate = txnType;
                                    }
                                    else
                                    {
                                        result = dt1;
                                        salesItemLineDetail.ServiceDate = dt1.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    result = Convert.ToDateTime(txnType);
                                    salesItemLineDetail.ServiceDate = DateTime.Parse(txnType).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        if (classRef.Name != null)
                        {
                            salesItemLineDetail.ClassRef.Add(classRef);
                        }

                        if (itemRef.Name != null || itemRef.SKU != null)
                        {
                            salesItemLineDetail.ItemRef.Add(itemRef);
                        }

                        if (taxCodeRef.Name != null)
                        {
                            salesItemLineDetail.TaxCodeRef.Add(taxCodeRef);
                        }

                        if (salesItemLineDetail.ItemRef.Count != 0 || salesItemLineDetail.LineQty != null || salesItemLineDetail.LineUnitPrice != null || salesItemLineDetail.ItemRef.Count != 0 || salesItemLineDetail.ServiceDate != null)
                        {
                            line.SalesItemLineDetail.Add(salesItemLineDetail);
                        }
                        refundReceipt.Line.Add(line);

                        #endregion

                        #region Line Shipping
                        OnlineEntities.SalesItemLineDetail shippingLineDetail = new OnlineEntities.SalesItemLineDetail();
                        OnlineEntities.Line shippingLine = new OnlineEntities.Line();
                        OnlineEntities.ItemRef shippingRef = new OnlineEntities.ItemRef();
                        OnlineEntities.TaxCodeRef shippingTaxCode = new OnlineEntities.TaxCodeRef();

                        if (dt.Columns.Contains("Shipping"))
                        {
                            if (dr["Shipping"].ToString() != string.Empty)
                            {
                                decimal Shipping;
                                if (!decimal.TryParse(dr["Shipping"].ToString(), out Shipping))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This Shipping( " + dr["Shipping"].ToString() + " ) is not valid for quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            shippingLine.LineAmount = dr["Shipping"].ToString();
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            shippingLine.LineAmount = dr["Shipping"].ToString();
                                        }

                                    }
                                    else
                                        shippingLine.LineAmount = dr["Shipping"].ToString();
                                }
                                else
                                    shippingLine.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Shipping"].ToString()));
                            }

                            shippingRef.Name = "SHIPPING_ITEM_ID";
                        }

                        if (dt.Columns.Contains("ShippingTaxCode") && dr["ShippingTaxCode"].ToString() != string.Empty)
                        {
                            if (dr["ShippingTaxCode"].ToString().Length > 2000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShippingTaxCode (" + dr["ShippingTaxCode"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shippingTaxCode.Name = dr["ShippingTaxCode"].ToString().Substring(0, 2000); ;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                                    }

                                }
                                else
                                    shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                            }
                            else
                                shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                        }

                        if (shippingRef.Name != null)
                        {
                            shippingLineDetail.ItemRef.Add(shippingRef);
                        }

                        if (shippingTaxCode.Name != null)
                        {
                            shippingLineDetail.TaxCodeRef.Add(shippingTaxCode);
                        }

                        if (shippingLineDetail.ItemRef.Count != 0 || shippingLineDetail.TaxCodeRef.Count != 0)
                        {
                            shippingLine.SalesItemLineDetail.Add(shippingLineDetail);
                        }

                        if (shippingLine.SalesItemLineDetail.Count != 0)
                            refundReceipt.Line.Add(shippingLine);

                        #endregion


                        #endregion
                    }

                }
                else
                {
                    refundReceipt = new RefundReceipt();

                    #region Header Fields

                    if (dt.Columns.Contains("TxnDate"))
                    {
                        DateTime result;
                        if (dr["TxnDate"].ToString() != "<None>" || dr["TxnDate"].ToString() != string.Empty)
                        {
                            string txnType = dr["TxnDate"].ToString();
                            if (!DateTime.TryParse(txnType, out result))
                            {
                                DateTime dt1;
                                bool flag = false;
                                try
                                {
                                    dt1 = DateTime.ParseExact(txnType, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    flag = true;
                                }
                                catch
                                {
                                    dt1 = default(DateTime);
                                    flag = false;
                                }

                                if (flag == false)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + txnType + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            refundReceipt.TxnDate = txnType;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            refundReceipt.TxnDate = txnType;
                                        }
                                    }
                                    else
                                        refundReceipt.TxnDate = txnType;
                                }
                                else
                                {
                                    result = dt1;
                                    refundReceipt.TxnDate = dt1.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                result = Convert.ToDateTime(txnType);
                                refundReceipt.TxnDate = DateTime.Parse(txnType).ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                    {
                        if (dr["PrivateNote"].ToString().Length > 4000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.PrivateNote = dr["PrivateNote"].ToString();
                                }
                            }
                            else
                                refundReceipt.PrivateNote = dr["PrivateNote"].ToString();
                        }
                        else
                            refundReceipt.PrivateNote = dr["PrivateNote"].ToString();
                    }

                    OnlineEntities.CustomField customField1 = new OnlineEntities.CustomField();

                    if (dt.Columns.Contains("CustomFieldName1") && dr["CustomFieldName1"].ToString() != string.Empty)
                    {
                        if (dr["CustomFieldName1"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldName1 (" + dr["CustomFieldName1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    customField1.Name = dr["CustomFieldName1"].ToString().Substring(0, 40);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    customField1.Name = dr["CustomFieldName1"].ToString();
                                }
                            }
                            else
                                customField1.Name = dr["CustomFieldName1"].ToString();
                        }
                        else
                            customField1.Name = dr["CustomFieldName1"].ToString();
                    }

                    if (dt.Columns.Contains("CustomFieldValue1") && dr["CustomFieldValue1"].ToString() != string.Empty)
                    {
                        if (dr["CustomFieldValue1"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldValue1 (" + dr["CustomFieldValue1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    customField1.Value = dr["CustomFieldValue1"].ToString().Substring(0, 40);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    customField1.Value = dr["CustomFieldValue1"].ToString();
                                }
                            }
                            else
                                customField1.Value = dr["CustomFieldValue1"].ToString();
                        }
                        else
                            customField1.Value = dr["CustomFieldValue1"].ToString();
                    }

                    if (customField1.Value != null || customField1.Name != null)
                    {
                        refundReceipt.CustomField.Add(customField1);
                    }

                    OnlineEntities.CustomField customField2 = new OnlineEntities.CustomField();

                    if (dt.Columns.Contains("CustomFieldName2") && dr["CustomFieldName2"].ToString() != string.Empty)
                    {
                        if (dr["CustomFieldName2"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldName2 (" + dr["CustomFieldName2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    customField2.Name = dr["CustomFieldName2"].ToString().Substring(0, 40);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    customField2.Name = dr["CustomFieldName2"].ToString();
                                }
                            }
                            else
                                customField2.Name = dr["CustomFieldName2"].ToString();
                        }
                        else
                            customField2.Name = dr["CustomFieldName2"].ToString();
                    }

                    if (dt.Columns.Contains("CustomFieldValue2") && dr["CustomFieldValue2"].ToString() != string.Empty)
                    {
                        if (dr["CustomFieldValue2"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldValue2 (" + dr["CustomFieldValue2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    customField2.Value = dr["CustomFieldValue2"].ToString().Substring(0, 40);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    customField2.Value = dr["CustomFieldValue2"].ToString();
                                }
                            }
                            else
                                customField2.Value = dr["CustomFieldValue2"].ToString();
                        }
                        else
                            customField2.Value = dr["CustomFieldValue2"].ToString();
                    }

                    if (customField2.Value != null || customField2.Name != null)
                    {
                        refundReceipt.CustomField.Add(customField2);
                    }

                    OnlineEntities.CustomField customField3 = new OnlineEntities.CustomField();

                    if (dt.Columns.Contains("CustomFieldName3") && dr["CustomFieldName3"].ToString() != string.Empty)
                    {
                        if (dr["CustomFieldName3"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldName3 (" + dr["CustomFieldName3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    customField3.Name = dr["CustomFieldName3"].ToString().Substring(0, 40);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    customField3.Name = dr["CustomFieldName3"].ToString();
                                }
                            }
                            else
                                customField3.Name = dr["CustomFieldName3"].ToString();
                        }
                        else
                            customField3.Name = dr["CustomFieldName3"].ToString();
                    }

                    if (dt.Columns.Contains("CustomFieldValue3") && dr["CustomFieldValue3"].ToString() != string.Empty)
                    {
                        if (dr["CustomFieldValue3"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomFieldValue3 (" + dr["CustomFieldValue3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    customField3.Value = dr["CustomFieldValue3"].ToString().Substring(0, 40);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    customField3.Value = dr["CustomFieldValue3"].ToString();
                                }
                            }
                            else
                                customField3.Value = dr["CustomFieldValue3"].ToString();
                        }
                        else
                            customField3.Value = dr["CustomFieldValue3"].ToString();
                    }

                    if (customField3.Value != null || customField3.Name != null)
                    {
                        refundReceipt.CustomField.Add(customField3);
                    }

                    if (dt.Columns.Contains("TxnStatus") && dr["TxnStatus"].ToString() != string.Empty)
                    {
                        if (dr["TxnStatus"].ToString().Length > 2000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnStatus (" + dr["TxnStatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.TxnStatus = dr["TxnStatus"].ToString().Substring(0, 2000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.TxnStatus = dr["TxnStatus"].ToString();
                                }
                            }
                            else
                                refundReceipt.TxnStatus = dr["TxnStatus"].ToString();
                        }
                        else
                            refundReceipt.TxnStatus = dr["TxnStatus"].ToString();
                    }

                    #endregion

                    #region Line SalesItem
                    OnlineEntities.SalesItemLineDetail salesItemLineDetail = new OnlineEntities.SalesItemLineDetail();
                    OnlineEntities.Line line = new OnlineEntities.Line();
                    OnlineEntities.ItemRef itemRef = new OnlineEntities.ItemRef();
                    OnlineEntities.TaxCodeRef taxCodeRef = new OnlineEntities.TaxCodeRef();

                    if (dt.Columns.Contains("LineDescription") && dr["LineDescription"].ToString() != string.Empty)
                    {
                        if (dr["LineDescription"].ToString().Length > 4000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    line.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    line.LineDescription = dr["LineDescription"].ToString();
                                }
                            }
                            else
                                line.LineDescription = dr["LineDescription"].ToString();
                        }
                        else
                            line.LineDescription = dr["LineDescription"].ToString();
                    }

                    if (dt.Columns.Contains("LineAmount") && dr["LineAmount"].ToString() != string.Empty)
                    {
                        decimal amount;
                        if (!decimal.TryParse(dr["LineAmount"].ToString(), out amount))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    line.LineAmount = dr["LineAmount"].ToString();
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    line.LineAmount = dr["LineAmount"].ToString();
                                }
                            }
                            else
                                line.LineAmount = dr["LineAmount"].ToString();
                        }
                        else
                            line.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));
                    }

                    if (dt.Columns.Contains("LineSalesItemRefName") && dr["LineSalesItemRefName"].ToString() != string.Empty)
                    {
                        if (dr["LineSalesItemRefName"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemRefName (" + dr["LineSalesItemRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    itemRef.Name = dr["LineSalesItemRefName"].ToString().Substring(0, 100);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    itemRef.Name = dr["LineSalesItemRefName"].ToString();
                                }
                            }
                            else
                                itemRef.Name = dr["LineSalesItemRefName"].ToString();
                        }
                        else
                            itemRef.Name = dr["LineSalesItemRefName"].ToString();
                    }

                    #region SKU Column

                    if (dt.Columns.Contains("SKU") && dr["SKU"].ToString() != string.Empty)
                    {
                        if (dr["SKU"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This SKU (" + dr["SKU"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    itemRef.SKU = dr["SKU"].ToString().Substring(0, 100);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    itemRef.SKU = dr["SKU"].ToString();
                                }
                            }
                            else
                                itemRef.SKU = dr["SKU"].ToString();
                        }
                        else
                            itemRef.SKU = dr["SKU"].ToString();
                    }
                    #endregion

                    OnlineEntities.ClassRef classRef = new OnlineEntities.ClassRef();

                    if (dt.Columns.Contains("LineSalesItemClassRef") && dr["LineSalesItemClassRef"].ToString() != string.Empty)
                    {
                        if (dr["LineSalesItemClassRef"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemClassRef (" + dr["LineSalesItemClassRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    classRef.Name = dr["LineSalesItemClassRef"].ToString().Substring(0, 100);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    classRef.Name = dr["LineSalesItemClassRef"].ToString();
                                }
                            }
                            else
                                classRef.Name = dr["LineSalesItemClassRef"].ToString();
                        }
                        else
                            classRef.Name = dr["LineSalesItemClassRef"].ToString();
                    }

                    if (dt.Columns.Contains("LineSalesItemUnitPrice") && dr["LineSalesItemUnitPrice"].ToString() != string.Empty)
                    {
                        if (dr["LineSalesItemUnitPrice"].ToString().Length > 40)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemUnitPrice (" + dr["LineSalesItemUnitPrice"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString().Substring(0, 40);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                                }
                            }
                            else
                                salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                        }
                        else
                            salesItemLineDetail.LineUnitPrice = dr["LineSalesItemUnitPrice"].ToString();
                    }

                    if (dt.Columns.Contains("LineSalesItemQty") && dr["LineSalesItemQty"].ToString() != string.Empty)
                    {
                        decimal quantity;
                        if (!decimal.TryParse(dr["LineSalesItemQty"].ToString(), out quantity))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemQty( " + dr["LineSalesItemQty"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                                }
                            }
                            else
                                salesItemLineDetail.LineQty = dr["LineSalesItemQty"].ToString();
                        }
                        else
                            salesItemLineDetail.LineQty = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineSalesItemQty"].ToString()));
                    }

                    if (dt.Columns.Contains("LineSalesItemTaxCodeRefValue") && dr["LineSalesItemTaxCodeRefValue"].ToString() != string.Empty)
                    {
                        if (dr["LineSalesItemTaxCodeRefValue"].ToString().Length > 2000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemTaxCodeRefValue (" + dr["LineSalesItemTaxCodeRefValue"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString().Substring(0, 2000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                                }
                            }
                            else
                                taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                        }
                        else
                            taxCodeRef.Name = dr["LineSalesItemTaxCodeRefValue"].ToString();
                    }

                    if (dt.Columns.Contains("LineSalesItemServiceDate"))
                    {
                        DateTime result;
                        if (dr["LineSalesItemServiceDate"].ToString() != "<None>" || dr["LineSalesItemServiceDate"].ToString() != string.Empty)
                        {
                            string txnType = dr["LineSalesItemServiceDate"].ToString();
                            if (!DateTime.TryParse(txnType, out result))
                            {
                                DateTime dt1;
                                bool flag = false;
                                try
                                {
                                    dt1 = DateTime.ParseExact(txnType, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    flag = true;
                                }
                                catch
                                {
                                    dt1 = default(DateTime);
                                    flag = false;
                                }

                                if (flag == false)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineSalesItemServiceDate (" + txnType + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            salesItemLineDetail.ServiceDate = txnType;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            salesItemLineDetail.ServiceDate = txnType;
                                        }
                                    }
                                    else
                                        salesItemLineDetail.ServiceDate = txnType;
                                }
                                else
                                {
                                    result = dt1;
                                    salesItemLineDetail.ServiceDate = dt1.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                result = Convert.ToDateTime(txnType);
                                salesItemLineDetail.ServiceDate = DateTime.Parse(txnType).ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    if (classRef.Name != null)
                    {
                        salesItemLineDetail.ClassRef.Add(classRef);
                    }

                    if (itemRef.Name != null || itemRef.SKU != null)
                    {
                        salesItemLineDetail.ItemRef.Add(itemRef);
                    }

                    if (taxCodeRef.Name != null)
                    {
                        salesItemLineDetail.TaxCodeRef.Add(taxCodeRef);
                    }

                    if (salesItemLineDetail.ItemRef.Count != 0 || salesItemLineDetail.LineQty != null || salesItemLineDetail.LineUnitPrice != null || salesItemLineDetail.ItemRef.Count != 0 || salesItemLineDetail.ServiceDate != null)
                    {
                        line.SalesItemLineDetail.Add(salesItemLineDetail);
                    }

                    #endregion

                    #region Line Discounts

                    OnlineEntities.DiscountLineDetail discountLineDetail = new OnlineEntities.DiscountLineDetail();
                    OnlineEntities.Line discountLine = new OnlineEntities.Line();

                    if (dt.Columns.Contains("LineDiscountAmount") && dr["LineDiscountAmount"].ToString() != string.Empty)
                    {
                        decimal discountAmount;
                        if (!decimal.TryParse(dr["LineDiscountAmount"].ToString(), out discountAmount))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountAmount( " + dr["LineDiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    discountLineDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    discountLineDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                }
                            }
                            else
                                discountLineDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                        }
                        else
                            discountLineDetail.LineDiscountAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineDiscountAmount"].ToString()));
                    }

                    if (dt.Columns.Contains("LineDiscountPercentBased"))
                    {
                        if (dr["LineDiscountPercentBased"].ToString() != "<None>" || dr["LineDiscountPercentBased"].ToString() != string.Empty)
                        {
                            int discountBasedcode = 0;
                            if (int.TryParse(dr["LineDiscountPercentBased"].ToString(), out discountBasedcode))
                                discountLineDetail.PercentBased = Convert.ToInt32(dr["LineDiscountPercentBased"].ToString()) > 0 ? "true" : "false";
                            else
                            {
                                string discountBased = string.Empty;
                                if (dr["LineDiscountPercentBased"].ToString().ToLower() == "true")
                                    discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString().ToLower();
                                else if (dr["LineDiscountPercentBased"].ToString().ToLower() != "false")
                                    discountBased = "LineDiscountPercentBased";
                                else
                                    discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString().ToLower();

                                if (discountBased != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountPercentBased(" + dr["LineDiscountPercentBased"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                        }
                                    }
                                    else
                                        discountLineDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("LineDiscountPercent") && dr["LineDiscountPercent"].ToString() != string.Empty)
                    {
                        decimal discountPercent;
                        if (!decimal.TryParse(dr["LineDiscountPercent"].ToString(), out discountPercent))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountPercent( " + dr["LineDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    discountLineDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    discountLineDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                }
                            }
                            else
                                discountLineDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                        }
                        else
                            discountLineDetail.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineDiscountPercent"].ToString()));
                    }

                    OnlineEntities.DiscountAccountRef discountAccountRef = new OnlineEntities.DiscountAccountRef();
                    if (dt.Columns.Contains("LineDiscountAccountRefName") && dr["LineDiscountAccountRefName"].ToString() != string.Empty)
                    {
                        if (dr["LineDiscountAccountRefName"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountAccountRefName (" + dr["LineDiscountAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    discountAccountRef.Name = dr["LineDiscountAccountRefName"].ToString().Substring(0, 100);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    discountAccountRef.Name = dr["LineDiscountAccountRefName"].ToString();
                                }
                            }
                            else
                                discountAccountRef.Name = dr["LineDiscountAccountRefName"].ToString();
                        }
                        else
                            discountAccountRef.Name = dr["LineDiscountAccountRefName"].ToString();
                    }

                    if (discountAccountRef.Name != null)
                    {
                        discountLineDetail.DiscountAccountRef.Add(discountAccountRef);
                    }

                    if (discountLineDetail.DiscountAccountRef.Count != 0 || discountLineDetail.DiscountPercent != null || discountLineDetail.LineDiscountAmount != null || discountLineDetail.PercentBased != null)
                        discountLine.DiscountLineDetail.Add(discountLineDetail);

                    if (discountLine.DiscountLineDetail.Count > 0 && line.SalesItemLineDetail.Count > 0)
                    {
                        refundReceipt.Line.Add(discountLine);
                        refundReceipt.Line.Add(line);
                    }
                    else if (discountLine.DiscountLineDetail.Count > 0 && line.SalesItemLineDetail.Count == 0)
                        refundReceipt.Line.Add(discountLine);
                    else if (discountLine.DiscountLineDetail.Count == 0 && line.SalesItemLineDetail.Count > 0)
                        refundReceipt.Line.Add(line);
                    else if (line.SalesItemLineDetail.Count == 0)
                        refundReceipt.Line.Add(line);

                    #endregion

                    #region TxnTaxDetail
                    OnlineEntities.TxnTaxDetail txnTaxDetail = new OnlineEntities.TxnTaxDetail();
                    OnlineEntities.TaxLineDetail taxLineDetail = new OnlineEntities.TaxLineDetail();
                    OnlineEntities.TxnTaxCodeRef txnTaxCodeRef = new OnlineEntities.TxnTaxCodeRef();
                    OnlineEntities.TaxLine taxLine = new OnlineEntities.TaxLine();

                    if (dt.Columns.Contains("TxnTaxCodeRefName") && dr["TxnTaxCodeRefName"].ToString() != string.Empty)
                    {
                        if (dr["TxnTaxCodeRefName"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnTaxCodeRefName (" + dr["TxnTaxCodeRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    txnTaxCodeRef.Name = dr["TxnTaxCodeRefName"].ToString().Substring(0, 100);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    txnTaxCodeRef.Name = dr["TxnTaxCodeRefName"].ToString();
                                }
                            }
                            else
                                txnTaxCodeRef.Name = dr["TxnTaxCodeRefName"].ToString();
                        }
                        else
                            txnTaxCodeRef.Name = dr["TxnTaxCodeRefName"].ToString();
                    }

                    if (dt.Columns.Contains("TotalTax") && dr["TotalTax"].ToString() != string.Empty)
                    {
                        decimal totalTax;
                        if (!decimal.TryParse(dr["TotalTax"].ToString(), out totalTax))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TotalTax( " + dr["TotalTax"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    txnTaxDetail.TotalTax = dr["TotalTax"].ToString();
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    txnTaxDetail.TotalTax = dr["TotalTax"].ToString();
                                }
                                else
                                    txnTaxDetail.TotalTax = dr["TotalTax"].ToString();
                            }
                            else
                                txnTaxDetail.TotalTax = dr["TotalTax"].ToString();
                        }
                        else
                            txnTaxDetail.TotalTax = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TotalTax"].ToString()));
                    }

                    if (dt.Columns.Contains("TaxLineAmount") && dr["TaxLineAmount"].ToString() != string.Empty)
                    {
                        decimal taxLineAmount;
                        if (!decimal.TryParse(dr["TaxLineAmount"].ToString(), out taxLineAmount))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TaxLineAmount( " + dr["TaxLineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    taxLine.Amount = dr["TaxLineAmount"].ToString();
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    taxLine.Amount = dr["TaxLineAmount"].ToString();
                                }
                            }
                            else
                                taxLine.Amount = dr["TaxLineAmount"].ToString();
                        }
                        else
                            taxLine.Amount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TaxLineAmount"].ToString()));
                    }

                    if (dt.Columns.Contains("TaxPercentBased"))
                    {
                        if (dr["TaxPercentBased"].ToString() != "<None>" || dr["TaxPercentBased"].ToString() != string.Empty)
                        {
                            int taxpercentagecode = 0;

                            if (int.TryParse(dr["TaxPercentBased"].ToString(), out taxpercentagecode))
                                taxLineDetail.PercentBased = Convert.ToInt32(dr["TaxPercentBased"].ToString()) > 0 ? "true" : "false";
                            else
                            {
                                string taxpercentagestate = string.Empty;
                                if (dr["TaxPercentBased"].ToString().ToLower() == "true")
                                    taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString().ToLower();
                                else if (dr["TaxPercentBased"].ToString().ToLower() != "false")
                                    taxpercentagestate = "TaxPercentBased";
                                else
                                    taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString().ToLower();

                                if (taxpercentagestate != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TaxPercentBased(" + dr["TaxPercentBased"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString();
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString();
                                        }
                                    }
                                    else
                                        taxLineDetail.PercentBased = dr["TaxPercentBased"].ToString();
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("TaxPercent") && dr["TaxPercent"].ToString() != string.Empty)
                    {
                        decimal taxPercent;
                        if (!decimal.TryParse(dr["TaxPercent"].ToString(), out taxPercent))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This TaxPercent( " + dr["TaxPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    taxLineDetail.TaxPercent = dr["TaxPercent"].ToString();
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    taxLineDetail.TaxPercent = dr["TaxPercent"].ToString();
                                }
                            }
                            else
                                taxLineDetail.TaxPercent = dr["TaxPercent"].ToString();
                        }
                        else
                            taxLineDetail.TaxPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TaxPercent"].ToString()));
                    }

                    if (taxLineDetail.NetAmountTaxable != null || taxLineDetail.PercentBased != null || taxLineDetail.TaxPercent != null || taxLineDetail.TaxRateRef.Count > 0)
                    {
                        taxLine.TaxLineDetail.Add(taxLineDetail);
                    }
                    if (txnTaxCodeRef.Name != null)
                    {
                        txnTaxDetail.TxnTaxCodeRef.Add(txnTaxCodeRef);
                    }
                    if (taxLine.Amount != null || taxLine.TaxLineDetail.Count != 0)
                    {
                        txnTaxDetail.TaxLine.Add(taxLine);
                    }
                    if (txnTaxDetail.TaxLine.Count != 0 || txnTaxCodeRef.Name != null)
                        refundReceipt.TxnTaxDetail.Add(txnTaxDetail);

                    #endregion

                    #region Line Shipping

                    OnlineEntities.SalesItemLineDetail shippingLineDetail = new OnlineEntities.SalesItemLineDetail();
                    OnlineEntities.Line shippingLine = new OnlineEntities.Line();
                    OnlineEntities.ItemRef shippingRef = new OnlineEntities.ItemRef();
                    OnlineEntities.TaxCodeRef shippingTaxCode = new OnlineEntities.TaxCodeRef();

                    if (dt.Columns.Contains("Shipping"))
                    {
                        if (dr["Shipping"].ToString() != string.Empty)
                        {
                            decimal Shipping;
                            if (!decimal.TryParse(dr["Shipping"].ToString(), out Shipping))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This Shipping( " + dr["Shipping"].ToString() + " ) is not valid for quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (System.Convert.ToString(dlgRes) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Ignore")
                                    {
                                        shippingLine.LineAmount = dr["Shipping"].ToString();
                                    }
                                    else if (System.Convert.ToString(dlgRes) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        shippingLine.LineAmount = dr["Shipping"].ToString();
                                    }
                                }
                                else
                                    shippingLine.LineAmount = dr["Shipping"].ToString();
                            }
                            else
                                shippingLine.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Shipping"].ToString()));
                        }

                        shippingRef.Name = "SHIPPING_ITEM_ID";
                    }

                    if (dt.Columns.Contains("ShippingTaxCode") && dr["ShippingTaxCode"].ToString() != string.Empty)
                    {
                        if (dr["ShippingTaxCode"].ToString().Length > 2000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShippingTaxCode (" + dr["ShippingTaxCode"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shippingTaxCode.Name = dr["ShippingTaxCode"].ToString().Substring(0, 2000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                                }
                            }
                            else
                                shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                        }
                        else
                            shippingTaxCode.Name = dr["ShippingTaxCode"].ToString();
                    }

                    if (shippingRef.Name != null)
                    {
                        shippingLineDetail.ItemRef.Add(shippingRef);
                    }

                    if (shippingTaxCode.Name != null)
                    {
                        shippingLineDetail.TaxCodeRef.Add(shippingTaxCode);
                    }

                    if (shippingLineDetail.ItemRef.Count != 0 || shippingLineDetail.TaxCodeRef.Count != 0)
                    {
                        shippingLine.SalesItemLineDetail.Add(shippingLineDetail);
                    }

                    if (shippingLine.SalesItemLineDetail.Count != 0)
                        refundReceipt.Line.Add(shippingLine);

                    #endregion

                    #region CustomerRef

                    OnlineEntities.CustomerRef customerRef = new OnlineEntities.CustomerRef();

                    if (dt.Columns.Contains("CustomerFullyQualifiedName") && dr["CustomerFullyQualifiedName"].ToString() != string.Empty)
                    {
                        if (dr["CustomerFullyQualifiedName"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomerFullyQualifiedName (" + dr["CustomerFullyQualifiedName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    customerRef.Name = dr["CustomerFullyQualifiedName"].ToString().Substring(0, 100);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    customerRef.Name = dr["CustomerFullyQualifiedName"].ToString();
                                }
                            }
                            else
                                customerRef.Name = dr["CustomerFullyQualifiedName"].ToString();
                        }
                        else
                            customerRef.Name = dr["CustomerFullyQualifiedName"].ToString();
                    }

                    if (customerRef.Name != null)
                    {
                        refundReceipt.CustomerRef.Add(customerRef);
                    }

                    if (dt.Columns.Contains("CustomerMemo") && dr["CustomerMemo"].ToString() != string.Empty)
                    {
                        if (dr["CustomerMemo"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CustomerMemo (" + dr["CustomerMemo"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.CustomerMemo = dr["CustomerMemo"].ToString().Substring(0, 1000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.CustomerMemo = dr["CustomerMemo"].ToString();
                                }
                            }
                            else
                                refundReceipt.CustomerMemo = dr["CustomerMemo"].ToString();
                        }
                        else
                            refundReceipt.CustomerMemo = dr["CustomerMemo"].ToString();
                    }

                    #endregion

                    #region BillAddress
                    OnlineEntities.BillAddr billAboutNew = new OnlineEntities.BillAddr();

                    if (dt.Columns.Contains("BillAddrLine1") && dr["BillAddrLine1"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrLine1"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine1 (" + dr["BillAddrLine1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillLine1 = dr["BillAddrLine1"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillLine1 = dr["BillAddrLine1"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillLine1 = dr["BillAddrLine1"].ToString();
                        }
                        else
                            billAboutNew.BillLine1 = dr["BillAddrLine1"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrLine2") && dr["BillAddrLine2"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrLine2"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine2 (" + dr["BillAddrLine2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillLine2 = dr["BillAddrLine2"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillLine2 = dr["BillAddrLine2"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillLine2 = dr["BillAddrLine2"].ToString();
                        }
                        else
                            billAboutNew.BillLine2 = dr["BillAddrLine2"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrLine3") && dr["BillAddrLine3"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrLine3"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine3 (" + dr["BillAddrLine3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillLine3 = dr["BillAddrLine3"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillLine3 = dr["BillAddrLine3"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillLine3 = dr["BillAddrLine3"].ToString();
                        }
                        else
                            billAboutNew.BillLine3 = dr["BillAddrLine3"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrCity") && dr["BillAddrCity"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrCity"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrCity (" + dr["BillAddrCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillCity = dr["BillAddrCity"].ToString().Substring(0, 255);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillCity = dr["BillAddrCity"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillCity = dr["BillAddrCity"].ToString();
                        }
                        else
                            billAboutNew.BillCity = dr["BillAddrCity"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrCountry") && dr["BillAddrCountry"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrCountry"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrCountry (" + dr["BillAddrCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillCountry = dr["BillAddrCountry"].ToString().Substring(0, 255);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillCountry = dr["BillAddrCountry"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillCountry = dr["BillAddrCountry"].ToString();
                        }
                        else
                            billAboutNew.BillCountry = dr["BillAddrCountry"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrSubDivisionCode") && dr["BillAddrSubDivisionCode"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrSubDivisionCode"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrSubDivisionCode (" + dr["BillAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillCountrySubDivisionCode = dr["BillAddrSubDivisionCode"].ToString().Substring(0, 255);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillCountrySubDivisionCode = dr["BillAddrSubDivisionCode"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillCountrySubDivisionCode = dr["BillAddrSubDivisionCode"].ToString();
                        }
                        else
                            billAboutNew.BillCountrySubDivisionCode = dr["BillAddrSubDivisionCode"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrPostalCode") && dr["BillAddrPostalCode"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrPostalCode"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrPostalCode (" + dr["BillAddrPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillPostalCode = dr["BillAddrPostalCode"].ToString().Substring(0, 31);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillPostalCode = dr["BillAddrPostalCode"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillPostalCode = dr["BillAddrPostalCode"].ToString();
                        }
                        else
                            billAboutNew.BillPostalCode = dr["BillAddrPostalCode"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrNote") && dr["BillAddrNote"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrNote"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrNote (" + dr["BillAddrNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillNote = dr["BillAddrNote"].ToString().Substring(0, 1000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillNote = dr["BillAddrNote"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillNote = dr["BillAddrNote"].ToString();
                        }
                        else
                            billAboutNew.BillNote = dr["BillAddrNote"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrLine4") && dr["BillAddrLine4"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrLine4"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine4 (" + dr["BillAddrLine4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillLine4 = dr["BillAddrLine4"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillLine4 = dr["BillAddrLine4"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillLine4 = dr["BillAddrLine4"].ToString();
                        }
                        else
                            billAboutNew.BillLine4 = dr["BillAddrLine4"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrLine5") && dr["BillAddrLine5"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrLine5"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLine5 (" + dr["BillAddrLine5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillLine5 = dr["BillAddrLine5"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillLine5 = dr["BillAddrLine5"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillLine5 = dr["BillAddrLine5"].ToString();
                        }
                        else
                            billAboutNew.BillLine5 = dr["BillAddrLine5"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrLat") && dr["BillAddrLat"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrLat"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLat (" + dr["BillAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillAddrLat = dr["BillAddrLat"].ToString().Substring(0, 1000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillAddrLat = dr["BillAddrLat"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillAddrLat = dr["BillAddrLat"].ToString();
                        }
                        else
                            billAboutNew.BillAddrLat = dr["BillAddrLat"].ToString();
                    }

                    if (dt.Columns.Contains("BillAddrLong") && dr["BillAddrLong"].ToString() != string.Empty)
                    {
                        if (dr["BillAddrLong"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLong (" + dr["BillAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    billAboutNew.BillAddrLong = dr["BillAddrLong"].ToString().Substring(0, 1000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    billAboutNew.BillAddrLong = dr["BillAddrLong"].ToString();
                                }
                            }
                            else
                                billAboutNew.BillAddrLong = dr["BillAddrLong"].ToString();
                        }
                        else
                            billAboutNew.BillAddrLong = dr["BillAddrLong"].ToString();
                    }

                    if (billAboutNew.BillLine1 != null || billAboutNew.BillLine2 != null || billAboutNew.BillLine3 != null || billAboutNew.BillLine4 != null || billAboutNew.BillLine5 != null || billAboutNew.BillCity != null || billAboutNew.BillCountry != null || billAboutNew.BillCountrySubDivisionCode != null || billAboutNew.BillNote != null || billAboutNew.BillAddrLat != null || billAboutNew.BillAddrLong != null || billAboutNew.BillPostalCode != null)
                        refundReceipt.BillAddr.Add(billAboutNew);

                    #endregion

                    #region ShipAddress
                    OnlineEntities.ShipAddr shipAboutNew = new OnlineEntities.ShipAddr();

                    if (dt.Columns.Contains("ShipAddrLine1") && dr["ShipAddrLine1"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrLine1"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine1 (" + dr["ShipAddrLine1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipLine1 = dr["ShipAddrLine1"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipLine1 = dr["ShipAddrLine1"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipLine1 = dr["ShipAddrLine1"].ToString();
                        }
                        else
                            shipAboutNew.ShipLine1 = dr["ShipAddrLine1"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrLine2") && dr["ShipAddrLine2"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrLine2"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine2 (" + dr["ShipAddrLine2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipLine2 = dr["ShipAddrLine2"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipLine2 = dr["ShipAddrLine2"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipLine2 = dr["ShipAddrLine2"].ToString();
                        }
                        else
                            shipAboutNew.ShipLine2 = dr["ShipAddrLine2"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrLine3") && dr["ShipAddrLine3"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrLine3"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine3 (" + dr["ShipAddrLine3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipLine3 = dr["ShipAddrLine3"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipLine3 = dr["ShipAddrLine3"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipLine3 = dr["ShipAddrLine3"].ToString();
                        }
                        else
                            shipAboutNew.ShipLine3 = dr["ShipAddrLine3"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrCity") && dr["ShipAddrCity"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrCity"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrCity (" + dr["ShipAddrCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipCity = dr["ShipAddrCity"].ToString().Substring(0, 255);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipCity = dr["ShipAddrCity"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipCity = dr["ShipAddrCity"].ToString();
                        }
                        else
                            shipAboutNew.ShipCity = dr["ShipAddrCity"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrCountry") && dr["ShipAddrCountry"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrCountry"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrCountry (" + dr["ShipAddrCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipCountry = dr["ShipAddrCountry"].ToString().Substring(0, 255);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipCountry = dr["ShipAddrCountry"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipCountry = dr["ShipAddrCountry"].ToString();
                        }
                        else
                            shipAboutNew.ShipCountry = dr["ShipAddrCountry"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrSubDivisionCode") && dr["ShipAddrSubDivisionCode"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrSubDivisionCode"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrSubDivisionCode (" + dr["ShipAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipCountrySubDivisionCode = dr["ShipAddrSubDivisionCode"].ToString().Substring(0, 255);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipCountrySubDivisionCode = dr["ShipAddrSubDivisionCode"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipCountrySubDivisionCode = dr["ShipAddrSubDivisionCode"].ToString();
                        }
                        else
                            shipAboutNew.ShipCountrySubDivisionCode = dr["ShipAddrSubDivisionCode"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrPostalCode") && dr["ShipAddrPostalCode"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrPostalCode"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrPostalCode (" + dr["ShipAddrPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipPostalCode = dr["ShipAddrPostalCode"].ToString().Substring(0, 31);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipPostalCode = dr["ShipAddrPostalCode"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipPostalCode = dr["ShipAddrPostalCode"].ToString();
                        }
                        else
                            shipAboutNew.ShipPostalCode = dr["ShipAddrPostalCode"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrNote") && dr["ShipAddrNote"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrNote"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrNote (" + dr["ShipAddrNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipNote = dr["ShipAddrNote"].ToString().Substring(0, 1000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipNote = dr["ShipAddrNote"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipNote = dr["ShipAddrNote"].ToString();
                        }
                        else
                            shipAboutNew.ShipNote = dr["ShipAddrNote"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrLine4") && dr["ShipAddrLine4"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrLine4"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine4 (" + dr["ShipAddrLine4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipLine4 = dr["ShipAddrLine4"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipLine4 = dr["ShipAddrLine4"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipLine4 = dr["ShipAddrLine4"].ToString();
                        }
                        else
                            shipAboutNew.ShipLine4 = dr["ShipAddrLine4"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrLine5") && dr["ShipAddrLine5"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrLine5"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLine5 (" + dr["ShipAddrLine5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipLine5 = dr["ShipAddrLine5"].ToString().Substring(0, 500);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipLine5 = dr["ShipAddrLine5"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipLine5 = dr["ShipAddrLine5"].ToString();
                        }
                        else
                            shipAboutNew.ShipLine5 = dr["ShipAddrLine5"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrLat") && dr["ShipAddrLat"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrLat"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLat (" + dr["ShipAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipAddrLat = dr["ShipAddrLat"].ToString().Substring(0, 1000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipAddrLat = dr["ShipAddrLat"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipAddrLat = dr["ShipAddrLat"].ToString();
                        }
                        else
                            shipAboutNew.ShipAddrLat = dr["ShipAddrLat"].ToString();
                    }

                    if (dt.Columns.Contains("ShipAddrLong") && dr["ShipAddrLong"].ToString() != string.Empty)
                    {
                        if (dr["ShipAddrLong"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipAddrLong (" + dr["ShipAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    shipAboutNew.ShipAddrLong = dr["ShipAddrLong"].ToString().Substring(0, 1000);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    shipAboutNew.ShipAddrLong = dr["ShipAddrLong"].ToString();
                                }
                            }
                            else
                                shipAboutNew.ShipAddrLong = dr["ShipAddrLong"].ToString();
                        }
                        else
                            shipAboutNew.ShipAddrLong = dr["ShipAddrLong"].ToString();
                    }

                    if (shipAboutNew.ShipLine1 != null || shipAboutNew.ShipLine2 != null || shipAboutNew.ShipLine3 != null || shipAboutNew.ShipLine4 != null || shipAboutNew.ShipLine5 != null || shipAboutNew.ShipCity != null || shipAboutNew.ShipCountry != null || shipAboutNew.ShipCountrySubDivisionCode != null || shipAboutNew.ShipNote != null || shipAboutNew.ShipAddrLat != null || shipAboutNew.ShipAddrLong != null || shipAboutNew.ShipPostalCode != null)
                        refundReceipt.ShipAddr.Add(shipAboutNew);

                    #endregion

                    #region Optional Field

                    OnlineEntities.ClassRef ClassRef1 = new OnlineEntities.ClassRef();
                    if (dt.Columns.Contains("ClassRef") && dr["ClassRef"].ToString() != string.Empty)
                    {
                        if (dr["ClassRef"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ClassRef (" + dr["ClassRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    ClassRef1.Name = dr["ClassRef"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    ClassRef1.Name = dr["ClassRef"].ToString();
                                }
                            }
                            else
                                ClassRef1.Name = dr["ClassRef"].ToString();
                        }
                        else
                            ClassRef1.Name = dr["ClassRef"].ToString();
                    }

                    if (ClassRef1.Name != null)
                    {
                        refundReceipt.ClassRef.Add(ClassRef1);
                    }

                    OnlineEntities.ShipMethodRef ShipMethodRef1 = new OnlineEntities.ShipMethodRef();

                    if (dt.Columns.Contains("ShipMethodRef") && dr["ShipMethodRef"].ToString() != string.Empty)
                    {
                        if (dr["ShipMethodRef"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipMethodRef (" + dr["ShipMethodRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    ShipMethodRef1.Name = dr["ShipMethodRef"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    ShipMethodRef1.Name = dr["ShipMethodRef"].ToString();
                                }
                            }
                            else
                                ShipMethodRef1.Name = dr["ShipMethodRef"].ToString();
                        }
                        else
                            ShipMethodRef1.Name = dr["ShipMethodRef"].ToString();
                    }

                    if (ShipMethodRef1.Name != null)
                    {
                        refundReceipt.ShipMethodRef.Add(ShipMethodRef1);
                    }

                    if (dt.Columns.Contains("ShipDate"))
                    {
                        DateTime result;
                        if (dr["ShipDate"].ToString() != "<None>" || dr["ShipDate"].ToString() != string.Empty)
                        {
                            string txnType = dr["ShipDate"].ToString();
                            if (!DateTime.TryParse(txnType, out result))
                            {
                                DateTime dt1;
                                bool flag = false;
                                try
                                {
                                    dt1 = DateTime.ParseExact(txnType, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    flag = true;
                                }
                                catch
                                {
                                    dt1 = default(DateTime);
                                    flag = false;
                                }

                                if (flag == false)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ShipDate (" + txnType + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            refundReceipt.ShipDate = txnType;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            refundReceipt.ShipDate = txnType;
                                        }
                                    }
                                    else
                                        refundReceipt.ShipDate = txnType;
                                }
                                else
                                {
                                    result = dt1;
                                    refundReceipt.ShipDate = dt1.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                result = Convert.ToDateTime(txnType);
                                refundReceipt.ShipDate = DateTime.Parse(txnType).ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    if (dt.Columns.Contains("TrackingNum") && dr["TrackingNum"].ToString() != string.Empty)
                    {
                        if (dr["TrackingNum"].ToString().Length > 30)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This Tracking Number (" + dr["TrackingNum"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.TrackingNum = dr["TrackingNum"].ToString().Substring(0, 30);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.TrackingNum = dr["TrackingNum"].ToString();
                                }
                            }
                            else
                                refundReceipt.TrackingNum = dr["TrackingNum"].ToString();
                        }
                        else
                            refundReceipt.TrackingNum = dr["TrackingNum"].ToString();
                    }

                    if (dt.Columns.Contains("PrintStatus") && dr["PrintStatus"].ToString() != string.Empty)
                    {
                        if (dr["PrintStatus"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrintStatus (" + dr["PrintStatus"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.PrintStatus = dr["PrintStatus"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.PrintStatus = dr["PrintStatus"].ToString();
                                }
                            }
                            else
                                refundReceipt.PrintStatus = dr["PrintStatus"].ToString();
                        }
                        else
                            refundReceipt.PrintStatus = dr["PrintStatus"].ToString();
                    }

                    if (dt.Columns.Contains("EmailStatus") && dr["EmailStatus"].ToString() != string.Empty)
                    {
                        if (dr["EmailStatus"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This EmailStatus (" + dr["EmailStatus"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.EmailStatus = dr["EmailStatus"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.EmailStatus = dr["EmailStatus"].ToString();
                                }
                            }
                            else
                                refundReceipt.EmailStatus = dr["EmailStatus"].ToString();
                        }
                        else
                            refundReceipt.EmailStatus = dr["EmailStatus"].ToString();
                    }

                    if (dt.Columns.Contains("BillEmail") && dr["BillEmail"].ToString() != string.Empty)
                    {
                        if (dr["BillEmail"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillEmail (" + dr["BillEmail"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.BillEmail = dr["BillEmail"].ToString().Substring(0, 100);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.BillEmail = dr["BillEmail"].ToString();
                                }
                            }
                            else
                                refundReceipt.BillEmail = dr["BillEmail"].ToString();
                        }
                        else
                            refundReceipt.BillEmail = dr["BillEmail"].ToString();
                    }

                    if (dt.Columns.Contains("PaymentRefNumber") && dr["PaymentRefNumber"].ToString() != string.Empty)
                    {
                        if (dr["PaymentRefNumber"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This PaymentRefNumber (" + dr["PaymentRefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.PaymentRefNumber = dr["PaymentRefNumber"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.PaymentRefNumber = dr["PaymentRefNumber"].ToString();
                                }
                            }
                            else
                                refundReceipt.PaymentRefNumber = dr["PaymentRefNumber"].ToString();
                        }
                        else
                            refundReceipt.PaymentRefNumber = dr["PaymentRefNumber"].ToString();
                    }

                    OnlineEntities.PaymentMethodRef PaymentMethodRef1 = new OnlineEntities.PaymentMethodRef();
                    if (dt.Columns.Contains("PaymentMethodRef") && dr["PaymentMethodRef"].ToString() != string.Empty)
                    {
                        if (dr["PaymentMethodRef"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This PaymentMethodRef (" + dr["PaymentMethodRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    PaymentMethodRef1.Name = dr["PaymentMethodRef"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    PaymentMethodRef1.Name = dr["PaymentMethodRef"].ToString();
                                }
                            }
                            else
                                PaymentMethodRef1.Name = dr["PaymentMethodRef"].ToString();
                        }
                        else
                            PaymentMethodRef1.Name = dr["PaymentMethodRef"].ToString();
                    }

                    if (PaymentMethodRef1.Name != null)
                    {
                        refundReceipt.PaymentMethodRef.Add(PaymentMethodRef1);
                    }

                    OnlineEntities.DepositToAccountRef DepositToAccountRef1 = new OnlineEntities.DepositToAccountRef();

                    if (dt.Columns.Contains("DepositToAccountRef") && dr["DepositToAccountRef"].ToString() != string.Empty)
                    {
                        if (dr["DepositToAccountRef"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This DepositToAccountRef (" + dr["DepositToAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    DepositToAccountRef1.Name = dr["DepositToAccountRef"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    DepositToAccountRef1.Name = dr["DepositToAccountRef"].ToString();
                                }
                            }
                            else
                                DepositToAccountRef1.Name = dr["DepositToAccountRef"].ToString();
                        }
                        else
                            DepositToAccountRef1.Name = dr["DepositToAccountRef"].ToString();
                    }

                    if (DepositToAccountRef1.Name != null)
                    {
                        refundReceipt.DepositToAccountRef.Add(DepositToAccountRef1);
                    }

                    if (dt.Columns.Contains("ApplyTaxAfterDiscount"))
                    {
                        if (dr["ApplyTaxAfterDiscount"].ToString() != "<None>" || dr["ApplyTaxAfterDiscount"].ToString() != string.Empty)
                        {
                            int applyTaxAfterDiscountCode = 0;

                            if (int.TryParse(dr["ApplyTaxAfterDiscount"].ToString(), out applyTaxAfterDiscountCode))
                                refundReceipt.ApplyTaxAfterDiscount = Convert.ToInt32(dr["ApplyTaxAfterDiscount"].ToString()) > 0 ? "true" : "false";
                            else
                            {
                                string applyTaxAfterDiscountString = string.Empty;
                                if (dr["ApplyTaxAfterDiscount"].ToString().ToLower() == "true")
                                    refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString().ToLower();
                                else if (dr["ApplyTaxAfterDiscount"].ToString().ToLower() != "false")
                                    applyTaxAfterDiscountString = "ApplyTaxAfterDiscount";
                                else
                                    refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString().ToLower();

                                if (applyTaxAfterDiscountString != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ApplyTaxAfterDiscount(" + dr["ApplyTaxAfterDiscount"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (System.Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString();
                                        }
                                        else if (System.Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString();
                                        }
                                    }
                                    else
                                        refundReceipt.ApplyTaxAfterDiscount = dr["ApplyTaxAfterDiscount"].ToString();
                                }
                            }
                        }
                    }

                    OnlineEntities.CurrencyRef CurrencyRef1 = new OnlineEntities.CurrencyRef();
                    if (dt.Columns.Contains("CurrencyRef") && dr["CurrencyRef"].ToString() != string.Empty)
                    {
                        if (dr["CurrencyRef"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This CurrencyRef (" + dr["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    CurrencyRef1.Name = dr["CurrencyRef"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    CurrencyRef1.Name = dr["CurrencyRef"].ToString();
                                }
                            }
                            else
                                CurrencyRef1.Name = dr["CurrencyRef"].ToString();
                        }
                        else
                            CurrencyRef1.Name = dr["CurrencyRef"].ToString();
                    }

                    if (CurrencyRef1.Name != null)
                    {
                        refundReceipt.CurrencyRef.Add(CurrencyRef1);
                    }

                    if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                    {
                        decimal exchange;
                        if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out exchange))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This ExchangeRate( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.ExchangeRate = dr["ExchangeRate"].ToString();
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.ExchangeRate = dr["ExchangeRate"].ToString();
                                }
                            }
                            else
                                refundReceipt.ExchangeRate = dr["ExchangeRate"].ToString();
                        }
                        else
                            refundReceipt.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExchangeRate"].ToString()));
                    }

                    if (dt.Columns.Contains("GlobalTaxCalculation") && dr["GlobalTaxCalculation"].ToString() != string.Empty)
                    {
                        if (dr["GlobalTaxCalculation"].ToString().Length > 20)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgRes = DataProcessingBlocks.CommonUtilities.ShowMessage("This GlobalTaxCalculation (" + dr["GlobalTaxCalculation"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (System.Convert.ToString(dlgRes) == "Cancel")
                                {
                                    continue;
                                }
                                else if (System.Convert.ToString(dlgRes) == "No")
                                {
                                    return null;
                                }
                                else if (System.Convert.ToString(dlgRes) == "Ignore")
                                {
                                    refundReceipt.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString().Substring(0, 20);
                                }
                                else if (System.Convert.ToString(dlgRes) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    refundReceipt.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                                }
                            }
                            else
                                refundReceipt.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                        }
                        else
                            refundReceipt.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                    }

                    #endregion

                    RefundReceiptEntryCollections.Add(refundReceipt);
                }
            }

            return RefundReceiptEntryCollections;
        }
        #endregion
    }
}
