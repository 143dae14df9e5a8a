/*
 * Builds the set of field names an import can map, chosen by which accounting software is
 * connected and which import type is selected. The constructor reads the ConnectedSoft name and
 * that software's selected import type from shared singletons, then dispatches to one builder
 * method. The builder fills a local NameValueCollection with field names, each holding an empty
 * string, and passes it to AddMappingFieldsToCollection. That method copies the same key set into
 * four collections, which callers reach through properties. Some builders vary the key set by the
 * TransactionImporter desktop flag or by the country version, and helper methods return address
 * key blocks that the invoice and credit-memo builders splice in.
 */
using System.Data;
using System.Windows.Forms;
using System.Collections.Specialized;
using EDI.Constant;

namespace DataProcessingBlocks
{
    public partial class UserMappings
    {
        /// <summary>
        /// This field has no initializer, so Name returns null until it is assigned, whereas ImType
        /// and MappingType start as string.Empty; code that reads Name before setting it must
        /// handle null.
        /// </summary>
        string m_Name;
        private string m_Type = string.Empty;
        private string m_MappingType = string.Empty;
        /// <summary>
        /// The four collections are created by field initializers, which run before the constructor
        /// body. That lets the builder methods the constructor dispatches to add into them with no
        /// further setup. Each instance gets its own four collections, all empty until a builder
        /// runs.
        /// </summary>
        NameValueCollection m_Mappings = new NameValueCollection();
        NameValueCollection m_ConstantMappings = new NameValueCollection();
        NameValueCollection m_ConstantMappingsXML = new NameValueCollection();
        NameValueCollection m_FunctionMappings = new NameValueCollection();

        /// <summary>
        /// This is a format string with one placeholder, for example string.Format(SELECTQUERY,
        /// "Sheet1") yields SELECT * FROM [Sheet1$]. The brackets let a name with spaces pass as
        /// one identifier, and every query built from it carries the dollar sign after the name.
        /// </summary>
        private const string SELECTQUERY = "SELECT * FROM [{0}$]";

        DefaultAccountSettings defaultAccountSettings;
        /// <summary>
        /// Static, so a single value is shared by every UserMappings instance rather than stored
        /// per mapping.
        /// </summary>
        public static string assembly_version;



        /// <summary>
        /// Reads and writes m_Type directly with no validation, so any string, including null, is
        /// stored as given.
        /// </summary>
        public string ImType
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        public string MappingType
        {
            get { return m_MappingType; }
            set { m_MappingType = value; }
        }
        /// <summary>
        /// Backed by m_Name, which starts as null rather than string.Empty.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }


        /// <summary>
        /// The getter returns the live collection, not a copy, so a caller that adds or removes
        /// keys changes this instance's mappings. The setter installs the caller's own object with
        /// no null check, after which both sides share it. The three collection properties below
        /// behave the same way.
        /// </summary>
        public NameValueCollection Mappings
        {
            get { return m_Mappings; }
            set { m_Mappings = value; }
        }

