/*
 * Holds one sale line as text: item number, description, quantity and tax-inclusive price come
 * from the attachment, and AddInvoiceReceiveToMYOb converts quantity and price to decimal when it
 * writes the line.
 */
using System;

namespace FinancialEntities
{
    public class MYOBItems
    {
        private String itemNumber;
        private String description;
        private String quantity;
        private String incTaxPrice;
        private String incTaxAmount;
        private String amountPaid;

        public String ItemNumber
        {
            get { return itemNumber; }
            set { itemNumber = value; }
        }
        public String Description
        {
            get { return description; }
            set { description = value; }
        }
        public String Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public String IncTaxPrice
        {
            get { return incTaxPrice; }
            set { incTaxPrice = value; }
        }
        /// <summary>
        /// ExportToMYOB sets this only for the extra line built from header field 21, with the same
        /// value as IncTaxPrice.
        /// </summary>
        public String IncTaxAmount
        {
            get { return incTaxAmount; }
            set { incTaxAmount = value; }
        }
        public String AmountPaid
        {
            get { return amountPaid; }
            set { amountPaid = value; }
        }
    }
}
