namespace EDI.Constant
{
    /// <summary>
    /// The QuickBooks Desktop record types a file can be imported as.
    /// </summary>
    public enum ImportType
    {
        Account,
        Bill,
        BillPaymentCheck,
        BillPaymentCreditCard,
        BillingRate,
        BuildAssembly,
        Charge,
        Check,
        Class,
        ClearedStatus,
        CreditCardCharge,
        CreditCardCredit,
        CreditMemo,
        Currency,
        CustomFieldList,
        Customer,
        CustomerMsg,
        CustomerType,
        DataExtDef,
        DateDriventTerms,
        Deposit,
        Employee,
        Estimate,
        InventoryAdjustment,
        InventorySite,
        Invoice,
        ItemDiscount,
        ItemFixedAsset,
        ItemGroup,
        ItemInventory,
        ItemInventoryAssembly,
        ItemNonInventory,
        ItemOtherCharge,
        ItemPayment,
        ItemReceipt,
        ItemSalesTax,
        ItemSalesTaxGroup,
        ItemService,
        ItemSubtotal,
        JobType,
        JournalEntry,
        ListDisplay,
        ListMerge,
        OtherName,
        PaymentMethod,
        PayrollItemWage,
        PriceLevel,
        PurchaseOrder,
        ReceivePayment,
        SalesOrder,
        SalesReceipt,
        SalesRep,
        SalesTaxCode,
        ShipMethod,
        SpecialAccount,
        SpecialItem,
        StandardTerms,
        StatementCharges,
        TimeTracking,
        ToDo,
        Transfer,
        TransferInventory,
        TxnDisplay,
        UnitOfMeasureSet,
        Vehicle,
        VehicleList,
        VehicleMileage,
        Vendor,
        VendorCredits,
        VendorType,
        WorkersCompCode
    }

    /// <summary>
    /// The QuickBooks Online record types a file can be imported as.
    /// </summary>
    public enum OnlineImportType
    {
        Account,
        Attachment,
        Bill,
        BillPayment,
        Budget,
        CashPurchase,
        CheckPurchase,
        Class,
        CreditCardPurchase,
        CreditMemo,
        Customer,
        Deposit,
        Employee,
        Estimate,
        ExchangeRate,
        Invoice,
        Items,
        JournalEntry,
        Payment,
        PurchaseOrder,
        RecurringTransaction,
        RefundReceipt,
        SalesReceipt,
        TimeActivity,
        Transfer,
        Vendor,
        VendorCredit
    }

    /// <summary>
    /// The QuickBooks Point of Sale record types a file can be imported as.
    /// </summary>
    public enum POSImportType
    {
        CustomFieldList,
        Customer,
        Employee,
        InventoryCostAdjustment,
        InventoryQtyAdjustment,
        ItemInventory,
        PriceAdjustment,
        PriceDiscount,
        PurchaseOrder,
        SalesOrder,
        SalesReceipt,
        TimeEntry,
        TransferSlip,
        Voucher
    }

    /// <summary>
    /// The Xero record types a file can be imported as.
    /// </summary>
    public enum XeroImportType
    {
        BankReceive,
        BankSpend,
        Contacts,
        Employees,
        InvoiceCustomer,
        InvoiceSupplier,
        Items,
        Journal,
        PaySlips,
        Timesheets
    }

    /// <summary>
    /// What an import does with a row that fails: stop, or leave the row out.
    /// </summary>
    public enum ImportErrorType
    {
        AbortImport,
        ExcludeError
    }
}