        public NameValueCollection ConstantMappings
        {
            get { return m_ConstantMappings; }
            set { m_ConstantMappings = value; }
        }
        /// <summary>
        /// After construction this holds the same keys as Mappings, ConstantMappings and
        /// FunctionMappings, because every builder feeds all four through one call.
        /// </summary>
        public NameValueCollection ConstantMappingsXML
        {
            get { return m_ConstantMappingsXML; }
            set { m_ConstantMappingsXML = value; }
        }
        public NameValueCollection FunctionMappings
        {
            get { return m_FunctionMappings; }
            set { m_FunctionMappings = value; }
        }
        /// <summary>
        /// Chooses the key set from two pieces of shared state: the ConnectedSoft name from the
        /// TransactionImporter.Mappings instance and the import-type selection held by the
        /// CommonUtilities singleton. At most one builder runs per instance. When ConnectedSoft
        /// matches none of the four names, or the selected type has no case, all four collections
        /// stay empty. The selection must therefore be made before a UserMappings is constructed.
        /// </summary>
        public UserMappings()
        {

            // This is an exact string comparison, so "QuickBooks Online" and "QuickBooks POS" do
            // not enter this branch and each connected product reaches only its own switch. The
            // four checks are separate ifs rather than else-ifs, and GetInstance(false) is called
            // again for each one.
            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
            {
                // Only SelectedImportType is read on this branch; the Xero, POS and Online
                // selections are ignored here. Each case calls exactly one builder, and a value
                // with no case leaves the switch without adding any keys.
                switch (CommonUtilities.GetInstance().SelectedImportType)
                {
                    // AddJournalTag here and addJournalTag in the Xero switch differ only in
                    // letter case. C# identifiers are case-sensitive, so these are two distinct
                    // methods.
                    case ImportType.JournalEntry:
                        {
                            AddJournalTag();
                            break;
                        }
                    case ImportType.Bill:
                        {
                            AddBillTag();
                            break;
                        }
                    case ImportType.BillPaymentCreditCard:
                        {
                            addBillPaymentCreditCardTag();
                            break;
                        }
                    case ImportType.BillPaymentCheck:
                        {
                            addBillPaymentCheckTag();
                            break;
                        }
                    case ImportType.Check:
                        {
                            addCheckTag();
                            break;
                        }
                    case ImportType.CreditCardCredit:
                        {
                            addCreditCardCreditTag();
                            break;
                        }
                    case ImportType.CreditCardCharge:
                        {
                            addCreditCardChargeTag();
                            break;
                        }
                    case ImportType.CreditMemo:
                        {
                            addCreditMemo();
                            break;
                        }
                    case ImportType.ReceivePayment:
                        {
                            addReceivePaymentTag();
                            break;
                        }
                    case ImportType.Deposit:
                        {
                            addDepositTag();
                            break;
                        }
                    case ImportType.Estimate:
                        {
                            addEstimateTag();
                            break;
                        }
                    case ImportType.Invoice:
                        {
                            addInvoiceTag();
                            break;
                        }
                    case ImportType.SalesOrder:
                        {
                            addSalesOrderTag();
                            break;
                        }
                    case ImportType.SalesReceipt:
                        {
                            addSalesReceiptTag();
                            break;
                        }
                    case ImportType.TimeTracking:
                        {
                            addTimeTracking();
                            break;
                        }
                    case ImportType.VendorCredits:
                        {
                            addVenderCredit();
                            break;
                        }
                    case ImportType.PriceLevel:
                        {
                            addPriceLevel();
                            break;
                        }
                    case ImportType.InventoryAdjustment:
                        {
                            AddInventoryAdjustmentTag();
                            break;
                        }
                    case ImportType.PurchaseOrder:
                        {
                            addPurchaseOrderTag();
                            break;
                        }
                    case ImportType.TransferInventory:
                        {
                            addTransferInventoryTag();
                            break;
                        }
                    // CustomFieldList routes to addDataExtTag, while DataExtDef further down
                    // routes to addDataExtDefTag; these are two separate builders.
                    case ImportType.CustomFieldList:
                        {
                            addDataExtTag();
                            break;
                        }
                    case ImportType.Account:
                        {
                            addAccountTag();
                            break;
                        }
                    case ImportType.BillingRate:
                        {
                            addBillingRateTag();
                            break;
                        }
                    case ImportType.BuildAssembly:
                        {
                            addBuildAssemblyTag();
                            break;
                        }
                    case ImportType.Charge:
                        {
                            addChargeTag();
                            break;
                        }
                    case ImportType.Class:
                        {
                            addClassTag();
                            break;
                        }
                    case ImportType.Currency:
                        {
                            addCurrencyTag();
                            break;
                        }
                    case ImportType.Customer:
                        {
                            addCustomerTag();
                            break;
                        }
                    case ImportType.CustomerMsg:
                        {
                            addCustomerMsgTag();
                            break;
                        }
                    case ImportType.CustomerType:
                        {
                            addCustomerTypeTag();
                            break;
                        }
                    case ImportType.DataExtDef:
                        {
                            addDataExtDefTag();
                            break;
                        }
                    case ImportType.DateDriventTerms:
                        {
                            addDateDrivenTermsTag();
                            break;
                        }
                    case ImportType.Employee:
                        {
                            addEmployeeTag();
                            break;
                        }
                    case ImportType.ItemDiscount:
                        {
                            addItemDiscountTag();
                            break;
                        }
                    case ImportType.ItemFixedAsset:
                        {
                            addItemFixedAssetTag();
                            break;
                        }
                    case ImportType.ItemGroup:
                        {
                            addItemGroupTag();
                            break;
                        }
                    case ImportType.ItemInventory:
                        {
                            addItemInventoryTag();
                            break;
                        }
                    case ImportType.ItemInventoryAssembly:
                        {
                            addItemInventoryAssemblyTag();
                            break;
                        }
                    case ImportType.ItemNonInventory:
                        {
                            addItemNonInventoryTag();
                            break;
                        }
                    case ImportType.ItemOtherCharge:
                        {
                            addItemOtherChargeTag();
                            break;
                        }
                    case ImportType.ItemPayment:
                        {
                            addItemPaymentTag();
                            break;
                        }
                    case ImportType.ItemReceipt:
                        {
                            addItemReceiptTag();
                            break;
                        }
                    case ImportType.ItemSalesTax:
                        {
                            addItemSalesTaxTag();
                            break;
                        }
                    case ImportType.ItemSalesTaxGroup:
                        {
                            addItemSalesTaxGroupTag();
                            break;
                        }
                    case ImportType.ItemService:
                        {
                            addItemServiceTag();
                            break;
                        }
                    case ImportType.ItemSubtotal:
                        {
                            addItemSubtotalTag();
                            break;
                        }
                    case ImportType.JobType:
                        {
                            addJobTypeTag();
                            break;
                        }
                    case ImportType.ListDisplay:
                        {
                            addListDisplayTag();
                            break;
                        }
                    case ImportType.OtherName:
                        {
                            addOtherNameTag();
                            break;
                        }
                    case ImportType.PaymentMethod:
                        {
                            addPaymentMethodTag();
                            break;
                        }
                    case ImportType.PayrollItemWage:
                        {
                            addPayrollItemWageTag();
                            break;
                        }
                    case ImportType.SalesRep:
                        {
                            addSalesRepTag();
                            break;
                        }
                    case ImportType.SalesTaxCode:
                        {
                            addSalesTaxCodeTag();
                            break;
                        }
                    case ImportType.ShipMethod:
                        {
                            addShipMethodTag();
                            break;
                        }
                    case ImportType.SpecialAccount:
                        {
                            addSpecialAccountTag();
                            break;
                        }
                    case ImportType.SpecialItem:
                        {
                            addSpecialItemTag();
                            break;
                        }
                    case ImportType.StandardTerms:
                        {
                            addStandardTermsTag();
                            break;
                        }
                    case ImportType.ToDo:
                        {
                            addToDoTag();
                            break;
                        }
                    case ImportType.TxnDisplay:
                        {
                            addTxnDisplayTag();
                            break;
                        }
                    case ImportType.UnitOfMeasureSet:
                        {
                            addUnitOfMeasureSetTag();
                            break;
                        }
                    case ImportType.Vehicle:
                        {
                            addVehicleTag();
                            break;
                        }
                    case ImportType.VehicleMileage:
                        {
                            addVehicleMileageTag();
                            break;
                        }
                    case ImportType.Vendor:
                        {
                            addVendorTag();
                            break;
                        }
                    case ImportType.VendorType:
                        {
                            addVendorTypeTag();
                            break;
                        }
                    case ImportType.WorkersCompCode:
                        {
                            addWorkersCompCodeTag();
                            break;
                        }
                    case ImportType.StatementCharges:
                        {
                            addStatementChargesTag();
                            break;
                        }
                    // ImportType.Transfer calls addBankTransfersTag. The online switch has its own
                    // OnlineImportType.Transfer, which calls addOnlineTransferTag instead; the two
                    // enums are distinct types, so their like-named members never collide.
                    case ImportType.Transfer:
                        {
                            // Sprint 3
                            addBankTransfersTag();
                            break;
                        }
                    // Goes to addInventorySiteTag below, which builds a fixed set of 17 keys.
                    case ImportType.InventorySite:
                        {
                            // Sprint 4
                            addInventorySiteTag();
                            break;
                        }
                    case ImportType.ListMerge:
                        {
                            // Sprint 5
                            addListMergeTag();
                            break;
                        }
                    // Goes to addClearedStatusTag below, which builds three keys: TxnID, TxnLineID
                    // and ClearedStatus.
                    case ImportType.ClearedStatus:
                        {
                            // Sprint 6
                            addClearedStatusTag();
                            break;
                        }
                    case ImportType.VehicleList:
                        {
                            // Sprint 9
                            addVehicleListTag();
                            break;
                        }
                }
            }

            // Only SelectedXeroImportType is read here. BankReceive and BankSpend both call
            // addBankTag, and InvoiceSupplier and InvoiceCustomer both call addXeroInvoiceTag, so
            // each pair produces the same key set.
            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "Xero")
            {
                switch (CommonUtilities.GetInstance().SelectedXeroImportType)
                {
                    case XeroImportType.Contacts:
                        {
                            addContactsTag();
                            break;
                        }
                    case XeroImportType.Items:
                        {
                            addItemsTag();
                            break;
                        }
                    case XeroImportType.Journal:
                        {
                            addJournalTag();
                            break;
                        }
                    case XeroImportType.BankReceive:
                        {
                            addBankTag();
                            break;
                        }
                    case XeroImportType.BankSpend:
                        {
                            addBankTag();
                            break;
                        }
                    case XeroImportType.InvoiceSupplier:
                        {
                            addXeroInvoiceTag();
                            break;
                        }
                    case XeroImportType.InvoiceCustomer:
                        {
                            addXeroInvoiceTag();
                            break;
                        }
                    case XeroImportType.Employees:
                        {
                            // Sprint 11
                            addXeroEmployeesTag();
                            break;
                        }
                    case XeroImportType.Timesheets:
                        {
                            addXeroTimeSheetsTag();
                            break;
                        }
                    case XeroImportType.PaySlips:
                        {
                            addXeroPayslipsTag();
                            break;
                        }
                }
            }
            // Sprint 15
            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
            {
                // Reached only when ConnectedSoft is exactly "QuickBooks POS", and reads
                // SelectedPOSImportType. Members such as Customer, Employee and SalesOrder route
                // to addPOS-prefixed builders, not to the builders of the first switch.
                switch (CommonUtilities.GetInstance().SelectedPOSImportType)
                {
                    case POSImportType.Customer:
                        {
                            addPOSCustomerTag();
                            break;
                        }
                    case POSImportType.Employee:
                        {
                            addPOSEmployeeTag();
                            break;
                        }
                    case POSImportType.ItemInventory:
                        {
                            addPOSItemInventoryTag();
                            break;
                        }
                    case POSImportType.PriceDiscount:
                        {
                            addPOSPriceDiscountTag();
                            break;
                        }
                    case POSImportType.PriceAdjustment:
                        {
                            addPOSPriceAdjustmentTag();
                            break;
                        }
                    // The POS CustomFieldList member routes to addPOSDataExtTag, separate from the
                    // addDataExtTag used in the first switch.
                    case POSImportType.CustomFieldList:
                        {
                            addPOSDataExtTag();
                            break;
                        }
                    case POSImportType.SalesOrder:
                        {
                            addPOSSalesOrderTag();
                            break;
                        }
                    case POSImportType.SalesReceipt:
                        {
                            addPOSSalesReceiptTag();
                            break;
                        }
                    case POSImportType.PurchaseOrder:
                        {
                            addPOSPurchaseOrderTag();
                            break;
                        }
                    case POSImportType.TimeEntry:
                        {
                            addPOSTimeEntryTag();
                            break;
                        }
                    case POSImportType.Voucher:
                        {
                            addPOSVoucherTag();
                            break;
                        }
                    case POSImportType.InventoryCostAdjustment:
                        {
                            addPOSInventoryCostAdjustmentTag();
                            break;
                        }
                    case POSImportType.InventoryQtyAdjustment:
                        {
                            addPOSInventoryQtyAdjustmentTag();
                            break;
                        }
                    case POSImportType.TransferSlip:
                        {
                            addPOSTransferSlipTag();
                            break;
                        }
                }

            }
            // Only SelectedOnlineImportType is read here. CashPurchase, CheckPurchase and
            // CreditCardPurchase all route to addOnlinePurchaseTag, so those three selections
            // yield one identical key set.
            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
            {
                switch (CommonUtilities.GetInstance().SelectedOnlineImportType)
                {
                    case OnlineImportType.SalesReceipt:
                        {
                            addOnlineSalesReceiptTag();
                            break;
                        }
                    case OnlineImportType.RefundReceipt:
                        {
                            addOnlineRefundReceiptTag();
                            break;
                        }
                    case OnlineImportType.Invoice:
                        {
                            addOnlineInvoiceTag();
                            break;
                        }
                    case OnlineImportType.Bill:
                        {
                            addOnlineBillTag();
                            break;
                        }
                    case OnlineImportType.JournalEntry:
                        {
                            addOnlineJournalEntryTag();
                            break;
                        }
                    case OnlineImportType.TimeActivity:
                        {
                            addOnlineTimeActivityTag();
                            break;
                        }
                    case OnlineImportType.PurchaseOrder:
                        {
                            addOnlinePurchaseOrderTag();
                            break;
                        }
                    case OnlineImportType.CashPurchase:
                        {
                            addOnlinePurchaseTag();
                            break;
                        }
                    case OnlineImportType.CheckPurchase:
                        {
                            addOnlinePurchaseTag();
                            break;
                        }
                    case OnlineImportType.CreditCardPurchase:
                        {
                            addOnlinePurchaseTag();
                            break;
                        }
                    case OnlineImportType.Estimate:
                        {
                            addOnlineEstimateTag();
                            break;
                        }
                    case OnlineImportType.Payment:
                        {
                            addOnlinePaymentTag();
                            break;
                        }
                    case OnlineImportType.VendorCredit:
                        {
                            addOnlineVendorCreditTag();
                            break;
                        }
                    case OnlineImportType.BillPayment:
                        {
                            addOnlineBillPaymentTag();
                            break;
                        }
                    case OnlineImportType.CreditMemo:
                        {
                            addOnlineCreditMemoTag();
                            break;
                        }
                    case OnlineImportType.Employee:
                        {
                            addOnlineEmployeeTag();
                            break;
                        }

                    case OnlineImportType.Items:
                        {
                            AddOnlineItemsTag();
                            break;
                        }
                    case OnlineImportType.Customer:
                        {
                            addOnlineCustomerTag();
                            break;
                        }
                    case OnlineImportType.Deposit:
                        {
                            addOnlineDepositTag();
                            break;
                        }
                    case OnlineImportType.Account:
                        {
                            addOnlineAccountTag();
                            break;
                        }
                    case OnlineImportType.Transfer:
                        {
                            addOnlineTransferTag();
                            break;
                        }
                    case OnlineImportType.Vendor:
                        {
                            addOnlineVendorTag();
                            break;
                        }
                    case OnlineImportType.Attachment:
                        {
                            addOnlineAttachmentTag();
                            break;
                        }
                    case OnlineImportType.Class:
                        {
                            addOnlineClassTag();
                            break;
                        }
                    case OnlineImportType.RecurringTransaction:
                        {
                            addOnlineRecurringTag();
                            break;
                        }
                    case OnlineImportType.ExchangeRate:
                        {
                            addOnlineExchangeRateTag();
                            break;
                        }
                    case OnlineImportType.Budget:
                        {
                            // Sprint-2 :: Added Budget
                            addOnlineBudgetTag();
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Copies the given entries into all four collections, so they end up with identical key
        /// sets. NameValueCollection.Add(NameValueCollection) copies entries as they stand at call
        /// time, so a builder must finish its local collection before calling this; a key added
        /// afterwards reaches none of the four. If a target already holds a key, Add appends
        /// another value under it rather than replacing it, so a second call with the same keys
        /// would make each read return a comma-joined value such as "," for two empty strings.
        /// </summary>
        private void AddMappingFieldsToCollection(NameValueCollection MappingFields)
        {
            // Each target receives its own copy of the entries, so a later Set on one collection's
            // key leaves the other three unchanged.
            m_Mappings.Add(MappingFields);
            m_ConstantMappings.Add(MappingFields);
            m_ConstantMappingsXML.Add(MappingFields);
            m_FunctionMappings.Add(MappingFields);
        }
        //add Onlinerefund receipt tags
        private void addOnlineRefundReceiptTag()
        {
            //RefundReceipt Fields
            NameValueCollection RefundReceiptTag = new NameValueCollection();
            // Builds the online refund receipt key set, and its size depends on CountryVersion.
            // "US" gives 59 keys, with ApplyTaxAfterDiscount included. Any other value gives 60
            // keys, with ShippingTaxCode and GlobalTaxCalculation instead. Every value starts as
            // string.Empty.
            RefundReceiptTag.Add("DocNumber", string.Empty);
            RefundReceiptTag.Add("TxnDate", string.Empty);
            RefundReceiptTag.Add("DepartmentRef", string.Empty);
            RefundReceiptTag.Add("PrivateNote", string.Empty);
            // There are three fixed custom-field name/value pairs; the key set has no slot for a
            // fourth.
            RefundReceiptTag.Add("CustomFieldName1", string.Empty);
            RefundReceiptTag.Add("CustomFieldValue1", string.Empty);
            RefundReceiptTag.Add("CustomFieldName2", string.Empty);
            RefundReceiptTag.Add("CustomFieldValue2", string.Empty);
            RefundReceiptTag.Add("CustomFieldName3", string.Empty);
            RefundReceiptTag.Add("CustomFieldValue3", string.Empty);

            //// Line Fields

            RefundReceiptTag.Add("LineDescription", string.Empty);
            // The Line-prefixed keys share this single flat collection with the header keys. Each
            // key appears once, so the key set itself carries no per-line index.
            RefundReceiptTag.Add("LineAmount", string.Empty);
            RefundReceiptTag.Add("LineSalesItemRefName", string.Empty);
            RefundReceiptTag.Add("LineSalesItemClassRef", string.Empty);
            RefundReceiptTag.Add("LineSalesItemUnitPrice", string.Empty);
            RefundReceiptTag.Add("LineSalesItemQty", string.Empty);
            RefundReceiptTag.Add("LineSalesItemTaxCodeRefValue", string.Empty);
            RefundReceiptTag.Add("LineSalesItemServiceDate", string.Empty);
            RefundReceiptTag.Add("LineDiscountAmount", string.Empty);
            RefundReceiptTag.Add("LineDiscountPercentBased", string.Empty);
            RefundReceiptTag.Add("LineDiscountPercent", string.Empty);
            RefundReceiptTag.Add("LineDiscountAccountRefName", string.Empty);
            RefundReceiptTag.Add("TxnTaxCodeRefName", string.Empty);


            RefundReceiptTag.Add("CustomerFullyQualifiedName", string.Empty);
            RefundReceiptTag.Add("CustomerMemo", string.Empty);

            //Billing Address

            RefundReceiptTag.Add("BillAddrLine1", string.Empty);
            // These use BillAddrLine and ShipAddrLine style names, not the BillAddr1 style of
            // AddressTag. The online refund set therefore shares no address key names with the
            // invoice and credit-memo sets, and the Lat and Long keys exist only here.
            RefundReceiptTag.Add("BillAddrLine2", string.Empty);
            RefundReceiptTag.Add("BillAddrLine3", string.Empty);
            RefundReceiptTag.Add("BillAddrCity", string.Empty);
            RefundReceiptTag.Add("BillAddrCountry", string.Empty);
            RefundReceiptTag.Add("BillAddrSubDivisionCode", string.Empty);
            RefundReceiptTag.Add("BillAddrPostalCode", string.Empty);
            RefundReceiptTag.Add("BillAddrNote", string.Empty);
            RefundReceiptTag.Add("BillAddrLine4", string.Empty);
            RefundReceiptTag.Add("BillAddrLine5", string.Empty);
            RefundReceiptTag.Add("BillAddrLat", string.Empty);
            RefundReceiptTag.Add("BillAddrLong", string.Empty);


            //Shipping Address

            RefundReceiptTag.Add("ShipAddrLine1", string.Empty);
            RefundReceiptTag.Add("ShipAddrLine2", string.Empty);
            RefundReceiptTag.Add("ShipAddrLine3", string.Empty);
            RefundReceiptTag.Add("ShipAddrCity", string.Empty);
            RefundReceiptTag.Add("ShipAddrCountry", string.Empty);
            RefundReceiptTag.Add("ShipAddrSubDivisionCode", string.Empty);
            RefundReceiptTag.Add("ShipAddrPostalCode", string.Empty);
            RefundReceiptTag.Add("ShipAddrNote", string.Empty);
            RefundReceiptTag.Add("ShipAddrLine4", string.Empty);
            RefundReceiptTag.Add("ShipAddrLine5", string.Empty);
            RefundReceiptTag.Add("ShipAddrLat", string.Empty);
            RefundReceiptTag.Add("ShipAddrLong", string.Empty);

            //Other Related Fields
            RefundReceiptTag.Add("ClassRef", string.Empty);
            RefundReceiptTag.Add("PrintStatus", string.Empty);
            RefundReceiptTag.Add("EmailStatus", string.Empty);
            RefundReceiptTag.Add("BillEmail", string.Empty);

            // Any CountryVersion other than exactly "US" takes the non-US path. For example, "CA"
            // adds ShippingTaxCode here and GlobalTaxCalculation below, but skips
            // ApplyTaxAfterDiscount.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
            {
                RefundReceiptTag.Add("ShippingTaxCode", string.Empty);
            }

            RefundReceiptTag.Add("PaymentRefNumber", string.Empty);
            RefundReceiptTag.Add("PaymentMethodRef", string.Empty);
            RefundReceiptTag.Add("DepositToAccountRef", string.Empty);

            // This test is the complement of the two non-US tests, so exactly one side applies: US
            // gains one key here, and every other country gains two.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                RefundReceiptTag.Add("ApplyTaxAfterDiscount", string.Empty);
            }

            RefundReceiptTag.Add("CurrencyRef", string.Empty);
            RefundReceiptTag.Add("ExchangeRate", string.Empty);

            if (CommonUtilities.GetInstance().CountryVersion != "US")
            {
                RefundReceiptTag.Add("GlobalTaxCalculation", string.Empty);
            }

            // Called after every conditional key so that the copy into the four collections
            // includes them.
            AddMappingFieldsToCollection(RefundReceiptTag);
        }
        //Sprint 4
        private void addInventorySiteTag()
        {
            // Always builds 17 keys, none of them conditional. The address keys use the Site
            // prefix and are written out here rather than spliced from AddressTag, so they cannot
            // collide with the Phone, Fax and Email keys of that block even though same-named
            // Phone, Fax and Email keys appear above.
            NameValueCollection InventorySiteTag = new NameValueCollection();
            InventorySiteTag.Add("Name", string.Empty);
            InventorySiteTag.Add("IsActive", string.Empty);
            InventorySiteTag.Add("ParentSiteRefFullName", string.Empty);
            InventorySiteTag.Add("SiteDesc", string.Empty);
            InventorySiteTag.Add("Contact", string.Empty);
            InventorySiteTag.Add("Phone", string.Empty);
            InventorySiteTag.Add("Fax", string.Empty);
            InventorySiteTag.Add("Email", string.Empty);


            InventorySiteTag.Add("SiteAddr1", string.Empty);
            InventorySiteTag.Add("SiteAddr2", string.Empty);
            InventorySiteTag.Add("SiteAddr3", string.Empty);
            InventorySiteTag.Add("SiteAddr4", string.Empty);
            InventorySiteTag.Add("SiteAddr5", string.Empty);
            InventorySiteTag.Add("SiteCity", string.Empty);
            InventorySiteTag.Add("SiteState", string.Empty);
            InventorySiteTag.Add("SitePostalCode", string.Empty);
            InventorySiteTag.Add("SiteCountry", string.Empty);


            AddMappingFieldsToCollection(InventorySiteTag);
        }
        //Sprint 5
        private void addListMergeTag()
        {
            // Always builds the same four keys; nothing depends on country or the desktop flag.
            NameValueCollection ListMergeTag = new NameValueCollection();
            ListMergeTag.Add("ListMergeType", string.Empty);
            ListMergeTag.Add("MergeFrom", string.Empty);
            ListMergeTag.Add("MergeTo", string.Empty);
            ListMergeTag.Add("SameShipAddrOk", string.Empty);
            AddMappingFieldsToCollection(ListMergeTag);

        }
        //Sprint 6
        private void addClearedStatusTag()
        {
            // Three keys that pair a transaction id and a line id with a cleared-status value.
            NameValueCollection ClearedStatusTag = new NameValueCollection();
            ClearedStatusTag.Add("TxnID", string.Empty);
            ClearedStatusTag.Add("TxnLineID", string.Empty);
            ClearedStatusTag.Add("ClearedStatus", string.Empty);
            AddMappingFieldsToCollection(ClearedStatusTag);
        }
        //sprint 8
        private NameValueCollection AddressTag()
        {
            // Returns a new collection on every call, so each builder that splices it gets its own
            // entries. It holds 23 keys: ten Bill keys, then Phone, Fax and Email, then ten Ship
            // keys, all with empty values. Splicing it into a collection that already had Phone,
            // Fax or Email would add a second value under that key rather than a new key.
            return new System.Collections.Specialized.NameValueCollection() { 
            {"BillAddr1",string.Empty},{"BillAddr2",string.Empty},{"BillAddr3",string.Empty},{"BillAddr4",string.Empty},
            {"BillAddr5",string.Empty},{"BillCity",string.Empty},{"BillState",string.Empty},{"BillPostalCode",string.Empty},
            {"BillCountry",string.Empty},{"BillNote",string.Empty},
            {"Phone",string.Empty},{"Fax",string.Empty},{"Email",string.Empty},
            {"ShipAddr1",string.Empty},{"ShipAddr2",string.Empty},{"ShipAddr3",string.Empty},{"ShipAddr4",string.Empty},
            {"ShipAddr5",string.Empty},{"ShipCity",string.Empty},{"ShipState",string.Empty},{"ShipPostalCode",string.Empty},
            {"ShipCountry",string.Empty},{"ShipNote",string.Empty}    
            };

        }
        //Sprint 9
        private NameValueCollection PurchaseOrderAddressTag()
        {
            // Has the same 23-key shape as AddressTag, but the first ten keys use Vendor in place
            // of Bill. Phone, Fax, Email and all ten Ship keys carry identical names, so a
            // collection that received both blocks would hold those 13 keys once each with two
            // values, read back comma-joined.
            return new System.Collections.Specialized.NameValueCollection() { 
            {"VendorAddr1",string.Empty},{"VendorAddr2",string.Empty},{"VendorAddr3",string.Empty},{"VendorAddr4",string.Empty},
            {"VendorAddr5",string.Empty},{"VendorCity",string.Empty},{"VendorState",string.Empty},{"VendorPostalCode",string.Empty},
            {"VendorCountry",string.Empty},{"VendorNote",string.Empty},
            {"Phone",string.Empty},{"Fax",string.Empty},{"Email",string.Empty},
            {"ShipAddr1",string.Empty},{"ShipAddr2",string.Empty},{"ShipAddr3",string.Empty},{"ShipAddr4",string.Empty},
            {"ShipAddr5",string.Empty},{"ShipCity",string.Empty},{"ShipState",string.Empty},{"ShipPostalCode",string.Empty},
            {"ShipCountry",string.Empty},{"ShipNote",string.Empty}    
            };
        }

        /// <summary>
        /// Always builds 16 keys, with no country or desktop-flag conditions.
        /// </summary>
        private void addDepositTag()
        {
            NameValueCollection DepositTag = new NameValueCollection();
            DepositTag.Add("TxnID", string.Empty);
            DepositTag.Add("TxnDate", string.Empty);
            DepositTag.Add("DepositToAccountRefFullName", string.Empty);
            DepositTag.Add("Memo", string.Empty);
            DepositTag.Add("CashBackAccountRefFullName", string.Empty);
            DepositTag.Add("CashBackMemo", string.Empty);
            DepositTag.Add("CashBackAmount", string.Empty);
            DepositTag.Add("CurrencyRefFullName", string.Empty);
            DepositTag.Add("ExchangeRate", string.Empty);

            // These keys sit beside the deposit-level keys in one flat set. DepositLineMemo is a
            // name distinct from Memo, so the two stay separate keys instead of merging their
            // values.
            DepositTag.Add("AccountRefFullName", string.Empty);
            DepositTag.Add("Amount", string.Empty);
            DepositTag.Add("EntityRefFullName", string.Empty);
            DepositTag.Add("CheckNumber", string.Empty);
            DepositTag.Add("PaymentMethodRefFullName", string.Empty);
            DepositTag.Add("ClassRefFullName", string.Empty);
            DepositTag.Add("DepositLineMemo", string.Empty);
            AddMappingFieldsToCollection(DepositTag);
        }



        /// <summary>
        /// The key set depends on TransactionImporter.TransactionImporter.rdbdesktopbutton as read
        /// at build time. When it is true the result has 91 keys, including SerialNumber,
        /// LotNumber, ApplyCreditMemoRef and ApplyCreditMemoAmount. When it is false the result has
        /// 93 keys, including IsTaxable plus the five DiscountLine and ShippingLine keys. Because
        /// the flag is read during construction, changing it later does not alter an existing
        /// instance.
        /// </summary>
        private void addInvoiceTag()
        {
            //Invoice Header fields
            NameValueCollection invoiceTag = new NameValueCollection();

            invoiceTag.Add("CustomerRefFullName", string.Empty);
            invoiceTag.Add("Currency", string.Empty);
            invoiceTag.Add("ClassRefFullName", string.Empty);

            invoiceTag.Add("AccountRef", string.Empty);
            invoiceTag.Add("TemplateRefFullName", string.Empty);
            invoiceTag.Add("TxnDate", string.Empty);
            invoiceTag.Add("InvoiceRefNumber", string.Empty);




            //Address fields
            invoiceTag.Add(AddressTag());

            // The 23 AddressTag keys are spliced in just above, between InvoiceRefNumber and
            // IsPending. None of the invoice's own keys repeat an address, Phone, Fax or Email
            // name, so every key keeps a single empty value.
            invoiceTag.Add("IsPending", string.Empty);
            invoiceTag.Add("IsFinanceCharge", string.Empty);
            invoiceTag.Add("ItemSalesTaxRefFullName", string.Empty);
            invoiceTag.Add("ShipMethodRefFullName", string.Empty);
            invoiceTag.Add("PONumber", string.Empty);
            invoiceTag.Add("TermsRefFullName", string.Empty);
            invoiceTag.Add("DueDate", string.Empty);
            invoiceTag.Add("SalesRepRefFullName", string.Empty);

            invoiceTag.Add("FOB", string.Empty);
            invoiceTag.Add("ShipDate", string.Empty);
            invoiceTag.Add("CustomerMsgRefFullName", string.Empty);
            invoiceTag.Add("IsToBePrinted", string.Empty);
            invoiceTag.Add("IsToBeEmailed", string.Empty);
            invoiceTag.Add("IsTaxIncluded", string.Empty);
            invoiceTag.Add("CustomerSalesTaxCodeRefFullName", string.Empty);
            invoiceTag.Add("Other", string.Empty);
            invoiceTag.Add("Memo", string.Empty);
            invoiceTag.Add("ExchangeRate", string.Empty);

            invoiceTag.Add("ItemRefFullName", string.Empty);
            invoiceTag.Add("TxnID", string.Empty);
            invoiceTag.Add("TxnLineID", string.Empty);
            invoiceTag.Add("Description", string.Empty);
            invoiceTag.Add("Rate", string.Empty);
            // This key is distinct from the header key ClassRefFullName; reusing that name would
            // merge both into one entry with two values.
            invoiceTag.Add("InvoiceLineClassFullName", string.Empty);
            invoiceTag.Add("Quantity", string.Empty);
            invoiceTag.Add("UnitOfMeasure", string.Empty);
            invoiceTag.Add("PriceLevelRefFullName", string.Empty);
            invoiceTag.Add("Amount", string.Empty);
            invoiceTag.Add("InventorySiteRefFullName", string.Empty);
            invoiceTag.Add("ServiceDate", string.Empty);
            invoiceTag.Add("SalesTaxCodeRefFullName", string.Empty);
            // IsTaxable exists only when the desktop flag is false, so the two flag states differ
            // in this key as well as in the blocks below.
            if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                invoiceTag.Add("IsTaxable", string.Empty);
            }
            invoiceTag.Add("Other1", string.Empty);
            invoiceTag.Add("Other2", string.Empty);
            invoiceTag.Add("CustomFieldName1", string.Empty);
            invoiceTag.Add("CustomFieldValue1", string.Empty);
            invoiceTag.Add("CustomFieldName2", string.Empty);
            invoiceTag.Add("CustomFieldValue2", string.Empty);
            invoiceTag.Add("CustomFieldName3", string.Empty);
            invoiceTag.Add("CustomFieldValue3", string.Empty);
            invoiceTag.Add("ItemGroupFullName", string.Empty);
            invoiceTag.Add("ItemGroupQuantity", string.Empty);
            invoiceTag.Add("ItemGroupUOM", string.Empty);
            invoiceTag.Add("Freight", string.Empty);
            invoiceTag.Add("Insurance", string.Empty);
            invoiceTag.Add("Discount", string.Empty);
            invoiceTag.Add("SalesTax", string.Empty);



            //New field Sales Order Links
            invoiceTag.Add("LinkToSalesOrder", string.Empty);
            invoiceTag.Add("LineLinkToSalesOrder", string.Empty);

            //Sprint-1
            invoiceTag.Add("InventorySiteLocationRef", string.Empty);
            // These use the ItemGroupCustomField prefix, so they stay separate from the
            // CustomFieldName and CustomFieldValue pairs above despite sharing the numbers 1 to 3.
            invoiceTag.Add("ItemGroupCustomFieldName1", string.Empty);
            invoiceTag.Add("ItemGroupCustomFieldValue1", string.Empty);
            invoiceTag.Add("ItemGroupCustomFieldName2", string.Empty);
            invoiceTag.Add("ItemGroupCustomFieldValue2", string.Empty);
            invoiceTag.Add("ItemGroupCustomFieldName3", string.Empty);
            invoiceTag.Add("ItemGroupCustomFieldValue3", string.Empty);
            // This check and the next test the same flag with opposite polarity, so exactly one
            // block runs. A false flag adds the five discount and shipping keys, and a true flag
            // adds the four serial, lot and credit-memo keys.
            if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                invoiceTag.Add("DiscountLineAmount", string.Empty);
                invoiceTag.Add("DiscountLineIsTaxable", string.Empty);
                invoiceTag.Add("DiscountLineAccountRefFullName", string.Empty);
                invoiceTag.Add("ShippingLineAmount", string.Empty);
                invoiceTag.Add("ShippingLineAccountRefFullName", string.Empty);
            }
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                invoiceTag.Add("SerialNumber", string.Empty);
                invoiceTag.Add("LotNumber", string.Empty);
                invoiceTag.Add("ApplyCreditMemoRef", string.Empty);
                invoiceTag.Add("ApplyCreditMemoAmount", string.Empty);
            }

