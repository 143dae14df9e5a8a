/*
 * Imports CSV text for list records through a MainWindow and reads the results back with XML query
 * requests. The records covered are accounts, vendors, employees, other names, each item kind,
 * sales tax items and groups, billing rates, price levels, wage items, unit sets, vehicles, custom
 * field values and list merges. Each test builds its own window in a using block and disposes it
 * at the end. Import returns a summary whose opening counts are checked, and One then pulls a
 * single record from a query so its fields can be compared. Overwrite cases import the same name
 * again with overwrite: true and expect one update with the ListID unchanged.
 */
using System.Linq;
using System.Xml;
using EDI.Constant;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// The other list imports into the QuickBooks Desktop stand-in: accounts, names, items,
    /// rates, price levels, units, vehicles, custom fields and list merges.
    /// </summary>
    public class AccountNameAndItemListImportTests
    {
        /// <summary>
        /// Sends the query and returns the first element named by ret at any depth of the response,
        /// because the "//" prefix makes an XPath search from the root; ret may also be a path such
        /// as "VendorRet/DataExtRet". SelectSingleNode gives null when nothing matches, so NotNull
        /// checks can use the result directly, while a field lookup on a null result throws.
        /// </summary>
        private static XmlNode One(MainWindow window, string query, string ret)
        {
            return window.Query(query).SelectSingleNode("//" + ret);
        }

        [Fact]
        public void AccountsLandUnderTheirParent()
        {
            using (MainWindow window = new MainWindow())
            {
                // The CSV is a header row of field names followed by one data row, each ending in
                // a newline. The summary must open with exactly one record added and none updated
                // or failed.
                string summary = window.Import(ImportType.Account, "Name,AccountType,AccountNumber,Desc\nChecking,Bank,1010,Main account\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode account = One(window, "<AccountQueryRq><FullName>Checking</FullName></AccountQueryRq>", "AccountRet");
                // The type and number come back as the same text given in the row.
                Assert.Equal("Bank", account["AccountType"].InnerText);
                Assert.Equal("1010", account["AccountNumber"].InnerText);
            }
        }

        [Fact]
        public void VendorsLandAndOverwriteUpdatesThem()
        {
            using (MainWindow window = new MainWindow())
            {
                // VendorAddr1 and VendorCity are flat columns in the CSV, but they are read back
                // nested under VendorAddress.
                string summary = window.Import(ImportType.Vendor, "Name,CompanyName,VendorAddr1,VendorCity\nPaper Co,Paper Company,2 Mill Rd,Leeds\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode vendor = One(window, "<VendorQueryRq><FullName>Paper Co</FullName></VendorQueryRq>", "VendorRet");
                Assert.Equal("Leeds", vendor["VendorAddress"]["City"].InnerText);

                // The second run carries only Name and CompanyName. With overwrite, the existing
                // Paper Co is counted as updated, not added a second time.
                summary = window.Import(ImportType.Vendor, "Name,CompanyName\nPaper Co,Paper Holdings\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNode updated = One(window, "<VendorQueryRq><FullName>Paper Co</FullName></VendorQueryRq>", "VendorRet");
                // An equal ListID shows that the same record was changed in place and no second
                // vendor was made.
                Assert.Equal(vendor["ListID"].InnerText, updated["ListID"].InnerText);
                Assert.Equal("Paper Holdings", updated["CompanyName"].InnerText);
            }
        }

        [Fact]
        public void EmployeesLandByTheirNames()
        {
            using (MainWindow window = new MainWindow())
            {
                // There is no Name column here. FirstName and LastName are joined with a space
                // into the full name Anna Berg, which the query below looks up.
                string summary = window.Import(ImportType.Employee, "FirstName,LastName,EmployeeCity,Gender,EmployeePayrollSickHoursHoursAvailable\nAnna,Berg,Oslo,female,8.30\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode employee = One(window, "<EmployeeQueryRq><FullName>Anna Berg</FullName></EmployeeQueryRq>", "EmployeeRet");
                Assert.Equal("Oslo", employee["EmployeeAddress"]["City"].InnerText);
                // The lower-case gender given in the row is read back as Female.
                Assert.Equal("Female", employee["Gender"].InnerText);
                // Hours with a dot are hours and minutes, not a date.
                Assert.Equal("PT8H30M", employee["EmployeePayrollInfo"]["SickHours"]["HoursAvailable"].InnerText);
            }
        }

        [Fact]
        public void OtherNamesLand()
        {
            using (MainWindow window = new MainWindow())
            {
                // The OtherNameCity column lands as City under OtherNameAddress.
                string summary = window.Import(ImportType.OtherName, "Name,CompanyName,OtherNameCity\nLandlord,Estates Ltd,York\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode name = One(window, "<OtherNameQueryRq><FullName>Landlord</FullName></OtherNameQueryRq>", "OtherNameRet");
                Assert.Equal("York", name["OtherNameAddress"]["City"].InnerText);
            }
        }

        [Fact]
        public void ServiceItemsLandAndOverwriteFindsThemAmongAllItems()
        {
            using (MainWindow window = new MainWindow())
            {
                // Have is given the Sales account that the row's SalesOrPurchaseAccountFullName
                // names.
                window.Have("Account", "Sales");
                // ParentFullName Services and Name Design combine into the full name
                // Services:Design, joined by a colon, which is the name the query below uses.
                string summary = window.Import(ImportType.ItemService, "Name,ParentFullName,SalesOrPurchaseDesc,SalesOrPurchasePrice,SalesOrPurchaseAccountFullName\nDesign,Services,Design work,80,Sales\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                // ItemQueryRq searches across all item kinds, and the record must come back as
                // ItemServiceRet.
                XmlNode item = One(window, "<ItemQueryRq><FullName>Services:Design</FullName></ItemQueryRq>", "ItemServiceRet");
                Assert.Equal("Design work", item["SalesOrPurchase"]["Desc"].InnerText);
                // The missing parent is added while the rows are read.
                Assert.Equal(item["ParentRef"]["ListID"].InnerText, One(window, "<ItemQueryRq><FullName>Services</FullName></ItemQueryRq>", "ItemServiceRet")["ListID"].InnerText);

                // The overwrite row gives only a new description. It is matched to the existing
                // Services:Design through the all-items lookup, so it counts as one update.
                summary = window.Import(ImportType.ItemService, "Name,ParentFullName,SalesOrPurchaseDesc\nDesign,Services,Design and layout\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNode updated = One(window, "<ItemQueryRq><FullName>Services:Design</FullName></ItemQueryRq>", "ItemServiceRet");
                // The ListID is unchanged and the description is new, so the item was updated in
                // place.
                Assert.Equal(item["ListID"].InnerText, updated["ListID"].InnerText);
                Assert.Equal("Design and layout", updated["SalesOrPurchase"]["Desc"].InnerText);
            }
        }

        [Fact]
        public void InventoryItemsLand()
        {
            using (MainWindow window = new MainWindow())
            {
                // Each of the three account columns in the row names an account made here first:
                // income, cost of goods sold and asset.
                window.Have("Account", "Sales", "Cost of Goods Sold", "Inventory Asset");
                string summary = window.Import(ImportType.ItemInventory, "Name,SalesDesc,SalesPrice,PurchaseCost,IncomeAccountFullName,COGSAccountFullName,AssetAccountFullName\nWidget,Blue widget,9.5,4,Sales,Cost of Goods Sold,Inventory Asset\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode item = One(window, "<ItemInventoryQueryRq><FullName>Widget</FullName></ItemInventoryQueryRq>", "ItemInventoryRet");
                // The row's 9.5 is read back with five decimals, as 9.50000.
                Assert.Equal("9.50000", item["SalesPrice"].InnerText);
            }
        }

        [Fact]
        public void NonInventoryItemsLand()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Have("Account", "Sales");
                string summary = window.Import(ImportType.ItemNonInventory, "Name,SalesOrPurchaseDesc,SalesOrPurchasePrice,SalesOrPurchaseAccountFullName\nGift card,Card,25,Sales\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                Assert.NotNull(One(window, "<ItemNonInventoryQueryRq><FullName>Gift card</FullName></ItemNonInventoryQueryRq>", "ItemNonInventoryRet"));
            }
        }

        [Fact]
        public void OtherChargeItemsLand()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Have("Account", "Sales");
                string summary = window.Import(ImportType.ItemOtherCharge, "Name,SalesOrPurchaseDesc,SalesOrPurchasePrice,SalesOrPurchaseAccountFullName\nFreight,Shipping,12,Sales\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                Assert.NotNull(One(window, "<ItemOtherChargeQueryRq><FullName>Freight</FullName></ItemOtherChargeQueryRq>", "ItemOtherChargeRet"));

                // A blank IsActive cell is left out without a dialog.
                Assert.StartsWith("1 added", window.Import(ImportType.ItemOtherCharge, "Name,IsActive\nHandling,\n"));
                // Dialogs stays empty across both imports, which shows the blank IsActive cell
                // raised no prompt.
                Assert.Empty(window.Dialogs);

                // In a UK company with gross prices, a tax-included price is made net at the rate
                // of the code's own sales tax item, not of another whose name holds it.
                System.IO.File.WriteAllText(window.CompanyFile, "<QBCompany CompanyName=\"UK\" Country=\"UK\" NextID=\"1\" NextTxnNumber=\"1\" />");
                window.Form.OpenCompanyFile(window.CompanyFile);
                window.Have("Account", "Sales");
                // There are two tax items, at 20 and 5 percent, and only the one at 20 percent is
                // tied to code S.
                window.Add("<ItemSalesTaxAdd><Name>VAT</Name><TaxRate>20</TaxRate></ItemSalesTaxAdd>", "<ItemSalesTaxAdd><Name>VAT reduced</Name><TaxRate>5</TaxRate></ItemSalesTaxAdd>",
                    "<SalesTaxCodeAdd><Name>S</Name><ItemSalesTaxRef><FullName>VAT</FullName></ItemSalesTaxRef></SalesTaxCodeAdd>");
                string settings = DataProcessingBlocks.DefaultAccountSettings.SettingsFilePath;
                // GrossToNet set to 1 in the default account settings file applies to this import
                // only. The finally block deletes the file so no later import reads it.
                System.IO.File.WriteAllText(settings, "<DefaultAccountSettings><GrossToNet>1</GrossToNet></DefaultAccountSettings>");
                try
                {
                    // The price is 120 with IsTaxInclude true and code S, so 120 / 1.20 = 100. The
                    // 5 percent rate would instead have given about 114.29.
                    Assert.StartsWith("1 added", window.Import(ImportType.ItemOtherCharge, "Name,SalesOrPurchasePrice,SalesOrPurchaseAccountFullName,SalesTaxCodeFullName,IsTaxInclude\nPostage,120,Sales,S,true\n"));
                }
                finally
                {
                    System.IO.File.Delete(settings);
                }
                // The net price reads 100, without the five decimals shown on prices elsewhere in
                // these tests.
                Assert.Equal("100", One(window, "<ItemOtherChargeQueryRq><FullName>Postage</FullName></ItemOtherChargeQueryRq>", "ItemOtherChargeRet")["SalesOrPurchase"]["Price"].InnerText);
            }
        }

        [Fact]
        public void DiscountItemsLand()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Have("Account", "Discounts");
                string summary = window.Import(ImportType.ItemDiscount, "Name,ItemDesc,DiscountRate,AccountFullName\nLoyalty,Loyal customers,5,Discounts\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode item = One(window, "<ItemDiscountQueryRq><FullName>Loyalty</FullName></ItemDiscountQueryRq>", "ItemDiscountRet");
                // AccountFullName in the row becomes an AccountRef carrying that FullName.
                Assert.Equal("Discounts", item["AccountRef"]["FullName"].InnerText);

                // A rate kept with Ignore on a row under a parent does not stop the other rows.
                summary = window.Import(ImportType.ItemDiscount, "Name,ParentFullName,DiscountRate,AccountFullName\nSeasonal,Promos,ten,Discounts\nStaff,,10,Discounts\n");
                Assert.NotNull(One(window, "<ItemDiscountQueryRq><FullName>Staff</FullName></ItemDiscountQueryRq>", "ItemDiscountRet"));
            }
        }

        [Fact]
        public void PaymentItemsLand()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Have("Account", "Undeposited Funds");
                // The deposit account named in the row is made first with Have.
                string summary = window.Import(ImportType.ItemPayment, "Name,ItemDesc,DepositToAccountFullName\nCash payment,Paid in cash,Undeposited Funds\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                Assert.NotNull(One(window, "<ItemPaymentQueryRq><FullName>Cash payment</FullName></ItemPaymentQueryRq>", "ItemPaymentRet"));
            }
        }

        [Fact]
        public void ItemGroupsLandWithTheirLines()
        {
            using (MainWindow window = new MainWindow())
            {
                // These name-only rows make the two service items that the group lines refer to.
                window.Import(ImportType.ItemService, "Name\nInstall\nSetup\n");
                // Both rows share the name Starter kit, so together they count as one added group.
                // It holds one line per row: Install at quantity 1 and Setup at quantity 2.
                string summary = window.Import(ImportType.ItemGroup, "Name,ItemDesc,ItemGroupLineItemFullName,ItemGroupLineQuantity\nStarter kit,Kit,Install,1\nStarter kit,Kit,Setup,2\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode group = One(window, "<ItemGroupQueryRq><FullName>Starter kit</FullName></ItemGroupQueryRq>", "ItemGroupRet");
                // There are two ItemGroupLine children, one from each row.
                Assert.Equal(2, group.SelectNodes("ItemGroupLine").Count);
            }
        }

        [Fact]
        public void SalesTaxItemsAndGroupsLand()
        {
            using (MainWindow window = new MainWindow())
            {
                // The vendors named in TaxVendorFullName are made first.
                window.Have("Vendor", "State Board", "City Hall");
                // Two rows with different names give two added items.
                string summary = window.Import(ImportType.ItemSalesTax, "Name,TaxRate,TaxVendorFullName\nState tax,6.25,State Board\nCity tax,1,City Hall\n");
                Assert.StartsWith("2 added, 0 updated, 0 failed", summary);
                // The rate comes back as 6.25, exactly as given, not padded to five decimals.
                Assert.Equal("6.25", One(window, "<ItemSalesTaxQueryRq><FullName>State tax</FullName></ItemSalesTaxQueryRq>", "ItemSalesTaxRet")["TaxRate"].InnerText);

                // Both rows name the group Combined, so they form a single group with one tax item
                // per row.
                summary = window.Import(ImportType.ItemSalesTaxGroup, "Name,ItemDesc,ItemSalesTaxFullName\nCombined,State and city,State tax\nCombined,State and city,City tax\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode group = One(window, "<ItemSalesTaxGroupQueryRq><FullName>Combined</FullName></ItemSalesTaxGroupQueryRq>", "ItemSalesTaxGroupRet");
                // Counting only refs that have a ListID child checks that each name resolved to an
                // existing tax item.
                Assert.Equal(2, group.SelectNodes("ItemSalesTaxRef[ListID]").Count);

                // A long name cut with Ignore still gathers its rows into one group.
                string name = "Combined state and city sales tax";
                // The name is 33 characters long, two more than the 31 that the query below uses.
                summary = window.Import(ImportType.ItemSalesTaxGroup, "Name,ItemSalesTaxFullName\n" + name + ",State tax\n" + name + ",City tax\n");
                Assert.StartsWith("1 added", summary);
                // Exactly one dialog is recorded for the two rows that carry the same over-long
                // name.
                Assert.Single(window.Dialogs);
                // The group is looked up by the first 31 characters of the name.
                group = One(window, "<ItemSalesTaxGroupQueryRq><FullName>" + name.Substring(0, 31) + "</FullName></ItemSalesTaxGroupQueryRq>", "ItemSalesTaxGroupRet");
                Assert.Equal(2, group.SelectNodes("ItemSalesTaxRef[ListID]").Count);
            }
        }

        [Fact]
        public void BillingRatesLand()
        {
            using (MainWindow window = new MainWindow())
            {
                // The fixed rate of 120 comes back as 120.00000.
                string summary = window.Import(ImportType.BillingRate, "BillingRateName,FixedBillingRate\nSenior,120\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                Assert.Equal("120.00000", One(window, "<BillingRateQueryRq><FullName>Senior</FullName></BillingRateQueryRq>", "BillingRateRet")["FixedBillingRate"].InnerText);
            }
        }

        [Fact]
        public void PriceLevelsLandAndOverwriteUsesTheirOwnLookup()
        {
            using (MainWindow window = new MainWindow())
            {
                // Consulting is made first so the price level row can refer to it through
                // ItemRefFullName.
                window.Import(ImportType.ItemService, "Name\nConsulting\n");
                // The single row gives the Wholesale level a per-item price of 50 for Consulting.
                string summary = window.Import(ImportType.PriceLevel, "Name,ItemRefFullName,CustomPrice\nWholesale,Consulting,50\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode level = One(window, "<PriceLevelQueryRq><FullName>Wholesale</FullName></PriceLevelQueryRq>", "PriceLevelRet");
                Assert.Equal("Consulting", level["PriceLevelPerItemRet"]["ItemRef"]["FullName"].InnerText);

                // On overwrite the level is found through its own price level lookup, and the new
                // price of 45 counts as an update of that same level.
                summary = window.Import(ImportType.PriceLevel, "Name,ItemRefFullName,CustomPrice\nWholesale,Consulting,45\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNode updated = One(window, "<PriceLevelQueryRq><FullName>Wholesale</FullName></PriceLevelQueryRq>", "PriceLevelRet");
                Assert.Equal(level["ListID"].InnerText, updated["ListID"].InnerText);
                // The ListID is the same, and the per-item price now reads 45.00000.
                Assert.Equal("45.00000", updated["PriceLevelPerItemRet"]["CustomPrice"].InnerText);
            }
        }

        [Fact]
        public void PayrollWageItemsLand()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Have("Account", "Payroll Expenses");
                // Have supplies the expense account, and the row's ExpenseAccountFullName comes
                // back as ExpenseAccountRef.
                string summary = window.Import(ImportType.PayrollItemWage, "Name,WageType,ExpenseAccountFullName\nHourly,HourlyRegular,Payroll Expenses\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode wage = One(window, "<PayrollItemWageQueryRq><FullName>Hourly</FullName></PayrollItemWageQueryRq>", "PayrollItemWageRet");
                Assert.Equal("Payroll Expenses", wage["ExpenseAccountRef"]["FullName"].InnerText);
            }
        }

        [Fact]
        public void UnitOfMeasureSetsLand()
        {
            using (MainWindow window = new MainWindow())
            {
                // The single row gives the set a base unit, Each, and a related unit, Dozen, at a
                // ratio of 12.
                string summary = window.Import(ImportType.UnitOfMeasureSet, "Name,UnitOfMeasureType,BaseUnitName,BaseUnitAbbreviation,RelatedUnitName,RelatedUnitAbbreviation,RelatedUnitConversionRatio\nCount by dozen,count,Each,ea,Dozen,dz,12\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode set = One(window, "<UnitOfMeasureSetQueryRq><FullName>Count by dozen</FullName></UnitOfMeasureSetQueryRq>", "UnitOfMeasureSetRet");
                // The lower-case count given in the row is read back as Count.
                Assert.Equal("Count", set["UnitOfMeasureType"].InnerText);
                Assert.Equal("Dozen", set["RelatedUnit"]["Name"].InnerText);
            }
        }

        [Fact]
        public void VehiclesLand()
        {
            using (MainWindow window = new MainWindow())
            {
                string summary = window.Import(ImportType.VehicleList, "Name,Desc\nVan 1,Delivery van\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                Assert.Equal("Delivery van", One(window, "<VehicleQueryRq><FullName>Van 1</FullName></VehicleQueryRq>", "VehicleRet")["Desc"].InnerText);
            }
        }

        [Fact]
        public void CustomFieldValuesLandAndOverwriteChangesThem()
        {
            using (MainWindow window = new MainWindow())
            {
                // The vendor is made first so the custom field row can attach to it by FullName.
                window.Import(ImportType.Vendor, "Name\nPaper Co\n");
                // The row names the field, the list type that owns it, the owner's full name and
                // the value.
                string summary = window.Import(ImportType.CustomFieldList, "DataExtName,ListDataExtType,FullName,DataExtValue\nRegion,Vendor,Paper Co,North\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                // OwnerID 0 in the vendor query brings the vendor's custom field values back as
                // DataExtRet children.
                Assert.Equal("North", One(window, "<VendorQueryRq><FullName>Paper Co</FullName><OwnerID>0</OwnerID></VendorQueryRq>", "VendorRet/DataExtRet")["DataExtValue"].InnerText);

                // Overwrite sets the same field on the same vendor to South and counts as one
                // update.
                summary = window.Import(ImportType.CustomFieldList, "DataExtName,ListDataExtType,FullName,DataExtValue\nRegion,Vendor,Paper Co,South\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNodeList values = window.Query("<VendorQueryRq><FullName>Paper Co</FullName><OwnerID>0</OwnerID></VendorQueryRq>").SelectNodes("//VendorRet/DataExtRet");
                // Assert.Single shows the value was replaced, not added as a second DataExtRet.
                Assert.Equal("South", Assert.Single(values.Cast<XmlNode>())["DataExtValue"].InnerText);

                // Ignore on an over-long value keeps its first 31 characters.
                string value = "North east region and the islands";
                // The value is 33 characters long, two more than the 31 that the check below
                // expects.
                summary = window.Import(ImportType.CustomFieldList, "DataExtName,ListDataExtType,FullName,DataExtValue\nRegion,Vendor,Paper Co," + value + "\n", overwrite: true);
                // The shortened value still counts as an update of the existing field.
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                Assert.Equal(value.Substring(0, 31), One(window, "<VendorQueryRq><FullName>Paper Co</FullName><OwnerID>0</OwnerID></VendorQueryRq>", "VendorRet/DataExtRet")["DataExtValue"].InnerText);
            }
        }

        [Fact]
        public void ListMergeMovesReferencesAndRemovesTheMergedRecord()
        {
            using (MainWindow window = new MainWindow())
            {
                // This makes two vendors, one to merge from and one to merge into.
                window.Import(ImportType.Vendor, "Name\nPaper Co\nPaper Company\n");
                // No to the dialog about an invalid value stops the merges.
                Assert.Equal("The import was stopped.", window.Import(ImportType.ListMerge, "ListMergeType,MergeFrom,MergeTo,SameShipAddrOk\nVendor,Paper Co,Paper Company,maybe\n", dialogButton: "buttonNo").Trim());
                // Both vendors are still present, so no merge ran before the stop.
                Assert.Equal(2, window.Query("<VendorQueryRq />").SelectNodes("//VendorRet").Count);
                // The first row merges two existing vendors, and the second row names a vendor
                // that does not exist.
                string summary = window.Import(ImportType.ListMerge, "ListMergeType,MergeFrom,MergeTo\nVendor,Paper Co,Paper Company\nVendor,Missing,Paper Company\n");
                // Merge summaries count merged and failed rows rather than added and updated ones.
                Assert.StartsWith("1 merged, 1 failed", summary);
                Assert.Contains("Missing was not found", summary);
                XmlNodeList vendors = window.Query("<VendorQueryRq />").SelectNodes("//VendorRet");
                // Only the vendor that was merged into is left.
                Assert.Equal("Paper Company", Assert.Single(vendors.Cast<XmlNode>())["Name"].InnerText);
            }
        }
    }
}
