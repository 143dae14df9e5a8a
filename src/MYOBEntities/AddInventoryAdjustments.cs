/*
 * Turns one delimited inventory-adjustment record into an adjustment entry. ExportToMYOB reads
 * positional fields from a string array, reformats the date for the current culture, combines the
 * quantity parts and passes the filled object to AddInventoryAdjustmentsToMYOb. That method looks
 * up the item's tax-inclusive last purchase price by item number and multiplies it by the
 * quantity. It then appends a row to dtInvAdju when that table is present and increments count.
 * Both public methods return an empty string whether or not the record was processed, and
 * GetInstance hands out one shared instance.
 */
using System;
using System.Data;
using DataProcessingBlocks;

namespace MYOBEntities
{
    public class AddInventoryAdjustments
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static AddInventoryAdjustments m_AddInventoryAdjustmetns;
        private string m_AdjustmentDate;
        private string m_ItemNumber;
        private int m_Quantity;
        private string m_Memo;
        private decimal m_Amount;
        /// <summary>
        /// Receives one row per adjustment in the column order date, memo, item number, quantity,
        /// total, unit price; rows are added only when this is non-null.
        /// </summary>
        DataTable dtInvAdju = null;
        /// <summary>
        /// Number of adjustments processed, incremented even when no table row is added.
        /// </summary>
        int count;

        //Constructor
        public AddInventoryAdjustments()
        {
        }

        //Property
        public string AdjustmentDate
        {
            get { return m_AdjustmentDate; }
            set { m_AdjustmentDate = value; }
        }

        public string ItemNumber
        {
            get { return m_ItemNumber; }
            set { m_ItemNumber = value; }
        }

        public int Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public decimal Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        ///<summary>
        ///Purpose:To Create Instance of AddInventoryAdjustmetns Class.
        ///</summary>
        public static AddInventoryAdjustments GetInstance()
        {
            if (m_AddInventoryAdjustmetns == null)
            {
                m_AddInventoryAdjustmetns = new AddInventoryAdjustments();
            }
            return m_AddInventoryAdjustmetns;
        }

        ///<summary>
        ///Purpose:To Save InventoryAdjustments to MYOB moudle.
        ///</summary>
        public string AddInventoryAdjustmentsToMYOb(AddInventoryAdjustments objAddInvAdj)
        {
            string strResult = string.Empty;
            // Single quotes in the item number are doubled so the value stays inside the SQL
            // string literal, for example AB'1 becomes AB''1. A null item number becomes an empty
            // string.
            string cmd = string.Format("SELECT TaxInclusiveLastPurchasePrice FROM ITEMS WHERE ITEMNUMBER='{0}'", (objAddInvAdj.ItemNumber ?? string.Empty).Replace("'", "''"));
            object obj =0;

            try
            {
                // A failed lookup records nothing. A null result is treated as 0, so unknown
                // items are priced at zero.
                obj = MYOBConnection.GetInstance().GetSingleValues(cmd);
            }
            catch
            {
                return strResult;
            }

            if (obj == null)
            {
                obj =0;
            }

            // Total is unit price times quantity, e.g. 12.50 × 4 = 50.00; a negative quantity
            // gives a negative total.
            decimal dec = Convert.ToDecimal(obj) * Convert.ToDecimal(objAddInvAdj.Quantity);
            if (dtInvAdju != null)
            {
                // Passing true to LoadDataRow accepts the change at once, so the new row's state
                // is unchanged rather than added.
                dtInvAdju.LoadDataRow(new object[] { 
                                objAddInvAdj.AdjustmentDate,
                                objAddInvAdj.Memo,                                
                                objAddInvAdj.ItemNumber ,
                                objAddInvAdj.Quantity,
                                dec.ToString(),
                                obj.ToString()
                                }, true);
            }
            count++;

            return "";

        }

        ///<summary>
        ///Purpose:To Export the Invoice Data to MYOB module.
        ///</summary>
        public string ExportToMYOB(string [] InvAdjuStreams)
        {
            try
            {
                string strResult = string.Empty;
                AddInventoryAdjustments objAddInvAdj = new AddInventoryAdjustments();

                string regionName = string.Empty;

                System.Globalization.RegionInfo oRegionInfo = System.Globalization.RegionInfo.CurrentRegion;
                regionName = oRegionInfo.DisplayName; ;

                // Rebuilds the culture's short date pattern with two-digit day and month. For
                // example, "M/d/yyyy" becomes "MM/dd/yyyy". Parts such as "yy" are dropped, and a
                // pattern not split by "/", "." or "-" yields an empty format.
                string datePattern = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;

                string ss = string.Empty;
                try
                {
                    string[] splr = datePattern.Split(new char[] { '/', '.', '-' });
                    for (int p = 0; p < splr.Length; p++)
                    {
                        switch (splr[p])
                        {
                            case "d":
                                ss += splr[p] + "d/";
                                break;
                            case "dd":
                                ss += splr[p] + "/";
                                break;
                            case "M":
                                ss += splr[p] + "M/";
                                break;
                            case "MM":
                                ss += splr[p] + "/";
                                break;
                            case "yyyy":
                                ss += splr[p] + "/";
                                break;
                            default:
                                break;
                        }
                    }
                    // Removes the separator left after the last part. In a DateTime.ToString
                    // custom format "/" stands for the current culture's date separator, so a
                    // "dd.MM.yyyy" culture still gets dots.
                    ss = ss.TrimEnd('/');
                }
                catch
                {
                }

                // Each blank required field only shows a warning and processing continues; a blank
                // date or quantity then fails in the parsing below.
                if (InvAdjuStreams[1].Trim() == string.Empty)
                {
                    System.Windows.Forms.MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG087"), "Weltevia Axis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                if (InvAdjuStreams[2].Trim() == string.Empty)
                {
                    System.Windows.Forms.MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG084"), "Weltevia Axis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                if (InvAdjuStreams[4].Trim() == string.Empty)
                {
                    System.Windows.Forms.MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG085"), "Weltevia Axis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }

                try
                {

                    // The date field must match yyyyMMddHHmmss exactly; if parsing fails, the
                    // empty catch leaves AdjustmentDate unset.
                    DateTime dt = DateTime.ParseExact(InvAdjuStreams[1].Trim(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

                    objAddInvAdj.AdjustmentDate = dt.ToString(ss);
                }
                catch { }
                objAddInvAdj.ItemNumber = InvAdjuStreams[2].Trim();
                    try
                    {
                        // Quantity comes in two parts
                        objAddInvAdj.Quantity = Convert.ToInt32(InvAdjuStreams[3].Trim()+InvAdjuStreams[4].Trim());
                    }
                    catch
                    {
                        // Fallback when the joined text is not an integer. Parts "-" and "5" give
                        // -5 above, while "X" and "5" fail there and give 5 here; a blank or
                        // non-numeric second part throws again, and the outer catch returns an
                        // empty string.
                        objAddInvAdj.Quantity = Convert.ToInt32(InvAdjuStreams[4].Trim());
                    }

                    objAddInvAdj.Memo = InvAdjuStreams[5].Trim();

                strResult = AddInventoryAdjustmentsToMYOb(objAddInvAdj);

                return strResult;
            }
            catch
            {
                // Any failure, including an array with fewer than six entries, ends here with an
                // empty string and nothing recorded.
                return string.Empty;
            }

        }
    }
}
