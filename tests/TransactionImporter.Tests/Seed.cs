/*
 * Supplies fixed XML add requests as seed data for the tests. All is ordered so that each FullName
 * reference names something an earlier entry creates: accounts, customer, vendor, employee, other
 * name, class, vehicle, sites and a unit set come first, then the items that point at them, then
 * transactions that point at both. Sent front to back, every reference therefore has its target
 * added beforehand. BillPayments builds the two requests that can only be written once a bill
 * exists, because they carry that bill's TxnID. Nothing here sends anything; callers decide how
 * the strings are used.
 */
namespace TransactionImporter.Tests
{
    /// <summary>
    /// Static and internal, so test classes in this assembly read All and call BillPayments without
    /// an instance. Every entry follows one pattern: an add element wraps the record's fields, and
    /// a reference to another record is an element holding a single FullName. In the journal's
    /// debit and credit lines and in the inventory adjustment's QuantityDifference of -2, the sign
    /// or side of a value carries meaning.
    /// </summary>
    internal static class Seed
    {
        /// <summary>
        /// Several amounts line up across entries: the invoice's 2 × 50 = 100 equals the payment's
        /// TotalAmount of 100.00, and the journal's 15.00 debit matches its 15.00 credit. The Kit
        /// assembly takes 2 Widgets per kit, so building 4 calls for 8. The employee is given as
        /// separate FirstName and LastName, while the time entry refers to both joined with a
        /// space. Gram relates to Kilogram by a ratio of 0.001, and the Trade price level is a
        /// fixed percentage of -10.
        /// </summary>
        public static readonly string[] All =
        {
            "<AccountAdd><Name>Checking</Name><AccountType>Bank</AccountType></AccountAdd>",
            "<AccountAdd><Name>Savings</Name><AccountType>Bank</AccountType></AccountAdd>",
            "<AccountAdd><Name>Visa</Name><AccountType>CreditCard</AccountType></AccountAdd>",
            "<AccountAdd><Name>Office</Name><AccountType>Expense</AccountType></AccountAdd>",
            "<AccountAdd><Name>Sales</Name><AccountType>Income</AccountType></AccountAdd>",
            "<AccountAdd><Name>Stock</Name><AccountType>OtherCurrentAsset</AccountType></AccountAdd>",
            "<CustomerAdd><Name>Acme</Name><CompanyName>Acme Ltd</CompanyName></CustomerAdd>",
            "<VendorAdd><Name>Supplies Co</Name><CompanyName>Supplies Company</CompanyName></VendorAdd>",
            "<EmployeeAdd><FirstName>Jane</FirstName><LastName>Doe</LastName></EmployeeAdd>",
            "<OtherNameAdd><Name>Landlord</Name><CompanyName>Rent Inc</CompanyName></OtherNameAdd>",
            "<ClassAdd><Name>East</Name></ClassAdd>",
            "<VehicleAdd><Name>Van</Name><Desc>Blue van</Desc></VehicleAdd>",
            "<InventorySiteAdd><Name>Main</Name><SiteDesc>Main store</SiteDesc></InventorySiteAdd>",
            "<InventorySiteAdd><Name>Back</Name></InventorySiteAdd>",
            "<UnitOfMeasureSetAdd><Name>Weight</Name><UnitOfMeasureType>Weight</UnitOfMeasureType><BaseUnit><Name>Kilogram</Name><Abbreviation>kg</Abbreviation></BaseUnit><RelatedUnit><Name>Gram</Name><Abbreviation>g</Abbreviation><ConversionRatio>0.001</ConversionRatio></RelatedUnit></UnitOfMeasureSetAdd>",
            "<ItemServiceAdd><Name>Labour</Name><SalesOrPurchase><Desc>Labour hour</Desc><Price>50.00</Price><AccountRef><FullName>Sales</FullName></AccountRef></SalesOrPurchase></ItemServiceAdd>",
            "<ItemNonInventoryAdd><Name>Gloves</Name><SalesOrPurchase><Desc>Work gloves</Desc><Price>5.00</Price><AccountRef><FullName>Office</FullName></AccountRef></SalesOrPurchase></ItemNonInventoryAdd>",
            "<ItemInventoryAdd><Name>Widget</Name><SalesDesc>A widget</SalesDesc><SalesPrice>10.00</SalesPrice><IncomeAccountRef><FullName>Sales</FullName></IncomeAccountRef><AssetAccountRef><FullName>Stock</FullName></AssetAccountRef></ItemInventoryAdd>",
            "<ItemInventoryAssemblyAdd><Name>Kit</Name><SalesDesc>Widget kit</SalesDesc><ItemInventoryAssemblyLine><ItemInventoryRef><FullName>Widget</FullName></ItemInventoryRef><Quantity>2</Quantity></ItemInventoryAssemblyLine></ItemInventoryAssemblyAdd>",
            "<ItemGroupAdd><Name>Bundle</Name><ItemDesc>Widget bundle</ItemDesc><ItemGroupLine><ItemRef><FullName>Widget</FullName></ItemRef><Quantity>3</Quantity></ItemGroupLine></ItemGroupAdd>",
            "<PayrollItemWageAdd><Name>Hourly</Name><WageType>HourlyRegular</WageType><ExpenseAccountRef><FullName>Office</FullName></ExpenseAccountRef></PayrollItemWageAdd>",
            "<PriceLevelAdd><Name>Trade</Name><PriceLevelFixedPercentage>-10</PriceLevelFixedPercentage></PriceLevelAdd>",
            "<BillingRateAdd><Name>Standard</Name><FixedBillingRate>75.00</FixedBillingRate></BillingRateAdd>",
            "<InvoiceAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2024-03-05</TxnDate><RefNumber>1001</RefNumber><InvoiceLineAdd><ItemRef><FullName>Labour</FullName></ItemRef><Desc>Invoice line</Desc><Quantity>2</Quantity><Rate>50</Rate></InvoiceLineAdd></InvoiceAdd>",
            "<BillAdd><VendorRef><FullName>Supplies Co</FullName></VendorRef><TxnDate>2024-03-06</TxnDate><RefNumber>B-1</RefNumber><ExpenseLineAdd><AccountRef><FullName>Office</FullName></AccountRef><Amount>30.00</Amount><Memo>Paper</Memo></ExpenseLineAdd><ItemLineAdd><ItemRef><FullName>Gloves</FullName></ItemRef><Quantity>4</Quantity><Cost>5.00</Cost></ItemLineAdd></BillAdd>",
            "<SalesReceiptAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2024-03-07</TxnDate><RefNumber>SR-1</RefNumber><SalesReceiptLineAdd><ItemRef><FullName>Widget</FullName></ItemRef><Desc>Receipt line</Desc><Quantity>1</Quantity><Rate>10</Rate></SalesReceiptLineAdd></SalesReceiptAdd>",
            "<SalesOrderAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2024-03-08</TxnDate><RefNumber>SO-1</RefNumber><SalesOrderLineAdd><ItemRef><FullName>Widget</FullName></ItemRef><Desc>Order line</Desc><Quantity>3</Quantity><Rate>10</Rate></SalesOrderLineAdd></SalesOrderAdd>",
            "<EstimateAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2024-03-09</TxnDate><RefNumber>E-1</RefNumber><EstimateLineAdd><ItemRef><FullName>Labour</FullName></ItemRef><Desc>Estimate line</Desc><Quantity>5</Quantity><Rate>50</Rate></EstimateLineAdd></EstimateAdd>",
            "<CreditMemoAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2024-03-10</TxnDate><RefNumber>CM-1</RefNumber><CreditMemoLineAdd><ItemRef><FullName>Widget</FullName></ItemRef><Desc>Credit line</Desc><Quantity>1</Quantity><Rate>10</Rate></CreditMemoLineAdd></CreditMemoAdd>",
            "<CheckAdd><AccountRef><FullName>Checking</FullName></AccountRef><PayeeEntityRef><FullName>Supplies Co</FullName></PayeeEntityRef><TxnDate>2024-03-11</TxnDate><RefNumber>501</RefNumber><ExpenseLineAdd><AccountRef><FullName>Office</FullName></AccountRef><Amount>12.50</Amount><Memo>Check line</Memo></ExpenseLineAdd></CheckAdd>",
            "<CreditCardChargeAdd><AccountRef><FullName>Visa</FullName></AccountRef><PayeeEntityRef><FullName>Supplies Co</FullName></PayeeEntityRef><TxnDate>2024-03-12</TxnDate><RefNumber>CC-1</RefNumber><ExpenseLineAdd><AccountRef><FullName>Office</FullName></AccountRef><Amount>20.00</Amount><Memo>Charge line</Memo></ExpenseLineAdd></CreditCardChargeAdd>",
            "<CreditCardCreditAdd><AccountRef><FullName>Visa</FullName></AccountRef><PayeeEntityRef><FullName>Supplies Co</FullName></PayeeEntityRef><TxnDate>2024-03-13</TxnDate><RefNumber>CR-1</RefNumber><ExpenseLineAdd><AccountRef><FullName>Office</FullName></AccountRef><Amount>7.00</Amount><Memo>Credit card credit line</Memo></ExpenseLineAdd></CreditCardCreditAdd>",
            "<ReceivePaymentAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2024-03-14</TxnDate><RefNumber>P-1</RefNumber><TotalAmount>100.00</TotalAmount><Memo>Payment</Memo></ReceivePaymentAdd>",
            "<TransferAdd><TxnDate>2024-03-15</TxnDate><TransferFromAccountRef><FullName>Checking</FullName></TransferFromAccountRef><TransferToAccountRef><FullName>Savings</FullName></TransferToAccountRef><Amount>250.00</Amount><Memo>Move</Memo></TransferAdd>",
            "<DepositAdd><TxnDate>2024-03-16</TxnDate><DepositToAccountRef><FullName>Checking</FullName></DepositToAccountRef><Memo>Takings</Memo><DepositLineAdd><AccountRef><FullName>Sales</FullName></AccountRef><Amount>40.00</Amount><Memo>Deposit line</Memo></DepositLineAdd></DepositAdd>",
            "<ItemReceiptAdd><VendorRef><FullName>Supplies Co</FullName></VendorRef><TxnDate>2024-03-17</TxnDate><RefNumber>IR-1</RefNumber><ItemLineAdd><ItemRef><FullName>Widget</FullName></ItemRef><Desc>Received widgets</Desc><Quantity>10</Quantity><Cost>4.00</Cost></ItemLineAdd></ItemReceiptAdd>",
            "<InventoryAdjustmentAdd><AccountRef><FullName>Office</FullName></AccountRef><TxnDate>2024-03-18</TxnDate><RefNumber>ADJ-1</RefNumber><InventoryAdjustmentLineAdd><ItemRef><FullName>Widget</FullName></ItemRef><QuantityAdjustment><QuantityDifference>-2</QuantityDifference></QuantityAdjustment></InventoryAdjustmentLineAdd></InventoryAdjustmentAdd>",
            "<TransferInventoryAdd><TxnDate>2024-03-19</TxnDate><RefNumber>TI-1</RefNumber><FromInventorySiteRef><FullName>Main</FullName></FromInventorySiteRef><ToInventorySiteRef><FullName>Back</FullName></ToInventorySiteRef><TransferInventoryLineAdd><ItemRef><FullName>Widget</FullName></ItemRef><QuantityToTransfer>3</QuantityToTransfer></TransferInventoryLineAdd></TransferInventoryAdd>",
            "<BuildAssemblyAdd><ItemInventoryAssemblyRef><FullName>Kit</FullName></ItemInventoryAssemblyRef><TxnDate>2024-03-20</TxnDate><RefNumber>BA-1</RefNumber><QuantityToBuild>4</QuantityToBuild></BuildAssemblyAdd>",
            "<TimeTrackingAdd><TxnDate>2024-03-21</TxnDate><EntityRef><FullName>Jane Doe</FullName></EntityRef><CustomerRef><FullName>Acme</FullName></CustomerRef><ItemServiceRef><FullName>Labour</FullName></ItemServiceRef><Duration>PT3H0M</Duration><Notes>Site visit</Notes></TimeTrackingAdd>",
            "<VehicleMileageAdd><VehicleRef><FullName>Van</FullName></VehicleRef><CustomerRef><FullName>Acme</FullName></CustomerRef><TripStartDate>2024-03-22</TripStartDate><TripEndDate>2024-03-22</TripEndDate><TotalMiles>42</TotalMiles><Notes>Delivery</Notes></VehicleMileageAdd>",
            "<PurchaseOrderAdd><VendorRef><FullName>Supplies Co</FullName></VendorRef><TxnDate>2024-03-23</TxnDate><RefNumber>PO-1</RefNumber><PurchaseOrderLineAdd><ItemRef><FullName>Widget</FullName></ItemRef><Desc>Ordered widgets</Desc><Quantity>20</Quantity><Rate>4</Rate></PurchaseOrderLineAdd></PurchaseOrderAdd>",
            "<VendorCreditAdd><VendorRef><FullName>Supplies Co</FullName></VendorRef><TxnDate>2024-03-24</TxnDate><RefNumber>VC-1</RefNumber><ExpenseLineAdd><AccountRef><FullName>Office</FullName></AccountRef><Amount>9.00</Amount><Memo>Refund line</Memo></ExpenseLineAdd></VendorCreditAdd>",
            "<JournalEntryAdd><TxnDate>2024-03-25</TxnDate><RefNumber>J-1</RefNumber><JournalDebitLine><AccountRef><FullName>Office</FullName></AccountRef><Amount>15.00</Amount><Memo>Debit side</Memo></JournalDebitLine><JournalCreditLine><AccountRef><FullName>Checking</FullName></AccountRef><Amount>15.00</Amount><Memo>Credit side</Memo></JournalCreditLine></JournalEntryAdd>"
        };

