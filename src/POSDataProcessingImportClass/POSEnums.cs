namespace POSDataProcessingImportClass
{
    /// <summary>
    /// How a Point of Sale inventory adjustment came about; the import classes write a value
    /// named here in this casing.
    /// </summary>
    public enum InventoryAdjustmentSource
    {
        None,
        PhysicalInventory,
        Memorized
    }

    /// <summary>
    /// Whether a Point of Sale record is to be, or has been, posted to QuickBooks.
    /// </summary>
    public enum QuickBooksFlag
    {
        NotPosted,
        Posted,
        Pending,
        DoNotPost
    }

    /// <summary>
    /// The state of a Point of Sale transaction.
    /// </summary>
    public enum TxnState
    {
        Normal,
        Held,
        Reversed,
        Reversing
    }

    /// <summary>
    /// The kinds of Point of Sale sales order.
    /// </summary>
    public enum SalesOrderType
    {
        SalesOrder,
        Layaway,
        WorkOrder
    }

    /// <summary>
    /// How a Point of Sale price discount is given.
    /// </summary>
    public enum PriceDiscountType
    {
        PercentOff,
        AmountOff,
        FixedPrice,
        BuyXGetYFree
    }

    /// <summary>
    /// The kinds of Point of Sale item.
    /// </summary>
    public enum ItemType
    {
        Inventory,
        NonInventory,
        Service,
        Assembly,
        Group,
        SpecialOrder
    }

    /// <summary>
    /// Whether a Point of Sale item asks for a serial number.
    /// </summary>
    public enum SerialFlag
    {
        Optional,
        Prompt
    }
}
