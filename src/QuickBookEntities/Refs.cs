/*
 * Defines the reference objects that point records at QuickBooks list records by ListID, FullName
 * or both. Each derived reference type inherits ListID and FullName from BaseRef, adds no state,
 * and declares only constructors that forward to BaseRef; the type name is all that tells them
 * apart. C# constructors are not inherited, so each type offers only the constructors it declares
 * itself. Some take a full name, a few take a ListID and a full name, and some can only be created
 * empty and then filled through the setters.
 */
namespace QuickBookEntities
{
    /// <summary>
    /// A reference to a QuickBooks list record, by ListID and/or FullName. An empty string leaves
    /// a field null, so the serializer writes no element for it.
    /// </summary>
    public class BaseRef
    {
        #region Constructors
        /// <summary>
        /// This leaves both ListID and FullName null. Types that declare only a parameterless
        /// constructor start this way and are filled through the public setters.
        /// </summary>
        public BaseRef()
        {
        }

        public BaseRef(string fullName)
        {
            // Only the exact empty string is skipped. A null argument assigns null, which leaves
            // the property as it was, while " " or other whitespace is stored. For example, new
            // BaseRef("") keeps FullName null, while new BaseRef(" Bank") stores " Bank" with its
            // leading space.
            if (fullName != string.Empty)
            {
                FullName = fullName;
            }
        }

