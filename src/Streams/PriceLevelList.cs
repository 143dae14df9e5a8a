/*
 * Holds one price level as plain get/set properties over fields inherited from BasePriceLevelList,
 * with no checks or conversion, so every scalar such as TimeCreated or IsActive stays the text
 * read from the reply. The four array properties form parallel per-item slots that
 * PriceLevelListCollection allocates and fills, so index k of each describes the same per-item
 * price entry.
 */
namespace Streams
{
    public class PriceLevelList : BasePriceLevelList
    {
        #region Public Properties
        public string ListID
        {
            get
            {
                return m_ListID;
            }
            set
            {
                m_ListID = value;
            }
        }


        public string TimeCreated
        {
            get
            {
                return m_TimeCreated;
            }
            set
            {
                m_TimeCreated = value;

            }
        }


        public string TimeModified
        {
            get
            {
                return m_TimeModified;
            }
            set
            {
                m_TimeModified = value;
            }

        }


        public string EditSequence
        {
            get
            {
                return m_EditSequence;
            }
            set
            {
                m_EditSequence = value;
            }
        }


        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public string IsActive
        {
            get
            {
                return m_IsActive;
            }
            set
            {
                m_IsActive = value;
            }
        }

        public string PriceLevelType
        {
            get
            {
                return m_PriceLevelType;
            }
            set
            {
                m_PriceLevelType = value;
            }
        }

        public string PriceLevelFixedPercentage
        {
            get
            {
                return m_PriceLevelFixedPercentage;
            }
            set
            {
                m_PriceLevelFixedPercentage = value;
            }
        }
        public string[] LineID
        {
            get
            {
                return m_LineID;
            }
            set
            {
                m_LineID = value;
            }
        }

        /// <summary>
        /// Reads and writes m_ItemRefFullName: the loader puts the item's full name here, not a
        /// list ID, at the same index as that entry's price values.
        /// </summary>
        public string[] ItemRef
        {
            get
            {
                return m_ItemRefFullName;
            }
            set
            {
                m_ItemRefFullName = value;
            }
        }

        /// <summary>
        /// Nullable per slot: an entry with no CustomPrice element, and each unused slot past the
        /// last entry, stays null instead of 0.
        /// </summary>
        public decimal?[] CustomPrice
        {
            get
            {
                return m_CustomPrice;
            }
            set
            {
                m_CustomPrice = value;
            }
        }
        /// <summary>
        /// Kept as the raw text from the reply, while CustomPrice is parsed to decimal.
        /// </summary>
        public string[] CustomPricePercent
        {
            get
            {
                return m_CustomPricePer;
            }
            set
            {
                m_CustomPricePer = value;
            }
        }

        /// <summary>
        /// Reads and writes m_CurrencyRefFullName; the loader stores the CurrencyRef element's
        /// InnerText, which joins the text of all its child elements.
        /// </summary>
        public string CurrencyRef
        {
            get
            {
                return m_CurrencyRefFullName;
            }
            set
            {
                m_CurrencyRefFullName = value;
            }
        }
        #endregion
    }
}
