using System;
using System.IO;
using System.Data;
using DataProcessingBlocks;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Streams
{
    
	#region ItemListController
    /// <summary>
    /// ItemListController is class, to handle MyobItemList objects.
    /// </summary>
    public class ItemListController : CollectionBase
    {
        #region Private member
        private List<MyobItemList> itemList;
         string m_FileName = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public ItemListController()
        {
            itemList = new List<MyobItemList>();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// FileName to get and set the value.
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }
        #endregion

        /// <summary>
        /// To add MyobItemList obj in itemList
        /// </summary>
        /// <param name="item">MyobItemList obj</param>
        public void Add(MyobItemList item)
        {
            itemList.Add(item);
        }

        /// <summary>
        /// To check ItemNumber column is blank or not and  that value is valid decimal when convert it to
        /// ISM message.
        /// if not show message and ask if user want to still want to process those records or not.
        /// </summary>
        /// <param name="ItemData">item records to check</param>
        /// <returns>item records that are kept</returns>
        public DataTable ISMItemValidation(DataTable ItemData)
        {
            
            for (int i = 0; i < ItemData.Rows.Count; i++)
            {
                // The check runs only when the upper-cased ItemNumber column exists. Otherwise the
                // row passes this check.
                if (ItemData.Columns.Contains(MyobItemColumns.ItemNumber.ToString().ToUpper())
                    && ItemData.Rows[i][MyobItemColumns.ItemNumber.ToString().ToUpper()].ToString() == string.Empty)
                {
                    string msg = "The Item number should not be blank." +
                        "If you press cancel this record will not be added to ISM Message." +
                        "If Ignore it will proceed.";
                    DialogResult result =CommonUtilities.ShowMappingMessage(msg, MessageBoxIcon.Exclamation);
                    // Only a Cancel result drops the row. Any other answer, such as Ignore, keeps
                    // it for export.
                    if (Convert.ToString(result) == "Cancel")
                    {
                        ItemData.Rows.Remove(ItemData.Rows[i]);
                        ItemData.AcceptChanges();
                        // Removing the row shifts later rows down one index, so stepping back
                        // makes the loop's i++ revisit this index. The continue skips the price
                        // check for the removed row.
                        i--;
                        continue;
                    }
                }
                    // base selling price convert to decimle check.
                if (ItemData.Columns.Contains(MyobItemColumns.BaseSellingPrice.ToString().ToUpper())
                    && ItemData.Rows[i][MyobItemColumns.BaseSellingPrice.ToString().ToUpper()].ToString() != string.Empty)
                {
                    decimal result = new decimal();
                    // TryParse uses the current culture, so accepted separators depend on the
                    // machine settings.
                    if (!decimal.TryParse(ItemData.Rows[i][MyobItemColumns.BaseSellingPrice.ToString().ToUpper()].ToString(), out result))
                    {
                        string msg = "This Base selling price (" + ItemData.Rows[i][MyobItemColumns.BaseSellingPrice.ToString().ToUpper()].ToString() + ") is not valid for ISM Message." +
                             "If you press cancel this record will not be added to ISM Message." +
                             "If Ignore it will proceed.";
                        DialogResult returnresult = CommonUtilities.ShowMappingMessage(msg, MessageBoxIcon.Exclamation);
                        if (Convert.ToString(returnresult) == "Cancel")
                        {
                            ItemData.Rows.Remove(ItemData.Rows[i]);
                            ItemData.AcceptChanges();
                            // Same step-back as above. This is the last check in the loop body, so
                            // no continue is needed.
                            i--;
                        }
                    }
                }
            }
            ItemData.AcceptChanges();
            return ItemData;
        }

        /// <summary>
        /// To Convert MyobItemList obj into ISM stream value.
        /// </summary>
        /// <param name="itemdata">MyobItemList obj</param>
        /// <param name="FilePath">file path</param>
        /// <returns>file path written to</returns>
        public string ConvertToISISstreams(MyobItemList itemdata, string FilePath)
        {
            try
            {
                
                string FileNameCreated = FilePath;
                if (!File.Exists(FileNameCreated))					
                {
                    FileStream fs = File.Create(FileNameCreated);
                    fs.Close();
                }
                // Opens in append mode, so each call adds one line after the header and earlier
                // items.
                StreamWriter sw = new StreamWriter(FileNameCreated, true);
                // Writes seven pipe-separated fields:
                // IT|U|ItemNumber|ItemName|SupplierItemNumber|BaseSellingPrice|SellUnitMeasure|CustomField1.
                sw.WriteLine("IT" + "|".ToString() + "U" + "|".ToString() + itemdata.ItemNumber + "|".ToString() + itemdata.ItemName + "|".ToString() + itemdata.SupplierItemNumber
                    + "|".ToString() + itemdata.BaseSellingPrice.ToString() + "|".ToString() + itemdata.SellUnitMeasure + "|".ToString() + itemdata.CustomField1);
				FileName=FileNameCreated;
                sw.Close();

                return FileNameCreated;
            }
            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace); 
                // The original message and stack trace go only to the error log. The new exception
                // carries neither.
                throw new Exception();
            }
        }

        /// <summary>
        /// To create a new ISM file with its header line.
        /// </summary>
        /// <param name="FilePath">folder path</param>
        /// <param name="ClientID">client id for the header</param>
        /// <returns>created file path</returns>
        public string ConvertToISISstreams(string FilePath, string ClientID)
        {
            try
            {
                // Produces "IT" plus 14 timestamp digits plus ".ism" under FilePath. Two calls in
                // the same second give the same name.
                string FileNameCreated = FilePath + "\\IT" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".ism";
                
                if (!File.Exists(FileNameCreated))
                {
                    FileStream fs = File.Create(FileNameCreated);
                    fs.Close();
                }
                else
                {
                    // A same-named file is deleted and recreated, so the header is always the
                    // first line.
                    File.Delete(FileNameCreated);
                    FileStream fs = File.Create(FileNameCreated);
                    fs.Close();                    
                }

                StreamWriter sw = new StreamWriter(FileNameCreated, true);
                // Header line is HD|ClientID|IT. Item lines from the other overload are appended
                // after it.
                sw.WriteLine("HD" + "|".ToString() + ClientID + "|".ToString() + "IT");
                FileName = FileNameCreated;
                sw.Close();

                return FileNameCreated;
            }
            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
                throw new Exception();
            }
        }

    }
	#endregion
}
