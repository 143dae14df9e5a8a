/*
 * Turns one item-receipt record, given as an array of text fields, into a row in an in-memory
 * DataTable. ExportToMYOB reads the fields by position and reformats the 14-digit timestamp into
 * the current culture's short date layout. It fills a new ItemReceipt and passes it to
 * AddItemReceiptToMYOb on the instance it was called on. That method looks up the item's
 * tax-inclusive last purchase price and buy tax code in the MYOB database and works out a line
 * total. It then loads the row into that instance's dtItmRpt and bumps its count. GetInstance
 * hands out one shared instance, so calls made through it share that table and counter.
 */
using System;
using System.Windows.Forms;
using MYOBEntities;
using System.Data;
using DataProcessingBlocks;

namespace MYOBEntities
{
    /// <summary>
    /// Item Receipt.
    /// </summary>
    /// <remarks>
    /// Use this class to capture the details of Item Receipt.
    /// Support methods are for adding item receipts.
    /// </remarks>
    public class ItemReceipt
    {
        # region "Private Data Members"

        /// <summary>
        /// Shared instance that GetInstance creates on first use and returns on every later call.
        /// </summary>
        private static ItemReceipt m_ItemReceipt;

        private string m_PurchaseNumber;
        private string m_CoLastName;
        private string m_ShippingDate;
        private string m_ItemNumber;
        private int m_Quantity;
        private string m_Comment;
        /// <summary>
        /// Receives one row per added receipt, but only while it is non-null; the eleven values
        /// passed to LoadDataRow must match its column order.
        /// </summary>
        private DataTable dtItmRpt;
        /// <summary>
        /// Goes up once for each AddItemReceiptToMYOb call that gets past the price query, even
        /// when dtItmRpt is null and no row is stored.
        /// </summary>
        private int count = 0;
        #endregion

        /// <summary>
        /// Class constructor
        /// </summary>
        public ItemReceipt()
        {
        }

        #region "Public Properties"
        public string PurchaseNumber { get { return m_PurchaseNumber; } set { m_PurchaseNumber = value; } }

        public string ShippingDate { get { return m_ShippingDate; } set { m_ShippingDate = value; } }

        public string CoLastName { get { return m_CoLastName; } set { m_CoLastName = value; } }

        public string Comment { get { return m_Comment; } set { m_Comment = value; } }

        public string ItemNumber { get { return m_ItemNumber; } set { m_ItemNumber = value; } }

        public int Quantity { get { return m_Quantity; } set { m_Quantity = value; } }
        #endregion

        #region "Public Methods & Functions"

        /// <summary>
        ///     Creates new Instanace of the class 
        /// </summary>
        /// <returns>new Instance of ItemReceipt</returns>
        public static ItemReceipt GetInstance()
        {
            // Lazy creation: the first call builds the instance and every later call returns that
            // same object.
            if (m_ItemReceipt == null)
            {
                m_ItemReceipt = new ItemReceipt();
            }
            return m_ItemReceipt;
        }

        /// <summary>
        /// Adds Item Receipt to MYOB
        /// </summary>
        /// <param name="objItemReceipt">object of ItemReceipt</param>
        /// <returns>string</returns>
        public string AddItemReceiptToMYOb(ItemReceipt objItemReceipt)
        {
            // Doubling each apostrophe keeps it inside the quoted SQL literal, so O'Brien becomes
            // O''Brien; a null item number becomes an empty string.
            string itemNumberValue = (objItemReceipt.ItemNumber ?? string.Empty).Replace("'", "''");

            // get and calculate the ExTaxTotal
            string sqlexTaxPrice = string.Format("SELECT TaxInclusiveLastPurchasePrice FROM ITEMS WHERE ITEMNUMBER='{0}'", itemNumberValue);
            // A failed price query records nothing.
            object exTaxPrice = 0;
            // When this query fails, the tax code query is never run and count is left unchanged.
            try
            {
                exTaxPrice = MYOBConnection.GetInstance().GetSingleValues(sqlexTaxPrice);
            }
            catch
            {
                return string.Empty;
            }

            // get the tax code
            string sqlTaxCode = string.Format("SELECT T.TAXCODE FROM TAXCODES T JOIN ITEMS I ON I.BUYTAXCODEID = T.TAXCODEID WHERE I.ITEMNUMBER ='{0}'", itemNumberValue);
            object taxCode = null;
            // A failed tax code lookup is swallowed, so typeTaxCode stays empty and the row is
            // still recorded.
            try
            {
                taxCode = MYOBConnection.GetInstance().GetSingleValues(sqlTaxCode);
            }
            catch
            {                
            }
            string typeTaxCode=string.Empty;
            if (taxCode != null)
            {
                typeTaxCode = taxCode.ToString();
            }
            // With no matching item the query can give null; setting it to 0 keeps
            // exTaxPrice.ToString() in the row from failing and makes the total 0.
            if (exTaxPrice == null)
            {
                exTaxPrice = 0;
            }

            // Line total is price times quantity, for example 12.50 × 4 = 50.00; a quantity of 0
            // gives 0.
            decimal totalAmtUnincldGST = (Convert.ToDecimal(exTaxPrice) * Convert.ToDecimal(objItemReceipt.Quantity));            
            if (dtItmRpt != null)
            {
                // With acceptChanges true, LoadDataRow updates the row whose primary key matches,
                // or adds a new one, and commits it; Quantity fills three consecutive columns.
                dtItmRpt.LoadDataRow(new object[] {
                objItemReceipt.PurchaseNumber,
                objItemReceipt.CoLastName,
                objItemReceipt.ShippingDate,
                objItemReceipt.ItemNumber,
                objItemReceipt.Quantity.ToString(),
                objItemReceipt.Quantity.ToString(),
                objItemReceipt.Quantity.ToString(),
                objItemReceipt.Comment,
                exTaxPrice.ToString(),
                totalAmtUnincldGST.ToString(),
                typeTaxCode}, true);
            }
            count++;
            // Every path that does not throw returns an empty string, so the result carries no
            // success or failure signal.
            return string.Empty;

        }

