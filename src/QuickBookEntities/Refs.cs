namespace QuickBookEntities
{
    /// <summary>
    /// A reference to a QuickBooks list record, by ListID and/or FullName. An empty string leaves
    /// a field null, so the serializer writes no element for it.
    /// </summary>
    public class BaseRef
    {
        #region Constructors
        public BaseRef()
        {
        }

        public BaseRef(string fullName)
        {
            if (fullName != string.Empty)
            {
                FullName = fullName;
            }
        }

        public BaseRef(string listID, string fullName) : this(fullName)
        {
            if (listID != string.Empty)
            {
                ListID = listID;
            }
        }
        #endregion

        #region Properties
        public string ListID { get; set; }
        public string FullName { get; set; }
        #endregion
    }

    #region Reference types
    public class ParentRef : BaseRef
    {
        public ParentRef() { }
        public ParentRef(string fullName) : base(fullName) { }
        public ParentRef(string listID, string fullName) : base(listID, fullName) { }
    }

    public class ClassRef : BaseRef
    {
        public ClassRef() { }
        public ClassRef(string fullName) : base(fullName) { }
        public ClassRef(string listID, string fullName) : base(listID, fullName) { }
    }

    public class CurrencyRef : BaseRef
    {
        public CurrencyRef() { }
        public CurrencyRef(string fullName) : base(fullName) { }
        public CurrencyRef(string listID, string fullName) : base(listID, fullName) { }
    }

    public class CustomerTypeRef : BaseRef
    {
        public CustomerTypeRef() { }
        public CustomerTypeRef(string fullName) : base(fullName) { }
    }

    public class ItemSalesTaxRef : BaseRef
    {
        public ItemSalesTaxRef() { }
        public ItemSalesTaxRef(string listID, string fullName) : base(listID, fullName) { }
    }

    public class JobTypeRef : BaseRef
    {
        public JobTypeRef() { }
        public JobTypeRef(string fullName) : base(fullName) { }
    }

    public class PreferredPaymentMethodRef : BaseRef
    {
        public PreferredPaymentMethodRef() { }
        public PreferredPaymentMethodRef(string fullName) : base(fullName) { }
    }

    public class PriceLevelRef : BaseRef
    {
        public PriceLevelRef() { }
        public PriceLevelRef(string fullName) : base(fullName) { }
    }

    public class SalesRepRef : BaseRef
    {
        public SalesRepRef() { }
        public SalesRepRef(string fullName) : base(fullName) { }
    }

    public class SalesTaxCodeRef : BaseRef
    {
        public SalesTaxCodeRef() { }
        public SalesTaxCodeRef(string fullName) : base(fullName) { }
    }

    public class TermsRef : BaseRef
    {
        public TermsRef() { }
        public TermsRef(string fullName) : base(fullName) { }
    }
    #endregion
}
