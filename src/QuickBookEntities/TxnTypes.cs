using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace QuickBookEntities
{
    /// <summary>
    /// Values of a line's BillableStatus; import text is matched to these names.
    /// </summary>
    public enum BillableStatus
    {
        Billable,
        NotBillable,
        HasBeenBilled
    }

    /// <summary>
    /// Values of a transaction's or line's ClearedStatus.
    /// </summary>
    public enum ClearedStatus
    {
        Cleared,
        NotCleared,
        Pending
    }

    #region Addresses
    /// <summary>
    /// The payee address of a check.
    /// </summary>
    public class Address : BaseAddress
    {
    }

    /// <summary>
    /// The address of an inventory site.
    /// </summary>
    public class SiteAddress : BaseAddress
    {
    }
    #endregion

    #region Item values
    /// <summary>
    /// The sale of a fixed asset.
    /// </summary>
    public class FixedAssetSalesInfo
    {
        public string SalesDesc { get; set; }
        public string SalesDate { get; set; }
        public string SalesPrice { get; set; }
        public string SalesExpense { get; set; }
    }
    #endregion

    #region Transaction lines
    /// <summary>
    /// A link from a line to a line of another transaction.
    /// </summary>
    public class LinkToTxn
    {
        public string TxnID { get; set; }
        public string TxnLineID { get; set; }
    }

    /// <summary>
    /// An expense line of a bill, check, credit card charge or credit, or item receipt.
    /// </summary>
    [XmlRoot("ExpenseLineAdd", Namespace = "", IsNullable = false)]
    public class ExpenseLineAdd
    {
        public AccountRef AccountRef { get; set; }
        public string Amount { get; set; }
        public string Memo { get; set; }
        public CustomerRef CustomerRef { get; set; }
        public ClassRef ClassRef { get; set; }
        public SalesTaxCodeRef SalesTaxCodeRef { get; set; }
        public string BillableStatus { get; set; }
    }

    /// <summary>
    /// An item line of a bill, check, credit card charge or credit, or item receipt.
    /// </summary>
    [XmlRoot("ItemLineAdd", Namespace = "", IsNullable = false)]
    public class ItemLineAdd
    {
        public ItemRef ItemRef { get; set; }
        public InventorySiteRef InventorySiteRef { get; set; }
        public string Desc { get; set; }
        public string Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public string Cost { get; set; }
        public string Amount { get; set; }
        public CustomerRef CustomerRef { get; set; }
        public ClassRef ClassRef { get; set; }
        public SalesTaxCodeRef SalesTaxCodeRef { get; set; }
        public string BillableStatus { get; set; }
        public OverrideItemAccountRef OverrideItemAccountRef { get; set; }
        public LinkToTxn LinkToTxn { get; set; }
    }

    /// <summary>
    /// An item group line of an item receipt.
    /// </summary>
    [XmlRoot("ItemGroupLineAdd", Namespace = "", IsNullable = false)]
    public class ItemGroupLineAdd
    {
        public ItemGroupRef ItemGroupRef { get; set; }
        public string Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public InventorySiteRef InventorySiteRef { get; set; }
    }

    /// <summary>
    /// A bill a check pays.
    /// </summary>
    [XmlRoot("ApplyCheckToTxnAdd", Namespace = "", IsNullable = false)]
    public class ApplyCheckToTxnAdd
    {
        public string TxnID { get; set; }
        public string Amount { get; set; }
    }

    /// <summary>
    /// The discount line of a sales transaction.
    /// </summary>
    [XmlRoot("DiscountLineAdd", Namespace = "", IsNullable = false)]
    public class DiscountLineAdd
    {
        public string Amount { get; set; }
        public string RatePercent { get; set; }
        public string IsTaxable { get; set; }
        public AccountRef AccountRef { get; set; }
    }

    /// <summary>
    /// The shipping line of a sales transaction.
    /// </summary>
    [XmlRoot("ShippingLineAdd", Namespace = "", IsNullable = false)]
    public class ShippingLineAdd
    {
        public string Amount { get; set; }
        public AccountRef AccountRef { get; set; }
    }

    /// <summary>
    /// A credit memo applied to an invoice.
    /// </summary>
    public class InvoiceSetCredit
    {
        public string CreditTxnID { get; set; }
        public string AppliedAmount { get; set; }
        public string Override { get; set; }
    }

    /// <summary>
    /// An item line of a sales order.
    /// </summary>
    [XmlRoot("SalesOrderLineAdd", Namespace = "", IsNullable = false)]
    public class SalesOrderLineAdd
    {
        public ItemRef ItemRef { get; set; }
        public string Desc { get; set; }
        public string Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public string Rate { get; set; }
        public ClassRef ClassRef { get; set; }
        public string Amount { get; set; }
        public InventorySiteRef InventorySiteRef { get; set; }
        public SalesTaxCodeRef SalesTaxCodeRef { get; set; }
        public string Other1 { get; set; }
        public string Other2 { get; set; }
    }

    /// <summary>
    /// An item group line of a sales order.
    /// </summary>
    [XmlRoot("SalesOrderLineGroupAdd", Namespace = "", IsNullable = false)]
    public class SalesOrderLineGroupAdd
    {
        public ItemGroupRef ItemGroupRef { get; set; }
        public string Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public InventorySiteRef InventorySiteRef { get; set; }
    }
    #endregion

    #region Credit card payments
    /// <summary>
    /// The card details sent with a sales receipt paid by card.
    /// </summary>
    public class CreditCardTxnInputInfo
    {
        public string CreditCardNumber { get; set; }
        public string ExpirationMonth { get; set; }
        public string ExpirationYear { get; set; }
        public string NameOnCard { get; set; }
        public string CreditCardAddress { get; set; }
        public string CreditCardPostalCode { get; set; }
        public string TransactionMode { get; set; }
        public string CreditCardTxnType { get; set; }
    }

    /// <summary>
    /// The processor's answer to a card payment of a sales receipt.
    /// </summary>
    public class CreditCardTxnResultInfo
    {
        public string ResultCode { get; set; }
        public string ResultMessage { get; set; }
        public string CreditCardTransID { get; set; }
        public string MerchantAccountNumber { get; set; }
        public string AuthorizationCode { get; set; }
        public string ReconBatchID { get; set; }
        public string PaymentGroupingCode { get; set; }
        public string PaymentStatus { get; set; }
        public string TxnAuthorizationTime { get; set; }
    }
    #endregion

    #region Inventory adjustments
    /// <summary>
    /// A quantity adjustment: the new quantity or the difference.
    /// </summary>
    public class QuantityAdjustment
    {
        public string NewQuantity { get; set; }
        public string QuantityDifference { get; set; }
    }

    /// <summary>
    /// A value adjustment: the new quantity or difference and the new value or difference.
    /// </summary>
    public class ValueAdjustment
    {
        public string NewQuantity { get; set; }
        public string QuantityDifference { get; set; }
        public string NewValue { get; set; }
        public string ValueDifference { get; set; }
    }

    /// <summary>
    /// A serial number added to or removed from stock.
    /// </summary>
    public class SerialNumberAdjustment
    {
        public string AddSerialNumber { get; set; }
        public string RemoveSerialNumber { get; set; }
        public InventorySiteLocationRef InventorySiteLocationRef { get; set; }
    }

    /// <summary>
    /// A change of the count of a lot number.
    /// </summary>
    public class LotNumberAdjustment
    {
        public string LotNumber { get; set; }
        public string CountAdjustment { get; set; }
        public InventorySiteLocationRef InventorySiteLocationRef { get; set; }
    }
    #endregion
}