        /// <summary>
        /// This function Exports the Item Receipt to MYOB
        /// </summary>
        /// <param name="ItemReceiveStreams">possible values:"Record", "PurchaseNumber", "ItemReceiptNumber", "CoLastName", "PurchaseOrderDate", "ItemNumber", "Quantity","Comment"</param>
        /// <returns>string</returns>
        public string ExportToMYOB(string[] ItemReceiveStreams)
        {
            string strExportStatus = string.Empty;
            // A fresh object per call keeps the shared instance's own properties untouched; only
            // its table and counter change.
            ItemReceipt objItemReceipt = new ItemReceipt();

            //Get current Date Format
            string CurrentShortDatePattern = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;

            // Splits the culture's short date pattern on "/", "." or "-"; the pieces are joined
            // again with "/", which a format string writes as the culture's date separator.
            string[] DateSeperator = CurrentShortDatePattern.Split(new char[] { '/', '.', '-' });

            string ItemsReceiptShippingDate = string.Empty;
            // Builds a two-digit output format from the culture pattern, for example M/d/yyyy
            // becomes MM/dd/yyyy and dd.MM.yyyy becomes dd/MM/yyyy; pieces such as yy or MMM fall
            // to default and are dropped.
            for (int dsep = 0; dsep < DateSeperator.Length; dsep++)
            {
                try
                {


                    switch (DateSeperator[dsep])
                    {
                        case "d":
                            ItemsReceiptShippingDate = ItemsReceiptShippingDate + DateSeperator[dsep] + "d/";
                            break;
                        case "dd":
                            ItemsReceiptShippingDate = ItemsReceiptShippingDate + DateSeperator[dsep] + "/";
                            break;
                        case "M":
                            ItemsReceiptShippingDate = ItemsReceiptShippingDate + DateSeperator[dsep] + "M/";
                            break;
                        case "MM":
                            ItemsReceiptShippingDate = ItemsReceiptShippingDate + DateSeperator[dsep] + "/";
                            break;
                        case "yyyy":
                            ItemsReceiptShippingDate = ItemsReceiptShippingDate + DateSeperator[dsep] + "/";
                            break;
                        default:
                            break;
                    }
                }

                catch
                {
                }
            }
            // Each kept piece ends in "/", so the last one is trimmed off.
            ItemsReceiptShippingDate = ItemsReceiptShippingDate.TrimEnd('/');


            // Index 1 is the purchase number; when it is blank a warning is shown but processing
            // carries on with an empty value.
            objItemReceipt.PurchaseNumber = ItemReceiveStreams[1].ToString().Trim();
            if (ItemReceiveStreams[1].Trim() == string.Empty)
            {
                System.Windows.Forms.MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG086"),
                "Weltevia Axis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            // Index 3 is read next; index 2 is never used.
            objItemReceipt.CoLastName = ItemReceiveStreams[3].ToString().Trim();


            try
            {

                // Index 4 must be exactly 14 digits (year, month, day, hour, minute, second);
                // otherwise the exception is swallowed and ShippingDate stays null.
                DateTime ItemsReceiptShippingDateTime = DateTime.ParseExact(ItemReceiveStreams[4].Trim(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                objItemReceipt.ShippingDate = ItemsReceiptShippingDateTime.ToString(ItemsReceiptShippingDate);
            }
            catch
            {
            }

            // Blank item number or quantity only raises a warning; a blank quantity then makes
            // Convert.ToInt32 throw a FormatException out of this method.
            if (ItemReceiveStreams[5].Trim() == string.Empty)
            {
                System.Windows.Forms.MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG084"),
                "Weltevia Axis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            if (ItemReceiveStreams[6].Trim() == string.Empty)
            {
                System.Windows.Forms.MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG085"),
                "Weltevia Axis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            objItemReceipt.ItemNumber = ItemReceiveStreams[5].ToString().Trim();


            // Non-numeric text here throws FormatException, which is not caught in this method.
            objItemReceipt.Quantity = Convert.ToInt32(ItemReceiveStreams[6].ToString().Trim());

            // Index 7 is optional: a seven-element array throws IndexOutOfRangeException here,
            // which is caught and leaves the comment empty, while shorter arrays fail on the
            // earlier reads.
            try{
                objItemReceipt.Comment = ItemReceiveStreams[7].ToString().Trim();
            }

            catch
            {
                objItemReceipt.Comment = string.Empty;
            }

            // Hands off to this instance, so the row goes into this object's dtItmRpt.
            strExportStatus = AddItemReceiptToMYOb(objItemReceipt);
            return strExportStatus;
        }
        #endregion
    }
}