        /// <summary>
        /// A payment of the bill by check and one by credit card.
        /// </summary>
        public static string[] BillPayments(string billTxnID)
        {
            // billTxnID is concatenated into both TxnID elements as is, with no XML escaping, so
            // it must already be a plain transaction ID returned for a stored bill. When the bill
            // is the BillAdd entry in All, the two PaymentAmount values add up to its total. Its
            // 30.00 expense line plus 4 × 5.00 on the Gloves line comes to 50.00, paid as 30.00 by
            // check from Checking and 20.00 by card from Visa. A new array is built on each call.
            return new[]
            {
                "<BillPaymentCheckAdd><PayeeEntityRef><FullName>Supplies Co</FullName></PayeeEntityRef><TxnDate>2024-03-26</TxnDate><BankAccountRef><FullName>Checking</FullName></BankAccountRef><RefNumber>BP-1</RefNumber><Memo>Pay by check</Memo><AppliedToTxnAdd><TxnID>" + billTxnID + "</TxnID><PaymentAmount>30.00</PaymentAmount></AppliedToTxnAdd></BillPaymentCheckAdd>",
                "<BillPaymentCreditCardAdd><PayeeEntityRef><FullName>Supplies Co</FullName></PayeeEntityRef><TxnDate>2024-03-27</TxnDate><CreditCardAccountRef><FullName>Visa</FullName></CreditCardAccountRef><RefNumber>BPC-1</RefNumber><Memo>Pay by card</Memo><AppliedToTxnAdd><TxnID>" + billTxnID + "</TxnID><PaymentAmount>20.00</PaymentAmount></AppliedToTxnAdd></BillPaymentCreditCardAdd>"
            };
        }
    }
}
