/*
 * Purchase order line record over inherited fields: PurchaseNumber is capped at 30 and ItemNumber
 * at 25 characters, and only values within the limit are trimmed. SupplierID, PromisedDate and
 * Quantity are stored as given.
 */
using System;
using System.Collections.Generic;

namespace Streams
{
    public class MyobPurchaseOrderList : BasePurchaseOrderList
    {

        public string PurchaseNumber
        {

            get
            {
                return this.m_RefNumber;
            }
            set
            {
                // As in the invoice and item records, a value over 30 is truncated untrimmed,
                // while a short one such as " PO7 " becomes "PO7".
                if (value.Length > 30)
                {
                    this.m_RefNumber = value.Remove(30, value.Length - 30);
                }
                else
                {
                    this.m_RefNumber = value.ToString().Trim();
                }
            }
        }
        public string SupplierID
        {
            get
            {
                return this.m_VenderListID;
            }
            set
            {
                this.m_VenderListID = value;
            }
        }


         public string PromisedDate
         {
             get
             {
                 return this.m_ExpectedDate;
             }
             set
             {
                 this.m_ExpectedDate = value;
             }
         }


        public string ItemNumber
        {
            get
            {
                return this.m_ItemRefFullName;
            }
            set
            {
                if (value.Length > 25)
                {
                    this.m_ItemRefFullName = value.Remove(25, value.Length - 25);
                }
                else
                {
                    this.m_ItemRefFullName = value.ToString().Trim();
                }
            }
        }
        public string Quantity
        {
            get
            {
                return this.m_Quantity;
            }
            set
            {
                // Quantity is a string here, not an int as in the invoice line, so it is not
                // checked to be numeric.
                this.m_Quantity = value;
            }
        }

    }
}
