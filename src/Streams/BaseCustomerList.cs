namespace Streams
{
    /// <summary>
    /// The fields behind the properties of MYOBCustomerList. Line lists start empty.
    /// </summary>
    public class BaseCustomerList
    {
        #region Protected Members
        protected string m_addressLine1;
        protected string m_addressLine2;
        protected string m_city;
        protected string m_contactName;
        protected string m_country;
        protected string m_customerListId;
        protected string m_customerName;
        protected string m_emailAddress;
        protected string m_phone;
        protected string m_postalCode;
        protected string m_state;
        #endregion
    }
}
