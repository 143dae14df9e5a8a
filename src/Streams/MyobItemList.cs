/*
 * Inventory item record whose setters cap field lengths before storing into inherited fields:
 * ItemNumber 25, ItemName 60, SupplierItemNumber 60 and SellUnitMeasure 20 characters.
 * BaseSellingPrice and CustomField1 are stored as given. Over-long values keep their leading
 * characters, and a null passed to a capped setter throws.
 */
using System;
using System.Collections.Generic;

namespace Streams
{
    public class MyobItemList : BaseItemList
    {
        public string ItemNumber
        {
            get
            {
                return this.m_itemnumber;
            }
            set
            {
                // Length is checked before trimming: a short number such as " X1 " is trimmed to
                // "X1", but one over 25 characters is cut to 25 without trimming.
                if (value.Length > 25)
                {
                    this.m_itemnumber = value.Remove(25, value.Length - 25);
                }
                else
                {
                    this.m_itemnumber = value.ToString().Trim();
                }
            }
        }

        public string ItemName
        {
            get
            {
                return this.m_itemname;
            }
            set
            {
                if (value.Length > 60)
                {
                    this.m_itemname = value.Remove(60, value.Length - 60);
                }
                else
                {
                    this.m_itemname = value;
                }
            }
        }

        public string SupplierItemNumber
        {
            get
            {
                return this.m_supplieritemnumber;
            }
            set
            {
                if (value.Length > 60)
                {
                    this.m_supplieritemnumber = value.Remove(60, value.Length - 60);
                }
                else
                {
                    this.m_supplieritemnumber = value;
                }
            }
        }
        public string BaseSellingPrice
        {
            get
            {
                return this.m_basesellingprice;
            }
            set
            {
                // The price is kept as a string, with no numeric parsing or range check.
                this.m_basesellingprice = value;
            }
        }

        public string SellUnitMeasure
        {
            get
            {
                return this.m_sellunitmeasure;
            }
            set
            {
                // Unit of measure keeps its first 20 characters.
                if (value.Length > 20)
                {
                    this.m_sellunitmeasure = value.Remove(20, value.Length - 20);
                }
                else
                {
                    this.m_sellunitmeasure = value;
                }
            }
        }

        public string CustomField1
        {
            get
            {
                return this.m_customfield1;
            }
            set
            {
                // The custom field is stored uncapped.
                this.m_customfield1 = value;
            }
        }

    }
}
