namespace DataProcessingBlocks
{
    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum BillPayCheck
    {
        APAccountRef,
        Addr1,
        Addr2,
        Address,
        Amount,
        AmountInHomeCurrency,
        AppliedToTxnRet,
        BankAccountRef,
        BillPaymentCheckRet,
        City,
        Country,
        CurrencyRef,
        ExchangeRate,
        FullName,
        IsToBePrinted,
        Memo,
        PayeeEntityRef,
        PostalCode,
        RefNumber,
        State,
        TxnDate,
        TxnID,
        TxnNumber
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum BillPayCreditCardList
    {
        APAccountRef,
        Amount,
        AmountInHomeCurrency,
        AppliedToTxnRet,
        BillPaymentCreditCardRet,
        CreditCardAccountRef,
        CurrencyRef,
        ExchangeRate,
        Memo,
        PayeeEntityRef,
        RefNumber,
        TxnDate,
        TxnID,
        TxnNumber
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum EnumCreditCardChargeColumn
    {
        AccountFullName,
        Amount,
        AmountInHomeCurrency,
        Cost,
        CurrencyFullName,
        DataExtRet,
        Desc,
        ExchangeRate,
        ExpAccountFullName,
        ExpAmount,
        ExpBillableStatus,
        ExpClassFullName,
        ExpCustomerFullName,
        ExpMemo,
        ExpSalesRepRefFullName,
        ExpSalesTaxCodeFullName,
        GroupLineAmount,
        GroupLineBillableStatus,
        GroupLineClassFullName,
        GroupLineCost,
        GroupLineCustomerFullName,
        GroupLineDesc,
        GroupLineItemFullName,
        GroupLineQuantity,
        GroupLineSalesRepRefFullName,
        GroupLineSalesTaxFullName,
        GroupLineUOM,
        IsTaxIncluded,
        ItemAmount,
        ItemBillableStatus,
        ItemClassFullName,
        ItemCustomerFullName,
        ItemFullName,
        ItemGroupFullName,
        ItemSalesRepRefFullName,
        ItemSalesTaxFullName,
        LotNumber,
        Memo,
        PayeeEntityFullName,
        Quantity,
        RefNumber,
        SalesTaxCodeFullName,
        SerialNumber,
        TxnDate,
        TxnID,
        UOM
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum EnumTransactionDisplayName
    {
        CreditCardCharge
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBBillList
    {
        APAccountRef,
        AccountRef,
        Amount,
        AmountDue,
        AmountDueInHomeCurrency,
        BillRet,
        BillableStatus,
        ClassRef,
        Cost,
        CurrencyRef,
        CustomerRef,
        DataExtRet,
        Desc,
        DueDate,
        ExchangeRate,
        ExpenseLineRet,
        FullName,
        IsPaid,
        IsTaxIncluded,
        ItemGroupLineRet,
        ItemGroupRef,
        ItemLineRet,
        ItemRef,
        LinkType,
        LinkedTxn,
        LotNumber,
        Memo,
        OpenAmount,
        Quantity,
        RefNumber,
        SalesRepRef,
        SalesTaxCodeRef,
        SerialNumber,
        TermsRef,
        TxnDate,
        TxnID,
        TxnLineID,
        TxnType,
        UnitOfMeasure,
        VendorRef
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBBuildAssemblyList
    {
        BuildAssemblyRet,
        ComponentItemLineRet,
        Desc,
        FullName,
        InventorySiteLocationRef,
        InventorySiteRef,
        IsPending,
        ItemInventoryAssemblyRef,
        ItemRef,
        ListID,
        LotNumber,
        Memo,
        QuantityCanBuild,
        QuantityNeeded,
        QuantityOnHand,
        QuantityOnSalesOrder,
        QuantityToBuild,
        RefNumber,
        SerialNumber,
        TxnDate,
        TxnID,
        TxnNumber
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBCheckList
    {
        AccountRef,
        Addr1,
        Addr2,
        Addr3,
        Addr4,
        Addr5,
        Address,
        Amount,
        AmountInHomeCurrency,
        BillableStatus,
        CheckRet,
        ClassRef,
        Cost,
        CurrencyRef,
        CustomerRef,
        DataExtRet,
        Desc,
        ExchangeRate,
        FullName,
        IsTaxIncluded,
        IsToBePrinted,
        ItemGroupLineRet,
        ItemGroupRef,
        ItemLineRet,
        ItemRef,
        LinkedTxn,
        LotNumber,
        Memo,
        PayeeEntityRef,
        Quantity,
        RefNumber,
        SalesRepRef,
        SalesTaxCodeRef,
        SerialNumber,
        TxnDate,
        TxnID,
        TxnLineID,
        UnitOfMeasure
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBCreditCardChargeList
    {
        AccountRef,
        Amount,
        AmountInHomeCurrency,
        BillableStatus,
        ClassRef,
        Cost,
        CreditCardChargeRet,
        CurrencyRef,
        CustomerRef,
        DataExtRet,
        Desc,
        ExchangeRate,
        ExpenseLineRet,
        FullName,
        IsTaxIncluded,
        ItemGroupLineRet,
        ItemGroupRef,
        ItemLineRet,
        ItemRef,
        LotNumber,
        Memo,
        PayeeEntityRef,
        Quantity,
        RefNumber,
        SalesRepRef,
        SalesTaxCodeRef,
        SerialNumber,
        TxnDate,
        TxnID,
        TxnLineID,
        UnitOfMeasure
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBCreditCardCreditList
    {
        CreditCardCreditRet
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBCreditMemoList
    {
        ARAccountRef,
        Addr1,
        Addr2,
        Amount,
        BillAddress,
        City,
        ClassRef,
        Country,
        CreditMemoLineGroupRet,
        CreditMemoLineRet,
        CreditMemoRet,
        CreditRemaining,
        CreditRemainingInHomeCurrency,
        CurrencyRef,
        CustomerMsgRef,
        CustomerRef,
        CustomerSalesTaxCodeRef,
        DataExtRet,
        Desc,
        DueDate,
        ExchangeRate,
        FOB,
        FullName,
        InventorySiteLocationRef,
        InventorySiteRef,
        IsPending,
        IsTaxIncluded,
        IsToBeEmailed,
        IsToBePrinted,
        ItemGroupRef,
        ItemRef,
        ItemSalesTaxRef,
        LinkedTxn,
        LotNumber,
        Memo,
        Other,
        Other1,
        Other2,
        PONumber,
        PostalCode,
        Quantity,
        Rate,
        RefNumber,
        SalesRepRef,
        SalesTaxCodeRef,
        SalesTaxPercentage,
        SerialNumber,
        ServiceDate,
        ShipAddress,
        ShipDate,
        ShipMethodRef,
        State,
        TemplateRef,
        TermsRef,
        TotalAmount,
        TxnDate,
        TxnID,
        TxnLineID,
        UnitOfMeasure
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBEmployeeList
    {
        AccountNumber,
        AccrualPeriod,
        AccrualStartDate,
        Addr1,
        Addr2,
        AltPhone,
        BillingRateRef,
        BirthDate,
        City,
        ClassRef,
        ClearEarnings,
        Earnings,
        Email,
        EmployeeAddress,
        EmployeePayrollInfo,
        EmployeeRet,
        EmployeeType,
        ExternalGUID,
        Fax,
        FirstName,
        FullName,
        Gender,
        HiredDate,
        HoursAccrued,
        HoursAvailable,
        HoursUsed,
        IsActive,
        IsResettingHoursEachNewYear,
        IsUsingTimeDataToCreatePaychecks,
        LastName,
        ListID,
        MaximumHours,
        MiddleName,
        Mobile,
        Name,
        Notes,
        Pager,
        PagerPin,
        PayPeriod,
        PayrollItemWageRef,
        Phone,
        PostalCode,
        PrintAs,
        Rate,
        ReleasedDate,
        SSN,
        Salutation,
        SickHours,
        State,
        UseTimeDataToCreatePaychecks,
        VacationHours
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBGeneralSummaryReport
    {
        ColData,
        ColDesc,
        ColTitle,
        DataRow,
        NumColumns,
        NumRows,
        ReportData,
        ReportRet,
        RowData,
        SubtotalRow,
        TextRow,
        TotalRow
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBInventoryAdjustmentList
    {
        AccountRef,
        ClassRef,
        CustomerRef,
        ExternalGUID,
        FullName,
        InventoryAdjustmentLineRet,
        InventoryAdjustmentRet,
        InventorySiteLocationRef,
        InventorySiteRef,
        ItemRef,
        LotNumber,
        Memo,
        QuantityDifference,
        RefNumber,
        SerialNumber,
        TxnDate,
        TxnID,
        TxnLineID,
        ValueDifference
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBInventorySiteList
    {
        FullName,
        InventorySiteRet
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBInvoicesList
    {
        ARAccountRef,
        Addr1,
        Addr2,
        Addr3,
        Addr4,
        Addr5,
        Amount,
        AppliedAmount,
        BalanceRemaining,
        BalanceRemainingInHomeCurrency,
        BillAddress,
        City,
        ClassRef,
        Country,
        CurrencyRef,
        CustomerMsgRef,
        CustomerRef,
        CustomerSalesTaxCodeRef,
        DataExtRet,
        Desc,
        DueDate,
        ExchangeRate,
        FOB,
        FullName,
        InventorySiteLocationRef,
        InventorySiteRef,
        InvoiceLineGroupRet,
        InvoiceLineRet,
        InvoiceRet,
        IsFinanceCharge,
        IsPaid,
        IsPending,
        IsPrintItemsInGroup,
        IsTaxIncluded,
        IsToBeEmailed,
        IsToBePrinted,
        ItemGroupRef,
        ItemRef,
        ItemSalesTaxRef,
        LinkedTxn,
        ListID,
        LotNumber,
        Memo,
        Other,
        Other1,
        Other2,
        OverrideUOMSetRef,
        PONumber,
        PostalCode,
        Quantity,
        Rate,
        RefNumber,
        SalesRepRef,
        SalesTaxCodeRef,
        SalesTaxPercentage,
        SerialNumber,
        ServiceDate,
        ShipAddress,
        ShipDate,
        ShipMethodRef,
        State,
        SuggestedDiscountAmount,
        SuggestedDiscountDate,
        TemplateRef,
        TermsRef,
        TxnDate,
        TxnID,
        TxnLineID,
        TxnNumber,
        UnitOfMeasure
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBItemReceiptList
    {
        APAccountRef,
        AccountRef,
        Amount,
        BillableStatus,
        ClassRef,
        Cost,
        CurrencyRef,
        CustomerRef,
        DataExtRet,
        Desc,
        ExchangeRate,
        ExpenseLineRet,
        ExternalGUID,
        FullName,
        InventorySiteLocationRef,
        ItemGroupLineRet,
        ItemGroupRef,
        ItemLineRet,
        ItemReceiptRet,
        ItemRef,
        LiabilityAccountRef,
        LinkType,
        LinkedTxn,
        LotNumber,
        Memo,
        OverrideUOMSetRef,
        Quantity,
        RefNumber,
        SalesRepRef,
        SerialNumber,
        TotalAmount,
        TotalAmountInHomeCurrency,
        TxnDate,
        TxnID,
        TxnLineID,
        TxnNumber,
        TxnType,
        UnitOfMeasure,
        VendorRef
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBListTypes
    {
        ReceivePaymentQueryRq
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBPOSCustomerList
    {
        AddressName,
        BillAddress,
        City,
        CompanyName,
        Country,
        CustomerDiscPercent,
        CustomerDiscType,
        CustomerID,
        CustomerRet,
        CustomerType,
        DataExtRet,
        DefaultShipAddress,
        EMail,
        FirstName,
        FullName,
        IsAcceptingChecks,
        IsNoShipToBilling,
        IsOkToEMail,
        IsRewardsMember,
        IsUsingChargeAccount,
        IsUsingWithQB,
        LastName,
        LastSale,
        ListID,
        Notes,
        Phone,
        Phone2,
        Phone3,
        Phone4,
        PostalCode,
        PriceLevelNumber,
        Salutation,
        ShipAddress,
        State,
        StoreExchangeStatus,
        Street,
        Street2,
        TaxCategory,
        TimeCreated,
        TimeModified,
        WebNumber
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBPriceLevelList
    {
        CurrencyRef,
        CustomPrice,
        CustomPricePercent,
        EditSequence,
        FullName,
        IsActive,
        ItemRef,
        ListID,
        Name,
        PriceLevelFixedPercentage,
        PriceLevelPerItemRet,
        PriceLevelRet,
        PriceLevelType,
        TimeCreated,
        TimeModified
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBReceivePayments
    {
        ARAccountRef,
        Amount,
        AppliedToTxnRet,
        CurrencyRef,
        CustomerRef,
        DepositToAccountRef,
        DiscountAccountRef,
        DiscountAmount,
        ExchangeRate,
        FullName,
        Memo,
        PaymentMethodRef,
        ReceivePaymentRet,
        RefNumber,
        TotalAmount,
        TotalAmountInHomeCurrency,
        TxnDate,
        TxnID,
        TxnType,
        UnusedCredits,
        UnusedPayment
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBSalesReceiptList
    {
        Addr1,
        Addr2,
        Addr3,
        Addr4,
        Addr5,
        Amount,
        BillAddress,
        CheckNumber,
        City,
        ClassRef,
        Country,
        CurrencyRef,
        CustomerMsgRef,
        CustomerRef,
        CustomerSalesTaxCodeRef,
        DataExtRet,
        DepositToAccountRef,
        Desc,
        DueDate,
        FOB,
        FullName,
        InventorySiteLocationRef,
        InventorySiteRef,
        IsPending,
        IsPrintItemsInGroup,
        IsTaxIncluded,
        IsToBeEmailed,
        IsToBePrinted,
        ItemGroupRef,
        ItemRef,
        ItemSalesTaxRef,
        ListID,
        LotNumber,
        Memo,
        Other,
        Other1,
        Other2,
        OverrideUOMSetRef,
        PaymentMethodRef,
        PostalCode,
        Quantity,
        Rate,
        RefNumber,
        SalesReceiptLineGroupRet,
        SalesReceiptLineRet,
        SalesReceiptRet,
        SalesRepRef,
        SalesTaxCodeRef,
        SalesTaxPercentage,
        SerialNumber,
        ServiceDate,
        ShipAddress,
        ShipDate,
        ShipMethodRef,
        State,
        TemplateRef,
        TotalAmount,
        TxnDate,
        TxnID,
        TxnLineID,
        TxnNumber,
        UnitOfMeasure
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBTimeEntry
    {
        BillableStatus,
        ClassRef,
        CustomerRef,
        Duration,
        EntityRef,
        FullName,
        ItemServiceRef,
        Notes,
        PayrollItemWageRef,
        TimeTrackingRet,
        TxnDate,
        TxnID,
        TxnNumber
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBVehiclemileageList
    {
        BillableAmount,
        BillableRate,
        BillableStatus,
        ClassRef,
        CustomerRef,
        FullName,
        ItemRef,
        Notes,
        OdometerEnd,
        OdometerStart,
        StandardMileageRate,
        StandardMileageTotalAmount,
        TimeCreated,
        TimeModified,
        TotalMiles,
        TripEndDate,
        TripStartDate,
        TxnID,
        VehicleMileageRet,
        VehicleRef
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBVendorList
    {
        AccountNumber,
        Addr1,
        Addr2,
        Addr3,
        Addr4,
        Addr5,
        AltContact,
        AltPhone,
        Balance,
        BillingRateRef,
        City,
        CompanyName,
        Contact,
        Country,
        CreditLimit,
        CurrencyRef,
        DataExtRet,
        Email,
        ExternalGUID,
        Fax,
        FirstName,
        FullName,
        IsActive,
        IsVendorEligibleFor1099,
        LastName,
        ListID,
        MiddleName,
        Name,
        NameOnCheck,
        Note,
        Notes,
        Phone,
        PostalCode,
        PrefillAccountRef,
        Salutation,
        State,
        TermsRef,
        VendorAddress,
        VendorRet,
        VendorTaxIdent,
        VendorTypeRef
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlAccountList
    {
        AccountNumber,
        AccountRet,
        AccountType,
        Balance,
        BankNumber,
        CurrencyRef,
        Desc,
        FullName,
        IsActive,
        ListID,
        Name,
        ParentRef,
        SalesID,
        SalesRefFullName,
        SalesTaxCodeRef,
        SpecialAccountType,
        Sublevel,
        TaxLineID,
        TaxLineInfoRet,
        TaxLineName,
        TimeCreated,
        TimeModified,
        TotalBalance
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlBankTransfers
    {
        Amount,
        ClassRef,
        EditSequence,
        FromAccountBalance,
        FullName,
        Memo,
        TimeCreated,
        TimeModified,
        ToAccountBalance,
        TransferFromAccountRef,
        TransferRet,
        TransferToAccountRef,
        TxnDate,
        TxnID,
        TxnNumber
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlBillingRateList
    {
        BillingRatePerItemRet,
        BillingRateRet,
        BillingRateType,
        CustomRate,
        CustomRatePercent,
        EditSequence,
        FixedBillingRate,
        FullName,
        ItemRef,
        ListID,
        Name,
        TimeCreated,
        TimeModified
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlCustomerList
    {
        AccountNumber,
        Addr1,
        Addr2,
        Addr3,
        Addr4,
        Addr5,
        AltContact,
        AltPhone,
        Balance,
        BillAddress,
        City,
        CompanyName,
        Contact,
        Country,
        CreditCardAddress,
        CreditCardInfo,
        CreditCardNumber,
        CreditCardPostalCode,
        CreditLimit,
        CurrencyRef,
        CustomerRet,
        CustomerTypeRef,
        DataExtRet,
        Email,
        ExpirationMonth,
        ExpirationYear,
        Fax,
        FirstName,
        FullName,
        IsActive,
        ItemSalesTaxRef,
        JobEndDate,
        JobProjectedEndDate,
        JobStartDate,
        JobStatus,
        JobTypeRef,
        LastName,
        ListID,
        MiddleName,
        Name,
        NameOnCard,
        Note,
        Notes,
        ParentRef,
        Phone,
        PostalCode,
        PreferredPaymentMethodRef,
        PriceLevelRef,
        ResaleNumber,
        SalesRepRef,
        SalesTaxCodeRef,
        Salutation,
        ShipAddress,
        State,
        Sublevel,
        TermsRef,
        TotalBalance
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlDepositList
    {
        AccountRef,
        Amount,
        CashBackInfoRet,
        CheckNumber,
        ClassRef,
        CurrencyRef,
        DepositLineRet,
        DepositRet,
        DepositToAccountRef,
        DepositTotal,
        DepositTotalInHomeCurrency,
        EditSequence,
        EntityRef,
        ExchangeRate,
        FullName,
        Memo,
        PaymentMethodRef,
        TimeCreated,
        TimeModified,
        TxnDate,
        TxnID,
        TxnLineID
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlEstimateList
    {
        Addr1,
        Addr2,
        Addr3,
        Addr4,
        Addr5,
        Amount,
        BillAddress,
        BillAddressBlock,
        City,
        ClassRef,
        Country,
        CurrencyRef,
        CustomerMsgRef,
        CustomerRef,
        CustomerSalesTaxCodeRef,
        DataExtRet,
        Desc,
        DueDate,
        EditSequence,
        EstimateLineGroupRet,
        EstimateLineRet,
        EstimateRet,
        ExchangeRate,
        ExternalGUID,
        FOB,
        FullName,
        InventorySiteLocationRef,
        InventorySiteRef,
        IsActive,
        IsPrintItemInGroup,
        IsTaxIncluded,
        IsToBeEmailed,
        ItemGroupRef,
        ItemRef,
        ItemSalesTaxRef,
        LinkType,
        LinkedTxn,
        ListID,
        MarkupRate,
        MarkupRatePercent,
        Memo,
        Note,
        Other,
        Other1,
        Other2,
        OverrideUOMSiteRef,
        PONumber,
        PostalCode,
        Quantity,
        Rate,
        RefNumber,
        SalesRepRef,
        SalesTaxCodeRef,
        SalesTaxPercentage,
        SalesTaxTotal,
        ShipAddress,
        ShipAddressBlock,
        State,
        Subtotal,
        TemplateRef,
        TermsRef,
        TimeCreated,
        TimeModified,
        TotalAmount,
        TotalAmountInHomeCurrency,
        TxnDate,
        TxnID,
        TxnLineID,
        TxnNumber,
        TxnType,
        UnitOfMeasure
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlInventorySiteList
    {
        Addr1,
        Addr2,
        Addr3,
        Addr4,
        Addr5,
        City,
        Contact,
        Country,
        DataExtRet,
        Email,
        Fax,
        FullName,
        InventorySiteRet,
        IsActive,
        IsDefaultSite,
        ListID,
        Name,
        ParentSiteRef,
        Phone,
        PostalCode,
        SiteAddress,
        SiteDesc,
        State
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlInventorySiteLocationList
    {
        InventorySiteLocationRet,
        ListID
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlItemInventoryAssemblyList
    {
        AssetAccountRef,
        AverageCost,
        BarCodeValue,
        BuildPoint,
        COGSAccountRef,
        DataExtRet,
        FullName,
        IncomeAccountRef,
        IsActive,
        ItemInventoryAssemblyLine,
        ItemInventoryAssemblyRet,
        ItemInventoryRef,
        ListID,
        Name,
        ParentRef,
        PrefVendorRef,
        PurchaseCost,
        PurchaseDesc,
        Quantity,
        QuantityOnHand,
        QuantityOnOrder,
        QuantityOnSalesOrder,
        SalesDesc,
        SalesPrice,
        SalesTaxCodeRef,
        Sublevel,
        TimeCreated,
        TimeModified,
        UnitOfMeasureSetRef
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlItemList
    {
        AssetAccountRef,
        AverageCost,
        BarCodeValue,
        COGSAccountRef,
        DataExtRet,
        FullName,
        IncomeAccountRef,
        IsActive,
        ItemInventoryRet,
        ItemNonInventoryRet,
        ItemOtherChargeRet,
        ItemServiceRet,
        ListID,
        ManufacturerPartNumber,
        Name,
        ParentRef,
        PrefVendorRef,
        PurchaseCost,
        PurchaseDesc,
        QuantityOnHand,
        QuantityOnOrder,
        QuantityOnSalesOrder,
        ReorderPoint,
        SalesDesc,
        SalesPrice,
        SalesTaxCodeRef,
        Sublevel,
        TimeCreated,
        TimeModified,
        UnitOfMeasureSetRef
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlItemServiceList
    {
        AccountRef,
        BarCodeValue,
        Desc,
        ExpenseAccountRef,
        FullName,
        IncomeAccountRef,
        ItemServiceRet,
        ListID,
        Name,
        ParentRef,
        PrefVendorRef,
        Price,
        PurchaseCost,
        PurchaseDesc,
        PurchaseTaxCodeRef,
        SalesAndPurchase,
        SalesDesc,
        SalesOrPurchase,
        SalesPrice,
        SalesTaxCodeRef,
        Sublevel,
        TimeCreated,
        TimeModified,
        UnitOfMeasureSetRef
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlNonInventoryItemList
    {
        AccountRef,
        BarCodeValue,
        Desc,
        ExpenseAccountRef,
        FullName,
        IncomeAccountRef,
        ItemNonInventoryRet,
        ListID,
        ManufacturerPartNumber,
        Name,
        ParentRef,
        PrefVendorRef,
        Price,
        PurchaseCost,
        PurchaseDesc,
        SalesAndPurchase,
        SalesDesc,
        SalesOrPurchase,
        SalesPrice,
        SalesTaxCodeRef,
        Sublevel,
        TimeCreated,
        TimeModified,
        UnitOfMeasureSetRef
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlPayrollItemWageList
    {
        ExpenseAccountRef,
        FullName,
        IsActive,
        ListID,
        Name,
        PayrollItemWageRet,
        TimeCreated,
        TimeModified,
        WageType
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlSalesOrderList
    {
        Addr1,
        Addr2,
        Addr3,
        Amount,
        BillAddress,
        City,
        ClassRef,
        Country,
        CurrencyRef,
        CustomerMsgRef,
        CustomerRef,
        CustomerSalesTaxCodeRef,
        DataExtRet,
        Desc,
        DueDate,
        ExchangeRate,
        FOB,
        FullName,
        InventorySiteLocationRef,
        InventorySiteRef,
        Invoiced,
        IsFullyInvoiced,
        IsManuallyClosed,
        IsPrintItemsInGroup,
        IsToBeEmailed,
        IsToBePrinted,
        ItemGroupRef,
        ItemRef,
        LinkedTxn,
        ListID,
        LotNumber,
        Memo,
        Note,
        Other,
        Other1,
        Other2,
        OverrideUOMSetRef,
        PONumber,
        PostalCode,
        Quantity,
        Rate,
        RefNumber,
        SalesOrderLineGroupRet,
        SalesOrderLineRet,
        SalesOrderRet,
        SalesRepRef,
        SalesTaxCodeRef,
        SalesTaxPercentage,
        SalesTaxTotal,
        SerialNumber,
        ServiceDate,
        ShipAddress,
        ShipDate,
        ShipMethodRef,
        State,
        Subtotal,
        TemplateRef,
        TermsRef,
        TotalAmount,
        TotalAmountInHomeCurrency,
        TxnDate,
        TxnID,
        TxnLineID,
        UnitOfMeasure
    }

    /// <summary>
    /// Element names of the qbXML reply read by the matching collection; each name is the
    /// member name itself.
    /// </summary>
    public enum QBXmlTransferInventoryList
    {
        FromInventorySiteLocationRef,
        FromInventorySiteRef,
        FullName,
        ItemRef,
        ListID,
        LotNumber,
        Memo,
        QuantityTransferred,
        RefNumber,
        SerialNumber,
        ToInventorySiteLocationRef,
        ToInventorySiteRef,
        TransferInventoryLineRet,
        TransferInventoryRet,
        TxnDate,
        TxnID,
        TxnLineID,
        TxnNumber
    }
}
