/*
 * Holds one sales order line whose string setters cap each value at a fixed length by keeping only
 * its leading characters, so oversized input is cut rather than rejected. The limits are 30 for
 * invoice number, shipping method, PO number and comment; 36 for customer ID; 60 for the ship-to
 * address; 40 for each ship-to address line; and 25 for item number. The dates and the two int
 * properties are stored unchanged. The backing fields come from BaseSalesOrderList.
 */
using System;
using System.Collections.Generic;

namespace Streams
{
    public class MyobSalesOrderList : BaseSalesOrderList
    {
        // constructor

        public MyobSalesOrderList()
        {
        }

        // properties

        public String InvoiceNumber
        {
            get
            {
                return m_invoiceNumber;
            }
            set
            {
                // A null value throws NullReferenceException at value.Length, and the same holds
                // for every truncating setter below.
                if (value.Length > 30)
                {
                    // Remove(30, Length - 30) deletes everything from index 30 onward, so a
                    // 45-character value loses 15 characters and keeps its first 30; that kept
                    // part is not trimmed.
                    m_invoiceNumber = value.Remove(30, (value.Length - 30));
                }
                else
                {
                    // Only values of 30 characters or fewer are trimmed, so " INV-7 " is stored as
                    // "INV-7", while a longer value keeps any spaces in its first 30 characters.
                    m_invoiceNumber = value.ToString().Trim();
                }
            }
        }

        public String CustomerID
        {
            get
            {
                return (m_customerId);
            }
            set
            {
                if (value.Length > 36)
                {
                    // A 40-character ID keeps its first 36 characters, and shorter IDs are stored
                    // without trimming.
                    m_customerId = value.Remove(36, (value.Length - 36));
                }
                else
                {
                    m_customerId = value;
                }
            }
        }

        public String PromisedDate
        {
            get
            {
                return (m_promisedDate);
            }
            set
            {
                // PromisedDate and InvoiceDate accept any string, with no length cap or date
                // parsing, so format checks fall to the caller.
                m_promisedDate = value;
            }
        }

        public String InvoiceDate
        {
            get
            {
                return (m_invoiceDate);
            }
            set
            {
                m_invoiceDate = value;
            }
        }

        public String ShipToAddress
        {
            get
            {
                return (m_shipToAddress);
            }
            set
            {
                // The single ship-to address allows 60 characters, while each of the four lines
                // below allows 40, and setting one does not change the others.
                if (value.Length > 60)
                {
                    m_shipToAddress = value.Remove(60, (value.Length - 60));
                }
                else
                {
                    m_shipToAddress = value;
                }
            }
        }

        public String ShipToAddressLine1
        {
            get
            {
                return (m_shipToAddressLine1);
            }
            set
            {
                // A value of exactly 40 characters takes the else branch and is stored whole, so
                // truncation starts at 41 characters.
                if (value.Length > 40)
                {
                    m_shipToAddressLine1 = value.Remove(40, (value.Length - 40));
                }
                else
                {
                    m_shipToAddressLine1 = value;
                }
            }
        }

        public String ShipToAddressLine2
        {
            get
            {
                return (m_shipToAddressLine2);
            }
            set
            {
                if (value.Length > 40)
                {
                    m_shipToAddressLine2 = value.Remove(40, (value.Length - 40));
                }
                else
                {
                    m_shipToAddressLine2 = value;
                }
            }
        }

        public String ShipToAddressLine3
        {
            get
            {
                return (m_shipToAddressLine3);
            }
            set
            {
                if (value.Length > 40)
                {
                    m_shipToAddressLine3 = value.Remove(40, (value.Length - 40));
                }
                else
                {
                    m_shipToAddressLine3 = value;
                }
            }
        }

        public String ShipToAddressLine4
        {
            get
            {
                return (m_shipToAddressLine4);
            }
            set
            {
                if (value.Length > 40)
                {
                    m_shipToAddressLine4 = value.Remove(40, (value.Length - 40));
                }
                else
                {
                    m_shipToAddressLine4 = value;
                }
            }
        }

        public String ShippingMethod
        {
            get
            {
                return m_shippingMethod;
            }
            set
            {
                if (value.Length > 30)
                {
                    m_shippingMethod = value.Remove(30, (value.Length - 30));
                }
                else
                {
                    m_shippingMethod = value;
                }
            }
        }

        public String CustomerPONumber
        {
            get
            {
                return m_customerPoNumber;
            }
            set
            {
                if (value.Length > 30)
                {
                    m_customerPoNumber = value.Remove(30, (value.Length - 30));
                }
                else
                {
                    m_customerPoNumber = value;
                }
            }
        }

        public String Comment
        {
            get
            {
                return m_Comment;
            }
            set
            {
                // Comment is capped at 30 characters like the invoice number, but it is never
                // trimmed.
                if (value.Length > 30)
                {
                    m_Comment = value.Remove(30, (value.Length - 30));
                }
                else
                {
                    m_Comment = value;
                }
            }
        }        

        public int LineNumber
        {
            get
            {
                return m_lineNumber;
            }
            set
            {
                // LineNumber accepts any int, including zero and negatives, and nothing checks its
                // order or uniqueness across lines.
                m_lineNumber = value;
            }
        }

        public String ItemNumber
        {
            get
            {
                return m_itemNumber;
            }
            set
            {
                if (value.Length > 25)
                {
                    // Item numbers longer than 25 characters keep only their first 25, so a
                    // 32-character value loses its last 7.
                    m_itemNumber = value.Remove(25, (value.Length - 25));
                }
                else
                {
                    m_itemNumber = value;
                }
            }
        }

        public int Quantity
        {
            get
            {
                return m_quantity;
            }
            set
            {
                // Quantity is stored as given, with no range check, so zero or negative quantities
                // pass through.
                m_quantity = value;
            }
        }  
    }
}