        /// <summary>
        /// This chains to the one-argument constructor first, so FullName is settled before ListID
        /// is tested. For example, new BaseRef("", "Sales") ends with ListID null and FullName
        /// "Sales", and new BaseRef("A1", "") ends with ListID "A1" and FullName null.
        /// </summary>
        public BaseRef(string listID, string fullName) : this(fullName)
        {
            if (listID != string.Empty)
            {
                ListID = listID;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The public setters skip the empty-string check the constructors make, so assigning ""
        /// here stores "" rather than null.
        /// </summary>
        public string ListID { get; set; }
        public string FullName { get; set; }
        #endregion
    }

    #region Reference types
    /// <summary>
    /// Like every type below, this adds no state; only the type name differs from BaseRef and from
    /// its siblings.
    /// </summary>
    public class APAccountRef : BaseRef
    {
        public APAccountRef() { }
        public APAccountRef(string fullName) : base(fullName) { }
    }

    public class ARAccountRef : BaseRef
    {
        public ARAccountRef() { }
        public ARAccountRef(string fullName) : base(fullName) { }
    }

    public class AccountRef : BaseRef
    {
        public AccountRef() { }
        public AccountRef(string fullName) : base(fullName) { }
        /// <summary>
        /// AccountRef is one of the types that also offer the ListID and full name constructor. The
        /// others are ClassRef, DiscountAccountRef, EntityRef and ItemSalesTaxRef.
        /// </summary>
        public AccountRef(string listID, string fullName) : base(listID, fullName) { }
    }

    public class AssetAccountRef : BaseRef
    {
        public AssetAccountRef() { }
        public AssetAccountRef(string fullName) : base(fullName) { }
    }

    public class BankAccountRef : BaseRef
    {
        public BankAccountRef() { }
        public BankAccountRef(string fullName) : base(fullName) { }
    }

    public class BillingRateRef : BaseRef
    {
        public BillingRateRef() { }
        public BillingRateRef(string fullName) : base(fullName) { }
    }

    public class COGSAccountRef : BaseRef
    {
        public COGSAccountRef() { }
        public COGSAccountRef(string fullName) : base(fullName) { }
    }

    public class ClassRef : BaseRef
    {
        public ClassRef() { }
        public ClassRef(string fullName) : base(fullName) { }
        public ClassRef(string listID, string fullName) : base(listID, fullName) { }
    }

    public class CreditCardAccountRef : BaseRef
    {
        public CreditCardAccountRef() { }
        public CreditCardAccountRef(string fullName) : base(fullName) { }
    }

    public class CurrencyRef : BaseRef
    {
        public CurrencyRef() { }
        public CurrencyRef(string fullName) : base(fullName) { }
    }

    /// <summary>
    /// CustomerMsgRef declares only a parameterless constructor, so new CustomerMsgRef("x") does
    /// not compile. Set FullName or ListID after construction instead.
    /// </summary>
    public class CustomerMsgRef : BaseRef
    {
        public CustomerMsgRef() { }
    }

    public class CustomerRef : BaseRef
    {
        public CustomerRef() { }
        public CustomerRef(string fullName) : base(fullName) { }
    }

    public class CustomerSalesTaxCodeRef : BaseRef
    {
        public CustomerSalesTaxCodeRef() { }
    }

    public class CustomerTypeRef : BaseRef
    {
        public CustomerTypeRef() { }
        public CustomerTypeRef(string fullName) : base(fullName) { }
    }

    public class DepositToAccountRef : BaseRef
    {
        public DepositToAccountRef() { }
        public DepositToAccountRef(string fullName) : base(fullName) { }
    }

    public class DiscountAccountRef : BaseRef
    {
        public DiscountAccountRef() { }
        public DiscountAccountRef(string fullName) : base(fullName) { }
        public DiscountAccountRef(string listID, string fullName) : base(listID, fullName) { }
    }

    /// <summary>
    /// EntityRef has no one-argument constructor. A name-only reference is built as new
    /// EntityRef("", name), and the base check then leaves ListID null.
    /// </summary>
    public class EntityRef : BaseRef
    {
        public EntityRef() { }
        public EntityRef(string listID, string fullName) : base(listID, fullName) { }
    }

    public class ExpenseAccountRef : BaseRef
    {
        public ExpenseAccountRef() { }
        public ExpenseAccountRef(string fullName) : base(fullName) { }
    }

    public class FromInventorySiteLocationRef : BaseRef
    {
        public FromInventorySiteLocationRef() { }
        public FromInventorySiteLocationRef(string fullName) : base(fullName) { }
    }

    public class FromInventorySiteRef : BaseRef
    {
        public FromInventorySiteRef() { }
        public FromInventorySiteRef(string fullName) : base(fullName) { }
    }

    public class IncomeAccountRef : BaseRef
    {
        public IncomeAccountRef() { }
        public IncomeAccountRef(string fullName) : base(fullName) { }
    }

    public class InventorySiteLocationRef : BaseRef
    {
        public InventorySiteLocationRef() { }
        public InventorySiteLocationRef(string fullName) : base(fullName) { }
    }

    public class InventorySiteRef : BaseRef
    {
        public InventorySiteRef() { }
        public InventorySiteRef(string fullName) : base(fullName) { }
    }

    /// <summary>
    /// ItemGroupRef can only be created empty; the same holds for ItemInventoryRef and ListObjRef
    /// below.
    /// </summary>
    public class ItemGroupRef : BaseRef
    {
        public ItemGroupRef() { }
    }

    public class ItemInventoryAssemblyRef : BaseRef
    {
        public ItemInventoryAssemblyRef() { }
        public ItemInventoryAssemblyRef(string fullName) : base(fullName) { }
    }

    public class ItemInventoryRef : BaseRef
    {
        public ItemInventoryRef() { }
    }

    public class ItemRef : BaseRef
    {
        public ItemRef() { }
        public ItemRef(string fullName) : base(fullName) { }
    }

    /// <summary>
    /// Like EntityRef, this type is built from a ListID and a full name or left empty; it has no
    /// name-only constructor.
    /// </summary>
    public class ItemSalesTaxRef : BaseRef
    {
        public ItemSalesTaxRef() { }
        public ItemSalesTaxRef(string listID, string fullName) : base(listID, fullName) { }
    }

    public class ItemServiceRef : BaseRef
    {
        public ItemServiceRef() { }
        public ItemServiceRef(string fullName) : base(fullName) { }
    }

    public class JobTypeRef : BaseRef
    {
        public JobTypeRef() { }
        public JobTypeRef(string fullName) : base(fullName) { }
    }

    public class ListObjRef : BaseRef
    {
        public ListObjRef() { }
    }

    public class OverrideItemAccountRef : BaseRef
    {
        public OverrideItemAccountRef() { }
        public OverrideItemAccountRef(string fullName) : base(fullName) { }
    }

    public class ParentRef : BaseRef
    {
        public ParentRef() { }
        public ParentRef(string fullName) : base(fullName) { }
    }

    /// <summary>
    /// ParentSiteRef has only a parameterless constructor, unlike ParentRef above, which also takes
    /// a full name.
    /// </summary>
    public class ParentSiteRef : BaseRef
    {
        public ParentSiteRef() { }
    }

    public class PayeeEntityRef : BaseRef
    {
        public PayeeEntityRef() { }
        public PayeeEntityRef(string fullName) : base(fullName) { }
    }

    public class PaymentMethodRef : BaseRef
    {
        public PaymentMethodRef() { }
        public PaymentMethodRef(string fullName) : base(fullName) { }
    }

    public class PayrollItemWageRef : BaseRef
    {
        public PayrollItemWageRef() { }
        public PayrollItemWageRef(string fullName) : base(fullName) { }
    }

    public class PrefVendorRef : BaseRef
    {
        public PrefVendorRef() { }
        public PrefVendorRef(string fullName) : base(fullName) { }
    }

    public class PreferredPaymentMethodRef : BaseRef
    {
        public PreferredPaymentMethodRef() { }
        public PreferredPaymentMethodRef(string fullName) : base(fullName) { }
    }

    public class PrefillAccountRef : BaseRef
    {
        public PrefillAccountRef() { }
        public PrefillAccountRef(string fullName) : base(fullName) { }
    }

    public class PriceLevelRef : BaseRef
    {
        public PriceLevelRef() { }
        public PriceLevelRef(string fullName) : base(fullName) { }
    }

    public class PurchaseTaxCodeRef : BaseRef
    {
        public PurchaseTaxCodeRef() { }
        public PurchaseTaxCodeRef(string fullName) : base(fullName) { }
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

    public class SalesTaxReturnLineRef : BaseRef
    {
        public SalesTaxReturnLineRef() { }
        public SalesTaxReturnLineRef(string fullName) : base(fullName) { }
    }

    public class SalesTaxReturnRef : BaseRef
    {
        public SalesTaxReturnRef() { }
        public SalesTaxReturnRef(string fullName) : base(fullName) { }
    }

    /// <summary>
    /// ShipMethodRef and ShipToEntityRef below can only be created empty and filled through the
    /// setters.
    /// </summary>
    public class ShipMethodRef : BaseRef
    {
        public ShipMethodRef() { }
    }

    public class ShipToEntityRef : BaseRef
    {
        public ShipToEntityRef() { }
    }

    public class SupervisorRef : BaseRef
    {
        public SupervisorRef() { }
        public SupervisorRef(string fullName) : base(fullName) { }
    }

    public class TaxOnPurchasesAccountRef : BaseRef
    {
        public TaxOnPurchasesAccountRef() { }
        public TaxOnPurchasesAccountRef(string fullName) : base(fullName) { }
    }

    public class TaxOnSalesAccountRef : BaseRef
    {
        public TaxOnSalesAccountRef() { }
        public TaxOnSalesAccountRef(string fullName) : base(fullName) { }
    }

    public class TaxVendorRef : BaseRef
    {
        public TaxVendorRef() { }
        public TaxVendorRef(string fullName) : base(fullName) { }
    }

    /// <summary>
    /// TemplateRef takes no name in a constructor; set FullName or ListID directly.
    /// </summary>
    public class TemplateRef : BaseRef
    {
        public TemplateRef() { }
    }

    public class TermsRef : BaseRef
    {
        public TermsRef() { }
        public TermsRef(string fullName) : base(fullName) { }
    }

    public class ToInventorySiteLocationRef : BaseRef
    {
        public ToInventorySiteLocationRef() { }
        public ToInventorySiteLocationRef(string fullName) : base(fullName) { }
    }

    public class ToInventorySiteRef : BaseRef
    {
        public ToInventorySiteRef() { }
        public ToInventorySiteRef(string fullName) : base(fullName) { }
    }

    public class TransferFromAccountRef : BaseRef
    {
        public TransferFromAccountRef() { }
        public TransferFromAccountRef(string fullName) : base(fullName) { }
    }

    public class TransferToAccountRef : BaseRef
    {
        public TransferToAccountRef() { }
        public TransferToAccountRef(string fullName) : base(fullName) { }
    }

    public class UnitOfMeasureSetRef : BaseRef
    {
        public UnitOfMeasureSetRef() { }
        public UnitOfMeasureSetRef(string fullName) : base(fullName) { }
    }

    public class VehicleRef : BaseRef
    {
        public VehicleRef() { }
        public VehicleRef(string fullName) : base(fullName) { }
    }

    /// <summary>
    /// VendorRef declares only the parameterless constructor, unlike VendorTypeRef after it, which
    /// also takes a full name.
    /// </summary>
    public class VendorRef : BaseRef
    {
        public VendorRef() { }
    }

    public class VendorTypeRef : BaseRef
    {
        public VendorTypeRef() { }
        public VendorTypeRef(string fullName) : base(fullName) { }
    }
    #endregion
}
