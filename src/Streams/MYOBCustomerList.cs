/*
 * Customer record whose setters cap field lengths before storing into inherited fields: Name 60,
 * ContactName 30, Phone1 20, StreetLine2 40, City 40 and Country 4 characters. CustomerId,
 * StreetLine1, State, PostCode and Email are stored as given. Truncation keeps the leading
 * characters, and a null passed to a capped setter throws when its Length is read.
 */
namespace Streams
{
	public class MYOBCustomerList:BaseCustomerList
	{
        public string Name
        {
            get
            {
                return this.m_customerName;
            }
            set
            {
                // Remove(60, Length - 60) drops everything from index 60 on, so a 65-character
                // name keeps its first 60; a name of exactly 60 is stored unchanged.
                if (value.Length > 60)
                {
                    this.m_customerName = value.Remove(60, value.Length - 60);
                }
                else
                {
                    this.m_customerName = value;
                }
            }
        }
        /// <summary>
        /// Customer id has no cap; it is written as the fourth field of the RC line.
        /// </summary>
        public string CustomerId
        {
            get
            {
                return this.m_customerListId;
            }
            set
            {
                this.m_customerListId = value;
            }
        }

        public string ContactName
        {
            get
            {
                return this.m_contactName;
            }
            set
            {
                if (value.Length > 30)
                {
                    this.m_contactName = value.Remove(30, value.Length - 30);
                }
                else
                {
                    this.m_contactName = value;
                }
            }
        }

        public string Phone1
        {
            get
            {
                return this.m_phone;
            }
            set
            {
                if (value.Length > 20)
                {
                    this.m_phone = value.Remove(20, value.Length - 20);
                }
                else
                {
                    this.m_phone = value;
                }
            }

        }
        public string StreetLine1
        {
            get
            {
                return this.m_addressLine1;
            }
            set
            {
                    // No length cap here, unlike StreetLine2, so a value of any length is stored
                    // and written out.
                    this.m_addressLine1 = value;
            }
        }
        public string StreetLine2
        {
            get
            {
                return this.m_addressLine2;
            }
            set
            {
                if (value.Length > 40)
                {
                    this.m_addressLine2 = value.Remove(40, value.Length - 40);
                }
                else
                {
                    this.m_addressLine2 = value;
                }
            }
        }
        public string City
        {
            get
            {
                return this.m_city;
            }
            set
            {
                if (value.Length > 40)
                {
                    this.m_city = value.Remove(40, value.Length - 40);
                }
                else
                {
                    this.m_city = value;
                }
            }
        }
        public string State
        {
            get
            {
                return this.m_state;
            }
            set
            {
                // State and PostCode are stored as given; blank values are only flagged in
                // ISMCustomerValidation.
                this.m_state = value;
            }
        }
        public string PostCode
        {
            get
            {
                return this.m_postalCode;
            }
            set
            {
                this.m_postalCode = value;
            }
        }
        public string Country
        {
            get
            {
                return this.m_country;
            }
            set
            {
                // Country keeps at most 4 characters, e.g. a 9-character value is cut to its first
                // 4.
                if (value.Length > 4)
                {
                    this.m_country = value.Remove(4, value.Length - 4);
                }
                else
                {
                    this.m_country = value;
                }
            }
        }
        public string Email
        {
            get
            {
                return this.m_emailAddress;
            }
            set
            {
                // Stored uncapped; the check for emails over 100 characters runs on the DataTable
                // in ISMCustomerValidation, not here.
                this.m_emailAddress = value;
            }
        }

    }
}
