/*
 * Invoice line record whose setters cap field lengths before storing into inherited fields:
 * InvoiceNumber 30, CustomerID 36, ShipToAddress 60, each ShipToAddressLine 40, ShippingMethod 30,
 * CustomerPONumber 30, Comment 30 and ItemNumber 25 characters. Over-long values keep their
 * leading characters, while the dates, LineNumber and Quantity are stored as given. A null passed
 * to a capped setter throws when its Length is read.
 */
using System;
using System.Collections.Generic;

namespace Streams
{
    public class MYOBInvoiceList : BaseInvoicesList
    {
        public string InvoiceNumber
        {
            get
            {
                return this.m_invoiceNumber;
            }
            set
            {
                // Length is tested before trimming, so only values of 30 or fewer characters are
                // trimmed. "  A12  " becomes "A12", but a 32-character value is cut to 30 with any
                // spaces at either end kept, and leading spaces count toward the limit.
                if (value.Length > 30)
                {
                    this.m_invoiceNumber = value.Remove(30, value.Length - 30);
                }
                else
                {
                    this.m_invoiceNumber = value.ToString().Trim();
                }
            }
        }

        public string CustomerID
        {
            get
            {
                return this.m_customerId;
            }
            set
            {
                if (value.Length > 36)
                {
                    // CustomerID keeps its first 36 characters, e.g. a 40-character id loses its
                    // last 4.
                    this.m_customerId = value.Remove(36, value.Length - 36);
                }
                else
                {
                    this.m_customerId = value;
                }
            }
        }
        public string PromisedDate
        {
            get
            {
                return this.m_promisedDate;
            }
            set
            {
                // Dates are kept as raw strings with no parsing or format check, so whatever
                // format the caller supplies is stored.
                this.m_promisedDate = value;
            }
        }
        public string InvoiceDate
        {
            get
            {
                return this.m_invoiceDate;
            }
            set
            {
                this.m_invoiceDate = value;
            }
        }

        public string ShipToAddress
        {
            get
            {
                return this.m_shipToAddress;
            }
            set
            {
                if (value.Length > 60)
                {
                    // ShipToAddress allows 60 characters, more than the 40 allowed for each
                    // numbered address line below.
                    this.m_shipToAddress = value.Remove(60, value.Length - 60);
                }
                else
                {
                    this.m_shipToAddress = value;
                }
            }
        }
        public string ShipToAddressLine1
        {
            get
            {
                return this.m_shipToAddressLine1;
            }
            set
            {
                // Each of the four address lines is capped independently at 40; text cut from one
                // line is dropped, not moved to the next.
                if (value.Length > 40)
                {
                    this.m_shipToAddressLine1 = value.Remove(40, value.Length - 40);
                }
                else
                {
                    this.m_shipToAddressLine1 = value;
                }
            }
        }
        public string ShipToAddressLine2
        {
            get
            {
                return this.m_shipToAddressLine2;
            }
            set
            {
                if (value.Length > 40)
                {
                    this.m_shipToAddressLine2 = value.Remove(40, value.Length - 40);
                }
                else
                {
                    this.m_shipToAddressLine2 = value;
                }
            }
        }
        public string ShipToAddressLine3
        {
            get
            {
                return this.m_shipToAddressLine3;
            }
            set
            {
                if (value.Length > 40)
                {
                    this.m_shipToAddressLine3 = value.Remove(40, value.Length - 40);
                }
                else
                {
                    this.m_shipToAddressLine3 = value;
                }
            }
        }
        public string ShipToAddressLine4
        {
            get
            {
                return this.m_shipToAddressLine4;
            }
            set
            {
                if (value.Length > 40)
                {
                    this.m_shipToAddressLine4 = value.Remove(40, value.Length - 40);
                }
                else
                {
                    this.m_shipToAddressLine4 = value;
                }
            }
        }
        public string ShippingMethod
        {
            get
            {
                return this.m_shippingMethod;
            }
            set
            {
                // A shipping method over 30 characters keeps its first 30, e.g. 35 characters lose
                // the last 5.
                if (value.Length > 30)
                {
                    this.m_shippingMethod = value.Remove(30, value.Length - 30);
                }
                else
                {
                    this.m_shippingMethod = value;
                }
            }
        }
        public string CustomerPONumber
        {
            get
            {
                return this.m_customerPoNumber;
            }
            set
            {
                // The customer PO number is capped at 30 and kept untrimmed.
                if (value.Length > 30)
                {
                    this.m_customerPoNumber = value.Remove(30, value.Length - 30);
                }
                else
                {
                    this.m_customerPoNumber = value;
                }
            }
        }
        public string Comment
        {
            get
            {
                return this.m_Comment;
            }
            set
            {
                // Comment is capped at 30, the same limit as the invoice and PO numbers.
                if (value.Length > 30)
                {
                    this.m_Comment = value.Remove(30, value.Length - 30);
                }
                else
                {
                    this.m_Comment = value;
                }
            }
        }
        public int LineNumber
        {
            get
            {
                return this.m_lineNumber;
            }
            set
            {
                // Line number and quantity are plain ints with no range check, so zero or negative
                // values are stored.
                this.m_lineNumber = value;
            }
        }

        public string ItemNumber
        {
            get
            {
                return this.m_itemNumber;
            }
            set
            {
                // Item number keeps 25 characters and, unlike InvoiceNumber, is never trimmed.
                if (value.Length > 25)
                {
                    this.m_itemNumber = value.Remove(25, value.Length - 25);
                }
                else
                {
                    this.m_itemNumber = value;
                }
            }
        }
        public int Quantity
        {
            get
            {
                return this.m_quantity;
            }
            set
            {
                this.m_quantity = value;
            }
        }
    }
}
