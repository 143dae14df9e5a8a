/*
 * Writes pipe-delimited lines for purchase orders into text files and checks purchase numbers in a
 * DataSet. ConvertToISISstreams creates a new timestamped .ism file holding an HD header line.
 * ConvertToPT1ISISstreams and ConvertToPT2ISISstreams append one PT1 or PT2 line to whatever path
 * they are given. Given the path ConvertToISISstreams returns, their lines follow the header. Each
 * writer stores the path it used in FileName. ISMPurchaseOrderValidation asks the user about each
 * short purchase number and drops rows the user cancels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DataProcessingBlocks;

namespace Streams
{
    public class PurchaseOrderListController : System.Collections.CollectionBase
    {
        /// <summary>
        /// Add appends here, not to the base collection's InnerList, so the inherited Count does
        /// not include these entries.
        /// </summary>
        List<MyobPurchaseOrderList> myobPurchaseOrderList = null;

        string m_FileName = string.Empty;

        public PurchaseOrderListController()
        {
            myobPurchaseOrderList = new List<MyobPurchaseOrderList>();
        }

        public string FileName
        {
            get
            {
                return m_FileName;
            }

            set
            {
                m_FileName = value;
            }
        }

        public void Add(MyobPurchaseOrderList purchaseOrder)
        {
            myobPurchaseOrderList.Add(purchaseOrder);
        }


        /// <summary>
        /// To validate purchase order of ISM message.
        /// Purchase number length should be at least 4 character long.
        /// </summary>
        /// <param name="PurchaseOrderData">PurchaseOrder Data stored in dataset</param>
        /// <returns></returns>
        public DataSet ISMPurchaseOrderValidation(DataSet PurchaseOrderData)
        {

            // Removing a row shifts the later rows down, so i is stepped back to revisit that
            // index; for example, removing row 2 moves row 3 into slot 2, which is checked next.
            for (int i = 0; i < PurchaseOrderData.Tables[0].Rows.Count; i++)
            {
                // Only a present, non-empty purchase number shorter than 4 characters triggers the
                // prompt: "PO1" is flagged, "PO12" and "" are not.
                if (PurchaseOrderData.Tables[0].Columns.Contains(DataProcessingBlocks.MyobPurchaseOrderColumns.PurchaseNumber.ToString().ToUpper()) && PurchaseOrderData.Tables[0].Rows[i][DataProcessingBlocks.MyobPurchaseOrderColumns.PurchaseNumber.ToString()].ToString() != string.Empty && PurchaseOrderData.Tables[0].Rows[i][DataProcessingBlocks.MyobPurchaseOrderColumns.PurchaseNumber.ToString().ToUpper()].ToString().Length < 4)
                {
                    string MsgError = "The Purchase number should be at least 4 character long.If you press cancel this record will not be added to ISM Message.If Ignore it will proceed.";
                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMappingMessage(MsgError, System.Windows.Forms.MessageBoxIcon.Warning);
                    // Only Cancel removes the row; any other dialog result keeps it.
                    if (Convert.ToString(result) == "Cancel")
                    {
                        PurchaseOrderData.Tables[0].Rows.Remove(PurchaseOrderData.Tables[0].Rows[i]);
                        PurchaseOrderData.Tables[0].AcceptChanges();
                        i = i - 1;

                    }
                }
            }

            // Commits pending changes and returns the same DataSet instance, modified in place.
            PurchaseOrderData.Tables[0].AcceptChanges();

            return PurchaseOrderData;
        }


        /// <summary>To Get Document Details.</summary>       
        /// <returns>Document Details are returned into stream section,subsection,sequence ordered</returns>
        public string ConvertToPT1ISISstreams(MyobPurchaseOrderList purchaseOrderData, string FilePath)
        {
            try
            {
                string ISISstreamsFile = FilePath;

                if (!System.IO.File.Exists(ISISstreamsFile))
                {
                    System.IO.FileStream file = System.IO.File.Create(ISISstreamsFile);
                    file.Close();
                }
                System.IO.StreamWriter output = new System.IO.StreamWriter(ISISstreamsFile, true);
                // Output is PT1|A|purchase number||supplier ID|promised date, with an empty fourth
                // field; for example PO1234 and S01 give PT1|A|PO1234||S01| followed by the date.
                output.WriteLine("PT1" + "|".ToString() + "A" + "|".ToString() + purchaseOrderData.PurchaseNumber + "|".ToString() + string.Empty + "|".ToString() + purchaseOrderData.SupplierID + "|".ToString() + purchaseOrderData.PromisedDate);
                FileName = ISISstreamsFile;
                output.Close();
                return ISISstreamsFile;
            }
            catch (Exception ex)
            {
                // This writer logs and returns an empty string on failure, while the PT2 and
                // header writers log and throw.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }

        }
        /// <summary>To Get Document Details.</summary>       
        /// <returns>Document Details are returned into stream section,subsection,sequence ordered</returns>
        public string ConvertToPT2ISISstreams(MyobPurchaseOrderList purchaseOrderData, string FilePath)
        {
            try
            {
                string ISISstreamsFile = FilePath;

                if (!System.IO.File.Exists(ISISstreamsFile))
                {
                    System.IO.FileStream file = System.IO.File.Create(ISISstreamsFile);
                    file.Close();
                }
                System.IO.StreamWriter output = new System.IO.StreamWriter(ISISstreamsFile, true);
                // Output is PT2||purchase number|item number|quantity, with an empty second field.
                output.WriteLine("PT2" + "|".ToString() + string.Empty + "|".ToString() + purchaseOrderData.PurchaseNumber + "|".ToString() + purchaseOrderData.ItemNumber + "|".ToString() + purchaseOrderData.Quantity);
                FileName = ISISstreamsFile;
                output.Close();
                return ISISstreamsFile;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // The new Exception carries no inner exception, so the details are only in the
                // error log.
                throw new Exception();
            }

        }
        /// <summary>To Get Document Details.</summary>       
        /// <returns>Document Details are returned into stream section,subsection,sequence ordered</returns>
        public string ConvertToISISstreams(string FilePath, string ClientID)
        {
            string ISISstreamsFile;
            try
            {
                // Name is the folder, then \PT, a 14-digit timestamp to the second and .ism; two
                // calls within the same second produce the same name.
                ISISstreamsFile = FilePath + @"\PT" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".ism";

                if (!System.IO.File.Exists(ISISstreamsFile))
                {
                    System.IO.FileStream file = System.IO.File.Create(ISISstreamsFile);
                    file.Close();
                }
                else
                {
                    // An existing file with that name is deleted and recreated, so a header
                    // written earlier in the same second is replaced.
                    System.IO.File.Delete(ISISstreamsFile);
                    System.IO.FileStream file = System.IO.File.Create(ISISstreamsFile);
                    file.Close();
                }

                System.IO.StreamWriter output = new System.IO.StreamWriter(ISISstreamsFile, true);
                // Header line is HD|client ID|PT.
                output.WriteLine("HD" + "|".ToString() + ClientID + "|".ToString() + "PT");
                this.FileName = ISISstreamsFile;
                output.Close();
                return ISISstreamsFile;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                throw new Exception();
            }

        }

    }
}