            // These are added after both conditional blocks, so they are present whichever way the
            // flag is set.
            invoiceTag.Add("ItemGroupInventorySite", string.Empty);
            invoiceTag.Add("ItemGroupInventorySiteLocation", string.Empty);
            AddMappingFieldsToCollection(invoiceTag);
        }
        /// <summary>
        /// Reads the same desktop flag as the invoice builder, but only for the five DiscountLine
        /// and ShippingLine keys. SerialNumber and LotNumber are added whichever way the flag is
        /// set, and no IsTaxable or ApplyCreditMemo keys are built. Totals are 72 keys when the
        /// flag is true and 77 when it is false.
        /// </summary>
        private void addCreditMemo()
        {
            NameValueCollection creditMemoTag = new NameValueCollection();
            creditMemoTag.Add("CustomerRefFullName", string.Empty);
            creditMemoTag.Add("Currency", string.Empty);
            creditMemoTag.Add("ClassRefFullName", string.Empty);
            // The credit-memo set names this key ARAccountRefFullName where the invoice set has
            // AccountRef, and names its line class LineClassRef where the invoice set has
            // InvoiceLineClassFullName.
            creditMemoTag.Add("ARAccountRefFullName", string.Empty);

            creditMemoTag.Add("TemplateRefFullName", string.Empty);
            creditMemoTag.Add("TxnDate", string.Empty);

            creditMemoTag.Add("CreditMemoRefNumber", string.Empty);

            //Address tag
            creditMemoTag.Add(AddressTag());

            // The 23 AddressTag keys are spliced in just above, between CreditMemoRefNumber and
            // IsPending.
            creditMemoTag.Add("IsPending", string.Empty);
            creditMemoTag.Add("PONumber", string.Empty);
            creditMemoTag.Add("TermsRefFullName", string.Empty);
            creditMemoTag.Add("DueDate", string.Empty);
            creditMemoTag.Add("SalesRepRefFullName", string.Empty);
            creditMemoTag.Add("FOB", string.Empty);
            creditMemoTag.Add("ShipDate", string.Empty);
            creditMemoTag.Add("ShipMethodRefFullName", string.Empty);
            creditMemoTag.Add("ItemSalesTaxRefFullName", string.Empty);
            creditMemoTag.Add("Memo", string.Empty);
            creditMemoTag.Add("CustomerMsgRefFullName", string.Empty);
            creditMemoTag.Add("IsToBePrinted", string.Empty);
            creditMemoTag.Add("IsToBeEmailed", string.Empty);
            creditMemoTag.Add("IsTaxIncluded", string.Empty);
            creditMemoTag.Add("CustomerSalesTaxCodeRefFullName", string.Empty);

            creditMemoTag.Add("Other", string.Empty);
            creditMemoTag.Add("Other1", string.Empty);
            creditMemoTag.Add("Other2", string.Empty);
            creditMemoTag.Add("ExchangeRate", string.Empty);
            creditMemoTag.Add("ItemRefFullName", string.Empty);
            creditMemoTag.Add("Description", string.Empty);
            creditMemoTag.Add("Quantity", string.Empty);
            creditMemoTag.Add("UnitOfMeasure", string.Empty);
            creditMemoTag.Add("PriceLevelRefFullName", string.Empty);
            creditMemoTag.Add("LineClassRef", string.Empty);
            creditMemoTag.Add("Rate", string.Empty);
            creditMemoTag.Add("Amount", string.Empty);
            creditMemoTag.Add("InventorySiteRefFullName", string.Empty);
            creditMemoTag.Add("InventorySiteLocationRef", string.Empty);

            creditMemoTag.Add("SalesTaxCodeRefFullName", string.Empty);
            creditMemoTag.Add("Freight", string.Empty);
            creditMemoTag.Add("Insurance", string.Empty);
            creditMemoTag.Add("Discount", string.Empty);
            creditMemoTag.Add("SalesTax", string.Empty);
            creditMemoTag.Add("CustomFieldName1", string.Empty);
            creditMemoTag.Add("CustomFieldValue1", string.Empty);
            creditMemoTag.Add("CustomFieldName2", string.Empty);
            creditMemoTag.Add("CustomFieldValue2", string.Empty);
            creditMemoTag.Add("CustomFieldName3", string.Empty);
            creditMemoTag.Add("CustomFieldValue3", string.Empty);

            // This is the only flag-dependent block in this builder; a true flag simply leaves
            // these five keys out.
            if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                creditMemoTag.Add("DiscountLineAmount", string.Empty);
                creditMemoTag.Add("DiscountLineIsTaxable", string.Empty);
                creditMemoTag.Add("DiscountLineAccountRefFullName", string.Empty);
                creditMemoTag.Add("ShippingLineAmount", string.Empty);
                creditMemoTag.Add("ShippingLineAccountRefFullName", string.Empty);
            }
            // Unlike the invoice builder, these two keys do not depend on the desktop flag.
            creditMemoTag.Add("SerialNumber", string.Empty);
            creditMemoTag.Add("LotNumber", string.Empty);
            AddMappingFieldsToCollection(creditMemoTag);
        }
        /// <summary>
        /// Always builds 19 keys, none of which depend on the desktop flag or country version, so
        /// every instance built for this type has the same set.
        /// </summary>
        private void addReceivePaymentTag()
        {
            NameValueCollection receivePaymentTag = new NameValueCollection();
            receivePaymentTag.Add("CustomerRefFullName", string.Empty);
            receivePaymentTag.Add("ARAccountRefFullName", string.Empty);
            receivePaymentTag.Add("TxnDate", string.Empty);
            receivePaymentTag.Add("RefNumber", string.Empty);
            receivePaymentTag.Add("ApplyToInvoiceRef", string.Empty);
            receivePaymentTag.Add("TotalAmount", string.Empty);
            receivePaymentTag.Add("ExchangeRate", string.Empty);

            receivePaymentTag.Add("PaymentMethodRefFullName", string.Empty);
            receivePaymentTag.Add("Memo", string.Empty);
            receivePaymentTag.Add("DepositToAccountRefFullName", string.Empty);
            receivePaymentTag.Add("IsAutoApply", string.Empty);
            receivePaymentTag.Add("AppliedToId", string.Empty);
            receivePaymentTag.Add("PaymentAmount", string.Empty);
            receivePaymentTag.Add("DiscountAmount", string.Empty);
            receivePaymentTag.Add("DiscountAccountRefFullName", string.Empty);

            // These three keys are independent entries. The collection enforces no link between
            // them, so mapping one without the others is not rejected at this stage.
            receivePaymentTag.Add("SetCreditMemoRef", string.Empty);
            receivePaymentTag.Add("SetCreditAmount", string.Empty);
            receivePaymentTag.Add("SetCreditOverride", string.Empty);
            receivePaymentTag.Add("DiscountClassRefFullName", string.Empty);
            // Called once, after all 19 keys are in place, so each of the four collections holds
            // every key with a single empty value.
            AddMappingFieldsToCollection(receivePaymentTag);
        }
    }
}
